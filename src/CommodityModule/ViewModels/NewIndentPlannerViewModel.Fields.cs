using System.Windows.Input;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using GalaSoft.MvvmLight.Command;

namespace CommodityModule.ViewModels
{
    /// <summary>The backing fields of the commands whose properties the first commit's pieces write without declaring them.</summary>
    public partial class NewIndentPlannerViewModel
    {
        private RelayCommand<EditValueChangedEventArgs> agv;
        private ICommand agw;
        private RelayCommand<EditValueChangedEventArgs> agx;
        private RelayCommand<InitNewRowEventArgs> ahb;
        private RelayCommand<KeyEventArgs> ahc;
        private RelayCommand<EditorEventArgs> ahd;
        private ICommand _cmdSubmitDoc;
        private RelayCommand<object> _cmdGrdLoaded;
        private RelayCommand<GridRowValidationEventArgs> _cmdValidateRow;
    }
}
