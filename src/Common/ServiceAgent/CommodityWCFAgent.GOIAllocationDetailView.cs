/*
 * Fetches the linked commodity allocation detail for one month, scheme and allocation type through
 * a single service call wrapped in Call; there is no callback form.
 */
using System;
using Common.SmartePDSService;

namespace Common.ServiceAgent.CommodityWCFAgent
{
    public partial class CommodityWCFAgent
    {
        public returnGOILinkCommodityAllocation GOIAllocationDetailViewGetByMonthSchemeIdAllocationTypeId(DateTime month, int schemeId, int allocationTypeId)
        {
            return Call(() => PDSService.GOIAllocationDetailViewGetByMonthSchemeIdAllocationTypeId(month, schemeId, allocationTypeId));
        }
    }
}
