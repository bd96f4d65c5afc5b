// Stand-in for the service reference's month/year item: an entry of the month lists the view models build.
namespace Common.SmartePDSService
{
    public partial class dbmlMonthYear
    {
        public int Id { get; set; }
        public int Month { get; set; }
        public int Year { get; set; }
        public string MonthYear { get; set; }
    }
}
