/*
 * Holds the grid, command and lookup logic for an issue-order screen whose header row
 * (objdbmlIssueOrderForFPSRow) owns a collection of indent rows (objdbmlIssueOrderIndent) shown in
 * a DevExpress grid. InitializeCommands creates every command the view binds to and starts the
 * lookup loads. BusinessProcessWise then sets tab and visibility state from intBusinessProcessId
 * and requests category lists, and choosing a scheme while the header is being added or edited
 * rebuilds the category list through BindCategory. The grid's Loaded event stores the GridControl
 * in propGrd, which row validation needs for the focused row handle. New-row and validate-row
 * handlers fill defaults and check required fields, and the row last validated becomes the target
 * of the delete command.
 */
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Regions;
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Collections.ObjectModel;
using System.Windows.Threading;
using Loding;
using System.Reflection;
using Common.ServiceAgent.MasterWCFAgent;
using Common.ServiceAgent.CommodityWCFAgent;
using Common.SmartePDSService;

using System.Windows.Documents;
using System.Data;

namespace CommodityModule.ViewModels
{
    public partial class IssueOrderForFPSViewModel : VMbase, IConfirmNavigationRequest, INavigationAware
    {
        #region - - - Bind list Category with Part List - - -

        /// <summary>
        /// Exposes the backing field _objdbmlDistinctSchemeCategory and raises change notification
        /// under this property's own name so bound controls refresh when the collection is
        /// replaced.
        /// </summary>
        public ObservableCollection<dbmlSchemeCategory> objdbmlSchemeCategory
        {
            get { return _objdbmlDistinctSchemeCategory; }
            set
            {
                _objdbmlDistinctSchemeCategory = value;
                RaisePropertyChanged("objdbmlSchemeCategory");
            }
        }

        /// <summary>
        /// Rebuilds objdbmlCommodityCategory from the scheme-category view rows whose SchemeTypeId
        /// equals the header's SchemeId; e.g. view rows with SchemeTypeId 5, 5 and 7 and SchemeId 5
        /// yield two categories. If the view is null or empty, or there is no header row, nothing
        /// is touched and the previous category list stays.
        /// </summary>
        private void BindCategory()
        {
            if (objdbmlSchemeCategoryView != null && objdbmlSchemeCategoryView.Count > 0 && objdbmlIssueOrderForFPSRow != null)
            {
                // A fresh collection is assigned on every qualifying call, so categories from a
                // previously chosen scheme never remain in the list.
                objdbmlCommodityCategory = new ObservableCollection<dbmlCommodityCategory>();
                List<dbmlSchemeCategoryView> objSchemeCategory =
                    (from a in objdbmlSchemeCategoryView
                     where
                     a.SchemeTypeId == objdbmlIssueOrderForFPSRow.SchemeId
                     select a).ToList();

                foreach (dbmlSchemeCategoryView item in objSchemeCategory)
                {
                    // CategoryId is nullable here; a row with no value makes .Value throw
                    // InvalidOperationException, which the calling edit handler's catch reports.
                    objdbmlCommodityCategory.Add(new dbmlCommodityCategory()
                    {
                        CategoryId = item.CategoryId.Value,
                        Category = item.Category
                    });
                }
            }
        }



        #endregion - - - Bind list Category with Part List - - -

        #region - - - Business Process Wise - - -

        /// <summary>
        /// Maps intBusinessProcessId to a tab index, group-box and tab visibility, and category
        /// visibility, then issues two asynchronous requests with a scheme-type id list. Only the
        /// three listed values are recognised; any other value changes no setting and sends no
        /// request. The values are exclusive, so at most one branch runs even though the checks are
        /// separate ifs.
        /// </summary>
        private void BusinessProcessWise()
        {
            if (intBusinessProcessId == 1111)
            {
                TabControlChildIndex = 3;
                GrpBooxVisibility = Visibility.Visible;
                dxTabVisibilityTPDS = Visibility.Collapsed;
                dxTabVisibilityAnnapurna = Visibility.Collapsed;
                dxTabVisibilityWelFare = Visibility.Collapsed;
                IsVisibleCategory = true;

                // Both requests take the same id list and complete through their callbacks, so the
                // category data is not yet present when this method returns.
                AgentCommodity.DistinctSchemeCategoryViewGetBySchemeTypeIdsInList(CommonHardCodeFunctions.GetDistinctSchemeCategoryViewGetBySchemeTypeIdsTPDS(), DistinctSchemeCategoryViewGetBySchemeTypeIdsInListCompleted);
                AgentCommodity.CommodityCategoryGetBySchemeTypeIdsInList(CommonHardCodeFunctions.GetDistinctSchemeCategoryViewGetBySchemeTypeIdsTPDS(), CommodityCategoryGetBySchemeTypeIdsInListCompleted);
            }

            if (intBusinessProcessId == 1113)
            {
                // This branch is the only one that shows the welfare tab and the only one that
                // hides the category field.
                TabControlChildIndex = 1;
                GrpBooxVisibility = Visibility.Visible;
                dxTabVisibilityTPDS = Visibility.Collapsed;
                dxTabVisibilityAnnapurna = Visibility.Collapsed;
                dxTabVisibilityWelFare = Visibility.Visible;
                IsVisibleCategory = false;

                AgentCommodity.DistinctSchemeCategoryViewGetBySchemeTypeIdsInList(CommonHardCodeFunctions.GetDistinctSchemeCategoryViewGetBySchemeTypeIdsAnnpurnaSocialWelfare(), DistinctSchemeCategoryViewGetBySchemeTypeIdsInListCompleted);
                AgentCommodity.CommodityCategoryGetBySchemeTypeIdsInList(CommonHardCodeFunctions.GetDistinctSchemeCategoryViewGetBySchemeTypeIdsAnnpurnaSocialWelfare(), CommodityCategoryGetBySchemeTypeIdsInListCompleted);

            }

            // Same tab index and category visibility as the first branch, but the group box is
            // Hidden (keeping its layout space) instead of Visible, and the id list is the one the
            // second branch uses.
            if (intBusinessProcessId == 1228)
            {
                TabControlChildIndex = 3;
                GrpBooxVisibility = Visibility.Hidden;
                dxTabVisibilityTPDS = Visibility.Collapsed;
                dxTabVisibilityAnnapurna = Visibility.Collapsed;
                dxTabVisibilityWelFare = Visibility.Collapsed;
                IsVisibleCategory = true;


                AgentCommodity.DistinctSchemeCategoryViewGetBySchemeTypeIdsInList(CommonHardCodeFunctions.GetDistinctSchemeCategoryViewGetBySchemeTypeIdsAnnpurnaSocialWelfare(), DistinctSchemeCategoryViewGetBySchemeTypeIdsInListCompleted);
                AgentCommodity.CommodityCategoryGetBySchemeTypeIdsInList(CommonHardCodeFunctions.GetDistinctSchemeCategoryViewGetBySchemeTypeIdsAnnpurnaSocialWelfare(), CommodityCategoryGetBySchemeTypeIdsInListCompleted);

            }

        }

        #endregion - - - Business Process Wise -- -

        #region - - - lookupcontroller - - -

        public ICommand cmdDeleteFun { get; private set; }

        #region - - - EditValueChangedEventArgs - - -

        public RelayCommand<EditValueChangedEventArgs> cmdEditValueChangedScheme { get; private set; }

        /// <summary>
        /// Reacts to the scheme editor only while the header is in add or edit mode; clearing the
        /// editor (null value) leaves SchemeId as it was. The (int) cast expects a boxed int, and
        /// any other value type throws InvalidCastException, which the catch reports.
        /// </summary>
        private void oncmdEditValueChangedScheme(EditValueChangedEventArgs e)
        {
            try
            {
                if (IsAddHeader || IsEditHeader)
                {
                    if (e.NewValue == null)
                    {
                        return;
                    }
                    if (e.NewValue != e.OldValue)
                    {
                        objdbmlIssueOrderForFPSRow.SchemeId = (int)e.NewValue;
                        // SchemeId must be written before BindCategory runs, since that method
                        // filters by it.
                        BindCategory();
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are shown in a message box with the assembly, class and method names
                // instead of propagating; every handler in this file follows the same pattern.
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        #endregion - - - EditValueChangedEventArgs - - -

        #region - - - InitNewRow - - -
        public RelayCommand<InitNewRowEventArgs> cmdInitNewRow { get; private set; }
        public RelayCommand<object> cmdGrdLoaded { get; private set; }

        #endregion - - - InitNewRow - - -

        #region - - - ValidateRow,OncellValueChanged,FocusedRowChanged - - -

        public RelayCommand<GridRowValidationEventArgs> cmdValidateRow { get; private set; }
        public RelayCommand<FocusedRowChangedEventArgs> cmdFocusedRowChanged { get; private set; }

        /// <summary>
        /// Stamps audit fields, then applies checks in a fixed order: duplicate commodity,
        /// commodity, category, allocation type, month, unit, rate. The first failure shows a
        /// message, focuses that column and sets IsValid to false so the grid keeps the row in edit
        /// mode. The quantity cap at the end runs only when every check passes.
        /// </summary>
        private void OncmdValidateRow(GridRowValidationEventArgs obj)
        {
            try
            {
                if (obj != null)
                {
                    dbmlIssueOrderIndent objdbmlIssueOrderIndenLocalRow = (dbmlIssueOrderIndent)obj.Row;
                    if (objdbmlIssueOrderIndenLocalRow == null)
                    {
                        return;
                    }

                    // Stored before any check, so even a row that then fails validation becomes
                    // the row bbtnDeleteFun removes.
                    objdbmlIssueOrderIndentRow = (dbmlIssueOrderIndent)obj.Row;

                    // Both creation and update fields are written on every validation, so
                    // re-validating an existing row overwrites its CreateDate and CreateId with
                    // the current values.
                    objdbmlIssueOrderIndenLocalRow.CreateDate = objDateTime;
                    objdbmlIssueOrderIndenLocalRow.CreateId = SecurityInfoClient.UserId;
                    objdbmlIssueOrderIndenLocalRow.UpdateId = SecurityInfoClient.UserId;
                    objdbmlIssueOrderIndenLocalRow.UpdateDate = objDateTime;

                    // propGrd is set only by oncmdGrdLoaded; if the grid has not raised Loaded,
                    // this line throws NullReferenceException and the catch reports it.
                    intRowHandle = propGrd.View.FocusedRowHandle;
                    // Counts rows in the collection that share this row's commodity; a count of
                    // two or more is rejected, e.g. commodity 10 present in two rows gives 2 and
                    // shows the message.
                    int intcount = objdbmlIssueOrderIndent.Where(d => d.CommodityId == objdbmlIssueOrderIndenLocalRow.CommodityId).Count();


                    if (intcount >= 2)
                    {
                        commonStatic.MessageBoxInformation("Record already exist.");
                        obj.IsValid = false;
                        return;
                    }

                    // Zero is treated as "not selected" for this and the following id fields.
                    if (objdbmlIssueOrderIndenLocalRow.CommodityId == 0)
                    {
                        commonStatic.MessageBoxInformation("Please Commodity.");
                        SetFocusedGridColumn("CommodityId");
                        obj.IsValid = false;
                        return;
                    }

                    if ( objdbmlIssueOrderIndenLocalRow.CategoryId == 0)
                    {
                        commonStatic.MessageBoxInformation("Please enter Category.");
                        SetFocusedGridColumn("CategoryId");
                        obj.IsValid = false;
                        return;
                    }

                    if (objdbmlIssueOrderIndenLocalRow.AllocationTypeId == 0)
                    {
                        commonStatic.MessageBoxInformation("Please enter Allocation Type.");
                        SetFocusedGridColumn("AllocationTypeId");
                        obj.IsValid = false;
                        return;
                    }

                    // Month is checked through commonStatic.IsDateNull rather than compared with
                    // zero.
                    if (commonStatic.IsDateNull(objdbmlIssueOrderIndenLocalRow.Month))
                    {
                        commonStatic.MessageBoxInformation("Please Month.");
                        SetFocusedGridColumn("Month");
                        obj.IsValid = false;
                        return;
                    }

                    if (objdbmlIssueOrderIndenLocalRow.UOMId == 0)
                    {
                        commonStatic.MessageBoxInformation("Please select Unit.");
                        SetFocusedGridColumn("UOMId");
                        obj.IsValid = false;
                        return;
                    }

                    if (objdbmlIssueOrderIndenLocalRow.Rate == 0)
                    {
                        commonStatic.MessageBoxInformation("Please enter Rate.");
                        SetFocusedGridColumn("Rate");
                        obj.IsValid = false;
                        return;
                    }

                    // For every business process except 1113, indent quantity is capped at
                    // eligible quantity: eligible 50 with indent 60 stores 50, while indent 40
                    // stays 40.
                    if (intBusinessProcessId != 1113)
                    {
                        if (objdbmlIssueOrderIndenLocalRow.EligibleQuantity < objdbmlIssueOrderIndenLocalRow.IndentQuantity)
                        {
                            objdbmlIssueOrderIndenLocalRow.IndentQuantity = (decimal)objdbmlIssueOrderIndenLocalRow.EligibleQuantity;
                        }
                    }


                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        /// <summary>
        /// Requires a header with a non-zero FPSId and a non-null, non-zero SchemeId. Without them,
        /// the indent collection is replaced by an empty one (discarding any existing rows) and a
        /// message is shown. Otherwise every row, not just the new one, gets SrNo renumbered from 1
        /// in collection order, Month set from the month list entry matching IndentDate, and UOMId
        /// set to 3.
        /// </summary>
        private void oncmdInitNewRow(InitNewRowEventArgs obj)
        {
            try
            {
                if (propGrd != null)
                {
                    if (objdbmlIssueOrderForFPSRow == null)
                    {
                        return;
                    }

                    if (objdbmlIssueOrderForFPSRow.FPSId == 0 || (objdbmlIssueOrderForFPSRow.SchemeId == null || objdbmlIssueOrderForFPSRow.SchemeId == 0))
                    {
                        // Assigning a new empty collection clears the grid's rows rather than just
                        // rejecting the new row.
                        objdbmlIssueOrderIndent = new ObservableCollection<dbmlIssueOrderIndent>();
                        commonStatic.MessageBoxInformation("Please select FPS");
                        return;
                    }


                    // Renumbering follows collection order, so with three rows they become 1, 2
                    // and 3 even after an earlier row was removed.
                    int intSrNo = 1;
                    foreach (dbmlIssueOrderIndent item in objdbmlIssueOrderIndent)
                    {
                        item.SrNo = intSrNo;
                        intSrNo++;

                        // The indent date and its month and year are recomputed for each row
                        // although they are the same for all rows.
                        DateTime dateTime1 = Convert.ToDateTime(objdbmlIssueOrderForFPSRow.IndentDate);
                        int intMonth = dateTime1.Month;
                        int intYear = dateTime1.Year;

                        // If the month list has no entry for that month and year, the row's Month
                        // keeps whatever value it already had.
                        if (objdbmlMonthYearList.Where(a => a.Month == intMonth && a.Year == intYear).FirstOrDefault() != null)
                        {
                            item.Month = objdbmlMonthYearList.Where(a => a.Month == intMonth && a.Year == intYear).FirstOrDefault().Date;
                        }

                        item.UOMId = 3;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        /// <summary>
        /// The "as" cast yields null when the argument is not a GridControl, leaving propGrd null
        /// for the later handlers.
        /// </summary>
        private void oncmdGrdLoaded(object obj)
        {
            propGrd = obj as GridControl;
        }

        #endregion - - - ValidateRow,OncellValueChanged,FocusedRowChanged - - -

        #region - - - PreviewKeyDown - - -

        public RelayCommand<KeyEventArgs> cmdPreviewKeyDown { get; private set; }

        #endregion - - - PreviewKeyDown - - -

        #region - - - HiddenEditor - - -

        public RelayCommand<EditorEventArgs> cmdHiddenEditor { get; private set; }

        #endregion - - - HiddenEditor - - -

        #endregion - - - lookupcontroller - - -

        #region - - - Command - - -

        #region - - - Delete - - -

        /// <summary>
        /// Removes objdbmlIssueOrderIndentRow, the row most recently passed through validation,
        /// which is not necessarily the focused one. The parameter is only tested for null.
        /// ObservableCollection.Remove does nothing when the row is no longer in the collection.
        /// </summary>
        public void bbtnDeleteFun(object objparameter)
        {

            try
            {
                if (objparameter != null)
                {
                    if (objdbmlIssueOrderIndentRow != null && objdbmlIssueOrderIndent.Count > 0)
                    {
                        if (commonStatic.MessageBoxConfirmation("Do you want to Remove") == MessageBoxResult.Yes)
                        {
                            objdbmlIssueOrderIndent.Remove(objdbmlIssueOrderIndentRow);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        #endregion - - - Delete - - -

        #region - - - Indent - - -

        /// <summary>
        /// "CloseSearchWindow" only hides the search panel. Otherwise each enabled search flag runs
        /// a synchronous service query, and a later query overwrites the result of an earlier one.
        /// The "All" search also passes the user's office id, while the FPS number and month
        /// searches do not. If no flag is set, the previous result stays in
        /// listIssueOrderIndentSearch.
        /// </summary>
        private void oncmdIndentOperation(object obj)
        {
            try
            {
                if (obj != null)
                {
                    if (obj.ToString() == "CloseSearchWindow")
                    {
                        ShowSearchWindow(false);
                        return;
                    }

                    if (IsSearchAll)
                    {
                        WaitClass.showPleaseWait(2); //Loding
                        listIssueOrderIndentSearch = AgentCommodity.IssueOrderForFPSViewGetBySearchTypeOfficeId("All", SearchByFPSNo, SearchByDocumentMonth, intBusinessProcessId, SecurityInfoClient.OfficeId).listIssueOrderForFPSView;
                    }
                    if (IsSearchByFPSNo)
                    {
                        // A null SearchByFPSNo makes Trim throw; the catch closes the wait form
                        // and reports the error.
                        if (SearchByFPSNo.Trim() != string.Empty)
                        {
                            WaitClass.showPleaseWait(2); //Loding
                            listIssueOrderIndentSearch = AgentCommodity.IssueOrderForFPSViewGetBySearchType("FPSNo", SearchByFPSNo, SearchByDocumentMonth, intBusinessProcessId).listIssueOrderForFPSView;
                        }
                        else
                        {
                            commonStatic.MessageBoxInformation("Please enter FPS No.");
                            return;
                        }
                    }
                    if (IsSearchByDocumentMonth)
                    {
                        if (SearchByDocumentMonth != null)
                        {
                            WaitClass.showPleaseWait(2); //Loding
                            listIssueOrderIndentSearch = AgentCommodity.IssueOrderForFPSViewGetBySearchType("Month", SearchByFPSNo, SearchByDocumentMonth, intBusinessProcessId).listIssueOrderForFPSView;
                        }
                        else
                        {
                            commonStatic.MessageBoxInformation("Please enter Document Month.");
                            return;
                        }
                    }

                    // An empty result shows a message; the wait form is closed here before the
                    // message box so the message is not hidden behind it.
                    if (listIssueOrderIndentSearch.Count < 1)
                    {
                        listIssueOrderIndentSearch.Clear();
                        WaitClass.closePleaseWait();
                        commonStatic.MessageBoxInformation("Record not found for this selection.");
                    }
                }
            }
            catch (Exception ex)
            {
                WaitClass.closePleaseWait();
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
            finally
            {
                // Runs after the early returns inside try as well, so the wait form opened for a
                // query is closed on every path.
                if(WaitClass.objWaitForm!=null)
                WaitClass.closePleaseWait();
            }

        }

        /// <summary>
        /// Completion handler for the asynchronous form of the search: StatusId 1 replaces the
        /// result list, and any other status shows the service's status text. A null e.Result
        /// throws and is reported by the catch.
        /// </summary>
        private void IssueOrderForFPSViewGetBySearchTypeCompleted(object sender, IssueOrderForFPSViewGetBySearchTypeCompletedEventArgs e)
        {
            try
            {
                if (e.Result.Status.StatusId == 1)
                {
                    listIssueOrderIndentSearch = e.Result.listIssueOrderForFPSView;
                }
                else
                {
                    commonStatic.MessageBoxInformation(e.Result.Status.Status);
                }
            }

            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        #endregion - - - Indent - - -

        #endregion - - - Command - - -

        #region - - - InitializeCommands - - -

        /// <summary>
        /// Creates every command the view binds to, then starts the lookup loads. The server date
        /// and service-backed lookups are fetched here, while commodities, allocation types and
        /// units arrive later through their callbacks. An exception stops the sequence, leaving
        /// every command after the failing statement unassigned.
        /// </summary>
        public void InitializeCommands()
        {
            try
            {
                cmdAdd = new DelegateCommand<object>(oncmdAdd);
                cmdEdit = new DelegateCommand<object>(oncmdEdit);
                cmdDelete = new DelegateCommand<object>(oncmdDelete);
                cmdSave = new DelegateCommand<object>(oncmdSave);
                cmdSearch = new DelegateCommand<object>(oncmdSearch);
                cmdCancel = new DelegateCommand<object>(oncmdCancel);
                cmdAccept = new DelegateCommand<object>(oncmdAccept);
                cmdChangeStatus = new DelegateCommand<object>(oncmdChangeStatus);
                cmdSubmit = new DelegateCommand<object>(oncmdSubmit);
                cmdClose = new DelegateCommand<object>(oncmdClose);

                cmdEditValueChanged = new RelayCommand<EditValueChangedEventArgs>(oncmdEditValueChanged);
                cmdEditValueChangedScheme = new RelayCommand<EditValueChangedEventArgs>(oncmdEditValueChangedScheme);

                cmdIndentOperation = new DelegateCommand<object>(oncmdIndentOperation);

                cmdDocStatusChange = new DelegateCommand<object>(oncmdDocStatusChange);
                cmdSubmitDoc = new DelegateCommand<object>(oncmdSubmitDoc);

                cmdRCTabItemChanged = new RelayCommand<object>(oncmdRCTabItemChanged);
                cmducButtonControl = new RelayCommand<RoutedEventArgs>(oncmducButtonControl);
                cmducWorkFlow = new RelayCommand<RoutedEventArgs>(oncmducWorkFlow);
                cmducAttachment = new RelayCommand<object>(oncmducAttachment);
                cmducChallan = new RelayCommand<object>(oncmducChallan);

                cmdGetData = new DelegateCommand<object>(oncmdGetData);
                cmdMouseDoubleClickSearch = new DelegateCommand<object>(oncmdMouseDoubleClickSearch);
                cmdGDLoadSearch = new RelayCommand<RoutedEventArgs>(oncmdGDLoadSearch);

                cmdEditIssueOrder = new DelegateCommand<object>(oncmdEditIssueOrder);
                cmdSaveIssueOrder = new DelegateCommand<object>(oncmdSaveIssueOrder);
                cmdCancelIssueOrder = new DelegateCommand<object>(oncmdCancelIssueOrder);

                cmdValidateRow = new RelayCommand<GridRowValidationEventArgs>(OncmdValidateRow);
                cmdInitNewRow = new RelayCommand<InitNewRowEventArgs>(oncmdInitNewRow);
                cmdGrdLoaded = new RelayCommand<object>(oncmdGrdLoaded);
                cmdPreviewKeyDown = new RelayCommand<KeyEventArgs>(oncmdPreviewKeyDown);
                cmdHiddenEditor = new RelayCommand<EditorEventArgs>(oncmdHiddenEditor);
                cmdDeleteFun = new DelegateCommand<object>(bbtnDeleteFun);
                // Fetched once here and reused as the timestamp in row validation, so all rows
                // stamped during this screen's lifetime share this value.
                objDateTime = Agent.GetServerDate();

                Agent.CommodityGetAll(CommodityGetAllCompleted);
                Agent.CommodityGetAll(CommodityGetAllCompleted);

                // Allocation types and units load asynchronously; until they arrive the grid
                // lookups are empty and validation rejects rows whose AllocationTypeId or UOMId is
                // still 0.
                Agent.PropertiesGetByPropertyTypeId(CommonHardCodeFunctions.GetAllocationTypePropertyId(), PropertiesGetByPropertyTypeIdAllocatioTypeCompleted);
                Agent.UOMGetAll(UOMGetAllCompleted);

                #region - - - Commands - - -

                cmdReportViewerLoad = new RelayCommand<RoutedEventArgs>(oncmdReportViewerLoad);

                cmdPrintChallan = new DelegateCommand<object>(oncmdPrintChallan);
                cmdPrintIndent = new DelegateCommand<object>(oncmdPrintIndent);
                cmdPrintIssueOrder = new DelegateCommand<object>(oncmdPrintIssueOrder);

                #endregion - - - Commands - - -

                #region - - - Commands LookController - - -

                cmdRefreshMonth = new RelayCommand<object>(oncmdRefreshMonth);
                cmdRefreshFPS = new RelayCommand<object>(oncmdRefreshFPS);
                cmdRefreshGodown = new RelayCommand<object>(oncmdRefreshGodown);
                cmdRefreshScheme = new RelayCommand<object>(oncmdRefreshScheme);

                cmdRefreshlkp = new DelegateCommand<object>(oncmdRefreshlkp);

                #endregion - - - Commands LookController - - -

                cmdGenerateIndentRow = new DelegateCommand<object>(oncmdGenerateIndentRow);

                // The FPS, godown and payment-mode lookups load here, and the three issue-order
                // buttons start disabled.
                FPSGetAll();
                GodownGetAll();
                PropertyGetByPropertyTypeIdPaymentMode();
                IsEnabledBtnEditIssueOrder = false;
                IsEnabledBtnCancelIssueOrder = false;
                IsEnabledBtnSaveIssueOrder = false;
                cmdLostFocus = new RelayCommand<RoutedEventArgs>(oncmdLostFocus);
            }
            catch (Exception ex)
            {
                // Setup errors are reported the same way as handler errors, so the screen still
                // opens with whichever commands were created before the failure.
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        #endregion - - - InitializeCommands - - -
    }
}
