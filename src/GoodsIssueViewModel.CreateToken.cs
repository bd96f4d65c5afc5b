/*
 * Handles double-clicks on the goods-issue screen's grids and the two inserts that save a goods
 * issue. The double-click handler picks its action from the grid's Name. Search and token grids
 * load an existing goods issue by id, with GoodsIssueGetByGoodsIssueIdCompleted as the
 * asynchronous completion handler. Pending-issue-order grids set RefBPId and, after confirmation,
 * put the form into add mode from the focused row. InsertCreateToken and InsertHeader stamp
 * rowGoodsIssue with session identity and RefBPId, send it with the blocking GoodsIssueInsert
 * call, and on success reload the saved record by its new key. The shared fields include
 * intPkGoodsIssueId, intIssueOrderId, RefBPId, IsAddHeader/IsEditHeader and isBusy, so an insert
 * sends whatever RefBPId the last matching double-click left behind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.IO.IsolatedStorage;

using Microsoft.Practices.Prism.Commands;
using Common;
using Common.ServiceAgent.CommodityWCFAgent;
using Microsoft.Practices.Prism.Regions;
using CommodityModule.Views;
using DevExpress.Xpf.Editors;
using Common.CustomControls;
using System.Windows.Controls;
using CommodityModule.ChildWindow;


using DevExpress.Xpf.Grid;
using Common.SmartePDSService;
using Common.WCFDataServiceRefrence;
namespace CommodityModule.ViewModels
{
    public partial class GoodsIssueViewModel : VMbase, IConfirmNavigationRequest
       
    {
        #region GoodsIssueSearchView

        /// <summary>
        /// Double-click handler that gets the clicked control and routes on the grid's Name. The
        /// regions below are independent if-blocks, but a grid has one name, so in practice one
        /// load branch or one create-token branch does work. RefBPId is set on its own before the
        /// create-token branches run. When obj is null or no name matches, nothing is changed
        /// except the final ShowPopUpWindow(false).
        /// </summary>
        private void oncmdMouseDoubleClickPopup(object obj)
        {
            // Any exception from the casts, the service calls or the dialogs is caught here, so a
            // bad row shows an error message and the popup is hidden.
            try
            {
                if (obj != null)
                {
                    // grd is null when obj is not a GridControl, and only the type-name check
                    // below keeps it from being dereferenced.
                    GridControl grd = obj as GridControl;
                    // The check compares the exact runtime type name, so a subclass of GridControl
                    // with another type name skips every branch even though the 'as' cast above
                    // would succeed.
                    Type type1 = obj.GetType();
                    if (type1.Name == "GridControl")
                    {
                        #region GoodsIssue
                        // These three search grids share one load path; they differ only in which
                        // list they come from.
                        if (grd.Name == "grdSearch"  || grd.Name == "grdSearchMDM" || grd.Name == "grdSearchICDS")
                        {
                            // A negative FocusedRowHandle means no data row is focused, for
                            // example a group row or an empty grid, so nothing is loaded.
                            if (grd.View.FocusedRowHandle >= 0 && grd.GetFocusedRowCellValue("GoodsIssueId")!= null)
                            {
                                // Both ids are zeroed first. If the GoodsIssueId cast throws, both
                                // stay 0. If only the IssueOrderId cast throws, intPkGoodsIssueId
                                // keeps the new id while intIssueOrderId stays 0.
                                intPkGoodsIssueId = 0;
                                intIssueOrderId = 0;
                                intPkGoodsIssueId = (int)grd.GetFocusedRowCellValue("GoodsIssueId");
                                // The (int) cast throws if the cell holds any other type, and the
                                // catch below reports it.
                                intIssueOrderId = (int)grd.GetFocusedRowCellValue("IssueOrderId");
                                // isBusy is raised before the asynchronous request and is not
                                // cleared in this method.
                                isBusy = true;
                                blnSearchCategorywise = true;
                                // The request returns at once; the form is filled later when
                                // GoodsIssueGetByGoodsIssueIdCompleted runs with the result for
                                // intPkGoodsIssueId.
                                AgentCommodity.GoodsIssueGetByGoodsIssueId(intPkGoodsIssueId, new EventHandler<GoodsIssueGetByGoodsIssueIdCompletedEventArgs>(GoodsIssueGetByGoodsIssueIdCompleted));
                                // The search dialog is hidden right after the request is sent,
                                // without waiting for the load to finish. The token branches below
                                // do not hide it.
                                objGoodsIssueSearchView.HideHandlerDialog();
                            }
                        }
                        #endregion

                        #region Token
                        // Open-token grid: it loads the focused token like the search grids but
                        // leaves the search dialog open.
                        if (grd.Name == "grdOpenTokenSearch")
                        {
                            edmxGoodsIssueView rowPendingIssueOrderForFPSView = new edmxGoodsIssueView();
                            // When no usable row is focused, the popup is shown again instead of
                            // loading.
                            if (grd.View.FocusedRowHandle >= 0 && grd.GetFocusedRowCellValue("GoodsIssueId")!= null)
                            {
                                object row1 = grd.GetFocusedRow();
                                rowPendingIssueOrderForFPSView = ((DevExpress.Data.Async.Helpers.ReadonlyThreadSafeProxyForObjectFromAnotherThread)row1).OriginalRow as Common.WCFDataServiceRefrence.edmxGoodsIssueView;
                                intPkGoodsIssueId = 0;
                                intIssueOrderId = 0;
                                intPkGoodsIssueId = (int)grd.GetFocusedRowCellValue("GoodsIssueId");
                                intIssueOrderId = (int)grd.GetFocusedRowCellValue("IssueOrderId");
                                // The same load as the search branch, with isBusy set before the
                                // request is sent.
                                isBusy = true;
                                blnSearchCategorywise = true;
                                AgentCommodity.GoodsIssueGetByGoodsIssueId(intPkGoodsIssueId, new EventHandler<GoodsIssueGetByGoodsIssueIdCompletedEventArgs>(GoodsIssueGetByGoodsIssueIdCompleted));   
                               
                            }
                            else
                            {
                                ShowPopUpWindow(true);
                            }
                        }

                        // Closed-token grid: the same load path as the open-token grid.
                        if (grd.Name == "grdCloseTokenSearch")
                        {
                            edmxGoodsIssueView rowPendingIssueOrderForFPSView = new edmxGoodsIssueView();
                            if (grd.View.FocusedRowHandle >= 0 && grd.GetFocusedRowCellValue("GoodsIssueId")!= null)
                            {
                                object row1 = grd.GetFocusedRow();
                                rowPendingIssueOrderForFPSView = ((DevExpress.Data.Async.Helpers.ReadonlyThreadSafeProxyForObjectFromAnotherThread)row1).OriginalRow as Common.WCFDataServiceRefrence.edmxGoodsIssueView;
                                intPkGoodsIssueId = 0;
                                intIssueOrderId = 0;
                                intPkGoodsIssueId = (int)grd.GetFocusedRowCellValue("GoodsIssueId");
                                intIssueOrderId = (int)grd.GetFocusedRowCellValue("IssueOrderId");
                                blnSearchCategorywise = true;
                                isBusy = true;
                                AgentCommodity.GoodsIssueGetByGoodsIssueId(intPkGoodsIssueId, new EventHandler<GoodsIssueGetByGoodsIssueIdCompletedEventArgs>(GoodsIssueGetByGoodsIssueIdCompleted));
                                
                            }
                            else
                            {
                                // Reached when no data row is focused or the row has no
                                // GoodsIssueId.
                                ShowPopUpWindow(true);
                            }                            
                        }
                        #endregion

                        #region Pending Issue Order To Create Token
                        // RefBPId is chosen only by grid name and is not reset for other grids. A
                        // double-click on an unlisted grid leaves the previous value, which the
                        // next InsertCreateToken or InsertHeader writes into
                        // rowGoodsIssue.RefBPId.
                        if (grd.Name == "grdPendingIssueOrderFPSAdd")
                        {
                            RefBPId = 1111;
                        }

                        if (grd.Name == "grdPendingIssueOrderFPSWelfareAdd")
                        {
                            RefBPId = 1113;
                        }

                        if (grd.Name == "grdPendingIssueOrderMDMAdd")
                        {
                            RefBPId = 1227;
                        }

                        if (grd.Name == "grdPendingIssueOrderICDSAdd")
                        {
                            RefBPId = 1229;
                        }

                        if (grd.Name == "grdMiller")
                        {
                            RefBPId = 1436;
                        }

                        if (grd.Name == "grdAdimJanjati")
                        {
                            RefBPId = 1437;
                        }
                      
                        // This name is the one the Welfare FPS create-token branch below tests
                        // for.
                        if (grd.Name == "grdPendingIssueOrderWelfareFPSAdd")
                        {
                            RefBPId = 1113;
                        }
                        #endregion

                        #region Create Token
                        #region Regular FPS

                        // Regular FPS, miller and the grdAdimJanjati grid share one create-token
                        // path. Inside it, only grdPendingIssueOrderFPSAdd takes the FPS setup;
                        // the other two take the miller setup.
                        if ((grd.Name == "grdPendingIssueOrderFPSAdd") || (grd.Name == "grdMiller") || (grd.Name == "grdAdimJanjati"))
                        {
                            if (grd.View.FocusedRowHandle >= 0 && grd.GetFocusedRowCellValue("IssueOrderId")!= null)
                            {
                                // Here the question is asked before ClearAll, so answering No
                                // leaves the form and intIssueOrderId as they were. The Welfare,
                                // MDM and ICDS branches clear first.
                                if (commonStatic.MessageBoxConfirmation("Do you want to create token?.") == MessageBoxResult.Yes)
                                {
                                    // ClearAll runs before the toolbar, workflow and attachment
                                    // state is set for adding, so those settings are applied to an
                                    // empty form.
                                    ClearAll();                            
                                    objucButtonControl.EnableDisableActions("add");
                                    objucWorkFlow.SetWorkFlowByBPId(intBusinessProcessId);
                                    objucAttachment.EnabledControl = false;

                                    
                                    object row1 = grd.GetFocusedRow();

                                  
                                    intIssueOrderId = 0;
                                    intIssueOrderId = (int)grd.GetFocusedRowCellValue("IssueOrderId");

                                    // The close button is hidden while a new token is being built.
                                    // Regular FPS shows the category-wise tab, while the Welfare,
                                    // MDM and ICDS branches hide it.
                                    IsVisibilitybtnClosePopUp = Visibility.Hidden;                                    
                                    dxTabVisibilityCategoryWise = Visibility.Visible;
                                    TabControlMainIndex = 0;
                                    IsAddHeader = true;
                                    IsEditHeader = false;

                                    if (IsAddHeader)
                                    {
                                        if (grd.Name == "grdPendingIssueOrderFPSAdd")
                                        {
                                            // The focused row arrives as a DevExpress thread-safe
                                            // proxy, so the entity is read from OriginalRow. The
                                            // hard cast throws if the row is not a proxy. The 'as'
                                            // yields null if OriginalRow is another type.
                                            objedmxIssueOrderForFPSView = ((DevExpress.Data.Async.Helpers.ReadonlyThreadSafeProxyForObjectFromAnotherThread)row1).OriginalRow as Common.WCFDataServiceRefrence.edmxPendingIssueOrderForFPSView;

                                            // objedmxIssueOrderForFPSView is assigned first so
                                            // that it holds the focused row when
                                            // SetPendingIssueOrderForFPSAdd runs. FilterCommodity
                                            // is called after it.
                                            SetPendingIssueOrderForFPSAdd();
                                            FilterCommodity();
                                          

                                            if (IsAddHeader)
                                            {
                                                DisableControls();
                                                EnableControlHeader = true;
                                                // The FPS number popup is closed once the header
                                                // fields are enabled.
                                                ShowPopUpFPSNoWindow(false);
                                                
                                            }
                                        }
                                        else
                                        {
                                            // Here the row is taken as it is rather than through a
                                            // proxy's OriginalRow. The 'as' leaves
                                            // rowPendingIssueOrderForMillerView null when the
                                            // focused row is any other type.
                                            rowPendingIssueOrderForMillerView = (row1) as dbmlPendingIssueOrderForMillerView;

                                            objucButtonControl.EnableDisableActions("add");
                                            objucWorkFlow.SetWorkFlowByBPId(intBusinessProcessId);
                                            objucAttachment.EnabledControl = false;
                                            IsAddHeader = true;
                                            IsEditHeader = false;


                                            SetPendingIssueOrderForMillerAdd();

                                            if (IsAddHeader)
                                            {
                                                // After the header is filled, only header editing
                                                // stays enabled. The general, commodity and
                                                // category-wise editing flags are turned off, and
                                                // both button helpers get every flag false.
                                                EnableControl = false;
                                                EnableControlCommodity = false;
                                                EnableControlHeader = true;
                                                AllowEditingCategoryWise = false;
                                                EnableDisableLoadingDetailButtonControl(false, false,false,false);
                                                EnableDisableCategoryWiseButtonControl(false,false,false);
                                            }
                                        }

                                        
                                        
                                    }
                                }
                            }
                            else
                            {
                                // No data row is focused or IssueOrderId is null, so the popup is
                                // shown again.
                                ShowPopUpWindow(true);
                            }
                        }
                        #endregion

                        #region Welfare FPS
                        if (grd.Name == "grdPendingIssueOrderWelfareFPSAdd")
                        {
                            if (grd.View.FocusedRowHandle >= 0 && grd.GetFocusedRowCellValue("IssueOrderId")!= null)
                            {
                                // In this branch ClearAll and the field assignments run before the
                                // confirmation. Answering No still leaves a cleared form, a new
                                // intIssueOrderId and the Welfare row stored.
                                ClearAll();
                                
                                object row1 = grd.GetFocusedRow();
                               
                                
                                intIssueOrderId = 0;
                                intIssueOrderId = (int)grd.GetFocusedRowCellValue("IssueOrderId");
                                
                                // The Welfare row is unwrapped from the proxy the same way as the
                                // FPS row. A null result comes from 'as' when OriginalRow is
                                // another type.
                                objedmxPendingIssueOrderForWelfareFPSView = ((DevExpress.Data.Async.Helpers.ReadonlyThreadSafeProxyForObjectFromAnotherThread)row1).OriginalRow as Common.WCFDataServiceRefrence.edmxPendingIssueOrderForWelfareFPSView;

                                IsVisibilitybtnClosePopUp = Visibility.Hidden;                               
                                dxTabVisibilityCategoryWise = Visibility.Hidden;
                                TabControlMainIndex = 0;

                                if (commonStatic.MessageBoxConfirmation("Do you want to create token for this Welfare.") == MessageBoxResult.Yes)
                                {                                    
                                    objucButtonControl.EnableDisableActions("add");
                                    objucWorkFlow.SetWorkFlowByBPId(intBusinessProcessId);
                                    objucAttachment.EnabledControl = false;
                                    IsAddHeader = true;
                                    IsEditHeader = false;
                                    
                                    // SetPendingIssueOrderForWelfareFPSAdd is called after
                                    // IsAddHeader is set true and the row field is assigned above.
                                    SetPendingIssueOrderForWelfareFPSAdd();
                                    if (IsAddHeader)
                                    {
                                        // After the header is set, only header editing stays
                                        // enabled, as in the miller path.
                                        EnableControl = false;
                                        EnableControlCommodity = false;
                                        EnableControlHeader = true;
                                        AllowEditingCategoryWise = false;

                                        EnableDisableLoadingDetailButtonControl(false, false,false,false);
                                        EnableDisableCategoryWiseButtonControl(false,false, false);
                                         
                                    }
                                }
                                
                            }
                            else
                            {
                                ShowPopUpWindow(true);
                            }          
                        }

                        #endregion


                        #region MDM
                        if (grd.Name == "grdPendingIssueOrderMDMAdd")
                        {
                            if (grd.View.FocusedRowHandle >= 0 && grd.GetFocusedRowCellValue("IssueOrderId")!= null)
                            {
                                // As with Welfare, the form is cleared and the row stored before
                                // the user confirms.
                                ClearAll();

                                object row1 = grd.GetFocusedRow();

                                intIssueOrderId = 0;
                                intIssueOrderId = (int)grd.GetFocusedRowCellValue("IssueOrderId");
                                 
                                // The MDM row is read through the proxy's OriginalRow. A null
                                // result comes from 'as' when OriginalRow is another type.
                                objedmxPendingIssueorderForMDM = ((DevExpress.Data.Async.Helpers.ReadonlyThreadSafeProxyForObjectFromAnotherThread)row1).OriginalRow as Common.WCFDataServiceRefrence.edmxPendingIssueorderForMDM;

                                IsVisibilitybtnClosePopUp = Visibility.Hidden;
                                dxTabVisibilityCategoryWise = Visibility.Hidden;
                                TabControlMainIndex = 0;

                                if (commonStatic.MessageBoxConfirmation("Do you want to create token for this contractor.") == MessageBoxResult.Yes)
                                {
                                    objucButtonControl.EnableDisableActions("add");
                                    objucWorkFlow.SetWorkFlowByBPId(intBusinessProcessId);
                                    objucAttachment.EnabledControl = false;
                                    IsAddHeader = true;
                                    IsEditHeader = false;

                                    // The MDM header is filled only after the user confirms. The
                                    // editing flags below then lock everything except the header.
                                    SetPendingIssueOrderForMDMAdd();
                                    if (IsAddHeader)
                                    {
                                        EnableControl = false;
                                        EnableControlCommodity = false;
                                        EnableControlHeader = true;
                                        AllowEditingCategoryWise = false;

                                        EnableDisableLoadingDetailButtonControl(false, false, false, false);
                                        EnableDisableCategoryWiseButtonControl(false, false, false);
                                    }
                                }
                            }
                            else
                            {
                                ShowPopUpWindow(true);
                            } 
                        }

                        #endregion

                        #region ICDS
                        if (grd.Name == "grdPendingIssueOrderICDSAdd")
                        {
                            if (grd.View.FocusedRowHandle >= 0 && grd.GetFocusedRowCellValue("IssueOrderId") != null)
                            {
                                // The form is cleared and intIssueOrderId is set before the
                                // confirmation, as in the MDM branch.
                                ClearAll();

                                object row1 = grd.GetFocusedRow();

                                intIssueOrderId = 0;
                                intIssueOrderId = (int)grd.GetFocusedRowCellValue("IssueOrderId");
                                // Unlike the other create-token branches, the ICDS row is cast
                                // directly with no proxy unwrapping. A focused row of any other
                                // type throws InvalidCastException, which the catch block reports.
                                objedmxPendingIssueorderForICDS = (dbmlPendingIssueorderForICD)row1;

                                IsVisibilitybtnClosePopUp = Visibility.Hidden;
                                dxTabVisibilityCategoryWise = Visibility.Hidden;
                                TabControlMainIndex = 0;

                                if (commonStatic.MessageBoxConfirmation("Do you want to create token for this contractor.") == MessageBoxResult.Yes)
                                {
                                    objucButtonControl.EnableDisableActions("add");
                                    objucWorkFlow.SetWorkFlowByBPId(intBusinessProcessId);
                                    objucAttachment.EnabledControl = false;
                                    IsAddHeader = true;
                                    IsEditHeader = false;

                                    // SetPendingIssueOrderForICDSAdd runs only after confirmation,
                                    // with IsAddHeader already true.
                                    SetPendingIssueOrderForICDSAdd();
                                    if (IsAddHeader)
                                    {
                                        EnableControl = false;
                                        EnableControlCommodity = false;
                                        EnableControlHeader = true;
                                        AllowEditingCategoryWise = false;

                                        EnableDisableLoadingDetailButtonControl(false, false, false, false);
                                        EnableDisableCategoryWiseButtonControl(false,false, false);
                                    }
                                }

                            }
                            else
                            {
                                ShowPopUpWindow(true);
                            }              
                        }
                        #endregion

                        #endregion                          
                    }
                }
                // Runs after every branch that finishes without an exception, including when obj
                // is null or no grid name matched.
                ShowPopUpWindow(false);
            }
            catch (Exception ex)
            {
                // The popup is hidden on failure too, before the error is shown.
                ShowPopUpWindow(false);
                // The report carries the executing assembly's name, the type and method taken
                // through reflection, and the exception message.
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion      
       

        /// <summary>
        /// Saves a new token with no confirmation prompt. One header row is sent with the current
        /// loading summary and category-wise lists and an empty loading-detail list. On success the
        /// screen switches to edit mode for the returned key.
        /// </summary>
        private void InsertCreateToken()
        {
            // GoodsIssueInsert takes collections, so the single header is wrapped in a one-item
            // ObservableCollection.
            ObservableCollection<dbmlGoodsIssue> rows = new ObservableCollection<dbmlGoodsIssue>();
            returndbmlGoodsIssue rt = new returndbmlGoodsIssue();

            // Database, office and user ids come from the session in SecurityInfoClient. Create
            // and update get the same user and local DateTime.Now, so a new row starts with update
            // equal to create.
            rowGoodsIssue.DbId = SecurityInfoClient.DBId;
            rowGoodsIssue.BPId = intBusinessProcessId;
            rowGoodsIssue.OfficeId = SecurityInfoClient.OfficeId;
            rowGoodsIssue.CreateId = SecurityInfoClient.UserId;
            rowGoodsIssue.CreateDate = DateTime.Now;
            rowGoodsIssue.UpdateId = SecurityInfoClient.UserId;
            rowGoodsIssue.UpdateDate = DateTime.Now;
            // RefBPId is whatever the last double-click on a pending-order grid left in the field.
            rowGoodsIssue.RefBPId = RefBPId;

            rows.Add(rowGoodsIssue);
            rt.objdbmlGoodsIssue = rows;
            // The summary and category-wise collections are sent as the view model's own field
            // instances.
            rt.objdbmlGoodsIssueLoadingSummary = listGoodsIssueLoadingSummary;
            // The loading detail is sent as an empty collection, so the token is saved without any
            // loading lines.
            rt.objdbmlGoodsIssueLoadingDetail = new ObservableCollection<dbmlGoodsIssueLoadingDetail>();
            rt.objdbmlGoodsIssueCommodityCategoryWise = listGoodsIssueCommodityCategoryWise;

            isBusy = true;
            // The call blocks until it returns. Only StatusId 1 is treated as success; any other
            // value shows the status text as an error.
            returndbmlGoodsIssue rtGoodsIssue = AgentCommodity.GoodsIssueInsert(rt);
            if (rtGoodsIssue.objdbmlStatus.StatusId == 1)
            {
                // On success the form switches from add to edit mode, so a later save goes down
                // the edit path.
                IsEditHeader = true;
                IsAddHeader = false;
                intPkGoodsIssueId = 0;
                blnSearchCategorywise = true;

                objucButtonControl.EnableDisableActions("save");
                // The server's PKTableId becomes the current goods issue id and is reloaded
                // through the asynchronous get. The success message can appear before that reload
                // completes.
                intPkGoodsIssueId = rtGoodsIssue.objdbmlPKTable.PKTableId;
                AgentCommodity.GoodsIssueGetByGoodsIssueId(intPkGoodsIssueId, new EventHandler<GoodsIssueGetByGoodsIssueIdCompletedEventArgs>(GoodsIssueGetByGoodsIssueIdCompleted));
                commonStatic.MessageBoxInformation("Data Saved Successfully!");
            }
            else
            {
                // isBusy is cleared here only on failure. On success it stays set for the
                // asynchronous reload.
                isBusy = false;
                commonStatic.MessageBoxError(rtGoodsIssue.objdbmlStatus.Status);
            }
        }

        /// <summary>
        /// Saves the header with one loading-detail line after the user confirms. The loading
        /// summary is trimmed to the detail's commodity and the category-wise list is reset to
        /// empty. If the user declines, add mode clears the form and edit mode reloads the stored
        /// record.
        /// </summary>
        private void InsertHeader()
        {
            ObservableCollection<dbmlGoodsIssue> rows = new ObservableCollection<dbmlGoodsIssue>();
            ObservableCollection<dbmlGoodsIssueLoadingDetail> rowsLoadingDetail = new ObservableCollection<dbmlGoodsIssueLoadingDetail>();
            returndbmlGoodsIssue rt = new returndbmlGoodsIssue();
            
            if (commonStatic.MessageBoxConfirmation("Do you want to Save") == MessageBoxResult.Yes)
            {
                rowGoodsIssue.DbId = SecurityInfoClient.DBId;
                rowGoodsIssue.BPId = intBusinessProcessId;
                rowGoodsIssue.OfficeId = SecurityInfoClient.OfficeId;
                rowGoodsIssue.CreateId = SecurityInfoClient.UserId;
                rowGoodsIssue.CreateDate = DateTime.Now;
                rowGoodsIssue.UpdateId = SecurityInfoClient.UserId;
                rowGoodsIssue.UpdateDate = DateTime.Now;
                rowGoodsIssue.RefBPId = RefBPId;

                // Exactly one loading-detail row is sent: the one currently in
                // rowGoodsIssueLoadingDetail.
                rowsLoadingDetail.Add(rowGoodsIssueLoadingDetail);
                rows.Add(rowGoodsIssue);

                rt.objdbmlGoodsIssue = rows;
                rt.objdbmlGoodsIssueLoadingDetail = rowsLoadingDetail;

                // With a null or empty summary list, the summary is not assigned to rt and nothing
                // is removed.
                if (listGoodsIssueLoadingSummary != null && listGoodsIssueLoadingSummary.Count > 0)
                {
                    // Picks the summary entries whose CommodityId differs from the detail line's.
                    // Example: with summary commodities 5, 7, 5 and a detail commodity of 5, the
                    // one entry for 7 is selected.
                    var item =
                        from item1 in listGoodsIssueLoadingSummary
                        where item1.CommodityId != rowGoodsIssueLoadingDetail.CommodityId
                        select item1;

                    // The query is copied into a list first, because removing items from the
                    // collection while the LINQ query is still enumerating it would throw
                    // InvalidOperationException.
                    List<dbmlGoodsIssueLoadingSummary> items = item.ToList();

                    foreach (var itm in items)
                    {
                        // This removes items from the view model's own summary collection, so
                        // after the loop it holds only entries for the detail's commodity; in the
                        // example, the two entries for 5.
                        listGoodsIssueLoadingSummary.Remove(itm);
                    }

                    rt.objdbmlGoodsIssueLoadingSummary = listGoodsIssueLoadingSummary;
                }
                //Entry Commodity Category Wise     
                listGoodsIssueCommodityCategoryWise = new ObservableCollection<dbmlGoodsIssueCommodityCategoryWise>();
                // The field is replaced with a new empty collection and sent, so any category-wise
                // entries on the form are dropped from both the request and the view model.
                rt.objdbmlGoodsIssueCommodityCategoryWise = listGoodsIssueCommodityCategoryWise;

                isBusy = true;
                // A blocking insert with the same success test as InsertCreateToken: StatusId 1.
                returndbmlGoodsIssue rtGoodsIssue = AgentCommodity.GoodsIssueInsert(rt);
                if (rtGoodsIssue.objdbmlStatus.StatusId == 1)
                {
                    intPkGoodsIssueId = 0;
                    // The new key replaces intPkGoodsIssueId and the record is reloaded
                    // asynchronously. IsAddHeader and IsEditHeader are left unchanged here.
                    intPkGoodsIssueId = rtGoodsIssue.objdbmlPKTable.PKTableId;
                    AgentCommodity.GoodsIssueGetByGoodsIssueId(intPkGoodsIssueId, new EventHandler<GoodsIssueGetByGoodsIssueIdCompletedEventArgs>(GoodsIssueGetByGoodsIssueIdCompleted));
                    commonStatic.MessageBoxInformation("Data Saved Successfully!");
                }
                else
                {
                    // On failure the busy flag is cleared and the server's status text is shown.
                    isBusy = false;
                    commonStatic.MessageBoxError(rtGoodsIssue.objdbmlStatus.Status);
                }
            }
            else
            {
                // Declining in add mode discards the form. In edit mode the saved record is
                // fetched again by intPkGoodsIssueId, which overwrites unsaved edits. If neither
                // flag is set, nothing happens.
                if (this.IsAddHeader)
                {
                    ClearAll();
                }
                else if (this.IsEditHeader)
                {
                    // The reload uses the same completion handler as the other loads, so the form
                    // is refilled from the server's copy.
                    AgentCommodity.GoodsIssueGetByGoodsIssueId(intPkGoodsIssueId, new EventHandler<GoodsIssueGetByGoodsIssueIdCompletedEventArgs>(GoodsIssueGetByGoodsIssueIdCompleted));
                }
            }
        }
    }
}
