// Stand-in for the service's issue orders as the goods issue screen sees them: the orders still pending at the
// godown (to shops, welfare institutions, MDM and ICDS contractors, millers), their indent lines and summaries with
// what the stored tokens have issued against them, the contractors, and the OData views of pending orders, tokens
// and shops. The orders to shops, welfare institutions and millers are the stored issue orders that the issue order
// screens save, once approved on their last step; those to MDM and ICDS contractors, which no screen saves, are read
// from their seeded tables. What is issued is summed from stored tokens.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Common.WCFDataServiceRefrence;

namespace Common.SmartePDSService
{
    #region Contracts

    /// <summary>An indent line of an issue order: a commodity for a ration-card category and month.</summary>
    public partial class dbmlIssueOrderIndent
    {
        public int IssueOrderId { get { return Get<int>(); } set { Set(value); } }
        public int IndentId { get { return Get<int>(); } set { Set(value); } }
        public int CommodityId { get { return Get<int>(); } set { Set(value); } }
        public int CategoryId { get { return Get<int>(); } set { Set(value); } }
        public DateTime? Month { get { return Get<DateTime?>(); } set { Set(value); } }
        public int UOMId { get { return Get<int>(); } set { Set(value); } }
        public decimal IndentQuantity { get { return Get<decimal>(); } set { Set(value); } }
        public decimal? GoodsIssuedQuantity { get { return Get<decimal?>(); } set { Set(value); } }
        public decimal? Quota { get { return Get<decimal?>(); } set { Set(value); } }
        public decimal? AllreadyLifted { get { return Get<decimal?>(); } set { Set(value); } }
    }

    /// <summary>An issue order's quantity of one commodity: approved, and issued by the stored tokens.</summary>
    public partial class dbmlIssueOrderIndentSummary
    {
        public int IssueOrderId { get; set; }
        public int CommodityId { get; set; }
        public int UOMId { get; set; }
        public decimal ApprovedQuantity { get; set; }
        public decimal IssuedQuantity { get; set; }
    }

    /// <summary>An MDM issue order's quantity of one commodity for one contractor.</summary>
    public partial class dbmlIssueOrderForMDMSummary
    {
        public int IssueOrderId { get; set; }
        public int ContractorId { get; set; }
        public int CommodityId { get; set; }
        public int UOMId { get; set; }
        public decimal? Quantity { get; set; }
        public decimal? IssuedQuantity { get; set; }
    }

    /// <summary>An ICDS issue order's quantity of one commodity for one contractor.</summary>
    public partial class dbmlIssueOrderForICDSSummary
    {
        public int IssueOrderId { get; set; }
        public int ContractorId { get; set; }
        public int CommodityId { get; set; }
        public int UOMId { get; set; }
        public decimal? Quantity { get; set; }
        public decimal? IssuedQuantity { get; set; }
    }

    public partial class dbmlPendingIssueorderForICD
    {
        public int IssueOrderId { get; set; }
        public int IssueOrderNo { get; set; }
        public DateTime? IssueOrderDate { get; set; }
        public int ICDSContractorId { get; set; }
        public string ContractorName { get; set; }
        public int SchemeId { get; set; }
        public int? GodownId { get; set; }
    }

    /// <summary>A pending miller issue order (business process 1436) or Adim Janjati (GAMPCS) order (1437).</summary>
    public partial class dbmlPendingIssueOrderForMillerView
    {
        public int IssueOrderId { get; set; }
        public int BPId { get; set; }
        public int IssueOrderNo { get; set; }
        public DateTime? IssueOrderDate { get; set; }
        public int FPSId { get; set; }
        public string ShopNo { get; set; }
        public string ShopName { get; set; }
        public int? SchemeId { get; set; }
        public int? GodownId { get; set; }
    }

    public partial class dbmlMDMContractor
    {
        public int MDMContractorId { get; set; }
        public string ContractorName { get; set; }
    }

    public partial class dbmlICDSContractor
    {
        public int ICDSContractorId { get; set; }
        public string ContractorName { get; set; }
    }

    public partial class returndbmlIssueOrderIndentSelf : ReturnBase
    {
        public ObservableCollection<dbmlIssueOrderIndent> objdbmlIssueOrderIndentList { get; set; }
    }

    public partial class returndbmlIssueOrderIndentSummary : ReturnBase
    {
        public ObservableCollection<dbmlIssueOrderIndentSummary> objdbmlIssueOrderIndentList { get; set; }
    }

    public partial class returndbmlIssueOrderForMDMSummary : ReturnBase
    {
        public ObservableCollection<dbmlIssueOrderForMDMSummary> objIssueOrderForMDMSummary { get; set; }
    }

    public partial class returndbmlIssueOrderForICDSSummary : ReturnBase
    {
        public ObservableCollection<dbmlIssueOrderForICDSSummary> objIssueOrderForICDSSummary { get; set; }
    }

    public partial class returndbmlPendingIssueorderForICD : ReturnBase
    {
        public ObservableCollection<dbmlPendingIssueorderForICD> objdbmlPendingIssueorderForICD { get; set; }
    }

    public partial class returndbmlPendingIssueOrderForMillerView : ReturnBase
    {
        public ObservableCollection<dbmlPendingIssueOrderForMillerView> objdbmlPendingIssueOrderForMillerView { get; set; }
    }

    public partial class returndbmlMDMContractor : ReturnBase
    {
        public ObservableCollection<dbmlMDMContractor> objdbmlMDMContractor { get; set; }
    }

    public partial class returndbmlICDSContractor : ReturnBase
    {
        public ObservableCollection<dbmlICDSContractor> objdbmlICDSContractor { get; set; }
    }

    public partial class returndbmlIssueOrderSelf : ReturnBase
    {
        public ObservableCollection<dbmlIssueOrderForFPS> objdbmlIssueOrderForFPSList { get; set; }
    }

    public class GetPendingIssuOrderIndentByIssueOrderIdCompletedEventArgs : CompletedEventArgs<returndbmlIssueOrderIndentSelf>
    {
        public GetPendingIssuOrderIndentByIssueOrderIdCompletedEventArgs(returndbmlIssueOrderIndentSelf result, Exception error) : base(result, error) { }
    }

    public class GetPendingIssuOrderIndentSummaryByIssueOrderIdCompletedEventArgs : CompletedEventArgs<returndbmlIssueOrderIndentSummary>
    {
        public GetPendingIssuOrderIndentSummaryByIssueOrderIdCompletedEventArgs(returndbmlIssueOrderIndentSummary result, Exception error) : base(result, error) { }
    }

    public class GetPendingIssueOrderForMDMSummaryByIssueOrderIdContractorIdCompletedEventArgs : CompletedEventArgs<returndbmlIssueOrderForMDMSummary>
    {
        public GetPendingIssueOrderForMDMSummaryByIssueOrderIdContractorIdCompletedEventArgs(returndbmlIssueOrderForMDMSummary result, Exception error) : base(result, error) { }
    }

    public class GetPendingIssueOrderForICDSSummaryByIssueOrderIdContractorIdCompletedEventArgs : CompletedEventArgs<returndbmlIssueOrderForICDSSummary>
    {
        public GetPendingIssueOrderForICDSSummaryByIssueOrderIdContractorIdCompletedEventArgs(returndbmlIssueOrderForICDSSummary result, Exception error) : base(result, error) { }
    }

    public class MDMContractorGetAllCompletedEventArgs : CompletedEventArgs<returndbmlMDMContractor>
    {
        public MDMContractorGetAllCompletedEventArgs(returndbmlMDMContractor result, Exception error) : base(result, error) { }
    }

    public class ICDSContractorGetAllCompletedEventArgs : CompletedEventArgs<returndbmlICDSContractor>
    {
        public ICDSContractorGetAllCompletedEventArgs(returndbmlICDSContractor result, Exception error) : base(result, error) { }
    }

    public class GetPendingIssueOrderToIssueCompletedEventArgs : CompletedEventArgs<returndbmlIssueOrderSelf>
    {
        public GetPendingIssueOrderToIssueCompletedEventArgs(returndbmlIssueOrderSelf result, Exception error) : base(result, error) { }
    }

    #endregion

    public static partial class PDSService
    {
        /// <summary>The order's indent lines, each with what the stored tokens loaded against it.</summary>
        public static returndbmlIssueOrderIndentSelf GetPendingIssuOrderIndentByIssueOrderId(int issueOrderId)
        {
            var tokens = TokensOf(issueOrderId, null);
            var lines = Store.Table<dbmlIssueOrderIndent>().Where(l => l.IssueOrderId == issueOrderId).ToList();
            if (lines.Count == 0)
                return Answer.Fail<returndbmlIssueOrderIndentSelf>("Issue order has no indent lines.");
            foreach (var line in lines)
                line.GoodsIssuedQuantity = Store.Table<dbmlGoodsIssueCommodityCategoryWise>()
                    .Where(c => tokens.Contains(c.GoodsIssueId) && c.IndentId == line.IndentId && c.CommodityId == line.CommodityId && c.CategoryId == line.CategoryId)
                    .Sum(c => c.LoadingQuantity);
            return new returndbmlIssueOrderIndentSelf { objdbmlIssueOrderIndentList = new ObservableCollection<dbmlIssueOrderIndent>(lines.OrderBy(l => l.CommodityId).ThenBy(l => l.CategoryId)) };
        }

        /// <summary>The order's quantity per commodity and what the stored tokens loaded of it.</summary>
        public static returndbmlIssueOrderIndentSummary GetPendingIssuOrderIndentSummaryByIssueOrderId(int issueOrderId)
        {
            var lines = Store.Table<dbmlIssueOrderIndent>().Where(l => l.IssueOrderId == issueOrderId).ToList();
            if (lines.Count == 0)
                return Answer.Fail<returndbmlIssueOrderIndentSummary>("Issue order has no indent lines.");
            return new returndbmlIssueOrderIndentSummary
            {
                objdbmlIssueOrderIndentList = new ObservableCollection<dbmlIssueOrderIndentSummary>(lines
                    .GroupBy(l => new { l.CommodityId, l.UOMId })
                    .OrderBy(g => g.Key.CommodityId)
                    .Select(g => new dbmlIssueOrderIndentSummary
                    {
                        IssueOrderId = issueOrderId,
                        CommodityId = g.Key.CommodityId,
                        UOMId = g.Key.UOMId,
                        ApprovedQuantity = g.Sum(l => l.ApprovedQuantity ?? l.IndentQuantity),
                        IssuedQuantity = LoadedOf(issueOrderId, null, g.Key.CommodityId)
                    }))
            };
        }

        public static returndbmlIssueOrderForMDMSummary GetPendingIssueOrderForMDMSummaryByIssueOrderIdContractorId(int issueOrderId, int contractorId)
        {
            var rows = Store.Table<dbmlIssueOrderForMDMSummary>().Where(r => r.IssueOrderId == issueOrderId && r.ContractorId == contractorId).ToList();
            if (rows.Count == 0)
                return Answer.Fail<returndbmlIssueOrderForMDMSummary>("No MDM issue order for this contractor.");
            rows.ForEach(r => r.IssuedQuantity = LoadedOf(issueOrderId, contractorId, r.CommodityId));
            return new returndbmlIssueOrderForMDMSummary { objIssueOrderForMDMSummary = new ObservableCollection<dbmlIssueOrderForMDMSummary>(rows.OrderBy(r => r.CommodityId)) };
        }

        public static returndbmlIssueOrderForICDSSummary GetPendingIssueOrderForICDSSummaryByIssueOrderIdContractorId(int issueOrderId, int contractorId)
        {
            var rows = Store.Table<dbmlIssueOrderForICDSSummary>().Where(r => r.IssueOrderId == issueOrderId && r.ContractorId == contractorId).ToList();
            if (rows.Count == 0)
                return Answer.Fail<returndbmlIssueOrderForICDSSummary>("No ICDS issue order for this contractor.");
            rows.ForEach(r => r.IssuedQuantity = LoadedOf(issueOrderId, contractorId, r.CommodityId));
            return new returndbmlIssueOrderForICDSSummary { objIssueOrderForICDSSummary = new ObservableCollection<dbmlIssueOrderForICDSSummary>(rows.OrderBy(r => r.CommodityId)) };
        }

        public static returndbmlPendingIssueorderForICD PendingIssueorderForICDGetAll()
        {
            return new returndbmlPendingIssueorderForICD
            {
                objdbmlPendingIssueorderForICD = new ObservableCollection<dbmlPendingIssueorderForICD>(Store.Table<dbmlPendingIssueorderForICD>()
                    .Where(o => IsPending(Store.Table<dbmlIssueOrderForICDSSummary>().Where(r => r.IssueOrderId == o.IssueOrderId && r.ContractorId == o.ICDSContractorId).Sum(r => r.Quantity ?? 0), o.IssueOrderId, o.ICDSContractorId))
                    .OrderBy(o => o.IssueOrderDate))
            };
        }

        /// <summary>The pending miller orders of the business process (1436 millers, 1437 Adim Janjati).</summary>
        public static returndbmlPendingIssueOrderForMillerView PendingIssueOrderForMillerViewGetByBPId(int businessProcessId)
        {
            return new returndbmlPendingIssueOrderForMillerView
            {
                objdbmlPendingIssueOrderForMillerView = new ObservableCollection<dbmlPendingIssueOrderForMillerView>(PendingIssueOrders(businessProcessId)
                    .Select(o => new { o, miller = Store.Table<dbmlVendorRegistrationView>().FirstOrDefault(v => v.VendorId == o.FPSId) })
                    .Select(m => new dbmlPendingIssueOrderForMillerView
                    {
                        IssueOrderId = m.o.IssueOrderId, BPId = m.o.BPId, IssueOrderNo = NumberOf(m.o.IssueOrderNo), IssueOrderDate = m.o.IssueOrderDate, FPSId = m.o.FPSId,
                        ShopNo = string.IsNullOrEmpty(m.o.ZZShopNo) && m.miller != null ? m.miller.VendorCode : m.o.ZZShopNo,
                        ShopName = string.IsNullOrEmpty(m.o.ZZShopName) && m.miller != null ? m.miller.VendorName : m.o.ZZShopName,
                        SchemeId = m.o.SchemeId, GodownId = m.o.GodownId
                    }))
            };
        }

        public static returndbmlMDMContractor MDMContractorGetAll()
        {
            return new returndbmlMDMContractor { objdbmlMDMContractor = new ObservableCollection<dbmlMDMContractor>(Store.Table<dbmlMDMContractor>().OrderBy(c => c.MDMContractorId)) };
        }

        public static returndbmlICDSContractor ICDSContractorGetAll()
        {
            return new returndbmlICDSContractor { objdbmlICDSContractor = new ObservableCollection<dbmlICDSContractor>(Store.Table<dbmlICDSContractor>().OrderBy(c => c.ICDSContractorId)) };
        }

        #region Views of the OData feed

        internal static IEnumerable<edmxPendingIssueOrderForFPSView> PendingIssueOrderForFPSView()
        {
            return PendingIssueOrders(1111).Select(o => new edmxPendingIssueOrderForFPSView { IssueOrderId = o.IssueOrderId, IssueOrderNo = NumberOf(o.IssueOrderNo), IssueOrderDate = o.IssueOrderDate, FPSId = o.FPSId, ShopNo = o.ZZShopNo, ShopName = o.ZZShopName, SchemeId = o.SchemeId, GodownId = o.GodownId });
        }

        internal static IEnumerable<edmxPendingIssueOrderForWelfareFPSView> PendingIssueOrderForWelfareFPSView()
        {
            return PendingIssueOrders(1113).Select(o => new edmxPendingIssueOrderForWelfareFPSView { IssueOrderId = o.IssueOrderId, IssueOrderNo = NumberOf(o.IssueOrderNo), IssueOrderDate = o.IssueOrderDate, FPSId = o.FPSId, ShopNo = o.ZZShopNo, ShopName = o.ZZShopName, SchemeId = o.SchemeId, GodownId = o.GodownId });
        }

        internal static IEnumerable<edmxPendingIssueorderForMDM> PendingIssueorderForMDM()
        {
            return Store.Table<edmxPendingIssueorderForMDM>().Where(o => IsPending(
                Store.Table<dbmlIssueOrderForMDMSummary>().Where(r => r.IssueOrderId == o.IssueOrderId && r.ContractorId == o.MDMContractorId).Sum(r => r.Quantity ?? 0),
                o.IssueOrderId, o.MDMContractorId));
        }

        /// <summary>The stored tokens with their shop, miller, society or contractor; a token is open until each of its commodities is loaded to plan.</summary>
        internal static IEnumerable<edmxGoodsIssueView> GoodsIssueView()
        {
            return Store.Table<dbmlGoodsIssue>().ToList().Select(g => new edmxGoodsIssueView
            {
                GoodsIssueId = g.GoodsIssueId,
                BPId = g.BPId,
                RefBPId = g.RefBPId,
                IssueOrderId = g.IssueOrderId,
                IssueOrderNo = g.IssueOrderNo,
                IssueOrderDate = g.IssueOrderDate,
                TokenNo = g.TokenNo,
                TokenDate = g.TokenDate,
                ShopNo = ShopOf(g.FPSId) == null ? MillerOf(g)?.VendorCode : ShopOf(g.FPSId).ShopNo,
                ShopName = ShopOf(g.FPSId) == null ? MillerOf(g)?.VendorName ?? ContractorNameOf(g) : ShopOf(g.FPSId).ShopName,
                VehicleNo = g.VehicleNo,
                DriverNameLL = g.DriverNameLL,
                IsOpen = IsGoodsIssueOpen(g)
            });
        }

        internal static IEnumerable<edmxActiveFPSHeaderView> ActiveFPSHeaderView()
        {
            return Store.Table<dbmlActiveHeaderView>().Select(s => new edmxActiveFPSHeaderView { FPSUniqueId = s.FPSUniqueId, ShopNo = s.ShopNo, ShopName = s.ShopName });
        }

        #endregion

        /// <summary>A token is open while it has no commodity or one of its commodities is loaded below its plan.</summary>
        internal static bool IsGoodsIssueOpen(dbmlGoodsIssue token)
        {
            var summary = Store.Table<dbmlGoodsIssueLoadingSummary>().Where(s => s.GoodsIssueId == token.GoodsIssueId).ToList();
            return summary.Count == 0 || summary.Any(s => s.LoadingQuantity < s.PlanForThisToken);
        }

        private static string ContractorNameOf(dbmlGoodsIssue token)
        {
            if (token.RefBPId == 1227)
                return Store.Table<dbmlMDMContractor>().Where(c => c.MDMContractorId == token.ContractorId).Select(c => c.ContractorName).FirstOrDefault();
            if (token.RefBPId == 1229)
                return Store.Table<dbmlICDSContractor>().Where(c => c.ICDSContractorId == token.ContractorId).Select(c => c.ContractorName).FirstOrDefault();
            return null;
        }

        /// <summary>The miller (1436) or Adim Janjati society (1437) a token was made for: the registered vendor its order names.</summary>
        private static dbmlVendorRegistrationView MillerOf(dbmlGoodsIssue token)
        {
            return token.RefBPId == 1436 || token.RefBPId == 1437 ? Store.Table<dbmlVendorRegistrationView>().FirstOrDefault(v => v.VendorId == token.FPSId) : null;
        }

        /// <summary>The stored tokens made against the order (for the contractor, when one is given).</summary>
        private static List<int> TokensOf(int issueOrderId, int? contractorId)
        {
            return Store.Table<dbmlGoodsIssue>().Where(g => g.IssueOrderId == issueOrderId && (contractorId == null || g.ContractorId == contractorId)).Select(g => g.GoodsIssueId).ToList();
        }

        /// <summary>What the stored tokens of the order loaded (of one commodity, when one is given).</summary>
        private static decimal LoadedOf(int issueOrderId, int? contractorId, int? commodityId)
        {
            var tokens = TokensOf(issueOrderId, contractorId);
            return Store.Table<dbmlGoodsIssueLoadingSummary>().Where(s => tokens.Contains(s.GoodsIssueId) && (commodityId == null || s.CommodityId == commodityId)).Sum(s => s.LoadingQuantity);
        }

        private static decimal OrderedOf(int issueOrderId)
        {
            return Store.Table<dbmlIssueOrderIndent>().Where(l => l.IssueOrderId == issueOrderId).Sum(l => l.ApprovedQuantity ?? l.IndentQuantity);
        }

        /// <summary>
        /// The stored issue orders of the business process that are approved on their last step (where the issue order
        /// number, date and godown are given) and of which the stored tokens have loaded less than they order.
        /// </summary>
        private static List<dbmlIssueOrderForFPS> PendingIssueOrders(int businessProcessId)
        {
            return Store.Table<dbmlIssueOrderForFPS>().Where(o => o.BPId == businessProcessId && IsPending(OrderedOf(o.IssueOrderId), o.IssueOrderId, null)
                && IsApprovedDocument(o.BPId, o.IssueOrderId))
                .OrderBy(o => o.IssueOrderDate).ToList();
        }

        /// <summary>The issue order's number as the goods issue keeps it (0 when it is not a number).</summary>
        private static int NumberOf(string issueOrderNo)
        {
            int number;
            return int.TryParse(issueOrderNo, out number) ? number : 0;
        }

        /// <summary>An order is pending while the stored tokens have loaded less than it orders.</summary>
        private static bool IsPending(decimal ordered, int issueOrderId, int? contractorId)
        {
            return ordered > LoadedOf(issueOrderId, contractorId, null);
        }
    }
}

namespace Common.WCFDataServiceRefrence
{
    [System.Data.Services.Common.DataServiceKey("IssueOrderId")]
    public partial class edmxPendingIssueOrderForFPSView
    {
        public int IssueOrderId { get; set; }
        public int IssueOrderNo { get; set; }
        public DateTime? IssueOrderDate { get; set; }
        public int FPSId { get; set; }
        public string ShopNo { get; set; }
        public string ShopName { get; set; }
        public int? SchemeId { get; set; }
        public int? GodownId { get; set; }
    }

    [System.Data.Services.Common.DataServiceKey("IssueOrderId")]
    public partial class edmxPendingIssueOrderForWelfareFPSView
    {
        public int IssueOrderId { get; set; }
        public int IssueOrderNo { get; set; }
        public DateTime? IssueOrderDate { get; set; }
        public int FPSId { get; set; }
        public string ShopNo { get; set; }
        public string ShopName { get; set; }
        public int? SchemeId { get; set; }
        public int? GodownId { get; set; }
    }

    [System.Data.Services.Common.DataServiceKey("IssueOrderId", "MDMContractorId")]
    public partial class edmxPendingIssueorderForMDM
    {
        public int IssueOrderId { get; set; }
        public int IssueOrderNo { get; set; }
        public DateTime? IssueOrderDate { get; set; }
        public int MDMContractorId { get; set; }
        public string ContractorName { get; set; }
        public int SchemeId { get; set; }
        public int GodownId { get; set; }
    }

    /// <summary>A stored token as the open- and closed-token lists show it.</summary>
    [System.Data.Services.Common.DataServiceKey("GoodsIssueId")]
    public partial class edmxGoodsIssueView
    {
        public int GoodsIssueId { get; set; }
        public int BPId { get; set; }
        public int RefBPId { get; set; }
        public int IssueOrderId { get; set; }
        public int IssueOrderNo { get; set; }
        public DateTime? IssueOrderDate { get; set; }
        public int TokenNo { get; set; }
        public DateTime? TokenDate { get; set; }
        public string ShopNo { get; set; }
        public string ShopName { get; set; }
        public string VehicleNo { get; set; }
        public string DriverNameLL { get; set; }
        public bool IsOpen { get; set; }
    }

    [System.Data.Services.Common.DataServiceKey("FPSUniqueId")]
    public partial class edmxActiveFPSHeaderView
    {
        public int FPSUniqueId { get; set; }
        public string ShopNo { get; set; }
        public string ShopName { get; set; }
    }

    [System.Data.Services.Common.DataServiceKey("GodownId")]
    public partial class edmxGodown
    {
        public int GodownId { get; set; }
        public string GodownName { get; set; }
        public int OfficeId { get; set; }
    }

    public partial class PDSDataContext
    {
        /// <summary>
        /// Unlike a WCF Data Services client context, whose entity-set properties return queries
        /// that the service runs when they are enumerated, every set here is built in memory from
        /// the stub's Store each time its property is read. The godown set is copied into a list at
        /// that moment, so Store changes made after the read do not show in the query already
        /// returned.
        /// </summary>
        public IQueryable<edmxGodown> edmxGodown { get { return Common.SmartePDSService.Store.Table<Common.SmartePDSService.dbmlGodown>().Select(g => new edmxGodown { GodownId = g.GodownId, GodownName = g.GodownName, OfficeId = g.OfficeId }).ToList().AsQueryable(); } }
        public IQueryable<edmxPendingIssueOrderForFPSView> edmxPendingIssueOrderForFPSView { get { return Common.SmartePDSService.PDSService.PendingIssueOrderForFPSView().AsQueryable(); } }
        public IQueryable<edmxPendingIssueOrderForWelfareFPSView> edmxPendingIssueOrderForWelfareFPSView { get { return Common.SmartePDSService.PDSService.PendingIssueOrderForWelfareFPSView().AsQueryable(); } }
        public IQueryable<edmxPendingIssueorderForMDM> edmxPendingIssueorderForMDM { get { return Common.SmartePDSService.PDSService.PendingIssueorderForMDM().AsQueryable(); } }
        public IQueryable<edmxGoodsIssueView> edmxGoodsIssueView { get { return Common.SmartePDSService.PDSService.GoodsIssueView().AsQueryable(); } }
        public IQueryable<edmxActiveFPSHeaderView> edmxActiveFPSHeaderView { get { return Common.SmartePDSService.PDSService.ActiveFPSHeaderView().AsQueryable(); } }
    }
}
