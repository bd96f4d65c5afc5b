// Stand-in for the month/year item's first day, the value the indent screens' month look-ups give (the indent
// planner's area declares the same member; one copy stays at merge).
using System;

namespace Common.SmartePDSService
{
    public partial class dbmlMonthYear
    {
        public DateTime Date
        {
            get { return Year > 0 && Month >= 1 && Month <= 12 ? new DateTime(Year, Month, 1) : DateTime.MinValue; }
        }
    }
}
