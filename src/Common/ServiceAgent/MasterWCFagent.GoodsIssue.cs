/*
 * Provides the goods-issue lookups: MDM and ICDS contractor lists as service calls with callback
 * forms, and godowns and active fair-price shops as deferred OData queries.
 */
using System;
using System.Data.Services.Client;
using System.Linq;
using Common.SmartePDSService;
using Common.WCFDataServiceRefrence;

namespace Common.ServiceAgent.MasterWCFAgent
{
    public partial class MasterWCFagent
    {
        public returndbmlMDMContractor MDMContractorGetAll()
        {
            return Call(() => PDSService.MDMContractorGetAll());
        }

        public void MDMContractorGetAll(EventHandler<MDMContractorGetAllCompletedEventArgs> callback)
        {
            Raise(callback, MDMContractorGetAll, (r, e) => new MDMContractorGetAllCompletedEventArgs(r, e));
        }

        public returndbmlICDSContractor ICDSContractorGetAll()
        {
            return Call(() => PDSService.ICDSContractorGetAll());
        }

        public void ICDSContractorGetAll(EventHandler<ICDSContractorGetAllCompletedEventArgs> callback)
        {
            Raise(callback, ICDSContractorGetAll, (r, e) => new ICDSContractorGetAllCompletedEventArgs(r, e));
        }

        public DataServiceQuery<edmxGodown> DSGodownGetAll()
        {
            // Unlike GodownGetAll, which goes through PDSService, this reads godowns from the
            // OData feed, sorted by GodownName.
            return (DataServiceQuery<edmxGodown>)Query<edmxGodown>().OrderBy(g => g.GodownName);
        }

        /// <summary>The active fair-price shops.</summary>
        public DataServiceQuery<edmxActiveFPSHeaderView> DSActiveFPSHeaderViewGetAll()
        {
            // Ordered by ShopNo; like the other DS methods, it fetches nothing until executed.
            return (DataServiceQuery<edmxActiveFPSHeaderView>)Query<edmxActiveFPSHeaderView>().OrderBy(s => s.ShopNo);
        }
    }
}
