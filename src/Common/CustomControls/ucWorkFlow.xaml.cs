/*
 * Loads a business process's workflow steps through the master agent, sorts them by Sequence and
 * binds them to icSteps as WorkFlowStep rows that mark the current step and the steps before it,
 * while txtCurrent describes a document's step, status and holder. SetWorkFlowByBPId always
 * reloads and shows no current step. The document form reloads only when the business process
 * changes or the cached list is empty, so intBusinessProcessId and listWorkFlow act as a cache
 * that LoadWorkFlow keeps together. StatusName asks the service for the status names on every
 * call.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Common.ServiceAgent.MasterWCFAgent;
using Common.SmartePDSService;

namespace Common.CustomControls
{
    /// <summary>Shows a business process's workflow steps and, for a document, its current step, status and who holds it.</summary>
    public partial class ucWorkFlow : UserControl
    {
        /// <summary>The property type of the document statuses (the seed rows' property type 1).</summary>
        private const int DocumentStatusPropertyTypeId = 1;

        private readonly MasterWCFagent Agent = new MasterWCFagent();
        private int intBusinessProcessId;
        /// <summary>
        /// Steps of intBusinessProcessId in Sequence order; empty when the service answer failed,
        /// so Show then binds no steps.
        /// </summary>
        private List<dbmlWorkFlow> listWorkFlow = new List<dbmlWorkFlow>();

        public ucWorkFlow()
        {
            InitializeComponent();
        }

        /// <summary>A step as shown: done, current or still ahead.</summary>
        public class WorkFlowStep
        {
            public int WorkFlowId { get; set; }
            public int? Sequence { get; set; }
            public string WorkFlowName { get; set; }
            public bool IsCurrent { get; set; }
            public bool IsDone { get; set; }
            public Visibility ArrowVisibility { get; set; }
        }

        /// <summary>Shows the workflow of the business process, with no document.</summary>
        public void SetWorkFlowByBPId(int BusinessProcessId)
        {
            LoadWorkFlow(BusinessProcessId);
            Show(0);
            txtCurrent.Text = string.Empty;
        }

        /// <summary>Shows the workflow with the document's current step, its status and the user who holds it (0: nobody yet).</summary>
        public void SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(int BusinessProcessId, int DocId, int WorkFlowId, int DocStatusId, int UserId)
        {
            // An empty cache forces a reload, so a process whose earlier load failed is asked for
            // again on the next document.
            if (BusinessProcessId != intBusinessProcessId || listWorkFlow.Count == 0)
                LoadWorkFlow(BusinessProcessId);
            // A WorkFlowId missing from the list (0 included) leaves no step current or done, and
            // the text below falls back to the id.
            Show(WorkFlowId);
            dbmlWorkFlow current = listWorkFlow.FirstOrDefault(itm => itm.WorkFlowId == WorkFlowId);
            string status = StatusName(DocStatusId);
            txtCurrent.Text = "Document / दस्तावेज़ " + DocId
                + " — Step / चरण: " + (current != null ? current.WorkFlowName : WorkFlowId.ToString())
                + " — Status / स्थिति: " + status
                + " — " + (UserId == 0 ? "Not yet accepted / अभी स्वीकार नहीं" : "With user / उपयोगकर्ता " + UserId);
        }

        private void LoadWorkFlow(int BusinessProcessId)
        {
            // Set before the call, so a failed load still records the process; the Count check in
            // the document form makes the retry.
            intBusinessProcessId = BusinessProcessId;
            returndbmlWorkFlow objreturndbmlWorkFlow = Agent.WorkFlowGetByBPId(BusinessProcessId);
            listWorkFlow = objreturndbmlWorkFlow != null && objreturndbmlWorkFlow.objdbmlStatus.StatusId == 1 && objreturndbmlWorkFlow.objdbmlWorkFlow != null
                ? objreturndbmlWorkFlow.objdbmlWorkFlow.OrderBy(itm => itm.Sequence).ToList()
                : new List<dbmlWorkFlow>();
        }

        private void Show(int WorkFlowId)
        {
            dbmlWorkFlow current = listWorkFlow.FirstOrDefault(itm => itm.WorkFlowId == WorkFlowId);
            // Sequence is nullable, so a step with no Sequence (or a current step with none) is
            // never marked done; with 3 steps the arrow shows after indices 0 and 1 and is
            // collapsed after index 2.
            icSteps.ItemsSource = listWorkFlow.Select((itm, index) => new WorkFlowStep
            {
                WorkFlowId = itm.WorkFlowId,
                Sequence = itm.Sequence,
                WorkFlowName = itm.WorkFlowName,
                IsCurrent = current != null && itm.WorkFlowId == current.WorkFlowId,
                IsDone = current != null && itm.Sequence < current.Sequence,
                ArrowVisibility = index < listWorkFlow.Count - 1 ? Visibility.Visible : Visibility.Collapsed
            }).ToList();
        }

        private string StatusName(int DocStatusId)
        {
            returndbmlProperties objStatuses = Agent.PropertiesGetByPropertyTypeId(DocumentStatusPropertyTypeId);
            dbmlProperties status = objStatuses != null && objStatuses.objdbmlProperties != null
                ? objStatuses.objdbmlProperties.FirstOrDefault(itm => itm.PropertyId == DocStatusId)
                : null;
            // An unknown status, or a failed answer, shows the bare id, such as "5".
            return status != null ? status.PropertyName + " / " + status.PropertyNameHindi : DocStatusId.ToString();
        }
    }
}
