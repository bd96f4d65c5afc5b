// Stand-in for the service's goods issue document (a token issued at a godown against an issue order): contracts,
// answers and operations over the in-memory tables. The document is a header with its loading summary (one row per
// commodity), loading details (one row per weighing) and category-wise quantities; the token number is given by
// the service, one more than the highest of the token date.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace Common.SmartePDSService
{
    /// <summary>Base of the goods issue rows the screen edits in place: tells bound editors when a value changes.</summary>
    public class GoodsIssueRowBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void Changed(string name)
        {
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(name));
        }
    }

    public partial class dbmlGoodsIssue : GoodsIssueRowBase
    {
        int _GoodsIssueId, _BPId, _RefBPId, _DbId, _OfficeId, _IssueOrderId, _IssueOrderNo, _SchemeId, _GodownId, _TokenNo, _CreateId, _UpdateId;
        int? _FPSId, _ContractorId;
        DateTime? _IssueOrderDate, _TokenDate, _ApplicationDate, _LoadingStartTime, _LoadingEndTime, _CreateDate, _UpdateDate;
        string _VehicleNo, _DriverNameLL;

        public int GoodsIssueId { get { return _GoodsIssueId; } set { _GoodsIssueId = value; Changed("GoodsIssueId"); } }
        public int BPId { get { return _BPId; } set { _BPId = value; Changed("BPId"); } }
        /// <summary>The business process of the issue order the token was made against (1111, 1113, 1227, 1229, 1436, 1437).</summary>
        public int RefBPId { get { return _RefBPId; } set { _RefBPId = value; Changed("RefBPId"); } }
        public int DbId { get { return _DbId; } set { _DbId = value; Changed("DbId"); } }
        public int OfficeId { get { return _OfficeId; } set { _OfficeId = value; Changed("OfficeId"); } }
        public int IssueOrderId { get { return _IssueOrderId; } set { _IssueOrderId = value; Changed("IssueOrderId"); } }
        public int IssueOrderNo { get { return _IssueOrderNo; } set { _IssueOrderNo = value; Changed("IssueOrderNo"); } }
        public DateTime? IssueOrderDate { get { return _IssueOrderDate; } set { _IssueOrderDate = value; Changed("IssueOrderDate"); } }
        public int? FPSId { get { return _FPSId; } set { _FPSId = value; Changed("FPSId"); } }
        public int? ContractorId { get { return _ContractorId; } set { _ContractorId = value; Changed("ContractorId"); } }
        public int SchemeId { get { return _SchemeId; } set { _SchemeId = value; Changed("SchemeId"); } }
        public int GodownId { get { return _GodownId; } set { _GodownId = value; Changed("GodownId"); } }
        public int TokenNo { get { return _TokenNo; } set { _TokenNo = value; Changed("TokenNo"); } }
        public DateTime? TokenDate { get { return _TokenDate; } set { _TokenDate = value; Changed("TokenDate"); } }
        public DateTime? ApplicationDate { get { return _ApplicationDate; } set { _ApplicationDate = value; Changed("ApplicationDate"); } }
        public DateTime? LoadingStartTime { get { return _LoadingStartTime; } set { _LoadingStartTime = value; Changed("LoadingStartTime"); } }
        public DateTime? LoadingEndTime { get { return _LoadingEndTime; } set { _LoadingEndTime = value; Changed("LoadingEndTime"); } }
        public string VehicleNo { get { return _VehicleNo; } set { _VehicleNo = value; Changed("VehicleNo"); } }
        public string DriverNameLL { get { return _DriverNameLL; } set { _DriverNameLL = value; Changed("DriverNameLL"); } }
        public int CreateId { get { return _CreateId; } set { _CreateId = value; Changed("CreateId"); } }
        public DateTime? CreateDate { get { return _CreateDate; } set { _CreateDate = value; Changed("CreateDate"); } }
        public int UpdateId { get { return _UpdateId; } set { _UpdateId = value; Changed("UpdateId"); } }
        public DateTime? UpdateDate { get { return _UpdateDate; } set { _UpdateDate = value; Changed("UpdateDate"); } }
    }

    /// <summary>One commodity of a token: ordered, issued in other tokens, planned and loaded in this token.</summary>
    public partial class dbmlGoodsIssueLoadingSummary : GoodsIssueRowBase
    {
        int _LoadingSummaryId, _GoodsIssueId, _CommodityId, _CommodityDetailId, _UOMId, _UpdateId;
        decimal _OrderQuantity, _PlanForThisToken, _LoadingQuantity;
        decimal? _IssuedInOtherToken;
        DateTime? _UpdateDate;

        public int LoadingSummaryId { get { return _LoadingSummaryId; } set { _LoadingSummaryId = value; Changed("LoadingSummaryId"); } }
        public int GoodsIssueId { get { return _GoodsIssueId; } set { _GoodsIssueId = value; Changed("GoodsIssueId"); } }
        public int CommodityId { get { return _CommodityId; } set { _CommodityId = value; Changed("CommodityId"); } }
        /// <summary>The commodity as the stored summary row gives it (the service fills it from CommodityId).</summary>
        public int CommodityDetailId { get { return _CommodityDetailId; } set { _CommodityDetailId = value; Changed("CommodityDetailId"); } }
        public int UOMId { get { return _UOMId; } set { _UOMId = value; Changed("UOMId"); } }
        public decimal OrderQuantity { get { return _OrderQuantity; } set { _OrderQuantity = value; Changed("OrderQuantity"); } }
        public decimal? IssuedInOtherToken { get { return _IssuedInOtherToken; } set { _IssuedInOtherToken = value; Changed("IssuedInOtherToken"); } }
        public decimal PlanForThisToken { get { return _PlanForThisToken; } set { _PlanForThisToken = value; Changed("PlanForThisToken"); } }
        public decimal LoadingQuantity { get { return _LoadingQuantity; } set { _LoadingQuantity = value; Changed("LoadingQuantity"); } }
        public int UpdateId { get { return _UpdateId; } set { _UpdateId = value; Changed("UpdateId"); } }
        public DateTime? UpdateDate { get { return _UpdateDate; } set { _UpdateDate = value; Changed("UpdateDate"); } }
    }

    /// <summary>One weighing of a token: the vehicle's first and second weight, bags and the net weight.</summary>
    public partial class dbmlGoodsIssueLoadingDetail : GoodsIssueRowBase
    {
        int _LoadingDetailId, _GoodsIssueId, _SrNo, _CommodityId, _UOMId, _UpdateId;
        int? _NoOfBags;
        decimal _FirstWeight, _SecondWeight, _CommodityNetWeight, _TotalWeight;
        decimal? _BagSize, _EmptyBagWeight, _LoosWeight;
        DateTime? _UpdateDate;

        public int LoadingDetailId { get { return _LoadingDetailId; } set { _LoadingDetailId = value; Changed("LoadingDetailId"); } }
        public int GoodsIssueId { get { return _GoodsIssueId; } set { _GoodsIssueId = value; Changed("GoodsIssueId"); } }
        public int SrNo { get { return _SrNo; } set { _SrNo = value; Changed("SrNo"); } }
        public int CommodityId { get { return _CommodityId; } set { _CommodityId = value; Changed("CommodityId"); } }
        public int UOMId { get { return _UOMId; } set { _UOMId = value; Changed("UOMId"); } }
        public decimal? BagSize { get { return _BagSize; } set { _BagSize = value; Changed("BagSize"); } }
        public int? NoOfBags { get { return _NoOfBags; } set { _NoOfBags = value; Changed("NoOfBags"); } }
        public decimal? EmptyBagWeight { get { return _EmptyBagWeight; } set { _EmptyBagWeight = value; Changed("EmptyBagWeight"); } }
        public decimal FirstWeight { get { return _FirstWeight; } set { _FirstWeight = value; Changed("FirstWeight"); } }
        public decimal SecondWeight { get { return _SecondWeight; } set { _SecondWeight = value; Changed("SecondWeight"); } }
        public decimal? LoosWeight { get { return _LoosWeight; } set { _LoosWeight = value; Changed("LoosWeight"); } }
        public decimal CommodityNetWeight { get { return _CommodityNetWeight; } set { _CommodityNetWeight = value; Changed("CommodityNetWeight"); } }
        public decimal TotalWeight { get { return _TotalWeight; } set { _TotalWeight = value; Changed("TotalWeight"); } }
        public int UpdateId { get { return _UpdateId; } set { _UpdateId = value; Changed("UpdateId"); } }
        public DateTime? UpdateDate { get { return _UpdateDate; } set { _UpdateDate = value; Changed("UpdateDate"); } }
    }

    /// <summary>The quantity of a token loaded against one indent line (commodity, ration-card category, month).</summary>
    public partial class dbmlGoodsIssueCommodityCategoryWise : GoodsIssueRowBase
    {
        int _GoodsIssueCommodityCategoryWiseId, _GoodsIssueId, _CommodityId, _IndentId, _CategoryId, _UOMId, _UpdateId;
        decimal _ZZIndentQuantity, _ZZIssuedQuantity, _LoadingQuantity;
        DateTime? _Month, _UpdateDate;

        public int GoodsIssueCommodityCategoryWiseId { get { return _GoodsIssueCommodityCategoryWiseId; } set { _GoodsIssueCommodityCategoryWiseId = value; Changed("GoodsIssueCommodityCategoryWiseId"); } }
        public int GoodsIssueId { get { return _GoodsIssueId; } set { _GoodsIssueId = value; Changed("GoodsIssueId"); } }
        public int CommodityId { get { return _CommodityId; } set { _CommodityId = value; Changed("CommodityId"); } }
        public int IndentId { get { return _IndentId; } set { _IndentId = value; Changed("IndentId"); } }
        public int CategoryId { get { return _CategoryId; } set { _CategoryId = value; Changed("CategoryId"); } }
        public DateTime? Month { get { return _Month; } set { _Month = value; Changed("Month"); } }
        public int UOMId { get { return _UOMId; } set { _UOMId = value; Changed("UOMId"); } }
        public decimal ZZIndentQuantity { get { return _ZZIndentQuantity; } set { _ZZIndentQuantity = value; Changed("ZZIndentQuantity"); } }
        public decimal ZZIssuedQuantity { get { return _ZZIssuedQuantity; } set { _ZZIssuedQuantity = value; Changed("ZZIssuedQuantity"); } }
        public decimal LoadingQuantity { get { return _LoadingQuantity; } set { _LoadingQuantity = value; Changed("LoadingQuantity"); } }
        public int UpdateId { get { return _UpdateId; } set { _UpdateId = value; Changed("UpdateId"); } }
        public DateTime? UpdateDate { get { return _UpdateDate; } set { _UpdateDate = value; Changed("UpdateDate"); } }
    }

    public partial class dbmlCommodity
    {
        /// <summary>A commodity is in use unless its row says otherwise.</summary>
        public bool IsActive { get; set; } = true;
    }

    public partial class dbmlWorkFlow
    {
        /// <summary>The document type the workflow step works on (the goods issue's is CommonHardCodeFunctions.GetDocTypeId()).</summary>
        public int DocTypeId { get; set; }
    }

    public partial class returndbmlGoodsIssue : ReturnBase
    {
        public ObservableCollection<dbmlGoodsIssue> objdbmlGoodsIssue { get; set; }
        public ObservableCollection<dbmlGoodsIssueLoadingSummary> objdbmlGoodsIssueLoadingSummary { get; set; }
        public ObservableCollection<dbmlGoodsIssueLoadingDetail> objdbmlGoodsIssueLoadingDetail { get; set; }
        public ObservableCollection<dbmlGoodsIssueCommodityCategoryWise> objdbmlGoodsIssueCommodityCategoryWise { get; set; }
        public dbmlPKTable objdbmlPKTable { get; set; }
        /// <summary>The token's current workflow rows; sent with an edit, the edit activity to record.</summary>
        public ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityView { get; set; }
    }

    /// <summary>A row of the goods issue search: the token with its order and its shop or contractor.</summary>
    public partial class dbmlGoodsIssueSearchOptionView
    {
        public int GoodsIssueId { get; set; }
        public int RefBPId { get; set; }
        public int IssueOrderId { get; set; }
        public int IssueOrderNo { get; set; }
        public DateTime? IssueOrderDate { get; set; }
        public int TokenNo { get; set; }
        public DateTime? TokenDate { get; set; }
        public string ShopNo { get; set; }
        public string ShopName { get; set; }
        public string ContractorName { get; set; }
        public string VehicleNo { get; set; }
        public string DriverNameLL { get; set; }
    }

    public partial class returndbmlGoodsIssueSearchOptionView : ReturnBase
    {
        public ObservableCollection<dbmlGoodsIssueSearchOptionView> listGoodsIssueSearchOptionView { get; set; }
    }

    public class GoodsIssueGetByGoodsIssueIdCompletedEventArgs : CompletedEventArgs<returndbmlGoodsIssue>
    {
        public GoodsIssueGetByGoodsIssueIdCompletedEventArgs(returndbmlGoodsIssue result, Exception error) : base(result, error) { }
    }

    public static partial class PDSService
    {
        /// <summary>The activity that records a new token's making (Edit): the seed's property row. It opens in OpenStatus.</summary>
        private const int GoodsIssueEditActivity = 203;

        /// <summary>
        /// Stores a new token: the header gets the next id, today's token date and the day's next token number, and the
        /// token opens on the first step of its business process's workflow with the user who made it.
        /// </summary>
        public static returndbmlGoodsIssue GoodsIssueInsert(returndbmlGoodsIssue document)
        {
            var header = document.objdbmlGoodsIssue == null ? null : document.objdbmlGoodsIssue.FirstOrDefault();
            if (header == null)
                return Answer.Fail<returndbmlGoodsIssue>("Goods issue header not given.");
            var table = Store.Table<dbmlGoodsIssue>();
            header.GoodsIssueId = Store.NextId<dbmlGoodsIssue>(g => g.GoodsIssueId);
            header.TokenDate = DateTime.Now.Date;
            header.TokenNo = table.Where(g => g.TokenDate == header.TokenDate).Select(g => g.TokenNo).DefaultIfEmpty(0).Max() + 1;
            table.Add(header);
            SaveGoodsIssueChildren(header.GoodsIssueId, document);
            WorkFlowActivityStartDocument(header.BPId, header.GoodsIssueId, document.objdbmlWorkFlowActivityView, header.OfficeId, header.CreateId, OpenStatus, GoodsIssueEditActivity);
            return new returndbmlGoodsIssue { objdbmlPKTable = new dbmlPKTable { PKTableId = header.GoodsIssueId } };
        }

        /// <summary>Replaces the header (its token and creation kept), stores the child rows sent and records the edit activity sent.</summary>
        public static returndbmlGoodsIssue GoodsIssueEdit(returndbmlGoodsIssue document)
        {
            var header = document.objdbmlGoodsIssue == null ? null : document.objdbmlGoodsIssue.FirstOrDefault();
            if (header == null)
                return Answer.Fail<returndbmlGoodsIssue>("Goods issue header not given.");
            var stored = Store.Table<dbmlGoodsIssue>().FirstOrDefault(g => g.GoodsIssueId == header.GoodsIssueId);
            if (stored == null)
                return Answer.Fail<returndbmlGoodsIssue>("Goods issue not found.");
            header.TokenNo = stored.TokenNo;
            header.TokenDate = stored.TokenDate;
            header.CreateId = stored.CreateId;
            header.CreateDate = stored.CreateDate;
            Store.Save(header, g => g.GoodsIssueId);
            SaveGoodsIssueChildren(header.GoodsIssueId, document);
            if (document.objdbmlWorkFlowActivityView != null && document.objdbmlWorkFlowActivityView.Count > 0)
                WorkFlowActivityInsert(document.objdbmlWorkFlowActivityView);
            return GoodsIssueGetByGoodsIssueId(header.GoodsIssueId);
        }

        /// <summary>Stores the child rows sent without a header (the category-wise quantities); their token is the one the rows carry.</summary>
        public static returndbmlGoodsIssue GoodsIssueRecordsEdit(returndbmlGoodsIssue document)
        {
            int goodsIssueId = (document.objdbmlGoodsIssue ?? new ObservableCollection<dbmlGoodsIssue>()).Select(g => g.GoodsIssueId)
                .Concat((document.objdbmlGoodsIssueCommodityCategoryWise ?? new ObservableCollection<dbmlGoodsIssueCommodityCategoryWise>()).Select(c => c.GoodsIssueId))
                .Concat((document.objdbmlGoodsIssueLoadingSummary ?? new ObservableCollection<dbmlGoodsIssueLoadingSummary>()).Select(s => s.GoodsIssueId))
                .Concat((document.objdbmlGoodsIssueLoadingDetail ?? new ObservableCollection<dbmlGoodsIssueLoadingDetail>()).Select(d => d.GoodsIssueId))
                .FirstOrDefault(id => id > 0);
            if (!Store.Table<dbmlGoodsIssue>().Any(g => g.GoodsIssueId == goodsIssueId))
                return Answer.Fail<returndbmlGoodsIssue>("Goods issue not found.");
            SaveGoodsIssueChildren(goodsIssueId, document);
            return GoodsIssueGetByGoodsIssueId(goodsIssueId);
        }

        public static returndbmlStatus GoodsIssueDelete(int goodsIssueId)
        {
            if (Store.Table<dbmlGoodsIssue>().RemoveAll(g => g.GoodsIssueId == goodsIssueId) == 0)
                return Answer.Fail<returndbmlStatus>("Goods issue not found.");
            Store.Table<dbmlGoodsIssueLoadingSummary>().RemoveAll(r => r.GoodsIssueId == goodsIssueId);
            Store.Table<dbmlGoodsIssueLoadingDetail>().RemoveAll(r => r.GoodsIssueId == goodsIssueId);
            Store.Table<dbmlGoodsIssueCommodityCategoryWise>().RemoveAll(r => r.GoodsIssueId == goodsIssueId);
            return new returndbmlStatus();
        }

        public static returndbmlGoodsIssue GoodsIssueGetByGoodsIssueId(int goodsIssueId)
        {
            var header = Store.Table<dbmlGoodsIssue>().FirstOrDefault(g => g.GoodsIssueId == goodsIssueId);
            if (header == null)
                return Answer.Fail<returndbmlGoodsIssue>("Goods issue not found.");
            return GoodsIssueDocument(header);
        }

        /// <summary>The token of that number and date; an empty document when there is none.</summary>
        public static returndbmlGoodsIssue GoodsIssueGetByTokenNoTokenDate(int tokenNo, DateTime tokenDate)
        {
            var header = Store.Table<dbmlGoodsIssue>().FirstOrDefault(g => g.TokenNo == tokenNo && g.TokenDate != null && g.TokenDate.Value.Date == tokenDate.Date);
            if (header == null)
                return new returndbmlGoodsIssue
                {
                    objdbmlGoodsIssue = new ObservableCollection<dbmlGoodsIssue>(),
                    objdbmlGoodsIssueLoadingSummary = new ObservableCollection<dbmlGoodsIssueLoadingSummary>(),
                    objdbmlGoodsIssueLoadingDetail = new ObservableCollection<dbmlGoodsIssueLoadingDetail>(),
                    objdbmlGoodsIssueCommodityCategoryWise = new ObservableCollection<dbmlGoodsIssueCommodityCategoryWise>(),
                    objdbmlWorkFlowActivityView = new ObservableCollection<dbmlWorkFlowActivityView>()
                };
            return GoodsIssueDocument(header);
        }

        /// <summary>
        /// The business process's tokens by one option: "FPSNo" (the shop number, in the month of the date), "TokenNo"
        /// (the number, on the date), "TokenDate", "Open" and "Close" (on the date), "All", "Welfare", "MDM" and "ICDS"
        /// (in the month; the last three only the tokens made against welfare, MDM or ICDS issue orders).
        /// </summary>
        public static returndbmlGoodsIssueSearchOptionView GoodsIssueGeyBySearchOption(string searchText, int searchNumber, int businessProcessId, DateTime date, string option)
        {
            IEnumerable<dbmlGoodsIssue> tokens = Store.Table<dbmlGoodsIssue>().Where(g => g.BPId == businessProcessId && g.TokenDate != null);
            Func<dbmlGoodsIssue, bool> sameDay = g => g.TokenDate.Value.Date == date.Date;
            Func<dbmlGoodsIssue, bool> sameMonth = g => g.TokenDate.Value.Year == date.Year && g.TokenDate.Value.Month == date.Month;
            switch (option)
            {
                case "FPSNo":
                    string shopNo = (searchText ?? string.Empty).Trim();
                    tokens = tokens.Where(g => sameMonth(g) && g.FPSId != null
                        && Store.Table<dbmlActiveHeaderView>().Any(s => s.FPSUniqueId == g.FPSId && string.Equals(s.ShopNo, shopNo, StringComparison.OrdinalIgnoreCase)));
                    break;
                case "TokenNo": tokens = tokens.Where(g => sameDay(g) && g.TokenNo == searchNumber); break;
                case "TokenDate": tokens = tokens.Where(sameDay); break;
                case "Open": tokens = tokens.Where(g => sameDay(g) && IsGoodsIssueOpen(g)); break;
                case "Close": tokens = tokens.Where(g => sameDay(g) && !IsGoodsIssueOpen(g)); break;
                case "All": tokens = tokens.Where(sameMonth); break;
                case "Welfare": tokens = tokens.Where(g => sameMonth(g) && g.RefBPId == 1113); break;
                case "MDM": tokens = tokens.Where(g => sameMonth(g) && g.RefBPId == 1227); break;
                case "ICDS": tokens = tokens.Where(g => sameMonth(g) && g.RefBPId == 1229); break;
                default: return Answer.Fail<returndbmlGoodsIssueSearchOptionView>("Unknown search option " + option);
            }
            return new returndbmlGoodsIssueSearchOptionView
            {
                listGoodsIssueSearchOptionView = new ObservableCollection<dbmlGoodsIssueSearchOptionView>(tokens
                    .OrderBy(g => g.TokenDate).ThenBy(g => g.TokenNo)
                    .Select(g => new dbmlGoodsIssueSearchOptionView
                    {
                        GoodsIssueId = g.GoodsIssueId,
                        RefBPId = g.RefBPId,
                        IssueOrderId = g.IssueOrderId,
                        IssueOrderNo = g.IssueOrderNo,
                        IssueOrderDate = g.IssueOrderDate,
                        TokenNo = g.TokenNo,
                        TokenDate = g.TokenDate,
                        ShopNo = ShopOf(g.FPSId) == null ? MillerOf(g)?.VendorCode : ShopOf(g.FPSId).ShopNo,
                        ShopName = ShopOf(g.FPSId) == null ? MillerOf(g)?.VendorName : ShopOf(g.FPSId).ShopName,
                        ContractorName = ContractorNameOf(g),
                        VehicleNo = g.VehicleNo,
                        DriverNameLL = g.DriverNameLL
                    }))
            };
        }

        /// <summary>The stored token with its child rows and its current workflow rows.</summary>
        private static returndbmlGoodsIssue GoodsIssueDocument(dbmlGoodsIssue header)
        {
            int id = header.GoodsIssueId;
            return new returndbmlGoodsIssue
            {
                objdbmlGoodsIssue = new ObservableCollection<dbmlGoodsIssue> { header },
                objdbmlGoodsIssueLoadingSummary = new ObservableCollection<dbmlGoodsIssueLoadingSummary>(Store.Table<dbmlGoodsIssueLoadingSummary>().Where(r => r.GoodsIssueId == id).OrderBy(r => r.CommodityId)),
                objdbmlGoodsIssueLoadingDetail = new ObservableCollection<dbmlGoodsIssueLoadingDetail>(Store.Table<dbmlGoodsIssueLoadingDetail>().Where(r => r.GoodsIssueId == id).OrderBy(r => r.SrNo)),
                objdbmlGoodsIssueCommodityCategoryWise = new ObservableCollection<dbmlGoodsIssueCommodityCategoryWise>(Store.Table<dbmlGoodsIssueCommodityCategoryWise>().Where(r => r.GoodsIssueId == id).OrderBy(r => r.CommodityId).ThenBy(r => r.CategoryId)),
                objdbmlWorkFlowActivityView = WorkFlowActivitiesOfDocument(header.BPId, id)
            };
        }

        /// <summary>
        /// Stores the child rows sent with a token: a summary row replaces the token's row of its commodity, a detail
        /// or category-wise row replaces the row of its id, or is added with the next id. A detail row with no
        /// commodity is no weighing and is not stored.
        /// </summary>
        private static void SaveGoodsIssueChildren(int goodsIssueId, returndbmlGoodsIssue document)
        {
            foreach (var row in document.objdbmlGoodsIssueLoadingSummary ?? new ObservableCollection<dbmlGoodsIssueLoadingSummary>())
            {
                var stored = Store.Table<dbmlGoodsIssueLoadingSummary>().FirstOrDefault(r => r.GoodsIssueId == goodsIssueId && r.CommodityId == row.CommodityId);
                row.GoodsIssueId = goodsIssueId;
                row.CommodityDetailId = row.CommodityId;
                row.LoadingSummaryId = stored != null ? stored.LoadingSummaryId : Store.NextId<dbmlGoodsIssueLoadingSummary>(r => r.LoadingSummaryId);
                Store.Save(row, r => r.LoadingSummaryId);
            }
            foreach (var row in (document.objdbmlGoodsIssueLoadingDetail ?? new ObservableCollection<dbmlGoodsIssueLoadingDetail>()).Where(r => r.CommodityId != 0))
            {
                row.GoodsIssueId = goodsIssueId;
                if (!Store.Table<dbmlGoodsIssueLoadingDetail>().Any(r => r.LoadingDetailId == row.LoadingDetailId && row.LoadingDetailId > 0))
                    row.LoadingDetailId = Store.NextId<dbmlGoodsIssueLoadingDetail>(r => r.LoadingDetailId);
                Store.Save(row, r => r.LoadingDetailId);
            }
            foreach (var row in document.objdbmlGoodsIssueCommodityCategoryWise ?? new ObservableCollection<dbmlGoodsIssueCommodityCategoryWise>())
            {
                row.GoodsIssueId = goodsIssueId;
                if (!Store.Table<dbmlGoodsIssueCommodityCategoryWise>().Any(r => r.GoodsIssueCommodityCategoryWiseId == row.GoodsIssueCommodityCategoryWiseId && row.GoodsIssueCommodityCategoryWiseId > 0))
                    row.GoodsIssueCommodityCategoryWiseId = Store.NextId<dbmlGoodsIssueCommodityCategoryWise>(r => r.GoodsIssueCommodityCategoryWiseId);
                Store.Save(row, r => r.GoodsIssueCommodityCategoryWiseId);
            }
        }

        private static dbmlActiveHeaderView ShopOf(int? fpsId)
        {
            return fpsId == null ? null : Store.Table<dbmlActiveHeaderView>().FirstOrDefault(s => s.FPSUniqueId == fpsId);
        }
    }
}
