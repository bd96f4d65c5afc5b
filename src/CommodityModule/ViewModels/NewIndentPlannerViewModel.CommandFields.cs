/*
 * Holds the backing fields of the indent planner's commands: grid events (new row, row validation,
 * key preview, hidden editor, grid loaded), edit-value changes of file number and month, month
 * refresh and document submit.
 */
using System.Windows.Input;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using GalaSoft.MvvmLight.Command;

namespace CommodityModule.ViewModels
{
    /// <summary>The backing fields of the commands whose properties the first commit's pieces write without declaring them.</summary>
    public partial class NewIndentPlannerViewModel
    {
        /// <summary>
        /// Each RelayCommand's type argument is the event-args type its handler receives.
        /// </summary>
        private RelayCommand<EditValueChangedEventArgs> _cmdEditValueChangedFileNo;
        private ICommand _cmdRefreshMonth;
        private RelayCommand<EditValueChangedEventArgs> _cmdEditValueChangedMonth;
        private RelayCommand<InitNewRowEventArgs> _cmdInitNewRow;
        private RelayCommand<KeyEventArgs> _cmdPreviewKeyDown;
        private RelayCommand<EditorEventArgs> _cmdHiddenEditor;
        private ICommand _cmdSubmitDoc;
        private RelayCommand<object> _cmdGrdLoaded;
        private RelayCommand<GridRowValidationEventArgs> _cmdValidateRow;
    }
}
