/*
 * Handles saving and loading one goods issue on the screen. It checks and saves the header with
 * the loading-detail row being entered, saves category-wise quantities, and loads an issue by
 * token number for the server date. It also reacts to editor value changes while a loading detail
 * is being added or edited. The change handler fills rowGoodsIssueLoadingDetail,
 * decPlanForThisToken and the matching listGoodsIssueLoadingSummary row, and EditHeader later
 * checks and sends these same values. After a successful save, both save methods reload the issue
 * by intPkGoodsIssueId through GoodsIssueGetByGoodsIssueIdCompleted.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Common;
using Common.ServiceAgent.CommodityWCFAgent;
using GalaSoft.MvvmLight.Command;
using System.Reflection;
using System.Collections.Generic;
using System.Data;
using DevExpress.Xpf.Grid;
using System.Collections.ObjectModel;
using Microsoft.Practices.Prism.Regions;
using Common.CustomControls;
using CommodityModule.Views;
using System.Linq;
using DevExpress.Xpf.Editors;
using Common.SmartePDSService;
namespace CommodityModule.ViewModels
{
    public partial class GoodsIssueViewModel : VMbase, IConfirmNavigationRequest
    {
        /// <summary>
        /// Exposes the command that carries DevExpress EditValueChanged events. The setter is
        /// private, so only this class can assign the backing field.
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand<DevExpress.Xpf.Editors.EditValueChangedEventArgs> cmdEditValueChanged
        {
            get
            {
                return _cmdEditValueChanged;
            }
            private set
            {
                _cmdEditValueChanged = value;
            }
        }

        /// <summary>
        /// Checks the plan quantity, asks for confirmation, then packs the header, the single
        /// current detail row, the matching summary row, an empty category list and the workflow
        /// activity into one object for GoodsIssueEdit. If the user declines, it clears the screen
        /// or reloads the stored issue.
        /// </summary>
        private void EditHeader()
        {
            ObservableCollection<dbmlGoodsIssue> objGoodsIssue = new ObservableCollection<dbmlGoodsIssue>();

            ObservableCollection<dbmlGoodsIssueLoadingDetail> objGoodsIssueLoadingDetail = new ObservableCollection<dbmlGoodsIssueLoadingDetail>();
            returndbmlGoodsIssue returnObject = new returndbmlGoodsIssue();
            dbmlGoodsIssue rowGoodsIssue = new dbmlGoodsIssue();

            var objWorkFlowActivity = new ObservableCollection<dbmlWorkFlowActivityView>();

            if (rowGoodsIssueLoadingDetail != null)
            {
                // The plan check below runs only when a summary row exists for the detail's
                // commodity. Otherwise the method goes straight to the confirmation.
                if (listGoodsIssueLoadingSummary != null && listGoodsIssueLoadingSummary.Count > 0)
                {
                    if (listGoodsIssueLoadingSummary.Where(item => item.CommodityId == rowGoodsIssueLoadingDetail.CommodityId).ToList().Count > 0)
                    {
                        // The Count check above ensures a matching row exists, so FirstOrDefault
                        // returns a row here.
                        decimal decTotalPlanQuantityOrderWise = listGoodsIssueLoadingSummary.Where(item => item.CommodityId == rowGoodsIssueLoadingDetail.CommodityId).FirstOrDefault().OrderQuantity;
                        decimal? decIssuedInOtherToken = listGoodsIssueLoadingSummary.Where(item => item.CommodityId == rowGoodsIssueLoadingDetail.CommodityId).FirstOrDefault().IssuedInOtherToken;

                        // Remaining plan is the order quantity minus what other tokens have
                        // already issued. For example, with 100 ordered and 30 issued elsewhere,
                        // 70 remains. A null IssuedInOtherToken counts as nothing issued, as in
                        // the plan edit handler.
                        decimal decRemainingPlanQty = Convert.ToDecimal(decTotalPlanQuantityOrderWise - (decIssuedInOtherToken ?? 0));
                        // A plan of 0 means none was entered, so the net weight of the two
                        // weighings is used instead. For example, a first weight of 1200 and a
                        // second of 3700 give 2500. A second weight below the first would give a
                        // negative plan, so it is set to 0.
                        if (decPlanForThisToken == 0)
                        {
                            decPlanForThisToken = rowGoodsIssueLoadingDetail.SecondWeight - rowGoodsIssueLoadingDetail.FirstWeight;
                            if (decPlanForThisToken < 0)
                            {
                                decPlanForThisToken = 0;
                            }
                        }
                        
                        // An over-limit plan stops here, before the confirmation, and nothing is
                        // sent to the service.
                        if (decPlanForThisToken > decRemainingPlanQty)
                        {
                            commonStatic.MessageBoxInformation("Plan for this commodity can not be greater then " + decRemainingPlanQty);
                            return;
                        }

                    }
                }
            }

            if (commonStatic.MessageBoxConfirmation("Do you want to Save") == MessageBoxResult.Yes)
            {
                if (rowGoodsIssueLoadingDetail != null)
                {
                    // The bag count held on the view model is copied into the row before
                    // CalculationLoosWeight runs and before the row is packed.
                    rowGoodsIssueLoadingDetail.NoOfBags = NoOfBags;

                }

                CalculationLoosWeight();

                // The local now points to the view model's current header, so the update stamps
                // below are set on that object.
                rowGoodsIssue = this.rowGoodsIssue;
                rowGoodsIssue.UpdateId = SecurityInfoClient.UserId;
                rowGoodsIssue.UpdateDate = DateTime.Now;

                if (rowGoodsIssueLoadingDetail != null)
                {
                    if (listGoodsIssueLoadingDetail != null)
                    {
                        // LoadingEndTime is stamped only when a detail list already exists.
                        rowGoodsIssue.LoadingEndTime = DateTime.Now;
                        // A new row (LoadingDetailId 0) gets the next serial after the existing
                        // rows; with 3 rows it gets SrNo 4. An existing row keeps its SrNo, unless
                        // there is no list, in which case it gets 1.
                        if (rowGoodsIssueLoadingDetail.LoadingDetailId == 0)
                        {
                            rowGoodsIssueLoadingDetail.SrNo = listGoodsIssueLoadingDetail.Count + 1;
                        }
                    }
                    else
                    {
                        rowGoodsIssueLoadingDetail.SrNo = 1;
                    }

                    // Links the detail row to the header before sending.
                    rowGoodsIssueLoadingDetail.GoodsIssueId = rowGoodsIssue.GoodsIssueId;
                    rowGoodsIssueLoadingDetail.UpdateId = SecurityInfoClient.UserId;
                    rowGoodsIssueLoadingDetail.UpdateDate = DateTime.Now;


                    objGoodsIssueLoadingDetail.Add(rowGoodsIssueLoadingDetail);


                    // Only the current row is sent, not the whole detail list.
                    returnObject.objdbmlGoodsIssueLoadingDetail = objGoodsIssueLoadingDetail;

                }


                // Only the first activity entry is changed. Its activity and audit ids are set to
                // 0, and the office, user, edit activity id and active flag come from the current
                // session.
                var objAct = objdbmlWorkFlowActivityView;
                objAct.FirstOrDefault().WorkFlowActivityId = 0;
                objAct.FirstOrDefault().AuditId = 0;
                objAct.FirstOrDefault().OfficeId = SecurityInfoClient.OfficeId;
                objAct.FirstOrDefault().ActivityPropId = Common.CommonHardCodeFunctions.GetEditActivityId();
                objAct.FirstOrDefault().Active = true;
                objAct.FirstOrDefault().UserId = SecurityInfoClient.UserId;

                objGoodsIssue.Add(rowGoodsIssue);
                returnObject.objdbmlGoodsIssue = objGoodsIssue;

                if (rowGoodsIssueLoadingDetail != null)
                {
                    // The summary step runs only when the detail's commodity has a summary row, so
                    // the first row left after trimming is that commodity's row.
                    if (listGoodsIssueLoadingSummary != null && listGoodsIssueLoadingSummary.Any(item1 => item1.CommodityId == rowGoodsIssueLoadingDetail.CommodityId))
                    {
                        // Rows for other commodities are removed from the view model's own summary
                        // list, not from a copy. The list then holds only this commodity until the
                        // issue is reloaded.
                        var RemoveList = listGoodsIssueLoadingSummary.Where(item1 => item1.CommodityId != rowGoodsIssueLoadingDetail.CommodityId).ToList();
                        foreach (dbmlGoodsIssueLoadingSummary item in RemoveList)
                        {
                            listGoodsIssueLoadingSummary.Remove(item);
                        }

                        listGoodsIssueLoadingSummary.FirstOrDefault().GoodsIssueId = rowGoodsIssue.GoodsIssueId;
                        returnObject.objdbmlGoodsIssueLoadingSummary = listGoodsIssueLoadingSummary;
                    }
                }


                // The category-wise list is replaced with a new empty collection, and that
                // collection is sent, so this save carries no category rows.
                listGoodsIssueCommodityCategoryWise = new ObservableCollection<dbmlGoodsIssueCommodityCategoryWise>();
                returnObject.objdbmlGoodsIssueCommodityCategoryWise = listGoodsIssueCommodityCategoryWise;
                returnObject.objdbmlWorkFlowActivityView = objAct;

                // Only the failure branch clears isBusy in this method. On success it stays set
                // while the reload request is made.
                isBusy = true;
                if (returnObject.objdbmlGoodsIssueLoadingSummary != null && returnObject.objdbmlGoodsIssueLoadingSummary.Count > 0)
                {
                    foreach (var item in returnObject.objdbmlGoodsIssueLoadingSummary)
                    {
                        // The plan and loading quantity are written to the summary rows only once
                        // a second weight above 0 is recorded. For example, with a plan of 2500
                        // and a second weight of 3700, both fields become 2500.
                        if (rowGoodsIssueLoadingDetail != null && rowGoodsIssueLoadingDetail.SecondWeight > 0)
                        {
                            item.PlanForThisToken = decPlanForThisToken;
                            item.LoadingQuantity = decPlanForThisToken;
                        }
                    }
                }
                // The call returns a status object, and a StatusId of 1 counts as success.
                returndbmlGoodsIssue returnedObject = AgentCommodity.GoodsIssueEdit(returnObject);



                if (returnedObject.objdbmlStatus.StatusId == 1)
                {
                    objucButtonControl.EnableDisableActions("save");

                    // Reloads the saved issue so the screen shows the stored values.
                    AgentCommodity.GoodsIssueGetByGoodsIssueId(intPkGoodsIssueId, GoodsIssueGetByGoodsIssueIdCompleted);
                    commonStatic.MessageBoxInformation("Data Saved Successfully!");

                }
                else
                {
                    isBusy = false;
                    commonStatic.MessageBoxError(returnedObject.objdbmlStatus.Status);
                }
            }
            else
            {
                // On No, a screen with no detail list or only one detail row is cleared. With more
                // rows, the stored issue is reloaded in header-edit mode; otherwise the screen is
                // left as it is.
                if (listGoodsIssueLoadingDetail==null || listGoodsIssueLoadingDetail.Count == 1)
                {
                    ClearAll();
                }
                else
                {
                    if (IsEditHeader)
                    {
                        AgentCommodity.GoodsIssueGetByGoodsIssueId(intPkGoodsIssueId, GoodsIssueGetByGoodsIssueIdCompleted);
                    }
                }

            }

        }

        //DataGrid Row Save
        private void InsertCategoryWise()
        {
            ObservableCollection<dbmlGoodsIssue> objGoodsIssue = new ObservableCollection<dbmlGoodsIssue>();
            ObservableCollection<dbmlGoodsIssueLoadingDetail> objGoodsIssueLoadingDetail = new ObservableCollection<dbmlGoodsIssueLoadingDetail>();
            ObservableCollection<dbmlGoodsIssueLoadingSummary> objGoodsIssueLoadingSummary = new ObservableCollection<dbmlGoodsIssueLoadingSummary>();
            returndbmlGoodsIssue returnObject = new returndbmlGoodsIssue();
            dbmlGoodsIssue rowGoodsIssue = new dbmlGoodsIssue();
            var objWorkFlowActivity = new ObservableCollection<dbmlWorkFlowActivityView>();

            // Sends only category-wise quantities through GoodsIssueRecordsEdit, a different
            // service call from the one EditHeader uses.
            if (commonStatic.MessageBoxConfirmation("Do you want to Save") == MessageBoxResult.Yes)
            {
                // Only category rows with a positive loading quantity, or already stored, are sent,
                // so a stored row set to 0 is stored as 0. Every other collection goes out empty,
                // so this call updates category-wise quantities alone.
                var objGoodsIssueCommodityCategoryWise = new ObservableCollection<dbmlGoodsIssueCommodityCategoryWise>(listGoodsIssueCommodityCategoryWise.Where(a => a.LoadingQuantity > 0 || a.GoodsIssueCommodityCategoryWiseId > 0));
                returnObject.objdbmlGoodsIssue = objGoodsIssue;
                returnObject.objdbmlGoodsIssueCommodityCategoryWise = objGoodsIssueCommodityCategoryWise;
                returnObject.objdbmlGoodsIssueLoadingDetail = objGoodsIssueLoadingDetail;
                returnObject.objdbmlGoodsIssueLoadingSummary = objGoodsIssueLoadingSummary;
                returnObject.objdbmlWorkFlowActivityView = objWorkFlowActivity;
                // isBusy stays set on success and is cleared here only when the save fails.
                isBusy = true;
                returndbmlGoodsIssue returnedObject = AgentCommodity.GoodsIssueRecordsEdit(returnObject);
                if (returnedObject.objdbmlStatus.StatusId == 1)
                {
                    objucButtonControl.EnableDisableActions("save");
                    AgentCommodity.GoodsIssueGetByGoodsIssueId(intPkGoodsIssueId, GoodsIssueGetByGoodsIssueIdCompleted);
                    commonStatic.MessageBoxInformation("Data Saved Successfully!");
                    // Category edit mode ends only after a successful save. A failed save leaves
                    // the rows editable so the user can retry.
                    IsEditCategoryWise = false;

                }
                else
                {
                    isBusy = false;
                    commonStatic.MessageBoxError(returnedObject.objdbmlStatus.Status);
                }

            }
            else
            {
                // Declining ends category edit mode and reloads the issue, which replaces any
                // unsaved category quantities.
                IsEditCategoryWise = false;
                AgentCommodity.GoodsIssueGetByGoodsIssueId(intPkGoodsIssueId, GoodsIssueGetByGoodsIssueIdCompleted);

            }


        }

        //Get by token no

   

        private void GoodIssueGetByTokenNo()
        {
            // Returns without a call when there is no header object or the token number is 0.
            if (rowGoodsIssue == null || TokenNo == 0)
            {
                return;
            }
            // The lookup uses dtServerDate, so a token only matches an issue on that date, as the
            // not-found message says.
            returndbmlGoodsIssue returnObject = AgentCommodity.GoodsIssueGetByTokenNoTokenDate(TokenNo, dtServerDate);

            if (returnObject.objdbmlStatus.StatusId == 1)
            {


                // A success status with no header rows means the token was not found for that
                // date.
                if (returnObject.objdbmlGoodsIssue.Count > 0)
                {
                    // The result is kept on the view model before SetSearchedDocument and
                    // SetIssueOrderSummary run.
                    objreturndbmlGoodsIssue = returnObject;
                    // isBusy is set while the screen is filled from the result, and cleared after.
                    isBusy = true;
                    // As when a token is opened from the list, the summary replies fill the
                    // global lists that Cancel restores from.
                    blnSearchCategorywise = true;
                    SetSearchedDocument();
                    SetIssueOrderSummary();
                    isBusy = false;

                    // After a token is loaded, both add and edit header modes are off, so the
                    // issue opens in view mode.
                    IsEditHeader = false;
                    IsAddHeader = false;
                }
                else
                {
                    // If the token is not found, the screen is cleared and the controls are
                    // disabled. The buttons are reset to the search state and the workflow is
                    // reset for the business process before the message is shown.
                    ClearAll();
                    IsAddHeader = false;
                    IsEditHeader = false;
                    DisableControls();

                    objucButtonControl.EnableDisableActionsPageLoad(intBusinessProcessId, (int)ActionType.e_Search);

                    objucWorkFlow.SetWorkFlowByBPId(intBusinessProcessId);
                    commonStatic.MessageBoxInformation("Token No. not exist for Today's Date.");
                }
            }
            else
            {
                // A failed lookup clears isBusy and shows the service's status text.
                isBusy = false;
                commonStatic.MessageBoxError(returnObject.objdbmlStatus.Status);
            }


        }


        /// <summary>
        /// Acts only while a loading detail is being added or edited. It picks a branch by the Name
        /// of the editor that raised the event, so the editors must carry the names used in the
        /// cases. Any exception is reported through ExceptionHandleClass and is not rethrown.
        /// </summary>
        private void oncmdEditValueChanged(DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {

            string strName;
            int i;
            decimal decTotalPlanQuantityOrderWise;
            decimal? decIssuedInOtherToken;
            try
            {
                if (e != null)
                {
                    if (IsAddLoadingDetail || IsEditLoadingDetail)
                    {
                        // NewValue and OldValue are objects, so != compares references. The branch
                        // is skipped only when both are null or are the same object.
                        if (e.NewValue != e.OldValue)
                        {
                            strName = ((System.Windows.FrameworkElement)(((System.Windows.RoutedEventArgs)(e)).Source)).Name; switch (strName)
                            {

                                // Net weight is recalculated first, then CalculationLoosWeight
                                // runs.
                                case "SecondWeight":
                                    rowGoodsIssueLoadingDetail.SecondWeight = Convert.ToDecimal(e.NewValue);
                                    CalculateNetWeight();
                                    CalculationLoosWeight();
                                    break;

                                case "lkpCommodity":
                                    // CommodityId is set before the check below, so a commodity
                                    // that is not in the summary stays on the row after the
                                    // message.
                                    rowGoodsIssueLoadingDetail.CommodityId = Convert.ToInt32(e.NewValue);


                                    if (listGoodsIssueLoadingSummary != null)
                                    {
                                        i = Convert.ToInt32(listGoodsIssueLoadingSummary.Where(a => a.CommodityId == rowGoodsIssueLoadingDetail.CommodityId).ToList().Count());
                                        if (i <= 0)
                                        {
                                            commonStatic.MessageBoxInformation("This commodity not in good issue.");
                                            return;
                                        }
                                        // The unit of measure and the saved plan for this token
                                        // are taken from the commodity's summary row.
                                        rowGoodsIssueLoadingDetail.UOMId = listGoodsIssueLoadingSummary.Where(a => a.CommodityId == rowGoodsIssueLoadingDetail.CommodityId).FirstOrDefault().UOMId;
                                        decPlanForThisToken = listGoodsIssueLoadingSummary.Where(a => a.CommodityId == rowGoodsIssueLoadingDetail.CommodityId).FirstOrDefault().PlanForThisToken;

                                        // The first weight continues from the highest second
                                        // weight among the existing detail rows. For example, rows
                                        // with 3700 and 6200 give 6200. With no rows it starts at
                                        // 0.
                                        if (listGoodsIssueLoadingDetail != null && listGoodsIssueLoadingDetail.Count != 0)
                                        {
                                            rowGoodsIssueLoadingDetail.FirstWeight = listGoodsIssueLoadingDetail.Max(item => item.SecondWeight);
                                        }
                                        else
                                        {
                                            rowGoodsIssueLoadingDetail.FirstWeight = 0;

                                        }

                                    }
                                    break;
                                case "PlanForThisToken":
                                    if (listGoodsIssueLoadingSummary != null && listGoodsIssueLoadingSummary.Count > 0)
                                    {
                                        // A plan entered before a commodity is chosen is dropped.
                                        // decPlanForThisToken is reset to 0 and the user is asked
                                        // to select a commodity.
                                        if (rowGoodsIssueLoadingDetail.CommodityId == 0)
                                        {
                                            decPlanForThisToken = 0;

                                            commonStatic.MessageBoxInformation("Please select commodity.");
                                            return;
                                        }

                                        if (e.NewValue != null)
                                        {
                                            // The field is set before the limit check, so a
                                            // rejected value stays in decPlanForThisToken unless a
                                            // later change replaces it.
                                            decPlanForThisToken = Convert.ToDecimal(e.NewValue);
                                        }


                                        decTotalPlanQuantityOrderWise = listGoodsIssueLoadingSummary.Where(a => a.CommodityId == rowGoodsIssueLoadingDetail.CommodityId).FirstOrDefault().OrderQuantity;
                                        decIssuedInOtherToken = listGoodsIssueLoadingSummary.Where(a => a.CommodityId == rowGoodsIssueLoadingDetail.CommodityId).FirstOrDefault().IssuedInOtherToken;

                                        if (decIssuedInOtherToken == null)
                                        {
                                            decIssuedInOtherToken = 0;
                                        }
                                        // The limit is the order quantity minus what other tokens
                                        // have issued. With 100 ordered and 30 issued elsewhere,
                                        // 70 is accepted and saved on the summary row, while 71 is
                                        // rejected. A null NewValue is always rejected.
                                        if (e.NewValue != null && Convert.ToDecimal(e.NewValue) <= decTotalPlanQuantityOrderWise - decIssuedInOtherToken)
                                        {
                                            listGoodsIssueLoadingSummary.Where(a => a.CommodityId == rowGoodsIssueLoadingDetail.CommodityId).FirstOrDefault().PlanForThisToken = Convert.ToDecimal(e.NewValue);

                                        }
                                        else
                                        {
                                            // On rejection, the editor is reset to 0 and
                                            // refocused, and the return skips the bag and
                                            // net-weight calculations.
                                            commonStatic.MessageBoxInformation("Plan quantity must not be greater than " + (decTotalPlanQuantityOrderWise - decIssuedInOtherToken));
                                            ((DevExpress.Xpf.Editors.TextEditBase)(((System.Windows.RoutedEventArgs)(e)).Source)).EditValue = 0d;
                                            ((DevExpress.Xpf.Editors.TextEditBase)(((System.Windows.RoutedEventArgs)(e)).Source)).Focus();
                                            return;
                                        }

                                        // The bag count is recalculated first, then the net
                                        // weight.
                                        CalculateNoOfBags();
                                        CalculateNetWeight();
                                    }
                                    break;
                                case "BagSize":
                                    // A cleared bag size is ignored, so the row keeps its previous
                                    // BagSize.
                                    if (e.NewValue != null)
                                    {
                                        rowGoodsIssueLoadingDetail.BagSize = Convert.ToDecimal(e.NewValue);
                                        CalculateNoOfBags();
                                        CalculateNetWeight();
                                    }
                                    break;
                            }
                        }
                    }
                }

            }
            catch (Exception exe)
            {
                // Reports the exception with the assembly, class and method names and the message.
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, (MethodBase.GetCurrentMethod().ReflectedType.Name).ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, exe.Message.ToString());
            }

        }

    }


}
