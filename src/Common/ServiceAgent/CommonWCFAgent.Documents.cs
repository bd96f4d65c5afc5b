/*
 * Sends each attachment and report-row request to PDSService through Call, which is inherited from
 * AgentBase. Builds the workflow-history OData query from Query. The arguments are captured in the
 * lambdas, so they are read when Call runs the lambda.
 */
using System.Data.Services.Client;
using System.Linq;
using Common.SmartePDSService;
using Common.WCFDataServiceRefrence;

namespace Common.ServiceAgent.CommonWCFAgent
{
    /// <summary>The operations the document controls call: attachments, workflow history and the report stand-in's rows.</summary>
    public partial class CommonWCFAgent
    {
        public returndbmlAttachment AttachmentGetByBPIdDocId(int BusinessProcessId, int DocId)
        {
            return Call(() => PDSService.AttachmentGetByBPIdDocId(BusinessProcessId, DocId));
        }

        public returndbmlAttachment AttachmentGetByAttachmentId(int AttachmentId)
        {
            return Call(() => PDSService.AttachmentGetByAttachmentId(AttachmentId));
        }

        public returndbmlAttachment AttachmentInsert(dbmlAttachment row)
        {
            // The service is given Copy(row), not row itself.
            return Call(() => PDSService.AttachmentInsert(Copy(row)));
        }

        public returndbmlAttachment AttachmentDelete(int AttachmentId)
        {
            return Call(() => PDSService.AttachmentDelete(AttachmentId));
        }

        public returndbmlReportRow ReportRowsGetByReportNameId(string ReportName, int Id)
        {
            return Call(() => PDSService.ReportRowsGetByReportNameId(ReportName, Id));
        }

        /// <summary>The OData query for a document's workflow history, oldest first.</summary>
        public DataServiceQuery<edmxWorkFlowActivityView> DSWorkFlowActivityViewGetByBPIdDocId(int BusinessProcessId, int DocId)
        {
            // Both ids must match, and rows come back in ascending WorkFlowActivityId order. The
            // cast relies on Query's result staying a DataServiceQuery through Where and OrderBy.
            // Nothing is fetched until the caller executes or enumerates the query.
            return (DataServiceQuery<edmxWorkFlowActivityView>)Query<edmxWorkFlowActivityView>()
                .Where(a => a.BusinessProcessId == BusinessProcessId && a.DocId == DocId).OrderBy(a => a.WorkFlowActivityId);
        }
    }
}
