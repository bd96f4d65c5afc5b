// Stand-in for the service's payment-process look-up that the indent to vendor reads: the payments made to a vendor
// for a scheme and month, one row per stored payment line (dbmlPaymentProcess and its dbmlPaymentProcessDetail
// lines) of that vendor and scheme whose month is the month asked for.
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Common.SmartePDSService
{
    public partial class dbmlPaymentProcessDetailView
    {
        public int PaymentProcessDetailId { get; set; }
        public int PaymentProcessId { get; set; }
        public int? BPId { get; set; }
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
        public decimal? PraposalAmount { get; set; }
        public decimal? PaymentAmount { get; set; }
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
            var rows = from header in Store.Table<dbmlPaymentProcess>()
                       where header.SchemeCategotyId == schemeId && header.VendorRegistrationId == vendorId
                       join line in Store.Table<dbmlPaymentProcessDetail>() on header.PaymentProcessId equals line.PaymentProcessId
                       where line.Month != null && line.Month.Value.Year == month.Year && line.Month.Value.Month == month.Month
                       orderby header.PaymentProcessId, line.SrNo
                       select new dbmlPaymentProcessDetailView
                       {
                           PaymentProcessDetailId = line.PaymentProcessDetailId,
                           PaymentProcessId = header.PaymentProcessId,
                           BPId = header.BPId,
                           DocumentNo = header.DocumentNo.ToString(),
                           DocumentDate = header.DocumentDate,
                           VendorRegistrationId = header.VendorRegistrationId,
                           SchemeId = header.SchemeCategotyId,
                           Month = line.Month,
                           CommodityId = line.CommodityId,
                           CategoryId = line.CategoryMCId,
                           UOMId = line.UOMId,
                           PaymentQty = line.PaymentQty,
                           Rate = line.Rate,
                           PraposalAmount = line.PraposalAmount,
                           PaymentAmount = line.PaymentAmount,
                       };
            return new returndbmlPaymentProcessDetail { objdbmlPaymentProcessDetailView = new ObservableCollection<dbmlPaymentProcessDetailView>(rows) };
        }
    }
}
