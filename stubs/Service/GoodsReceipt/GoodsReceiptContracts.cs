// Stand-in for the service's goods-receipt contracts: the receipt header, its indent-wise (release-order line)
// rows, unloading rows, RO-wise lot rows and summary, the pending release-order view, and their answers.
// The rows the screen recalculates while they are shown notify their changes (NotifyingContract).
using System;
using System.Collections.ObjectModel;

namespace Common.SmartePDSService
{
    public partial class dbmlGoodsReceipt : NotifyingContract
    {
        public int GoodsReceiptId { get { return Get<int>(); } set { Set(value); } }
        public int DbId { get { return Get<int>(); } set { Set(value); } }
        public int BPId { get { return Get<int>(); } set { Set(value); } }
        public int OfficeId { get { return Get<int>(); } set { Set(value); } }
        /// <summary>The godown the goods are received into.</summary>
        public int GodownId { get { return Get<int>(); } set { Set(value); } }
        /// <summary>The vendor whose release orders are received.</summary>
        public int VendorId { get { return Get<int>(); } set { Set(value); } }
        /// <summary>The receipt's date: release orders up to this date are pending for it.</summary>
        public DateTime? ApplicationDate { get { return Get<DateTime?>(); } set { Set(value); } }
        public int CreateId { get { return Get<int>(); } set { Set(value); } }
        public DateTime? CreateDate { get { return Get<DateTime?>(); } set { Set(value); } }
        public int UpdateId { get { return Get<int>(); } set { Set(value); } }
        public DateTime? UpdateDate { get { return Get<DateTime?>(); } set { Set(value); } }
    }

    /// <summary>A receipt's line against one release-order monthly line (IndentId); ZZ* values describe that line.</summary>
    public partial class dbmlGoodsReceiptIndentWiseView : NotifyingContract
    {
        public int GoodsReceiptDetailId { get { return Get<int>(); } set { Set(value); } }
        public int GoodsReceiptId { get { return Get<int>(); } set { Set(value); } }
        /// <summary>The release order's monthly line (ReleaseOrderMonthlyDetailId) this line receives against.</summary>
        public int IndentId { get { return Get<int>(); } set { Set(value); } }
        public int CommodityId { get { return Get<int>(); } set { Set(value); } }
        public int? SchemeId { get { return Get<int?>(); } set { Set(value); } }
        public int? CategoryId { get { return Get<int?>(); } set { Set(value); } }
        public int UOMId { get { return Get<int>(); } set { Set(value); } }
        public decimal ReceivedQuantity { get { return Get<decimal>(); } set { Set(value); } }
        public decimal? ShortageQuantity { get { return Get<decimal?>(); } set { Set(value); } }
        public decimal? ExcessQuantity { get { return Get<decimal?>(); } set { Set(value); } }
        public int UpdateId { get { return Get<int>(); } set { Set(value); } }
        public DateTime? UpdateDate { get { return Get<DateTime?>(); } set { Set(value); } }
        public string ZZRONo { get { return Get<string>(); } set { Set(value); } }
        public string ZZRefRONo { get { return Get<string>(); } set { Set(value); } }
        public DateTime? ZZRODate { get { return Get<DateTime?>(); } set { Set(value); } }
        public DateTime? ZZIndentMonth { get { return Get<DateTime?>(); } set { Set(value); } }
        public decimal? ZZIndentQuantity { get { return Get<decimal?>(); } set { Set(value); } }
        public decimal? ZZReceivedQuantity { get { return Get<decimal?>(); } set { Set(value); } }
        public decimal? ZZBalanceQuantity { get { return Get<decimal?>(); } set { Set(value); } }
    }

    /// <summary>One vehicle's unloading: two weighings, the empty-bag weight and the net weight of one commodity.</summary>
    public partial class dbmlGoodsReceiptUnloading : NotifyingContract
    {
        public int UnloadingId { get { return Get<int>(); } set { Set(value); } }
        public int GoodsReceiptId { get { return Get<int>(); } set { Set(value); } }
        public int SrNo { get { return Get<int>(); } set { Set(value); } }
        public int CommodityId { get { return Get<int>(); } set { Set(value); } }
        public int UOMId { get { return Get<int>(); } set { Set(value); } }
        public DateTime? UnloadingDateTime { get { return Get<DateTime?>(); } set { Set(value); } }
        public decimal FirstWeight { get { return Get<decimal>(); } set { Set(value); } }
        public decimal SecondWeight { get { return Get<decimal>(); } set { Set(value); } }
        public decimal EmptyBagWeight { get { return Get<decimal>(); } set { Set(value); } }
        public decimal NetWeight { get { return Get<decimal>(); } set { Set(value); } }
        public int UpdateId { get { return Get<int>(); } set { Set(value); } }
        public DateTime? UpdateDate { get { return Get<DateTime?>(); } set { Set(value); } }
    }

    /// <summary>The quantity of one unloading credited to one receipt line (a lot).</summary>
    public partial class dbmlGoodsReceiptROWiseDetail : NotifyingContract
    {
        public int GoodsReceiptROWiseDetailId { get { return Get<int>(); } set { Set(value); } }
        public int GoodsReceiptId { get { return Get<int>(); } set { Set(value); } }
        public int GoodsReceiptDetailId { get { return Get<int>(); } set { Set(value); } }
        public int UnloadingId { get { return Get<int>(); } set { Set(value); } }
        public decimal ReceivedQuantity { get { return Get<decimal>(); } set { Set(value); } }
    }

    /// <summary>Per commodity: what the release orders ask for and what has been received.</summary>
    public partial class dbmlGoodsReceiptSummary
    {
        public int CommodityId { get; set; }
        public int UOMId { get; set; }
        public decimal ROQuantity { get; set; }
        public decimal ReceivedQuantity { get; set; }
    }

    /// <summary>A release order's monthly line for a vendor and godown, with what has been received against it.</summary>
    public partial class dbmlPendingReleaseOrderView
    {
        public int ReleaseOrderMonthlyDetailId { get; set; }
        public string DocumentNo { get; set; }
        public string RefReleaseOrderNo { get; set; }
        public DateTime? DocumentDate { get; set; }
        public int VendorId { get; set; }
        public int GodownId { get; set; }
        public int CommodityId { get; set; }
        public int? SchemeId { get; set; }
        public int? CategoryId { get; set; }
        public int UOMId { get; set; }
        public DateTime? IndentMonth { get; set; }
        public decimal? Quantity { get; set; }
        public decimal? ReceivedQuantity { get; set; }
        public decimal? BalanceQuantity { get; set; }
        public decimal? ExcessQuantity { get; set; }
        /// <summary>Ticked by the user in the pending release-order pop-up.</summary>
        public bool Select { get; set; }
    }

    public partial class returndbmlGoodsReceipt : ReturnBase
    {
        public ObservableCollection<dbmlGoodsReceipt> objdbmlGoodsReceipt { get; set; }
        public ObservableCollection<dbmlGoodsReceiptIndentWiseView> objdbmlGoodsReceiptIndentWiseView { get; set; }
        public ObservableCollection<dbmlGoodsReceiptUnloading> objdbmlGoodsReceiptUnloading { get; set; }
        public ObservableCollection<dbmlGoodsReceiptROWiseDetail> listGoodsReceiptROWiseDetail { get; set; }
        public ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityView { get; set; }
        /// <summary>The key an insert gave the new receipt.</summary>
        public dbmlPKTable objdbmlPKTable { get; set; }
    }

    public partial class returndbmlPendingRO : ReturnBase
    {
        public ObservableCollection<dbmlPendingReleaseOrderView> objdbmlPendingReleaseOrderView { get; set; }
    }

    public class GoodsReceiptGetByGoodsReceiptIdCompletedEventArgs : CompletedEventArgs<returndbmlGoodsReceipt>
    {
        public GoodsReceiptGetByGoodsReceiptIdCompletedEventArgs(returndbmlGoodsReceipt result, Exception error) : base(result, error) { }
    }

    public class PendingReleaseOrderViewGetByVendorIdGodownIdCompletedEventArgs : CompletedEventArgs<returndbmlPendingRO>
    {
        public PendingReleaseOrderViewGetByVendorIdGodownIdCompletedEventArgs(returndbmlPendingRO result, Exception error) : base(result, error) { }
    }
}
