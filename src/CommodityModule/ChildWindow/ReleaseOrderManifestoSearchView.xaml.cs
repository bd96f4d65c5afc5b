using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using Common;
using Common.ServiceAgent.CommodityWCFAgent;
using Common.SmartePDSService;

namespace CommodityModule.ChildWindow
{
    /// <summary>
    /// The release order search pop-up of the release order screen: lists the business process's stored release orders
    /// dated within From / To (either may be left empty); the screen opens the one double-clicked.
    /// </summary>
    public partial class ReleaseOrderManifestoSearchView : UserControl
    {
        readonly CommodityWCFAgent agent = new CommodityWCFAgent();

        public ReleaseOrderManifestoSearchView()
        {
            InitializeComponent();
        }

        /// <summary>The business process whose release orders are listed; the screen sets it when the pop-up loads.</summary>
        public int BPId { get; set; }

        /// <summary>Shows the pop-up with the list read afresh.</summary>
        public void ShowHandlerDialog()
        {
            ReleaseOrderViewGetByFromDateToDate();
            Visibility = Visibility.Visible;
        }

        public void HideHandlerDialog()
        {
            Visibility = Visibility.Collapsed;
        }

        /// <summary>(Re)loads the list of the business process's release orders within the From / To dates.</summary>
        public void ReleaseOrderViewGetByFromDateToDate()
        {
            agent.ReleaseOrderViewGetByFromDateToDate(BPId, dtFromDate.SelectedDate, dtToDate.SelectedDate, ReleaseOrderViewGetByFromDateToDateCompleted);
        }

        void ReleaseOrderViewGetByFromDateToDateCompleted(object sender, ReleaseOrderViewGetByFromDateToDateCompletedEventArgs e)
        {
            try
            {
                returndbmlReleaseOrderView result = e.Result;
                if (result.objdbmlStatus.StatusId == 1)
                {
                    grdReleaseOrder.ItemsSource = result.objdbmlReleaseOrderView;
                }
                else
                {
                    commonStatic.MessageBoxError(result.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, GetType().Name, MethodBase.GetCurrentMethod().Name, ex.Message);
            }
        }

        void btnShow_Click(object sender, RoutedEventArgs e)
        {
            ReleaseOrderViewGetByFromDateToDate();
        }

        void btnClose_Click(object sender, RoutedEventArgs e)
        {
            HideHandlerDialog();
        }
    }
}
