/*
 * Fetches payment process detail for a scheme, month and vendor, either synchronously through Call
 * or through a callback form that Raise drives via the synchronous overload.
 */
using System;
using Common.SmartePDSService;

namespace Common.ServiceAgent.CommodityWCFAgent
{
    public partial class CommodityWCFAgent
    {
        public returndbmlPaymentProcessDetail PaymentProcessViewGetBySchemeIdMonthVendorId(int SchemeId, DateTime Month, int VendorId)
        {
            return Call(() => PDSService.PaymentProcessViewGetBySchemeIdMonthVendorId(SchemeId, Month, VendorId));
        }

        public void PaymentProcessViewGetBySchemeIdMonthVendorId(int SchemeId, DateTime Month, int VendorId, EventHandler<PaymentProcessViewGetBySchemeIdMonthVendorIdCompletedEventArgs> callback)
        {
            // The arguments keep the synchronous order: scheme, month, then vendor.
            Raise(callback, () => PaymentProcessViewGetBySchemeIdMonthVendorId(SchemeId, Month, VendorId), (r, e) => new PaymentProcessViewGetBySchemeIdMonthVendorIdCompletedEventArgs(r, e));
        }
    }
}
