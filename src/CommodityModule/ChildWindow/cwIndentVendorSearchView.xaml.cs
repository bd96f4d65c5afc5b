using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Common.ServiceAgent.CommodityWCFAgent;
using DevExpress.Data.Async.Helpers;

namespace CommodityModule.ChildWindow
{
    /// <summary>
    /// Pop-up listing the indents to vendors of a business process (BPId) from the OData feed, optionally of documents
    /// dated within the From / To dates, as the instant-feedback source hands them out (read-only proxies of the rows).
    /// The view model shows it and hides it again once an indent is chosen; its Close button hides it too.
    /// </summary>
    public partial class cwIndentVendorSearchView : UserControl
    {
        private readonly CommodityWCFAgent AgentCommodity = new CommodityWCFAgent();

        public cwIndentVendorSearchView()
        {
            InitializeComponent();
        }

        /// <summary>The business process whose indents are listed.</summary>
        public int BPId { get; set; }

        /// <summary>Shows the pop-up, reading the indents afresh (a saved indent shows at once).</summary>
        public void ShowHandlerDialog()
        {
            LoadIndents();
            Visibility = Visibility.Visible;
        }

        public void HideHandlerDialog()
        {
            Visibility = Visibility.Collapsed;
        }

        private void LoadIndents()
        {
            if (BPId <= 0)
                return;
            AgentCommodity.GetDataServiceClient();
            DateTime? from = dtFromDate.EditValue as DateTime?;
            DateTime? to = dtToDate.EditValue as DateTime?;
            grdFPS.ItemsSource = AgentCommodity.DSIndentVendorViewGetByBPIdFromDateToDate(BPId, from, to)
                .AsEnumerable().Select(r => new ReadonlyThreadSafeProxyForObjectFromAnotherThread(r)).ToList();
        }

        private void btnFind_Click(object sender, RoutedEventArgs e)
        {
            LoadIndents();
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            HideHandlerDialog();
        }
    }
}
