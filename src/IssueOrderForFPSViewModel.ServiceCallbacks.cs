/*
 * Handles the completion callbacks of the asynchronous service calls made by the issue-order view
 * model, covering workflow loading, workflow activity insert and edit, issue-order insert, edit,
 * delete and reload, the monthly allocation lookup, and lookup lists. Most callbacks treat a
 * status id of 1 as success, store the returned data in view-model fields, then update the button
 * control, workflow control and enabled flags; other statuses show the server's status text in an
 * error box. Insert and edit both chain into IssueOrderForFPSGetByIssueOrderId, whose callback
 * reloads the document and clears the busy flag. Element rights are fetched through Agent, whose
 * return value is used directly inside the callbacks.
 */
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Regions;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using Common;
using Common.SmartePDSService;
using System.IO.IsolatedStorage;
using CommodityModule.ChildWindow;
using Common.CustomControls;
using GalaSoft.MvvmLight.Messaging;

namespace CommodityModule.ViewModels
{
    public partial class IssueOrderForFPSViewModel : VMbase, IConfirmNavigationRequest, INavigationAware
    {
        #region WorkFlow
        /// <summary>
        /// Loads the workflow list for the business process and takes the workflow whose
        /// IsFirstStatus is true. That workflow id drives the page-load button actions and the
        /// element-rights lookup. The stored workflow list is replaced before the count check, so
        /// an empty result leaves an empty field and skips the rights lookup.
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
                        int intWorkFlowId = objreturndbmlWorkFlow.objdbmlWorkFlow.Where(p => p.IsFirstStatus == true).FirstOrDefault().WorkFlowId;

                        // The rights lookup returns its result directly and is used at once,
                        // unlike the service calls in this class, whose results arrive through
                        // callbacks.
                        returndbmlBPWFElementLinkView objreturndbmlBPWFElementLinkView = Agent.ElementsRightsViewGetByBPIdWorkFlowIdOfficeIdUserId(intBusinessProcessId, intWorkFlowId);
                        objucButtonControl.EnableDisableActionsPageLoad(intBusinessProcessId, intWorkFlowId);
                        if (objreturndbmlBPWFElementLinkView != null && objreturndbmlBPWFElementLinkView.objdbmlStatus.StatusId == 1)
                        {
                            objdbmlBPWFElementLinkView = objreturndbmlBPWFElementLinkView.objdbmlBPWFElementLinkView;
                            // Both rights fields receive the same collection reference. Only
                            // objdbmlBPWFElementLinkView is refreshed later when a saved order is
                            // reloaded.
                            objdbmlBPWFElementLinkViewForAdd = objreturndbmlBPWFElementLinkView.objdbmlBPWFElementLinkView;
                        }
                        else
                        {
                            commonStatic.MessageBoxError(objreturndbmlBPWFElementLinkView != null ? objreturndbmlBPWFElementLinkView.objdbmlStatus.Status : "Unable to load element rights.");
                        }
                    }
                    // The saved indent is loaded only when the view was navigated to with a
                    // positive issue order id. With zero or less, the workflow setup above is all
                    // that happens.
                    if (intNavPkIssueOrderId > 0)
                    { GetIndentToVenderGetByAKcId(); }
                }
                else { commonStatic.MessageBoxError(objreturndbmlWorkFlow.objdbmlStatus.Status); }

            }
            catch (Exception ex)
            {
                // Reports the assembly name, declaring class name, method name and exception
                // message through the shared handler. The other catch blocks in this class use the
                // same call.
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
            finally
            {
            }
        }
        /// <summary>
        /// Reacts to a new workflow activity. strSubmitOperation, compared in lower case, must be
        /// set before the service call because it selects the follow-up. Any value other than
        /// submit, changestatus or release only stores the activity and refreshes element links,
        /// with no message.
        /// </summary>
        private void WorkFlowActivityInsertCompleted(object sender, WorkFlowActivityInsertCompletedEventArgs e)
        {
            try
            {
                returndbmlWorkFlowActivity objreturndbmlWorkFlowActivity = e.Result;
                if (objreturndbmlWorkFlowActivity != null && objreturndbmlWorkFlowActivity.objdbmlStatus.StatusId == 1)
                {
                    objdbmlWorkFlowActivityView = objreturndbmlWorkFlowActivity.objdbmlWorkFlowActivity;
                    // The element links are refreshed before the switch, so every branch works
                    // with the links for the new status.
                    RefreshWorkFlowElementLink();
                    switch (strSubmitOperation.ToLower())
                    {
                        case "submit":
                            ShowSubmitWindow(false);
                            objucButtonControl.EnableDisableActions("submit");
                            // The first activity row supplies the document id, workflow id, status
                            // property id and user id shown by the workflow control.
                            objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId, objdbmlWorkFlowActivityView.FirstOrDefault().DocId, objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId, objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId, objdbmlWorkFlowActivityView.FirstOrDefault().UserId);

                            commonStatic.MessageBoxInformation("Application Submitted Successfully!");
                            SetRightsAfterChangeStatus();
                            break;
                        case "changestatus":
                            ShowChangeStatusWindow(false);
                            // The new status is compared with the hold status to choose between
                            // the "holdchangestatus" and "activechangestatus" button sets.
                            if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetHoldStatus())
                                objucButtonControl.EnableDisableActions("holdchangestatus");
                            else
                            { objucButtonControl.EnableDisableActions("activechangestatus"); }
                            commonStatic.MessageBoxInformation("Application Status Changed Successfully!");
                            SetRightsAfterChangeStatus();
                            break;
                        case "release":
                            objucButtonControl.EnableDisableActions("release");
                            // Release uses the same workflow-control update as submit, but it does
                            // not close a window first.
                            objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId, objdbmlWorkFlowActivityView.FirstOrDefault().DocId, objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId, objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId, objdbmlWorkFlowActivityView.FirstOrDefault().UserId);
                            commonStatic.MessageBoxInformation("Application Released Successfully!");
                            SetRightsAfterChangeStatus();
                            break;
                    }

                }
                else
                {
                    commonStatic.MessageBoxError(objreturndbmlWorkFlowActivity.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
            finally
            {
            }
        }

        /// <summary>
        /// Handles the accept step. The "accept" button set is applied before the null check, so it
        /// changes even when no activity rows come back, and the success message shows in both
        /// cases.
        /// </summary>
        private void WorkFlowActivityEditCompleted(object sender, WorkFlowActivityEditCompletedEventArgs e)
        {
            try
            {
                returndbmlWorkFlowActivity objreturndbmlWorkFlowActivity = e.Result;
                if (objreturndbmlWorkFlowActivity != null && objreturndbmlWorkFlowActivity.objdbmlStatus.StatusId == 1)
                {
                    objdbmlWorkFlowActivityView = objreturndbmlWorkFlowActivity.objdbmlWorkFlowActivity;
                    objucButtonControl.EnableDisableActions("accept");
                    if (objdbmlWorkFlowActivityView != null)
                    {
                        RefreshWorkFlowElementLink();
                        // As with submit, the first activity row drives the workflow control.
                        // SetRightsAfterChangeStatus runs afterwards, so the rights follow the
                        // updated status.
                        objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId, objdbmlWorkFlowActivityView.FirstOrDefault().DocId, objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId, objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId, objdbmlWorkFlowActivityView.FirstOrDefault().UserId);
                        SetRightsAfterChangeStatus();
                    }
                    commonStatic.MessageBoxInformation("Application Accepted Successfully!");
                }
                else
                {
                    commonStatic.MessageBoxError(objreturndbmlWorkFlowActivity.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {

                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
            finally
            { }
        }
        #endregion
        /// <summary>
        /// After a successful insert the form and grid are locked and the returned record is kept.
        /// The saved order is then fetched again by the primary key the server returned.
        /// </summary>
        private void IssueOrderForFPSInsertCompleted(object sender, IssueOrderForFPSInsertCompletedEventArgs e)
        {
            try
            {
                returndbmlIssueOrderForFPS objreturndbmlIssueOrderForFPS = e.Result;
                if (objreturndbmlIssueOrderForFPS != null && objreturndbmlIssueOrderForFPS.objdbmlStatus.StatusId == 1)
                {
                    EnableControl = false;
                    AllowGridEdit = false;
                    objucButtonControl.EnableDisableActions("save");
                    this.objreturndbmlIssueOrderForFPS = objreturndbmlIssueOrderForFPS;
                    // The new id comes from objdbmlPKTable.PKTableId in the insert result. The
                    // busy flag is not cleared on this path; the reload callback clears it.
                    AgentCommodity.IssueOrderForFPSGetByIssueOrderId(objreturndbmlIssueOrderForFPS.objdbmlPKTable.PKTableId, IssueOrderForFPSGetByIssueOrderIdCompleted);

                    ShowSearchWindow(false);
                    commonStatic.MessageBoxInformation("Data Saved Successfully!");
                }
                else
                {
                    // On a failed insert no reload follows, so the busy flag is cleared here.
                    this.isBusy = false;
                    commonStatic.MessageBoxError(objreturndbmlIssueOrderForFPS.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                this.isBusy = false;
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        /// <summary>
        /// After a successful edit the order is reloaded by the existing intPkIssueOrderId rather
        /// than a returned key. Issue-order buttons are set to (true, false, false, true), and the
        /// challan control is disabled. The finally block clears the busy flag on every path.
        /// </summary>
        private void IssueOrderForFPSEditCompleted(object sender, IssueOrderForFPSEditCompletedEventArgs e)
        {
            try
            {
                returndbmlIssueOrderForFPS objreturndbmlIssueOrderForFPS = e.Result;
                if (objreturndbmlIssueOrderForFPS != null && objreturndbmlIssueOrderForFPS.objdbmlStatus.StatusId == 1)
                {
                    EnableControl = false;
                    AllowGridEdit = false;
                    objucButtonControl.EnableDisableActions("save");
                    AgentCommodity.IssueOrderForFPSGetByIssueOrderId(intPkIssueOrderId, IssueOrderForFPSGetByIssueOrderIdCompleted);
                    SetSavedDocument();
                    EnableDisableIssueOrderButtonControl(true, false, false, true);
                    EnabledIssueOrderControl = false;
                    objucChallan.IsEnabled = false;
                    this.isBusy = false;
                    commonStatic.MessageBoxInformation("Data Save Successfully!");
                }
                else
                {
                    this.isBusy = false;
                    commonStatic.MessageBoxError(objreturndbmlIssueOrderForFPS.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                this.isBusy = false;
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
            finally { this.isBusy = false; }
        }
        /// <summary>
        /// After a successful delete every edit flag, print button and issue-order control is
        /// turned off, and ClearAll empties the form. The "delete" button set is applied before the
        /// controls are disabled.
        /// </summary>
        private void IssueOrderForFPSDeleteCompleted(object sender, IssueOrderForFPSDeleteCompletedEventArgs e)
        {
            try
            {
                returndbmlStatus objreturndbmlStatus = e.Result;
                if (objreturndbmlStatus.objdbmlStatus.StatusId == 1)
                {
                    this.isBusy = false;
                    commonStatic.MessageBoxInformation("Record Deleted Successfully!");
                    objucButtonControl.EnableDisableActions("delete");
                    EnableControl = false;
                    AllowGridEdit = false;
                    EnableDisableIssueOrderButtonControl(false, false, false, false);
                    IsEnabledBtnPrintChallan = false;
                    IsEnabledBtnPrintIndet = false;
                    EnabledIssueOrderControl = false;
                    objucChallan.IsEnabled = false;
                    ClearAll();
                }
                else
                {
                    this.isBusy = false;
                    commonStatic.MessageBoxError(objreturndbmlStatus.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                this.isBusy = false;
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
            finally
            {
                this.isBusy = false;
            }
        }
        /// <summary>
        /// Reload callback used after insert and edit. It has no try block. The result first goes
        /// to objreturndbmlIssueOrderForFPSLocal and is copied into objreturndbmlIssueOrderForFPS
        /// only on success, so a failed reload leaves the previous record in place.
        /// </summary>
        private void IssueOrderForFPSGetByIssueOrderIdCompleted(object sender, IssueOrderForFPSGetByIssueOrderIdCompletedEventArgs e)
        {
            objreturndbmlIssueOrderForFPSLocal = e.Result;
            if (objreturndbmlIssueOrderForFPSLocal.objdbmlStatus.StatusId == 1)
            {
                objreturndbmlIssueOrderForFPS = objreturndbmlIssueOrderForFPSLocal;
                // Workflow-dependent setup runs only when the order has activity rows.
                // SetSearchedDocument runs on every successful reload either way.
                if (objreturndbmlIssueOrderForFPS.objdbmlWorkFlowActivityView != null && objreturndbmlIssueOrderForFPS.objdbmlWorkFlowActivityView.Count > 0)
                {
                    // FPSNo is taken from ZZShopNo on the first issue-order row.
                    FPSNo = objreturndbmlIssueOrderForFPS.objdbmlIssueOrderForFPSList.FirstOrDefault().ZZShopNo;
                    objucButtonControl.EnableDisableActionsPageLoad(intBusinessProcessId, objreturndbmlIssueOrderForFPS.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId);
                    // Rights are looked up for the workflow id of the first activity row. This
                    // refreshes objdbmlBPWFElementLinkView but not the ForAdd copy.
                    returndbmlBPWFElementLinkView objreturndbmlBPWFElementLinkView = Agent.ElementsRightsViewGetByBPIdWorkFlowIdOfficeIdUserId(intBusinessProcessId, objreturndbmlIssueOrderForFPS.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId);
                    if (objreturndbmlBPWFElementLinkView != null && objreturndbmlBPWFElementLinkView.objdbmlStatus.StatusId == 1)
                    {
                        objdbmlBPWFElementLinkView = objreturndbmlBPWFElementLinkView.objdbmlBPWFElementLinkView;
                    }
                    else
                    {
                        commonStatic.MessageBoxError(objreturndbmlBPWFElementLinkView != null ? objreturndbmlBPWFElementLinkView.objdbmlStatus.Status : "Unable to load element rights.");
                    }
                }
                SetSearchedDocument();
                this.isBusy = false;
            }
            else
            {
                this.isBusy = false;
                commonStatic.MessageBoxError(objreturndbmlIssueOrderForFPSLocal.objdbmlStatus.Status);
            }
        }
        /// <summary>
        /// Stores the monthly allocation rows and the quota and opening-stock rows. It builds the
        /// indent summary from the allocation rows, then fills each indent row's quantities and
        /// money fields from matching quota rows. BindCategory runs only when allocation rows
        /// exist. An empty success leaves the indent untouched and does not change the busy flag.
        /// </summary>
        private void WelfareInstitutionMonthalyAllocationGetByFPSIdMonthCompleted(object sender, WelfareInstitutionMonthalyAllocationGetByFPSIdMonthCompletedEventArgs e)
        {
            returndbmlWelfareInstitutions objreturndbmlWelfareInstitutions = e.Result;
            if (objreturndbmlWelfareInstitutions.objdbmlStatus.StatusId == 1)
            {
                objdbmlWelfareInstitutionMonthalyAllocationViewList = objreturndbmlWelfareInstitutions.objdbmlWelfareInstitutionMonthalyAllocationView;
                objdbmlFPSQuotaOpStockEarIssuelist = objreturndbmlWelfareInstitutions.objdbmlFPSQuotaOpStockEarIssue;

                if (objdbmlWelfareInstitutionMonthalyAllocationViewList != null && objdbmlWelfareInstitutionMonthalyAllocationViewList.Count > 0)
                {
                    PrepareIndentSummary(objdbmlWelfareInstitutionMonthalyAllocationViewList);
                    if (objdbmlIssueOrderIndent != null)
                    {
                        foreach (var item in objdbmlIssueOrderIndent)
                        {
                            // A quota row matches on commodity, allocation type, ration card type
                            // and UOM together. If several match, each pass overwrites the row, so
                            // the last match wins. If none match, the row keeps the values
                            // PrepareIndentSummary gave it.
                            foreach (var OpeningStockItem in objdbmlFPSQuotaOpStockEarIssuelist.Where(p => p.CommodityId == item.CommodityId && p.PropertyIdAllocationType == item.PropertyIdAllocationType && p.PropertyIdRationCardType == item.PropertyIdRationCardType && p.PropertyIdUOM == item.PropertyIdUOM).ToList())
                            {
                                item.OpeningStock = Convert.ToDecimal(OpeningStockItem.OpStock);
                                item.AllreadyLifted = Convert.ToDecimal(OpeningStockItem.EarlierIssued);
                                // Eligible quantity is quota minus what was already lifted. For
                                // example, a quota of 500 with 120 lifted gives 380.
                                item.EligibleQuantity = item.Quota - item.AllreadyLifted;
                                // Indent and approved quantities both start at the eligible
                                // quantity, for example 380 and 380.
                                item.IndentQuantity = Convert.ToDecimal(item.EligibleQuantity);
                                item.ApprovedQuantity = Convert.ToDecimal(item.IndentQuantity);
                                item.Rate = Convert.ToDecimal(OpeningStockItem.Rate);
                                // The row takes the quota row's allocation type and its rebate (per cent
                                // of the quantity), which an edit of the row reads.
                                item.AllocationTypeId = OpeningStockItem.AllocationTypeId;
                                // Rebate is approved quantity / 100 × the quota row's rebate. For
                                // example, 200 approved at a rebate of 5 gives 200 / 100 × 5 = 10.
                                item.Rebate = Convert.ToDecimal(item.ApprovedQuantity) / 100 * Convert.ToDecimal(OpeningStockItem.Rebate);
                                // Amount is approved quantity × rate minus rebate. For example,
                                // 200 at a rate of 3 with a rebate of 10 gives 600 − 10 = 590.
                                item.Amount = Convert.ToDecimal(item.ApprovedQuantity * item.Rate - item.Rebate);
                            } 
                        }
                    }
                    BindCategory();
                }
            }
            else
            {
                // The busy flag is cleared only on the failure branch of this callback.
                this.isBusy = false;
                commonStatic.MessageBoxError(objreturndbmlWelfareInstitutions.objdbmlStatus.Status);
            }
        }
        /// <summary>
        /// Stores the allocation-type property list used by the indent rows. A failure shows the
        /// status text and keeps the previous list.
        /// </summary>
        private void PropertiesGetByPropertyTypeIdAllocatioTypeCompleted(object sender, PropertiesGetByPropertyTypeIdCompletedEventArgs e)
        {
            try
            {
            returndbmlProperties objReturndbmlProperties = e.Result;
            if (objReturndbmlProperties.objdbmlStatus.StatusId == 1)
            {
                objdbmlPropertyAllocationTypeList = objReturndbmlProperties.objdbmlProperties;
            }
            else
            {
                commonStatic.MessageBoxError(e.Result.objdbmlStatus.Status);
            }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        private void UOMGetAllCompleted(object sender, UOMGetAllCompletedEventArgs e)
        {
            // The UOM list is replaced only when there is no error and the status is success. Any
            // failure is silent and keeps the previous list.
            if (e.Error == null && e.Result != null && e.Result.objdbmlStatus.StatusId == 1)
            {
                objdbmlUOMList = e.Result.objdbmlUOM;
            }
        }
        /// <summary>
        /// Stores the commodity lookup list on success; otherwise shows the server status text.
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
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        private void DistinctSchemeCategoryViewGetBySchemeTypeIdsInListCompleted(object sender, DistinctSchemeCategoryViewGetBySchemeTypeIdsInListCompletedEventArgs e)
        {
            try
            {
                returndbmlDistinctSchemeCategory objreturndbmlDistinctSchemeCategory = e.Result;
                if (objreturndbmlDistinctSchemeCategory != null && objreturndbmlDistinctSchemeCategory.objdbmlStatus.StatusId == 1)
                {
                    // The category list is reset to a new empty collection first. The result is
                    // assigned only for business process ids 1111, 1113 and 1228, so any other id
                    // ends with an empty list.
                    objdbmlSchemeCategory = new ObservableCollection<dbmlSchemeCategory>();
                    if (this.intBusinessProcessId == 1111)
                    {
                        objdbmlSchemeCategory = objreturndbmlDistinctSchemeCategory.objdbmlSchemeCategory;
                    }
                    else if (this.intBusinessProcessId == 1113)
                    {
                        objdbmlSchemeCategory = objreturndbmlDistinctSchemeCategory.objdbmlSchemeCategory;
                    }
                    else if (this.intBusinessProcessId == 1228)
                    {
                        objdbmlSchemeCategory = objreturndbmlDistinctSchemeCategory.objdbmlSchemeCategory;
                    }
                }
                else
                {
                    // On failure the busy flag is cleared before the status text is shown.
                    this.isBusy = false;
                    commonStatic.MessageBoxError(objreturndbmlDistinctSchemeCategory.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
    }
}
