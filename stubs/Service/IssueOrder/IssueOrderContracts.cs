// Stand-in for the service reference's issue-order contracts (issue orders to fair-price shops, welfare institutions
// and millers): the document with its indent rows and bank challan (which tell bindings of changes, as the generated
// contracts do), the search view, the shop, quota and
// requirement rows the indent is generated from, the welfare allocations and the banks of the challan.
using System;
using System.Collections.ObjectModel;
using System.Data.Services.Common;
using System.Linq;

namespace Common.SmartePDSService
{
    /// <summary>The issue order's header.</summary>
    public partial class dbmlIssueOrderForFPS : NotifyingContract
    {
        public int IssueOrderId { get { return Get<int>(); } set { Set(value); } }
        public int BPId { get { return Get<int>(); } set { Set(value); } }
        public int OfficeId { get { return Get<int>(); } set { Set(value); } }
        public int FPSId { get { return Get<int>(); } set { Set(value); } }
        public string ZZShopNo { get { return Get<string>(); } set { Set(value); } }
        public string ZZShopName { get { return Get<string>(); } set { Set(value); } }
        public int? SchemeId { get { return Get<int?>(); } set { Set(value); } }
        public DateTime? ApplicationDate { get { return Get<DateTime?>(); } set { Set(value); } }
        public DateTime? IndentDate { get { return Get<DateTime?>(); } set { Set(value); } }
        public string IssueOrderNo { get { return Get<string>(); } set { Set(value); } }
        public DateTime? IssueOrderDate { get { return Get<DateTime?>(); } set { Set(value); } }
        public int? GodownId { get { return Get<int?>(); } set { Set(value); } }
        public int CreateId { get { return Get<int>(); } set { Set(value); } }
        public DateTime? CreateDate { get { return Get<DateTime?>(); } set { Set(value); } }
        public int UpdateId { get { return Get<int>(); } set { Set(value); } }
        public DateTime? UpdateDate { get { return Get<DateTime?>(); } set { Set(value); } }
    }

    /// <summary>One commodity row of an issue order's indent (its keys and the quantities the goods issue reads are in the
    /// goods issue screen's part of this contract).</summary>
    public partial class dbmlIssueOrderIndent : NotifyingContract
    {
        public int SrNo { get { return Get<int>(); } set { Set(value); } }
        public int? AllocationTypeId { get { return Get<int?>(); } set { Set(value); } }
        public decimal OpeningStock { get { return Get<decimal>(); } set { Set(value); } }
        public decimal? EligibleQuantity { get { return Get<decimal?>(); } set { Set(value); } }
        public decimal? ApprovedQuantity { get { return Get<decimal?>(); } set { Set(value); } }
        public decimal? IssuedQuantity { get { return Get<decimal?>(); } set { Set(value); } }
        public decimal? Rate { get { return Get<decimal?>(); } set { Set(value); } }
        public decimal? Rebate { get { return Get<decimal?>(); } set { Set(value); } }
        public decimal? FPSMargin { get { return Get<decimal?>(); } set { Set(value); } }
        public decimal? Amount { get { return Get<decimal?>(); } set { Set(value); } }
        public decimal? DurgamPoleBagInIndent { get { return Get<decimal?>(); } set { Set(value); } }
        public string IssuedSchedule { get { return Get<string>(); } set { Set(value); } }
        public int? PropertyIdAllocationType { get { return Get<int?>(); } set { Set(value); } }
        public int? PropertyIdRationCardType { get { return Get<int?>(); } set { Set(value); } }
        public int? PropertyIdUOM { get { return Get<int?>(); } set { Set(value); } }
        public int CreateId { get { return Get<int>(); } set { Set(value); } }
        public DateTime? CreateDate { get { return Get<DateTime?>(); } set { Set(value); } }
        public int UpdateId { get { return Get<int>(); } set { Set(value); } }
        public DateTime? UpdateDate { get { return Get<DateTime?>(); } set { Set(value); } }
    }

    /// <summary>The bank challan by which the shop pays for its issue order.</summary>
    public partial class dbmlIssueOrderChallan : NotifyingContract
    {
        public int IssueOrderChallanId { get { return Get<int>(); } set { Set(value); } }
        public int IssueOrderId { get { return Get<int>(); } set { Set(value); } }
        public DateTime? ChallanDate { get { return Get<DateTime?>(); } set { Set(value); } }
        public int PaymentModeId { get { return Get<int>(); } set { Set(value); } }
        public int BankId { get { return Get<int>(); } set { Set(value); } }
        public int? BranchId { get { return Get<int?>(); } set { Set(value); } }
        public string InstrumentNo { get { return Get<string>(); } set { Set(value); } }
        public DateTime? InstrumentDate { get { return Get<DateTime?>(); } set { Set(value); } }
        public decimal? Amount { get { return Get<decimal?>(); } set { Set(value); } }
        public DateTime? DepositeDate { get { return Get<DateTime?>(); } set { Set(value); } }
        public int CreateId { get { return Get<int>(); } set { Set(value); } }
        public DateTime? CreateDate { get { return Get<DateTime?>(); } set { Set(value); } }
        public int UpdateId { get { return Get<int>(); } set { Set(value); } }
        public DateTime? UpdateDate { get { return Get<DateTime?>(); } set { Set(value); } }
    }

    /// <summary>An issue order as one document: header, indent rows, challan and its current workflow activity.</summary>
    public partial class returndbmlIssueOrderForFPS : ReturnBase
    {
        public ObservableCollection<dbmlIssueOrderForFPS> objdbmlIssueOrderForFPSList { get; set; }
        public ObservableCollection<dbmlIssueOrderIndent> objdbmlIssueOrderIndentList { get; set; }
        public ObservableCollection<dbmlIssueOrderChallan> objdbmlIssueOrderChallanList { get; set; }
        public ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityView { get; set; }
        public dbmlPKTable objdbmlPKTable { get; set; }
    }

    /// <summary>A row of the issue-order search.</summary>
    public partial class dbmlIssueOrderForFPSView
    {
        public int IssueOrderId { get; set; }
        public int BPId { get; set; }
        public int OfficeId { get; set; }
        public int FPSId { get; set; }
        public string ZZShopNo { get; set; }
        public string ZZShopName { get; set; }
        public int? SchemeId { get; set; }
        public DateTime? IndentDate { get; set; }
        public string IssueOrderNo { get; set; }
        public DateTime? IssueOrderDate { get; set; }
        public int? GodownId { get; set; }
    }

    public partial class returndbmlIssueOrderForFPSView : ReturnBase
    {
        /// <summary>The answer's status under the name the search's callers read.</summary>
        public dbmlStatus Status { get { return objdbmlStatus; } set { objdbmlStatus = value; } }
        public ObservableCollection<dbmlIssueOrderForFPSView> listIssueOrderForFPSView { get; set; }
    }

    /// <summary>The godowns a shop draws its commodities from.</summary>
    public partial class dbmlFPSGodownLink
    {
        public int FPSGodownLinkId { get; set; }
        public int FPSId { get; set; }
        public int GodownId { get; set; }
    }

    /// <summary>A fair-price shop of the shop master.</summary>
    public partial class dbmlFPSHeader
    {
        public int? FPSUniqueId { get; set; }
        public string ShopNo { get; set; }
        public string ShopName { get; set; }
        public int OfficeId { get; set; }
    }

    public partial class returndbmlFPSDetail : ReturnBase
    {
        public ObservableCollection<dbmlFPSHeader> objdbmlHeader { get; set; }
    }

    /// <summary>A commodity, category and allocation type a shop's indent is generated for, by the calculation of a date.</summary>
    public partial class dbmlRequirementCalculation
    {
        public int FPSId { get; set; }
        /// <summary>The day the shop's requirement was calculated: it holds for indents from that day on.</summary>
        public DateTime? CalculationDate { get; set; }
        public int CommodityId { get; set; }
        public int CategoryId { get; set; }
        public int AllocationTypeId { get; set; }
    }

    public partial class returndbmlRequirementCalculation : ReturnBase
    {
        public ObservableCollection<dbmlRequirementCalculation> objdbmlRequirementCalculation { get; set; }
    }

    /// <summary>
    /// A shop's (or miller's) monthly quota of a commodity for a scheme, category and allocation type, with its rate,
    /// rebate and margin (per cent) and the stock the shop holds; EarlierIssued and IssueMonth are filled by the
    /// operation from the issue orders already stored for the month.
    /// </summary>
    public partial class dbmlFPSQuotaOpStockEarIssue
    {
        public int FPSId { get; set; }
        public int SchemeId { get; set; }
        public int CommodityId { get; set; }
        public int CategoryId { get; set; }
        public int AllocationTypeId { get; set; }
        public int UOMId { get; set; }
        public decimal? Quota { get; set; }
        public decimal? OpStock { get; set; }
        public decimal? EarlierIssued { get; set; }
        public decimal? Rate { get; set; }
        public decimal? Rebate { get; set; }
        public decimal? FPSMargin { get; set; }
        public DateTime? IssueMonth { get; set; }
        public int? PropertyIdAllocationType { get; set; }
        public int? PropertyIdRationCardType { get; set; }
        public int? PropertyIdUOM { get; set; }

        internal dbmlFPSQuotaOpStockEarIssue Clone()
        {
            return (dbmlFPSQuotaOpStockEarIssue)MemberwiseClone();
        }
    }

    public partial class returndbmlFPSQuotaOpStockEarIssue : ReturnBase
    {
        public ObservableCollection<dbmlFPSQuotaOpStockEarIssue> objdbmlFPSQuotaOpStockEarIssue { get; set; }
    }

    /// <summary>An indent of the shop for the month that is already stored, with where it stands in its workflow.</summary>
    public partial class dbmlIssurOrderForFPSWorkFlowStatusView
    {
        public int IssueOrderId { get; set; }
        public int FPSId { get; set; }
        public int AcknowledgementId { get; set; }
        public DateTime IndentDate { get; set; }
        public string ZZStatus { get; set; }
        public string ZZUserName { get; set; }
        public string ZZWorkFlowName { get; set; }
    }

    public partial class returndbmlIssurOrderForFPSWorkFlowStatusView : ReturnBase
    {
        /// <summary>The answer's status under the name the callers read.</summary>
        public dbmlStatus Status { get { return objdbmlStatus; } set { objdbmlStatus = value; } }
        public ObservableCollection<dbmlIssurOrderForFPSWorkFlowStatusView> listdbmlIssurOrderForFPSWorkFlowStatusView { get; set; }
    }

    /// <summary>A welfare institution's allocation of a commodity for a month, drawn through its fair-price shop.</summary>
    public partial class dbmlWelfareInstitutionMonthalyAllocationView
    {
        public int FPSId { get; set; }
        public string InstitutionName { get; set; }
        public int CommodityId { get; set; }
        public int CategoryId { get; set; }
        public int UOMId { get; set; }
        public decimal? Quantity { get; set; }
        public DateTime? Month { get; set; }
    }

    public partial class returndbmlWelfareInstitutions : ReturnBase
    {
        public ObservableCollection<dbmlWelfareInstitutionMonthalyAllocationView> objdbmlWelfareInstitutionMonthalyAllocationView { get; set; }
        public ObservableCollection<dbmlFPSQuotaOpStockEarIssue> objdbmlFPSQuotaOpStockEarIssue { get; set; }
    }

    /// <summary>
    /// What the issue order screens read of a workflow step: the FPS screen's first step (IsFirstStatus) and the miller
    /// screen's step mapped to the header element (PrimaryElementId, ElementId, WorkFlowElementMappingTypeId), on
    /// which each loads the rights for a new order.
    /// </summary>
    public partial class dbmlWorkFlow
    {
        public bool? IsFirstStatus { get; set; }
        public int? PrimaryElementId { get; set; }
        public int? ElementId { get; set; }
        public int? WorkFlowElementMappingTypeId { get; set; }
    }

    /// <summary>
    /// Date is the entry's MonthDate (its month's first day) under the name the issue order screens read: the value
    /// their month lookups and the indent rows' Month take.
    /// </summary>
    public partial class dbmlMonthYear
    {
        public DateTime? Date
        {
            get { return Month >= 1 && Month <= 12 && Year >= 1 ? MonthDate : (DateTime?)null; }
        }
    }

    /// <summary>A business process as the business-process view lists it.</summary>
    public partial class dbmlBusinessProcessView
    {
        public int BusinessProcessId { get; set; }
    }

    public partial class returndbmlVendorRegistrationView : ReturnBase
    {
        public ObservableCollection<dbmlVendorRegistrationView> listVendorRegistrationView { get; set; }
    }

    /// <summary>A bank and a branch of a bank, for the challan.</summary>
    public partial class dbmlBank
    {
        public int BankId { get; set; }
        public string BankName { get; set; }
    }

    public partial class dbmlBankBranch
    {
        public int BranchId { get; set; }
        public int BankId { get; set; }
        public string BranchName { get; set; }
    }

    public partial class returndbmlBank : ReturnBase
    {
        public ObservableCollection<dbmlBank> objdbmlBank { get; set; }
        public ObservableCollection<dbmlBankBranch> objdbmlBankBranch { get; set; }
    }

    public class IssueOrderForFPSInsertCompletedEventArgs : CompletedEventArgs<returndbmlIssueOrderForFPS>
    {
        public IssueOrderForFPSInsertCompletedEventArgs(returndbmlIssueOrderForFPS result, Exception error) : base(result, error) { }
    }

    public class IssueOrderForFPSEditCompletedEventArgs : CompletedEventArgs<returndbmlIssueOrderForFPS>
    {
        public IssueOrderForFPSEditCompletedEventArgs(returndbmlIssueOrderForFPS result, Exception error) : base(result, error) { }
    }

    public class IssueOrderForFPSDeleteCompletedEventArgs : CompletedEventArgs<returndbmlStatus>
    {
        public IssueOrderForFPSDeleteCompletedEventArgs(returndbmlStatus result, Exception error) : base(result, error) { }
    }

    public class IssueOrderForFPSGetByIssueOrderIdCompletedEventArgs : CompletedEventArgs<returndbmlIssueOrderForFPS>
    {
        public IssueOrderForFPSGetByIssueOrderIdCompletedEventArgs(returndbmlIssueOrderForFPS result, Exception error) : base(result, error) { }
    }

    public class IssueOrderForFPSViewGetBySearchTypeCompletedEventArgs : CompletedEventArgs<returndbmlIssueOrderForFPSView>
    {
        public IssueOrderForFPSViewGetBySearchTypeCompletedEventArgs(returndbmlIssueOrderForFPSView result, Exception error) : base(result, error) { }
    }

    public class WelfareInstitutionMonthalyAllocationGetByFPSIdMonthCompletedEventArgs : CompletedEventArgs<returndbmlWelfareInstitutions>
    {
        public WelfareInstitutionMonthalyAllocationGetByFPSIdMonthCompletedEventArgs(returndbmlWelfareInstitutions result, Exception error) : base(result, error) { }
    }
}

namespace Common.WCFDataServiceRefrence
{
    using Common.SmartePDSService;

    /// <summary>The godowns a shop draws its commodities from.</summary>
    [DataServiceKey("FPSGodownLinkId")]
    public partial class edmxFPSGodownLinkView
    {
        public int FPSGodownLinkId { get; set; }
        public int FPSId { get; set; }
        public int GodownId { get; set; }
        public string GodownName { get; set; }
    }

    public partial class PDSDataContext
    {
        public IQueryable<edmxFPSGodownLinkView> edmxFPSGodownLinkView
        {
            get
            {
                return Store.Table<dbmlFPSGodownLink>()
                            .Select(l => new edmxFPSGodownLinkView
                            {
                                FPSGodownLinkId = l.FPSGodownLinkId,
                                FPSId = l.FPSId,
                                GodownId = l.GodownId,
                                GodownName = Store.Table<dbmlGodown>().Where(g => g.GodownId == l.GodownId).Select(g => g.GodownName).FirstOrDefault()
                            })
                            .ToList().AsQueryable();
            }
        }
    }
}
