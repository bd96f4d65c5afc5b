using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Common;
using Common.ServiceAgent.MasterWCFAgent;
using Common.WCFDataServiceRefrence;

namespace CommodityModule.ChildWindow
{
    /// <summary>
    /// The GOI allocation search pop-up. The screen sets BPId (cmdGDLoadSearch) and shows it (ShowHandlerDialog); it
    /// then lists the business process's stored allocations from the feed, those whose period meets the months chosen
    /// (FromDate, ToDate) when chosen, through the instant-feedback source (rows as read-only proxies).
    /// </summary>
    public partial class GOIAllocationSearchView : UserControl
    {
        private readonly MasterWCFagent Agent = new MasterWCFagent();

        public GOIAllocationSearchView()
        {
            InitializeComponent();
        }

        /// <summary>The business process whose allocations are listed.</summary>
        public int BPId { get; set; }

        public static readonly DependencyProperty FromDateProperty = DependencyProperty.Register("FromDate", typeof(DateTime?), typeof(GOIAllocationSearchView),
            new PropertyMetadata(null, (d, e) => ((GOIAllocationSearchView)d).GOIAllocationViewGetByBPId()));
        /// <summary>First month of the period searched (null: no lower bound).</summary>
        public DateTime? FromDate { get { return (DateTime?)GetValue(FromDateProperty); } set { SetValue(FromDateProperty, value); } }

        public static readonly DependencyProperty ToDateProperty = DependencyProperty.Register("ToDate", typeof(DateTime?), typeof(GOIAllocationSearchView),
            new PropertyMetadata(null, (d, e) => ((GOIAllocationSearchView)d).GOIAllocationViewGetByBPId()));
        /// <summary>Last month of the period searched (null: no upper bound).</summary>
        public DateTime? ToDate { get { return (DateTime?)GetValue(ToDateProperty); } set { SetValue(ToDateProperty, value); } }

        public void ShowHandlerDialog()
        {
            Visibility = Visibility.Visible;
            GOIAllocationViewGetByBPId();
        }

        public void HideHandlerDialog()
        {
            Visibility = Visibility.Collapsed;
        }

        /// <summary>Lists the allocations from the feed (while shown).</summary>
        public void GOIAllocationViewGetByBPId()
        {
            if (Visibility != Visibility.Visible || BPId == 0)
                return;
            try
            {
                IQueryable<edmxGOIAllocationView> query = Agent.DSGOIAllocationViewGetByBPId(BPId);
                if (FromDate.HasValue)
                {
                    DateTime from = FromDate.Value;
                    query = query.Where(r => r.PeriodTo >= from);
                }
                if (ToDate.HasValue)
                {
                    DateTime beyond = ToDate.Value.AddMonths(1);
                    query = query.Where(r => r.PeriodFrom < beyond);
                }
                dsGOIAllocation.Query = query.OrderByDescending(r => r.GOIAllocationId);
            }
            catch (Exception ex)
            {
                commonStatic.MessageBoxError(ex.Message);
            }
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            HideHandlerDialog();
        }

        private void btnClearPeriod_Click(object sender, RoutedEventArgs e)
        {
            lkpFromMonthYear.SetCurrentValue(DevExpress.Xpf.Editors.ComboBoxEdit.EditValueProperty, null);
            lkpToMonthYear.SetCurrentValue(DevExpress.Xpf.Editors.ComboBoxEdit.EditValueProperty, null);
        }
    }
}
