/*
 * Handles grid editing events and asynchronous service replies for the indent-to-vendor screen.
 * Grid handlers keep each detail line's Amount equal to Rate times Quantity, renumber SrNo, remove
 * the selected line after confirmation and copy the planner month into the header. Each service
 * callback treats a status of QueryStatus.Execute as success: it stores the result in view-model
 * fields and otherwise shows the returned status text. Callbacks load element rights through
 * synchronous Agent calls, pre-tick allocation rows that match existing indent lines, and update
 * the button and workflow controls after submit, change-status, release or accept. Most of them
 * share the objdbmlIndentVendorDetail collection, the workflow activity list, the element-rights
 * list and the isBusy flag.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using Common;
using DevExpress.Xpf.Grid;
using Common.CustomControls;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Regions;
using GalaSoft.MvvmLight.Command;
using Common.ServiceAgent;
using Common.SmartePDSService;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using CommodityModule.Views;
using Common.WCFDataServiceRefrence;
using DevExpress.Xpf.Editors;
using DevExpress.Data.Async.Helpers;
using SmartePDSService = Common.SmartePDSService;
using CustomControls = Common.CustomControls;

namespace CommodityModule.ViewModels
{
    public partial class IndentWithoutPlannerViewModel : VMbase, IConfirmNavigationRequest, INavigationAware
    {
        #region Procedures

        /// <summary>
        /// Recomputes a detail line's Amount when a grid editor closes. For example, Rate 25.5 and
        /// Quantity 40 give an Amount of 1020. If Rate or Quantity is null, Amount keeps its
        /// previous value. The method returns early when no grid is bound or the event args are
        /// null.
        /// </summary>
        void oncmdHiddenEditor(EditorEventArgs obj)
        {
            try
            {
                if (this.propGrd == null)
                    return;

                if (obj == null)
                    return;

                string strGridName = this.propGrd.Name;

                if (this.propGrd != null)
                {
                    dbmlIndentVendorDetail objIndentVendorDetail = new dbmlIndentVendorDetail();
                    // The edited row is cast directly to dbmlIndentVendorDetail, so a row of any
                    // other type throws InvalidCastException, which the catch below reports in a
                    // message box.
                    objIndentVendorDetail = (dbmlIndentVendorDetail)(obj.Row);

                    if (objIndentVendorDetail != null)
                    {
                        if (objIndentVendorDetail.Rate != null && objIndentVendorDetail.Quantity != null)
                        {
                            objIndentVendorDetail.Amount = objIndentVendorDetail.Rate * objIndentVendorDetail.Quantity;
                        }
                    }
                }               
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Any change of scheme or category reruns BusinessProcessWise; a failure there is reported
        /// in a message box and not rethrown.
        /// </summary>
        void oncmdSchmeCategory(object obj)
        {
            try
            {
                BusinessProcessWise();
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }        

        /// <summary>
        /// The parameter only gates the action. The line removed is the one held in
        /// objdbmlIndentVendorDetailRow, and only after the user answers Yes.
        /// </summary>
        public void bbtnDeleteFun(object objparameter)
        {
            try
            {
                if (objparameter != null)
                {
                    if (commonStatic.MessageBoxConfirmation("Do you want to Remove") == MessageBoxResult.Yes)
                    {
                        if (objdbmlIndentVendorDetailRow != null)
                            objdbmlIndentVendorDetail.Remove(objdbmlIndentVendorDetailRow);

                        // intRowHandle drops by one on every confirmed removal, even when
                        // objdbmlIndentVendorDetailRow was null and nothing was removed.
                        intRowHandle = intRowHandle - 1;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }           
        }

        private void GetPlannerValue(int intIndentPlannerId)
        {
        }
        /// <summary>
        /// When the grid starts a new row, every line in objdbmlIndentVendorDetail is renumbered
        /// from 1 in collection order. For example, three existing lines become 1, 2 and 3 whatever
        /// their earlier SrNo values were. Nothing is renumbered when no grid is bound.
        /// </summary>
        void oncmdInitNewRow(InitNewRowEventArgs obj)
        {
            try
            {
                if (this.propGrd != null)
                {
                    var intIndex = 1;
                    foreach (Common.SmartePDSService.dbmlIndentVendorDetail objIndentVendorDetail in objdbmlIndentVendorDetail)
                    {
                        objIndentVendorDetail.SrNo = intIndex;
                        intIndex=intIndex+1;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }              

        /// <summary>
        /// Only in add or edit mode, a change in the planner lookup copies the selected planner's
        /// PlannerMonth into the header's IndentMonth. The new and old values are compared with !=
        /// on object, which compares references, so boxed values are treated as changed even when
        /// they are equal.
        /// </summary>
        void oncmdEditValueChanged(EditValueChangedEventArgs e)
        {
            try
            {
                if (IsAddHeader || IsEditHeader)
                {
                    if (e.NewValue != e.OldValue)
                    {
                        object objFieldName = e.OriginalSource;

                        edmxIndentPlanner objPlanner = new edmxIndentPlanner();

                        // The event source must be an EPSLookUpEdit. Any other control makes the
                        // cast throw, and the catch reports it.
                        if (((CustomControls.EPSLookUpEdit)objFieldName).SelectedValue != null)
                        {
                            // The lookup's SelectedValue is a DevExpress async proxy object, and
                            // its OriginalRow exposes the underlying edmxIndentPlanner row.
                            objPlanner = ((ReadonlyThreadSafeProxyForObjectFromAnotherThread)((CustomControls.EPSLookUpEdit)objFieldName).SelectedValue).OriginalRow as edmxIndentPlanner;
                            objdbmlIndentVendorRow.IndentMonth = objPlanner.PlannerMonth;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Enter commits the pending grid edit only in the Rate column of the last visible row of
        /// grdMemberInformation. With 5 visible rows, only FocusedRowHandle 4 qualifies. Other
        /// keys, grids, columns and rows pass through untouched.
        /// </summary>
        void oncmdPreviewKeyDown(KeyEventArgs obj)
        {
            try
            {
                if (obj == null)
                    return;

                if (obj.Key == Key.Enter)
                {
                    if (this.propGrd != null && this.propGrd.Name == "grdMemberInformation")
                    {
                        if (this.propGrd.View != null)
                        {
                            if (this.propGrd.CurrentColumn == this.propGrd.Columns["Rate"])
                            {
                                if (this.propGrd.View.FocusedRowHandle == this.propGrd.VisibleRowCount - 1)
                                {
                                    // CommitEditing(true, true) forces the editor's value into the
                                    // row, so the last Rate entry is stored without moving focus
                                    // off the row.
                                    this.propGrd.View.CommitEditing(true, true);
                                }
                            }

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion

        #region Events

        /// <summary>
        /// Receives an existing indent vendor document. The result is kept in
        /// objreturndbmlIndentVendorLocal and copied into objreturndbmlIndentVendor only on
        /// success. The first workflow activity's WorkFlowId drives both the button state and the
        /// synchronous element-rights lookup. isBusy is cleared on every path by the finally block.
        /// </summary>
        void IndentVendorGetByIndentVendorIdCompleted(object sender, SmartePDSService.IndentVendorGetByIndentVendorIdCompletedEventArgs e)
        {
            try
            {
                objreturndbmlIndentVendorLocal = e.Result;

                if (objreturndbmlIndentVendorLocal.objdbmlStatus.StatusId == (int)Common.CommonConstants.QueryStatus.Execute)
                {
                    objreturndbmlIndentVendor = objreturndbmlIndentVendorLocal;

                    // Both this call and the rights lookup below take the WorkFlowId of the first
                    // activity row only.
                    objucButtonControl.EnableDisableActionsPageLoad(intBusinessProcessId,objreturndbmlIndentVendorLocal.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId);

                    SmartePDSService.returndbmlBPWFElementLinkView objIndentVendorActions = Agent.ElementsRightsViewGetByBPIdWorkFlowIdOfficeIdUserId(intBusinessProcessId, objreturndbmlIndentVendorLocal.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId);

                    if (objIndentVendorActions != null && objIndentVendorActions.objdbmlStatus.StatusId == (int)CommonConstants.QueryStatus.Execute)
                    {
                        objdbmlBPWFElementLinkView = objIndentVendorActions.objdbmlBPWFElementLinkView;
                    }
                    else
                    {
                        this.isBusy = false;
                        // When the rights call returned null, a fixed message replaces the service
                        // status text.
                        commonStatic.MessageBoxError(objIndentVendorActions != null ? objIndentVendorActions.objdbmlStatus.Status : "Unable to load element rights.");
                    }
                    
                    // SetSearchedDocument and BindCategory run even when the element-rights load
                    // failed above, because the error branch does not return.
                    SetSearchedDocument();

                    BindCategory();

                    this.isBusy = false;
                }
                else
                {
                    this.isBusy = false;
                    // A failed document load skips the button, rights and binding steps entirely.
                    commonStatic.MessageBoxError(objreturndbmlIndentVendorLocal.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                this.isBusy = false;
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
            finally
            {
                this.isBusy = false;
            }
        }

        /// <summary>
        /// Builds a fresh detail collection from the planner's detail rows. Any lines already in
        /// objdbmlIndentVendorDetail are discarded. An empty or null planner list leaves the
        /// existing collection untouched. isBusy is not reset on the success path here.
        /// </summary>
        void IndentPlannerDetailViewGetByIndentPlannerIdCompleted(object sender, SmartePDSService.IndentPlannerDetailViewGetByIndentPlannerIdCompletedEventArgs e)
        {
            try
            {
                Common.SmartePDSService.returndbmlIndentPlannerDetail objreturndbmlIndentPlannerDetail = e.Result;

                if (objreturndbmlIndentPlannerDetail != null && objreturndbmlIndentPlannerDetail.objdbmlStatus.StatusId == (int)Common.CommonConstants.QueryStatus.Execute)
                {
                    objdbmlIndentPlannerDetailView = objreturndbmlIndentPlannerDetail.objdbmlIndentPlannerDetailView;

                    if (objdbmlIndentPlannerDetailView != null && objdbmlIndentPlannerDetailView.Count > 0)
                    {
                        int intSrNo = 1;

                        objdbmlIndentVendorDetail = new ObservableCollection<SmartePDSService.dbmlIndentVendorDetail>();

                        foreach (Common.SmartePDSService.dbmlIndentPlannerDetailView objIndentPlanner in objdbmlIndentPlannerDetailView)
                        {
                            // Each planner row becomes one vendor line with the same commodity,
                            // scheme, category, godown, UOM, quantity and rate, and with
                            // PendingQty and CancelQty set to 0. For example, rows (IndentQty 100,
                            // Rate 20) and (IndentQty 50, Rate 30) become lines with SrNo 1 and 2
                            // and Amount 2000 and 1500.
                            objdbmlIndentVendorDetail.Add(
                                new SmartePDSService.dbmlIndentVendorDetail
                                {
                                    CommodityId = objIndentPlanner.CommodityId,
                                    SchemeId = objIndentPlanner.SchemeId,
                                    CategoryId = objIndentPlanner.CategoryId,
                                    GodownId = objIndentPlanner.GodownId,
                                    Quantity = objIndentPlanner.IndentQty,
                                    Rate = objIndentPlanner.Rate,
                                    PendingQty = 0,
                                    CancelQty = 0,
                                    Amount = objIndentPlanner.IndentQty * objIndentPlanner.Rate,
                                    UOMId = Convert.ToInt32(objIndentPlanner.UOMId),
                                    SrNo = intSrNo++,
                                });
                        }
                    }
                }
                else
                {
                    this.isBusy = false;
                    commonStatic.MessageBoxError(objreturndbmlIndentPlannerDetail.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                this.isBusy = false;
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
            finally
            {
            }
        }

        /// <summary>
        /// On success, the service's payment process rows replace
        /// objdbmlPaymentProcessDetailViewlist. On failure, the status text is shown and the
        /// previous list stays.
        /// </summary>
        void PaymentProcessViewGetBySchemeIdMonthVendorIdCompleted(object sender, SmartePDSService.PaymentProcessViewGetBySchemeIdMonthVendorIdCompletedEventArgs e)
        {
            try
            {
                Common.SmartePDSService.returndbmlPaymentProcessDetail objreturndbmlPaymentProcessDetail = e.Result;

                if (objreturndbmlPaymentProcessDetail != null && objreturndbmlPaymentProcessDetail.objdbmlStatus.StatusId == (int)Common.CommonConstants.QueryStatus.Execute)
                {
                    objdbmlPaymentProcessDetailViewlist = new ObservableCollection<SmartePDSService.dbmlPaymentProcessDetailView>();
                    objdbmlPaymentProcessDetailViewlist = objreturndbmlPaymentProcessDetail.objdbmlPaymentProcessDetailView;
                }
                else
                {
                    this.isBusy = false;
                    commonStatic.MessageBoxError(objreturndbmlPaymentProcessDetail.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                this.isBusy = false;
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
            finally
            {
            }
        }

        /// <summary>
        /// Loads the GOI allocation rows for the selection popup. Rows whose commodity, scheme,
        /// category, godown and UOM all equal an existing indent line are pre-ticked through
        /// ZZSelect. The popup opens only on success, and a failure shows the status text instead.
        /// </summary>
        void GOIAllocationPaymentProcessViewForIndentGetBySchemeIdAllocationTypeIdComlpeted(object sender, SmartePDSService.GOIAllocationPaymentProcessViewForIndentGetBySchemeIdAllocationTypeIdCompletedEventArgs e)
        {
            try
            {
                SmartePDSService.returndbmlGOIAllocationPaymentProcessView objGOIAllocationPaymentProcessView = e.Result;

                if (objGOIAllocationPaymentProcessView != null && objGOIAllocationPaymentProcessView.objdbmlStatus.StatusId == (int)Common.CommonConstants.QueryStatus.Execute)
                {
                    listGOIAllocationPaymentProcessView = new ObservableCollection<SmartePDSService.dbmlGOIAllocationPaymentProcessView>();
                    listGOIAllocationPaymentProcessView = objGOIAllocationPaymentProcessView.objGOIAllocationPaymentProcessView;
                    // The add and edit checks are independent. If both flags are true, both blocks
                    // run and tick against both collections.
                    if (IsAddHeader == true)
                    {
                        if (objdbmlIndentVendorDetail != null && objdbmlIndentVendorDetail.Count > 0)
                        {
                            foreach (SmartePDSService.dbmlIndentVendorDetail item in objdbmlIndentVendorDetail)
                            {
                                // In add mode, matching uses the current detail lines. Each
                                // allocation row matching any line is ticked, and ticking one row
                                // twice has no further effect.
                                foreach (SmartePDSService.dbmlGOIAllocationPaymentProcessView objGOIAlloation in listGOIAllocationPaymentProcessView.Where(p => p.CommodityId == item.CommodityId && p.SchemeId == item.SchemeId && p.CategoryId == item.CategoryId && p.GodownId == item.GodownId && p.UOMId == item.UOMId))
                                {
                                    objGOIAlloation.ZZSelect = true;
                                }
                            }
                        }
                    }
                    // In edit mode, matching uses objdbmlIndentVendorDetailForCancel, and each
                    // matched row also gets that line's pending quantity added back to its due
                    // quantity.
                    if (IsEditHeader == true)
                    {
                        if (objdbmlIndentVendorDetailForCancel != null && objdbmlIndentVendorDetailForCancel.Count > 0)
                        {
                            foreach (SmartePDSService.dbmlIndentVendorDetail item in objdbmlIndentVendorDetailForCancel)
                            {
                                foreach (SmartePDSService.dbmlGOIAllocationPaymentProcessView objGOIAlloation in listGOIAllocationPaymentProcessView.Where(p => p.CommodityId == item.CommodityId && p.SchemeId == item.SchemeId && p.CategoryId == item.CategoryId && p.GodownId == item.GodownId && p.UOMId == item.UOMId))
                                {
                                    objGOIAlloation.ZZSelect = true;
                                    // The new IndentDueQty is the first matching allocation row's
                                    // IndentDueQty plus the first matching cancel line's
                                    // PendingQty. For example, due 300 and pending 50 give 350. If
                                    // two cancel lines share the same five keys, the outer loop
                                    // visits the key twice and the first line's PendingQty is
                                    // added twice. If several allocation rows share a key, each
                                    // receives the first row's value plus the pending quantity.
                                    objGOIAlloation.IndentDueQty = listGOIAllocationPaymentProcessView.Where(p => p.CommodityId == item.CommodityId && p.SchemeId == item.SchemeId && p.CategoryId == item.CategoryId && p.GodownId == item.GodownId && p.UOMId == item.UOMId).FirstOrDefault().IndentDueQty + objdbmlIndentVendorDetailForCancel.Where(p => p.CommodityId == item.CommodityId && p.SchemeId == item.SchemeId && p.CategoryId == item.CategoryId && p.GodownId == item.GodownId && p.UOMId == item.UOMId).FirstOrDefault().PendingQty;
                                }
                            }
                        }
                    }

                    // Editing is enabled and the popup is shown only after all ticks and due
                    // quantities are set, so the popup opens with them in place.
                    AllowEditingGOIPopup = true;

                    ShowPopUpWindow(true);
                }
                else
                {
                    commonStatic.MessageBoxError(objGOIAllocationPaymentProcessView.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                this.isBusy = false;
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
            finally
            {
            }
        }

        /// <summary>
        /// Receives the business process's workflows and stores them in objdbmlWorkFlow. It picks a
        /// workflow, loads its element rights synchronously and enables the page-load buttons. It
        /// then loads the document when intNavFPSHeaderId is positive. isBusy is cleared only on
        /// the failure branches.
        /// </summary>
        void WorkFlowGetByBPIdCompleted(object sender, SmartePDSService.WorkFlowGetByBPIdCompletedEventArgs e)
        {
            try
            {
                SmartePDSService.returndbmlWorkFlow objreturndbmlWorkFlow = e.Result;

                if (objreturndbmlWorkFlow != null && objreturndbmlWorkFlow.objdbmlStatus.StatusId == (int)Common.CommonConstants.QueryStatus.Execute)
                {
                    objdbmlWorkFlow = objreturndbmlWorkFlow.objdbmlWorkFlow;

                    if (objreturndbmlWorkFlow.objdbmlWorkFlow != null && objreturndbmlWorkFlow.objdbmlWorkFlow.Count > 0)
                    {
                        // The chosen workflow is the first one whose AppliesToNewDocument is
                        // false.
                        int intWorkFlowId = objreturndbmlWorkFlow.objdbmlWorkFlow.Where(p => p.AppliesToNewDocument == false).FirstOrDefault().WorkFlowId;

                        SmartePDSService.returndbmlBPWFElementLinkView objBpwfElementLink = Agent.ElementsRightsViewGetByBPIdWorkFlowIdOfficeIdUserId(intBusinessProcessId, intWorkFlowId);

                        // Buttons are enabled from the workflow id before the rights result is
                        // checked, so they are set even if the rights load fails.
                        objucButtonControl.EnableDisableActionsPageLoad(intBusinessProcessId,intWorkFlowId);

                        if (objBpwfElementLink != null && objBpwfElementLink.objdbmlStatus.StatusId == (int)Common.CommonConstants.QueryStatus.Execute)
                        {
                            objdbmlBPWFElementLinkView = objBpwfElementLink.objdbmlBPWFElementLinkView;
                            // The same rights list is stored in both fields, so
                            // objdbmlBPWFElementLinkViewForAdd keeps these page-load rights when
                            // objdbmlBPWFElementLinkView is later replaced.
                            objdbmlBPWFElementLinkViewForAdd = objBpwfElementLink.objdbmlBPWFElementLinkView;
                        }
                        else
                        {
                            this.isBusy = false;
                            commonStatic.MessageBoxError(objBpwfElementLink != null ? objBpwfElementLink.objdbmlStatus.Status : "Unable to load element rights.");
                        }
                       
                    }

                    // The document fetch runs whenever intNavFPSHeaderId is positive, even if the
                    // workflow list was empty or the rights load failed.
                    if (intNavFPSHeaderId > 0)
                    {
                        GetIndentToVenderGetByAKcId();
                    }                    
                }
                else
                {
                    this.isBusy = false;
                    commonStatic.MessageBoxError(objreturndbmlWorkFlow.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
            finally
            {
            }
        }

        /// <summary>
        /// Handles the reply after a workflow activity is inserted. It stores the new activity rows
        /// and refreshes element links, then branches on the operation recorded in
        /// strSubmitOperation. Every handled branch ends with SetRightsAfterChangeStatus.
        /// </summary>
        void WorkFlowActivityInsertCompleted(object sender, SmartePDSService.WorkFlowActivityInsertCompletedEventArgs e)
        {
            try
            {
                SmartePDSService.returndbmlWorkFlowActivity objreturndbmlWorkFlowActivity = e.Result;

                if (objreturndbmlWorkFlowActivity != null && objreturndbmlWorkFlowActivity.objdbmlStatus.StatusId == (int)Common.CommonConstants.QueryStatus.Execute)
                {
                    objdbmlWorkFlowActivityView = objreturndbmlWorkFlowActivity.objdbmlWorkFlowActivity;
                    RefreshWorkFlowElementLink();
                    
                    // strSubmitOperation must already hold the operation name when this callback
                    // runs. ToLower makes the match case-insensitive, so "Submit" and "SUBMIT"
                    // both reach the submit branch. Any other value only refreshes the links.
                    switch (strSubmitOperation.ToLower())
                    {
                        case "submit":
                            ShowSubmitWindow(false);
                            objucButtonControl.EnableDisableActions("submit");
                            // Submit and release both update the workflow control from the first
                            // activity row's document, workflow, status and user ids. Submit also
                            // closes the submit window first.
                            objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId, objdbmlWorkFlowActivityView.FirstOrDefault().DocId, objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId, objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId, objdbmlWorkFlowActivityView.FirstOrDefault().UserId);
                            commonStatic.MessageBoxInformation("Application Submitted Successfully!");
                            SetRightsAfterChangeStatus();
                            break;
                        case "changestatus":                            
                            ShowChangeStatusWindow(false);
                            // If the first activity row carries the hold status, the
                            // "holdchangestatus" button set is applied. Any other status applies
                            // "activechangestatus". The change-status branch does not update the
                            // workflow control.
                            if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == Common.CommonHardCodeFunctions.GetHoldStatus())
                                objucButtonControl.EnableDisableActions("holdchangestatus");
                            else
                                objucButtonControl.EnableDisableActions("activechangestatus");
                            commonStatic.MessageBoxInformation("Application Status Changed Successfully!");
                            SetRightsAfterChangeStatus();
                            break;

                        case "release":
                            objucButtonControl.EnableDisableActions("release");
                            objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId, objdbmlWorkFlowActivityView.FirstOrDefault().DocId, objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId, objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId, objdbmlWorkFlowActivityView.FirstOrDefault().UserId);
                            commonStatic.MessageBoxInformation("Application Released Successfully!");
                            SetRightsAfterChangeStatus();
                            break;
                        default:
                            break;
                    }
                   
                }
                else
                {
                    this.isBusy = false;
                    commonStatic.MessageBoxError(objreturndbmlWorkFlowActivity.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
            finally
            {
            }
        }

        /// <summary>
        /// Handles the reply after an activity is accepted. The "accept" button state is applied
        /// first. The links, workflow control and rights are refreshed only when activity rows came
        /// back, while the success message appears whenever the status is Execute.
        /// </summary>
        void WorkFlowActivityEditCompleted(object sender, SmartePDSService.WorkFlowActivityEditCompletedEventArgs e)
        {
            try
            {
                SmartePDSService.returndbmlWorkFlowActivity objreturndbmlWorkFlowActivity = e.Result;

                if (objreturndbmlWorkFlowActivity != null && objreturndbmlWorkFlowActivity.objdbmlStatus.StatusId == (int)Common.CommonConstants.QueryStatus.Execute)
                {
                    objdbmlWorkFlowActivityView = objreturndbmlWorkFlowActivity.objdbmlWorkFlowActivity;
                    objucButtonControl.EnableDisableActions("accept");

                    if (objdbmlWorkFlowActivityView != null)
                    {
                        RefreshWorkFlowElementLink();
                        objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId, objdbmlWorkFlowActivityView.FirstOrDefault().DocId, objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId, objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId, objdbmlWorkFlowActivityView.FirstOrDefault().UserId);
                        SetRightsAfterChangeStatus();
                    }

                    commonStatic.MessageBoxInformation("Application Accepted Successfully!");
                }
                else
                {
                    this.isBusy = false;
                    commonStatic.MessageBoxError(objreturndbmlWorkFlowActivity.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                this.isBusy = false;
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
            finally
            {
            }
        }

        /// <summary>
        /// On success, every returned unit of measure is cached in objdbmlUOMList. On failure, only
        /// an error message is shown and isBusy is left as it was.
        /// </summary>
        void UOMGetAllCompleted(object sender, SmartePDSService.UOMGetAllCompletedEventArgs e)
        {
            try
            {
                Common.SmartePDSService.returndbmlUOM objreturndbmlUOM = e.Result;

                if (objreturndbmlUOM != null && objreturndbmlUOM.objdbmlStatus.StatusId == (int)CommonConstants.QueryStatus.Execute)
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
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        } 
        #endregion
    }
}
