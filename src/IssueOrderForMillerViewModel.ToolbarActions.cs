/*
 * Toolbar and lookup command handlers for an issue order screen. They work over the header row,
 * the challan row, the indent collection and the current workflow activity rows. Add and Edit
 * prepare the form. Save validates the indent lines and sends the header, challan and indents to
 * the commodity service by an asynchronous insert or edit, chosen by the IsAddHeader and
 * IsEditHeader flags. Cancel either clears the form or copies the objGlobal snapshots back over
 * the working objects, while Accept, Release and Submit act on the first row of
 * objdbmlWorkFlowActivityView. Service results arrive through completion handlers, and most
 * handlers show exceptions in a message box instead of throwing them.
 */
#region Using Directives

using System;
using System.Collections.ObjectModel;
using System.Data.Services.Client;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Input;

using Microsoft.Practices.Prism.ViewModel;
using Microsoft.Practices.Prism.Regions;

using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;

using Common;
using Common.SmartePDSService;
#endregion

namespace CommodityModule.ViewModels
{
    public partial class IssueOrderForMillerViewModel : VMbase, IConfirmNavigationRequest
    {

        #region "Private Method"

        /// <summary>
        /// Copies the first header, challan and activity data out of objreturndbmlIssueOrderForFPS
        /// into the working fields and points the workflow control at this document. The
        /// intPkIssueOrderId set here is the id oncmdDelete later sends. Empty lists make
        /// FirstOrDefault return null and the property reads throw. The catch rethrows, so unlike
        /// the command handlers the caller sees the exception.
        /// </summary>
        private void SetSavedDocument()
        {
            try
            {
                // Attachments are enabled only when the element link view has a row for this
                // business process's issue order header element; otherwise EnabledControl keeps
                // its current value.
                if ((objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetIssueOrderForFPSHeaderElementId(intBusinessProcessId)).ToList().Count > 0))
                {
                    objucAttachment.EnabledControl = true;
                }

                // The id is read from the same first header row that is stored on the next line.
                intPkIssueOrderId = objreturndbmlIssueOrderForFPS.objdbmlIssueOrderForFPSList.FirstOrDefault().IssueOrderId;
                objdbmlIssueOrderForFPSRow = objreturndbmlIssueOrderForFPS.objdbmlIssueOrderForFPSList.FirstOrDefault();
                objdbmlIssueOrderChallanrow = objreturndbmlIssueOrderForFPS.objdbmlIssueOrderChallanList.FirstOrDefault();
                objdbmlWorkFlowActivityView = objreturndbmlIssueOrderForFPS.objdbmlWorkFlowActivityView;

                // WorkFlowId, status and user all come from the first activity row, the same row
                // that oncmdAccept and oncmdSubmit later inspect.
                objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId, intPkIssueOrderId, objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId, objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId, objdbmlWorkFlowActivityView.FirstOrDefault().UserId);
                // Puts the toolbar into its "accept" state once the saved document's rows and
                // workflow are in place.
                objucButtonControl.EnableDisableActions("accept");
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Resets the form to empty. dtMonth becomes null, the challan, indent and header rows and
        /// the two collections are replaced by new objects, and attachments and tracking are
        /// cleared. Because fields are replaced rather than emptied, anything still holding the old
        /// objects keeps the old values. Errors are shown in a message box and not rethrown.
        /// </summary>
        private void ClearAll()
        {
            try
            {
                dtMonth = null;
                objdbmlIssueOrderChallanrow = new dbmlIssueOrderChallan();
                objdbmlIssueOrderIndentRow = new dbmlIssueOrderIndent();
                objdbmlIssueOrderForFPSRow = new dbmlIssueOrderForFPS();
                objdbmlIssueOrderIndent = new ObservableCollection<dbmlIssueOrderIndent>();
                // The challan control gets its own new instance, not the
                // objdbmlIssueOrderChallanrow assigned above, so the two start out as different
                // objects.
                objucChallan.objdbmlIssueOrderChallanRow = new dbmlIssueOrderChallan();
                objdbmlWelfareInstitutionMonthalyAllocationViewList = new ObservableCollection<dbmlWelfareInstitutionMonthalyAllocationView>();
                objucAttachment.ClearDocuments();
                objucTrack.DSQueryTrack = null;
            }
            catch (Exception exp)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, exp.Message.ToString());
            }
        }

        #endregion "Private Method"

        #region "Command Method"

        /// <summary>
        /// Reloads a lookup named by the command parameter. Only a string equal to "lkpPaymentMode"
        /// triggers a reload, through PropertyGetByPropertyTypeIdPaymentMode; any other string or
        /// type does nothing. A null parameter makes GetType throw, and that exception is shown in
        /// the message box.
        /// </summary>
        private void oncmdRefreshlkp(object obj)
        {
            try
            {
                Type type = obj.GetType();
                if (type.Name == "String")
                {
                    if (obj.ToString() == "lkpPaymentMode")
                    {
                        PropertyGetByPropertyTypeIdPaymentMode();
                    }


                }
            }
            catch (Exception exp)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, exp.Message.ToString());
            }
        }

        /// <summary>
        /// Prepares the form for a new issue order, but only for business process 1436 or 1437 and
        /// only when IsRightsForAdd returns true. The rights check runs only after the process id
        /// matches, because &amp;&amp; stops at the first false operand.
        /// </summary>
        private void oncmdAdd(object obj)
        {
            try
            {
                // FPSNo is cleared before the check, so it is emptied even when adding is refused.
                FPSNo = string.Empty;
                if ((intBusinessProcessId == 1436 || intBusinessProcessId == 1437) && IsRightsForAdd())
                {
                    TabControlMainIndex = 0;
                    // Called before the assignments below, so their values win if AddSetting also
                    // sets any of the same properties.
                    AddSetting();
                    EnableControlScheme = false;

                    StackPanelVisibilityForWelFare = Visibility.Hidden;
                    StackPanelVisibilityForTPDSAnnapurna = Visibility.Visible;

                    // SchemeId is taken from the first scheme category's SchemeTypeId. An empty
                    // objdbmlSchemeCategory gives null here, and the resulting exception skips the
                    // rest of the step and ends in the message box.
                    objdbmlIssueOrderForFPSRow.SchemeId = Convert.ToInt32(objdbmlSchemeCategory.FirstOrDefault().SchemeTypeId);
                    // Both print buttons are turned off while a new order is entered; oncmdCancel
                    // turns them off again when leaving add mode.
                    IsEnabledBtnPrintChallan = false;
                    IsEnabledBtnPrintIndet = false;
                    // Sends the string "txtFPSNo" through the MVVM Light messenger with the token
                    // "IssueOrderForFPSViewModel". Only recipients registered for string messages
                    // with that same token receive it.
                    Messenger.Default.Send<string>("txtFPSNo", "IssueOrderForFPSViewModel");
                }
            }
            catch (Exception exp)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, exp.Message.ToString());
            }
        }

        /// <summary>
        /// Puts the loaded order into edit mode under the same process id and rights conditions as
        /// oncmdAdd. IsRightsForEdit is evaluated only when the id matches.
        /// </summary>
        private void oncmdEdit(object obj)
        {
            try
            {
                if ((intBusinessProcessId == 1437 || intBusinessProcessId == 1436) && IsRightsForEdit())
                {
                    EnableControlScheme = false;
                    // Unlike oncmdAdd, SchemeId is set before EditSetting runs, so EditSetting
                    // already sees the scheme taken from the first scheme category.
                    objdbmlIssueOrderForFPSRow.SchemeId = Convert.ToInt32(objdbmlSchemeCategory.FirstOrDefault().SchemeTypeId);
                    EditSetting();
                    StackPanelVisibilityForWelFare = Visibility.Hidden;
                    StackPanelVisibilityForTPDSAnnapurna = Visibility.Visible;
                }
            }
            catch (Exception exp)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, exp.Message.ToString());
            }
        }

        /// <summary>
        /// Validates and then saves the order asynchronously. The gates are, in order,
        /// CheckValidate(true, false), at least one indent line, no duplicate commodity and
        /// category pair, and a Yes to the confirmation. Failing any of them returns without
        /// calling the service. The request object bundles the header and the challan, each as a
        /// one-item list, together with the indent collection itself.
        /// </summary>
        private void oncmdSave(object obj)
        {
            try
            {
                returndbmlIssueOrderForFPS objreturndbmlIssueOrderForFPS = new returndbmlIssueOrderForFPS();
                ObservableCollection<dbmlIssueOrderForFPS> objdbmlIssueOrderForFPSList = new ObservableCollection<dbmlIssueOrderForFPS>();
                ObservableCollection<dbmlIssueOrderChallan> objdbmlIssueOrderChallanList = new ObservableCollection<dbmlIssueOrderChallan>();
                ObservableCollection<dbmlIssueOrderIndent> objdbmlIssueOrderIndentList = new ObservableCollection<dbmlIssueOrderIndent>();
                ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityList = new ObservableCollection<dbmlWorkFlowActivityView>();

                if (CheckValidate(true, false))
                {
                    // An empty indent collection is rejected here, before the duplicate scan,
                    // which would find nothing in an empty list.
                    if (objdbmlIssueOrderIndent.Count == 0)
                    {
                        commonStatic.MessageBoxInformation("Please enter Indent Detail.");
                        return;
                    }
                    // Each row is compared against the whole list, so for n rows this does n*n
                    // comparisons. Two rows with the same commodity and category, for example two
                    // lines both for CommodityId 5 and CategoryId 1, stop the save at the first one found.
                    foreach (dbmlIssueOrderIndent row in objdbmlIssueOrderIndent)
                    {
                        if (objdbmlIssueOrderIndent.Where(itm => itm.CommodityId == row.CommodityId && itm.CategoryId == row.CategoryId).Count() >= 2)
                        {
                            commonStatic.MessageBoxInformation("Please Check Duplicate Record Exist in Issue Order Indent.");
                            return;
                        }
                    }

                    if (commonStatic.MessageBoxConfirmation("Do You Want to Save?") == MessageBoxResult.Yes)
                    {
                        // Add and edit are checked separately rather than with else. The add
                        // branch runs first, and the edit branch runs after it if IsEditHeader is
                        // also true.
                        if (IsAddHeader)
                        {
                            // isBusy is raised before the asynchronous call, and nothing in this
                            // method lowers it again.
                            isBusy = true;
                            objdbmlIssueOrderForFPSRow.BPId = intBusinessProcessId;
                            objdbmlIssueOrderForFPSRow.OfficeId = SecurityInfoClient.OfficeId;
                            // Header, indent and challan rows all get the same objDateTime and the
                            // current user for both the create and update stamps. A new order
                            // therefore starts with equal created and updated values.
                            objdbmlIssueOrderForFPSRow.CreateDate = objDateTime;
                            objdbmlIssueOrderForFPSRow.CreateId = SecurityInfoClient.UserId;
                            objdbmlIssueOrderForFPSRow.UpdateId = SecurityInfoClient.UserId;
                            objdbmlIssueOrderForFPSRow.UpdateDate = objDateTime;

                            foreach (dbmlIssueOrderIndent row in objdbmlIssueOrderIndent)
                            {
                                row.CreateDate = objDateTime;
                                row.CreateId = SecurityInfoClient.UserId;
                                row.UpdateId = SecurityInfoClient.UserId;
                                row.UpdateDate = objDateTime;
                            }
                            objdbmlIssueOrderChallanrow.CreateDate = objDateTime;
                            objdbmlIssueOrderChallanrow.UpdateDate = objDateTime;
                            objdbmlIssueOrderChallanrow.CreateId = SecurityInfoClient.UserId;
                            objdbmlIssueOrderChallanrow.UpdateId = SecurityInfoClient.UserId;

                            objdbmlIssueOrderForFPSList.Add(objdbmlIssueOrderForFPSRow);
                            objdbmlIssueOrderChallanList.Add(objdbmlIssueOrderChallanrow);
                            objreturndbmlIssueOrderForFPS.objdbmlIssueOrderChallanList = objdbmlIssueOrderChallanList;
                            objreturndbmlIssueOrderForFPS.objdbmlIssueOrderForFPSList = objdbmlIssueOrderForFPSList;
                            // The working indent collection is passed itself, not copied into a
                            // new list as the header and challan rows are. The request therefore
                            // refers to the same rows the grid shows.
                            objreturndbmlIssueOrderForFPS.objdbmlIssueOrderIndentList = objdbmlIssueOrderIndent;

                            // The result comes back in IssueOrderForFPSInsertCompleted; this
                            // method does not wait for it.
                            AgentCommodity.IssueOrderForFPSInsert(objreturndbmlIssueOrderForFPS, new EventHandler<IssueOrderForFPSInsertCompletedEventArgs>(IssueOrderForFPSInsertCompleted));
                        }

                        if (IsEditHeader)
                        {
                            isBusy = true;
                            // On edit, only the update stamps of the header and challan change,
                            // and their create stamps stay as loaded.
                            objdbmlIssueOrderForFPSRow.UpdateDate = objDateTime;
                            objdbmlIssueOrderForFPSRow.UpdateId = SecurityInfoClient.UserId;
                            objdbmlIssueOrderChallanrow.UpdateDate = objDateTime;
                            objdbmlIssueOrderChallanrow.UpdateId = SecurityInfoClient.UserId;

                            // Every indent row, including rows added during this edit, takes its
                            // create date and creator from the first row of the
                            // objGlobaldbmlIssueOrderIndent snapshot. If that snapshot is empty,
                            // FirstOrDefault returns null and the save stops in the message box.
                            foreach (dbmlIssueOrderIndent row in objdbmlIssueOrderIndent)
                            {
                                row.CreateDate = objGlobaldbmlIssueOrderIndent.FirstOrDefault().CreateDate;
                                row.CreateId = objGlobaldbmlIssueOrderIndent.FirstOrDefault().CreateId;
                                row.UpdateId = SecurityInfoClient.UserId;
                                row.UpdateDate = objDateTime;
                            }
                            objdbmlIssueOrderForFPSList.Add(objdbmlIssueOrderForFPSRow);
                            objdbmlIssueOrderChallanList.Add(objdbmlIssueOrderChallanrow);
                            objreturndbmlIssueOrderForFPS.objdbmlIssueOrderChallanList = objdbmlIssueOrderChallanList;
                            objreturndbmlIssueOrderForFPS.objdbmlIssueOrderForFPSList = objdbmlIssueOrderForFPSList;
                            objreturndbmlIssueOrderForFPS.objdbmlIssueOrderIndentList = objdbmlIssueOrderIndent;
                            // This assigns the same collection, not a copy. The changes to its
                            // first row below therefore also change the first row of
                            // objdbmlWorkFlowActivityView.
                            objdbmlWorkFlowActivityList = objdbmlWorkFlowActivityView;
                            // The first activity row has WorkFlowActivityId and AuditId zeroed and
                            // gets the edit activity, the current office and the current user
                            // before it is sent with the edit. Only the first row is changed.
                            objdbmlWorkFlowActivityList.FirstOrDefault().WorkFlowActivityId = 0;
                            objdbmlWorkFlowActivityList.FirstOrDefault().AuditId = 0;
                            objdbmlWorkFlowActivityList.FirstOrDefault().OfficeId = SecurityInfoClient.OfficeId;
                            objdbmlWorkFlowActivityList.FirstOrDefault().ActivityPropId = CommonHardCodeFunctions.GetEditActivityId();
                            objdbmlWorkFlowActivityList.FirstOrDefault().Active = true;
                            objdbmlWorkFlowActivityList.FirstOrDefault().UserId = SecurityInfoClient.UserId;

                            objreturndbmlIssueOrderForFPS.objdbmlWorkFlowActivityView = objdbmlWorkFlowActivityList;
                            // The request is also stored in the field, the object SetSavedDocument
                            // reads its rows from.
                            this.objreturndbmlIssueOrderForFPS = objreturndbmlIssueOrderForFPS;

                            // The result is handled in IssueOrderForFPSEditCompleted.
                            AgentCommodity.IssueOrderForFPSEdit(objreturndbmlIssueOrderForFPS, new EventHandler<IssueOrderForFPSEditCompletedEventArgs>(IssueOrderForFPSEditCompleted));

                        }
                    }

                }
            }
            catch (Exception exp)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, exp.Message.ToString());
            }

        }

        /// <summary>
        /// Asks for confirmation and then asks the service to delete the order whose id is in
        /// intPkIssueOrderId, the value set by SetSavedDocument. The reply goes to
        /// IssueOrderForFPSDeleteCompleted.
        /// </summary>
        private void oncmdDelete(object obj)
        {
            try
            {
                if (commonStatic.MessageBoxConfirmation("Do you want to Delete.") == MessageBoxResult.Yes)
                {
                    isBusy = true;
                    AgentCommodity.IssueOrderForFPSDelete(intPkIssueOrderId, new EventHandler<IssueOrderForFPSDeleteCompletedEventArgs>(IssueOrderForFPSDeleteCompleted));
                }

            }
            catch (Exception exp)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, exp.Message.ToString());
            }
        }

        /// <summary>
        /// Leaves add or edit mode. In add mode the form is cleared; in edit mode the header,
        /// challan and indent objects get the objGlobal snapshot values back. Both paths reset the
        /// mode flags, lock the controls and grid, and hide both scheme panels. If neither flag is
        /// set, nothing happens.
        /// </summary>
        private void oncmdCancel(object obj)
        {

            try
            {
                if (IsAddHeader)
                {
                    IsEnabledBtnPrintChallan = false;
                    IsEnabledBtnPrintIndet = false;
                    // ClearAll runs before the toolbar switches to "addcancel", so the form is
                    // already empty when the buttons change.
                    ClearAll();
                    objucButtonControl.EnableDisableActions("addcancel");
                    IsAddHeader = false;
                    IsEditHeader = false;
                    EnableControl = false;
                    StackPanelVisibilityForWelFare = Visibility.Hidden;
                    StackPanelVisibilityForTPDSAnnapurna = Visibility.Hidden;
                    AllowGridEdit = false;
                    txtShopName = string.Empty;
                }
                if (IsEditHeader)
                {
                    // CopyObject and CopyCollection take the source first and the target second,
                    // as in oncmdAccept, so the working rows receive the snapshot values.
                    GeneralColl<dbmlIssueOrderForFPS>.CopyObject(objGlobaldbmlIssueOrderForFPSRow, objdbmlIssueOrderForFPSRow);
                    GeneralColl<dbmlIssueOrderChallan>.CopyObject(objGlobaldbmlIssueOrderChallanrow, objdbmlIssueOrderChallanrow);
                    GeneralColl<dbmlIssueOrderIndent>.CopyCollection(objGlobaldbmlIssueOrderIndent, objdbmlIssueOrderIndent);
                    objucButtonControl.EnableDisableActions("editcancel");
                    IsAddHeader = false;
                    IsEditHeader = false;
                    EnableControl = false;
                    StackPanelVisibilityForWelFare = Visibility.Hidden;
                    StackPanelVisibilityForTPDSAnnapurna = Visibility.Hidden;
                    AllowGridEdit = false;
                    // After an edit is cancelled, the print buttons are enabled again only when
                    // the restored indent collection exists and holds at least one line; otherwise
                    // they keep their current state.
                    if (objdbmlIssueOrderIndent != null)
                    {
                        if (objdbmlIssueOrderIndent.Count > 0)
                        {
                            IsEnabledBtnPrintChallan = true;
                            IsEnabledBtnPrintIndet = true;
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, exp.Message.ToString());
            }
        }

        /// <summary>
        /// Takes or gives back the document in the workflow, based on the first row of
        /// objdbmlWorkFlowActivityView. A null view does nothing, and if the first row matches
        /// neither case below, nothing is sent.
        /// </summary>
        private void oncmdAccept(object obj)
        {
            try
            {
                ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityList = new ObservableCollection<dbmlWorkFlowActivityView>();

                if (objdbmlWorkFlowActivityView != null)
                {

                    // Both objects are new instances filled from the first activity row. The
                    // fields set below therefore change these objects and not the row held in
                    // objdbmlWorkFlowActivityView.
                    dbmlWorkFlowActivityView objdbmlWorkFlowActivityViewOpen = new dbmlWorkFlowActivityView();
                    dbmlWorkFlowActivityView objdbmlWorkFlowActivityViewPending = new dbmlWorkFlowActivityView();

                    GeneralColl<dbmlWorkFlowActivityView>.CopyObject(objdbmlWorkFlowActivityView.FirstOrDefault(), objdbmlWorkFlowActivityViewOpen);
                    GeneralColl<dbmlWorkFlowActivityView>.CopyObject(objdbmlWorkFlowActivityView.FirstOrDefault(), objdbmlWorkFlowActivityViewPending);


                    // Accept applies when the first row is in pending or revert pending status and
                    // its UserId is 0, the value the release branch writes when it puts a document
                    // back to pending. For example, a pending row with UserId 0 can be accepted,
                    // while the same row with UserId 12 falls through to the next check.
                    if ((objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetPendingStatus() || objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetRevertPendingStatus()) && objdbmlWorkFlowActivityView.FirstOrDefault().UserId == 0)
                    {
                        if (commonStatic.MessageBoxConfirmation("Do You Want to Accept?") == MessageBoxResult.Yes)
                        {
                            strSubmitOperation = "accept";

                            objdbmlWorkFlowActivityViewOpen.OfficeId = SecurityInfoClient.OfficeId;
                            objdbmlWorkFlowActivityViewOpen.ActivityPropId = CommonHardCodeFunctions.GetAcceptActivityId();
                            objdbmlWorkFlowActivityViewOpen.StatusPropertyId = CommonHardCodeFunctions.GetOpenStatus();
                            objdbmlWorkFlowActivityViewOpen.Active = true;
                            objdbmlWorkFlowActivityViewOpen.UserId = SecurityInfoClient.UserId;

                            objdbmlWorkFlowActivityList.Add(objdbmlWorkFlowActivityViewOpen);
                            // Accept sends a single row with open status and the current user to
                            // WorkFlowActivityEdit, while release below sends two rows to
                            // WorkFlowActivityInsert.
                            AgentCommon.WorkFlowActivityEdit(objdbmlWorkFlowActivityList, new EventHandler<WorkFlowActivityEditCompletedEventArgs>(WorkFlowActivityEditCompleted));
                        }
                    }

                    else if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetOpenStatus() && objdbmlWorkFlowActivityView.FirstOrDefault().UserId == SecurityInfoClient.UserId)
                    {
                        if (commonStatic.MessageBoxConfirmation("Do You Want to Release?") == MessageBoxResult.Yes)
                        {
                            strSubmitOperation = "release";

                            // Both release rows have WorkFlowActivityId and AuditId set to 0. One
                            // row records the release with Active false. The other puts the
                            // document back to pending with Active true and UserId 0, which is
                            // exactly the state the accept branch above looks for.
                            objdbmlWorkFlowActivityViewOpen.WorkFlowActivityId = 0;
                            objdbmlWorkFlowActivityViewOpen.AuditId = 0;
                            objdbmlWorkFlowActivityViewOpen.OfficeId = SecurityInfoClient.OfficeId;
                            objdbmlWorkFlowActivityViewOpen.ActivityPropId = CommonHardCodeFunctions.GetReleaseActivityId();
                            objdbmlWorkFlowActivityViewOpen.StatusPropertyId = CommonHardCodeFunctions.GetReleaseStatus();
                            objdbmlWorkFlowActivityViewOpen.Active = false;
                            objdbmlWorkFlowActivityViewOpen.UserId = SecurityInfoClient.UserId;

                            objdbmlWorkFlowActivityViewPending.WorkFlowActivityId = 0;
                            objdbmlWorkFlowActivityViewPending.AuditId = 0;
                            objdbmlWorkFlowActivityViewPending.OfficeId = SecurityInfoClient.OfficeId;
                            objdbmlWorkFlowActivityViewPending.ActivityPropId = CommonHardCodeFunctions.GetPendingActivityId();
                            objdbmlWorkFlowActivityViewPending.StatusPropertyId = CommonHardCodeFunctions.GetPendingStatus();
                            objdbmlWorkFlowActivityViewPending.Active = true;
                            objdbmlWorkFlowActivityViewPending.UserId = 0;

                            objdbmlWorkFlowActivityList.Add(objdbmlWorkFlowActivityViewOpen);
                            objdbmlWorkFlowActivityList.Add(objdbmlWorkFlowActivityViewPending);
                            AgentCommon.WorkFlowActivityInsert(objdbmlWorkFlowActivityList, new EventHandler<WorkFlowActivityInsertCompletedEventArgs>(WorkFlowActivityInsertCompleted));
                        }
                    }
                }

            }
            catch (Exception exp)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, exp.Message.ToString());
            }

        }

        /// <summary>
        /// Loads the hold status list and clears the previous hold choice and remark, so the change
        /// status window opens empty, then shows it.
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
            catch (Exception exp)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, exp.Message.ToString());
            }

        }

        /// <summary>
        /// Public so the view can bind to it; the private setter means only this class assigns the
        /// command.
        /// </summary>
        public ICommand cmdSubmitDoc { get; private set;}
        /// <summary>
        /// Opens the submit window for the current workflow step. It stops early while the
        /// challan's or the issue order's save button is still enabled.
        /// </summary>
        private void oncmdSubmit(object obj)
        {
            try
            {
                int intDocPropertyType;
                if (objdbmlWorkFlowActivityView != null)
                {
                    // A validation failure returns at once; this check runs before both
                    // save-button checks.
                    if(!CheckValidateChallanIssueOrderSubmitDoc()){ return; }
                    // While the challan save button is enabled, the challan controls are set back
                    // into edit mode and the method returns without opening the submit window. The
                    // issue order check below works the same way for the issue order buttons.
                    if(objucChallan.IsEnabledBtnSaveChallan)
                    {
                        objucChallan.IsEnabledBtnEditChallan = false;
                        objucChallan.IsEnabledBtnSaveChallan = true;
                        objucChallan.IsEnabledBtnCancelChallan = true;
                        objucChallan.EnabledChllanControl = true;
                        return;
                    }
                    if(IsEnabledBtnSaveIssueOrder)
                    {
                        IsEnabledBtnEditIssueOrder = false;
                        IsEnabledBtnSaveIssueOrder = true;
                        IsEnabledBtnCancelIssueOrder = true;
                        IsEnabledBtnPrintIssueOrder = true;
                        EnabledIssueOrderControl = true;
                        return;
                    }

                    // The workflow row is found by the first activity's WorkFlowId, and both its
                    // Sequence and PropertyId are read. No matching row, or a null Sequence or
                    // PropertyId, throws and ends in the message box.
                    intWFSequence = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().Sequence.Value;
                    intDocPropertyType = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().PropertyId.Value;
                    
                    // The workflow type picks the status list: the create type gets the create
                    // list, and the approve and final types share the approve list. Any other type
                    // gets the general list.
                    if (intDocPropertyType == CommonHardCodeFunctions.GetCreateWorkFlowTypeId())
                    {
                        lstActivityStatus = CommonHardCodeFunctions.GetActivityStatusListCreate();
                    }
                    else if (intDocPropertyType == CommonHardCodeFunctions.GetApproveWorkTypeFlowId() || intDocPropertyType == CommonHardCodeFunctions.GetFinalWorkFlowTypeId())
                    {
                        lstActivityStatus = CommonHardCodeFunctions.GetActivityStatusListApprove();
                    }
                    else
                    {
                        lstActivityStatus = CommonHardCodeFunctions.GetActivityStatusList();
                    }

                    WorkFlowId = null;
                    Remark = null;
                    // ActionId defaults to the first status in the chosen list, while WorkFlowId
                    // and Remark start empty. An empty list throws here before the window opens.
                    ActionId = lstActivityStatus.FirstOrDefault().StatusId;//default
                    ShowSubmitWindow(true);
                }

            }
            catch (Exception exp)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, exp.Message.ToString());
            }
        }

        /// <summary>
        /// Closing only passes "close" to the toolbar control; no fields are reset here.
        /// </summary>
        private void oncmdClose(object obj)
        {
            try
            {
                objucButtonControl.EnableDisableActions("close");
            }
            catch (Exception exp)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, exp.Message.ToString());
            }
        }

        #endregion "Command Method"
    }

}
