/*
 * Wraps the service's FPS issue order operations and the lookups its form needs: quota, opening
 * stock and earlier issues, welfare institution allocation, workflow status, vendors, banks and
 * bank branches. Synchronous forms run one service call through Call, and insert and edit pass the
 * document through Copy. Callback forms give Raise a thunk over the synchronous form and an event
 * args factory. The insert and edit callback forms call Copy themselves first, so the document
 * goes through Copy at the call and again inside the synchronous form.
 */
using System;
using Common.SmartePDSService;

namespace Common.ServiceAgent.CommodityWCFAgent
{
    public partial class CommodityWCFAgent
    {
        public returndbmlIssueOrderForFPS IssueOrderForFPSInsert(returndbmlIssueOrderForFPS document)
        {
            return Call(() => PDSService.IssueOrderForFPSInsert(Copy(document)));
        }

        public void IssueOrderForFPSInsert(returndbmlIssueOrderForFPS document, EventHandler<IssueOrderForFPSInsertCompletedEventArgs> callback)
        {
            // Copy is applied now, when this overload is called, rather than inside the thunk as
            // in the delete and fetch callback forms; the thunk captures copy, not document.
            var copy = Copy(document);
            Raise(callback, () => IssueOrderForFPSInsert(copy), (r, e) => new IssueOrderForFPSInsertCompletedEventArgs(r, e));
        }

        public returndbmlIssueOrderForFPS IssueOrderForFPSEdit(returndbmlIssueOrderForFPS document)
        {
            return Call(() => PDSService.IssueOrderForFPSEdit(Copy(document)));
        }

        public void IssueOrderForFPSEdit(returndbmlIssueOrderForFPS document, EventHandler<IssueOrderForFPSEditCompletedEventArgs> callback)
        {
            var copy = Copy(document);
            Raise(callback, () => IssueOrderForFPSEdit(copy), (r, e) => new IssueOrderForFPSEditCompletedEventArgs(r, e));
        }

        public returndbmlStatus IssueOrderForFPSDelete(int issueOrderId)
        {
            return Call(() => PDSService.IssueOrderForFPSDelete(issueOrderId));
        }

        public void IssueOrderForFPSDelete(int issueOrderId, EventHandler<IssueOrderForFPSDeleteCompletedEventArgs> callback)
        {
            Raise(callback, () => IssueOrderForFPSDelete(issueOrderId), (r, e) => new IssueOrderForFPSDeleteCompletedEventArgs(r, e));
        }

        public returndbmlIssueOrderForFPS IssueOrderForFPSGetByIssueOrderId(int issueOrderId)
        {
            return Call(() => PDSService.IssueOrderForFPSGetByIssueOrderId(issueOrderId));
        }

        public void IssueOrderForFPSGetByIssueOrderId(int issueOrderId, EventHandler<IssueOrderForFPSGetByIssueOrderIdCompletedEventArgs> callback)
        {
            Raise(callback, () => IssueOrderForFPSGetByIssueOrderId(issueOrderId), (r, e) => new IssueOrderForFPSGetByIssueOrderIdCompletedEventArgs(r, e));
        }

        /// <summary>
        /// searchType, fpsNo, a month that may be null, and bpId go to the service as given; which
        /// of them the search uses is settled on the service side.
        /// </summary>
        public returndbmlIssueOrderForFPSView IssueOrderForFPSViewGetBySearchType(string searchType, string fpsNo, DateTime? month, int bpId)
        {
            return Call(() => PDSService.IssueOrderForFPSViewGetBySearchType(searchType, fpsNo, month, bpId));
        }

        /// <summary>
        /// The same search as above, with an office id added as the last argument.
        /// </summary>
        public returndbmlIssueOrderForFPSView IssueOrderForFPSViewGetBySearchTypeOfficeId(string searchType, string fpsNo, DateTime? month, int bpId, int officeId)
        {
            return Call(() => PDSService.IssueOrderForFPSViewGetBySearchTypeOfficeId(searchType, fpsNo, month, bpId, officeId));
        }

        /// <summary>
        /// The eight arguments pass to the service in this order. issueOrderId comes last, after
        /// the date range, whereas in the welfare lookup it follows the month.
        /// </summary>
        public returndbmlFPSQuotaOpStockEarIssue FPSQuotaOpStockEarlierIssueGetBySchemeIdCategoryId(int fpsId, int commodityId, int allocationTypeId, int schemeId, int categoryId, DateTime fromDate, DateTime toDate, int issueOrderId)
        {
            return Call(() => PDSService.FPSQuotaOpStockEarlierIssueGetBySchemeIdCategoryId(fpsId, commodityId, allocationTypeId, schemeId, categoryId, fromDate, toDate, issueOrderId));
        }

        public returndbmlWelfareInstitutions WelfareInstitutionMonthalyAllocationGetByFPSIdMonth(int fpsId, DateTime month, int issueOrderId)
        {
            return Call(() => PDSService.WelfareInstitutionMonthalyAllocationGetByFPSIdMonth(fpsId, month, issueOrderId));
        }

        public void WelfareInstitutionMonthalyAllocationGetByFPSIdMonth(int fpsId, DateTime month, int issueOrderId, EventHandler<WelfareInstitutionMonthalyAllocationGetByFPSIdMonthCompletedEventArgs> callback)
        {
            Raise(callback, () => WelfareInstitutionMonthalyAllocationGetByFPSIdMonth(fpsId, month, issueOrderId), (r, e) => new WelfareInstitutionMonthalyAllocationGetByFPSIdMonthCompletedEventArgs(r, e));
        }

        public returndbmlIssurOrderForFPSWorkFlowStatusView IssurOrderForFPSWorkFlowStatusGetbyBPIdFPSIdIndentDate(int bpId, int fpsId, DateTime indentDate)
        {
            return Call(() => PDSService.IssurOrderForFPSWorkFlowStatusGetbyBPIdFPSIdIndentDate(bpId, fpsId, indentDate));
        }

        public returndbmlVendorRegistrationView VendorRegistrationViewGetAllForLookup()
        {
            return Call(() => PDSService.VendorRegistrationViewGetAllForLookup());
        }

        public returndbmlBank BankGetAll()
        {
            return Call(() => PDSService.BankGetAll());
        }

        /// <summary>
        /// Shares its result type, returndbmlBank, with BankGetAll, but takes a bank id.
        /// </summary>
        public returndbmlBank BankBranchGetByBankId(int bankId)
        {
            return Call(() => PDSService.BankBranchGetByBankId(bankId));
        }
    }
}
