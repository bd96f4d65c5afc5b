// Stand-in for the service's commodity rate: the rate of a commodity for a scheme and category in force in a month,
// read from the stand-in's seeded rate table.
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Common.SmartePDSService
{
    public partial class dbmlCommodityRate
    {
        public int? CommodityId { get; set; }
        public int? SchemeId { get; set; }
        public int? CategoryId { get; set; }
        /// <summary>The rate is in force from this date, up to ToDate (open-ended when empty).</summary>
        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }
        public decimal? Rate { get; set; }
    }

    public partial class returndbmlCommodityRate : ReturnBase
    {
        public ObservableCollection<dbmlCommodityRate> objdbmlCommodityRate { get; set; }
    }

    public static partial class PDSService
    {
        /// <summary>The rates in force during the month, the latest first.</summary>
        public static returndbmlCommodityRate GetCommodityRate(int commodityId, int schemeId, int categoryId, DateTime month)
        {
            var first = new DateTime(month.Year, month.Month, 1);
            var last = first.AddMonths(1).AddDays(-1);
            var rows = Store.Table<dbmlCommodityRate>()
                .Where(r => r.CommodityId == commodityId && r.SchemeId == schemeId && r.CategoryId == categoryId
                         && r.FromDate != null && r.FromDate.Value.Date <= last && (r.ToDate == null || r.ToDate.Value.Date >= first))
                .OrderByDescending(r => r.FromDate).ToList();
            if (rows.Count == 0)
                return Answer.Fail<returndbmlCommodityRate>("Rate is not defined for the commodity, scheme and category in " + first.ToString("MMMM yyyy") + ".");
            return new returndbmlCommodityRate { objdbmlCommodityRate = new ObservableCollection<dbmlCommodityRate>(rows) };
        }
    }
}
