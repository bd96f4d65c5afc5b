// Stand-in for the service's payment-process contracts and operations (business processes 1093 and 1224): the
// payment header, its detail lines (one per GOI allocation line paid), its payment orders and payment references
// (one row per commodity group), and the search list. The rows live in the stand-in's in-memory tables.
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Common.SmartePDSService
{
    public partial class dbmlPaymentProcess : NotifyingContract
    {
        public int PaymentProcessId { get { return Get<int>(); } set { Set(value); } }
        public int BPId { get { return Get<int>(); } set { Set(value); } }
        public int DBId { get { return Get<int>(); } set { Set(value); } }
        public int OfficeId { get { return Get<int>(); } set { Set(value); } }
        public int DocumentNo { get { return Get<int>(); } set { Set(value); } }
        public DateTime? DocumentDate { get { return Get<DateTime?>(); } set { Set(value); } }
        public string FileNo { get { return Get<string>(); } set { Set(value); } }
        public int SchemeCategotyId { get { return Get<int>(); } set { Set(value); } }
        public int PaymentTypePropId { get { return Get<int>(); } set { Set(value); } }
        public int? PaymentModePropId { get { return Get<int?>(); } set { Set(value); } }
        public int VendorRegistrationId { get { return Get<int>(); } set { Set(value); } }
        public int GOIAllocationTypeId { get { return Get<int>(); } set { Set(value); } }
        public string IFDNo { get { return Get<string>(); } set { Set(value); } }
        public DateTime? IFDDate { get { return Get<DateTime?>(); } set { Set(value); } }
        public int CreateId { get { return Get<int>(); } set { Set(value); } }
        public DateTime? CreateDate { get { return Get<DateTime?>(); } set { Set(value); } }
        public int UpdateId { get { return Get<int>(); } set { Set(value); } }
        public DateTime? UpdateDate { get { return Get<DateTime?>(); } set { Set(value); } }
    }

    public partial class dbmlPaymentProcessDetail : NotifyingContract
    {
        public int PaymentProcessDetailId { get { return Get<int>(); } set { Set(value); } }
        public int PaymentProcessId { get { return Get<int>(); } set { Set(value); } }
        public int? SrNo { get { return Get<int?>(); } set { Set(value); } }
        public int? GroupId { get { return Get<int?>(); } set { Set(value); } }
        public int? GOIAllocationId { get { return Get<int?>(); } set { Set(value); } }
        public string GOIAllocationNo { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The GOI allocation line (monthly commodity allocation) this row pays.</summary>
        public int GoIAllocationDetailId { get { return Get<int>(); } set { Set(value); } }
        /// <summary>The GOI pop-up's row id: the same allocation line as GoIAllocationDetailId, under the pop-up's name.</summary>
        public int GOIAllocationPaymentProcessViewId
        {
            get { return GoIAllocationDetailId; }
            set { GoIAllocationDetailId = value; }
        }
        public int CommodityId { get { return Get<int>(); } set { Set(value); } }
        public int CategoryMCId { get { return Get<int>(); } set { Set(value); } }
        public DateTime? Month { get { return Get<DateTime?>(); } set { Set(value); } }
        public int? UOMId { get { return Get<int?>(); } set { Set(value); } }
        public decimal? AllocatedQty { get { return Get<decimal?>(); } set { Set(value); } }
        public decimal? PaymentQty { get { return Get<decimal?>(); } set { Set(value); } }
        public decimal? Rate { get { return Get<decimal?>(); } set { Set(value); } }
        public decimal PraposalAmount { get { return Get<decimal>(); } set { Set(value); } }
        public decimal PaymentAmount { get { return Get<decimal>(); } set { Set(value); } }
        public decimal AdjustmentAmount { get { return Get<decimal>(); } set { Set(value); } }
    }

    /// <summary>A payment order and its payment reference: one row per commodity group of the detail lines.</summary>
    public partial class dbmlPaymentProcessOrderReference
    {
        public int PaymentProcessOrderReferenceId { get; set; }
        public int PaymentProcessId { get; set; }
        public int? SrNo { get; set; }
        public int? GroupId { get; set; }
        public int CommodityId { get; set; }
        public int CategoryMCId { get; set; }
        public DateTime? Month { get; set; }
        public decimal PraposalAmount { get; set; }
        public decimal PaymentAmount { get; set; }
        public decimal AdjustmentAmount { get; set; }
        public string OrderNo { get; set; }
        public DateTime? OrderDate { get; set; }
        public string AuthorityOrderNo { get; set; }
        public DateTime? PaymentDate { get; set; }
        public int? PaymentModePropId { get; set; }
        public string PaymentRefNo { get; set; }
        public string AccountName { get; set; }
        public string AccountNo { get; set; }
        public string PaymentRemark { get; set; }
    }

    /// <summary>
    /// The payment order / reference rows as the screen shows them. The payment order and reference grids' row
    /// handlers read their rows as payment lines (amounts, commodity, month), so the view row is one.
    /// </summary>
    public partial class dbmlPaymentProcessOrderReferenceView : dbmlPaymentProcessDetail
    {
        public string OrderNo { get { return Get<string>(); } set { Set(value); } }
        public DateTime? OrderDate { get { return Get<DateTime?>(); } set { Set(value); } }
        public string AuthorityOrderNo { get { return Get<string>(); } set { Set(value); } }
        public DateTime? PaymentDate { get { return Get<DateTime?>(); } set { Set(value); } }
        public int? PaymentModePropId { get { return Get<int?>(); } set { Set(value); } }
        public string PaymentRefNo { get { return Get<string>(); } set { Set(value); } }
        public string AccountName { get { return Get<string>(); } set { Set(value); } }
        public string AccountNo { get { return Get<string>(); } set { Set(value); } }
        public string PaymentRemark { get { return Get<string>(); } set { Set(value); } }
    }

    public partial class returndbmlPaymentProcess : ReturnBase
    {
        public ObservableCollection<dbmlPaymentProcess> objdbmlPaymentProcess { get; set; }
        public ObservableCollection<dbmlPaymentProcessDetail> objdbmlPaymentProcessDetail { get; set; }
        public ObservableCollection<dbmlPaymentProcessOrderReference> objdbmlPaymentProcessOrderReference { get; set; }
        public ObservableCollection<dbmlPaymentProcessOrderReferenceView> objdbmlPaymentProcessOrderReferenceView { get; set; }
        /// <summary>The payment's current workflow step (its active activity rows).</summary>
        public ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityView { get; set; }
        public dbmlPKTable objdbmlPKTable { get; set; }
    }

    public partial class returndbmlPaymentProcessOrderReference : ReturnBase
    {
    }

    /// <summary>A row of the payment search list: the header with the totals of its lines.</summary>
    public partial class dbmlPaymentProcessView
    {
        public int PaymentProcessId { get; set; }
        public int BPId { get; set; }
        public int DocumentNo { get; set; }
        public DateTime? DocumentDate { get; set; }
        public string FileNo { get; set; }
        public int SchemeCategotyId { get; set; }
        public int VendorRegistrationId { get; set; }
        public int PaymentTypePropId { get; set; }
        public int GOIAllocationTypeId { get; set; }
        public string IFDNo { get; set; }
        public decimal PraposalAmount { get; set; }
        public decimal PaymentAmount { get; set; }
        /// <summary>The document's current workflow step and status.</summary>
        public string WorkFlowName { get; set; }
        public string StatusName { get; set; }
    }

    public partial class returndbmlPaymentProcessView : ReturnBase
    {
        public ObservableCollection<dbmlPaymentProcessView> objdbmlPaymentProcessView { get; set; }
    }

    public class PaymentProcessGetByPaymentProcessIdCompletedEventArgs : CompletedEventArgs<returndbmlPaymentProcess>
    {
        public PaymentProcessGetByPaymentProcessIdCompletedEventArgs(returndbmlPaymentProcess result, Exception error) : base(result, error) { }
    }

    public class PaymentProcessViewGetByBPIdCompletedEventArgs : CompletedEventArgs<returndbmlPaymentProcessView>
    {
        public PaymentProcessViewGetByBPIdCompletedEventArgs(returndbmlPaymentProcessView result, Exception error) : base(result, error) { }
    }

    public static partial class PDSService
    {
        /// <summary>
        /// Stores a new payment: the header gets the next id and the business process's next document number; its
        /// detail lines and order/reference rows get their ids and the header's id; the document opens on the first
        /// step of its business process's workflow. Answers with the new id.
        /// </summary>
        public static returndbmlPaymentProcess PaymentProcessInsert(returndbmlPaymentProcess payment)
        {
            dbmlPaymentProcess header = payment == null || payment.objdbmlPaymentProcess == null ? null : payment.objdbmlPaymentProcess.FirstOrDefault();
            if (header == null)
                return Answer.Fail<returndbmlPaymentProcess>("No payment process to save.");
            var headers = Store.Table<dbmlPaymentProcess>();
            header.PaymentProcessId = Store.NextId<dbmlPaymentProcess>(r => r.PaymentProcessId);
            header.DocumentNo = headers.Where(r => r.BPId == header.BPId).Select(r => r.DocumentNo).DefaultIfEmpty(0).Max() + 1;
            headers.Add(header);
            SavePaymentProcessLines(header.PaymentProcessId, payment);
            WorkFlowActivityStartDocument(header.BPId, header.PaymentProcessId, payment.objdbmlWorkFlowActivityView, header.OfficeId, header.CreateId, OpenStatus, AcceptActivity);
            return new returndbmlPaymentProcess { objdbmlPKTable = new dbmlPKTable { PKTableId = header.PaymentProcessId } };
        }

        /// <summary>
        /// Replaces a stored payment's header, detail lines and order/reference rows with those sent, and records the
        /// edit activity row sent with them as the document's current workflow row.
        /// </summary>
        public static returndbmlPaymentProcess PaymentProcessEdit(returndbmlPaymentProcess payment)
        {
            dbmlPaymentProcess header = payment == null || payment.objdbmlPaymentProcess == null ? null : payment.objdbmlPaymentProcess.FirstOrDefault();
            dbmlPaymentProcess stored = header == null ? null : Store.Table<dbmlPaymentProcess>().FirstOrDefault(r => r.PaymentProcessId == header.PaymentProcessId);
            if (stored == null)
                return Answer.Fail<returndbmlPaymentProcess>("Payment process not found.");
            header.DocumentNo = stored.DocumentNo;
            header.CreateId = stored.CreateId;
            header.CreateDate = stored.CreateDate;
            Store.Save(header, r => r.PaymentProcessId);
            SavePaymentProcessLines(header.PaymentProcessId, payment);
            if (payment.objdbmlWorkFlowActivityView != null && payment.objdbmlWorkFlowActivityView.Count > 0)
                WorkFlowActivityInsert(payment.objdbmlWorkFlowActivityView);
            return new returndbmlPaymentProcess { objdbmlPKTable = new dbmlPKTable { PKTableId = header.PaymentProcessId } };
        }

        private static void SavePaymentProcessLines(int paymentProcessId, returndbmlPaymentProcess payment)
        {
            var details = Store.Table<dbmlPaymentProcessDetail>();
            details.RemoveAll(r => r.PaymentProcessId == paymentProcessId);
            foreach (var row in payment.objdbmlPaymentProcessDetail ?? new ObservableCollection<dbmlPaymentProcessDetail>())
            {
                row.PaymentProcessDetailId = Store.NextId<dbmlPaymentProcessDetail>(r => r.PaymentProcessDetailId);
                row.PaymentProcessId = paymentProcessId;
                details.Add(row);
            }
            var references = Store.Table<dbmlPaymentProcessOrderReference>();
            references.RemoveAll(r => r.PaymentProcessId == paymentProcessId);
            foreach (var row in payment.objdbmlPaymentProcessOrderReference ?? new ObservableCollection<dbmlPaymentProcessOrderReference>())
            {
                row.PaymentProcessOrderReferenceId = Store.NextId<dbmlPaymentProcessOrderReference>(r => r.PaymentProcessOrderReferenceId);
                row.PaymentProcessId = paymentProcessId;
                references.Add(row);
            }
        }

        /// <summary>Removes a payment with its detail lines, order/reference rows and workflow rows.</summary>
        public static returndbmlStatus PaymentProcessDelete(int paymentProcessId)
        {
            dbmlPaymentProcess header = Store.Table<dbmlPaymentProcess>().FirstOrDefault(r => r.PaymentProcessId == paymentProcessId);
            if (header == null)
                return Answer.Fail<returndbmlStatus>("Payment process not found.");
            Store.Table<dbmlPaymentProcess>().Remove(header);
            Store.Table<dbmlWorkFlowActivityView>().RemoveAll(a => a.BusinessProcessId == header.BPId && a.DocId == paymentProcessId);
            Store.Table<dbmlPaymentProcessDetail>().RemoveAll(r => r.PaymentProcessId == paymentProcessId);
            Store.Table<dbmlPaymentProcessOrderReference>().RemoveAll(r => r.PaymentProcessId == paymentProcessId);
            return new returndbmlStatus();
        }

        /// <summary>
        /// A stored payment: its header, detail lines in serial order, order/reference rows as the screen shows them and
        /// its current workflow rows.
        /// </summary>
        public static returndbmlPaymentProcess PaymentProcessGetByPaymentProcessId(int paymentProcessId)
        {
            dbmlPaymentProcess header = Store.Table<dbmlPaymentProcess>().FirstOrDefault(r => r.PaymentProcessId == paymentProcessId);
            if (header == null)
                return Answer.Fail<returndbmlPaymentProcess>("Payment process not found.");
            var references = Store.Table<dbmlPaymentProcessOrderReference>().Where(r => r.PaymentProcessId == paymentProcessId).OrderBy(r => r.GroupId);
            return new returndbmlPaymentProcess
            {
                objdbmlPaymentProcess = new ObservableCollection<dbmlPaymentProcess> { header },
                objdbmlWorkFlowActivityView = WorkFlowActivitiesOfDocument(header.BPId, header.PaymentProcessId),
                objdbmlPaymentProcessDetail = new ObservableCollection<dbmlPaymentProcessDetail>(
                    Store.Table<dbmlPaymentProcessDetail>().Where(r => r.PaymentProcessId == paymentProcessId).OrderBy(r => r.SrNo)),
                objdbmlPaymentProcessOrderReferenceView = new ObservableCollection<dbmlPaymentProcessOrderReferenceView>(references.Select((r, i) => new dbmlPaymentProcessOrderReferenceView
                {
                    PaymentProcessId = r.PaymentProcessId,
                    SrNo = r.SrNo ?? i + 1,
                    GroupId = r.GroupId,
                    CommodityId = r.CommodityId,
                    CategoryMCId = r.CategoryMCId,
                    Month = r.Month,
                    PraposalAmount = r.PraposalAmount,
                    PaymentAmount = r.PaymentAmount,
                    AdjustmentAmount = r.AdjustmentAmount,
                    OrderNo = r.OrderNo,
                    OrderDate = r.OrderDate,
                    AuthorityOrderNo = r.AuthorityOrderNo,
                    PaymentDate = r.PaymentDate,
                    PaymentModePropId = r.PaymentModePropId,
                    PaymentRefNo = r.PaymentRefNo,
                    AccountName = r.AccountName,
                    AccountNo = r.AccountNo,
                    PaymentRemark = r.PaymentRemark
                }))
            };
        }

        /// <summary>
        /// The business process's stored payments, newest first, with the totals of their detail lines and their current
        /// workflow step and status.
        /// </summary>
        public static returndbmlPaymentProcessView PaymentProcessViewGetByBPId(int bpId)
        {
            var details = Store.Table<dbmlPaymentProcessDetail>();
            return new returndbmlPaymentProcessView
            {
                objdbmlPaymentProcessView = new ObservableCollection<dbmlPaymentProcessView>(Store.Table<dbmlPaymentProcess>()
                    .Where(r => r.BPId == bpId)
                    .OrderByDescending(r => r.DocumentDate).ThenByDescending(r => r.PaymentProcessId)
                    .Select(r => new dbmlPaymentProcessView
                    {
                        PaymentProcessId = r.PaymentProcessId,
                        BPId = r.BPId,
                        DocumentNo = r.DocumentNo,
                        DocumentDate = r.DocumentDate,
                        FileNo = r.FileNo,
                        SchemeCategotyId = r.SchemeCategotyId,
                        VendorRegistrationId = r.VendorRegistrationId,
                        PaymentTypePropId = r.PaymentTypePropId,
                        GOIAllocationTypeId = r.GOIAllocationTypeId,
                        IFDNo = r.IFDNo,
                        PraposalAmount = details.Where(d => d.PaymentProcessId == r.PaymentProcessId).Sum(d => d.PraposalAmount),
                        PaymentAmount = details.Where(d => d.PaymentProcessId == r.PaymentProcessId).Sum(d => d.PaymentAmount),
                        WorkFlowName = WorkFlowActivitiesOfDocument(r.BPId, r.PaymentProcessId).Select(a => a.WorkFlowName).FirstOrDefault(),
                        StatusName = WorkFlowActivitiesOfDocument(r.BPId, r.PaymentProcessId).Select(a => a.StatusName).FirstOrDefault()
                    }))
            };
        }
    }
}
