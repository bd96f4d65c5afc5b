/*
 * Wraps the service's goods issue operations: saving, deleting and fetching goods issue documents,
 * searches by token or text, and the pending issue order and smart card lookups. Service
 * operations run through Call, and the insert and edit style methods pass the document through
 * Copy first. The callback forms hand Raise a thunk over their synchronous twin plus an event args
 * factory. The DS methods instead compose OData queries with LINQ and return them unexecuted as
 * DataServiceQuery, leaving the caller to run them.
 */
using System;
using System.Data.Services.Client;
using System.Linq;
using Common.SmartePDSService;
using Common.WCFDataServiceRefrence;

namespace Common.ServiceAgent.CommodityWCFAgent
{
    public partial class CommodityWCFAgent
    {
        #region Goods issue document

        public returndbmlGoodsIssue GoodsIssueInsert(returndbmlGoodsIssue document)
        {
            return Call(() => PDSService.GoodsIssueInsert(Copy(document)));
        }

        public returndbmlGoodsIssue GoodsIssueEdit(returndbmlGoodsIssue document)
        {
            return Call(() => PDSService.GoodsIssueEdit(Copy(document)));
        }

        /// <summary>
        /// A second edit operation beside GoodsIssueEdit; it sends the document the same way,
        /// through Copy, but to the service's GoodsIssueRecordsEdit operation.
        /// </summary>
        public returndbmlGoodsIssue GoodsIssueRecordsEdit(returndbmlGoodsIssue document)
        {
            return Call(() => PDSService.GoodsIssueRecordsEdit(Copy(document)));
        }

        public returndbmlStatus GoodsIssueDelete(int goodsIssueId)
        {
            return Call(() => PDSService.GoodsIssueDelete(goodsIssueId));
        }

        public returndbmlGoodsIssue GoodsIssueGetByGoodsIssueId(int goodsIssueId)
        {
            return Call(() => PDSService.GoodsIssueGetByGoodsIssueId(goodsIssueId));
        }

        public void GoodsIssueGetByGoodsIssueId(int goodsIssueId, EventHandler<GoodsIssueGetByGoodsIssueIdCompletedEventArgs> callback)
        {
            Raise(callback, () => GoodsIssueGetByGoodsIssueId(goodsIssueId), (r, e) => new GoodsIssueGetByGoodsIssueIdCompletedEventArgs(r, e));
        }

        public returndbmlGoodsIssue GoodsIssueGetByTokenNoTokenDate(int tokenNo, DateTime tokenDate)
        {
            return Call(() => PDSService.GoodsIssueGetByTokenNoTokenDate(tokenNo, tokenDate));
        }

        /// <summary>
        /// All five arguments reach the service unchanged and in this order; how option picks among
        /// searchText, searchNumber and date is settled on the service side.
        /// </summary>
        public returndbmlGoodsIssueSearchOptionView GoodsIssueGeyBySearchOption(string searchText, int searchNumber, int businessProcessId, DateTime date, string option)
        {
            return Call(() => PDSService.GoodsIssueGeyBySearchOption(searchText, searchNumber, businessProcessId, date, option));
        }

        /// <summary>The business process's tokens still being loaded.</summary>
        public DataServiceQuery<edmxGoodsIssueView> DSGoodsIssueViewGetOpenToken(int businessProcessId)
        {
            // Sorting puts the latest TokenDate first and, within one date, the lower TokenNo
            // first: tokens 7 and 3 of the same day come back as 3, then 7. The cast succeeds only
            // while the composed chain is still a DataServiceQuery at run time, so any operator
            // added here must keep it one. Nothing runs until the caller executes or enumerates
            // the query.
            return (DataServiceQuery<edmxGoodsIssueView>)Query<edmxGoodsIssueView>().Where(t => t.BPId == businessProcessId && t.IsOpen).OrderByDescending(t => t.TokenDate).ThenBy(t => t.TokenNo);
        }

        /// <summary>The business process's tokens loaded to plan.</summary>
        public DataServiceQuery<edmxGoodsIssueView> DSGoodsIssueViewGetClosedToken(int businessProcessId)
        {
            // The filter is the exact negation of the open-token query's, so each view row of the
            // business process falls in just one of the two queries, with the same ordering.
            return (DataServiceQuery<edmxGoodsIssueView>)Query<edmxGoodsIssueView>().Where(t => t.BPId == businessProcessId && !t.IsOpen).OrderByDescending(t => t.TokenDate).ThenBy(t => t.TokenNo);
        }

        #endregion

        #region Pending issue orders

        public DataServiceQuery<edmxPendingIssueOrderForFPSView> DSPendingIssueOrderForFPSViewGetAll()
        {
            // Unlike the token queries, these pending-order queries have no filter: every row of
            // the view is returned, oldest IssueOrderDate first.
            return (DataServiceQuery<edmxPendingIssueOrderForFPSView>)Query<edmxPendingIssueOrderForFPSView>().OrderBy(o => o.IssueOrderDate);
        }

        public DataServiceQuery<edmxPendingIssueOrderForWelfareFPSView> DSPendingIssueOrderForWelfareFPSViewGetAll()
        {
            return (DataServiceQuery<edmxPendingIssueOrderForWelfareFPSView>)Query<edmxPendingIssueOrderForWelfareFPSView>().OrderBy(o => o.IssueOrderDate);
        }

        public DataServiceQuery<edmxPendingIssueorderForMDM> DSPendingIssueorderForMDMGetAll()
        {
            return (DataServiceQuery<edmxPendingIssueorderForMDM>)Query<edmxPendingIssueorderForMDM>().OrderBy(o => o.IssueOrderDate);
        }

        /// <summary>
        /// The ICD pending list comes from a service operation instead of an OData query, so this
        /// returns the service's result rather than a query for the caller to execute.
        /// </summary>
        public returndbmlPendingIssueorderForICD PendingIssueorderForICDGetAll()
        {
            return Call(() => PDSService.PendingIssueorderForICDGetAll());
        }

        public returndbmlPendingIssueOrderForMillerView PendingIssueOrderForMillerViewGetByBPId(int businessProcessId)
        {
            return Call(() => PDSService.PendingIssueOrderForMillerViewGetByBPId(businessProcessId));
        }

        /// <summary>
        /// The indent and summary lookups by issue order id come in synchronous and callback pairs;
        /// the MDM and ICDS summaries also need a contractor id, passed after the issue order id.
        /// </summary>
        public returndbmlIssueOrderIndentSelf GetPendingIssuOrderIndentByIssueOrderId(int issueOrderId)
        {
            return Call(() => PDSService.GetPendingIssuOrderIndentByIssueOrderId(issueOrderId));
        }

        public void GetPendingIssuOrderIndentByIssueOrderId(int issueOrderId, EventHandler<GetPendingIssuOrderIndentByIssueOrderIdCompletedEventArgs> callback)
        {
            Raise(callback, () => GetPendingIssuOrderIndentByIssueOrderId(issueOrderId), (r, e) => new GetPendingIssuOrderIndentByIssueOrderIdCompletedEventArgs(r, e));
        }

        public returndbmlIssueOrderIndentSummary GetPendingIssuOrderIndentSummaryByIssueOrderId(int issueOrderId)
        {
            return Call(() => PDSService.GetPendingIssuOrderIndentSummaryByIssueOrderId(issueOrderId));
        }

        public void GetPendingIssuOrderIndentSummaryByIssueOrderId(int issueOrderId, EventHandler<GetPendingIssuOrderIndentSummaryByIssueOrderIdCompletedEventArgs> callback)
        {
            Raise(callback, () => GetPendingIssuOrderIndentSummaryByIssueOrderId(issueOrderId), (r, e) => new GetPendingIssuOrderIndentSummaryByIssueOrderIdCompletedEventArgs(r, e));
        }

        public returndbmlIssueOrderForMDMSummary GetPendingIssueOrderForMDMSummaryByIssueOrderIdContractorId(int issueOrderId, int contractorId)
        {
            return Call(() => PDSService.GetPendingIssueOrderForMDMSummaryByIssueOrderIdContractorId(issueOrderId, contractorId));
        }

        public void GetPendingIssueOrderForMDMSummaryByIssueOrderIdContractorId(int issueOrderId, int contractorId, EventHandler<GetPendingIssueOrderForMDMSummaryByIssueOrderIdContractorIdCompletedEventArgs> callback)
        {
            Raise(callback, () => GetPendingIssueOrderForMDMSummaryByIssueOrderIdContractorId(issueOrderId, contractorId), (r, e) => new GetPendingIssueOrderForMDMSummaryByIssueOrderIdContractorIdCompletedEventArgs(r, e));
        }

        public returndbmlIssueOrderForICDSSummary GetPendingIssueOrderForICDSSummaryByIssueOrderIdContractorId(int issueOrderId, int contractorId)
        {
            return Call(() => PDSService.GetPendingIssueOrderForICDSSummaryByIssueOrderIdContractorId(issueOrderId, contractorId));
        }

        public void GetPendingIssueOrderForICDSSummaryByIssueOrderIdContractorId(int issueOrderId, int contractorId, EventHandler<GetPendingIssueOrderForICDSSummaryByIssueOrderIdContractorIdCompletedEventArgs> callback)
        {
            Raise(callback, () => GetPendingIssueOrderForICDSSummaryByIssueOrderIdContractorId(issueOrderId, contractorId), (r, e) => new GetPendingIssueOrderForICDSSummaryByIssueOrderIdContractorIdCompletedEventArgs(r, e));
        }

        #endregion

        #region Smart card

        /// <summary>
        /// The goods issue id, FPS id, month and year go to the service as given; month and year
        /// are separate ints here, not a DateTime as in the other month lookups.
        /// </summary>
        public returndbmlCategoryWiseCommodityInward CategoryWiseCommodityInwardGetByGoodIssueId(int goodsIssueId, int fpsId, int month, int year)
        {
            return Call(() => PDSService.CategoryWiseCommodityInwardGetByGoodIssueId(goodsIssueId, fpsId, month, year));
        }

        #endregion
    }
}
