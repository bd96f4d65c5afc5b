/*
 * Builds a deferred OData query for approved vendor registrations, sorted by vendor name.
 */
using System.Data.Services.Client;
using System.Linq;
using Common.WCFDataServiceRefrence;

namespace Common.ServiceAgent.FPSWCFAgent
{
    public partial class FPSWCFAgent
    {
        /// <summary>The OData query for the vendors whose registration is approved.</summary>
        public DataServiceQuery<edmxVendorRegistrationView> VendorRegistrationViewGetApprovedRecord()
        {
            // The approved status is read once into a local, so the query expression holds its
            // value rather than a call to CommonHardCodeFunctions.
            int approved = CommonHardCodeFunctions.GetApproveStatus();
            return (DataServiceQuery<edmxVendorRegistrationView>)Query<edmxVendorRegistrationView>().Where(v => v.StatusPropertyId == approved).OrderBy(v => v.VendorName);
        }
    }
}
