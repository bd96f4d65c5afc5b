using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Common.ServiceAgent.MasterWCFAgent;
using Common.SmartePDSService;

namespace Common.CustomControls
{
    /// <summary>
    /// The document screens' button bar. The buttons run the hosting view model's commands (cmdAdd ... cmdClose,
    /// through the inherited DataContext); the view model says which state the document is in
    /// (EnableDisableActions(mode)) and the signed-in user's element rights decide what of it the user may do:
    /// adding needs a right on the first step of the business process's workflow, working on a document needs a
    /// right on its current step (EnableDisableActionsPageLoad loads both).
    /// </summary>
    public partial class ucButtonControl : UserControl
    {
        private readonly MasterWCFagent Agent = new MasterWCFagent();
        private bool blnCreateRight;
        private bool blnStepRight;
        private string strMode = "pageload";

        public ucButtonControl()
        {
            InitializeComponent();
            Apply(strMode);
        }

        /// <summary>False where the screen's cmdPrint needs a parameter that the bar's Print does not send (goods issue prints from its own buttons).</summary>
        public bool AllowPrint { get; set; } = true;

        /// <summary>True when the document's last state lets the user edit it (the Edit button is enabled).</summary>
        public bool IsBaseEdit { get; private set; }

        /// <summary>
        /// Loads the user's rights for the business process: on its workflow's first step (to add) and on the given
        /// step (the document's current step; 0 for none, i.e. the first step). Then applies the current state again:
        /// at page load, the state with no document.
        /// </summary>
        public void EnableDisableActionsPageLoad(int BusinessProcessId, int WorkFlowId)
        {
            blnCreateRight = false;
            blnStepRight = false;
            returndbmlWorkFlow objreturndbmlWorkFlow = Agent.WorkFlowGetByBPId(BusinessProcessId);
            if (objreturndbmlWorkFlow != null && objreturndbmlWorkFlow.objdbmlStatus.StatusId == 1 && objreturndbmlWorkFlow.objdbmlWorkFlow != null && objreturndbmlWorkFlow.objdbmlWorkFlow.Count > 0)
            {
                int intFirstWorkFlowId = objreturndbmlWorkFlow.objdbmlWorkFlow.OrderBy(itm => itm.Sequence).First().WorkFlowId;
                blnCreateRight = HasRight(BusinessProcessId, intFirstWorkFlowId);
                blnStepRight = WorkFlowId == 0 || WorkFlowId == intFirstWorkFlowId ? blnCreateRight : HasRight(BusinessProcessId, WorkFlowId);
            }
            Apply(strMode);
        }

        private bool HasRight(int BusinessProcessId, int WorkFlowId)
        {
            returndbmlBPWFElementLinkView objRights = Agent.ElementsRightsViewGetByBPIdWorkFlowIdOfficeIdUserId(BusinessProcessId, WorkFlowId);
            return objRights != null && objRights.objdbmlStatus.StatusId == 1 && objRights.objdbmlBPWFElementLinkView != null && objRights.objdbmlBPWFElementLinkView.Count > 0;
        }

        /// <summary>
        /// Sets the buttons for the document's state: "add" / "edit" (saving or cancelling the entry), "addcancel",
        /// "delete", "close" (no document), "save", "accept", "Acceptsearch", "editcancel", "activechangestatus" (the
        /// user's own open document), "submit", "release", "submitsearch", "Othersearch" (a document the user no
        /// longer works on), "Pendingsearch" (a pending document the user may accept), "holdchangestatus" (the
        /// user's document on hold). "close" also closes the screen.
        /// </summary>
        public void EnableDisableActions(string mode)
        {
            strMode = mode ?? "pageload";
            Apply(strMode);
            if (string.Equals(strMode, "close", StringComparison.OrdinalIgnoreCase))
                CloseScreen();
        }

        private void Apply(string mode)
        {
            bool add = false, edit = false, save = false, cancel = false, delete = false, submit = false, accept = false, changeStatus = false, print = false;
            switch (mode.ToLowerInvariant())
            {
                case "add":
                case "edit":
                    save = cancel = true;
                    break;
                case "save":
                case "accept":
                case "acceptsearch":
                case "editcancel":
                case "activechangestatus":
                    add = edit = delete = submit = accept = changeStatus = print = true; // accept: the owner releases the document
                    break;
                case "submit":
                case "release":
                case "submitsearch":
                case "othersearch":
                    add = print = true;
                    break;
                case "pendingsearch":
                    add = accept = print = true;
                    break;
                case "holdchangestatus":
                    add = changeStatus = print = true;
                    break;
                default: // page load, "addcancel", "delete", "close": no document on the screen
                    add = true;
                    break;
            }
            bool entering = mode.Equals("add", StringComparison.OrdinalIgnoreCase);
            btnAdd.IsEnabled = add && blnCreateRight;
            btnEdit.IsEnabled = edit && blnStepRight;
            btnSave.IsEnabled = save && (entering ? blnCreateRight : blnStepRight);
            btnCancel.IsEnabled = cancel;
            btnDelete.IsEnabled = delete && blnStepRight;
            btnSearch.IsEnabled = !save;
            btnSubmit.IsEnabled = submit && blnStepRight;
            btnAccept.IsEnabled = accept && blnStepRight;
            btnChangeStatus.IsEnabled = changeStatus && blnStepRight;
            btnPrint.IsEnabled = print && AllowPrint && btnPrint.Command != null; // only where the screen has a print
            btnClose.IsEnabled = !save;
            IsBaseEdit = btnEdit.IsEnabled;
        }

        /// <summary>Takes the screen that hosts this bar (the outermost control on its view model) out of the region that shows it.</summary>
        private void CloseScreen()
        {
            FrameworkElement screen = null;
            for (DependencyObject element = this; element != null; element = Parent(element))
            {
                var userControl = element as UserControl;
                if (userControl != null && ReferenceEquals(userControl.DataContext, DataContext))
                    screen = userControl;
            }
            if (screen == null) return;
            for (DependencyObject element = Parent(screen); element != null; element = Parent(element))
            {
                var host = element as ContentControl;
                if (host != null && ReferenceEquals(host.Content, screen))
                {
                    host.Content = null;
                    return;
                }
            }
        }

        private static DependencyObject Parent(DependencyObject element)
        {
            return (element is Visual ? VisualTreeHelper.GetParent(element) : null) ?? LogicalTreeHelper.GetParent(element);
        }
    }
}
