using System;
using System.Collections.Generic;
using System.Data.Services.Client;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Common;
using Common.ServiceAgent.CommodityWCFAgent;
using Common.WCFDataServiceRefrence;
using DevExpress.Data.Async.Helpers;

namespace CommodityModule.ChildWindow
{
    /// <summary>
    /// The indent planner search pop-up. The screen sets BPId and shows it (ShowHandlerDialog); it then lists the
    /// business process's stored planners from the feed (DocumentDate within FromDate..ToDate when given), each row
    /// handed out as the asynchronous source's read-only proxy, as the screen's double-click reads it.
    /// </summary>
    public partial class cwIndentPlannerSearchView : UserControl
    {
        private readonly CommodityWCFAgent AgentCommodity = new CommodityWCFAgent();

        public cwIndentPlannerSearchView()
        {
            InitializeComponent();
        }

        /// <summary>The business process whose planners are listed.</summary>
        public int BPId { get; set; }

        public static readonly DependencyProperty FromDateProperty = DependencyProperty.Register("FromDate", typeof(DateTime?), typeof(cwIndentPlannerSearchView),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        /// <summary>First document date searched (null: no lower bound).</summary>
        public DateTime? FromDate { get { return (DateTime?)GetValue(FromDateProperty); } set { SetValue(FromDateProperty, value); } }

        public static readonly DependencyProperty ToDateProperty = DependencyProperty.Register("ToDate", typeof(DateTime?), typeof(cwIndentPlannerSearchView),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        /// <summary>Last document date searched (null: no upper bound).</summary>
        public DateTime? ToDate { get { return (DateTime?)GetValue(ToDateProperty); } set { SetValue(ToDateProperty, value); } }

        public void ShowHandlerDialog()
        {
            Visibility = Visibility.Visible;
            IndentPlannerViewGetByBPId();
        }

        public void HideHandlerDialog()
        {
            Visibility = Visibility.Collapsed;
        }

        /// <summary>Reads the planners from the feed and lists them when the answer comes.</summary>
        public void IndentPlannerViewGetByBPId()
        {
            if (BPId == 0)
                return;
            try
            {
                IQueryable<edmxIndentPlannerView> query = AgentCommodity.DSIndentPlannerViewGetByBPId(BPId);
                if (FromDate.HasValue)
                {
                    DateTime from = FromDate.Value.Date;
                    query = query.Where(r => r.DocumentDate >= from);
                }
                if (ToDate.HasValue)
                {
                    DateTime beyond = ToDate.Value.Date.AddDays(1);
                    query = query.Where(r => r.DocumentDate < beyond);
                }
                var dsQuery = (DataServiceQuery<edmxIndentPlannerView>)query.OrderByDescending(r => r.IndentPlannerId);
                dsQuery.BeginExecute(ar =>
                {
                    List<ReadonlyThreadSafeProxyForObjectFromAnotherThread> rows = null;
                    string error = null;
                    try { rows = dsQuery.EndExecute(ar).Select(r => new ReadonlyThreadSafeProxyForObjectFromAnotherThread(r)).ToList(); }
                    catch (Exception ex) { error = ex.Message; }
                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                        if (error != null) commonStatic.MessageBoxError(error);
                        else grdIndentPlannerSeach.ItemsSource = rows;
                    }));
                }, null);
            }
            catch (Exception ex)
            {
                commonStatic.MessageBoxError(ex.Message);
            }
        }

        private void btnSearch_Click(object sender, RoutedEventArgs e)
        {
            IndentPlannerViewGetByBPId();
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            HideHandlerDialog();
        }
    }
}
