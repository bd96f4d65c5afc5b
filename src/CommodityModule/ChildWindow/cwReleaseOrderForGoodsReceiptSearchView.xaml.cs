using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace CommodityModule.ChildWindow
{
    /// <summary>
    /// Pop-up of the release-order lines last read for the receipt. The goods receipt view model declares it but
    /// neither takes nor opens it; ShowHandlerDialog returns when it is closed.
    /// </summary>
    public partial class cwReleaseOrderForGoodsReceiptSearchView : UserControl
    {
        private DispatcherFrame frame;

        public cwReleaseOrderForGoodsReceiptSearchView()
        {
            InitializeComponent();
        }

        public void ShowHandlerDialog()
        {
            if (frame != null)
                return;
            Visibility = Visibility.Visible;
            frame = new DispatcherFrame();
            Dispatcher.PushFrame(frame);
        }

        public void HideHandlerDialog()
        {
            Visibility = Visibility.Collapsed;
            if (frame != null)
            {
                frame.Continue = false;
                frame = null;
            }
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            HideHandlerDialog();
        }
    }
}
