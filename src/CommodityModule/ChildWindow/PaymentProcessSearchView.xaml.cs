using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using Common;
using Common.ServiceAgent.CommodityWCFAgent;
using Common.SmartePDSService;

namespace CommodityModule.ChildWindow
{
    /// <summary>
    /// The payment search pop-up of the payment process screen: lists the business process's stored payments
    /// (within the From / To dates when they are given); the screen opens the one double-clicked.
    /// </summary>
    public partial class PaymentProcessSearchView : UserControl
    {
        readonly CommodityWCFAgent agent = new CommodityWCFAgent();

        public PaymentProcessSearchView()
        {
            InitializeComponent();
        }

        /// <summary>The business process whose payments are listed; the screen sets it when the pop-up loads.</summary>
        public int BPId { get; set; }

        public void ShowHandlerDialog()
        {
            Visibility = Visibility.Visible;
        }

        public void HideHandlerDialog()
        {
            Visibility = Visibility.Collapsed;
        }

        /// <summary>(Re)loads the list of the business process's payments.</summary>
        public void PaymentProcessViewGetByBPId()
        {
            agent.PaymentProcessViewGetByBPId(BPId, PaymentProcessViewGetByBPIdCompleted);
        }

        void PaymentProcessViewGetByBPIdCompleted(object sender, PaymentProcessViewGetByBPIdCompletedEventArgs e)
        {
            try
            {
                returndbmlPaymentProcessView result = e.Result;
                if (result.objdbmlStatus.StatusId == 1)
                {
                    DateTime? fromDate = dtFromDate.SelectedDate, toDate = dtToDate.SelectedDate;
                    grdPaymentProcess.ItemsSource = new ObservableCollection<dbmlPaymentProcessView>(result.objdbmlPaymentProcessView.Where(r =>
                        (fromDate == null || r.DocumentDate >= fromDate.Value.Date) && (toDate == null || r.DocumentDate < toDate.Value.Date.AddDays(1))));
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
            PaymentProcessViewGetByBPId();
        }

        void btnClose_Click(object sender, RoutedEventArgs e)
        {
            HideHandlerDialog();
        }
    }
}
