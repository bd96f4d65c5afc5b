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
        ICommand rf, rg, rm, ro, rp, rq, st, sv, sw, sx, cmdSubmitDocObj;
        RelayCommand<object> rh, ri, rn;
        RelayCommand<RoutedEventArgs> rj, rk, rl, su;
        #endregion

        private sealed partial class ProductRowMatcher
        {
            public dbmlIssueOrderIndent row;
        }
    }
}
