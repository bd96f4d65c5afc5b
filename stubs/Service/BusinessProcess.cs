// Stand-in for the service's business-process contract and operation: which screens exist and the view each opens.
using System.Collections.ObjectModel;
using System.Linq;

namespace Common.SmartePDSService
{
    public partial class dbmlBusinessProcess
    {
        public int BusinessProcessId { get; set; }
        public string BusinessProcessName { get; set; }
        public string ViewTitle { get; set; }
        public string ViewTitleHindi { get; set; }
        /// <summary>The name under which the module registers the view this business process opens.</summary>
        public string ViewName { get; set; }
    }

    public partial class returndbmlBusinessProcess : ReturnBase
    {
        public ObservableCollection<dbmlBusinessProcess> objdbmlBusinessProcess { get; set; }
    }

    public static partial class PDSService
    {
        public static returndbmlBusinessProcess BusinessProcessGetAll()
        {
            return new returndbmlBusinessProcess { objdbmlBusinessProcess = new ObservableCollection<dbmlBusinessProcess>(Store.Table<dbmlBusinessProcess>().OrderBy(b => b.BusinessProcessId)) };
        }
    }
}
