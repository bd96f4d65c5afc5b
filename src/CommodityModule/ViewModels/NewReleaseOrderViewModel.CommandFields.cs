/*
 * Holds the backing fields of the release order view model's commands, each typed by the arguments
 * its handler receives: WPF routed and key events, DevExpress grid new-row and row-validation
 * events, and plain objects for tab change, attachment and grid-loaded commands.
 */
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.Grid;
using GalaSoft.MvvmLight.Command;

namespace CommodityModule.ViewModels
{
    /// <summary>The backing fields of the commands whose properties the first commit's pieces write without declaring them.</summary>
    public partial class NewReleaseOrderViewModel
    {
        private ICommand _cmdDocStatusChange;
        private RelayCommand<RoutedEventArgs> _cmducButtonControl;
        private RelayCommand<RoutedEventArgs> _cmdLostFocus;
        private RelayCommand<RoutedEventArgs> _cmducWorkFlow;
        private RelayCommand<object> _cmdRCTabItemChanged;
        private RelayCommand<object> _cmducAttachment;
        private RelayCommand<RoutedEventArgs> _cmdGDLoadPop;
        private RelayCommand<InitNewRowEventArgs> _cmdInitNewRow;
        private RelayCommand<object> _cmdGrdLoaded;
        private RelayCommand<object> _cmdGrdIndentDetailLoaded;
        private RelayCommand<GridRowValidationEventArgs> _cmdValidateRow;
        private RelayCommand<KeyEventArgs> _cmdPreviewKeyDown;
        /// <summary>
        /// Two key-down commands are kept, the second named for the indent detail, beside a
        /// separate preview-key-down command.
        /// </summary>
        private RelayCommand<KeyEventArgs> _cmdKeyDown;
        private RelayCommand<KeyEventArgs> _cmdKeyDownIndentDetail;
        private RelayCommand<RoutedEventArgs> _cmdGotFocus;
    }
}
