/*
 * Looks up the GOI allocation payment-process view for indents by allocation type, scheme and
 * month, in a synchronous form and a callback form built on it.
 */
using System;
using Common.SmartePDSService;

namespace Common.ServiceAgent.CommodityWCFAgent
{
    public partial class CommodityWCFAgent
    {
        public returndbmlGOIAllocationPaymentProcessView GOIAllocationPaymentProcessViewForIndentGetBySchemeIdAllocationTypeId(int AllocationTypeId, int SchemeId, DateTime Month)
        {
            return Call(() => PDSService.GOIAllocationPaymentProcessViewForIndentGetBySchemeIdAllocationTypeId(AllocationTypeId, SchemeId, Month));
        }

        public void GOIAllocationPaymentProcessViewForIndentGetBySchemeIdAllocationTypeId(int AllocationTypeId, int SchemeId, DateTime Month, EventHandler<GOIAllocationPaymentProcessViewForIndentGetBySchemeIdAllocationTypeIdCompletedEventArgs> callback)
        {
            // The thunk calls the synchronous overload, so the arguments keep its order:
            // allocation type first, then scheme, then month.
            Raise(callback, () => GOIAllocationPaymentProcessViewForIndentGetBySchemeIdAllocationTypeId(AllocationTypeId, SchemeId, Month),
                (r, e) => new GOIAllocationPaymentProcessViewForIndentGetBySchemeIdAllocationTypeIdCompletedEventArgs(r, e));
        }
    }
}
