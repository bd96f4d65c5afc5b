/*
 * Edits and stores the bank challan row of an issue order. The constructor reads the bank list,
 * and each new challan row reloads that bank's branches. LoadChallanData records the order and
 * disables everything; it must come before Save, which otherwise refuses with "Issue order not
 * saved." Edit copies the row into a private snapshot and opens the fields. Cancel copies the
 * snapshot back. Save checks the date, stamps the row and sends the order with this challan and an
 * edit step copied from the order's stored workflow; its reply reopens only Edit.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Common;
using Common.ServiceAgent.CommodityWCFAgent;
using Common.ServiceAgent.MasterWCFAgent;
using Common.SmartePDSService;
using DevExpress.Xpf.Editors;

namespace CommodityModule.ChildWindow
{
    /// <summary>
    /// The bank challan of an issue order (FPS, welfare and miller screens). The screen hands it the order with
    /// LoadChallanData and its challan row with objdbmlIssueOrderChallanRow, and switches its buttons; Edit, Save and
    /// Cancel edit that row, and Save stores it with the order (IssueOrderForFPSEdit).
    /// </summary>
    public partial class ucChallan : UserControl
    {
        readonly CommodityWCFAgent AgentCommodity = new CommodityWCFAgent();
        readonly MasterWCFagent Agent = new MasterWCFagent();
        /// <summary>
        /// Snapshot taken by Edit and read back by Cancel; the same instance is overwritten on
        /// every Edit, so only the latest Edit can be undone.
        /// </summary>
        readonly dbmlIssueOrderChallan objGlobaldbmlIssueOrderChallanRow = new dbmlIssueOrderChallan();
        /// <summary>
        /// The order handed over by LoadChallanData; Save reuses its FPS and indent lists. It stays
        /// null until then, and Save refuses to run while it is null.
        /// </summary>
        returndbmlIssueOrderForFPS objreturndbmlIssueOrderForFPS;
        /// <summary>
        /// Zero means no stored order, and Save stops on it.
        /// </summary>
        int intIssueOrderId;

        public ucChallan()
        {
            InitializeComponent();
            // The bank list is read once, synchronously, when the control is built; nothing in
            // this control reads it again.
            Banks = AgentCommodity.BankGetAll().objdbmlBank;
        }

        #region Properties
        /// <summary>
        /// The callback reloads the branch list whenever the row changes. WPF runs it only when the
        /// value actually changes, so setting the same row again does nothing.
        /// </summary>
        public static readonly DependencyProperty objdbmlIssueOrderChallanRowProperty = DependencyProperty.Register("objdbmlIssueOrderChallanRow",
            typeof(dbmlIssueOrderChallan), typeof(ucChallan), new PropertyMetadata(null, (d, e) => ((ucChallan)d).LoadBranches()));
        public dbmlIssueOrderChallan objdbmlIssueOrderChallanRow
        {
            get { return (dbmlIssueOrderChallan)GetValue(objdbmlIssueOrderChallanRowProperty); }
            set { SetValue(objdbmlIssueOrderChallanRowProperty, value); }
        }

        public static readonly DependencyProperty IsEnabledBtnEditChallanProperty = DependencyProperty.Register("IsEnabledBtnEditChallan", typeof(bool), typeof(ucChallan));
        public bool IsEnabledBtnEditChallan
        {
            get { return (bool)GetValue(IsEnabledBtnEditChallanProperty); }
            set { SetValue(IsEnabledBtnEditChallanProperty, value); }
        }

        public static readonly DependencyProperty IsEnabledBtnSaveChallanProperty = DependencyProperty.Register("IsEnabledBtnSaveChallan", typeof(bool), typeof(ucChallan));
        public bool IsEnabledBtnSaveChallan
        {
            get { return (bool)GetValue(IsEnabledBtnSaveChallanProperty); }
            set { SetValue(IsEnabledBtnSaveChallanProperty, value); }
        }

        public static readonly DependencyProperty IsEnabledBtnCancelChallanProperty = DependencyProperty.Register("IsEnabledBtnCancelChallan", typeof(bool), typeof(ucChallan));
        public bool IsEnabledBtnCancelChallan
        {
            get { return (bool)GetValue(IsEnabledBtnCancelChallanProperty); }
            set { SetValue(IsEnabledBtnCancelChallanProperty, value); }
        }

        /// <summary>Whether the challan's fields can be edited.</summary>
        public static readonly DependencyProperty EnabledChllanControlProperty = DependencyProperty.Register("EnabledChllanControl", typeof(bool), typeof(ucChallan));
        public bool EnabledChllanControl
        {
            get { return (bool)GetValue(EnabledChllanControlProperty); }
            set { SetValue(EnabledChllanControlProperty, value); }
        }

        public static readonly DependencyProperty BanksProperty = DependencyProperty.Register("Banks", typeof(ObservableCollection<dbmlBank>), typeof(ucChallan));
        public ObservableCollection<dbmlBank> Banks
        {
            get { return (ObservableCollection<dbmlBank>)GetValue(BanksProperty); }
            set { SetValue(BanksProperty, value); }
        }

        public static readonly DependencyProperty BranchesProperty = DependencyProperty.Register("Branches", typeof(ObservableCollection<dbmlBankBranch>), typeof(ucChallan));
        public ObservableCollection<dbmlBankBranch> Branches
        {
            get { return (ObservableCollection<dbmlBankBranch>)GetValue(BranchesProperty); }
            set { SetValue(BranchesProperty, value); }
        }
        #endregion

        /// <summary>The issue order whose challan this is. Its business process and the workflow rows handed over are not
        /// kept: Accept and Submit move the order on after this, so Save reads the order's current step as stored.</summary>
        public void LoadChallanData(int IssueOrderId, int BusinessProcessId, ObservableCollection<dbmlWorkFlowActivityView> WorkFlowActivityView, returndbmlIssueOrderForFPS IssueOrder)
        {
            intIssueOrderId = IssueOrderId;
            objreturndbmlIssueOrderForFPS = IssueOrder;
            // Every button and the fields start disabled. Within this control, only Cancel or a
            // successful save turns Edit back on.
            EnableDisableButtons(false, false, false, false);
        }

        /// <summary>
        /// The flags map in order to Edit, Save, Cancel and the editable fields.
        /// </summary>
        void EnableDisableButtons(bool blnEdit, bool blnSave, bool blnCancel, bool blnControl)
        {
            IsEnabledBtnEditChallan = blnEdit;
            IsEnabledBtnSaveChallan = blnSave;
            IsEnabledBtnCancelChallan = blnCancel;
            EnabledChllanControl = blnControl;
        }

        void LoadBranches()
        {
            // A missing row or a BankId of 0 gives an empty list without a service call. Any other
            // bank's branches are fetched synchronously, for example BankId 3 returns that bank's
            // branches.
            Branches = objdbmlIssueOrderChallanRow == null || objdbmlIssueOrderChallanRow.BankId == 0 ? new ObservableCollection<dbmlBankBranch>()
                : AgentCommodity.BankBranchGetByBankId(objdbmlIssueOrderChallanRow.BankId).objdbmlBankBranch;
        }

        void lkpBank_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            // The list follows the BankId the row holds when this event fires.
            LoadBranches();
        }

        void btnEditChallan_Click(object sender, RoutedEventArgs e)
        {
            if (objdbmlIssueOrderChallanRow == null)
            {
                commonStatic.MessageBoxInformation("Challan not available.");
                return;
            }
            // The row's current values are saved first so that Cancel can put them back.
            GeneralColl<dbmlIssueOrderChallan>.CopyObject(objdbmlIssueOrderChallanRow, objGlobaldbmlIssueOrderChallanRow);
            EnableDisableButtons(false, true, true, true);
            dtChallanDate.Focus();
        }

        void btnCancelChallan_Click(object sender, RoutedEventArgs e)
        {
            // The row is restored in place: the screen's view model holds the same row.
            var row = objdbmlIssueOrderChallanRow;
            GeneralColl<dbmlIssueOrderChallan>.CopyObject(objGlobaldbmlIssueOrderChallanRow, row);
            // Clearing and resetting the property forces a change, so the callback reloads the
            // branches for the restored bank and bindings re-read the restored fields.
            objdbmlIssueOrderChallanRow = null;
            objdbmlIssueOrderChallanRow = row;
            // The control returns to view state, with only Edit enabled.
            EnableDisableButtons(true, false, false, false);
        }

        void btnSaveChallan_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (objreturndbmlIssueOrderForFPS == null || intIssueOrderId == 0)
                {
                    commonStatic.MessageBoxInformation("Issue order not saved.");
                    return;
                }
                // The challan date is required, and it is checked before the confirmation prompt,
                // so an empty date never asks the question.
                if (commonStatic.IsDateNull(objdbmlIssueOrderChallanRow.ChallanDate))
                {
                    commonStatic.MessageBoxInformation("Please enter Challan Date");
                    dtChallanDate.Focus();
                    return;
                }
                if (commonStatic.MessageBoxConfirmation("Do You Want to Save?") != MessageBoxResult.Yes)
                    return;
                // The row is tied to the order and stamped with the signed-in user and the
                // server's date, not the local clock.
                objdbmlIssueOrderChallanRow.IssueOrderId = intIssueOrderId;
                objdbmlIssueOrderChallanRow.UpdateId = SecurityInfoClient.UserId;
                objdbmlIssueOrderChallanRow.UpdateDate = Agent.GetServerDate();
                // The order is saved with this challan and recorded as an edit by the signed-in user on its current step.
                var document = new returndbmlIssueOrderForFPS
                {
                    objdbmlIssueOrderForFPSList = objreturndbmlIssueOrderForFPS.objdbmlIssueOrderForFPSList,
                    objdbmlIssueOrderIndentList = objreturndbmlIssueOrderForFPS.objdbmlIssueOrderIndentList,
                    objdbmlIssueOrderChallanList = new ObservableCollection<dbmlIssueOrderChallan> { objdbmlIssueOrderChallanRow },
                    objdbmlWorkFlowActivityView = new ObservableCollection<dbmlWorkFlowActivityView>()
                };
                // The stored order is read again, synchronously, to get its current workflow step.
                // Only the first activity row is used. With none, the document goes out with an
                // empty activity list.
                var current = AgentCommodity.IssueOrderForFPSGetByIssueOrderId(intIssueOrderId).objdbmlWorkFlowActivityView;
                if (current != null && current.Count > 0)
                {
                    var activity = new dbmlWorkFlowActivityView();
                    GeneralColl<dbmlWorkFlowActivityView>.CopyObject(current.First(), activity);
                    // Both ids are cleared so the copy carries none of the stored activity's keys.
                    activity.WorkFlowActivityId = 0;
                    activity.AuditId = 0;
                    // The office, the edit activity, the active flag and the user are set to the
                    // signed-in session, so the step records who edited the challan.
                    activity.OfficeId = SecurityInfoClient.OfficeId;
                    activity.ActivityPropId = CommonHardCodeFunctions.GetEditActivityId();
                    activity.Active = true;
                    activity.UserId = SecurityInfoClient.UserId;
                    document.objdbmlWorkFlowActivityView.Add(activity);
                }
                // The call is asynchronous. Save and Cancel stay enabled until the reply reaches
                // IssueOrderForFPSEditCompleted.
                AgentCommodity.IssueOrderForFPSEdit(document, IssueOrderForFPSEditCompleted);
            }
            catch (Exception ex)
            {
                // The method name is passed as a literal string for the error report.
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, GetType().Name, "btnSaveChallan_Click", ex.Message);
            }
        }

        void IssueOrderForFPSEditCompleted(object sender, IssueOrderForFPSEditCompletedEventArgs e)
        {
            // Three failures are reported, checked in this order: a transport error, no result, or
            // a status other than 1 (whose status text is shown). The buttons are left as they
            // were, so the user can retry or cancel.
            if (e.Error != null || e.Result == null || e.Result.objdbmlStatus.StatusId != 1)
            {
                commonStatic.MessageBoxError(e.Error != null ? e.Error.Message : e.Result == null ? "No answer" : e.Result.objdbmlStatus.Status);
                return;
            }
            // Only after a confirmed save is the control locked again with Edit enabled; the
            // snapshot is not cleared.
            EnableDisableButtons(true, false, false, false);
            commonStatic.MessageBoxInformation("Challan Saved Successfully!");
        }
    }
}
