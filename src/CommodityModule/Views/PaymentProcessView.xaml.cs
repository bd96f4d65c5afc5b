using System.Windows;
using System.Windows.Controls;
using CommodityModule.ViewModels;
using GalaSoft.MvvmLight.Messaging;

namespace CommodityModule.Views
{
    /// <summary>
    /// The payment process screen (business processes 1093 TPDS and 1224 Annapurna / welfare institution): the
    /// proposal with its GOI allocation lines, the payment orders, the payment references, attachments and track.
    /// </summary>
    public partial class PaymentProcessView : UserControl
    {
        readonly PaymentProcessViewModel viewModel;

        public PaymentProcessView(PaymentProcessViewModel Obj)
        {
            InitializeComponent();
            viewModel = Obj;
            this.DataContext = Obj;
            Messenger.Default.Register<string>(this, "PaymentProcessViewModel", doFocus);
        }

        /// <summary>Focuses the control the view model names.</summary>
        public void doFocus(string msg)
        {
            switch (msg)
            {
                case "txEditFileNo":
                    txEditFileNo.Focus();
                    break;
            }
        }

        /// <summary>
        /// The tab control's own selection goes to the view model (SelectionChanged also bubbles up from the lists and
        /// grids inside the pages; those are not tab changes).
        /// </summary>
        void dxTabMain_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.OriginalSource == dxTabMain && viewModel.cmdRCTabItemChanged != null)
                viewModel.cmdRCTabItemChanged.Execute(dxTabMain);
        }

        /// <summary>The view model's row checks show their own messages; the grid adds none.</summary>
        void TableView_InvalidRowException(object sender, DevExpress.Xpf.Grid.InvalidRowExceptionEventArgs e)
        {
            e.ExceptionMode = DevExpress.Xpf.Grid.ExceptionMode.NoAction;
        }
    }
}
