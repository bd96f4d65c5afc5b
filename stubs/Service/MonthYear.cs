// Stand-in for the service reference's month/year item: an entry of the month lists the view models build.
using System;

namespace Common.SmartePDSService
{
    public partial class dbmlMonthYear
    {
        public int Id { get; set; }
        public int Month { get; set; }
        public int Year { get; set; }
        public string MonthYear { get; set; }
        /// <summary>The month's first day (what a month look-up sets a document's month to).</summary>
        public DateTime Date
        {
            get { return Year > 0 && Month >= 1 && Month <= 12 ? new DateTime(Year, Month, 1) : DateTime.MinValue; }
        }
    }
}
