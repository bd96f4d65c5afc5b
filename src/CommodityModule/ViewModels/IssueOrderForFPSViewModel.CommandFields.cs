// The issue order for FPS view model's members that its pieces (src/IssueOrderForFPSViewModel*.cs) call and none of
// them holds: the commands' backing fields, and the row the (unused) product-row matcher compares with.
using System.Windows;
using System.Windows.Input;
using Common.SmartePDSService;
using GalaSoft.MvvmLight.Command;

namespace CommodityModule.ViewModels
{
    public partial class IssueOrderForFPSViewModel
    {
        #region Command backing fields
        ICommand _cmdIndentOperation, _cmdDocStatusChange, _cmdMouseDoubleClickSearch, _cmdEditIssueOrder, _cmdSaveIssueOrder, _cmdCancelIssueOrder, _cmdGetData, _cmdPrintChallan, _cmdPrintIndent, _cmdPrintIssueOrder, cmdSubmitDocObj;
        RelayCommand<object> _cmducAttachment, _cmducChallan, _cmdRCTabItemChanged;
        RelayCommand<RoutedEventArgs> _cmducButtonControl, _cmducWorkFlow, _cmdGDLoadSearch, _cmdReportViewerLoad;
        #endregion

        private sealed partial class ProductRowMatcher
        {
            public dbmlIssueOrderIndent row;
        }
    }
}
