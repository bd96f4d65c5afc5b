// Stand-in for the service reference's primary-key answer: the id an insert gave the stored document.
// (Other areas declare the same contract; one copy stays at merge.)
namespace Common.SmartePDSService
{
    public partial class dbmlPKTable
    {
        public int PKTableId { get; set; }
    }
}
