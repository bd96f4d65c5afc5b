using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Common.ServiceAgent.CommodityWCFAgent;
using DevExpress.Data.Async.Helpers;

namespace CommodityModule.ChildWindow
{
    /// <summary>
    /// Pop-up listing the goods receipts of a business process (BPId) from the OData feed. ShowHandlerDialog returns
    /// when the view model hides it again, after a receipt is chosen or the pop-up is closed.
    /// </summary>
    public partial class GoodReceiptSearchView : UserControl
    {
        private readonly CommodityWCFAgent AgentCommodity = new CommodityWCFAgent();
        private DispatcherFrame frame;
        private int intBPId;

        public GoodReceiptSearchView()
        {
            InitializeComponent();
        }

        /// <summary>The business process whose receipts are listed; setting it reads them afresh.</summary>
        public int BPId
        {
            get { return intBPId; }
            set
            {
                intBPId = value;
                AgentCommodity.GetDataServiceClient();
                // The rows come as an asynchronous source hands them out: read-only proxies of the feed's rows.
                grdGoodReceiptSearch.ItemsSource = AgentCommodity.DSGoodsReceiptViewGetByBPId(value)
                    .AsEnumerable().Select(r => new ReadonlyThreadSafeProxyForObjectFromAnotherThread(r)).ToList();
            }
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
    }
}
