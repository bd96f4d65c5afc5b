// Stand-in for the service's active-shop lookups and Aata Koil opening-stock operations.
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Common.SmartePDSService
{
    public partial class dbmlActiveHeaderView
    {
        public int FPSUniqueId { get; set; }
        public string ShopNo { get; set; }
        public string ShopName { get; set; }
    }

    public partial class returndbmlActiveFPS : ReturnBase
    {
        public ObservableCollection<dbmlActiveHeaderView> objdbmlActiveHeaderView { get; set; }
    }

    public partial class dbmlAataKoilOpeningStock : NotifyingContract
    {
        public int AataKoilOpeningStockId { get { return Get<int>(); } set { Set(value); } }
        public int FPSId { get { return Get<int>(); } set { Set(value); } }
        public int CommodityId { get { return Get<int>(); } set { Set(value); } }
        public int CategoryId { get { return Get<int>(); } set { Set(value); } }
        public DateTime? CalculationDate { get { return Get<DateTime?>(); } set { Set(value); } }
        public decimal? Eligibility { get { return Get<decimal?>(); } set { Set(value); } }
        public decimal? LastMonthReceiveQty { get { return Get<decimal?>(); } set { Set(value); } }
        public decimal? LastMonthSaleQty { get { return Get<decimal?>(); } set { Set(value); } }
        public decimal? BalanceQty { get { return Get<decimal?>(); } set { Set(value); } }
        public decimal? IssueQty { get { return Get<decimal?>(); } set { Set(value); } }
        public int CreateId { get { return Get<int>(); } set { Set(value); } }
        public DateTime? CreateDate { get { return Get<DateTime?>(); } set { Set(value); } }
        public int UpdateId { get { return Get<int>(); } set { Set(value); } }
        public DateTime? UpdateDate { get { return Get<DateTime?>(); } set { Set(value); } }
    }

    public partial class returndbmlAataKoilOpeningStock : ReturnBase
    {
        public ObservableCollection<dbmlAataKoilOpeningStock> objdbmlAataKoilOpeningStock { get; set; }
    }

    public class ActiveFPSGetAllCompletedEventArgs : CompletedEventArgs<returndbmlActiveFPS>
    {
        public ActiveFPSGetAllCompletedEventArgs(returndbmlActiveFPS result, Exception error) : base(result, error) { }
    }

    public class AataKoilOpeningStockUpdateEditCompletedEventArgs : CompletedEventArgs<returndbmlAataKoilOpeningStock>
    {
        public AataKoilOpeningStockUpdateEditCompletedEventArgs(returndbmlAataKoilOpeningStock result, Exception error) : base(result, error) { }
    }

    public static partial class PDSService
    {
        public static returndbmlActiveFPS ActiveFPSGetAll()
        {
            return new returndbmlActiveFPS { objdbmlActiveHeaderView = new ObservableCollection<dbmlActiveHeaderView>(Store.Table<dbmlActiveHeaderView>()) };
        }

        public static returndbmlActiveFPS ActiveFPSDetailsGetByShopNo(string shopNo)
        {
            return new returndbmlActiveFPS
            {
                objdbmlActiveHeaderView = new ObservableCollection<dbmlActiveHeaderView>(
                    Store.Table<dbmlActiveHeaderView>().Where(s => string.Equals(s.ShopNo, shopNo.Trim(), StringComparison.OrdinalIgnoreCase)))
            };
        }

        private static bool SameMonth(DateTime? date, DateTime month)
        {
            return date != null && date.Value.Year == month.Year && date.Value.Month == month.Month;
        }

        public static returndbmlAataKoilOpeningStock AataKoilOpeningStockGetbyMonthFPSId(DateTime month, int fpsId)
        {
            return new returndbmlAataKoilOpeningStock
            {
                objdbmlAataKoilOpeningStock = new ObservableCollection<dbmlAataKoilOpeningStock>(
                    Store.Table<dbmlAataKoilOpeningStock>().Where(r => r.FPSId == fpsId && SameMonth(r.CalculationDate, month))
                         .OrderBy(r => r.CommodityId).ThenBy(r => r.CategoryId))
            };
        }

        /// <summary>
        /// Generates the month's rows for every active shop from its rows of the month before: the same commodities and
        /// categories with their eligibility; received, sold, balance start at nought and issue is the eligibility.
        /// Status 2 when the month already has rows.
        /// </summary>
        public static returndbmlStatus AataKoilGenerateRowGetByDate(DateTime month)
        {
            var table = Store.Table<dbmlAataKoilOpeningStock>();
            if (table.Any(r => SameMonth(r.CalculationDate, month)))
                return Answer.Fail<returndbmlStatus>("Already generated", 2);
            DateTime first = new DateTime(month.Year, month.Month, 1);
            var earlier = table.Where(r => SameMonth(r.CalculationDate, first.AddMonths(-1))
                                           && Store.Table<dbmlActiveHeaderView>().Any(s => s.FPSUniqueId == r.FPSId)).ToList();
            if (earlier.Count == 0)
                return Answer.Fail<returndbmlStatus>("No rows of " + first.AddMonths(-1).ToString("MMM yyyy") + " to generate from.");
            foreach (var row in earlier)
            {
                table.Add(new dbmlAataKoilOpeningStock
                {
                    AataKoilOpeningStockId = Store.NextId<dbmlAataKoilOpeningStock>(r => r.AataKoilOpeningStockId),
                    FPSId = row.FPSId,
                    CommodityId = row.CommodityId,
                    CategoryId = row.CategoryId,
                    CalculationDate = first,
                    Eligibility = row.Eligibility,
                    LastMonthReceiveQty = 0,
                    LastMonthSaleQty = 0,
                    BalanceQty = 0,
                    IssueQty = row.Eligibility,
                    CreateDate = DateTime.Now,
                    UpdateDate = DateTime.Now
                });
            }
            return new returndbmlStatus();
        }

        /// <summary>Saves an edited row and answers with the shop's rows of that month.</summary>
        public static returndbmlAataKoilOpeningStock AataKoilOpeningStockUpdateEdit(dbmlAataKoilOpeningStock row)
        {
            var stored = Store.Table<dbmlAataKoilOpeningStock>().FirstOrDefault(r => r.AataKoilOpeningStockId == row.AataKoilOpeningStockId);
            if (stored == null)
                return Answer.Fail<returndbmlAataKoilOpeningStock>("Record not found");
            row.CreateId = stored.CreateId;
            row.CreateDate = stored.CreateDate;
            Store.Save(row, r => r.AataKoilOpeningStockId);
            return AataKoilOpeningStockGetbyMonthFPSId(row.CalculationDate.Value, row.FPSId);
        }
    }
}
