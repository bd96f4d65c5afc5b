// Stand-in for the service's answer to an insert: the new row's primary key.
namespace Common.SmartePDSService
{
    public partial class dbmlPKTable
    {
        public int PKTableId { get; set; }
    }
}
