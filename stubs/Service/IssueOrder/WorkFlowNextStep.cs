// Stand-in for the service's workflow on a one-row submit: several screens (issue orders, goods issue, release
// order ...) submit a forward, an approval or a revert as one active row on the document's current step; the service
// moves the document on to the next step (back to the prior one for a revert), as the other screens' two-row submits
// do themselves.
using System.Linq;

namespace Common.SmartePDSService
{
    public static partial class PDSService
    {
        /// <summary>
        /// When the one row stored forwards (status 103) or approves (104) a step that has a next one, the row is closed
        /// towards that step and the next step opens pending (102, activity 202) for any user to accept; a revert (106)
        /// is closed towards the prior step, which opens revert pending (107).
        /// </summary>
        private static void OpenNextStep(dbmlWorkFlowActivityView row)
        {
            bool revert = row.StatusPropertyId == 106;
            if (!row.Active || (row.StatusPropertyId != 103 && row.StatusPropertyId != 104 && !revert))
                return;
            var next = StepBeside(row.WorkFlowId, revert ? -1 : 1);
            if (next == null)
                return;
            row.Active = false;
            row.StatusWorkflowId = next.WorkFlowId;
            Store.Save(row, a => a.WorkFlowActivityId);
            SaveActivity(new dbmlWorkFlowActivityView
            {
                BusinessProcessId = row.BusinessProcessId,
                DocId = row.DocId,
                WorkFlowId = next.WorkFlowId,
                StatusWorkflowId = next.WorkFlowId,
                StatusPropertyId = revert ? 107 : 102,
                ActivityPropId = 202,
                OfficeId = row.OfficeId,
                UserId = 0,
                PriorUserId = row.UserId,
                Remark = row.Remark,
                Active = true
            }, true);
        }

        /// <summary>The step offset places after the given one in its business process's workflow (null for none).</summary>
        private static dbmlWorkFlow StepBeside(int workFlowId, int offset)
        {
            var step = Store.Table<dbmlWorkFlow>().FirstOrDefault(w => w.WorkFlowId == workFlowId);
            return step == null ? null : Store.Table<dbmlWorkFlow>().FirstOrDefault(w => w.BusinessProcessId == step.BusinessProcessId && w.Sequence == step.Sequence + offset);
        }
    }
}
