// Stand-in for the back end's OData feed: a System.Data.Services host over the same in-memory tables.
// Each edmx* type is an entity set of PDSDataContext (a property per type, added beside its contract).
using System;
using System.Data.Services;
using System.Data.Services.Common;
using System.ServiceModel;

namespace Common.WCFDataServiceRefrence
{
    public partial class PDSDataContext
    {
    }

    public class PDSDataService : DataService<PDSDataContext>
    {
        public static void InitializeService(DataServiceConfiguration config)
        {
            config.SetEntitySetAccessRule("*", EntitySetRights.AllRead);
            config.DataServiceBehavior.MaxProtocolVersion = DataServiceProtocolVersion.V2;
        }
    }

    public static class ODataHost
    {
        private static DataServiceHost host;

        /// <summary>The address the feed listens on; the shell sets it from App.config before starting.</summary>
        public static Uri Address { get; private set; }

        public static void Start(Uri address)
        {
            Address = address;
            host = new DataServiceHost(typeof(PDSDataService), new[] { address });
            host.Description.Behaviors.Find<ServiceBehaviorAttribute>().UseSynchronizationContext = false; // answer off the UI thread that waits for the answer
            host.Open();
        }
    }
}
