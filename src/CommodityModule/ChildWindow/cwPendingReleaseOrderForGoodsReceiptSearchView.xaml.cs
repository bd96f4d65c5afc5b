/*
 * Lists a vendor's pending release-order lines at a godown up to a date and blocks its caller
 * until the user is done. ShowHandlerDialog clears the last result; at loading time it locks and
 * fills the godown, vendor and date editors and searches at once. It then runs a nested dispatcher
 * frame that only HideHandlerDialog ends. Search records its criteria and asks the service
 * asynchronously, and the callback fills listPendingReleaseOrderView. Select hides the pop-up only
 * when some line is ticked, and Close empties the list so the caller finds nothing chosen.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Common;
using Common.ServiceAgent.CommodityWCFAgent;
using Common.SmartePDSService;

namespace CommodityModule.ChildWindow
{
    /// <summary>
    /// Pop-up of a vendor's release-order lines pending at a godown up to a date. ShowHandlerDialog returns once the
    /// user has chosen (Select) or closed it; listPendingReleaseOrderView then holds the lines with those ticked.
    /// At loading time (IsLodingTime) the godown, vendor and date are the receipt's and the search runs at once.
    /// </summary>
    public partial class cwPendingReleaseOrderForGoodsReceiptSearchView : UserControl
    {
        private readonly CommodityWCFAgent AgentCommodity = new CommodityWCFAgent();
        /// <summary>
        /// Non-null exactly while ShowHandlerDialog is waiting; HideHandlerDialog ends and clears
        /// it.
        /// </summary>
        private DispatcherFrame frame;

        public cwPendingReleaseOrderForGoodsReceiptSearchView()
        {
            InitializeComponent();
        }

        #region Members the view model calls
        /// <summary>
        /// When IsLodingTime is true, ShowHandlerDialog copies the three values below into the
        /// editors and searches with them without user input.
        /// </summary>
        public bool IsLodingTime { get; set; }
        public int intGodownIdLodingTime { get; set; }
        public int intVendorIdLodingTime { get; set; }
        public DateTime dtUpToDateLodingTime { get; set; }

        public static readonly DependencyProperty listPendingReleaseOrderViewProperty = DependencyProperty.Register("listPendingReleaseOrderView",
            typeof(ObservableCollection<dbmlPendingReleaseOrderView>), typeof(cwPendingReleaseOrderForGoodsReceiptSearchView));
        /// <summary>The lines of the last search, with Select ticked on those the user chose.</summary>
        public ObservableCollection<dbmlPendingReleaseOrderView> listPendingReleaseOrderView
        {
            get { return (ObservableCollection<dbmlPendingReleaseOrderView>)GetValue(listPendingReleaseOrderViewProperty); }
            set { SetValue(listPendingReleaseOrderViewProperty, value); }
        }

        /// <summary>The godown, vendor and date the shown lines were searched for.</summary>
        public int intGodownId { get; private set; }
        public int intVendorId { get; private set; }
        public DateTime dtUpToDate { get; private set; }

        /// <summary>Shows the pop-up and returns when it is hidden again (Select or Close).</summary>
        public void ShowHandlerDialog()
        {
            // A second call while the pop-up is shown returns at once instead of nesting another
            // frame.
            if (frame != null)
                return;
            // Cleared first, so a caller reading the list after the frame ends never sees lines
            // from an earlier opening.
            listPendingReleaseOrderView = null;
            // At loading time the user may not change the criteria; otherwise all three editors
            // are editable.
            lkpGodown.IsEnabled = lkpVendor.IsEnabled = dtToDate.IsEnabled = !IsLodingTime;
            if (IsLodingTime)
            {
                lkpGodown.EditValue = intGodownIdLodingTime;
                lkpVendor.EditValue = intVendorIdLodingTime;
                dtToDate.EditValue = dtUpToDateLodingTime;
                // Search takes the vendor before the godown, the reverse of the editor order
                // above.
                Search(intVendorIdLodingTime, intGodownIdLodingTime, dtUpToDateLodingTime);
            }
            Visibility = Visibility.Visible;
            frame = new DispatcherFrame();
            // PushFrame pumps messages in a nested loop and returns only after frame.Continue
            // turns false, so the caller's next statement already sees the user's choice.
            Dispatcher.PushFrame(frame);
        }

        public void HideHandlerDialog()
        {
            Visibility = Visibility.Collapsed;
            if (frame != null)
            {
                // Stopping the frame lets the waiting ShowHandlerDialog return; clearing the field
                // lets the pop-up be shown again.
                frame.Continue = false;
                frame = null;
            }
        }
        #endregion

        private void Search(int vendorId, int godownId, DateTime upToDate)
        {
            // The criteria are stored when the request is sent, not when it answers, so they name
            // the last search requested even if its answer fails.
            intVendorId = vendorId;
            intGodownId = godownId;
            dtUpToDate = upToDate;
            AgentCommodity.PendingReleaseOrderViewGetByVendorIdGodownId(vendorId, godownId, upToDate, (sender, e) =>
            {
                try
                {
                    returndbmlPendingRO result = e.Result;
                    // Only a status of 1 replaces the list; any other status shows the service's
                    // message.
                    if (result != null && result.objdbmlStatus.StatusId == 1)
                    {
                        listPendingReleaseOrderView = result.objdbmlPendingReleaseOrderView;
                        if (listPendingReleaseOrderView.Count == 0)
                            commonStatic.MessageBoxInformation("No pending release order found.");
                    }
                    else
                        commonStatic.MessageBoxError(result.objdbmlStatus.Status);
                }
                catch (Exception ex)
                {
                    commonStatic.MessageBoxError(ex.Message);
                }
            });
        }

        private void btnSearch_Click(object sender, RoutedEventArgs e)
        {
            // Every missing input is collected into one message; with godown and date both empty,
            // both lines are shown together.
            string missing = string.Empty;
            if (lkpGodown.EditValue == null)
                missing += "Please select Godown.\n";
            if (lkpVendor.EditValue == null)
                missing += "Please select Vendor.\n";
            if (dtToDate.EditValue == null)
                missing += "Please enter Date.\n";
            if (missing.Length > 0)
            {
                commonStatic.MessageBoxInformation(missing);
                return;
            }
            Search(Convert.ToInt32(lkpVendor.EditValue), Convert.ToInt32(lkpGodown.EditValue), Convert.ToDateTime(dtToDate.EditValue));
        }

        private void btnSelect_Click(object sender, RoutedEventArgs e)
        {
            // Commits any open cell edit, so a tick still in an editor reaches its row before the
            // check below.
            grdPendingReleaseOrder.CommitEdit();
            if (listPendingReleaseOrderView == null || !listPendingReleaseOrderView.Any(r => r.Select))
            {
                commonStatic.MessageBoxInformation("Please Select Record.");
                return;
            }
            HideHandlerDialog();
        }

        /// <summary>Closing chooses nothing: the view model's close command then hides the pop-up.</summary>
        private void btnClosePendingRO_Click(object sender, RoutedEventArgs e)
        {
            // A null list tells the caller that nothing was chosen; this handler leaves the pop-up
            // visible and the frame running.
            listPendingReleaseOrderView = null;
        }
    }
}
