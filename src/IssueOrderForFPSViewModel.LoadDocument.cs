/*
 * Loads a fetched issue order document into the view model's bound state and decides which
 * controls, print buttons and workflow actions the signed-in user gets. SetSearchedDocument resets
 * state through ClearAll and copies the first header row, the indent list and the first challan
 * row from objreturndbmlIssueOrderForFPS into working and global copies. It then passes the
 * document to the challan, workflow and attachment child controls and gates editing by the first
 * workflow activity's user and status. SetSavedDocument does a lighter refresh of the same result.
 * The add and edit handlers branch on intBusinessProcessId to choose the scheme and the visible
 * panel.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using Microsoft.Practices.Prism.Regions;
using Common;
using Common.SmartePDSService;
using GalaSoft.MvvmLight.Command;
using DevExpress.Xpf.Grid;
using System.Data.Services.Client;
using System.Collections.Generic;
using System.Windows.Controls;
using GalaSoft.MvvmLight.Messaging;
using System.Windows.Threading;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;

namespace CommodityModule.ViewModels
{
    public partial class IssueOrderForFPSViewModel : VMbase, IConfirmNavigationRequest
    {

     

       
        #region Method
        /// <summary>
        /// Set Search Document
        /// </summary>
        
        private void SetSearchedDocument()
        {
            // Any exception is reported by the catch at the end and not rethrown, so the steps
            // after the failing one are skipped and the controls keep whatever state they had
            // reached.
            try
            {

                // ClearAll runs first so the header, challan and indent fields start from empty
                // objects before the search result is copied in.
                ClearAll();
                if (IsLoadPreData == true)
                {
                    IsLoadPreData = false;
                }
                //Indent bkp List
                listIssueOrderIndentBkp.Clear();

                //Set Properties

                objGlobaldbmlIssueOrderForFPSRow = new dbmlIssueOrderForFPS();

                // Fresh global objects are created here so the copy calls below fill these new
                // instances.
                objGlobaldbmlIssueOrderIndent = new ObservableCollection<dbmlIssueOrderIndent>();
                objGlobaldbmlIssueOrderChallanrow = new dbmlIssueOrderChallan();

              
            
                // Every edit and print switch starts off; the workflow and rights checks further
                // down turn back on only what applies to this user.
                IsAddHeader = false;
                IsEditHeader = false;
                StackPanelVisibilityForWelFare = Visibility.Hidden;
                StackPanelVisibilityForTPDSAnnapurna = Visibility.Hidden;
                EnableControl = false;
                IsEnableIssueOrderMain = false;
                objucChallan.IsEnabled = false;
                EnabledIssueOrderControl = false;
                IsEnabledBtnEditIssueOrder = false;
                IsEnabledBtnSaveIssueOrder = false;
                IsEnabledBtnCancelIssueOrder = false;
                IsEnabledBtnPrintIssueOrder = false;
                IsEnabledBtnPrintChallan = false;

                // The result must hold at least one header row: on an empty list FirstOrDefault
                // returns null, reading IssueOrderId throws, and the catch reports it.
                intPkIssueOrderId = objreturndbmlIssueOrderForFPS.objdbmlIssueOrderForFPSList.FirstOrDefault().IssueOrderId;

                //Set data to dbmlIssueOrderForFPSList objects
                objdbmlIssueOrderForFPSRow = objreturndbmlIssueOrderForFPS.objdbmlIssueOrderForFPSList.FirstOrDefault();

                // The indent list is taken by reference from the result, so the grid and the
                // copies below start from the same rows.
                objdbmlIssueOrderIndent = objreturndbmlIssueOrderForFPS.objdbmlIssueOrderIndentList;

                
                // The challan row is null when the result has no challan; the check before the
                // global copy handles that case.
                objdbmlIssueOrderChallanrow = objreturndbmlIssueOrderForFPS.objdbmlIssueOrderChallanList.FirstOrDefault();



                // Indents go into objdbmlIssueOrderList only when the header already has an issue
                // order number.
                if (objdbmlIssueOrderForFPSRow.IssueOrderNo!=null)
                {
                    GeneralColl<dbmlIssueOrderIndent>.CopyCollection(objdbmlIssueOrderIndent, objdbmlIssueOrderList);
                    
                }

                #region "Global Properties"
                //Global Properties
                GeneralColl<dbmlIssueOrderForFPS>.CopyObject(objdbmlIssueOrderForFPSRow, objGlobaldbmlIssueOrderForFPSRow);

                // The global indent collection gets its own copy of the loaded indent rows.
                GeneralColl<dbmlIssueOrderIndent>.CopyCollection(objdbmlIssueOrderIndent, objGlobaldbmlIssueOrderIndent);

                if (objdbmlIssueOrderChallanrow != null)
                {
                    GeneralColl<dbmlIssueOrderChallan>.CopyObject(objdbmlIssueOrderChallanrow, objGlobaldbmlIssueOrderChallanrow);
                }
                #endregion
                // Category and godown lookups are reloaded only after the header row is in place.
                BindCategory();
                GodownGetAll();


                // Challan and indent printing start enabled whenever indent rows exist, and
                // listIssueOrderIndentBkp, cleared above, receives a copy of those rows.
                if (objdbmlIssueOrderIndent != null && objdbmlIssueOrderIndent.Count > 0)
                {
                    IsEnabledBtnPrintChallan = true;

                    IsEnabledBtnPrintIndet = true;
                    GeneralColl<dbmlIssueOrderIndent>.CopyCollection(objdbmlIssueOrderIndent, listIssueOrderIndentBkp);
                }

              
              
               //child Users Control

                //Load ChallanData
                objucChallan.LoadChallanData(intPkIssueOrderId, intBusinessProcessId, objreturndbmlIssueOrderForFPS.objdbmlWorkFlowActivityView, objreturndbmlIssueOrderForFPS);
                // This overrides the empty challan row that ClearAll gave the child control, and
                // it runs after LoadChallanData.
                objucChallan.objdbmlIssueOrderChallanRow = objreturndbmlIssueOrderForFPS.objdbmlIssueOrderChallanList.FirstOrDefault();

                // Assigning the activity list before the Count check means a null list throws here
                // and ends up in the catch.
                objdbmlWorkFlowActivityView = objreturndbmlIssueOrderForFPS.objdbmlWorkFlowActivityView;
                //Set Work Flow
                if (objdbmlWorkFlowActivityView.Count > 0)
                {
                    // The first activity supplies the workflow id, status and user; UserId is
                    // passed through Convert.ToInt32.
                    objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId, intPkIssueOrderId, objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId, objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId, Convert.ToInt32(objdbmlWorkFlowActivityView.FirstOrDefault().UserId));

                    // The approve status allows printing the issue order only and turns off the challan and
                    // indent prints enabled above. The rights checks below can enable the challan
                    // print again.
                    if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetApproveStatus())
                    {
                        IsEnabledBtnPrintIssueOrder = true;
                        IsEnabledBtnPrintChallan = false;
                        IsEnabledBtnPrintIndet = false;
                    }
                }
               

                // Attachments are pointed at this document id and reloaded, and the tracking query
                // is cleared.
                objucAttachment.DocId = intPkIssueOrderId;
                objucAttachment.GetDocumentsByBPIdDocId(intBusinessProcessId, intPkIssueOrderId);
                objucTrack.DSQueryTrack = null;






                //Check Can be Access
                if (objdbmlWorkFlowActivityView.Count == 0)
                    return;
                
                // The workflow definition is the entry in objdbmlWorkFlow whose WorkFlowId matches
                // the first activity; if none matches it is null, and the PropertyId reads below
                // then throw into the catch.
                dbmlWorkFlow objUserFlowsAndRight = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault();


                //New User ? UnSubmit 
                if (objdbmlWorkFlowActivityView.FirstOrDefault().UserId == SecurityInfoClient.UserId)
                {
                    // For the assigned user on an open document, each element link present in
                    // objdbmlBPWFElementLinkView unlocks its own part: attachments, challan
                    // editing and issue order editing.
                    if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == Convert.ToInt32(CommonHardCodeFunctions.GetOpenStatus()))
                    {
                        if (objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == (CommonHardCodeFunctions.GetIssueOrderForFPSAttachmentElementId(intBusinessProcessId))).ToList().Count > 0)
                        {
                            objucAttachment.EnabledControl = true;
                        }

                        if (objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == (CommonHardCodeFunctions.GetIssueOrderForFPSBankDeatilElementId(intBusinessProcessId))).ToList().Count > 0)
                        {
                            objucChallan.IsEnabled = true;
                            objucChallan.IsEnabledBtnEditChallan = true;
                        }

                        if (objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == (CommonHardCodeFunctions.GetIssueOrderForFPSIssueOrderElementId(intBusinessProcessId))).ToList().Count > 0)
                        {
                            IsEnableIssueOrderMain = true;

                            IsEnabledBtnEditIssueOrder = true;

                        }

                        // This decides challan printing for the owner and overrides the earlier
                        // settings. Example: with flow property equal to the approve work type and
                        // the bank detail element linked, challan print is on and indent print is
                        // off; without that link, challan print is off and indent print keeps its
                        // earlier value.
                        if ( objUserFlowsAndRight.PropertyId == Convert.ToInt32(CommonHardCodeFunctions.GetApproveWorkTypeFlowId()) &&
                            objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == (CommonHardCodeFunctions.GetIssueOrderForFPSBankDeatilElementId(intBusinessProcessId))).ToList().Count > 0)
                        {
                            IsEnabledBtnPrintChallan = true;
                            IsEnabledBtnPrintIndet = false;
                        }
                        else
                        {
                            IsEnabledBtnPrintChallan = false;
                        }

                        // A final workflow type together with the bank detail link turns off both
                        // challan and indent printing.
                        if (objUserFlowsAndRight.PropertyId == Convert.ToInt32(CommonHardCodeFunctions.GetFinalWorkFlowTypeId()) &&
                            objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == (CommonHardCodeFunctions.GetIssueOrderForFPSBankDeatilElementId(intBusinessProcessId))).ToList().Count > 0)
                   
                        {
                            IsEnabledBtnPrintChallan = false;
                            IsEnabledBtnPrintIndet = false;
                        }

                        // The string key selects the action set shown by the button control:
                        // "Acceptsearch" for an open document, "holdchangestatus" on hold, and
                        // "submitsearch" for any other status.
                        objucButtonControl.EnableDisableActions("Acceptsearch");
                    }
                    else if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == Convert.ToInt32(CommonHardCodeFunctions.GetHoldStatus()))
                    {
                        objucButtonControl.EnableDisableActions("holdchangestatus");

                    }
                    else
                    {
                        objucButtonControl.EnableDisableActions("submitsearch");
                    }
                }
                else if (objdbmlWorkFlowActivityView.FirstOrDefault().UserId == 0)
                {
                    // An activity whose UserId is 0 gets the pending action set, and challan and
                    // issue order editing stay locked.
                    objucButtonControl.EnableDisableActions("Pendingsearch");

                    objucChallan.IsEnabled = false;
                    IsEnabledBtnEditIssueOrder = false;
                }
                else
                {
                    //Other User
                    objucButtonControl.EnableDisableActions("Othersearch");

                    // For any other user, challan printing follows the same approve-work-type and
                    // bank-detail rule as for the owner, but indent printing keeps the value set
                    // earlier.
                    if (objUserFlowsAndRight.PropertyId == Convert.ToInt32(CommonHardCodeFunctions.GetApproveWorkTypeFlowId()) &&
                        objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == (CommonHardCodeFunctions.GetIssueOrderForFPSBankDeatilElementId(intBusinessProcessId))).ToList().Count > 0)
                    {
                        IsEnabledBtnPrintChallan = true;
                    }
                    else
                    {
                        IsEnabledBtnPrintChallan = false;
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is shown with assembly, class and method names plus the message, and
                // execution returns to the caller normally.
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, (MethodBase.GetCurrentMethod().ReflectedType.Name.ToString()), (MethodBase.GetCurrentMethod().Name), ex.Message.ToString());
            }
        }

        /// <summary>
        /// Refreshes the id, header, challan and workflow from objreturndbmlIssueOrderForFPS
        /// without clearing state, copying globals or reloading indents, and then switches the
        /// buttons to the "accept" action set.
        /// </summary>
        private void SetSavedDocument()
        {
            try
            {
                // Attachments are enabled only when the header element is linked for this business
                // process.
                if (objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == (CommonHardCodeFunctions.GetIssueOrderForFPSHeaderElementId(intBusinessProcessId))).ToList().Count > 0)
                {
                    objucAttachment.EnabledControl = true;
                }

                // Like the search path, this needs at least one header row; an empty list throws
                // and is passed to the caller.
                intPkIssueOrderId = objreturndbmlIssueOrderForFPS.objdbmlIssueOrderForFPSList.FirstOrDefault().IssueOrderId;
               
                objdbmlIssueOrderForFPSRow = objreturndbmlIssueOrderForFPS.objdbmlIssueOrderForFPSList.FirstOrDefault();

               
                objdbmlIssueOrderChallanrow = objreturndbmlIssueOrderForFPS.objdbmlIssueOrderChallanList.FirstOrDefault();


                // There is no Count check here, so an empty activity list makes FirstOrDefault
                // return null and the WorkFlowId read below throws.
                objdbmlWorkFlowActivityView = objreturndbmlIssueOrderForFPS.objdbmlWorkFlowActivityView;
                //Set Work Flow
                objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId, intPkIssueOrderId, objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId, objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId, Convert.ToInt32(objdbmlWorkFlowActivityView.FirstOrDefault().UserId));

                objucButtonControl.EnableDisableActions("accept");
            }
            catch (Exception)
            {
                // A bare throw keeps the original stack trace, so unlike the other handlers in
                // this file, the caller must deal with the error.
                throw;
            }
        }


        /// <summary>
        /// Clear all
        /// </summary>
        private void ClearAll()
        {
            // Replaces the working rows and collections with new empty instances and clears the
            // attachment and tracking child controls; the global copies and
            // listIssueOrderIndentBkp are not touched here.
            try
            {
                dtMonth = null;
                objdbmlIssueOrderChallanrow = new dbmlIssueOrderChallan();
                objdbmlIssueOrderIndentRow = new dbmlIssueOrderIndent();
                objdbmlIssueOrderForFPSRow = new dbmlIssueOrderForFPS();
                objdbmlIssueOrderIndent = new ObservableCollection<dbmlIssueOrderIndent>();
                objucChallan.objdbmlIssueOrderChallanRow = new dbmlIssueOrderChallan();
                objdbmlWelfareInstitutionMonthalyAllocationViewList = new ObservableCollection<dbmlWelfareInstitutionMonthalyAllocationView>();



                objucAttachment.ClearDocuments();
                objucTrack.DSQueryTrack = null;
            
            
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, (MethodBase.GetCurrentMethod().ReflectedType.Name.ToString()), (MethodBase.GetCurrentMethod().Name), ex.Message.ToString());

            }
        }

        /// <summary>
        /// Reloads the payment mode lookup only when the command parameter is the string
        /// "lkpPaymentMode" and ignores any other value; a null parameter makes GetType throw,
        /// which the catch reports.
        /// </summary>
        private void oncmdRefreshlkp(object obj)
        {
            try
            {
                System.Type objType = obj.GetType();
                // The type is checked by its short name, so any type named String passes this
                // test.
                if (objType.Name == "String")
                {
                    if (obj.ToString() == "lkpPaymentMode")
                    {
                        PropertyGetByPropertyTypeIdPaymentMode();
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, (MethodBase.GetCurrentMethod().ReflectedType.Name.ToString()), (MethodBase.GetCurrentMethod().Name), ex.Message.ToString());
            }
        }

        /// <summary>
        /// Clears FPSNo and then runs the add setup for the matching business process; each branch
        /// calls IsRightsForAdd only when its id matches, because &amp;&amp; short-circuits. An id
        /// matching no branch leaves only FPSNo cleared.
        /// </summary>
        private void oncmdAdd(object obj)
        {
            try
            {
                FPSNo = string.Empty;
                if (intBusinessProcessId == 1111 && IsRightsForAdd())
                {
                    TabControlMainIndex = 0;
                    AddSetting();
                    EnableControlScheme = false;
                    StackPanelVisibilityForWelFare = Visibility.Hidden;
                    StackPanelVisibilityForTPDSAnnapurna = Visibility.Visible;
                    // Uses the first scheme category's SchemeTypeId; an empty category list makes
                    // FirstOrDefault return null and this line throw into the catch.
                    objdbmlIssueOrderForFPSRow.SchemeId = Convert.ToInt32(objdbmlSchemeCategory.FirstOrDefault().SchemeTypeId);

                    IsEnabledBtnPrintChallan = false;
                    IsEnabledBtnPrintIndet = false;

                    // Sends the string "txtFPSNo" through the default messenger with the token
                    // "IssueOrderForFPSViewModel", so only recipients registered with that token
                    // receive it.
                    Messenger.Default.Send("txtFPSNo", "IssueOrderForFPSViewModel");
                }
                if (intBusinessProcessId == 1113 && IsRightsForAdd())
                {
                    AddSetting();
                    // This branch also swaps the indent print buttons, showing the new one and
                    // hiding the old one.
                    VisibilitybtnPrintIndentNew = Visibility.Visible;
                    VisibilitybtnPrintIndent = Visibility.Hidden;
                    StackPanelVisibilityForWelFare = Visibility.Visible;
                    StackPanelVisibilityForTPDSAnnapurna = Visibility.Hidden;

                    EnableControlScheme = false;
                    // Finds the category whose SchemeTypeId equals the welfare scheme id from
                    // CommonHardCodeFunctions and stores that same id; when no category matches,
                    // the null result throws and the catch reports it.
                    objdbmlIssueOrderForFPSRow.SchemeId = Convert.ToInt32(objdbmlSchemeCategory.FirstOrDefault(a => a.SchemeTypeId == Convert.ToInt32(CommonHardCodeFunctions.GetDistinctSchemeCategoryViewGetBySchemeTypeIdsForFPSWelfreScheme())).SchemeTypeId);
                }
                if (intBusinessProcessId == 1228 && IsRightsForAdd())
                {
                    AddSetting();
                    StackPanelVisibilityForWelFare = Visibility.Hidden;
                    StackPanelVisibilityForTPDSAnnapurna = Visibility.Visible;

                    EnableControlScheme = false;

                    // Same lookup as the welfare branch, but it uses the Annapurna scheme id from
                    // CommonHardCodeFunctions.
                    objdbmlIssueOrderForFPSRow.SchemeId = Convert.ToInt32(objdbmlSchemeCategory.FirstOrDefault(a => a.SchemeTypeId == Convert.ToInt32(CommonHardCodeFunctions.GetDistinctSchemeCategoryViewGetBySchemeTypeIdsForFPSAnnapurnaScheme())).SchemeTypeId);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, (MethodBase.GetCurrentMethod().ReflectedType.Name.ToString()), (MethodBase.GetCurrentMethod().Name), ex.Message.ToString());
            }
        }
        /// <summary>
        /// Mirrors the add handler, checking IsRightsForEdit and calling EditSetting; here SchemeId
        /// is set before EditSetting runs, while the add handler sets it after AddSetting.
        /// </summary>
        private void oncmdEdit(object obj)
        {
            try
            {
                if (intBusinessProcessId == 1111 && IsRightsForEdit())
                {
                    EnableControlScheme = false;
                    // As in the add path, an empty category list makes this line throw and the
                    // catch reports it.
                    objdbmlIssueOrderForFPSRow.SchemeId = Convert.ToInt32(objdbmlSchemeCategory.FirstOrDefault().SchemeTypeId);
                    EditSetting();
                    StackPanelVisibilityForWelFare = Visibility.Hidden;
                    StackPanelVisibilityForTPDSAnnapurna = Visibility.Visible;
                }
                if (intBusinessProcessId == 1113 && IsRightsForEdit())
                {
                    EnableControlScheme = false;
                    // When no category matches the welfare scheme id, the null result throws here
                    // before EditSetting runs, so the edit setup is skipped.
                    objdbmlIssueOrderForFPSRow.SchemeId = Convert.ToInt32(objdbmlSchemeCategory.FirstOrDefault(a => a.SchemeTypeId == Convert.ToInt32(CommonHardCodeFunctions.GetDistinctSchemeCategoryViewGetBySchemeTypeIdsForFPSWelfreScheme())).SchemeTypeId);
                    EditSetting();
                    StackPanelVisibilityForWelFare = Visibility.Visible;
                    StackPanelVisibilityForTPDSAnnapurna = Visibility.Hidden;
                }
                if (intBusinessProcessId == 1228 && IsRightsForEdit())
                {
                    EnableControlScheme = false;
                    // The Annapurna lookup has the same rule: no matching category means an
                    // exception and no EditSetting call.
                    objdbmlIssueOrderForFPSRow.SchemeId = Convert.ToInt32(objdbmlSchemeCategory.FirstOrDefault(a => a.SchemeTypeId == Convert.ToInt32(CommonHardCodeFunctions.GetDistinctSchemeCategoryViewGetBySchemeTypeIdsForFPSAnnapurnaScheme())).SchemeTypeId);
                    EditSetting();
                    StackPanelVisibilityForWelFare = Visibility.Hidden;
                    StackPanelVisibilityForTPDSAnnapurna = Visibility.Visible;
                }
            }
            catch (Exception ex)
            {
                // Edit failures are shown in a message box the same way as in the other command
                // handlers.
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, (MethodBase.GetCurrentMethod().ReflectedType.Name.ToString()), (MethodBase.GetCurrentMethod().Name), ex.Message.ToString());
            }
        }
        #endregion
    }
}
