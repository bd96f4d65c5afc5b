// Stand-in for the service's payment-process look-up that the indent to vendor reads: the payments made to a vendor
// for a scheme and month. It reads the stand-in's own seeded table dbmlPaymentProcessDetailView (the payment
// process's own tables are another area's), filtered by the scheme, the month and the vendor.
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Common.SmartePDSService
{
    public partial class dbmlPaymentProcessDetailView
    {
        public int PaymentProcessDetailId { get; set; }
        public int PaymentProcessId { get; set; }
        public string DocumentNo { get; set; }
        public DateTime? DocumentDate { get; set; }
        public int? VendorRegistrationId { get; set; }
        public int? SchemeId { get; set; }
        /// <summary>The month paid for: the first day of that month.</summary>
        public DateTime? Month { get; set; }
        public int? CommodityId { get; set; }
        public int? CategoryId { get; set; }
        public int? UOMId { get; set; }
        public decimal? PaymentQty { get; set; }
        public decimal? Rate { get; set; }
        public decimal? Amount { get; set; }
    }

    public partial class returndbmlPaymentProcessDetail : ReturnBase
    {
        public ObservableCollection<dbmlPaymentProcessDetailView> objdbmlPaymentProcessDetailView { get; set; }
    }

    public class PaymentProcessViewGetBySchemeIdMonthVendorIdCompletedEventArgs : CompletedEventArgs<returndbmlPaymentProcessDetail>
    {
        public PaymentProcessViewGetBySchemeIdMonthVendorIdCompletedEventArgs(returndbmlPaymentProcessDetail result, Exception error) : base(result, error) { }
    }

    public static partial class PDSService
    {
        public static returndbmlPaymentProcessDetail PaymentProcessViewGetBySchemeIdMonthVendorId(int schemeId, DateTime month, int vendorId)
        {
            var rows = Store.Table<dbmlPaymentProcessDetailView>()
                .Where(r => r.SchemeId == schemeId && r.VendorRegistrationId == vendorId
                         && r.Month != null && r.Month.Value.Year == month.Year && r.Month.Value.Month == month.Month)
                .OrderBy(r => r.PaymentProcessDetailId);
            return new returndbmlPaymentProcessDetail { objdbmlPaymentProcessDetailView = new ObservableCollection<dbmlPaymentProcessDetailView>(rows) };
        }
    }
}
