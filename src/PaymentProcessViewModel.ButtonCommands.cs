/*
 * Drives the payment process screen's toolbar, workflow and sub-section buttons. Each command
 * handler checks the business process id, the add/edit mode flags or the workflow row, then sets
 * the enable flags the view binds to. It then hands off to AgentCommodity or AgentCommon calls.
 * Some of those calls return a status at once; others deliver results later through the Completed
 * callbacks passed to them. Edit and cancel handlers pass the live row and the global snapshot
 * fields to GeneralColl copies in opposite argument orders. Every oncmd handler catches its own
 * exceptions and reports them through ExceptionHandleClass instead of letting them reach the UI.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using System.Reflection;

using Microsoft.Windows.Controls;

using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;

using DevExpress.Xpf.Grid;

using Microsoft.Practices.Prism;
using Microsoft.Practices.Prism.Regions;

using Common;
using Common.SmartePDSService;
using Loding;
using CommodityModule;

namespace CommodityModule.ViewModels
{
    public partial class PaymentProcessViewModel : VMbase, IConfirmNavigationRequest, INavigationAware
    {
        #region Class Methods
        /// <summary>
        /// Gives true when the element link list holds a row for either of the two payment process
        /// header element ids from CommonHardCodeFunctions; a null list gives false. Each check can
        /// only raise the flag, never clear it, so a match on either id is enough and the order of
        /// the two checks does not change the result.
        /// </summary>
        private bool IsRightsForEdit()
        {
            bool IsRights = false;

            if (objdbmlBPWFElementLinkView != null)
            {
                if (objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetPayMentProcessHeaderElementId()).ToList().Count > 0)
                    IsRights = true;
            }

            if (objdbmlBPWFElementLinkView != null)
            {
                if (objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetPayMentProcessAnnapurnaWelfareHeaderElementId()).ToList().Count > 0)
                    IsRights = true;
            }
            return IsRights;
        }

        /// <summary>
        /// Asks the service for the payment process whose id was stored in
        /// intNavPaymentProcessHeaderId. The answer arrives in
        /// PaymentProcessGetByPaymentProcessIdCompleted rather than as a return value; isBusy is
        /// raised first so the view shows the wait state while the request is out.
        /// </summary>
        private void GetPaymentProcessDeatilByAckId()
        {
            isBusy = true;
            AgentCommodity.PaymentProcessGetByPaymentProcessId(intNavPaymentProcessHeaderId, PaymentProcessGetByPaymentProcessIdCompleted);
            // The id was already passed by value to the request, so zeroing it does not disturb
            // the call in flight; it makes the stored navigation id single-use, and a second call
            // without a new id would send 0.
            intNavPaymentProcessHeaderId = 0;
        }

        /// <summary>
        /// Rebuilds the commodity category list for the scheme chosen on the current row. Only
        /// scheme category rows whose SchemeTypeId equals rowPaymentProcess.SchemeCategotyId are
        /// kept. If the scheme view is null or empty, or there is no current row, the existing
        /// category list is left exactly as it was instead of being emptied.
        /// </summary>
        private void BindCategory()
        {
            if (objdbmlSchemeCategoryView != null && objdbmlSchemeCategoryView.Count > 0 && rowPaymentProcess != null)
            {
                // A fresh collection replaces the previous one, so categories from the last chosen
                // scheme never mix with the new ones. For example, switching from scheme 5 to
                // scheme 7 leaves only rows with SchemeTypeId 7.
                objdbmlCommodityCategory = new ObservableCollection<dbmlCommodityCategory>();
                foreach (dbmlSchemeCategoryView itm in objdbmlSchemeCategoryView.Where(a => a.SchemeTypeId == rowPaymentProcess.SchemeCategotyId).ToList())
                {
                    // CategoryId is nullable and .Value needs it set; a scheme row with no
                    // category id raises InvalidOperationException, which ends the loop part-way
                    // and goes to whichever caller's catch is active.
                    objdbmlCommodityCategory.Add(new dbmlCommodityCategory() { CategoryId = itm.CategoryId.Value, Category = itm.Category });
                }
            }
        }

        /// <summary>
        /// Starts two independent loads for the active business process, both keyed by the same
        /// list of scheme type ids: the distinct scheme category view and the commodity categories.
        /// Process ids other than 1093 and 1224 start no load at all. The code does not fix which
        /// of the two Completed callbacks runs first.
        /// </summary>
        private void BusinessProcessWise()
        {
            if (intBusinessProcessId == 1093)
            {
                AgentCommodity.DistinctSchemeCategoryViewGetBySchemeTypeIdsInList(CommonHardCodeFunctions.GetDistinctSchemeCategoryViewGetBySchemeTypeIdsTPDS(), DistinctSchemeCategoryViewGetBySchemeTypeIdsInListCompleted);
                AgentCommodity.CommodityCategoryGetBySchemeTypeIdsInList(CommonHardCodeFunctions.GetDistinctSchemeCategoryViewGetBySchemeTypeIdsTPDS(), CommodityCategoryGetBySchemeTypeIdsInListCompleted);
            }

            if (intBusinessProcessId == 1224)
            {
                AgentCommodity.DistinctSchemeCategoryViewGetBySchemeTypeIdsInList(CommonHardCodeFunctions.GetDistinctSchemeCategoryViewGetBySchemeTypeIdsAnnpurnaSocialWelfare(), DistinctSchemeCategoryViewGetBySchemeTypeIdsInListCompleted);
                AgentCommodity.CommodityCategoryGetBySchemeTypeIdsInList(CommonHardCodeFunctions.GetDistinctSchemeCategoryViewGetBySchemeTypeIdsAnnpurnaSocialWelfare(), CommodityCategoryGetBySchemeTypeIdsInListCompleted);
            }
        }
        #endregion


        #region Commands
        /// <summary>
        /// Bound to the scheme editor's value-changed event; the setter is private, so only this
        /// class can assign the RelayCommand.
        /// </summary>
        public RelayCommand<DevExpress.Xpf.Editors.EditValueChangedEventArgs> cmdEditValueChangedScheme
        {
            get;
            private set;
        }
        /// <summary>
        /// Acts only while a header is being added or edited, so value changes raised during
        /// loading or browsing are ignored. A null new value, as when the editor is cleared, leaves
        /// the row and the categories untouched.
        /// </summary>
        private void oncmdEditValueChangedScheme(DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            try
            {

                if (IsAddHeader || IsEditHeader)
                {
                    if (e.NewValue == null)
                    {
                        return;
                    }

                    if (e.NewValue != e.OldValue)
                    {
                        // The cast needs the editor value to be a boxed int. Any other value type
                        // throws InvalidCastException, which the catch below reports. In that case
                        // the row keeps its old scheme and the categories are not rebuilt.
                        rowPaymentProcess.SchemeCategotyId = (int)e.NewValue;
                        BindCategory();
                    }
                }
            }
            catch (Exception ex)
            {
                // Reports the assembly name, the declaring type name, the method name and the
                // message. The exception is not rethrown, so the command simply ends after the
                // message. The other handlers report errors the same way.
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                                                       MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// The add flow differs by process. For 1093 the scheme selector is locked and the scheme
        /// is forced to the first entry of objdbmlSchemeCategory. For 1224 the selector stays
        /// enabled so the user picks the scheme. Both paths first need IsRightsForAdd to pass;
        /// without rights nothing changes and no message is shown here.
        /// </summary>
        private void oncmdAdd(object obj)
        {
            try
            {
                if (intBusinessProcessId == 1093) // TPDS
                {
                    if (IsRightsForAdd())
                    {
                        AddSetting();
                        EnableControlScheme = false;
                        // Takes SchemeTypeId from the first scheme category. If that collection is
                        // empty, FirstOrDefault yields null and the property read throws; the
                        // catch reports it after AddSetting has already run.
                        rowPaymentProcess.SchemeCategotyId = Convert.ToInt32(objdbmlSchemeCategory.FirstOrDefault().SchemeTypeId);
                    }
                }
                if (intBusinessProcessId == 1224) // ANNAPURNA
                {
                    if (IsRightsForAdd())
                    {
                        EnableControlScheme = true;
                        AddSetting();
                    }
                }

            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                                                       MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Mirrors oncmdAdd but gates on IsRightsForEdit. For 1093 the scheme is forced before
        /// EditSettings runs, whereas add calls AddSetting before forcing it; keep that order in
        /// mind if either settings method reads the scheme id.
        /// </summary>
        private void oncmdEdit(object obj)
        {
            try
            {
                if (intBusinessProcessId == 1093) // TPDS
                {
                    if (IsRightsForEdit())
                    {
                        EnableControlScheme = false;
                        rowPaymentProcess.SchemeCategotyId = Convert.ToInt32(objdbmlSchemeCategory.FirstOrDefault().SchemeTypeId);
                        EditSettings();
                    }
                }
                if (intBusinessProcessId == 1224) // ANNAPURNA
                {
                    if (IsRightsForEdit())
                    {
                        EnableControlScheme = true;
                        EditSettings();
                    }
                }

            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                                                       MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Needs both a current row and a nonzero primary key, so an unsaved header cannot be
        /// deleted. Unlike the loads above, PaymentProcessDelete returns its status at once. isBusy
        /// is lowered on the success path, the failure path and the catch, so the wait state cannot
        /// be left on.
        /// </summary>
        private void oncmdDelete(object obj)
        {
            try
            {
                if (rowPaymentProcess != null && intPkPaymentProcessId != 0)
                {
                    if (commonStatic.MessageBoxConfirmation("Do you want to Delete.") == MessageBoxResult.Yes)
                    {
                        isBusy = true;
                        returndbmlStatus objreturndbmlStatus = AgentCommodity.PaymentProcessDelete(intPkPaymentProcessId);
                        // StatusId 1 is the success path. Any other id shows the service's Status
                        // text and keeps the form as it is, so the user can see what was not
                        // deleted.
                        if (objreturndbmlStatus.objdbmlStatus.StatusId == 1)
                        {
                            isBusy = false;
                            // The buttons switch to the after-delete state and the form is cleared
                            // before the confirmation. The search view's list is then reloaded so
                            // the deleted record drops out of it.
                            objucButtonControl.EnableDisableActions("delete");
                            ClearAll();
                            commonStatic.MessageBoxInformation("Delete Successfully!");
                            objPaymentProcessSearchView.PaymentProcessViewGetByBPId();
                        }
                        else
                        {
                            isBusy = false;
                            commonStatic.MessageBoxError(objreturndbmlStatus.objdbmlStatus.Status);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                isBusy = false;
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                                                       MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Validation runs before the confirmation prompt, so an invalid form never asks the user.
        /// After a Yes, the mode flags choose insert or update. If neither flag is set, the Yes
        /// does nothing.
        /// </summary>
        private void oncmdSave(object obj)
        {
            try
            {
                if (CheckValidate(true,false))
                {
                    if (commonStatic.MessageBoxConfirmation("Do You Want to Save") == MessageBoxResult.Yes)
                    {
                        if (IsAddHeader)
                        {
                            InsertHeader();
                        }
                        else if (IsEditHeader)
                        {
                            EditHeader();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                                                       MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        private void oncmdSearch(object obj)
        {
            try
            {
                ShowSearchWindow(true);
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                                                       MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Only one branch can run. DisableControl clears both IsAddHeader and IsEditHeader, so
        /// after the add branch the edit test is already false. In add mode the form is cleared. In
        /// edit mode the header is copied with the global snapshot first and the live row second,
        /// and the detail list is copied from listGlobalCancelPaymentProcessDetail.
        /// </summary>
        private void oncmdCancel(object obj)
        {
            try
            {
                if (IsAddHeader)
                {
                    ClearAll();
                    DisableControl();
                    objucButtonControl.EnableDisableActions("addcancel");
                }
                if (IsEditHeader)
                {
                    DisableControl();
                    objucButtonControl.EnableDisableActions("editcancel");
                    GeneralColl<dbmlPaymentProcess>.CopyObject(rowGlobalPaymentProcess, rowPaymentProcess);
                    GeneralColl<dbmlPaymentProcessDetail>.CopyCollection(listGlobalCancelPaymentProcessDetail, listPaymentProcessDetail);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                                                       MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }

        }

        /// <summary>
        /// Returns the screen to read-only. It resets both mode flags and every edit-enable flag
        /// for the scheme, header, payment details and GOI allocation, and also calls
        /// DisablePaymentOrderReference.
        /// </summary>
        private void DisableControl()
        {
            IsAddHeader = false;
            EnableControlScheme = false;
            IsEditHeader = false;
            EnableControl = false;
            DisablePaymentOrderReference();
            AllowEditingPaymentDetail = false;
            EnabledbtnGOIAllocation = false;
            AllowEditingGOIPopup = false;
        }

        /// <summary>
        /// Toggles who holds the first workflow activity. If it is pending or revert-pending and
        /// unclaimed (UserId 0), Accept updates a copy to open, active and owned by the current
        /// user and office. If it is open and held by the current user, Release inserts two rows.
        /// Any other state, such as open but held by someone else, does nothing and shows no
        /// message. A null activity list also does nothing.
        /// </summary>
        private void oncmdAccept(object obj)
        {
            try
            {
                ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityViewCollForAcceptRelease = new ObservableCollection<dbmlWorkFlowActivityView>();
                if (objdbmlWorkFlowActivityView != null)
                {
                    dbmlWorkFlowActivityView objdbmlWorkFlowActivityViewForAccept = new dbmlWorkFlowActivityView();
                    dbmlWorkFlowActivityView objdbmlWorkFlowActivityViewForRelease = new dbmlWorkFlowActivityView();

                    // Two separate copies of the first activity are made so the accept/closing row
                    // and the new pending row can be changed independently. The accept path uses
                    // only the first copy.
                    GeneralColl<dbmlWorkFlowActivityView>.CopyObject(objdbmlWorkFlowActivityView.FirstOrDefault(), objdbmlWorkFlowActivityViewForAccept);
                    GeneralColl<dbmlWorkFlowActivityView>.CopyObject(objdbmlWorkFlowActivityView.FirstOrDefault(), objdbmlWorkFlowActivityViewForRelease);

                    if ((objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetPendingStatus()
                       || objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetRevertPendingStatus())
                       && objdbmlWorkFlowActivityView.FirstOrDefault().UserId == 0)
                    {
                        #region Accept
                        if (commonStatic.MessageBoxConfirmation("Do You Want to Accept?") == MessageBoxResult.Yes)
                        {
                            // Records which operation was sent in shared state before the
                            // asynchronous call. Accept goes through WorkFlowActivityEdit, while
                            // release goes through WorkFlowActivityInsert.
                            strSubmitOperation = "accept";
                            objdbmlWorkFlowActivityViewForAccept.OfficeId = SecurityInfoClient.OfficeId;
                            objdbmlWorkFlowActivityViewForAccept.ActivityPropId = CommonHardCodeFunctions.GetAcceptActivityId();
                            objdbmlWorkFlowActivityViewForAccept.StatusPropertyId = CommonHardCodeFunctions.GetOpenStatus();
                            objdbmlWorkFlowActivityViewForAccept.Active = true;
                            objdbmlWorkFlowActivityViewForAccept.UserId = SecurityInfoClient.UserId;
                            objdbmlWorkFlowActivityViewCollForAcceptRelease.Add(objdbmlWorkFlowActivityViewForAccept);
                            AgentCommon.WorkFlowActivityEdit(objdbmlWorkFlowActivityViewCollForAcceptRelease, WorkFlowActivityEditCompleted);
                        }
                        #endregion
                    }
                    else if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetOpenStatus()
                            && objdbmlWorkFlowActivityView.FirstOrDefault().UserId == SecurityInfoClient.UserId)
                    {
                        #region Release
                        if (commonStatic.MessageBoxConfirmation("Do You Want to Release?") == MessageBoxResult.Yes)
                        {
                            strSubmitOperation = "release";
                            // Both release rows have WorkFlowActivityId and AuditId zeroed before
                            // the insert call. The first row closes the claim: release status,
                            // inactive, current user.
                            objdbmlWorkFlowActivityViewForAccept.WorkFlowActivityId = 0;
                            objdbmlWorkFlowActivityViewForAccept.AuditId = 0;
                            objdbmlWorkFlowActivityViewForAccept.OfficeId = SecurityInfoClient.OfficeId;
                            objdbmlWorkFlowActivityViewForAccept.ActivityPropId = CommonHardCodeFunctions.GetReleaseActivityId();
                            objdbmlWorkFlowActivityViewForAccept.StatusPropertyId = CommonHardCodeFunctions.GetReleaseStatus();
                            objdbmlWorkFlowActivityViewForAccept.Active = false;
                            objdbmlWorkFlowActivityViewForAccept.UserId = SecurityInfoClient.UserId;

                            // The second row reopens the activity as pending, active and
                            // unassigned (UserId 0). That is the same state the accept branch
                            // tests for, so another user can accept it next.
                            objdbmlWorkFlowActivityViewForRelease.WorkFlowActivityId = 0;
                            objdbmlWorkFlowActivityViewForRelease.AuditId = 0;
                            objdbmlWorkFlowActivityViewForRelease.OfficeId = SecurityInfoClient.OfficeId;
                            objdbmlWorkFlowActivityViewForRelease.ActivityPropId = CommonHardCodeFunctions.GetPendingActivityId();
                            objdbmlWorkFlowActivityViewForRelease.StatusPropertyId = CommonHardCodeFunctions.GetPendingStatus();
                            objdbmlWorkFlowActivityViewForRelease.Active = true;
                            objdbmlWorkFlowActivityViewForRelease.UserId = 0;

                            objdbmlWorkFlowActivityViewCollForAcceptRelease.Add(objdbmlWorkFlowActivityViewForAccept);
                            objdbmlWorkFlowActivityViewCollForAcceptRelease.Add(objdbmlWorkFlowActivityViewForRelease);
                            AgentCommon.WorkFlowActivityInsert(objdbmlWorkFlowActivityViewCollForAcceptRelease, WorkFlowActivityInsertCompleted);
                        }
                        #endregion
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                                                       MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Prepares the hold dialog with the hold status list and clears any earlier HoldActionId
        /// and HoldRemark, so an old choice is never carried into a new status change.
        /// </summary>
        private void oncmdChangeStatus(object obj)
        {
            try
            {
                lstActivityStatus = CommonHardCodeFunctions.GetActivityStatusListHold();
                HoldActionId = null;
                HoldRemark = null;
                ShowChangeStatusWindow(true);
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                                                       MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Runs the validations in order: submit document, then payment order, then payment
        /// reference, each only when its workflow flag is set. The first failure stops the command.
        /// Nothing happens when there is no workflow activity.
        /// </summary>
        private void oncmdSubmit(object obj)
        {
            try
            {
                if (objdbmlWorkFlowActivityView != null)
                {
                    if (!CheckValidateSubmitDoc())
                        return;

                    if (IsPaymentOrderWF == true)
                    {
                        if (!CheckValidatePaymentOrder())
                            return;
                    }

                    if (IsPaymentReferenceWF == true)
                    {
                        if (!CheckValidatePaymentReference())
                            return;
                    }

                    // If the payment order or payment reference section was left in edit mode,
                    // submitting reopens that section's editing controls instead of showing the
                    // submit window. The order section is checked first, so it wins when both
                    // flags are set.
                    if (btnPOEdit == true)
                    {
                        AllowEditingPO = true;
                        IsEnabledBtnSavePO = true;
                        IsEnabledBtnCancelPO = true;
                        IsEnabledBtnEditPO = false;
                        EnableControlPO = true;
                        btnPOEdit = true;
                    }
                    else if (btnPOREdit == true)
                    {
                        AllowEditingPayRef = true;
                        IsEnabledBtnSavePayRef = true;
                        IsEnabledBtnCancelPayRef = true;
                        IsEnabledBtnEditPayRef = false;
                        EnableControlPRef = true;
                        btnPOREdit = true;
                    }
                    else
                    {
                        // Finds the workflow definition whose WorkFlowId matches the first
                        // activity and reads its Sequence and PropertyId. Both are nullable, and
                        // .Value needs them present.
                        intWFSequence = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().Sequence.Value;
                        intWFTypeId = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().PropertyId.Value;

                        // The workflow type chooses the action list: the create list for create
                        // workflows, the approve list for approve and final workflows, and the
                        // general list for all others.
                        if (intWFTypeId == CommonHardCodeFunctions.GetCreateWorkFlowTypeId())
                        {
                            lstActivityStatus = CommonHardCodeFunctions.GetActivityStatusListCreate();
                        }
                        else if (intWFTypeId == CommonHardCodeFunctions.GetApproveWorkTypeFlowId()
                                  || intWFTypeId == CommonHardCodeFunctions.GetFinalWorkFlowTypeId())
                        {
                            lstActivityStatus = CommonHardCodeFunctions.GetActivityStatusListApprove();
                        }
                        else
                        {
                            lstActivityStatus = CommonHardCodeFunctions.GetActivityStatusList();
                        }

                        // Clears the earlier target workflow and remark and preselects the first
                        // action of the chosen list, so the submit dialog always opens with a
                        // default action.
                        WorkFlowId = null;
                        Remark = null;
                        ActionId = lstActivityStatus.FirstOrDefault().StatusId;
                        ShowSubmitWindow(true);
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                                                       MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Closing only passes the "close" action to the button control; no form state is reset
        /// here.
        /// </summary>
        private void oncmdClose(object obj)
        {
            try
            {
                objucButtonControl.EnableDisableActions("close");
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                                                       MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion


        #region Order Reference Commands
        /// <summary>
        /// The three payment order commands are created elsewhere in the class; the private setters
        /// keep them fixed after construction.
        /// </summary>
        public ICommand cmdEditPO
        {
            get;
            private set;
        }
        public ICommand cmdSavePO
        {
            get;
            private set;
        }
        public ICommand cmdCancelPO
        {
            get;
            private set;
        }
        /// <summary>
        /// Opens the payment order section for editing. Save and cancel are enabled, edit is
        /// disabled, and btnPOEdit is set so oncmdSubmit knows an edit is in progress. The header
        /// row and the order reference list are then passed to GeneralColl copies with the live
        /// values first and the global fields second.
        /// </summary>
        private void oncmdEditPO(object obj)
        {
            try
            {
                AllowEditingPO = true;
                IsEnabledBtnSavePO = true;
                IsEnabledBtnCancelPO = true;
                IsEnabledBtnEditPO = false;
                EnableControlPO = true;
                btnPOEdit = true;
                GeneralColl<dbmlPaymentProcess>.CopyObject(rowPaymentProcess, rowGlobalPaymentProcess);
                GeneralColl<dbmlPaymentProcessOrderReferenceView>.CopyCollection(listPaymentProcessOrderReferenceView, listGlobalPaymentProcessOrderReferenceView);
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                                                       MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Writes the payment order only when CheckValidatePaymentOrder passes. A failed check
        /// leaves the section editable.
        /// </summary>
        private void oncmdSavePO(object obj)
        {
            try
            {
                if (CheckValidatePaymentOrder())
                {
                    EditPaymentOrder();
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                                                       MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Reloads the record, returns the section to read-only and clears btnPOEdit. The header
        /// copy then runs with the global snapshot first and the live row second, the reverse of
        /// the order used by oncmdEditPO.
        /// </summary>
        private void oncmdCancelPO(object obj)
        {
            try
            {
                PaymentProcessGetByPaymentProcessId();
                AllowEditingPO = false;
                IsEnabledBtnEditPO = true;
                IsEnabledBtnSavePO = false;
                IsEnabledBtnCancelPO = false;
                btnPOEdit = false;
                EnableControlPO = false;
                GeneralColl<dbmlPaymentProcess>.CopyObject(rowGlobalPaymentProcess, rowPaymentProcess);
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                                                       MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion


        #region PaymentReference Commands
        /// <summary>
        /// Commands for the payment reference section; they follow the same private-setter pattern
        /// as the payment order commands.
        /// </summary>
        public ICommand cmdEditPayRef
        {
            get;
            private set;
        }
        public ICommand cmdSavePayRef
        {
            get;
            private set;
        }
        public ICommand cmdCancelPayRef
        {
            get;
            private set;
        }
        /// <summary>
        /// Same pattern as the payment order edit, but only the header row is copied; no reference
        /// list is copied. btnPOREdit marks the section as being edited for oncmdSubmit.
        /// </summary>
        private void oncmdEditPayRef(object obj)
        {
            try
            {
                AllowEditingPayRef = true;
                IsEnabledBtnEditPayRef = false;
                IsEnabledBtnSavePayRef = true;
                IsEnabledBtnCancelPayRef = true;
                EnableControlPRef = true;
                GeneralColl<dbmlPaymentProcess>.CopyObject(rowPaymentProcess, rowGlobalPaymentProcess);
                btnPOREdit = true;
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                                                        MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Saves the payment reference only after CheckValidatePaymentReference passes.
        /// </summary>
        private void oncmdSavePayRef(object obj)
        {
            try
            {
                if (CheckValidatePaymentReference())
                {
                    EditPaymentReference();
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                                                       MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Resets the section and btnPOREdit, then runs the header copy with the global snapshot
        /// first. Here the reload comes after that copy, whereas oncmdCancelPO reloads before
        /// copying.
        /// </summary>
        private void oncmdCancelPayRef(object obj)
        {
            try
            {
                AllowEditingPayRef = false;
                IsEnabledBtnEditPayRef = true;
                IsEnabledBtnSavePayRef = false;
                IsEnabledBtnCancelPayRef = false;
                EnableControlPRef = false;
                btnPOREdit = false;
                GeneralColl<dbmlPaymentProcess>.CopyObject(rowGlobalPaymentProcess, rowPaymentProcess);
                PaymentProcessGetByPaymentProcessId();
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                                                        MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion


        #region WorkFlow
        /// <summary>
        /// Command for the submit dialog's own submit action, assigned inside the class.
        /// </summary>
        public ICommand cmdSubmitDoc
        {
            get;
            private set;
        }

        /// <summary>
        /// True shows the submit dialog and false hides it. Failures inside the dialog calls are
        /// reported here rather than passed to the handler that asked for the dialog.
        /// </summary>
        private void ShowSubmitWindow(bool blnShow)
        {
            try
            {
                if (blnShow)
                {
                    objucSubmitWindow.ShowHandlerDialog();
                }
                else
                {
                    objucSubmitWindow.HideHandlerDialog();
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                                                       MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion
    }
}
