/*
 * Wraps the service's payment process operations: insert and edit send the payment through Copy,
 * delete and fetch pass the id, and a view lookup takes a business process id. The id fetch and
 * the view lookup each have a callback form in which Raise runs the synchronous overload and
 * builds the matching event args.
 */
using System;
using Common.SmartePDSService;

namespace Common.ServiceAgent.CommodityWCFAgent
{
    public partial class CommodityWCFAgent
    {
        public returndbmlPaymentProcess PaymentProcessInsert(returndbmlPaymentProcess payment)
        {
            return Call(() => PDSService.PaymentProcessInsert(Copy(payment)));
        }

        public returndbmlPaymentProcess PaymentProcessEdit(returndbmlPaymentProcess payment)
        {
            return Call(() => PDSService.PaymentProcessEdit(Copy(payment)));
        }

        public returndbmlStatus PaymentProcessDelete(int paymentProcessId)
        {
            return Call(() => PDSService.PaymentProcessDelete(paymentProcessId));
        }

        public returndbmlPaymentProcess PaymentProcessGetByPaymentProcessId(int paymentProcessId)
        {
            return Call(() => PDSService.PaymentProcessGetByPaymentProcessId(paymentProcessId));
        }

        public void PaymentProcessGetByPaymentProcessId(int paymentProcessId, EventHandler<PaymentProcessGetByPaymentProcessIdCompletedEventArgs> callback)
        {
            Raise(callback, () => PaymentProcessGetByPaymentProcessId(paymentProcessId), (r, e) => new PaymentProcessGetByPaymentProcessIdCompletedEventArgs(r, e));
        }

        public returndbmlPaymentProcessView PaymentProcessViewGetByBPId(int bpId)
        {
            return Call(() => PDSService.PaymentProcessViewGetByBPId(bpId));
        }

        public void PaymentProcessViewGetByBPId(int bpId, EventHandler<PaymentProcessViewGetByBPIdCompletedEventArgs> callback)
        {
            Raise(callback, () => PaymentProcessViewGetByBPId(bpId), (r, e) => new PaymentProcessViewGetByBPIdCompletedEventArgs(r, e));
        }

        /// <summary>
        /// The allocation type, scheme, reference date and a payment process id all pass unchanged
        /// to the service. The indent variant of this view instead takes allocation type, scheme,
        /// then month, with no payment process id.
        /// </summary>
        public returndbmlGOIAllocationPaymentProcessView GOIAllocationPaymentProcessViewGetByAllocationTypeIdRefDate(int allocationTypeId, int schemeId, DateTime refDate, int paymentProcessId)
        {
            return Call(() => PDSService.GOIAllocationPaymentProcessViewGetByAllocationTypeIdRefDate(allocationTypeId, schemeId, refDate, paymentProcessId));
        }
    }
}
