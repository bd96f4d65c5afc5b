using System;
using Common.SmartePDSService;

namespace Common.ServiceAgent.CommodityWCFAgent
{
    public partial class CommodityWCFAgent
    {
        /// <summary>The vendor's indent lines of the scheme and months still to be released (and those of the given release order).</summary>
        public returndbmlIndentVendorDetail IndentVendorDetailViewGetByVendorIdSchemeIdFromToMonth(int? VendorId, int SchemeId, DateTime FromMonth, DateTime ToMonth, int ReleaseOrderId)
        {
            return Call(() => PDSService.IndentVendorDetailViewGetByVendorIdSchemeIdFromToMonth(VendorId, SchemeId, FromMonth, ToMonth, ReleaseOrderId));
        }
    }
}
