/*
 * Handles the payment-process screen's grid keys, its asynchronous service replies and its Prism
 * navigation hooks. OnNavigatedTo reads the navigation parameters into intBusinessProcessId,
 * intNavPaymentProcessHeaderId and CurrentItem, then starts loading. The completion handlers then
 * fill the shared bound fields, such as the rights list, the workflow activity and the lookup
 * lists. Each handler reads e.Result and, when objdbmlStatus.StatusId is 1, stores the payload;
 * otherwise it shows the service's status text. Exceptions go to ExceptionHandleClass with the
 * assembly, class and method names. Workflow replies update the button control, the workflow
 * control and the rights, in that order, before showing a confirmation message.
 */
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Prism.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Input;
using System.Collections.ObjectModel;
using System.Windows;
using CommodityModule.Views;
using System.Windows.Threading;
using Common;
using DevExpress.Xpf.Grid;
using Common.SmartePDSService;
using GalaSoft.MvvmLight.Messaging;

namespace CommodityModule.ViewModels
{
    public partial class PaymentProcessViewModel : VMbase, IConfirmNavigationRequest
    {
        #region Feild
        /// <summary>
        /// Handles keys on the payment reference grid, and only when propGrdPayRef is the grid
        /// named "grdPaymentReference". Escape discards the row being added, and only while
        /// blnEscap is set. Return commits the edit when the caret sits in the AdjustmentAmount
        /// column of the last visible row. For example, with VisibleRowCount 5, focused row handle
        /// 4 commits and handle 3 does not.
        /// </summary>
        private void oncmdPreviewKeyDownPayRefe(KeyEventArgs obj)
        {
            try
            {
                // A null event argument is ignored rather than reaching the Key checks below.
                if (obj == null)
                    return;
                if (obj.Key == Key.Escape)
                {
                    if (propGrdPayRef != null && propGrdPayRef.Name == "grdPaymentReference")
                    {
                        // blnEscap must be set elsewhere for Escape to act, so Escape on a row
                        // that is already saved does nothing here.
                        if (blnEscap)
                        {
                            if (rowPaymentProcessDetail != null)
                            {
                                // Both flags are cleared before the row is removed, so a second
                                // Escape does not try to remove another row.
                                blnEscap = false;
                                blnGridStatus = false;

                                // After the row is removed, the list is copied into
                                // listGlobalPaymentProcessDetail. Then a new ObservableCollection
                                // is filled back from that copy, so listPaymentProcessDetail ends
                                // up as a new instance holding the remaining rows.
                                listPaymentProcessDetail.Remove(rowPaymentProcessDetail);
                                GeneralColl<dbmlPaymentProcessDetail>.CopyCollection(listPaymentProcessDetail, listGlobalPaymentProcessDetail);
                                listPaymentProcessDetail = new ObservableCollection<dbmlPaymentProcessDetail>();
                                GeneralColl<dbmlPaymentProcessDetail>.CopyCollection(listGlobalPaymentProcessDetail, listPaymentProcessDetail);
                            }
                        }
                    }
                }
                if (obj.Key == Key.Return)
                {
                    if (propGrdPayRef != null && propGrdPayRef.Name == "grdPaymentReference")
                    {
                        if (propGrdPayRef.View != null)
                        {
                            // The column is compared by reference against the grid's own
                            // AdjustmentAmount column object, not by name.
                            if (propGrdPayRef.CurrentColumn == propGrdPayRef.Columns["AdjustmentAmount"])
                            {
                                // Focused row handles start at zero, so VisibleRowCount - 1 is the
                                // last visible row.
                                if (propGrdPayRef.View.FocusedRowHandle == propGrdPayRef.VisibleRowCount - 1)
                                {
                                    propGrdPayRef.View.CommitEditing(true, true);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure is shown in a message box built from the assembly name, the
                // declaring type, the method name and the exception message, and is not rethrown.
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());

            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// comapreand get record by WorkFlow BusinessProcessId and Sequence
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WorkFlowGetByBPIdCompleted(object sender, WorkFlowGetByBPIdCompletedEventArgs e)
        {
            // Loads the workflow steps for the business process and finds the one with the highest
            // Sequence. It uses that step's WorkFlowId to set the buttons and load the element
            // rights, then loads the navigated document if there is one.
            try
            {
                // Stays 0 when the service returns no workflow steps; in that case the rights and
                // button setup are skipped.
                int docstatus = 0;
                returndbmlBPWFElementLinkView objreturndbmlBPWFElementLinkView;
                returndbmlWorkFlow objreturndbmlWorkFlow = e.Result;
                // StatusId 1 is the success value checked by every handler here; any other value
                // takes the error branch.
                if (objreturndbmlWorkFlow != null && objreturndbmlWorkFlow.objdbmlStatus.StatusId == 1)
                {
                    objdbmlWorkFlow = objreturndbmlWorkFlow.objdbmlWorkFlow;

                    // FOR GET MAX SEQUENCE FROM WORKFLOW... 

                    if (objreturndbmlWorkFlow.objdbmlWorkFlow != null && objreturndbmlWorkFlow.objdbmlWorkFlow.Count > 0)
                    {
                        // Takes the WorkFlowId of the step with the largest Sequence. For steps
                        // with sequences 1, 2 and 3, this is the step with Sequence 3. If several
                        // steps share the maximum, the first one in list order wins. The list is
                        // known to be non-empty here, so FirstOrDefault finds a match.
                        docstatus = objreturndbmlWorkFlow.objdbmlWorkFlow.Where(itm => itm.Sequence == objreturndbmlWorkFlow.objdbmlWorkFlow.Max(seq => seq.Sequence)).FirstOrDefault().WorkFlowId;

                        // This Agent call returns its result directly, unlike the event-based
                        // completions in this file, so the rights are known before the next lines
                        // run.
                        objreturndbmlBPWFElementLinkView = Agent.ElementsRightsViewGetByBPIdWorkFlowIdOfficeIdUserId(intBusinessProcessId, docstatus);

                        // The buttons are set from the same business process and workflow id that
                        // the rights were requested for.
                        objucButtonControl.EnableDisableActionsPageLoad(intBusinessProcessId, docstatus);

                        // On success, the same rights list goes into objdbmlBPWFElementLinkView
                        // and objdbmlBPWFElementLinkViewForAdd.
                        if (objreturndbmlBPWFElementLinkView != null && objreturndbmlBPWFElementLinkView.objdbmlStatus.StatusId == 1)
                        {
                            // Setting List of BusinessProcess Status...

                            objdbmlBPWFElementLinkView = objreturndbmlBPWFElementLinkView.objdbmlBPWFElementLinkView;


                            // 2015-04-20: For Getting Rights
                            objdbmlBPWFElementLinkViewForAdd = objreturndbmlBPWFElementLinkView.objdbmlBPWFElementLinkView;
                        }
                        else
                        {
                            // isBusy is cleared and the status text is shown; a fixed message
                            // replaces it when the rights reply itself is null.
                            isBusy = false;
                            commonStatic.MessageBoxError(objreturndbmlBPWFElementLinkView != null ? objreturndbmlBPWFElementLinkView.objdbmlStatus.Status : "Unable to load element rights.");
                        }

                    }

                    // The saved document loads only when navigation supplied a DocId above zero.
                    // This runs even when the workflow list was empty.
                    if (intNavPaymentProcessHeaderId > 0)
                    {
                        GetPaymentProcessDeatilByAckId();
                    }
                }
                else
                {
                    // The busy indicator is cleared only on this failure path; the success path
                    // leaves isBusy as it is.
                    isBusy = false;
                    commonStatic.MessageBoxError(objreturndbmlWorkFlow.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                    MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name,
                    ex.Message.ToString());

            }
            finally
            {

            }

        }


        /// <summary>
        /// Handles the reply after a new workflow activity is saved. On success it stores the
        /// activity and refreshes the element links, then disables the payment order reference. It
        /// then branches on strSubmitOperation, set before the call, to update the UI for a submit,
        /// a status change or a release. In every success case it then reloads the search list.
        /// </summary>
        private void WorkFlowActivityInsertCompleted(object sender, WorkFlowActivityInsertCompletedEventArgs e)
        {
            try
            {
                // The reply wraps the activity rows and a status object; the rows are read below
                // through FirstOrDefault.
                returndbmlWorkFlowActivity objreturndbmlWorkFlowActivity = e.Result;

                if (objreturndbmlWorkFlowActivity != null && objreturndbmlWorkFlowActivity.objdbmlStatus.StatusId == 1)
                {
                    //Assignment...

                    objdbmlWorkFlowActivityView = objreturndbmlWorkFlowActivity.objdbmlWorkFlowActivity;

                    //Refreshing WorkFlowElementLink
                    RefreshWorkFlowElementLink();
                    // This runs before the switch, so the reference is disabled for every
                    // operation, including values that match no case.
                    DisablePaymentOrderReference();
                    // The match ignores case. A value that matches none of the three labels skips
                    // the switch but still stores the activity and reloads the search list.
                    switch (strSubmitOperation.ToLower())
                    {
                        // Submit closes the submit window, switches the buttons to the submitted
                        // state, and points the workflow control at the first activity row's
                        // document, workflow, status and user, before the rights are recalculated.
                        case "submit":
                            {
                                // The window is closed first, so the success message appears over
                                // the main view.
                                ShowSubmitWindow(false);
                                objucButtonControl.EnableDisableActions("submit");
                                // The first activity row supplies all four ids, so the reply is
                                // expected to hold at least one row.
                                objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId,
                                                    objdbmlWorkFlowActivityView.FirstOrDefault().DocId,
                                                    objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId,
                                                    objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId,
                                                    objdbmlWorkFlowActivityView.FirstOrDefault().UserId);

                                // The success message is shown before SetRightsAfterChangeStatus
                                // runs.
                                commonStatic.MessageBoxInformation("Application Submitted Successfully!");

                                // Calling to Settings Rights after Submit...
                                SetRightsAfterChangeStatus();
                            }
                            break;

                        // A status change picks one of two button sets, depending on whether the
                        // new status is the hold status.
                        case "changestatus":
                            {
                                ShowChangeStatusWindow(false);

                                // The first activity row's StatusPropertyId is compared with the
                                // hold status value from CommonHardCodeFunctions.
                                if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetHoldStatus())
                                {
                                    // The hold status gets the "holdchangestatus" buttons, and
                                    // every other status gets "activechangestatus".
                                    objucButtonControl.EnableDisableActions("holdchangestatus");
                                }
                                else
                                {
                                    objucButtonControl.EnableDisableActions("activechangestatus");
                                }
                                commonStatic.MessageBoxInformation("Application Status Changed Successfully!");

                                // Calling to Settings Rights after change status...
                                SetRightsAfterChangeStatus();
                            }
                            break;

                        // Release does the same button and workflow control update as submit,
                        // without closing a window first.
                        case "release":
                            {

                                objucButtonControl.EnableDisableActions("release");
                                objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId,
                                                    objdbmlWorkFlowActivityView.FirstOrDefault().DocId,
                                                    objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId,
                                                    objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId,
                                                    objdbmlWorkFlowActivityView.FirstOrDefault().UserId);

                                commonStatic.MessageBoxInformation("Application Released Successfully!");

                                // Calling to Settings Rights after Release...
                                SetRightsAfterChangeStatus();
                            }
                            break;
                    }

                    // Refreshing Searched Prerecord List.
                    objPaymentProcessSearchView.PaymentProcessViewGetByBPId();
                }
                else
                {
                    // On failure only the status text is shown; the activity field and the buttons
                    // keep their earlier state.
                    commonStatic.MessageBoxError(objreturndbmlWorkFlowActivity.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                    MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                    MethodBase.GetCurrentMethod().Name,
                    ex.Message.ToString());

            }
            finally
            {

            }

        }

        /// <summary>
        /// Handles the reply after an existing workflow activity is edited, which this handler
        /// treats as an acceptance. It stores the activity and sets the "accept" buttons. When rows
        /// came back, it refreshes the links, the workflow control and the rights.
        /// </summary>
        private void WorkFlowActivityEditCompleted(object sender, WorkFlowActivityEditCompletedEventArgs e)
        {
            try
            {
                returndbmlWorkFlowActivity objreturndbmlWorkFlowActivity = e.Result;

                if (objreturndbmlWorkFlowActivity != null && objreturndbmlWorkFlowActivity.objdbmlStatus.StatusId == 1)
                {
                    objdbmlWorkFlowActivityView = objreturndbmlWorkFlowActivity.objdbmlWorkFlowActivity;
                    // The accept button state is applied before the null check, so it applies even
                    // when no activity rows came back.
                    objucButtonControl.EnableDisableActions("accept");
                    if (objdbmlWorkFlowActivityView != null)
                    {
                        //Refreshing WorkFlowElementLink
                        RefreshWorkFlowElementLink();

                        // The workflow control is pointed at the first activity row's document,
                        // workflow, status and user.
                        objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId,
                                                objdbmlWorkFlowActivityView.FirstOrDefault().DocId,
                                                objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId,
                                                objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId,
                                                objdbmlWorkFlowActivityView.FirstOrDefault().UserId);

                        // Calling to Settings Rights after Accepted...
                        SetRightsAfterChangeStatus();

                    }
                    // The acceptance message is shown on every successful reply, even when the
                    // activity list was null.
                    commonStatic.MessageBoxInformation("Application Accepted Successfully!");
                }
                else
                {
                    // A failed edit only reports the status; no UI state changes.
                    commonStatic.MessageBoxError(objreturndbmlWorkFlowActivity.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                    MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                    MethodBase.GetCurrentMethod().Name,
                    ex.Message.ToString());

            }
            finally
            {

            }
        }

        /// <summary>
        /// Loads a saved payment process document. It stores the whole reply in
        /// objreturndbmlPaymentProcess and sets the buttons and rights from the document's current
        /// workflow step. It then calls SetSearchedDocument and BindCategory.
        /// </summary>
        private void PaymentProcessGetByPaymentProcessIdCompleted(object sender, PaymentProcessGetByPaymentProcessIdCompletedEventArgs e)
        {
            try
            {
                // isBusy is cleared at the start and again in finally, so the busy state ends on
                // success, failure and exception.
                isBusy = false;
                returndbmlPaymentProcess objreturndbmlPaymentProcessResult = e.Result;
                returndbmlBPWFElementLinkView objreturndbmlBPWFElementLinkView;
                if (objreturndbmlPaymentProcessResult.objdbmlStatus.StatusId == 1)
                {
                    // The whole reply object is kept, not only its payload.
                    objreturndbmlPaymentProcess = objreturndbmlPaymentProcessResult;
                    //Added  16-jul-2016


                    if (objreturndbmlPaymentProcess.objdbmlWorkFlowActivityView != null)
                    {
                        // The document's first workflow activity row gives the WorkFlowId for the
                        // buttons and the rights. This differs from WorkFlowGetByBPIdCompleted,
                        // which uses the step with the highest sequence.
                        objucButtonControl.EnableDisableActionsPageLoad(intBusinessProcessId, objreturndbmlPaymentProcess.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId);
                        objreturndbmlBPWFElementLinkView = Agent.ElementsRightsViewGetByBPIdWorkFlowIdOfficeIdUserId(intBusinessProcessId, objreturndbmlPaymentProcess.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId); ;

                        if (objreturndbmlBPWFElementLinkView != null && objreturndbmlBPWFElementLinkView.objdbmlStatus.StatusId== 1)
                        {
                            // Setting List of BusinessProcess Status...

                            objdbmlBPWFElementLinkView = objreturndbmlBPWFElementLinkView.objdbmlBPWFElementLinkView;

                        }
                        else
                        {
                            // Falls back to a fixed message when the rights reply itself is null.
                            commonStatic.MessageBoxError(objreturndbmlBPWFElementLinkView != null ? objreturndbmlBPWFElementLinkView.objdbmlStatus.Status : "Unable to load element rights.");
                        }

                    }
                    // These two calls run only after a successful reply has been stored in
                    // objreturndbmlPaymentProcess, and they run whether or not the activity rows
                    // were present.
                    SetSearchedDocument();
                    BindCategory();
                }
                else
                {
                    commonStatic.MessageBoxError(objreturndbmlPaymentProcessResult.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                    MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                    MethodBase.GetCurrentMethod().Name,
                    ex.Message.ToString());

            }
            finally
            {
                isBusy = false;
            }
        }
        /// <summary>
        /// Stores the allocation rows returned for an allocation and effective date.
        /// </summary>
        private void GOIAllocationPaymentProcessViewGetByGOIAllocationIdWefDateCompleted(object sender, GOIAllocationPaymentProcessViewGetByGOIAllocationIdWefDateCompletedEventArgs e)
        {
            try
            {
                returndbmlGOIAllocationPaymentProcessView objreturndbmlGOIAllocationPaymentProcessView = e.Result;
                if (objreturndbmlGOIAllocationPaymentProcessView.objdbmlStatus.StatusId == 1)
                {
                    // A successful load replaces listPaymentProcessDetail with a new empty
                    // collection, so detail rows entered earlier are discarded.
                    listPaymentProcessDetail = new ObservableCollection<dbmlPaymentProcessDetail>();
                    listGOIAllocationPaymentProcessView = objreturndbmlGOIAllocationPaymentProcessView.objGOIAllocationPaymentProcessView;
                }
                else
                {
                    commonStatic.MessageBoxError(objreturndbmlGOIAllocationPaymentProcessView.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                    MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                    MethodBase.GetCurrentMethod().Name,
                    ex.Message.ToString());

            }
            finally
            {

            }

        }
        /// <summary>
        /// Stores the commodity list for the screen's lookups; a failed reply leaves the earlier
        /// list in place.
        /// </summary>
        private void CommodityGetAllCompleted(object sender, CommodityGetAllCompletedEventArgs e)
        {
            try
            {
                returndbmlCommodity objreturndbmlCommodity = e.Result;

                if (objreturndbmlCommodity != null && objreturndbmlCommodity.objdbmlStatus.StatusId == 1)
                {
                    objdbmlCommodityList = objreturndbmlCommodity.objdbmlCommodity;
                }
                else
                {
                    commonStatic.MessageBoxError(objreturndbmlCommodity.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                    MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                    MethodBase.GetCurrentMethod().Name,
                    ex.Message.ToString());

            }
        }
        /// <summary>
        /// Stores the unit-of-measure list in objdbmlUOMList; a failed reply leaves the earlier
        /// list in place.
        /// </summary>
        private void UOMGetAllCompleted(object sender, UOMGetAllCompletedEventArgs e)
        {
            try
            {
                returndbmlUOM objreturndbmlUOM = e.Result;

                if (objreturndbmlUOM != null && objreturndbmlUOM.objdbmlStatus.StatusId == 1)
                {
                    objdbmlUOMList = objreturndbmlUOM.objdbmlUOM;
                }
                else
                {
                    commonStatic.MessageBoxError(objreturndbmlUOM.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                    MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                    MethodBase.GetCurrentMethod().Name,
                    ex.Message.ToString());

            }
        }
        /// <summary>
        /// Stores the distinct scheme categories.
        /// </summary>
        private void DistinctSchemeCategoryViewGetBySchemeTypeIdsInListCompleted(object sender, DistinctSchemeCategoryViewGetBySchemeTypeIdsInListCompletedEventArgs e)
        {
            try
            {
                returndbmlDistinctSchemeCategory objreturndbmlDistinctSchemeCategory = e.Result;
                if (objreturndbmlDistinctSchemeCategory != null && objreturndbmlDistinctSchemeCategory.objdbmlStatus.StatusId == 1)
                {
                    // The empty collection is replaced at once by one of the branches below.
                    objdbmlSchemeCategory = new ObservableCollection<dbmlSchemeCategory>();
                    // The 1093 branch, the 1224 branch and the default branch each assign the
                    // service's list unchanged, so the stored value does not depend on
                    // intBusinessProcessId.
                    if (intBusinessProcessId == 1093) // TPDS
                    {
                        objdbmlSchemeCategory = objreturndbmlDistinctSchemeCategory.objdbmlSchemeCategory;
                    }
                    else if (intBusinessProcessId == 1224) // UPA
                    {
                        objdbmlSchemeCategory = objreturndbmlDistinctSchemeCategory.objdbmlSchemeCategory;
                    }
                    else
                    {
                        objdbmlSchemeCategory = objreturndbmlDistinctSchemeCategory.objdbmlSchemeCategory;
                    }
                }
                else
                {
                    // The busy flag is cleared only on failure here.
                    isBusy = false;
                    commonStatic.MessageBoxError(objreturndbmlDistinctSchemeCategory.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                    MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                    MethodBase.GetCurrentMethod().Name,
                    ex.Message.ToString());

            }
        }
        /// <summary>
        /// Stores the scheme-category rows. For business process 1093 it also rebuilds
        /// objdbmlCommodityCategory from them.
        /// </summary>
        private void CommodityCategoryGetBySchemeTypeIdsInListCompleted(object sender, CommodityCategoryGetBySchemeTypeIdsInListCompletedEventArgs e)
        {
            try
            {
                returndbmlCommodityCategory objreturndbmlCommodityCategory = e.Result;
                if (objreturndbmlCommodityCategory != null && objreturndbmlCommodityCategory.objdbmlStatus.StatusId == 1)
                {
                    objdbmlSchemeCategoryView = new ObservableCollection<dbmlSchemeCategoryView>();
                    // Only this branch rebuilds objdbmlCommodityCategory. The other branches, and
                    // an empty reply, leave that collection as it was.
                    if (intBusinessProcessId == 1093) // TPDS
                    {
                        objdbmlSchemeCategoryView = objreturndbmlCommodityCategory.objdbmlSchemeCategoryView;
                        if (objdbmlSchemeCategoryView != null && objdbmlSchemeCategoryView.Count > 0)
                        {
                            objdbmlCommodityCategory = new ObservableCollection<dbmlCommodityCategory>();
                            // Keeps the rows whose SchemeTypeId equals the value from
                            // CommonHardCodeFunctions, parsed to an int. Each kept row becomes one
                            // category entry.
                            foreach (dbmlSchemeCategoryView item in objdbmlSchemeCategoryView.Where(a => a.SchemeTypeId == Convert.ToInt32(CommonHardCodeFunctions.GetDistinctSchemeCategoryViewGetBySchemeTypeIdsTPDS())).ToList())
                            {
                                // CategoryId is a nullable field, and .Value throws when it is
                                // empty. The catch below would then report the error, and the
                                // categories added so far stay in the collection.
                                objdbmlCommodityCategory.Add(new dbmlCommodityCategory() { CategoryId = item.CategoryId.Value, Category = item.Category });
                            }
                        }
                    }
                    else if (intBusinessProcessId == 1224) // UPA
                    {
                        objdbmlSchemeCategoryView = objreturndbmlCommodityCategory.objdbmlSchemeCategoryView;
                    }
                    else
                    {
                        objdbmlSchemeCategoryView = objreturndbmlCommodityCategory.objdbmlSchemeCategoryView;
                    }

                }
                else
                {
                    // Only the failure path clears isBusy.
                    isBusy = false;
                    commonStatic.MessageBoxError(objreturndbmlCommodityCategory.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                    MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                    MethodBase.GetCurrentMethod().Name,
                    ex.Message.ToString());

            }
        }

        /// <summary>
        /// Stores the property list from the reply in listProperty. isBusy is cleared at the start
        /// and again in finally.
        /// </summary>
        private void PropertiesGetByPropertyTypeCompleted(object sender, PropertiesGetByPropertyTypeIdCompletedEventArgs e)
        {
            try
            {
                isBusy = false;
                returndbmlProperties objreturndbmlProperties = e.Result;
                // The reply is read without a null check; any exception is caught and reported
                // below.
                if (objreturndbmlProperties.objdbmlStatus.StatusId == 1)
                {
                    listProperty = objreturndbmlProperties.objdbmlProperties;
                }
                else
                {
                    commonStatic.MessageBoxError(objreturndbmlProperties.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                    MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                    MethodBase.GetCurrentMethod().Name,
                    ex.Message.ToString());

            }
            finally
            {
                isBusy = false;
            }
        }
        /// <summary>
        /// Stores the authority order list from the reply in listdbmlAuthorityOrder. The busy state
        /// is cleared the same way as in the properties handler.
        /// </summary>
        private void AuthorityOrderGetAllCompleted(object sender, AuthorityOrderGetAllCompletedEventArgs e)
        {
            try
            {
                isBusy = false;
                returndbmlAuthorityOrder objreturndbmlAuthorityOrder = e.Result;
                if (objreturndbmlAuthorityOrder.objdbmlStatus.StatusId == 1)
                {
                    listdbmlAuthorityOrder = objreturndbmlAuthorityOrder.objdbmlAuthorityOrder;
                }
                else
                {
                    commonStatic.MessageBoxError(objreturndbmlAuthorityOrder.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                    MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                    MethodBase.GetCurrentMethod().Name,
                    ex.Message.ToString());

            }
            finally
            {
                isBusy = false;
            }
        }

        #endregion

        #region interface
        /// <summary>
        /// Gives the view the request it raises to show the navigation confirmation dialog.
        /// </summary>
        public IInteractionRequest NavigationInteractionRequest
        {
            get { return navigationInteractionRequest; }
        }

        /// <summary>
        /// Decides whether leaving the view asks the user first; the setter raises PropertyChanged
        /// so bindings update.
        /// </summary>
        public bool ConfirmNavigation
        {
            get
            {
                return _confirmNavigation;
            }
            set
            {
                _confirmNavigation = value;
                RaisePropertyChanged<bool>(() => this.ConfirmNavigation);
            }
        }

        /// <summary>
        /// Prism calls this before leaving the view. When confirmation is off, navigation goes
        /// ahead at once. Otherwise a dialog is raised, and the user's Confirmed answer is passed
        /// to continuationCallback.
        /// </summary>
        public void ConfirmNavigationRequest(NavigationContext navigationContext, Action<bool> continuationCallback)
        {
            if (!ConfirmNavigation)
            {
                continuationCallback(true);
            }
            else
            {
                navigationInteractionRequest.Raise(new Confirmation() { Content = "Proceed with navigation?", Title = "Confirm Navigation" },
                                                     c => continuationCallback(c.Confirmed));
            }
        }

        /// <summary>
        /// Prism reuses this view instance only when the BusinessProcessId parameter matches
        /// CurrentItem's id. For example, CurrentItem 1093 and parameter "1093" return true.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            bool result = false;

            // A missing parameter gives null. Convert.ToInt32(null) returns 0, and a non-numeric
            // value throws FormatException.
            string id = navigationContext.Parameters["BusinessProcessId"];

            // Before the first navigation CurrentItem is null, so the answer is false and no reuse
            // happens.
            if (CurrentItem != null)
                if (CurrentItem.BusinessProcessId == Convert.ToInt32(id))
                {
                    result = true;
                }
            return result;
        }

        /// <summary>
        /// Nothing is saved or released when leaving the view.
        /// </summary>
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        /// <summary>
        /// Sets the screen up for the business process named in the navigation parameters. It
        /// starts the lookup loads, records the document id, resolves CurrentItem and the title,
        /// and wires the commands. It then loads the document when an id was given. Navigation
        /// without a BusinessProcessId changes nothing.
        /// </summary>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            string id = navigationContext.Parameters["BusinessProcessId"];

            if (!string.IsNullOrEmpty(id))
            {
                int nid;
                // If the id does not parse, nid stays 0 and 0 becomes the business process id.
                int.TryParse(id, out nid);

                intBusinessProcessId = nid;

                // These two calls run before intNavPaymentProcessHeaderId is updated from DocId.
                BusinessProcessWise();
                GOIAllocationViewGetByBPId();

                // A missing or empty DocId gives 0, which later means there is no saved document
                // to load.
                intNavPaymentProcessHeaderId = String.IsNullOrEmpty(navigationContext.Parameters["DocId"]) ? 0 : Convert.ToInt32(navigationContext.Parameters["DocId"]);

                // The process is looked up in the shared commonStatic.dbmlBusinessProcessList; the
                // lines below read CurrentItem's titles.
                CurrentItem = Common.commonStatic.dbmlBusinessProcessList.FirstOrDefault(a => a.BusinessProcessId == nid);
                RaisePropertyChanged("CurrentItem");


                // This parameter-based title is always replaced by one of the assignments below.
                ViewTitle = Convert.ToString(navigationContext.Parameters["ViewTitleHin"]) + "  " + Convert.ToString(navigationContext.Parameters["ViewTitleEng"]);

                // When both titles are set, the title is the Hindi title, two spaces, then the
                // English title.
                if (!String.IsNullOrEmpty(CurrentItem.ViewTitleHindi) && !String.IsNullOrEmpty(CurrentItem.ViewTitle))
                {
                    ViewTitle = Convert.ToString(CurrentItem.ViewTitleHindi) + "  " + Convert.ToString(CurrentItem.ViewTitle);
                }
                else
                {
                    // Otherwise the first non-empty value is used. For example, with no Hindi
                    // title and an English title set, only the English title is shown. With
                    // neither set, BusinessProcessName is shown.
                    ViewTitle = !string.IsNullOrEmpty(CurrentItem.ViewTitleHindi) ? Convert.ToString(CurrentItem.ViewTitleHindi) :
                                !string.IsNullOrEmpty(CurrentItem.ViewTitle) ? Convert.ToString(CurrentItem.ViewTitle) : CurrentItem.BusinessProcessName;

                }

                // Commands are wired after CurrentItem and the ids are set.
                InitializeCommands();
                // The document loads here only when objucTrack exists and a DocId above zero was
                // given. WorkFlowGetByBPIdCompleted makes the same call when the header id is
                // above zero.
                if (objucTrack != null && intNavPaymentProcessHeaderId > 0)
                {
                    GetPaymentProcessDeatilByAckId();
                }
                // isBusy is cleared even though the service calls started above may still be
                // running.
                isBusy = false;
            }

        }
        #endregion
    }
}
