/*
 * Implements the button handlers behind the indent-to-vendor screen, with two business process
 * ids, 1099 and 1225, sharing each path. Add and Edit are gated on rights, and put the screen into
 * an add or edit mode through the IsAddHeader and IsEditHeader flags. Save and Cancel later branch
 * on those flags. Save first runs CheckValidate, then asks for confirmation, then calls the
 * commodity agent and reloads the record asynchronously on success. Accept, Submit and Change
 * Status work on the first row of objdbmlWorkFlowActivityView, which must be loaded before they do
 * anything. Search and Submit open child windows whose instances are captured from their Loaded
 * events.
 */
using Common;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using GalaSoft.MvvmLight.Command;

namespace CommodityModule.ViewModels
{
    public partial class IndentWithoutPlannerViewModel : VMbase, Microsoft.Practices.Prism.Regions.IConfirmNavigationRequest, Microsoft.Practices.Prism.Regions.INavigationAware
    {
        #region Rights
        /// <summary>
        /// Grants edit rights when the loaded workflow element links contain either of two element
        /// ids: the MDM ICDS one or the Annapurna one. A null link list returns false, as does a
        /// list holding neither id. Matching both ids still gives true.
        /// </summary>
        private bool IsRightsForEdit()
        {
            bool blnresult = false;
            // Each check only asks whether a match exists, so it makes no difference whether one
            // link or several carry the id.
            if (objdbmlBPWFElementLinkView != null && objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetIndentToVendorMDMICDSElementId()).ToList().Count > 0)
            {
                blnresult = true;
            }
            if (objdbmlBPWFElementLinkView != null && objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetIndentToVendorAnnapurnaElementId()).ToList().Count > 0)
            {
                blnresult = true;
            }
            return blnresult;
        }
        #endregion

        #region CheckValidate
        /// <summary>
        /// Collects every missing-field message into one string, so the user sees all problems in a
        /// single box rather than one at a time. blnSave adds the header and detail checks used by
        /// Save. blnGetGOIAllocation adds the month, allocation type and scheme checks. When both
        /// flags are true, the month and scheme checks run twice and both messages appear. With
        /// both flags false nothing is checked and the result is true.
        /// </summary>
        private bool CheckValidate(bool blnSave, bool blnGetGOIAllocation)
        {
            bool blnResult = true;
            string stralert = string.Empty;
            try
            {
                int intIdentcount = 0;
                int intRatecount = 0;

                // Header checks treat both null and 0 as "not selected" for the id fields.
                // IsDateNull decides whether the dates are missing.
                if (blnSave)
                {
                    if (objdbmlIndentVendorRow.FileNo == null)
                    {
                        stralert += "Please Enter File No.\n";
                    }

                    if (commonStatic.IsDateNull(objdbmlIndentVendorRow.IndentMonth))
                    {
                        stralert += "Please select Indent Month\n";
                    }

                    if (objdbmlIndentVendorRow.VendorRegistrationId == null || objdbmlIndentVendorRow.VendorRegistrationId == 0)
                    {
                        stralert += "Please select Vender. \n";
                    }

                    if (commonStatic.IsDateNull(objdbmlIndentVendorRow.ExpectedDate))
                    {
                        stralert += "Please Enter Expected Delivery Date \n";
                    }

                    if (objdbmlIndentVendorRow.SchemeId == null || objdbmlIndentVendorRow.SchemeId == 0)
                    {
                        stralert += "Please select Scheme\n";
                    }

                    if (string.IsNullOrEmpty(objdbmlIndentVendorRow.MemoNote))
                    {
                        stralert += "Please Enter Memo Note\n";
                    }


                    //Count
                    if (objdbmlIndentVendorDetail != null && objdbmlIndentVendorDetail.Count > 0)
                    {
                        intIdentcount = 0;
                        intRatecount = 0;

                        foreach (Common.SmartePDSService.dbmlIndentVendorDetail Items in objdbmlIndentVendorDetail)
                        {
                            if (Items.GodownId == null || Items.GodownId == 0)
                            {
                                intIdentcount = intIdentcount + 1;
                            }
                            

                            if (Items.Rate == null || Items.Rate == 0)
                            {
                                intRatecount = intRatecount + 1;
                            }                         
                        }

                        

                        if (intIdentcount > 0)
                        {
                            stralert += "Please select Godown\n";
                        }

                        if (intRatecount > 0)
                        {
                            stralert += "Please enter Rate\n";
                        }
                    }

                    // An empty or null detail list skips the per-row loop above and produces only
                    // this message.
                    if (objdbmlIndentVendorDetail == null || objdbmlIndentVendorDetail.Count == 0)
                    {
                        stralert += "Indent Detail not available. \n";
                    }
                }


                if (blnGetGOIAllocation)
                {
                    if (commonStatic.IsDateNull(objdbmlIndentVendorRow.IndentMonth))
                    {
                        stralert += "Please select Indent Month. \n";
                    }

                    if (objdbmlIndentVendorRow.AllocationTypeId == null || objdbmlIndentVendorRow.AllocationTypeId == 0)
                    {
                        stralert += "Please select Allocation Type.\n";
                    }

                    if (objdbmlIndentVendorRow.SchemeId == null || objdbmlIndentVendorRow.SchemeId == 0)
                    {
                        stralert += "Please select Scheme.\n";
                    }
                    
                }

                // Any accumulated text means failure; the message box is shown here before
                // returning false.
                if (stralert != null && stralert != "")
                {
                    blnResult = false;
                    commonStatic.MessageBoxInformation(stralert);
                    return blnResult;
                }
            }
            catch (Exception ex)
            {
                blnResult = false;
                commonStatic.MessageBoxInformation(ex.Message);
            }
            return blnResult;
        }
        #endregion

        #region Add/Edit/Delete/Save/Cancel
        /// <summary>
        /// Add only reacts for business process 1225 or 1099, and only when IsRightsForAdd allows
        /// it. For any other process id the button press does nothing.
        /// </summary>
        private void oncmdAdd(object obj)
        {
            try
            {
                if (intBusinessProcessId == 1225 && IsRightsForAdd())
                {
                    EnableControlScheme = true;

                    AddSettings();
                }

                if (intBusinessProcessId == 1099 && IsRightsForAdd())
                {
                    EnableControlScheme = true;

                    AddSettings();
                }
               
            }
            catch (Exception ex)
            {
                // Reports the assembly name, declaring class name, method name and exception
                // message to the shared handler. The same call appears in every handler below.
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Edit needs IsRightsForEdit plus process 1225 or 1099. Both branches set the same state.
        /// IsAddHeader is cleared and IsEditHeader is set, so a later Save or Cancel takes the edit
        /// path. Grid editing is switched off while the header and attachments are enabled.
        /// </summary>
        private void oncmdEdit(object obj)
        {
            try
            {
                if (intBusinessProcessId == 1225 && IsRightsForEdit())
                {
                    EnableControlScheme = true;

                    objucButtonControl.EnableDisableActions("edit");
                    IsAddHeader = false;
                    IsEditHeader = true;
                    EnableControl = true;
                    EnabledbtnGetGOIAllocation = true;
                    objucAttachment.EnabledControl = true;
                    AllowGridEdit = false;

                    // Broadcasts the string "txtCode" over the MVVM Light messenger under the
                    // token "NewIndentToVendorViewModel". Only receivers registered with that
                    // token get it.
                    GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<string>("txtCode", "NewIndentToVendorViewModel");
                }

                if (intBusinessProcessId == 1099 && IsRightsForEdit())
                {
                    EnableControlScheme = true;

                    objucButtonControl.EnableDisableActions("edit");
                    IsAddHeader = false;
                    IsEditHeader = true;
                    EnableControl = true;
                    EnabledbtnGetGOIAllocation = true;
                    objucAttachment.EnabledControl = true;
                    AllowGridEdit = false;

                    GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<string>("txtCode", "NewIndentToVendorViewModel");
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Deletes the record identified by intPkIndentVendorId after a Yes confirmation. StatusId
        /// 1 counts as success; any other value shows the service's Status text.
        /// </summary>
        private void oncmdDelete(object obj)
        {
            try
            {
                if (commonStatic.MessageBoxConfirmation("Do you want to Delete.") == MessageBoxResult.Yes)
                {
                    isBusy = true;
                    Common.SmartePDSService.returndbmlStatus objdbmlStatus = AgentCommodity.IndentVendorDelete(intPkIndentVendorId);
                    // isBusy is reset on every exit path, success, failure or exception, so the
                    // busy indicator cannot stay on after a delete attempt.
                    if (objdbmlStatus.objdbmlStatus.StatusId == 1)
                    {
                        isBusy = false;

                        // On success the button bar moves to its post-delete state and the form is
                        // cleared.
                        objucButtonControl.EnableDisableActions("delete");
                        ClearAll();

                        commonStatic.MessageBoxInformation("Delete Successfully!");
                    }
                    else
                    {
                        isBusy = false;
                        commonStatic.MessageBoxError(objdbmlStatus.objdbmlStatus.Status);
                    }
                }
            }
            catch (Exception ex)
            {
                isBusy = false;
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Validation runs before the confirmation prompt, so invalid input never asks "Do You Want
        /// to Save?". The locals declared here shadow the fields of the same names. That is why the
        /// detail list and the activity list are taken explicitly from this.
        /// </summary>
        private void oncmdSave(object obj)
        {
            try
            {
                if (CheckValidate(true, false))
                {
                    Common.SmartePDSService.returndbmlIndentVendor objretIndentVendor = new Common.SmartePDSService.returndbmlIndentVendor();
                    ObservableCollection<Common.SmartePDSService.dbmlIndentVendor> objdbmlIndentVendor = new ObservableCollection<Common.SmartePDSService.dbmlIndentVendor>();
                    ObservableCollection<Common.SmartePDSService.dbmlIndentVendorDetail> objdbmlIndentVendorDetail = new ObservableCollection<Common.SmartePDSService.dbmlIndentVendorDetail>();
                    ObservableCollection<Common.SmartePDSService.dbmlWorkFlowActivityView> objdbmlWorkFlowActivityView = new ObservableCollection<Common.SmartePDSService.dbmlWorkFlowActivityView>();

                    if (commonStatic.MessageBoxConfirmation("Do You Want to Save?") == System.Windows.MessageBoxResult.Yes)
                    {
                        // Add path: stamps process, office, creator and updater, with both dates
                        // set from objDateTime. It then sends the header row and the screen's
                        // detail rows to IndentVendorInsert.
                        if (IsAddHeader)
                        {
                            isBusy = true;
                            //addition of fields
                            objdbmlIndentVendorRow.BPId = intBusinessProcessId;
                            objdbmlIndentVendorRow.OfficeId = SecurityInfoClient.OfficeId;                            
                            objdbmlIndentVendorRow.CreateDate = objDateTime;
                            objdbmlIndentVendorRow.CreateId = SecurityInfoClient.UserId;
                            objdbmlIndentVendorRow.UpdateDate = objDateTime;
                            objdbmlIndentVendorRow.UpdateId = SecurityInfoClient.UserId;

                            objdbmlIndentVendor.Add(objdbmlIndentVendorRow);
                            objretIndentVendor.objdbmlIndentVendor = objdbmlIndentVendor;
                            objretIndentVendor.objdbmlIndentVendorDetail = this.objdbmlIndentVendorDetail;

                            Common.SmartePDSService.returndbmlIndentVendor objIndentVendor = AgentCommodity.IndentVendorInsert(objretIndentVendor);

                            if (objIndentVendor.objdbmlStatus.StatusId == 1)
                            {
                                // Clearing both flags here stops the IsEditHeader block below from
                                // also running in the same call after a successful insert.
                                IsAddHeader = IsEditHeader = false;
                                objucButtonControl.EnableDisableActions("save");
                                // Reloads the saved record by the primary key the service returns.
                                // The result is applied asynchronously in
                                // IndentVendorGetByIndentVendorIdCompleted.
                                AgentCommodity.IndentVendorGetByIndentVendorId(objIndentVendor.objdbmlPKTable.PKTableId, IndentVendorGetByIndentVendorIdCompleted);
                                commonStatic.MessageBoxInformation("Data Saved Successfully!");
                            }
                            else
                            {
                                isBusy = false; 
                                commonStatic.MessageBoxError(objIndentVendor.objdbmlStatus.Status);
                            }
                        }

                        // Edit path: only update stamps change on the header. The request also
                        // carries a workflow activity row built from the current one.
                        if (IsEditHeader)
                        {
                            isBusy = true;
                            objdbmlIndentVendorRow.UpdateDate = objDateTime;
                            objdbmlIndentVendorRow.UpdateId = SecurityInfoClient.UserId;

                            objdbmlIndentVendor.Add(objdbmlIndentVendorRow);
                            objretIndentVendor.objdbmlIndentVendor = objdbmlIndentVendor;
                            objretIndentVendor.objdbmlIndentVendorDetail = this.objdbmlIndentVendorDetail;

                            // This assigns the field's collection, not a copy, so the edits below
                            // change the first row of this.objdbmlWorkFlowActivityView in place.
                            // FirstOrDefault throws if that collection is empty, and the catch
                            // then reports it.
                            objdbmlWorkFlowActivityView = this.objdbmlWorkFlowActivityView;
                            // Zeroes the WorkFlowActivityId and AuditId of that row before
                            // sending. It also marks the row as the current user's active edit
                            // activity in the current office.
                            objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowActivityId = 0;
                            objdbmlWorkFlowActivityView.FirstOrDefault().AuditId = 0;
                            objdbmlWorkFlowActivityView.FirstOrDefault().OfficeId = SecurityInfoClient.OfficeId;
                            objdbmlWorkFlowActivityView.FirstOrDefault().ActivityPropId = CommonHardCodeFunctions.GetEditActivityId();
                            objdbmlWorkFlowActivityView.FirstOrDefault().Active = true;
                            objdbmlWorkFlowActivityView.FirstOrDefault().UserId = SecurityInfoClient.UserId;

                            objretIndentVendor.objdbmlWorkFlowActivityView = objdbmlWorkFlowActivityView;
                            // Keeps the full edit request in objreturndbmlIndentVendor as well as
                            // sending it.
                            objreturndbmlIndentVendor = objretIndentVendor;

                            Common.SmartePDSService.returndbmlIndentVendor objretIndentVendorEdit = AgentCommodity.IndentVendorEdit(objretIndentVendor);

                            if (objretIndentVendorEdit.objdbmlStatus.StatusId == 1)
                            {
                                objucButtonControl.EnableDisableActions("save");
                                // Unlike the add path, the reload uses the already-known
                                // intPkIndentVendorId. The add/edit flags are left unchanged here.
                                AgentCommodity.IndentVendorGetByIndentVendorId(intPkIndentVendorId, IndentVendorGetByIndentVendorIdCompleted);
                                commonStatic.MessageBoxInformation("Data Saved Successfully!");
                            }
                            else
                            {
                                isBusy = false;
                                commonStatic.MessageBoxError(objretIndentVendorEdit.objdbmlStatus.Status);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                isBusy = false;
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Undo depends on the current mode. In add mode the form is cleared and locked. In edit
        /// mode CopyCollection is applied to the ForCancel header and detail collections, but only
        /// when objreturndbmlIndentVendorLocal holds header rows. The button bar is reset in both
        /// modes.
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
                    if (objreturndbmlIndentVendorLocal.objdbmlIndentVendor != null && objreturndbmlIndentVendorLocal.objdbmlIndentVendor.Count > 0)
                    {
                        GeneralColl<Common.SmartePDSService.dbmlIndentVendor>.CopyCollection(objdbmlIndentVendorForCancel, objdbmlIndentVendor);
                        GeneralColl<Common.SmartePDSService.dbmlIndentVendorDetail>.CopyCollection(objdbmlIndentVendorDetailForCancel, objdbmlIndentVendorDetail);
                        // Re-points the bound header row at the first item of objdbmlIndentVendor,
                        // so the form shows that collection's row after the copy.
                        objdbmlIndentVendorRow = objdbmlIndentVendor.FirstOrDefault();
                    }
                    objucButtonControl.EnableDisableActions("editcancel");
                    DisableControl();
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion

        #region Accept/Change Status/Submit/Close
        /// <summary>
        /// Toggles ownership of the current workflow activity. A pending or revert-pending row with
        /// UserId 0 is accepted by the current user. An open row owned by the current user is
        /// released back to pending. Any other status or owner does nothing. Worked cycle:
        /// Pending/UserId 0 → Accept → Open/UserId = me → Release → new Pending/UserId 0, which can
        /// be accepted again.
        /// </summary>
        private void oncmdAccept(object obj)
        {
            try
            {
                //create collection for save
                ObservableCollection<Common.SmartePDSService.dbmlWorkFlowActivityView> objdbmlWorkFlowActivityView = new ObservableCollection<Common.SmartePDSService.dbmlWorkFlowActivityView>();

                if (this.objdbmlWorkFlowActivityView != null)
                {
                    Common.SmartePDSService.dbmlWorkFlowActivityView objdbmlWorkFlowActivityView1 = new Common.SmartePDSService.dbmlWorkFlowActivityView();
                    Common.SmartePDSService.dbmlWorkFlowActivityView objdbmlWorkFlowActivityView2 = new Common.SmartePDSService.dbmlWorkFlowActivityView();

                    // Two independent copies of the first activity row are made, so the release
                    // branch can build two rows without touching the loaded one.
                    GeneralColl<Common.SmartePDSService.dbmlWorkFlowActivityView>.CopyObject(this.objdbmlWorkFlowActivityView.FirstOrDefault(), objdbmlWorkFlowActivityView1);
                    GeneralColl<Common.SmartePDSService.dbmlWorkFlowActivityView>.CopyObject(this.objdbmlWorkFlowActivityView.FirstOrDefault(), objdbmlWorkFlowActivityView2);

                    if ((this.objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetPendingStatus() || this.objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetRevertPendingStatus()) && this.objdbmlWorkFlowActivityView.FirstOrDefault().UserId == 0)
                    {
                        if (commonStatic.MessageBoxConfirmation("Do You Want to Accept?") == MessageBoxResult.Yes)
                        {
                            // strSubmitOperation records which operation was started before the
                            // asynchronous call is issued.
                            strSubmitOperation = "accept";
                            //activity row------
                            objdbmlWorkFlowActivityView1.OfficeId = SecurityInfoClient.OfficeId;
                            objdbmlWorkFlowActivityView1.ActivityPropId = CommonHardCodeFunctions.GetAcceptActivityId();
                            objdbmlWorkFlowActivityView1.StatusPropertyId = CommonHardCodeFunctions.GetOpenStatus();
                            objdbmlWorkFlowActivityView1.Active = true;
                            objdbmlWorkFlowActivityView1.UserId = SecurityInfoClient.UserId;
                            //end of activity row---
                            objdbmlWorkFlowActivityView.Add(objdbmlWorkFlowActivityView1);

                            AgentCommon.WorkFlowActivityEdit(objdbmlWorkFlowActivityView, WorkFlowActivityEditCompleted);
                        }
                    }


                    else if (this.objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetOpenStatus() && this.objdbmlWorkFlowActivityView.FirstOrDefault().UserId == SecurityInfoClient.UserId)
                    {
                        if (commonStatic.MessageBoxConfirmation("Do You Want to Release?") == MessageBoxResult.Yes)
                        {
                            // Release sends two rows with ids zeroed through the Insert call. The
                            // first is an inactive release record for the current user. The second
                            // is an active pending row with UserId 0, which satisfies the Accept
                            // branch's condition next time.
                            strSubmitOperation = "release";
                            //release activity rows - copy
                            objdbmlWorkFlowActivityView1.WorkFlowActivityId = 0;
                            objdbmlWorkFlowActivityView1.AuditId = 0;
                            objdbmlWorkFlowActivityView1.OfficeId = SecurityInfoClient.OfficeId;
                            objdbmlWorkFlowActivityView1.ActivityPropId = CommonHardCodeFunctions.GetReleaseActivityId();
                            objdbmlWorkFlowActivityView1.StatusPropertyId = CommonHardCodeFunctions.GetReleaseStatus();
                            objdbmlWorkFlowActivityView1.Active = false;
                            objdbmlWorkFlowActivityView1.UserId = SecurityInfoClient.UserId;
                            //end of release - copy

                            //activity row------
                            objdbmlWorkFlowActivityView2.WorkFlowActivityId = 0;
                            objdbmlWorkFlowActivityView2.AuditId = 0;
                            objdbmlWorkFlowActivityView2.OfficeId = SecurityInfoClient.OfficeId;
                            objdbmlWorkFlowActivityView2.ActivityPropId = CommonHardCodeFunctions.GetPendingActivityId();
                            objdbmlWorkFlowActivityView2.StatusPropertyId = CommonHardCodeFunctions.GetPendingStatus();
                            objdbmlWorkFlowActivityView2.Active = true;
                            objdbmlWorkFlowActivityView2.UserId = 0;

                            //end of activity row---
                            objdbmlWorkFlowActivityView.Add(objdbmlWorkFlowActivityView1);
                            objdbmlWorkFlowActivityView.Add(objdbmlWorkFlowActivityView2);
                            AgentCommon.WorkFlowActivityInsert(objdbmlWorkFlowActivityView, WorkFlowActivityInsertCompleted);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        //Submit,Close Button       
        System.Windows.Input.ICommand _cmdSubmitDoc;
        /// <summary>
        /// Exposed for binding; the setter is private, so only this class can assign the command.
        /// </summary>
        public System.Windows.Input.ICommand cmdSubmitDoc
        {
            get { return _cmdSubmitDoc; }
            private set { _cmdSubmitDoc = value; }
        }

        /// <summary>
        /// Loads the hold status list and clears any previous hold action and remark, so the
        /// change-status dialog always opens blank.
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
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Picks the status choices offered in the submit dialog from the type of the current
        /// workflow step. The step is found by matching the WorkFlowId of the first activity row
        /// against objdbmlWorkFlow.
        /// </summary>
        private void oncmdSubmit(object obj)
        {
            try
            {
                if (this.objdbmlWorkFlowActivityView != null)
                {
                    // If no step matches, or Sequence or PropertyId is null, this lookup throws.
                    // The catch then shows the error instead of opening the window.
                    intWFSequence = this.objdbmlWorkFlow.Where(
                        itm => itm.WorkFlowId == this.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId
                        ).FirstOrDefault().Sequence.Value;

                    int intWFType = this.objdbmlWorkFlow.Where(
                        itm => itm.WorkFlowId == this.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().PropertyId.Value;

                    //For Creator
                    if (intWFType == CommonHardCodeFunctions.GetCreateWorkFlowTypeId())
                    {
                        lstActivityStatus = CommonHardCodeFunctions.GetActivityStatusListCreate();
                    }
                    //For Approver
                    else if (intWFType == CommonHardCodeFunctions.GetApproveWorkTypeFlowId() || intWFType == CommonHardCodeFunctions.GetFinalWorkFlowTypeId())
                    {
                        lstActivityStatus = CommonHardCodeFunctions.GetActivityStatusListApprove();
                    }

                    else
                    {
                        lstActivityStatus = CommonHardCodeFunctions.GetActivityStatusList();
                    }

                    // Clears the previous target workflow and remark, and preselects the first
                    // status of the chosen list. That status lookup throws if the list is empty.
                    WorkFlowId = null;
                    Remark = null;
                    ActionId = lstActivityStatus.FirstOrDefault().StatusId;
                    ShowSubmitWindow(true);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Only changes the button bar to its close state; no data is cleared or saved here.
        /// </summary>
        private void oncmdClose(object obj)
        {
            try
            {
                objucButtonControl.EnableDisableActions("close");
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion

        #region Search
        /// <summary>
        /// Handles the search child window's Loaded event and keeps its instance, which
        /// ShowHOFSearchWindow needs before it can show or hide it. The header text and BPId are
        /// set only for processes 1099 and 1225. Other ids leave an empty header and BPId unset.
        /// </summary>
        private void oncmdGDLoadSearch(RoutedEventArgs obj)
        {
            //loaded event of Child window Search         
            objcwIndentVendorSearchView = (CommodityModule.ChildWindow.cwIndentVendorSearchView)obj.OriginalSource;

            txtHeaderSearch = "";

            if (intBusinessProcessId == 1099)
            {
                txtHeaderSearch = "Indent Vendor MDM ICDS";
                objcwIndentVendorSearchView.BPId = intBusinessProcessId;
            }

            if (intBusinessProcessId == 1225)
            {
                txtHeaderSearch = "Indent Vendor Annapurna / Welfare Institution";
                objcwIndentVendorSearchView.BPId = intBusinessProcessId;
            }
        }

        /// <summary>
        /// Opens the search window, turns off grid editing and starts an asynchronous fetch of all
        /// commodities. The result is handled in CommodityGetAllCompleted.
        /// </summary>
        private void oncmdSearch(object obj)
        {
            try
            {
                ShowHOFSearchWindow(true);
                AllowGridEdit = false;
                Agent.CommodityGetAll(CommodityGetAllCompleted);
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Shows or hides the captured search window. It throws, and reports the error, if the
        /// window's Loaded event has not yet supplied an instance.
        /// </summary>
        private void ShowHOFSearchWindow(bool blnShow)
        {
            try
            {
                if (blnShow)
                {
                    objcwIndentVendorSearchView.ShowHandlerDialog();
                }
                else
                {
                    objcwIndentVendorSearchView.HideHandlerDialog();
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion

        #region ShowWindows
        /// <summary>
        /// Shows or hides the submit dialog instance held in objucSubmitWindow. Errors are reported
        /// through the shared exception handler.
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
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion
    }
}
