/*
 * Handles the Delete key on the release-order screen's detail and monthly grids, the completion
 * callbacks of its service requests, and Prism navigation. Each completion callback treats
 * objdbmlStatus.StatusId == 1 as success; otherwise it shows objdbmlStatus.Status in an error box.
 * The workflow callbacks store workflow or activity rows, fetch element rights through Agent using
 * the business process and workflow ids, and set button states on objucButtonControl. The
 * workflow-by-process callback then loads the document when intNavReleaseOrderHeaderId is
 * positive. The lookup callbacks fill the commodity, godown, unit and category lists the screen
 * binds to. The two delete handlers keep each visible list in step with its listGlobal copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using Common;
using Common.SmartePDSService;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using Microsoft.Practices.Prism.Regions;
using System.Windows.Input;

namespace CommodityModule.ViewModels
{
    public partial class NewReleaseOrderViewModel : VMbase, IConfirmNavigationRequest, INavigationAware
    {
        #region Events

        #region Action Events

        #region  private void oncmdKeyDown(KeyEventArgs e)

        /// <summary>
        /// Runs on a key press routed from the view. A detail row is removed only for a Delete on
        /// the grid named grdReleaseOrderDetail, with a row selected and the header in add or edit
        /// mode. Any other key, grid or mode falls through with no effect and no prompt.
        /// </summary>
        private void oncmdKeyDown(KeyEventArgs e)
        {
            try
            {
                if (e != null)
                {
                    // propGrd is the grid that raised the key. Its name picks which list the
                    // delete applies to. The monthly grid is checked by name in
                    // oncmdKeyDownIndentDetail.
                    if (propGrd != null && propGrd.Name == "grdReleaseOrderDetail")
                    {
                        if (e.Key == Key.Delete)
                        {
                            if (rowReleaseOrderDetail != null)
                            {
                                // With neither IsAddHeader nor IsEditHeader set, the key does
                                // nothing and the user sees no message.
                                if (IsAddHeader || IsEditHeader)
                                {
                                    // A detail row can be removed only when no monthly row carries
                                    // its ReleaseOrderDetailId. For example, if the selected row
                                    // has id 12 and one monthly row also has 12, Count() is 1 and
                                    // the linked-record message is shown instead.
                                    if (listReleaseOrderMonthlyDetail.Where(a => a.ReleaseOrderDetailId == rowReleaseOrderDetail.ReleaseOrderDetailId).Count() == 0)
                                    {
                                        if (commonStatic.MessageBoxConfirmation("Do You Want to Delete") == MessageBoxResult.Yes)
                                        {
                                            // Removal happens only after a Yes answer; any other
                                            // answer leaves the list unchanged.
                                            listReleaseOrderDetail.Remove(rowReleaseOrderDetail);

                                            blnGridStatus = false;
                                            // The trimmed list is copied into
                                            // listGlobalReleaseOrderDetail. listReleaseOrderDetail
                                            // is then replaced by a new ObservableCollection
                                            // filled from the global list, so the grid ends up
                                            // bound to a new instance.
                                            GeneralColl<dbmlReleaseOrderDetail>.CopyCollection(listReleaseOrderDetail, listGlobalReleaseOrderDetail);
                                            listReleaseOrderDetail = new ObservableCollection<dbmlReleaseOrderDetail>();
                                            GeneralColl<dbmlReleaseOrderDetail>.CopyCollection(listGlobalReleaseOrderDetail, listReleaseOrderDetail);

                                            // Serial numbers are reassigned from 1 in list order,
                                            // so no gap remains. Rows numbered 1, 2 and 3 with row
                                            // 2 deleted become 1 and 2.
                                            var intSrNo = 1;
                                            foreach (dbmlReleaseOrderDetail objdbmlReleaseOrderDetail in listReleaseOrderDetail)
                                            {
                                                objdbmlReleaseOrderDetail.SrNo = intSrNo;
                                                intSrNo++;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // This message is shown only in add or edit mode, because
                                        // the mode check above comes first.
                                        commonStatic.MessageBoxInformation("Can not delete the record , Indent Detail linked.");
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ExceptionObj)
            {
                // The error box names this assembly, the declaring class and this method, and
                // shows the exception message. The same pattern is used in the other catch blocks
                // below.
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                                                               MethodBase.GetCurrentMethod().ReflectedType.Name,
                                                               MethodBase.GetCurrentMethod().Name,
                                                               ExceptionObj.Message.ToString());
            }
        }

        #endregion

        #region private void oncmdKeyDownIndentDetail(KeyEventArgs e)

        /// <summary>
        /// A Delete on grdReleaseOrderMonthlyDetail, in add or edit mode, removes from
        /// listGlobalReleaseOrderMonthlyDetail every row that shares the selected row's
        /// IndentVendorDetailId, not only the selected row. No linked-record check is made here.
        /// </summary>
        private void oncmdKeyDownIndentDetail(KeyEventArgs e)
        {
            try
            {
                if (e != null)
                {
                    if (propGrdIndentDetail != null && propGrdIndentDetail.Name == "grdReleaseOrderMonthlyDetail")
                    {
                        if (e.Key == Key.Delete)
                        {
                            if (rowReleaseOrderMonthlyDetail != null)
                            {
                                if (IsAddHeader || IsEditHeader)
                                {
                                    if (commonStatic.MessageBoxConfirmation("Do You Want to Delete") == MessageBoxResult.Yes)
                                    {
                                        // The matches are collected into a separate list first,
                                        // because removing items from an ObservableCollection
                                        // while enumerating a Where over it throws. For example,
                                        // with three global rows of IndentVendorDetailId 7 and one
                                        // of 9, deleting any row with 7 leaves only the row with
                                        // 9.
                                        List<dbmlReleaseOrderMonthlyDetail> listReleaseOrderMonthlyDetails = listGlobalReleaseOrderMonthlyDetail
                                            .Where(a => a.IndentVendorDetailId == rowReleaseOrderMonthlyDetail.IndentVendorDetailId)
                                            .ToList();

                                        foreach (dbmlReleaseOrderMonthlyDetail objdbmlReleaseOrderMonthlyDetail in listReleaseOrderMonthlyDetails)
                                        {
                                            listGlobalReleaseOrderMonthlyDetail.Remove(objdbmlReleaseOrderMonthlyDetail);
                                        }

                                        // The visible monthly grid, which Save sends, is rebuilt from
                                        // the whole remaining global list, as the pending-indent popup's Done does.
                                        GeneralColl<dbmlReleaseOrderMonthlyDetail>.CopyCollection(listGlobalReleaseOrderMonthlyDetail,
                                                                                                   listReleaseOrderMonthlyDetail);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ExceptionObj)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                                                               MethodBase.GetCurrentMethod().ReflectedType.Name,
                                                               MethodBase.GetCurrentMethod().Name,
                                                               ExceptionObj.Message.ToString());
            }
        }

        #endregion

        #region private void oncmdGotFocus(object obj)

        private void oncmdGotFocus(object obj)
        {
            if (obj != null)
            {

            }
        }

        #endregion

        #endregion

        #region Populate Functions

        #region  WorkFlowGetByBPIdCompleted

        /// <summary>
        /// Receives the workflow list for the business process. On success the whole list is stored
        /// in objdbmlWorkFlow. When the list has rows, the first row with StatusId 1 supplies the
        /// workflow id used for element rights and button states.
        /// </summary>
        private void WorkFlowGetByBPIdCompleted(object sender, WorkFlowGetByBPIdCompletedEventArgs e)
        {
            try
            {
                returndbmlWorkFlow objreturndbmlWorkFlow = e.Result;

                if (objreturndbmlWorkFlow != null && objreturndbmlWorkFlow.objdbmlStatus.StatusId == 1)
                {
                    objdbmlWorkFlow = objreturndbmlWorkFlow.objdbmlWorkFlow;

                    if (objreturndbmlWorkFlow.objdbmlWorkFlow != null && objreturndbmlWorkFlow.objdbmlWorkFlow.Count > 0)
                    {
                        // Only a row with StatusId 1 is used. If several rows qualify, the first
                        // one in the returned order is taken.
                        var intWorkFlowId = objreturndbmlWorkFlow.objdbmlWorkFlow.Where(a => a.StatusId == 1)
                                                                                 .FirstOrDefault()
                                                                                 .WorkFlowId;

                        // The rights query returns its result directly rather than through a
                        // completion event. The result is stored only after the button states
                        // below are set.
                        returndbmlBPWFElementLinkView objreturndbmlBPWFElementLinkView = Agent
                            .ElementsRightsViewGetByBPIdWorkFlowIdOfficeIdUserId(intBusinessProcessId,
                                                                                 intWorkFlowId);

                        objucButtonControl.EnableDisableActionsPageLoad(intBusinessProcessId, intWorkFlowId);

                        if (objreturndbmlBPWFElementLinkView != null && objreturndbmlBPWFElementLinkView.objdbmlStatus.StatusId == 1)
                        {
                            // The same rights list is kept in two fields.
                            // ReleaseOrderGetByReleaseOrderIdCompleted later replaces only
                            // objdbmlBPWFElementLinkView, so objdbmlBPWFElementLinkViewForAdd
                            // keeps this list.
                            objdbmlBPWFElementLinkView = objreturndbmlBPWFElementLinkView.objdbmlBPWFElementLinkView;
                            objdbmlBPWFElementLinkViewForAdd = objreturndbmlBPWFElementLinkView.objdbmlBPWFElementLinkView;
                        }
                        else
                        {
                            isBusy = false;
                            // When the rights result is null there is no status text, so a fixed
                            // message is shown instead.
                            commonStatic.MessageBoxError(objreturndbmlBPWFElementLinkView != null ? objreturndbmlBPWFElementLinkView.objdbmlStatus.Status : "Unable to load element rights.");
                        }
                    }

                    // The document load runs whenever intNavReleaseOrderHeaderId is positive, even
                    // if the workflow list was empty or the rights lookup failed.
                    if (intNavReleaseOrderHeaderId > 0)
                    {
                        GetReleaseOrderDeatilByAckId();
                    }
                }
                else
                {
                    // A null result also reaches this branch; reading its status throws, and the
                    // catch block reports the error and clears isBusy. The success path leaves
                    // isBusy as it was.
                    isBusy = false;
                    commonStatic.MessageBoxError(e.Result.objdbmlStatus.Status);
                }
            }
            catch (Exception ExceptionObj)
            {
                isBusy = false;

                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                                                               MethodBase.GetCurrentMethod().ReflectedType.Name,
                                                               MethodBase.GetCurrentMethod().Name,
                                                               ExceptionObj.Message.ToString());
            }
            finally
            {

            }
        }

        #endregion

        #region WorkFlowActivityInsertCompleted

        /// <summary>
        /// Completes a workflow step whose action is named by strSubmitOperation. On success the
        /// returned activity rows replace objdbmlWorkFlowActivityView and the element links are
        /// refreshed. Then the branch for that action runs, and finally the search view's list is
        /// reloaded.
        /// </summary>
        private void WorkFlowActivityInsertCompleted(object sender, WorkFlowActivityInsertCompletedEventArgs e)
        {
            try
            {
                returndbmlWorkFlowActivity objReturndbmlWorkFlowActivity = e.Result;

                if (objReturndbmlWorkFlowActivity != null && objReturndbmlWorkFlowActivity.objdbmlStatus.StatusId == 1)
                {
                    objdbmlWorkFlowActivityView = objReturndbmlWorkFlowActivity.objdbmlWorkFlowActivity;

                    RefreshWorkFlowElementLink();

                    // The action name is compared in lower case, so "Submit" and "SUBMIT" both
                    // match. Any value other than submit, changestatus or release runs no branch
                    // but still reloads the search list.
                    switch (strSubmitOperation.ToLower())
                    {
                        case "submit":
                            ShowSubmitWindow(false);
                            objucButtonControl.EnableDisableActions("submit");
                            // Submit and release repoint the workflow control at the first
                            // activity row's document, workflow, status and user.
                            objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId,
                                                                                            objdbmlWorkFlowActivityView.FirstOrDefault().DocId,
                                                                                            objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId,
                                                                                            objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId,
                                                                                            objdbmlWorkFlowActivityView.FirstOrDefault().UserId);

                            commonStatic.MessageBoxInformation("Application Submitted Successfully!");
                            SetRightsAfterChangeStatus();
                            break;

                        case "changestatus":
                            ShowChangeStatusWindow(false);

                            // The new status chooses the button set. A StatusPropertyId equal to
                            // CommonHardCodeFunctions.GetHoldStatus() enables the hold actions;
                            // any other value enables the active ones. Unlike submit and release,
                            // this branch does not repoint objucWorkFlow.
                            if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetHoldStatus())
                            {
                                objucButtonControl.EnableDisableActions("holdchangestatus");
                            }
                            else
                            {
                                objucButtonControl.EnableDisableActions("activechangestatus");
                            }

                            commonStatic.MessageBoxInformation("Application Status Changed Successfully!");
                            SetRightsAfterChangeStatus();
                             
                            break;

                        case "release":
                            objucButtonControl.EnableDisableActions("release");
                            objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId,
                                                                                            objdbmlWorkFlowActivityView.FirstOrDefault().DocId,
                                                                                            objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId,
                                                                                            objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId,
                                                                                            objdbmlWorkFlowActivityView.FirstOrDefault().UserId);

                            commonStatic.MessageBoxInformation("Application Released Successfully!");
                            SetRightsAfterChangeStatus();
                            break;
                    }

                    // Reloads the search view's release orders after any successful action,
                    // whichever branch ran.
                    objReleaseOrderManifestoSearchView.ReleaseOrderViewGetByFromDateToDate();
                }
                else
                {
                    isBusy = false;
                    // A null result reaches this branch too; reading its status throws, and the
                    // catch block reports it and clears isBusy.
                    commonStatic.MessageBoxError(objReturndbmlWorkFlowActivity.objdbmlStatus.Status);
                }
            }
            catch (Exception ExceptionObj)
            {
                isBusy = false;

                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                                                               MethodBase.GetCurrentMethod().ReflectedType.Name,
                                                               MethodBase.GetCurrentMethod().Name,
                                                               ExceptionObj.Message.ToString());
            }
            finally
            {

            }
        }

        #endregion

        #region WorkFlowActivityEditCompleted

        /// <summary>
        /// Completes an accept. With status 1, the accept buttons are enabled and the success
        /// message is shown even when no activity rows return. Only the rights refresh and the
        /// workflow control update need those rows. isBusy is not changed on any path here.
        /// </summary>
        private void WorkFlowActivityEditCompleted(object sender, WorkFlowActivityEditCompletedEventArgs e)
        {
            try
            {
                returndbmlWorkFlowActivity objReturndbmlWorkFlowActivity = e.Result;

                if (objReturndbmlWorkFlowActivity != null && objReturndbmlWorkFlowActivity.objdbmlStatus.StatusId == 1)
                {
                    objdbmlWorkFlowActivityView = objReturndbmlWorkFlowActivity.objdbmlWorkFlowActivity;

                    objucButtonControl.EnableDisableActions("accept");

                    if (objdbmlWorkFlowActivityView != null)
                    {
                        RefreshWorkFlowElementLink();

                        objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId,
                                                                                        objdbmlWorkFlowActivityView.FirstOrDefault().DocId, 
                                                                                        objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId,
                                                                                        objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId,
                                                                                        objdbmlWorkFlowActivityView.FirstOrDefault().UserId);
                        SetRightsAfterChangeStatus();
                    } 
                    commonStatic.MessageBoxInformation("Application Accepted Successfully!");
                }
                else
                {
                    commonStatic.MessageBoxError(objReturndbmlWorkFlowActivity.objdbmlStatus.Status);
                }
            }
            catch (Exception ExceptionObj)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                                                               MethodBase.GetCurrentMethod().ReflectedType.Name,
                                                               MethodBase.GetCurrentMethod().Name,
                                                               ExceptionObj.Message.ToString());
            }
            finally
            {

            }
        }

        #endregion

        #region ReleaseOrderGetByReleaseOrderIdCompleted

        /// <summary>
        /// Loads a searched release order. When activity rows exist, button states and element
        /// rights are reloaded from the first row's workflow id. The handler then fills the screen
        /// through SetSearchedDocument and BindCategory and clears isBusy.
        /// </summary>
        private void ReleaseOrderGetByReleaseOrderIdCompleted(object sender, ReleaseOrderGetByReleaseOrderIdCompletedEventArgs e)
        {
            try
            {
                returndbmlReleaseOrder objreturndbmlReleaseOrder = e.Result;

                // The result is not checked for null, so a null e.Result throws here. The catch
                // block then reports it and clears isBusy.
                if (objreturndbmlReleaseOrder.objdbmlStatus.StatusId == 1)
                {
                    // The local variable hides the field of the same name, so the this. qualifier
                    // is needed to store the result on the view model.
                    this.objreturndbmlReleaseOrder = objreturndbmlReleaseOrder;

                    if (this.objreturndbmlReleaseOrder.objdbmlWorkFlowActivityView != null)
                    {
                        objucButtonControl.EnableDisableActionsPageLoad(intBusinessProcessId,
                                                                        this.objreturndbmlReleaseOrder.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId);

                        returndbmlBPWFElementLinkView objreturndbmlBPWFElementLinkView = Agent
                            .ElementsRightsViewGetByBPIdWorkFlowIdOfficeIdUserId(intBusinessProcessId,
                                                                                 this.objreturndbmlReleaseOrder.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId);

                        if (objreturndbmlBPWFElementLinkView != null && objreturndbmlBPWFElementLinkView.objdbmlStatus.StatusId == 1)
                        {
                            // Only objdbmlBPWFElementLinkView is replaced here; the add-mode copy
                            // keeps the rights set by the workflow-by-process callback.
                            objdbmlBPWFElementLinkView = objreturndbmlBPWFElementLinkView.objdbmlBPWFElementLinkView;
                        }
                        else
                        {
                            isBusy = false;
                            commonStatic.MessageBoxError(objreturndbmlBPWFElementLinkView != null ? objreturndbmlBPWFElementLinkView.objdbmlStatus.Status : "Unable to load element rights.");
                        }
                    }

                    // The document is still bound when the rights lookup fails, and
                    // objdbmlBPWFElementLinkView then keeps its earlier value.
                    SetSearchedDocument();
                    BindCategory();

                    isBusy = false;
                }
                else
                {
                    isBusy = false;
                    commonStatic.MessageBoxError(objreturndbmlReleaseOrder.objdbmlStatus.Status);
                }
            }
            catch (Exception ExceptionObj)
            {
                isBusy = false;

                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                                                               MethodBase.GetCurrentMethod().ReflectedType.Name,
                                                               MethodBase.GetCurrentMethod().Name,
                                                               ExceptionObj.Message.ToString());
            }
            finally
            {

            }
        }

        #endregion

        #region CommodityGetAllCompleted

        /// <summary>
        /// Stores the commodity list on success. A null result passes the guard into the else
        /// branch, where reading its status throws, and the catch block shows the error.
        /// </summary>
        private void CommodityGetAllCompleted(object sender, CommodityGetAllCompletedEventArgs e)
        {
            try
            {
                returndbmlCommodity objReturndbmlCategory = e.Result;

                if (objReturndbmlCategory != null && objReturndbmlCategory.objdbmlStatus.StatusId == 1)
                {
                    listCommodity = objReturndbmlCategory.objdbmlCommodity;
                }
                else
                {
                    commonStatic.MessageBoxError(objReturndbmlCategory.objdbmlStatus.Status);
                }
            }
            catch (Exception ExceptionObj)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                                                               MethodBase.GetCurrentMethod().ReflectedType.Name,
                                                               MethodBase.GetCurrentMethod().Name,
                                                               ExceptionObj.Message.ToString());
            }
        }

        #endregion

        #region GodownGetAllCompleted(object sender, GodownGetAllCompletedEventArgs e)

        /// <summary>
        /// A null result or status throws, and the catch block reports the error.
        /// </summary>
        private void GodownGetAllCompleted(object sender, GodownGetAllCompletedEventArgs e)
        {
            try
            {
                returndbmlGodown objreturndbmlGodown = e.Result;
                // The status is read without a null check, so the catch block below handles a null
                // result.
                if (objreturndbmlGodown.objdbmlStatus.StatusId == 1)
                {
                    listGodown = objreturndbmlGodown.objdbmlGodown;
                }
                else
                {
                    commonStatic.MessageBoxError(e.Result.objdbmlStatus.Status);
                }
            }
            catch (Exception ExceptionObj)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                                                               MethodBase.GetCurrentMethod().ReflectedType.Name,
                                                               MethodBase.GetCurrentMethod().Name,
                                                               ExceptionObj.Message.ToString());
            }
        }

        #endregion

        #region UOMGetAllCompleted(object sender, UOMGetAllCompletedEventArgs e)

        /// <summary>
        /// As with godowns, a null result here is reported by the catch block.
        /// </summary>
        private void UOMGetAllCompleted(object sender, UOMGetAllCompletedEventArgs e)
        {
            try
            {
                if (e.Result.objdbmlStatus.StatusId == 1)
                {
                    listUOM = e.Result.objdbmlUOM;
                }
                else
                {
                    commonStatic.MessageBoxError(e.Result.objdbmlStatus.Status);
                }
            }
            catch (Exception ExceptionObj)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                                                               MethodBase.GetCurrentMethod().ReflectedType.Name,
                                                               MethodBase.GetCurrentMethod().Name,
                                                               ExceptionObj.Message.ToString());
            }
        }

        #endregion

        #region DistinctSchemeCategoryGetBySchemePropertyIdCompleted(object sender, DistinctSchemeCategoryGetBySchemePropertyIdCompletedEventArgs e)

        /// <summary>
        /// Stores the scheme categories for a scheme property. This callback has no try block, so
        /// an exception here, including one from a null result, is not caught in this method.
        /// </summary>
        private void DistinctSchemeCategoryGetBySchemePropertyIdCompleted(object sender, DistinctSchemeCategoryGetBySchemePropertyIdCompletedEventArgs e)
        {
            returndbmlDistinctSchemeCategory objreturndbmlDistinctSchemeCategory = e.Result;
            if (objreturndbmlDistinctSchemeCategory.objdbmlStatus.StatusId == 1)
            {
                listSchemeCategory = objreturndbmlDistinctSchemeCategory.objdbmlSchemeCategory;
            }
            else
            {
                commonStatic.MessageBoxError(e.Result.objdbmlStatus.Status);
            }
        }

        #endregion

        #region DistinctSchemeCategoryViewGetBySchemeTypeIdsInListCompleted

        /// <summary>
        /// All three business-process branches assign the same returned list, so the stored result
        /// does not depend on intBusinessProcessId. The empty collection created first is replaced
        /// in every branch.
        /// </summary>
        private void DistinctSchemeCategoryViewGetBySchemeTypeIdsInListCompleted(object sender, DistinctSchemeCategoryViewGetBySchemeTypeIdsInListCompletedEventArgs e)
        {
            try
            {
                returndbmlDistinctSchemeCategory objreturndbmlDistinctSchemeCategory = e.Result;

                if (objreturndbmlDistinctSchemeCategory != null && objreturndbmlDistinctSchemeCategory.objdbmlStatus.StatusId == 1)
                {
                    objdbmlSchemeCategory = new ObservableCollection<dbmlSchemeCategory>();

                    if (intBusinessProcessId == 1092)
                    {
                        objdbmlSchemeCategory = objreturndbmlDistinctSchemeCategory.objdbmlSchemeCategory;
                    }
                    else if (intBusinessProcessId == 1223)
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
                    isBusy = false;
                    // A null result reaches this branch and throws when its status is read. The
                    // catch block reports it, but isBusy is cleared only for a non-null failure.
                    commonStatic.MessageBoxError(objreturndbmlDistinctSchemeCategory.objdbmlStatus.Status);
                }
            }
            catch (Exception ExceptionObj)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                                                               MethodBase.GetCurrentMethod().ReflectedType.Name,
                                                               MethodBase.GetCurrentMethod().Name,
                                                               ExceptionObj.Message.ToString());
            }
        }

        #endregion

        #region CommodityCategoryGetBySchemeTypeIdsInListCompleted

        /// <summary>
        /// Every branch fills objdbmlSchemeCategoryView from the result. Only when
        /// intBusinessProcessId is 1097 is objdbmlCommodityCategory also rebuilt; for other ids
        /// that list keeps its earlier contents.
        /// </summary>
        private void CommodityCategoryGetBySchemeTypeIdsInListCompleted(object sender, CommodityCategoryGetBySchemeTypeIdsInListCompletedEventArgs e)
        {
            try
            {
                returndbmlCommodityCategory objreturndbmlCommodityCategory = e.Result;

                if (objreturndbmlCommodityCategory != null && objreturndbmlCommodityCategory.objdbmlStatus.StatusId == 1)
                {
                    objdbmlSchemeCategoryView = new ObservableCollection<dbmlSchemeCategoryView>();

                    if (intBusinessProcessId == 1097)
                    {
                        objdbmlSchemeCategoryView = objreturndbmlCommodityCategory.objdbmlSchemeCategoryView;

                        // With a null or empty view list, objdbmlCommodityCategory is not rebuilt
                        // and keeps its earlier contents.
                        if (objdbmlSchemeCategoryView != null && objdbmlSchemeCategoryView.Count > 0)
                        {
                            objdbmlCommodityCategory = new ObservableCollection<dbmlCommodityCategory>();
                            // Keeps only view rows whose SchemeTypeId equals the integer from
                            // GetDistinctSchemeCategoryViewGetBySchemeTypeIdsTPDS(), which is
                            // converted again for each row. Each kept row becomes one category
                            // with the same id and name, so two matching rows give two entries
                            // even if they repeat. A null CategoryId makes .Value throw; the catch
                            // block reports it, leaving the list partly built.
                            foreach (dbmlSchemeCategoryView objdbmlSchemeCategoryViewItem in objdbmlSchemeCategoryView
                                                                                              .Where(a => a.SchemeTypeId == Convert.ToInt32(CommonHardCodeFunctions
                                                                                                                                                           .GetDistinctSchemeCategoryViewGetBySchemeTypeIdsTPDS()))
                                                                                              .ToList())
                            {
                                objdbmlCommodityCategory.Add(new dbmlCommodityCategory()
                                {
                                    CategoryId = objdbmlSchemeCategoryViewItem.CategoryId.Value,
                                    Category = objdbmlSchemeCategoryViewItem.Category
                                });
                            }
                        }
                    }
                    else if (intBusinessProcessId == 1226)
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
                    isBusy = false;
                    commonStatic.MessageBoxError(objreturndbmlCommodityCategory.objdbmlStatus.Status);
                }
            }
            catch (Exception ExceptionObj)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                                                               MethodBase.GetCurrentMethod().ReflectedType.Name,
                                                               MethodBase.GetCurrentMethod().Name,
                                                               ExceptionObj.Message.ToString());
            }
        }

        #endregion

        #endregion

        #endregion

        #region INavigationAware, IInteractionRequestAware

        /// <summary>
        /// Exposes the interaction request on which ConfirmNavigationRequest raises its
        /// Confirmation. A handler of its Raised event shows the prompt and passes Confirmed back
        /// through the callback.
        /// </summary>
        public IInteractionRequest NavigationInteractionRequest
        {
            get
            {
                return navigationInteractionRequest;
            }
        }

        #endregion

        #region IConfirmNavigationRequest

        /// <summary>
        /// Turns the navigation prompt on or off. The setter raises a change notification so
        /// bindings pick up the new value. ConfirmNavigationRequest reads the flag on each
        /// navigation request.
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
                RaisePropertyChanged(() => ConfirmNavigation);
            }
        }

        /// <summary>
        /// When confirmation is enabled, a dialog is raised, and the callback continues with the
        /// user's answer. When it is disabled, navigation proceeds at once.
        /// </summary>
        public void ConfirmNavigationRequest(NavigationContext navigationContext, Action<bool> continuationCallback)
        {
            if (ConfirmNavigation)
            {
                // The continuation runs only when the dialog closes, so navigation waits for the
                // user; Confirmed false cancels it.
                navigationInteractionRequest.Raise(new Confirmation()
                {
                    Content = "Proceed with navigation?",
                    Title = "Confirm Navigation"
                },
                                                   c => continuationCallback(c.Confirmed));
            }
            else
            {
                continuationCallback(true);
            }
        }

        #endregion

        #region INavigationAware

        /// <summary>
        /// Prism calls this to decide whether this instance can serve a navigation request. It
        /// returns true only when CurrentItem exists and its BusinessProcessId equals the
        /// BusinessProcessId parameter. For example, 5 and "5" give true; with no CurrentItem the
        /// result is always false.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            bool flag = false;
            // Convert.ToInt32 turns a null string into 0 and throws FormatException for
            // non-numeric text, which is not caught in this method.
            string businessProcessId = navigationContext.Parameters["BusinessProcessId"];

            if (CurrentItem != null)
            {
                if (CurrentItem.BusinessProcessId == Convert.ToInt32(businessProcessId))
                {
                    flag = true;
                }
            }
            return flag;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {

        }

        #endregion
    }
}
