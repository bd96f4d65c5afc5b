// Stand-in for the OData feed's goods-receipt view: one row per stored receipt with its godown's and vendor's
// names and the quantity received on its lines, as the database view computes it.
using System;
using System.Linq;
using Common.SmartePDSService;

namespace Common.WCFDataServiceRefrence
{
    [System.Data.Services.Common.DataServiceKey("GoodsReceiptId")]
    public partial class edmxGoodsReceiptView
    {
        public int GoodsReceiptId { get; set; }
        public int BPId { get; set; }
        public DateTime? ApplicationDate { get; set; }
        public int GodownId { get; set; }
        public string GodownName { get; set; }
        public int VendorId { get; set; }
        public string VendorName { get; set; }
        public decimal ReceivedQuantity { get; set; }
    }

    public partial class PDSDataContext
    {
        public IQueryable<edmxGoodsReceiptView> edmxGoodsReceiptView
        {
            get
            {
                var lines = Store.Table<dbmlGoodsReceiptIndentWiseView>();
                return Store.Table<dbmlGoodsReceipt>()
                    .Select(r => new edmxGoodsReceiptView
                    {
                        GoodsReceiptId = r.GoodsReceiptId,
                        BPId = r.BPId,
                        ApplicationDate = r.ApplicationDate,
                        GodownId = r.GodownId,
                        GodownName = GoodsReceiptGodownName(r.GodownId),
                        VendorId = r.VendorId,
                        VendorName = GoodsReceiptVendorName(r.VendorId),
                        ReceivedQuantity = lines.Where(l => l.GoodsReceiptId == r.GoodsReceiptId).Sum(l => l.ReceivedQuantity)
                    })
                    .ToList()
                    .AsQueryable();
            }
        }

        private static string GoodsReceiptGodownName(int godownId)
        {
            return Store.Table<dbmlGodown>().Where(g => g.GodownId == godownId).Select(g => g.GodownName).FirstOrDefault();
        }

        private static string GoodsReceiptVendorName(int vendorId)
        {
            return Store.Table<dbmlVendorRegistrationView>().Where(v => v.VendorId == vendorId).Select(v => v.VendorName).FirstOrDefault();
        }
    }
}
