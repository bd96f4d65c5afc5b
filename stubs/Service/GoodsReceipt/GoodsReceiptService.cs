// Stand-in for the service's goods-receipt operations: receipts with their lines, unloadings and lots stored in
// the in-memory tables, and the vendor's pending release-order lines computed from the stored approved release orders
// and what has been received.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Common.SmartePDSService
{
    public static partial class PDSService
    {
        /// <summary>Stores a new receipt with its lines, unloadings and lots; answers the new key.</summary>
        public static returndbmlGoodsReceipt GoodsReceiptInsert(returndbmlGoodsReceipt receipt)
        {
            dbmlGoodsReceipt header = receipt?.objdbmlGoodsReceipt?.FirstOrDefault();
            if (header == null)
                return Answer.Fail<returndbmlGoodsReceipt>("Goods receipt header is missing.");
            header.GoodsReceiptId = Store.NextId<dbmlGoodsReceipt>(r => r.GoodsReceiptId);
            Store.Save(header, r => r.GoodsReceiptId);
            SaveGoodsReceiptChildren(header.GoodsReceiptId, receipt);
            WorkFlowActivityStartDocument(header.BPId, header.GoodsReceiptId, receipt.objdbmlWorkFlowActivityView, header.OfficeId, header.CreateId,
                OpenStatus, AcceptActivity);
            return new returndbmlGoodsReceipt
            {
                objdbmlGoodsReceipt = new ObservableCollection<dbmlGoodsReceipt> { header },
                objdbmlPKTable = new dbmlPKTable { PKTableId = header.GoodsReceiptId }
            };
        }

        /// <summary>Replaces the stored header and stores the lines, unloadings and lots sent (new ones get their keys).</summary>
        public static returndbmlGoodsReceipt GoodsReceiptEdit(returndbmlGoodsReceipt receipt)
        {
            dbmlGoodsReceipt header = receipt?.objdbmlGoodsReceipt?.FirstOrDefault();
            if (header == null)
                return Answer.Fail<returndbmlGoodsReceipt>("Goods receipt header is missing.");
            dbmlGoodsReceipt stored = Store.Table<dbmlGoodsReceipt>().FirstOrDefault(r => r.GoodsReceiptId == header.GoodsReceiptId);
            if (stored == null)
                return Answer.Fail<returndbmlGoodsReceipt>("Goods receipt " + header.GoodsReceiptId + " does not exist.");
            header.CreateId = stored.CreateId;
            header.CreateDate = stored.CreateDate;
            Store.Save(header, r => r.GoodsReceiptId);
            SaveGoodsReceiptChildren(header.GoodsReceiptId, receipt);
            // The edit activity the screen sends becomes the receipt's current row on the same step.
            if (receipt.objdbmlWorkFlowActivityView != null && receipt.objdbmlWorkFlowActivityView.Count > 0)
                WorkFlowActivityInsert(receipt.objdbmlWorkFlowActivityView);
            return new returndbmlGoodsReceipt { objdbmlGoodsReceipt = new ObservableCollection<dbmlGoodsReceipt> { header } };
        }

        /// <summary>
        /// The stored receipt with its lines, unloadings (by serial number), lots and current workflow step. Each line's
        /// release-order quantity, what the other stored receipts received against that release-order line and the
        /// balance this receipt may still receive are worked out as the receipt is read.
        /// </summary>
        public static returndbmlGoodsReceipt GoodsReceiptGetByGoodsReceiptId(int goodsReceiptId)
        {
            dbmlGoodsReceipt header = Store.Table<dbmlGoodsReceipt>().FirstOrDefault(r => r.GoodsReceiptId == goodsReceiptId);
            if (header == null)
                return Answer.Fail<returndbmlGoodsReceipt>("Goods receipt " + goodsReceiptId + " does not exist.");
            var lines = Store.Table<dbmlGoodsReceiptIndentWiseView>().Where(r => r.GoodsReceiptId == goodsReceiptId).OrderBy(r => r.GoodsReceiptDetailId).ToList();
            foreach (var line in lines)
            {
                var roLine = Store.Table<dbmlReleaseOrderMonthlyDetail>().FirstOrDefault(m => m.ReleaseOrderMonthlyDetailId == line.IndentId);
                if (roLine != null)
                    line.ZZIndentQuantity = roLine.Quantity;
                line.ZZReceivedQuantity = Store.Table<dbmlGoodsReceiptIndentWiseView>().Where(r => r.IndentId == line.IndentId && r.GoodsReceiptId != goodsReceiptId).Sum(r => r.ReceivedQuantity);
                line.ZZBalanceQuantity = line.ZZIndentQuantity - line.ZZReceivedQuantity;
            }
            return new returndbmlGoodsReceipt
            {
                objdbmlGoodsReceipt = new ObservableCollection<dbmlGoodsReceipt> { header },
                objdbmlGoodsReceiptIndentWiseView = new ObservableCollection<dbmlGoodsReceiptIndentWiseView>(lines),
                objdbmlGoodsReceiptUnloading = new ObservableCollection<dbmlGoodsReceiptUnloading>(
                    Store.Table<dbmlGoodsReceiptUnloading>().Where(r => r.GoodsReceiptId == goodsReceiptId).OrderBy(r => r.SrNo)),
                listGoodsReceiptROWiseDetail = new ObservableCollection<dbmlGoodsReceiptROWiseDetail>(
                    Store.Table<dbmlGoodsReceiptROWiseDetail>().Where(r => r.GoodsReceiptId == goodsReceiptId).OrderBy(r => r.GoodsReceiptROWiseDetailId)),
                objdbmlWorkFlowActivityView = WorkFlowActivitiesOfDocument(header.BPId, goodsReceiptId)
            };
        }

        /// <summary>Removes a receipt with its lines, unloadings, lots and workflow rows; its gate token is freed (points at no receipt).</summary>
        public static returndbmlStatus GoodsReceiptDelete(int goodsReceiptId)
        {
            dbmlGoodsReceipt header = Store.Table<dbmlGoodsReceipt>().FirstOrDefault(r => r.GoodsReceiptId == goodsReceiptId);
            if (header == null)
                return Answer.Fail<returndbmlStatus>("Goods receipt " + goodsReceiptId + " does not exist.");
            Store.Table<dbmlGoodsReceipt>().Remove(header);
            Store.Table<dbmlWorkFlowActivityView>().RemoveAll(a => a.BusinessProcessId == header.BPId && a.DocId == goodsReceiptId);
            Store.Table<dbmlGoodsReceiptIndentWiseView>().RemoveAll(r => r.GoodsReceiptId == goodsReceiptId);
            Store.Table<dbmlGoodsReceiptUnloading>().RemoveAll(r => r.GoodsReceiptId == goodsReceiptId);
            Store.Table<dbmlGoodsReceiptROWiseDetail>().RemoveAll(r => r.GoodsReceiptId == goodsReceiptId);
            foreach (var token in Store.Table<dbmlBPToken>().Where(t => t.BPId == header.BPId && t.DocId == goodsReceiptId))
                token.DocId = 0;
            return new returndbmlStatus();
        }

        /// <summary>Removes one unloading and the lots credited from it.</summary>
        public static returndbmlStatus GoodsReceiptUnLoadingDelete(int unloadingId)
        {
            var unloadings = Store.Table<dbmlGoodsReceiptUnloading>();
            if (unloadings.RemoveAll(r => r.UnloadingId == unloadingId) == 0)
                return Answer.Fail<returndbmlStatus>("Unloading " + unloadingId + " does not exist.");
            Store.Table<dbmlGoodsReceiptROWiseDetail>().RemoveAll(r => r.UnloadingId == unloadingId);
            return new returndbmlStatus();
        }

        /// <summary>
        /// The vendor's release-order lines for the godown dated up to the given day that still have a balance: the lines
        /// are the monthly detail rows of the stored release orders approved on their last step (IsApprovedDocument), with
        /// their header's number, dates and vendor; received is the sum of the stored receipt lines against each line,
        /// balance what remains of its quantity.
        /// </summary>
        public static returndbmlPendingRO PendingReleaseOrderViewGetByVendorIdGodownId(int vendorId, int godownId, DateTime upToDate)
        {
            var received = Store.Table<dbmlGoodsReceiptIndentWiseView>()
                .GroupBy(r => r.IndentId)
                .ToDictionary(g => g.Key, g => g.Sum(r => r.ReceivedQuantity));
            var pending = new ObservableCollection<dbmlPendingReleaseOrderView>();
            var approved = Store.Table<dbmlReleaseOrder>().Where(h => IsApprovedDocument(h.BPId, h.ReleaseOrderId));
            foreach (var line in Store.Table<dbmlReleaseOrderMonthlyDetail>().Join(approved, m => m.ReleaseOrderId, h => h.ReleaseOrderId,
                             (m, h) => new dbmlPendingReleaseOrderView { ReleaseOrderMonthlyDetailId = m.ReleaseOrderMonthlyDetailId, DocumentNo = h.DocumentNo.ToString(),
                                 RefReleaseOrderNo = h.RefReleaseOrderNo, DocumentDate = h.DocumentDate, VendorId = h.VendorId ?? 0, GodownId = m.GodownId,
                                 CommodityId = m.CommodityId, SchemeId = m.SchemeId ?? h.SchemeId, CategoryId = m.CategoryId, UOMId = m.UOMId ?? 0,
                                 IndentMonth = m.IndentMonth, Quantity = m.Quantity })
                         .Where(r => r.VendorId == vendorId && r.GodownId == godownId
                                     && (r.DocumentDate == null || r.DocumentDate.Value.Date <= upToDate.Date))
                         .OrderBy(r => r.DocumentDate).ThenBy(r => r.ReleaseOrderMonthlyDetailId))
            {
                decimal quantity = line.Quantity ?? 0;
                decimal receivedQuantity;
                received.TryGetValue(line.ReleaseOrderMonthlyDetailId, out receivedQuantity);
                if (quantity - receivedQuantity <= 0)
                    continue;
                pending.Add(new dbmlPendingReleaseOrderView
                {
                    ReleaseOrderMonthlyDetailId = line.ReleaseOrderMonthlyDetailId,
                    DocumentNo = line.DocumentNo,
                    RefReleaseOrderNo = line.RefReleaseOrderNo,
                    DocumentDate = line.DocumentDate,
                    VendorId = line.VendorId,
                    GodownId = line.GodownId,
                    CommodityId = line.CommodityId,
                    SchemeId = line.SchemeId,
                    CategoryId = line.CategoryId,
                    UOMId = line.UOMId,
                    IndentMonth = line.IndentMonth,
                    Quantity = quantity,
                    ReceivedQuantity = receivedQuantity,
                    BalanceQuantity = quantity - receivedQuantity,
                    ExcessQuantity = 0
                });
            }
            return new returndbmlPendingRO { objdbmlPendingReleaseOrderView = pending };
        }

        /// <summary>
        /// Stores the lines, unloadings and lots sent with a receipt: new ones (key 0) get the next key. Where an unloading
        /// sent has lots that don't add up to its net weight (a new one with no lot, or an edited one of a receipt of two or
        /// more lines, whose lots the screen leaves as they were), or a line's lots don't add up to what it received (after
        /// an unloading is deleted), every unloading of the receipt of that commodity has its lots credited again, in order,
        /// to the receipt's lines of that commodity in turn, as the screen spreads what it received: each line takes up to
        /// what it received less the lots already credited to it.
        /// </summary>
        private static void SaveGoodsReceiptChildren(int goodsReceiptId, returndbmlGoodsReceipt receipt)
        {
            foreach (var line in receipt.objdbmlGoodsReceiptIndentWiseView ?? new ObservableCollection<dbmlGoodsReceiptIndentWiseView>())
            {
                line.GoodsReceiptId = goodsReceiptId;
                if (line.GoodsReceiptDetailId == 0)
                    line.GoodsReceiptDetailId = Store.NextId<dbmlGoodsReceiptIndentWiseView>(r => r.GoodsReceiptDetailId);
                Store.Save(line, r => r.GoodsReceiptDetailId);
            }

            // A lot sent without an unloading belongs to the unloading that this call stores for the first time.
            var newUnloadingIds = new List<int>();
            foreach (var unloading in receipt.objdbmlGoodsReceiptUnloading ?? new ObservableCollection<dbmlGoodsReceiptUnloading>())
            {
                unloading.GoodsReceiptId = goodsReceiptId;
                if (unloading.UnloadingId == 0)
                {
                    unloading.UnloadingId = Store.NextId<dbmlGoodsReceiptUnloading>(r => r.UnloadingId);
                    newUnloadingIds.Add(unloading.UnloadingId);
                }
                Store.Save(unloading, r => r.UnloadingId);
            }

            foreach (var lot in receipt.listGoodsReceiptROWiseDetail ?? new ObservableCollection<dbmlGoodsReceiptROWiseDetail>())
            {
                lot.GoodsReceiptId = goodsReceiptId;
                if (lot.UnloadingId == 0 && newUnloadingIds.Count == 1)
                    lot.UnloadingId = newUnloadingIds[0];
                if (lot.GoodsReceiptROWiseDetailId == 0)
                    lot.GoodsReceiptROWiseDetailId = Store.NextId<dbmlGoodsReceiptROWiseDetail>(r => r.GoodsReceiptROWiseDetailId);
                Store.Save(lot, r => r.GoodsReceiptROWiseDetailId);
            }

            var lots = Store.Table<dbmlGoodsReceiptROWiseDetail>();
            var commodityIds = (receipt.objdbmlGoodsReceiptUnloading ?? new ObservableCollection<dbmlGoodsReceiptUnloading>())
                .Where(u => lots.Where(l => l.UnloadingId == u.UnloadingId).Sum(l => l.ReceivedQuantity) != u.NetWeight).Select(u => u.CommodityId)
                .Concat(Store.Table<dbmlGoodsReceiptIndentWiseView>().Where(d => d.GoodsReceiptId == goodsReceiptId
                    && lots.Where(l => l.GoodsReceiptDetailId == d.GoodsReceiptDetailId).Sum(l => l.ReceivedQuantity) != d.ReceivedQuantity).Select(d => d.CommodityId)).ToList();
            var unloadings = Store.Table<dbmlGoodsReceiptUnloading>().Where(u => u.GoodsReceiptId == goodsReceiptId && commodityIds.Contains(u.CommodityId)).OrderBy(u => u.UnloadingId).ToList();
            lots.RemoveAll(l => unloadings.Any(u => u.UnloadingId == l.UnloadingId));
            foreach (var unloading in unloadings)
            {
                decimal rest = unloading.NetWeight;
                foreach (var line in Store.Table<dbmlGoodsReceiptIndentWiseView>().Where(l => l.GoodsReceiptId == goodsReceiptId && l.CommodityId == unloading.CommodityId).OrderBy(l => l.GoodsReceiptDetailId).ToList())
                {
                    decimal credit = Math.Min(rest, line.ReceivedQuantity - lots.Where(l => l.GoodsReceiptDetailId == line.GoodsReceiptDetailId).Sum(l => l.ReceivedQuantity));
                    if (credit <= 0)
                        continue;
                    lots.Add(new dbmlGoodsReceiptROWiseDetail
                    {
                        GoodsReceiptROWiseDetailId = Store.NextId<dbmlGoodsReceiptROWiseDetail>(r => r.GoodsReceiptROWiseDetailId),
                        GoodsReceiptId = goodsReceiptId,
                        GoodsReceiptDetailId = line.GoodsReceiptDetailId,
                        UnloadingId = unloading.UnloadingId,
                        ReceivedQuantity = credit
                    });
                    rest -= credit;
                }
            }
        }
    }
}
