// Stand-in for the service's workflow contracts and operations: the steps of each business process's workflow,
// the element rights of a step for an office and user, and the workflow activities stored per document.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Common.SmartePDSService
{
    /// <summary>One step of a business process's workflow; PropertyId is its workflow type (create, approve, final ...).</summary>
    public partial class dbmlWorkFlow
    {
        public int WorkFlowId { get; set; }
        public int BusinessProcessId { get; set; }
        public string WorkFlowName { get; set; }
        public int? Sequence { get; set; }
        public int? PropertyId { get; set; }
        /// <summary>The step is in use in this office's workflow.</summary>
        public bool IsCheck { get; set; }
        public int? PriorWorkFlowId { get; set; }
    }

    public partial class returndbmlWorkFlow : ReturnBase
    {
        public ObservableCollection<dbmlWorkFlow> objdbmlWorkFlow { get; set; }
    }

    public class WorkFlowGetByBPIdCompletedEventArgs : CompletedEventArgs<returndbmlWorkFlow>
    {
        public WorkFlowGetByBPIdCompletedEventArgs(returndbmlWorkFlow result, Exception error) : base(result, error) { }
    }

    /// <summary>A right: on this step of this business process the office's user may work on this element (header, detail, attachment ...).</summary>
    public partial class dbmlBPWFElementLinkView
    {
        public int BusinessProcessId { get; set; }
        public int WorkFlowId { get; set; }
        public int OfficeId { get; set; }
        public int UserId { get; set; }
        public int ElementId { get; set; }
    }

    public partial class returndbmlBPWFElementLinkView : ReturnBase
    {
        public ObservableCollection<dbmlBPWFElementLinkView> objdbmlBPWFElementLinkView { get; set; }
    }

    /// <summary>
    /// A document's step in its workflow: which step (WorkFlowId), in which status (StatusPropertyId), by which
    /// activity (ActivityPropId), by whom. The active row is the document's current step.
    /// </summary>
    public partial class dbmlWorkFlowActivityView
    {
        public int WorkFlowActivityId { get; set; }
        public int AuditId { get; set; }
        public int BusinessProcessId { get; set; }
        public int DocId { get; set; }
        public int WorkFlowId { get; set; }
        public int? StatusWorkflowId { get; set; }
        public int StatusPropertyId { get; set; }
        public int ActivityPropId { get; set; }
        public int OfficeId { get; set; }
        public int UserId { get; set; }
        public int? PriorUserId { get; set; }
        public bool Active { get; set; }
        public string Remark { get; set; }
        public DateTime? CreateDate { get; set; }
        public string WorkFlowName { get; set; }
        public string StatusName { get; set; }
        public string ActivityName { get; set; }
    }

    public partial class returndbmlWorkFlowActivity : ReturnBase
    {
        public ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivity { get; set; }
    }

    public class WorkFlowActivityInsertCompletedEventArgs : CompletedEventArgs<returndbmlWorkFlowActivity>
    {
        public WorkFlowActivityInsertCompletedEventArgs(returndbmlWorkFlowActivity result, Exception error) : base(result, error) { }
    }

    public class WorkFlowActivityEditCompletedEventArgs : CompletedEventArgs<returndbmlWorkFlowActivity>
    {
        public WorkFlowActivityEditCompletedEventArgs(returndbmlWorkFlowActivity result, Exception error) : base(result, error) { }
    }

    public static partial class PDSService
    {
        public static returndbmlWorkFlow WorkFlowGetByBPId(int BusinessProcessId)
        {
            var rows = Store.Table<dbmlWorkFlow>().Where(w => w.BusinessProcessId == BusinessProcessId).OrderBy(w => w.Sequence);
            if (!rows.Any())
                return Answer.Fail<returndbmlWorkFlow>("No workflow is defined for business process " + BusinessProcessId + ".");
            return new returndbmlWorkFlow { objdbmlWorkFlow = new ObservableCollection<dbmlWorkFlow>(rows) };
        }

        /// <summary>The rights of the office's user on one step of a business process.</summary>
        public static returndbmlBPWFElementLinkView ElementsRightsViewGetByBPIdWorkFlowIdOfficeIdUserId(int BusinessProcessId, int WorkFlowId, int OfficeId, int UserId)
        {
            return new returndbmlBPWFElementLinkView
            {
                objdbmlBPWFElementLinkView = new ObservableCollection<dbmlBPWFElementLinkView>(Store.Table<dbmlBPWFElementLinkView>()
                    .Where(r => r.BusinessProcessId == BusinessProcessId && r.WorkFlowId == WorkFlowId && r.OfficeId == OfficeId && r.UserId == UserId))
            };
        }

        /// <summary>
        /// Stores the activity rows the screen built (each a new row: the step closed, the step opened). A row that
        /// arrives active becomes the document's current step: the document's earlier active rows are closed. An
        /// Approve on the last step leaves the document approved (a Pending row sent after it is not stored).
        /// Answers the document's current (active) rows.
        /// </summary>
        public static returndbmlWorkFlowActivity WorkFlowActivityInsert(ObservableCollection<dbmlWorkFlowActivityView> rows)
        {
            if (rows == null || rows.Count == 0)
                return Answer.Fail<returndbmlWorkFlowActivity>("No workflow activity to save.");
            var approval = rows.FirstOrDefault(r => !r.Active && r.StatusPropertyId == 104 && StepBeside(r.WorkFlowId, 1) == null);
            if (approval != null)
            {
                approval.Active = true;
                rows = new ObservableCollection<dbmlWorkFlowActivityView> { approval };
            }
            foreach (var row in rows)
                SaveActivity(row, true);
            if (rows.Count == 1)
                OpenNextStep(rows[0]);
            var first = rows[0];
            return new returndbmlWorkFlowActivity { objdbmlWorkFlowActivity = WorkFlowActivitiesOfDocument(first.BusinessProcessId, first.DocId) };
        }

        /// <summary>Replaces the stored activity rows by id (rows without an id are stored as new).</summary>
        public static returndbmlWorkFlowActivity WorkFlowActivityEdit(ObservableCollection<dbmlWorkFlowActivityView> rows)
        {
            if (rows == null || rows.Count == 0)
                return Answer.Fail<returndbmlWorkFlowActivity>("No workflow activity to save.");
            foreach (var row in rows)
                SaveActivity(row, false);
            var first = rows[0];
            return new returndbmlWorkFlowActivity { objdbmlWorkFlowActivity = WorkFlowActivitiesOfDocument(first.BusinessProcessId, first.DocId) };
        }

        private static void SaveActivity(dbmlWorkFlowActivityView row, bool insert)
        {
            var table = Store.Table<dbmlWorkFlowActivityView>();
            if (insert || row.WorkFlowActivityId == 0)
            {
                if (row.Active)
                    foreach (var open in table.Where(a => a.BusinessProcessId == row.BusinessProcessId && a.DocId == row.DocId && a.Active))
                        open.Active = false;
                row.WorkFlowActivityId = Store.NextId<dbmlWorkFlowActivityView>(a => a.WorkFlowActivityId);
                row.AuditId = row.WorkFlowActivityId;
                row.CreateDate = DateTime.Now;
            }
            Describe(row);
            Store.Save(row, a => a.WorkFlowActivityId);
        }

        private static void Describe(dbmlWorkFlowActivityView row)
        {
            var step = Store.Table<dbmlWorkFlow>().FirstOrDefault(w => w.WorkFlowId == row.WorkFlowId);
            row.WorkFlowName = step == null ? null : step.WorkFlowName;
            var status = Store.Table<dbmlProperties>().FirstOrDefault(p => p.PropertyId == row.StatusPropertyId);
            row.StatusName = status == null ? null : status.PropertyName;
            var activity = Store.Table<dbmlProperties>().FirstOrDefault(p => p.PropertyId == row.ActivityPropId);
            row.ActivityName = activity == null ? null : activity.PropertyName;
        }

        /// <summary>
        /// For the screens' own operations: a document's current workflow rows (the active ones, newest first),
        /// as their GetByXId answers carry them in objdbmlWorkFlowActivityView.
        /// </summary>
        public static ObservableCollection<dbmlWorkFlowActivityView> WorkFlowActivitiesOfDocument(int BusinessProcessId, int DocId)
        {
            return new ObservableCollection<dbmlWorkFlowActivityView>(Store.Table<dbmlWorkFlowActivityView>()
                .Where(a => a.BusinessProcessId == BusinessProcessId && a.DocId == DocId && a.Active)
                .OrderByDescending(a => a.WorkFlowActivityId));
        }

        /// <summary>
        /// The one rule for the documents a later screen acts on (planners, indents, release orders, issue orders): a
        /// document is approved when its current workflow row is an Approve (104) on the last step of its workflow.
        /// </summary>
        internal static bool IsApprovedDocument(int BusinessProcessId, int DocId)
        {
            var current = WorkFlowActivitiesOfDocument(BusinessProcessId, DocId).FirstOrDefault();
            return current != null && current.StatusPropertyId == 104 && StepBeside(current.WorkFlowId, 1) == null;
        }

        // The seed rows' document status Open and workflow activity Accept (CommonHardCodeFunctions.GetOpenStatus,
        // GetAcceptActivityId): a new document opens on its workflow's first step, held by the user who made it.
        private const int OpenStatus = 101, AcceptActivity = 206;

        /// <summary>
        /// For the screens' Insert operations: stores the first workflow rows the screen sent with a new document
        /// (each given the business process and the new document's id), or, when it sent none, opens the
        /// document on the first step of the business process's workflow in the given status.
        /// </summary>
        public static ObservableCollection<dbmlWorkFlowActivityView> WorkFlowActivityStartDocument(int BusinessProcessId, int DocId, IEnumerable<dbmlWorkFlowActivityView> rows, int OfficeId, int UserId, int StatusPropertyId, int ActivityPropId)
        {
            var list = rows == null ? new List<dbmlWorkFlowActivityView>() : rows.ToList();
            if (list.Count == 0)
            {
                var first = Store.Table<dbmlWorkFlow>().Where(w => w.BusinessProcessId == BusinessProcessId).OrderBy(w => w.Sequence).FirstOrDefault();
                if (first == null)
                    return new ObservableCollection<dbmlWorkFlowActivityView>();
                list.Add(new dbmlWorkFlowActivityView
                {
                    WorkFlowId = first.WorkFlowId,
                    StatusWorkflowId = first.WorkFlowId,
                    StatusPropertyId = StatusPropertyId,
                    ActivityPropId = ActivityPropId,
                    OfficeId = OfficeId,
                    UserId = UserId,
                    Active = true
                });
            }
            foreach (var row in list)
            {
                row.BusinessProcessId = BusinessProcessId;
                row.DocId = DocId;
                SaveActivity(row, true);
            }
            return WorkFlowActivitiesOfDocument(BusinessProcessId, DocId);
        }
    }
}
