/*
 * Loads a goods-issue document returned by a search into the view model and sets which panels,
 * tabs and workflow buttons the user gets. Before copying, ClearAll replaces every working and
 * global object. EnableDisableFPSandContractor then picks FPS or contractor panels from the
 * header's scheme. Branches on the first workflow activity row decide the rights, and
 * SetRightsAfterChangeStatus repeats those branches after a status change. CheckValidate and
 * FilterCommodity support header and loading-detail editing. The two SetPendingIssueOrder methods
 * start a new header from a pending issue order. Most methods read
 * objdbmlWorkFlowActivityView.FirstOrDefault(), so that list must already hold a row.
 */
#region Namespace

using System;
using System.Collections.ObjectModel;
using System.Reflection;
using GalaSoft.MvvmLight.Command;
using Common;
using System.ComponentModel;
using CommodityModule.Views;
using Microsoft.Practices.Prism.Regions;
using Common.SmartePDSService;
using System.Linq;
using DevExpress.Xpf.Editors;
using System.Windows;
using System.Windows.Threading;
using System.Data.Services.Client;

#endregion

namespace CommodityModule.ViewModels
{
    public partial class GoodsIssueViewModel : VMbase, IConfirmNavigationRequest, INavigationAware
    {
        #region ##### Private Member Declaration Section Start #####

        #endregion

        #region ##### Private Methods Section Start #####

        /// <summary>
        /// Set Searched Document
        /// </summary>
        private void SetSearchedDocument()
        {
            // The catch only rethrows, so any failure reaches the caller. The finally block still
            // runs and passes whatever header is present to the category-wise control.
            try
            {
                #region Setting Default Value

                // ClearAll puts new, empty instances into every local and global list and row. The
                // copy calls below fill these fresh objects, so no rows from a previously shown
                // document stay behind.
                ClearAll();

                // The pre-data flag is cleared here, so data loaded for a new entry is not treated
                // as pending once a searched document is shown.
                if (IsLoadPreData)
                {
                    IsLoadPreData = false;
                }

                // A searched document always opens read-only: header and commodity editing are
                // switched off here. Only the workflow branch further down turns any action back
                // on.
                IsAddHeader = false;
                IsEditHeader = false;
                EnableControl = false;
                EnableControlHeader = false;
                EnableControlCommodity = false;
                IsVisibilitylbl = Visibility.Hidden;

                DisableControls();
                // This call passes true as the first flag and false for the other three.
                EnableDisableLoadingDetailButtonControl(true, false, false, false);

                IsEnabledGoodsIssueLoadingDetail = true;

                #endregion

                // This line assumes the search result holds at least one header row. With an empty
                // header list, FirstOrDefault returns null and reading GoodsIssueId throws, which
                // the catch passes on.
                intPkGoodsIssueId = objreturndbmlGoodsIssue.objdbmlGoodsIssue.FirstOrDefault().GoodsIssueId;
                // The header, loading summary, loading detail and category-wise rows from the
                // result are copied into the working objects that ClearAll just created.
                GeneralColl<dbmlGoodsIssue>.CopyObject(objreturndbmlGoodsIssue.objdbmlGoodsIssue.FirstOrDefault(), rowGoodsIssue);
                GeneralColl<dbmlGoodsIssueLoadingSummary>.CopyCollection(objreturndbmlGoodsIssue.objdbmlGoodsIssueLoadingSummary, listGoodsIssueLoadingSummary);
                GeneralColl<dbmlGoodsIssueLoadingDetail>.CopyCollection(objreturndbmlGoodsIssue.objdbmlGoodsIssueLoadingDetail, listGoodsIssueLoadingDetail);
                GeneralColl<dbmlGoodsIssueCommodityCategoryWise>.CopyCollection(objreturndbmlGoodsIssue.objdbmlGoodsIssueCommodityCategoryWise, listGoodsIssueCommodityCategoryWise);

                //Global
                GeneralColl<dbmlGoodsIssue>.CopyObject(rowGoodsIssue, rowGlobalGoodsIssue);
                // Only the header and loading detail get a second, global copy. The global
                // category-wise, summary and issue lists stay as the empty collections ClearAll
                // created.
                GeneralColl<dbmlGoodsIssueLoadingDetail>.CopyCollection(listGoodsIssueLoadingDetail, listGlobalGoodsIssueLoadingDetail);

                // This call must come after the header copy, because it reads
                // rowGoodsIssue.SchemeId to choose the FPS or contractor layout.
                EnableDisableFPSandContractor();

                #region Work Flow

                // The first row of this activity view supplies the workflow id, status property id
                // and assigned user id that every branch below tests.
                objdbmlWorkFlowActivityView = objreturndbmlGoodsIssue.objdbmlWorkFlowActivityView;
                // The workflow control gets the business process, this document's id, and the
                // workflow, status and user from the first activity row.
                objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId, intPkGoodsIssueId, objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId, objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId, objdbmlWorkFlowActivityView.FirstOrDefault().UserId);

                // DocId is set before the fetch so that the attachment control is tied to the
                // loaded document.
                objucAttachment.DocId = intPkGoodsIssueId;
                objucAttachment.GetDocumentsByBPIdDocId(intBusinessProcessId, intPkGoodsIssueId);

                #region Get Track

                // The track data source is reset, so no track from an earlier document stays
                // visible.
                objucTrack.DSQueryTrack = null;

                #endregion

                dbmlWorkFlow dbmlWorkFlowWFTypeId = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault();

                // Rights come from who holds the activity. If it is the current user, the choice
                // goes on by status. If UserId is 0, the document is pending for anyone. Otherwise
                // another user holds it and only the "Othersearch" actions apply.
                if (objdbmlWorkFlowActivityView.FirstOrDefault().UserId == SecurityInfoClient.UserId)
                {
                    if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetOpenStatus())
                    {
                        // Editing is opened only when the element rights include the
                        // loading-detail element. Without it, the main tab goes back to index 0
                        // with no category-wise buttons enabled.
                        if (objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetGoodIssueLodingDetailElementId()).ToList().Count > 0)
                        {
                            #region Open status and Goods Issue Loading Detail Element Id

                            if (rowGoodsIssue != null)
                            {
                                // For MDM or ICDS schemes, all three category-wise buttons stay
                                // off and tab 0 is shown. For any other scheme, the first button
                                // is enabled and tab 1 is selected. This matches
                                // EnableDisableFPSandContractor collapsing the category-wise tab
                                // for those two schemes.
                                if (rowGoodsIssue.SchemeId == Convert.ToInt32(CommonHardCodeFunctions.GetDistinctSchemeCategoryViewGetBySchemeTypeIdsMDM()) || rowGoodsIssue.SchemeId == Convert.ToInt32(CommonHardCodeFunctions.GetDistinctSchemeCategoryViewGetBySchemeTypeIdsICDS()))
                                {
                                    EnableDisableCategoryWiseButtonControl(false, false, false);
                                    TabControlMainIndex = 0;
                                }
                                else
                                {
                                    EnableDisableCategoryWiseButtonControl(true, false, false);
                                    TabControlMainIndex = 1;
                                }
                            }
                            objucAttachment.EnabledControl = true;

                            #endregion
                        }
                        else
                        {
                            TabControlMainIndex = 0;
                        }

                        // With an open status, the button control gets the "Acceptsearch" action
                        // set, whether or not the loading-detail element was found.
                        objucButtonControl.EnableDisableActions("Acceptsearch");
                    }
                    else if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetHoldStatus())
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
                    // In the pending case the header flags are cleared and DisableControls is
                    // called again after the "Pendingsearch" actions are set, so the document
                    // stays locked.
                    objucButtonControl.EnableDisableActions("Pendingsearch");
                    IsAddHeader = false;
                    IsEditHeader = false;
                    DisableControls();
                }
                else
                {
                    objucButtonControl.EnableDisableActions("Othersearch");
                }

                #endregion
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // Both null checks guard this block because it runs even after an exception.
                // FPSId.Value still requires a non-null FPSId. Month and year come from
                // IssueOrderDate; a date in March gives intMM 3.
                if (objucCategoryWiseCommodityInward != null && rowGoodsIssue != null)
                {
                    objucCategoryWiseCommodityInward.intGoodIssueId = rowGoodsIssue.GoodsIssueId;
                    objucCategoryWiseCommodityInward.intFPSNo = rowGoodsIssue.FPSId.Value;
                    objucCategoryWiseCommodityInward.intMM = Convert.ToDateTime(rowGoodsIssue.IssueOrderDate).Month;
                    objucCategoryWiseCommodityInward.intYYYY = Convert.ToDateTime(rowGoodsIssue.IssueOrderDate).Year;
                }
            }
        }

        /// <summary>
        /// Enable Disable FPS Or Contractor And Visibility Tab Category Wise
        /// </summary>
        private void EnableDisableFPSandContractor()
        {
            // With no header row, nothing changes and every visibility keeps its previous value.
            if (rowGoodsIssue != null)
            {
                // For MDM or ICDS schemes, the contractor panel replaces the FPS panel and the
                // category-wise tab is collapsed. The inner test then shows only the contractor
                // lookup for that scheme. In WPF, Hidden keeps layout space while Collapsed
                // removes it.
                if (rowGoodsIssue.SchemeId == Convert.ToInt32(CommonHardCodeFunctions.GetDistinctSchemeCategoryViewGetBySchemeTypeIdsMDM()) || rowGoodsIssue.SchemeId == Convert.ToInt32(CommonHardCodeFunctions.GetDistinctSchemeCategoryViewGetBySchemeTypeIdsICDS()))
                {
                    IsVisibilityStackPanelContractor = Visibility.Visible;
                    IsVisibilityStackPanelFPS = Visibility.Hidden;
                    dxTabVisibilityCategoryWise = Visibility.Collapsed;
                    if (rowGoodsIssue.SchemeId == Convert.ToInt32(CommonHardCodeFunctions.GetDistinctSchemeCategoryViewGetBySchemeTypeIdsMDM()))
                    {
                        IsVisibilitylkpContractorMDM = Visibility.Visible;
                        IsVisibilitylkpContractorICDS = Visibility.Collapsed;
                    }
                    else if (rowGoodsIssue.SchemeId == Convert.ToInt32(CommonHardCodeFunctions.GetDistinctSchemeCategoryViewGetBySchemeTypeIdsICDS()))
                    {
                        IsVisibilitylkpContractorICDS = Visibility.Visible;
                        IsVisibilitylkpContractorMDM = Visibility.Collapsed;
                    }
                }
                else
                {
                    // Every other scheme shows the FPS panel and the category-wise tab, and hides
                    // both contractor lookups.
                    IsVisibilityStackPanelContractor = Visibility.Hidden;
                    IsVisibilitylkpContractorMDM = Visibility.Hidden;
                    IsVisibilitylkpContractorICDS = Visibility.Hidden;
                    IsVisibilityStackPanelFPS = Visibility.Visible;
                    dxTabVisibilityCategoryWise = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Clear All - Global Obj,Local Obj, Collection, Work Flow, Attachment, Track
        /// </summary>
        private void ClearAll()
        {
            try
            {
                // Errors here are shown in a message box and not rethrown, so SetSearchedDocument
                // goes on copying even if a reset step fails.
                rowGoodsIssue = new dbmlGoodsIssue();
                rowGoodsIssueLoadingDetail = new dbmlGoodsIssueLoadingDetail();
                rowGlobalGoodsIssueLoadingDetail = new dbmlGoodsIssueLoadingDetail();

                listGoodsIssueCommodityCategoryWise = new ObservableCollection<dbmlGoodsIssueCommodityCategoryWise>();
                listGoodsIssueLoadingDetail = new ObservableCollection<dbmlGoodsIssueLoadingDetail>();
                listGoodsIssueLoadingSummary = new ObservableCollection<dbmlGoodsIssueLoadingSummary>();

                rowGlobalGoodsIssue = new dbmlGoodsIssue();
                listGlobalGoodsIssueLoadingDetail = new ObservableCollection<dbmlGoodsIssueLoadingDetail>();

                listGlobalGoodsIssueCommodityCategoryWise = new ObservableCollection<dbmlGoodsIssueCommodityCategoryWise>();
                listGlobalGoodsIssue = new ObservableCollection<dbmlGoodsIssue>();
                listGlobalGoodsIssueLoadingSummary = new ObservableCollection<dbmlGoodsIssueLoadingSummary>();
                // Attachments and track are reset together with the data, so the side controls do
                // not show the previous document.
                objucAttachment.ClearDocuments();

                objucTrack.DSQueryTrack = null;
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Check Validations
        /// </summary>
        private bool CheckValidate(bool blnSaveHeader, bool blnSaveChild)
        {
            // Every failed check adds one line to a single message, so the user sees all problems
            // in one box. Example: with header checks on, an empty VehicleNo and a null
            // DriverNameLL give two lines and the method returns false.
            bool blnReturn = true;

            string strValidationMessage = string.Empty;

            if (blnSaveHeader)
            {
                // A null header counts as missing both the vehicle number and the driver name.
                if (rowGoodsIssue == null || rowGoodsIssue.VehicleNo == null || rowGoodsIssue.VehicleNo == string.Empty)
                {
                    strValidationMessage += "Goods Issue Header -> Please enter Vehicle No. \n";
                }

                if (rowGoodsIssue == null || rowGoodsIssue.DriverNameLL == null || rowGoodsIssue.DriverNameLL == string.Empty)
                {
                    strValidationMessage += "Goods Issue Header -> Please enter Driver Name \n";
                }
            }

            if (blnSaveChild)
            {
                // The workflow type is found by matching the first activity's WorkFlowId in
                // objdbmlWorkFlow. This needs a match with a PropertyId value. The loading-detail
                // checks run only for the create workflow type.
                intWFTypeId = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().PropertyId.Value;
                if (intWFTypeId == CommonHardCodeFunctions.GetCreateWorkFlowTypeId())
                {
                    if (rowGoodsIssueLoadingDetail.CommodityId == 0)
                    {
                        strValidationMessage += "Goods Issue Loading Detail -> Please select commodity.\n";
                    }

                    // The summary row for the selected commodity supplies the plan figure. If no
                    // summary row matches, the plan check is skipped. A zero plan also resets
                    // decPlanForThisToken to 0.
                    dbmlGoodsIssueLoadingSummary r = listGoodsIssueLoadingSummary.Where(a => a.CommodityId == rowGoodsIssueLoadingDetail.CommodityId).FirstOrDefault();

                    if (r != null && r.PlanForThisToken == 0)
                    {
                        decPlanForThisToken = 0;
                        strValidationMessage += "Goods Issue Loading Detail -> Please enter Plan For This Token.\n";
                    }

                    // FirstWeight is only compared with zero. EmptyBagWeight and BagSize below are
                    // rejected when they are either null or zero.
                    if (rowGoodsIssueLoadingDetail.FirstWeight == 0)
                    {
                        strValidationMessage += "Goods Issue Loading Detail -> Please enter first weight.\n";
                    }

                    if (!(rowGoodsIssueLoadingDetail.EmptyBagWeight != null && rowGoodsIssueLoadingDetail.EmptyBagWeight != 0))
                    {
                        strValidationMessage += "Goods Issue Loading Detail -> Please enter empty bag weight.\n";
                    }

                    if (!(rowGoodsIssueLoadingDetail.BagSize != null && rowGoodsIssueLoadingDetail.BagSize != 0))
                    {
                        strValidationMessage += "Goods Issue Loading Detail -> Please enter bag size.\n";
                    }

                    // The second weight is taken on the edit that follows the first weighing.
                    if (IsEditLoadingDetail && rowGoodsIssueLoadingDetail.SecondWeight == 0)
                    {
                        // This check applies only while an existing loading detail is being
                        // edited; a new detail may be saved with no second weight.
                        strValidationMessage += "Goods Issue Loading Detail -> Please enter second weight.\n";
                    }
                }
            }

            // An empty message means every active check passed, so true is returned with no
            // message box.
            if (strValidationMessage != string.Empty)
            {
                blnReturn = false;
                commonStatic.MessageBoxError(strValidationMessage);
            }

            return blnReturn;
        }

        /// <summary>
        /// Filter Commodity
        /// </summary>
        private void FilterCommodity()
        {
            try
            {
                // In add mode, the list offers only active commodities that appear in the loading
                // summary and are not already in the loading detail. Example: summary commodities
                // 1, 2 and 3 with 2 already loaded leave the active ones among 1 and 3. In any
                // other mode, the full commodity list is copied.
                if (IsAddLoadingDetail)
                {

                    // These Select queries are deferred, so each Contains call in the filter below
                    // enumerates the current summary and detail lists again.
                    var CommodityList = listGoodsIssueLoadingSummary.Select(r => r.CommodityId);
                    var CommodityLoadedList = listGoodsIssueLoadingDetail.Select(r => r.CommodityId);

                    listCommodity = new System.Collections.ObjectModel.ObservableCollection<dbmlCommodity>(listCommodityAll.Where(r1 => r1.IsActive == true && CommodityList.Contains(r1.CommodityId) && !CommodityLoadedList.Contains(r1.CommodityId)));
                }
                else
                {
                    listCommodity = new ObservableCollection<dbmlCommodity>();
                    GeneralColl<dbmlCommodity>.CopyCollection(listCommodityAll, listCommodity);
                }
            }
            catch (Exception ex)
            {
                // On failure the busy flag is cleared before the error box, so the busy indicator
                // does not stay on.
                isBusy = false;
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Refresh Work Flow Element Link
        /// </summary>
        private void RefreshWorkFlowElementLink()
        {
            // Element rights are fetched for this business process and the first activity's
            // workflow. A StatusId of 1 replaces objdbmlBPWFElementLinkView. Any other result
            // shows the returned status text, or a fixed message when nothing came back, and keeps
            // the previous rights list.
            int intWFId = objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId;
            returndbmlBPWFElementLinkView objreturndbmlBPWFElementLinkView = Agent.ElementsRightsViewGetByBPIdWorkFlowIdOfficeIdUserId(intBusinessProcessId, intWFId);
            if (objreturndbmlBPWFElementLinkView != null && objreturndbmlBPWFElementLinkView.objdbmlStatus.StatusId == 1)
            {
                objdbmlBPWFElementLinkView = objreturndbmlBPWFElementLinkView.objdbmlBPWFElementLinkView;
            }
            else
            {
                isBusy = false;
                commonStatic.MessageBoxError(objreturndbmlBPWFElementLinkView != null ? objreturndbmlBPWFElementLinkView.objdbmlStatus.Status : "Unable to load element rights.");
            }

            // The page-load actions are applied whether or not the rights fetch succeeded.
            objucButtonControl.EnableDisableActionsPageLoad(intBusinessProcessId, objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId);

        }

        /// <summary>
        /// Set Rights After Change Status
        /// </summary>
        private void SetRightsAfterChangeStatus()
        {
            try
            {
                // This method repeats the rights branches of SetSearchedDocument without reloading
                // any data. It is meant for after a status change, when the activity row may name
                // a new user or status.
                dbmlWorkFlow dbmlWorkFlowWFTypeId = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault();

                // All editing is locked first, and the branches below reopen only what the
                // activity allows. The pending branch therefore needs no second DisableControls
                // call.
                IsAddHeader = false;
                IsEditHeader = false;
                DisableControls();

                if (objdbmlWorkFlowActivityView.FirstOrDefault().UserId == SecurityInfoClient.UserId)
                {
                    if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetOpenStatus())
                    {
                        if (objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetGoodIssueLodingDetailElementId()).ToList().Count > 0)
                        {
                            #region Open status and Goods Issue Loading Detail Element Id

                            if (rowGoodsIssue != null)
                            {
                                if (rowGoodsIssue.SchemeId == Convert.ToInt32(CommonHardCodeFunctions.GetDistinctSchemeCategoryViewGetBySchemeTypeIdsMDM()) || rowGoodsIssue.SchemeId == Convert.ToInt32(CommonHardCodeFunctions.GetDistinctSchemeCategoryViewGetBySchemeTypeIdsICDS()))
                                {
                                    EnableDisableCategoryWiseButtonControl(false, false, false);
                                    TabControlMainIndex = 0;
                                }
                                else
                                {
                                    EnableDisableCategoryWiseButtonControl(true, false, false);
                                    TabControlMainIndex = 1;
                                }
                            }
                            objucAttachment.EnabledControl = true;

                            #endregion
                        }
                        else
                        {
                            TabControlMainIndex = 0;
                        }

                        objucButtonControl.EnableDisableActions("Acceptsearch");
                    }
                    else if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetHoldStatus())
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
                    objucButtonControl.EnableDisableActions("Pendingsearch");
                }
                else
                {
                    objucButtonControl.EnableDisableActions("Othersearch");
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Get Goods Issue Deatil By AckId
        /// </summary>
        private void GetGoodsIssueDeatilByAckId()
        {
            // The busy flag is set before the asynchronous request, and
            // GoodsIssueGetByGoodsIssueIdCompleted receives the result. The navigation id is reset
            // to 0 right after the call is issued.
            isBusy = true;
            AgentCommodity.GoodsIssueGetByGoodsIssueId(intNavGoodsIssueHeaderId, GoodsIssueGetByGoodsIssueIdCompleted);
            intNavGoodsIssueHeaderId = 0;
        }

        /// <summary>
        /// Set Pending Issue Order For FPS Add
        /// </summary>
        private void SetPendingIssueOrderForFPSAdd()
        {
            // A new header row replaces the current one and is filled from the selected FPS issue
            // order view.
            rowGoodsIssue = new dbmlGoodsIssue();

            if (objedmxIssueOrderForFPSView.FPSId == 0) { objedmxIssueOrderForFPSView.FPSId = 0; }
            if (objedmxIssueOrderForFPSView.SchemeId == null || objedmxIssueOrderForFPSView.SchemeId == 0) { objedmxIssueOrderForFPSView.SchemeId = 0; }
            // Null scheme and godown ids are set to 0 first, so the .Value reads below do not
            // throw on a missing value.
            if (objedmxIssueOrderForFPSView.GodownId == null || objedmxIssueOrderForFPSView.GodownId == 0) { objedmxIssueOrderForFPSView.GodownId = 0; }

            rowGoodsIssue.IssueOrderId = objedmxIssueOrderForFPSView.IssueOrderId;
            // ContractorId is fixed at 0 for the FPS flow. Both ApplicationDate and
            // LoadingStartTime take the server date, not the client clock.
            rowGoodsIssue.IssueOrderDate = Convert.ToDateTime(objedmxIssueOrderForFPSView.IssueOrderDate);
            rowGoodsIssue.IssueOrderNo = Convert.ToInt32(objedmxIssueOrderForFPSView.IssueOrderNo);
            rowGoodsIssue.FPSId = objedmxIssueOrderForFPSView.FPSId;
            rowGoodsIssue.ContractorId = 0;
            rowGoodsIssue.SchemeId = objedmxIssueOrderForFPSView.SchemeId.Value;
            rowGoodsIssue.ApplicationDate = dtServerDate;
            rowGoodsIssue.LoadingStartTime = dtServerDate;
            rowGoodsIssue.GodownId = objedmxIssueOrderForFPSView.GodownId.Value;

            // The busy flag is raised before the layout is chosen and the issue order summary is
            // built for the new header.
            isBusy = true;

            // The panels must be set before the summary, because both depend on the SchemeId just
            // copied into the new header.
            EnableDisableFPSandContractor();
            SetIssueOrderSummary();
        }

        /// <summary>
        /// Set Pending Issue Order For Welfare FPS Add
        /// </summary>
        private void SetPendingIssueOrderForWelfareFPSAdd()
        {
            // This follows the same steps as SetPendingIssueOrderForFPSAdd, but takes its values
            // from the welfare FPS pending issue order view.
            rowGoodsIssue = new dbmlGoodsIssue();

            if (objedmxPendingIssueOrderForWelfareFPSView.FPSId == 0) { objedmxPendingIssueOrderForWelfareFPSView.FPSId = 0; }
            if (objedmxPendingIssueOrderForWelfareFPSView.SchemeId == null || objedmxPendingIssueOrderForWelfareFPSView.SchemeId == 0) { objedmxPendingIssueOrderForWelfareFPSView.SchemeId = 0; }
            // As in the FPS variant, null scheme and godown ids become 0, so the .Value reads
            // below do not throw.
            if (objedmxPendingIssueOrderForWelfareFPSView.GodownId == null || objedmxPendingIssueOrderForWelfareFPSView.GodownId == 0) { objedmxPendingIssueOrderForWelfareFPSView.GodownId = 0; }

            rowGoodsIssue.IssueOrderId = objedmxPendingIssueOrderForWelfareFPSView.IssueOrderId;
            rowGoodsIssue.IssueOrderDate = Convert.ToDateTime(objedmxPendingIssueOrderForWelfareFPSView.IssueOrderDate);
            rowGoodsIssue.IssueOrderNo = Convert.ToInt32(objedmxPendingIssueOrderForWelfareFPSView.IssueOrderNo);
            rowGoodsIssue.FPSId = objedmxPendingIssueOrderForWelfareFPSView.FPSId;
            rowGoodsIssue.ContractorId = 0;
            rowGoodsIssue.SchemeId = objedmxPendingIssueOrderForWelfareFPSView.SchemeId.Value;
            rowGoodsIssue.ApplicationDate = dtServerDate;
            rowGoodsIssue.LoadingStartTime = dtServerDate;
            rowGoodsIssue.GodownId = objedmxPendingIssueOrderForWelfareFPSView.GodownId.Value;

            // The busy flag is set, then panel visibility is chosen from the scheme before the
            // issue order summary is built.
            isBusy = true;
            EnableDisableFPSandContractor();
            SetIssueOrderSummary();
        }

        #endregion
    }
}
