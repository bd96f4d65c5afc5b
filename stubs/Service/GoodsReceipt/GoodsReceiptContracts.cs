// Stand-in for the service's goods-receipt contracts: the receipt header, its indent-wise (release-order line)
// rows, unloading rows, RO-wise lot rows and summary, the pending release-order view, and their answers.
// The rows a screen edits in place notify their changes, as the service reference's generated classes do.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Common.SmartePDSService
{
    /// <summary>Change notification for contract rows whose values the screen recalculates while they are shown.</summary>
    public abstract class GoodsReceiptNotifyRow : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void Set<T>(ref T field, T value, [CallerMemberName] string name = null)
        {
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }

    public partial class dbmlGoodsReceipt : GoodsReceiptNotifyRow
    {
        private int _GoodsReceiptId, _BPId, _OfficeId, _GodownId, _VendorId;
        private DateTime? _ApplicationDate;

        public int GoodsReceiptId { get { return _GoodsReceiptId; } set { Set(ref _GoodsReceiptId, value); } }
        public int DbId { get; set; }
        public int BPId { get { return _BPId; } set { Set(ref _BPId, value); } }
        public int OfficeId { get { return _OfficeId; } set { Set(ref _OfficeId, value); } }
        /// <summary>The godown the goods are received into.</summary>
        public int GodownId { get { return _GodownId; } set { Set(ref _GodownId, value); } }
        /// <summary>The vendor whose release orders are received.</summary>
        public int VendorId { get { return _VendorId; } set { Set(ref _VendorId, value); } }
        /// <summary>The receipt's date: release orders up to this date are pending for it.</summary>
        public DateTime? ApplicationDate { get { return _ApplicationDate; } set { Set(ref _ApplicationDate, value); } }
        public int CreateId { get; set; }
        public DateTime? CreateDate { get; set; }
        public int UpdateId { get; set; }
        public DateTime? UpdateDate { get; set; }
    }

    /// <summary>A receipt's line against one release-order monthly line (IndentId); ZZ* values describe that line.</summary>
    public partial class dbmlGoodsReceiptIndentWiseView : GoodsReceiptNotifyRow
    {
        private decimal _ReceivedQuantity;
        private decimal? _ShortageQuantity, _ExcessQuantity;

        public int GoodsReceiptDetailId { get; set; }
        public int GoodsReceiptId { get; set; }
        /// <summary>The release order's monthly line (ReleaseOrderMonthlyDetailId) this line receives against.</summary>
        public int IndentId { get; set; }
        public int CommodityId { get; set; }
        public int? SchemeId { get; set; }
        public int? CategoryId { get; set; }
        public int UOMId { get; set; }
        public decimal ReceivedQuantity { get { return _ReceivedQuantity; } set { Set(ref _ReceivedQuantity, value); } }
        public decimal? ShortageQuantity { get { return _ShortageQuantity; } set { Set(ref _ShortageQuantity, value); } }
        public decimal? ExcessQuantity { get { return _ExcessQuantity; } set { Set(ref _ExcessQuantity, value); } }
        public int UpdateId { get; set; }
        public DateTime? UpdateDate { get; set; }
        public string ZZRONo { get; set; }
        public string ZZRefRONo { get; set; }
        public DateTime? ZZRODate { get; set; }
        public DateTime? ZZIndentMonth { get; set; }
        public decimal? ZZIndentQuantity { get; set; }
        public decimal? ZZReceivedQuantity { get; set; }
        public decimal? ZZBalanceQuantity { get; set; }
    }

    /// <summary>One vehicle's unloading: two weighings, the empty-bag weight and the net weight of one commodity.</summary>
    public partial class dbmlGoodsReceiptUnloading : GoodsReceiptNotifyRow
    {
        private int _SrNo, _CommodityId, _UOMId;
        private DateTime? _UnloadingDateTime;
        private decimal _FirstWeight, _SecondWeight, _EmptyBagWeight, _NetWeight;

        public int UnloadingId { get; set; }
        public int GoodsReceiptId { get; set; }
        public int SrNo { get { return _SrNo; } set { Set(ref _SrNo, value); } }
        public int CommodityId { get { return _CommodityId; } set { Set(ref _CommodityId, value); } }
        public int UOMId { get { return _UOMId; } set { Set(ref _UOMId, value); } }
        public DateTime? UnloadingDateTime { get { return _UnloadingDateTime; } set { Set(ref _UnloadingDateTime, value); } }
        public decimal FirstWeight { get { return _FirstWeight; } set { Set(ref _FirstWeight, value); } }
        public decimal SecondWeight { get { return _SecondWeight; } set { Set(ref _SecondWeight, value); } }
        public decimal EmptyBagWeight { get { return _EmptyBagWeight; } set { Set(ref _EmptyBagWeight, value); } }
        public decimal NetWeight { get { return _NetWeight; } set { Set(ref _NetWeight, value); } }
        public int UpdateId { get; set; }
        public DateTime? UpdateDate { get; set; }
    }

    /// <summary>The quantity of one unloading credited to one receipt line (a lot).</summary>
    public partial class dbmlGoodsReceiptROWiseDetail : GoodsReceiptNotifyRow
    {
        private decimal _ReceivedQuantity;

        public int GoodsReceiptROWiseDetailId { get; set; }
        public int GoodsReceiptId { get; set; }
        public int GoodsReceiptDetailId { get; set; }
        public int UnloadingId { get; set; }
        public decimal ReceivedQuantity { get { return _ReceivedQuantity; } set { Set(ref _ReceivedQuantity, value); } }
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
