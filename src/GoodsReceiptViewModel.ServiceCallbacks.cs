/*
 * Handles the results of service calls for the goods receipt screen and saves a new receipt
 * header. The load callbacks fill lookup lists held by the view model: commodity categories,
 * scheme categories, units of measure, commodities and godowns. The pending release order callback
 * builds the indent-wise receipt lines in one of three ways, chosen by IsAddHeader and
 * blnSearchCategorywise. InsertHeader stamps audit fields and inserts the receipt synchronously;
 * on success it requests a reload whose handler, GoodsReceiptGetByGoodsReceiptIdCompleted,
 * restores rights, document fields and summaries. The workflow callbacks store the returned
 * activity rows and update buttons, the workflow control and rights after submit, status change,
 * release or accept. A result counts as successful only when its StatusId is 1, and most callbacks
 * show the returned status text as an error otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.ViewModel;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Prism.Commands;
using Common.SmartePDSService;
using System.Collections.ObjectModel;
using Common;
using Common.ServiceAgent.CommodityWCFAgent;
using Common.ServiceAgent.MasterWCFAgent;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using System.Windows;



namespace CommodityModule.ViewModels
{
    /// <summary>
    /// Uses="ViewModel for Goods Receipt,StockModule,SmartePDS"
    /// </summary>
    /// 
    public partial class GoodsReceiptViewModel : VMbase, IConfirmNavigationRequest
    {
        #region --Events--
        /// <summary>
        /// Runs when a workflow activity insert returns. On success it stores the returned activity
        /// rows, refreshes element links and disables the entry controls, then branches on
        /// strSubmitOperation. The value is lower-cased first, so "Submit" and "submit" take the
        /// same path. Any operation other than submit, changestatus or release still gets the
        /// refresh and disabling, but no button change and no message.
        /// </summary>
        void WorkFlowActivityInsertCompleted(object sender, Common.SmartePDSService.WorkFlowActivityInsertCompletedEventArgs e)
        {
            try
            {
                returndbmlWorkFlowActivity objreturndbmlWorkFlowActivity = e.Result;

                // StatusId 1 is the success value checked by every callback here; any other id
                // comes with the text shown in the else branch.
                if (objreturndbmlWorkFlowActivity != null && objreturndbmlWorkFlowActivity.objdbmlStatus.StatusId == 1)
                {
                    objdbmlWorkFlowActivityView = objreturndbmlWorkFlowActivity.objdbmlWorkFlowActivity;

                    RefreshWorkFlowElementLink();

                    DisableControls();

                    switch (strSubmitOperation.ToLower())
                    {
                        case "submit":
                            {
                                // Closes the submit dialog before the buttons and workflow control
                                // are updated.
                                ShowSubmitWindow(false);

                                objucButtonControl.EnableDisableActions("submit");
                                // The first row of the returned activity list supplies the
                                // document id, workflow id, status property and user that position
                                // the workflow control on the new state.
                                objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId, objdbmlWorkFlowActivityView.FirstOrDefault().DocId, objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId, objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId, objdbmlWorkFlowActivityView.FirstOrDefault().UserId);
                                commonStatic.MessageBoxInformation("Application Submitted Successfully!");
                                SetRightsAfterChangeStatus();

                                break;
                            }
                        case "changestatus":
                            {
                                ShowChangeStatusWindow(false);

                                // The button set depends on the new status. If it equals the hold
                                // status from CommonHardCodeFunctions, the "holdchangestatus" set
                                // is used; any other status uses "activechangestatus". Unlike
                                // submit and release, this branch does not reposition the workflow
                                // control.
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
                            }
                        case "release":
                            {
                                // Release closes no dialog before updating the buttons, unlike the
                                // submit and change status branches.
                                objucButtonControl.EnableDisableActions("release");
                                objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId, objdbmlWorkFlowActivityView.FirstOrDefault().DocId, objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId, objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId, objdbmlWorkFlowActivityView.FirstOrDefault().UserId);
                                commonStatic.MessageBoxInformation("Application Released Successfully!");
                                SetRightsAfterChangeStatus();

                                break;
                            }

                    }
                }
                else
                {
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
        /// Runs when an existing workflow activity is edited, which is reported to the user as an
        /// acceptance. The buttons switch to the "accept" set before the null check, so they change
        /// even when no activity rows come back. The workflow control and rights are refreshed only
        /// when rows exist. The success message is shown in both cases.
        /// </summary>
        void WorkFlowActivityEditCompleted(object sender, Common.SmartePDSService.WorkFlowActivityEditCompletedEventArgs e)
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
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
            finally
            {
            }

        }
        /// <summary>
        /// Loads a saved goods receipt into the screen; InsertHeader passes it as the handler for
        /// the reload after an insert. The whole result is kept in objreturndbmlGoodsReceipt, which
        /// SetSearchedDocument and the summary methods then work from.
        /// </summary>
        void GoodsReceiptGetByGoodsReceiptIdCompleted(object sender, Common.SmartePDSService.GoodsReceiptGetByGoodsReceiptIdCompletedEventArgs e)
        {
            try
            {
                returndbmlGoodsReceipt returnGoodsReceipt = e.Result;

                if (returnGoodsReceipt.objdbmlStatus.StatusId == 1)
                {
                    objreturndbmlGoodsReceipt = returnGoodsReceipt;

                    if (objreturndbmlGoodsReceipt.objdbmlWorkFlowActivityView != null)
                    {
                        // The page-load buttons and the element rights are both keyed on the
                        // workflow id of the first activity row.
                        objucButtonControl.EnableDisableActionsPageLoad(intBusinessProcessId, objreturndbmlGoodsReceipt.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId);

                        // A synchronous call on Agent that fetches the rights of each screen
                        // element for this business process and workflow. When it returns null, a
                        // fixed message replaces the missing status text.
                        returndbmlBPWFElementLinkView returnbmlbpwfelementlinkview = Agent.ElementsRightsViewGetByBPIdWorkFlowIdOfficeIdUserId(intBusinessProcessId, objreturndbmlGoodsReceipt.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId);

                        if (returnbmlbpwfelementlinkview != null && returnbmlbpwfelementlinkview.objdbmlStatus.StatusId == 1)
                        {
                            objdbmlBPWFElementLinkView = returnbmlbpwfelementlinkview.objdbmlBPWFElementLinkView;
                        }
                        else
                        {
                            commonStatic.MessageBoxError(returnbmlbpwfelementlinkview != null ? returnbmlbpwfelementlinkview.objdbmlStatus.Status : "Unable to load element rights.");
                        }

                    }

                    // Copies the loaded document into the screen fields. This runs before
                    // FilterCommodity, so the filter sees the loaded values.
                    SetSearchedDocument();

                    FilterCommodity();

                    // The mode follows whether the loaded receipt already has indent-wise lines.
                    // For example, a receipt with 3 lines sets blnSearchCategorywise to true, so a
                    // later pending release order load merges new orders into the list instead of
                    // appending every one.
                    if (listGoodsReceiptIndentWiseView.Count == 0)
                    {
                        blnSearchCategorywise = false;
                    }
                    else
                    {
                        blnSearchCategorywise = true;
                    }

                    SetGoodReceiptSummary(false);
                    SetCommoditySummaryWise();
                    // The finally block clears isBusy on every path, including the error branch,
                    // which does not clear it itself.
                    isBusy = false;

                }
                else
                {
                    commonStatic.MessageBoxError(returnGoodsReceipt.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                isBusy = false;
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
            finally
            {
                isBusy = false;
            }
        }

        /// <summary>
        /// Keeps the commodity category list for lookups on the screen; on a failure status the
        /// previous list stays as it was.
        /// </summary>
        void CommodityCategoryGetAllCompleted(object sender, Common.SmartePDSService.CommodityCategoryGetAllCompletedEventArgs e)
        {
            try
            {
                returndbmlCommodityCategory objreturndbmlCommodityCategory = e.Result;

                if (objreturndbmlCommodityCategory.objdbmlStatus.StatusId == 1)
                {
                    objdbmlCommodityCategory = objreturndbmlCommodityCategory.objdbmlCommodityCategory;
                }
                else
                {
                    commonStatic.MessageBoxError(objreturndbmlCommodityCategory.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }

        }
        /// <summary>
        /// Keeps the scheme category list; on a failure status the previous list stays as it was.
        /// </summary>
        void SchemeCategoryGetAllCompleted(object sender, Common.SmartePDSService.SchemeCategoryGetAllCompletedEventArgs e)
        {
            try
            {
                returndbmlSchemeCategory objreturndbmlSchemeCategory = e.Result;

                if (objreturndbmlSchemeCategory.objdbmlStatus.StatusId == 1)
                {
                    objdbmlSchemeCategory = objreturndbmlSchemeCategory.objdbmlSchemeCategory;
                }
                else
                {
                    commonStatic.MessageBoxError(objreturndbmlSchemeCategory.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Has no try/catch and no else branch: a failure status leaves listUOM unchanged and shows
        /// nothing, and any exception here is not handled in this method.
        /// </summary>
        void UOMGetAllCompleted(object sender, Common.SmartePDSService.UOMGetAllCompletedEventArgs e)
        {
            if (e.Result.objdbmlStatus.StatusId == 1)
            {
                listUOM = e.Result.objdbmlUOM;
            }
        }
        /// <summary>
        /// Keeps the full commodity list. On a failure status it also clears isBusy before showing
        /// the error.
        /// </summary>
        void CommodityGetAllCompleted(object sender, Common.SmartePDSService.CommodityGetAllCompletedEventArgs e)
        {
            try
            {
                returndbmlCommodity objreturndbmlCommodity = e.Result;

                if (objreturndbmlCommodity != null && objreturndbmlCommodity.objdbmlStatus.StatusId == 1)
                {
                    listCommodityAll = objreturndbmlCommodity.objdbmlCommodity;


                }
                else
                {
                    isBusy = false;
                    commonStatic.MessageBoxError(objreturndbmlCommodity.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }

        }

        /// <summary>
        /// Keeps the godown list for selection; on a failure status the previous list stays as it
        /// was.
        /// </summary>
        void GodownGetAllCompleted(object sender, Common.SmartePDSService.GodownGetAllCompletedEventArgs e)
        {
            try
            {
                returndbmlGodown objreturndbmlGodown = e.Result;

                if (objreturndbmlGodown.objdbmlStatus.StatusId == 1)
                {
                    objdbmlGodownList = objreturndbmlGodown.objdbmlGodown;
                }
                else
                {
                    commonStatic.MessageBoxError(objreturndbmlGodown.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }

        }

        /// <summary>
        /// Turns the pending release orders for the chosen vendor and godown into indent-wise
        /// receipt lines. Add mode rebuilds the list, category-wise mode adds only orders not yet
        /// listed, and any other state appends every order.
        /// </summary>
        void PendingReleaseOrderViewGetByVendorIdGodownIdCompleted(object sender, Common.SmartePDSService.PendingReleaseOrderViewGetByVendorIdGodownIdCompletedEventArgs e)
        {
            try
            {
                returndbmlPendingRO returndbmlPendingRO = e.Result;

                if (returndbmlPendingRO != null && returndbmlPendingRO.objdbmlStatus.StatusId == 1)
                {
                    listPendingReleaseOrderView = returndbmlPendingRO.objdbmlPendingReleaseOrderView;

                    if (IsAddHeader)
                    {
                        // Add mode starts a fresh collection, so lines from an earlier vendor or
                        // godown selection are dropped.
                        listGoodsReceiptIndentWiseView = new ObservableCollection<Common.SmartePDSService.dbmlGoodsReceiptIndentWiseView>();

                        foreach (var item in listPendingReleaseOrderView)
                        {
                            // Each pending order detail becomes one line keyed by IndentId, which
                            // is ReleaseOrderMonthlyDetailId converted to int. ShortageQuantity
                            // starts at the full ordered Quantity. The received, indent and
                            // balance quantities are copied into the ZZ display fields. UpdateId
                            // and UpdateDate take the current user and today's date with no time
                            // part.
                            listGoodsReceiptIndentWiseView.Add(new dbmlGoodsReceiptIndentWiseView
                            {
                                IndentId = Convert.ToInt32(item.ReleaseOrderMonthlyDetailId),
                                CommodityId = item.CommodityId,
                                ZZRONo = item.DocumentNo,
                                ZZRefRONo = item.RefReleaseOrderNo,
                                ZZReceivedQuantity = item.ReceivedQuantity,
                                ZZIndentQuantity = item.Quantity,
                                ZZIndentMonth = item.IndentMonth,
                                ZZBalanceQuantity = item.BalanceQuantity,
                                ZZRODate = item.DocumentDate,
                                SchemeId = item.SchemeId,
                                CategoryId = item.CategoryId,
                                ExcessQuantity = item.ExcessQuantity,
                                ShortageQuantity = item.Quantity,
                                UOMId = item.UOMId,
                                UpdateId = SecurityInfoClient.UserId,
                                UpdateDate = DateTime.Now.Date
                            });

                            

                           
                        }

                        objucButtonControl.EnableDisableActions("add");

                        // Each of the three branches ends with this same CopyCollection call on
                        // the working list and listGlobalGoodsReceiptIndentWiseView, after the
                        // working list has changed.
                        GeneralColl<dbmlGoodsReceiptIndentWiseView>.CopyCollection(listGoodsReceiptIndentWiseView, listGlobalGoodsReceiptIndentWiseView);

                    }
                    else if (blnSearchCategorywise)
                    {
                        // Category-wise mode keeps the existing lines and adds only orders whose
                        // detail id is not already an IndentId. For example, if the list holds ids
                        // 10 and 11 and the pending orders are 10, 11 and 12, only 12 is added, so
                        // reloading the same vendor and godown does not duplicate lines.
                        foreach (var item in listPendingReleaseOrderView)
                        {
                            if (listGoodsReceiptIndentWiseView.Where(x => x.IndentId == item.ReleaseOrderMonthlyDetailId).FirstOrDefault() == null)
                            {
                                dbmlGoodsReceiptIndentWiseView objdbmlGoodsReceiptIndentWiseView = new dbmlGoodsReceiptIndentWiseView();

                                objdbmlGoodsReceiptIndentWiseView.IndentId = Convert.ToInt32(item.ReleaseOrderMonthlyDetailId);
                                objdbmlGoodsReceiptIndentWiseView.CommodityId = item.CommodityId;
                                objdbmlGoodsReceiptIndentWiseView.ZZRONo = item.DocumentNo;

                                objdbmlGoodsReceiptIndentWiseView.ZZRefRONo = item.RefReleaseOrderNo;
                                objdbmlGoodsReceiptIndentWiseView.ZZReceivedQuantity = item.ReceivedQuantity;
                                objdbmlGoodsReceiptIndentWiseView.ZZIndentQuantity = item.Quantity;
                                objdbmlGoodsReceiptIndentWiseView.ZZIndentMonth = item.IndentMonth;
                                objdbmlGoodsReceiptIndentWiseView.ZZBalanceQuantity = item.BalanceQuantity;
                                objdbmlGoodsReceiptIndentWiseView.ZZRODate = item.DocumentDate;
                                objdbmlGoodsReceiptIndentWiseView.SchemeId = item.SchemeId;
                                objdbmlGoodsReceiptIndentWiseView.CategoryId = item.CategoryId;
                                objdbmlGoodsReceiptIndentWiseView.ExcessQuantity = item.ExcessQuantity;

                                // The shortage is preset only when nothing has been received yet.
                                // For example, with Quantity 100 and ReceivedQuantity 0 the
                                // shortage becomes 100; with ReceivedQuantity 40 it is left at the
                                // new object's default.
                                if (item.ReceivedQuantity == 0)
                                {
                                    objdbmlGoodsReceiptIndentWiseView.ShortageQuantity = item.Quantity;
                                }
                                objdbmlGoodsReceiptIndentWiseView.UOMId = item.UOMId;
                                objdbmlGoodsReceiptIndentWiseView.UpdateId = SecurityInfoClient.UserId;
                                objdbmlGoodsReceiptIndentWiseView.UpdateDate = DateTime.Now.Date;

                                listGoodsReceiptIndentWiseView.Add(objdbmlGoodsReceiptIndentWiseView); 
                            }

                            
                        }

                        GeneralColl<dbmlGoodsReceiptIndentWiseView>.CopyCollection(listGoodsReceiptIndentWiseView, listGlobalGoodsReceiptIndentWiseView);
                    }
                    else
                    {
                        // Appends every pending order to the existing list, with no duplicate
                        // check and without clearing the list first.
                        foreach (var item in listPendingReleaseOrderView)
                        {
                            listGoodsReceiptIndentWiseView.Add(new dbmlGoodsReceiptIndentWiseView
                            {
                                IndentId = Convert.ToInt32(item.ReleaseOrderMonthlyDetailId),
                                CommodityId = item.CommodityId,
                                ZZRONo = item.DocumentNo,
                                ZZRefRONo = item.RefReleaseOrderNo,
                                ZZReceivedQuantity = item.ReceivedQuantity,
                                ZZIndentQuantity = item.Quantity,
                                ZZIndentMonth = item.IndentMonth,
                                ZZBalanceQuantity = item.BalanceQuantity,
                                ZZRODate = item.DocumentDate,
                                SchemeId = item.SchemeId,
                                CategoryId = item.CategoryId,
                                ExcessQuantity = item.ExcessQuantity,
                                ShortageQuantity = item.Quantity,
                                UOMId = item.UOMId,
                                UpdateId = SecurityInfoClient.UserId,
                                UpdateDate = DateTime.Now.Date
                            });
                        }

                        GeneralColl<dbmlGoodsReceiptIndentWiseView>.CopyCollection(listGoodsReceiptIndentWiseView, listGlobalGoodsReceiptIndentWiseView);

                    }

                }
                else
                {
                    // Reached only when the result is not a success; the status text from the
                    // service is shown.
                    commonStatic.MessageBoxError(returndbmlPendingRO.objdbmlStatus.Status);
                }


            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion

        #region --List Functions--

        /// <summary>
        /// Saves a new goods receipt after the user confirms. It stamps database, business process,
        /// office and audit fields on rowGoodsReceipt, sends one synchronous insert, and on success
        /// requests a reload of the saved receipt by its new primary key. If the user declines in
        /// add mode, the form is cleared instead.
        /// </summary>
        void InsertHeader()
        {
            // These locals build the insert request. The local listGoodsReceiptIndentWiseView
            // hides the field of the same name, so the code writes this. wherever it means the
            // field.
            ObservableCollection<dbmlGoodsReceipt> listGoodsReceipt = new ObservableCollection<dbmlGoodsReceipt>();
            ObservableCollection<dbmlGoodsReceiptUnloading> listGoodsReceiptUnloading = new ObservableCollection<dbmlGoodsReceiptUnloading>();
            ObservableCollection<dbmlGoodsReceiptIndentWiseView> listGoodsReceiptIndentWiseView = new ObservableCollection<dbmlGoodsReceiptIndentWiseView>();

            returndbmlGoodsReceipt returnGoodsReceipt = new returndbmlGoodsReceipt();

            if (commonStatic.MessageBoxConfirmation("Do you want to Save") == MessageBoxResult.Yes)
            {
                // Create and update audit fields both get the current user and the current time,
                // including the time of day, unlike the lines, which carry the date only.
                rowGoodsReceipt.DbId = SecurityInfoClient.DBId;
                rowGoodsReceipt.BPId = intBusinessProcessId;
                rowGoodsReceipt.OfficeId = SecurityInfoClient.OfficeId;
                rowGoodsReceipt.CreateId = SecurityInfoClient.UserId;
                rowGoodsReceipt.CreateDate = DateTime.Now;
                rowGoodsReceipt.UpdateId = SecurityInfoClient.UserId;
                rowGoodsReceipt.UpdateDate = DateTime.Now;

                if (this.listGoodsReceiptIndentWiseView != null && this.listGoodsReceiptIndentWiseView.Count>0)
                {

                    // Only lines with ReceivedQuantity above zero are copied into the local list.
                    List<Common.SmartePDSService.dbmlGoodsReceiptIndentWiseView> items = this.listGoodsReceiptIndentWiseView.Where(item1 => item1.ReceivedQuantity > 0).ToList();
                    foreach (Common.SmartePDSService.dbmlGoodsReceiptIndentWiseView item in items)
                    {
                        listGoodsReceiptIndentWiseView.Add(item);
                    }
                }
               

                listGoodsReceipt.Add(rowGoodsReceipt);

                returnGoodsReceipt.objdbmlGoodsReceipt = listGoodsReceipt;
                returnGoodsReceipt.objdbmlGoodsReceiptUnloading = listGoodsReceiptUnloading;
                returnGoodsReceipt.objdbmlGoodsReceiptIndentWiseView = listGoodsReceiptIndentWiseView;
                // isBusy is set before the synchronous insert. It is cleared here on failure, or
                // by the reload handler once the saved receipt arrives.
                isBusy = true;

                // This assignment replaces the filtered list set just above, so the request
                // carries the full working list, zero-quantity lines included.
                returnGoodsReceipt.objdbmlGoodsReceiptIndentWiseView = this.listGoodsReceiptIndentWiseView;


                returndbmlGoodsReceipt returnGoodsReceiptInsert = AgentCommodity.GoodsReceiptInsert(returnGoodsReceipt);

                if (returnGoodsReceiptInsert.objdbmlStatus.StatusId == 1)
                {
                    // Set to the primary key the insert returns, which the reload request below
                    // then uses.
                    intPKGoodsReceiptId = 0;
                    intPKGoodsReceiptId = returnGoodsReceiptInsert.objdbmlPKTable.PKTableId;

                    // The reload uses GoodsReceiptGetByGoodsReceiptIdCompleted as its handler,
                    // which repaints the saved document and clears isBusy.
                    AgentCommodity.GoodsReceiptGetByGoodsReceiptId(intPKGoodsReceiptId, new EventHandler<Common.SmartePDSService.GoodsReceiptGetByGoodsReceiptIdCompletedEventArgs>(GoodsReceiptGetByGoodsReceiptIdCompleted));
                    commonStatic.MessageBoxInformation("Data Saved Successfully!");
                }
                else
                {
                    isBusy = false;
                    commonStatic.MessageBoxError(returnGoodsReceiptInsert.objdbmlStatus.Status);

                }


            }
            else
            {

                // Declining in add mode discards the unsaved entry, disables the controls and
                // switches the buttons to the "addcancel" set; in edit mode nothing changes.
                if (IsAddHeader)
                {
                    ClearAll();
                    DisableControls();
                    objucButtonControl.EnableDisableActions("addcancel");
                }
                else
                {
                    if (IsEditHeader)
                    {
                    }
                }


            }

        }

        #endregion
    }
}
