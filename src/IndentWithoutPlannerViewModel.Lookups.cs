/*
 * Supplies the indent view model's lookup data, child-control wiring and several command handlers.
 * Each lookup method puts a fresh data service client into DSClient and assigns a query or
 * collection to a property whose setter raises PropertyChanged, so bindings pick up the new value.
 * Child controls reach the model through oncmducAttachment, oncmducButtonControl and
 * oncmducWorkFlow, which keep the first instance of each control. oncmducAttachment also starts
 * the workflow request, and the navigated indent is requested only once that workflow has rows.
 * BusinessProcessWise starts two asynchronous category requests whose callbacks fill
 * objdbmlSchemeCategory and objdbmlSchemeCategoryView. BindCategory later filters
 * objdbmlSchemeCategoryView by the selected row's scheme.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Collections.ObjectModel;
using Microsoft.Practices.Prism.Regions;
using System.ComponentModel;
using System.Data.Services.Client;
using Common;
using Common.WCFDataServiceRefrence;
using Common.CustomControls;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System.Reflection;
using Common.SmartePDSService;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Editors;
using CommodityModule.ChildWindow;
namespace CommodityModule.ViewModels
{
    public partial class IndentWithoutPlannerViewModel : VMbase, IConfirmNavigationRequest
    {
        #region "Payment Status"
       /// <summary>
       /// This method is used to get Payment Status.
       /// </summary>
        public DataServiceQuery<edmxPropertyView> DSQueryPaymentStatus
        {
            get { return _DSQueryPaymentStatus; }
            // Assigning a new query raises PropertyChanged with the property name, so anything
            // bound to DSQueryPaymentStatus sees the new query; every backed property in this file
            // uses the same setter pattern.
            set { _DSQueryPaymentStatus = value; RaisePropertyChanged("DSQueryPaymentStatus"); }
        }
        /// <summary>
        /// Takes a fresh data service client into the shared DSClient field, then asks Agent for
        /// the property values of the payment-status type id and exposes them through
        /// DSQueryPaymentStatus. The `as` cast yields null if the agent returns anything other than
        /// a DataServiceQuery&lt;edmxPropertyView&gt;.
        /// </summary>
        private void PaymentStatusPropertyGetByPropertyTypeId()
        {
            DSClient = Agent.GetDataServiceClient();
            DSQueryPaymentStatus = Agent.DSPropertyGetByPropertyTypeId(CommonHardCodeFunctions.GetPaymentStatusPropertyId()) as DataServiceQuery<edmxPropertyView>;
        }
        #endregion

        #region "Vendor"
        /// <summary>
        /// Follows the same pattern for vendors: it refreshes DSClient and assigns FPSAgent's
        /// approved vendor registration query to DSQueryVendor; a result of another type becomes
        /// null through the `as` cast.
        /// </summary>
        private void GetVendorRegistrationRecord()
        {
            DSClient = Agent.GetDataServiceClient();
            DSQueryVendor = FPSAgent.VendorRegistrationViewGetApprovedRecord() as DataServiceQuery<edmxVendorRegistrationView>;
        }
        #endregion 

        #region "Indent Planner"
         /// <summary>
         /// Bind indent planer
         /// </summary>
        private void IndentPlannerGetApproved()
        {
            
            // DSClient is overwritten by every lookup call in this file, so it holds the client
            // from the most recent one.
            DSClient = Agent.GetDataServiceClient();
            DSQueryIndentPlanner = Agent.DSIndentPlannerGetApproved() as DataServiceQuery<edmxIndentPlannerView>;
        }
        #endregion 

        #region "Scheme Category"
       /// <summary>
       /// This method is used to get Scheme Category.
       /// </summary>
        public DataServiceQuery<edmxSchemeCategoryView> DSQuerySchmeCategory
        {
            get { return _DSQuerySchmeCategory; }
            set { _DSQuerySchmeCategory = value; RaisePropertyChanged("DSQuerySchmeCategory"); }
        }
        private void SchmeCategoryGetBySchmeCategoryPropertyId()
        {
            DSClient = Agent.GetDataServiceClient();
            // Requests the distinct scheme categories for the self-scheme category property id;
            // the resulting query is exposed through DSQuerySchmeCategory.
            DSQuerySchmeCategory = Agent.DSDistinctSchemeCategoryGetBySchemePropertyId(CommonHardCodeFunctions.GetSelfSchemeCategoryPropertyId()) as DataServiceQuery<edmxSchemeCategoryView>;
        }
        #endregion 
        #region "AllocationType"
        /// <summary>
        /// This method is used to get AllocationType.
        /// </summary>
        public DataServiceQuery<edmxPropertyView> DSQueryAllocationType
        {
            get { return _DSQueryAllocationType; }
            set { _DSQueryAllocationType = value; RaisePropertyChanged("DSQueryAllocationType"); }
        }
        /// <summary>
        /// Fills only DSQueryAllocationType, using the property values for the allocation-type
        /// property id.
        /// </summary>
        private void PropertyGetByPropertyTypeId()
        {
            DSClient = Agent.GetDataServiceClient();
            DSQueryAllocationType = Agent.DSPropertyGetByPropertyTypeId(CommonHardCodeFunctions.GetAllocationTypePropertyId()) as DataServiceQuery<edmxPropertyView>;
        }
        #endregion
        #region "CreateCalander"
        public ObservableCollection<dbmlMonthYear> objdbmlMonthYearList
        {
            get { return _objdbmlMonthYearList; }
            set { _objdbmlMonthYearList = value; RaisePropertyChanged("objdbmlMonthYearList"); }
        }
        /// <summary>
        /// Builds objdbmlMonthYearList with one entry per month. It runs from a computed start
        /// month and year up to the current month of a computed end year, gives each entry a
        /// running Id from 1 and a "MonthName / Year" label.
        /// </summary>
        private void CreateCalander()
        {
           
            try
            {
                DateTime dtTodayDate = Agent.GetServerDate();
                //MonthName
                System.Globalization.DateTimeFormatInfo dtformat = new System.Globalization.DateTimeFormatInfo();
                // The list is replaced, not cleared, so bindings receive a new collection through
                // PropertyChanged.
                objdbmlMonthYearList = new ObservableCollection<dbmlMonthYear>();
                dbmlMonthYear objdbmlMonthYear = new dbmlMonthYear();

                int intLoopStartYear, intLoopStartMonth, intLastYear, Id;
                DateTime dt = Convert.ToDateTime(dtTodayDate);
                // Start year and start month come from separate offsets applied to the server
                // date. A month offset that crosses into a neighbouring year therefore does not
                // change intLoopStartYear.
                dt = dt.AddYears(CommonHardCodeFunctions.GetStartYear());
                intLoopStartYear = dt.Year;
                dt = Convert.ToDateTime(dtTodayDate);
                dt = dt.AddMonths(CommonHardCodeFunctions.GetStartMonth());
                intLoopStartMonth = dt.Month;
                // The end year comes from the local clock's date plus the end-year offset, not
                // from the server date; the stop month in the inner loop also comes from the local
                // clock.
                dt = DateTime.Now.Date;
                dt = dt.AddYears(CommonHardCodeFunctions.GetEndYear());
                intLastYear = dt.Year;
                Id = 0;
                // Worked example: start at month 11 of year Y, end year Y+1, local month 2. The
                // first pass lists months 11 and 12 of Y (Ids 1 and 2); the counter reaches 13 and
                // is reset to 1. The second pass lists months 1 and 2 of Y+1 (Ids 3 and 4) and
                // breaks, and then the year passes intLastYear. A start year after the end year
                // gives an empty list.
                for (; intLoopStartYear <= intLastYear; intLoopStartYear++)
                {
                    // Only the first year can start mid-year; every later year starts at month 1
                    // because of the reset after this loop.
                    for (; intLoopStartMonth <= 12; intLoopStartMonth++)
                    {
                        objdbmlMonthYear = new dbmlMonthYear();
                        Id++;
                        objdbmlMonthYear.Id = Id;
                        objdbmlMonthYear.Month = intLoopStartMonth;
                        objdbmlMonthYear.Year = intLoopStartYear;
                        // GetMonthName is called on the culture-independent DateTimeFormatInfo
                        // created above, so the month names do not follow the current culture;
                        // Substring keeps the first four characters of the year text.
                        objdbmlMonthYear.MonthYear = dtformat.GetMonthName(intLoopStartMonth) + " / " + intLoopStartYear.ToString().Substring(0, 4);
                        objdbmlMonthYearList.Add(objdbmlMonthYear);
                        // break leaves only the month loop; in the last year the following year
                        // increment ends the outer loop. If the start month in the last year is
                        // already past the current month, this never matches and the months run
                        // through December.
                        if (intLastYear == intLoopStartYear && intLoopStartMonth == DateTime.Now.Month)
                            break;
                    }
                    // The reset happens only after a full run to December; after the break the
                    // counter keeps the stop month, but the outer loop ends anyway.
                    if (intLoopStartMonth == 13)
                        intLoopStartMonth = 1;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion
        #region "CommodityCategory"
        /// <summary>
        /// This property holds all records from the CommodityCategory table
        /// </summary>
        public ObservableCollection<dbmlCommodityCategory> objdbmlCommodityCategory
        {
            get { return _objdbmlCommodityCategory; }
            set { _objdbmlCommodityCategory = value; RaisePropertyChanged("objdbmlCommodityCategory"); }
        }
        /// <summary>
        /// Loads all commodity categories on a BackgroundWorker thread, so the method returns at
        /// once. objdbmlCommodityCategory is assigned, and its PropertyChanged raised, from that
        /// worker thread.
        /// </summary>
        private void CommodityCategory()
        {
            BackgroundWorker bgw = new BackgroundWorker();
            bgw.DoWork += delegate(object o, DoWorkEventArgs ea)
            {
                try
                {

                    // Any exception from the repository is discarded, leaving the previous
                    // collection. BindCategory and the 1095 commodity callback also replace this
                    // property, so the last writer wins.
                    objdbmlCommodityCategory = CommonRepositry.CommodityCategoryGetAll();
                }
                catch
                {
                }
            };
            bgw.RunWorkerAsync();

        }
        #endregion

        #region "Change Document Status"
        /// <summary>
        /// Holds the status chosen for a change-status action; null or 0 leaves the activity's
        /// existing StatusPropertyId unchanged when the change is recorded.
        /// </summary>
        public int? HoldActionId
        {
            get { return _HoldActionId; }
            set { _HoldActionId = value; RaisePropertyChanged("HoldActionId"); }
        }
        /// <summary>
        /// A null or whitespace-only value stops the status change with a "Remark Required"
        /// message.
        /// </summary>
        public string HoldRemark
        {
            get { return _HoldRemark; }
            set { _HoldRemark = value; RaisePropertyChanged("HoldRemark"); }
        }
        #region "Command"
        public ICommand cmdDocStatusChange { get; private set; }
        #endregion

        #region "Method"
        /// <summary>
        /// Opens or closes the change-status dialog. objucChangeStatusWindow is captured by
        /// oncmducAttachment, so a call before that control has been passed in throws into the
        /// catch.
        /// </summary>
        private void ShowChangeStatusWindow(bool blnShow)
        {
            try
            {
                if (blnShow)
                {
                    objucChangeStatusWindow.ShowHandlerDialog();
                }
                else
                {
                    objucChangeStatusWindow.HideHandlerDialog();
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion
        #region "Execute"

        /// <summary>
        /// This is command execute method of Change Status command which records the new status of the document with the entered remark
        /// </summary>
        private void oncmdDocStatusChange(object obj)
        {
            try
            {
                if (HoldRemark != null && HoldRemark.Trim() != "")
                {
                    ObservableCollection<dbmlWorkFlowActivityView> objWorkFlowActivity = new ObservableCollection<dbmlWorkFlowActivityView>();
                    // objWorkFlowActivity now refers to the same collection as
                    // objdbmlWorkFlowActivityView, so the edits below change its first item in
                    // place. On an empty collection FirstOrDefault returns null and the first
                    // assignment throws into the catch.
                    objWorkFlowActivity = objdbmlWorkFlowActivityView;
                    // The first record's ids are zeroed and its office, activity, user, active
                    // flag and remark are replaced before the whole collection is passed to the
                    // insert.
                    objWorkFlowActivity.FirstOrDefault().WorkFlowActivityId = 0;
                    objWorkFlowActivity.FirstOrDefault().AuditId = 0;
                    objWorkFlowActivity.FirstOrDefault().OfficeId = SecurityInfoClient.OfficeId;
                    objWorkFlowActivity.FirstOrDefault().ActivityPropId = CommonHardCodeFunctions.GetChangeStatusActivityId();
                    if (HoldActionId != null && HoldActionId != 0)
                        objWorkFlowActivity.FirstOrDefault().StatusPropertyId = HoldActionId.Value;
                    objWorkFlowActivity.FirstOrDefault().Active = true;
                    objWorkFlowActivity.FirstOrDefault().UserId = SecurityInfoClient.UserId;
                    objWorkFlowActivity.FirstOrDefault().Remark = HoldRemark;
                    // Set before the asynchronous insert starts, so the value is in place when
                    // WorkFlowActivityInsertCompleted runs.
                    this.strSubmitOperation = "changestatus";
                    AgentCommon.WorkFlowActivityInsert(objWorkFlowActivity, WorkFlowActivityInsertCompleted);
                }
                else
                {
                    commonStatic.MessageBoxInformation("Remark Required");
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion
        #endregion

        #region "Common Method And command"
        #region "Command"
        public RelayCommand<object> cmducAttachment
        {
            get;
            private set;
        }
        #endregion

        #region "Oncmd"
        /// <summary>
        /// This is command execute method which keeps the loaded child controls and loads the workflow and the navigated document.
        /// </summary>
        /// <param name="obj">Child control</param>
        private void oncmducAttachment(object obj)
        {
            // A null argument is ignored entirely, including the workflow request below.
            if (obj != null)
            {
                // Each control type is captured at most once: the first instance passed in is kept
                // and later ones of the same type are ignored. The attachment control also loads
                // its documents for the business process right away.
                if (obj is ucAttachment && objucAttachment == null)
                {
                    objucAttachment = obj as ucAttachment;
                    objucAttachment.LoadDocuments(intBusinessProcessId);
                    
                }
                if (obj is Common.CustomControls.ucTrack && objucTrack == null)
                {
                    objucTrack = obj as ucTrack;
                }
                if (obj is cwIndentVendorSearchView && objcwIndentVendorSearchView == null)
                {
                    objcwIndentVendorSearchView = obj as cwIndentVendorSearchView;
                }
                if (obj is ucSubmitWindow && objucSubmitWindow == null)
                {
                    objucSubmitWindow = obj as ucSubmitWindow;
                }
                if (obj is ucChangeStatusWindow && objucChangeStatusWindow == null)
                {
                    objucChangeStatusWindow = obj as ucChangeStatusWindow;
                }

                if (objdbmlWorkFlow == null)
                {
                    // The empty collection is assigned right after the request starts, so later
                    // calls see a non-null field and do not request the workflow again. Its Count
                    // stays 0 until the collection is filled, which keeps the navigation load
                    // below from running early.
                    Agent.WorkFlowGetByBPId(intBusinessProcessId, new EventHandler<WorkFlowGetByBPIdCompletedEventArgs>(WorkFlowGetByBPIdCompleted));
                    objdbmlWorkFlow = new ObservableCollection<dbmlWorkFlow>();
                }

                // Loads the indent passed in by navigation. It needs both a header id and a
                // business process id, and waits for the workflow steps; until they arrive the
                // workflow callback loads it.
                if (intNavFPSHeaderId > 0 && intBusinessProcessId > 0 && objdbmlWorkFlow.Count > 0)
                {
                    intOfficeId = SecurityInfoClient.OfficeId;
                    GetIndentToVenderGetByAKcId();
                }
            }
        }

        /// <summary>
        /// Requests the indent by intNavFPSHeaderId with the busy flag on, then zeroes the id. The
        /// condition in oncmducAttachment then fails on later calls, so the same navigated indent
        /// is not requested twice.
        /// </summary>
        private void GetIndentToVenderGetByAKcId()
        {
            isBusy = true;
            AgentCommodity.IndentVendorGetByIndentVendorId(intNavFPSHeaderId,new EventHandler<IndentVendorGetByIndentVendorIdCompletedEventArgs>(IndentVendorGetByIndentVendorIdCompleted));
            intNavFPSHeaderId = 0;
        }

        public RelayCommand<RoutedEventArgs> cmducButtonControl
        {
            get;
            private set;
        }

        public RelayCommand<RoutedEventArgs> cmdLostFocus
        {
            get;
            private set;
        }

        /// <summary>
        /// The first non-null event supplies the button control through OriginalSource, and later
        /// events are ignored. If that source is not a ucButtonControl the cast throws and the
        /// catch reports it. Once captured, the control sets its page-load action states for
        /// intBusinessProcessId with 0 as the second argument.
        /// </summary>
        private void oncmducButtonControl(RoutedEventArgs obj)
        {
            try
            {
                if (obj != null)
                {
                    if (objucButtonControl == null)
                    {
                        objucButtonControl = (ucButtonControl)obj.OriginalSource;
                        objucButtonControl.EnableDisableActionsPageLoad(intBusinessProcessId, 0);
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        private void oncmdLostFocus(RoutedEventArgs obj)
        {
            
        }


        public RelayCommand<RoutedEventArgs> cmducWorkFlow
        {
            get;
            private set;
        }

        /// <summary>
        /// Uses the same capture-once pattern for the workflow control, which is then configured
        /// for intBusinessProcessId.
        /// </summary>
        private void oncmducWorkFlow(RoutedEventArgs obj)
        {
            try
            {
                if (obj != null)
                {
                    if (objucWorkFlow == null)
                    {
                        objucWorkFlow = (ucWorkFlow)obj.OriginalSource;
                        objucWorkFlow.SetWorkFlowByBPId(intBusinessProcessId);
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        public RelayCommand<object> cmdRCTabItemChanged{ get; private set; }
        /// <summary>
        /// Reacts only when the argument is a DXTabControl. When the selected tab is named
        /// "dxTabItmTrack" and at least one indent vendor has been loaded, the track control loads
        /// data for the first loaded indent vendor's id. Other tabs do nothing, and a null
        /// selection or an uncaptured track control throws into the catch.
        /// </summary>
        private void oncmdRCTabItemChanged(object obj)
        {
            try
            {
                if (obj != null)
                {
                    if (obj is DXTabControl)
                    {
                        DXTabControl objtabIndentEndorsement = (DXTabControl)obj;

                        DXTabItem tabItem = (DXTabItem)objtabIndentEndorsement.SelectedItem;
                        if (tabItem.Name == "dxTabItmTrack")
                        {
                            if (objreturndbmlIndentVendor != null && objreturndbmlIndentVendor.objdbmlIndentVendor != null && objreturndbmlIndentVendor.objdbmlIndentVendor.Count > 0)
                            {
                                objucTrack.LoadData(intBusinessProcessId, objreturndbmlIndentVendor.objdbmlIndentVendor.FirstOrDefault().IndentVendorId);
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
        /// <summary>
        /// Opens or closes the vendor search dialog, which must already have been captured by
        /// oncmducAttachment.
        /// </summary>
        private void ShowSearchWindow(bool blnShow)
        {
            try
            {
                if (blnShow)
                {
                    objcwIndentVendorSearchView.ShowHandlerDialog();
                }
                else
                {
                    objcwIndentVendorSearchView.HideHandlerDialog();
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        /// <summary>
        /// Handles a double-click in the grid named "grdFPS". With a focused data row that has an
        /// IndentVendorId, it requests that indent vendor by id; otherwise it calls
        /// ShowSearchWindow(true).
        /// </summary>
        private void oncmdMouseDoubleClickSearch(object obj)
        {
            try
            {
                if (obj != null)
                {
                    GridControl objGridControl = obj as GridControl;
                    Type type =  obj.GetType();
                    // Compares the runtime type name exactly, so only an object whose class is
                    // named GridControl passes, not a subclass.
                    if (type.Name == "GridControl")
                    {

                        if (objGridControl.Name == "grdFPS")
                        {
                            // DevExpress uses negative row handles for group rows and for no
                            // focused row, so only a focused data row passes.
                            if (objGridControl.View.FocusedRowHandle >= 0 && objGridControl.GetFocusedRowCellValue("IndentVendorId") != null)
                            {
                                isBusy = true;
                                var row = objGridControl.GetFocusedRow();
                                // The focused row arrives as a DevExpress thread-safe proxy for a
                                // row from another thread, and OriginalRow gives the underlying
                                // edmxIndentVendorView. Any other row type makes the cast throw,
                                // and the catch hides the window and reports it.
                                edmxIndentVendorView objedmxIndentVendorViewSearch11123 = ((DevExpress.Data.Async.Helpers.ReadonlyThreadSafeProxyForObjectFromAnotherThread)(row)).OriginalRow as edmxIndentVendorView;
                                // The id and the row's office are stored in intPkIndentVendorId
                                // and intOfficeId before the request is sent.
                                intPkIndentVendorId = objedmxIndentVendorViewSearch11123.IndentVendorId;
                                intOfficeId = Convert.ToInt32(objedmxIndentVendorViewSearch11123.OfficeId);
                                AgentCommodity.IndentVendorGetByIndentVendorId(intPkIndentVendorId, new EventHandler<IndentVendorGetByIndentVendorIdCompletedEventArgs>(IndentVendorGetByIndentVendorIdCompleted));
                            }
                            else
                                ShowSearchWindow(true);

                        }
                    }
                }
                // Runs on every path that does not throw, including after the else branch above,
                // so the search window ends hidden.
                ShowSearchWindow(false);
            }
            catch (Exception ex)
            {
                ShowSearchWindow(false);
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion
        #endregion

        #region "Command"
        #region "Button Command"
        public ICommand cmdAdd { get; private set; }
        public ICommand cmdEdit { get; private set; }
        public ICommand cmdDelete { get; private set; }
        public ICommand cmdDeleteFun { get; private set; }
        public ICommand cmdSave { get; private set; }
        public ICommand cmdSearch { get; private set; }
        public ICommand cmdCancel { get; private set; }
        public ICommand cmdAccept { get; private set; }
        public ICommand cmdChangeStatus { get; private set; }
        public ICommand cmdSubmit { get; private set; }
        public ICommand cmdClose { get; private set; }
        public ICommand CloseCommand { get; private set; }
        public ICommand cmdRefreshFPS { get; private set; }
        #endregion
        #region "Events Command"
        public RelayCommand<RoutedEventArgs> cmdGDLoadSearch { get; private set; }
        public ICommand cmdMouseDoubleClickSearch { get; private set; }
        #endregion
        #endregion

        #region "CommonMethod"
        #region "BindCategory"
        /// <summary>
        /// Rebuilds objdbmlCommodityCategory from the objdbmlSchemeCategoryView rows whose
        /// SchemeTypeId equals the selected row's SchemeId. For example, with SchemeId 5 and three
        /// view rows of SchemeTypeId 5, the list holds those three categories. A null or empty
        /// view, or no selected row, leaves the existing list untouched.
        /// </summary>
        private void BindCategory()
        {
            if (objdbmlSchemeCategoryView != null && objdbmlSchemeCategoryView.Count > 0 && objdbmlIndentVendorRow != null)
            {
                objdbmlCommodityCategory = new ObservableCollection<dbmlCommodityCategory>();
                foreach (var item in objdbmlSchemeCategoryView.Where(a => a.SchemeTypeId == objdbmlIndentVendorRow.SchemeId).ToList())
                {                    
                        // CategoryId.Value throws if a matching row has no category id.
                        objdbmlCommodityCategory.Add(new dbmlCommodityCategory() { CategoryId = item.CategoryId.Value, Category = item.Category });
                }
            }
        }
        #endregion
        #region "Business Process Wise"
        /// <summary>
        /// Only business process ids 1225 and 1099 start requests; any other id leaves
        /// DXTabVisibilityPayRef and both category collections unchanged. Each handled id sends the
        /// same scheme type id list to two asynchronous requests, whose callbacks may complete in
        /// either order.
        /// </summary>
        private void BusinessProcessWise()
        {
            if (intBusinessProcessId == 1225)
            {
                DXTabVisibilityPayRef = Visibility.Visible;
                AgentCommodity.DistinctSchemeCategoryViewGetBySchemeTypeIdsInList(CommonHardCodeFunctions.GetDistinctSchemeCategoryViewGetBySchemeTypeIdsAnnpurnaSocialWelfare(), DistinctSchemeCategoryViewGetBySchemeTypeIdsInListCompleted);
                AgentCommodity.CommodityCategoryGetBySchemeTypeIdsInList(CommonHardCodeFunctions.GetDistinctSchemeCategoryViewGetBySchemeTypeIdsAnnpurnaSocialWelfare(), CommodityCategoryGetBySchemeTypeIdsInListCompleted);
            }
            if (intBusinessProcessId == 1099)
            {
                DXTabVisibilityPayRef = Visibility.Collapsed;
                AgentCommodity.DistinctSchemeCategoryViewGetBySchemeTypeIdsInList(CommonHardCodeFunctions.GetDistinctSchemeCategoryViewGetBySchemeTypeIdsMDMICDS(), DistinctSchemeCategoryViewGetBySchemeTypeIdsInListCompleted);
                AgentCommodity.CommodityCategoryGetBySchemeTypeIdsInList(CommonHardCodeFunctions.GetDistinctSchemeCategoryViewGetBySchemeTypeIdsMDMICDS(), CommodityCategoryGetBySchemeTypeIdsInListCompleted);
            }

        }

        /// <summary>
        /// Handles the distinct scheme category request. A result with StatusId 1 replaces
        /// objdbmlSchemeCategory with the returned list in every business process branch. Any other
        /// status turns off the busy flag and shows the returned status text.
        /// </summary>
        private void DistinctSchemeCategoryViewGetBySchemeTypeIdsInListCompleted(object sender, DistinctSchemeCategoryViewGetBySchemeTypeIdsInListCompletedEventArgs e)
        {
            try
            {
                 returndbmlDistinctSchemeCategory objreturndbmlSchemeCategory = e.Result;
                 if (objreturndbmlSchemeCategory != null && objreturndbmlSchemeCategory.objdbmlStatus.StatusId == 1)
                {
                    objdbmlSchemeCategory = new ObservableCollection<dbmlSchemeCategory>();
                    if (intBusinessProcessId == 1095)
                    {
                        objdbmlSchemeCategory = objreturndbmlSchemeCategory.objdbmlSchemeCategory;                            
                    }                        
                    else if (intBusinessProcessId == 1225)
                    {
                        objdbmlSchemeCategory = objreturndbmlSchemeCategory.objdbmlSchemeCategory;
                    }                        
                    else
                    {
                        objdbmlSchemeCategory = objreturndbmlSchemeCategory.objdbmlSchemeCategory;
                    }
                }
                else
                {
                    isBusy = false;
                    commonStatic.MessageBoxError(objreturndbmlSchemeCategory.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Handles the commodity category request. On StatusId 1, objdbmlSchemeCategoryView
        /// receives the returned rows, which BindCategory later filters by the selected row's
        /// scheme. Only business process 1095 also rebuilds objdbmlCommodityCategory here, and any
        /// other status is handled as in the scheme category callback.
        /// </summary>
        private void CommodityCategoryGetBySchemeTypeIdsInListCompleted(object sender, CommodityCategoryGetBySchemeTypeIdsInListCompletedEventArgs e)
        {
            try
            {
                returndbmlCommodityCategory objreturndbmlCommodityCategory = e.Result;
               
                if (objreturndbmlCommodityCategory != null && objreturndbmlCommodityCategory.objdbmlStatus.StatusId == 1)
                {
                    objdbmlSchemeCategoryView = new ObservableCollection<dbmlSchemeCategoryView>();
                    if (intBusinessProcessId == 1095)
                    {
                        objdbmlSchemeCategoryView = objreturndbmlCommodityCategory.objdbmlSchemeCategoryView;
                        if (objdbmlSchemeCategoryView != null && objdbmlSchemeCategoryView.Count > 0)
                        {
                            objdbmlCommodityCategory = new ObservableCollection<dbmlCommodityCategory>();
                            // The TPDS scheme type id is converted with Convert.ToInt32 inside the
                            // Where lambda, so it is evaluated once for each row tested.
                            foreach (var item in objdbmlSchemeCategoryView.Where(a => a.SchemeTypeId == Convert.ToInt32(CommonHardCodeFunctions.GetDistinctSchemeCategoryViewGetBySchemeTypeIdsTPDS())).ToList())
                            {
                                // If a matching row has no CategoryId, .Value throws; the catch
                                // reports it and the list keeps only the entries added before that
                                // row.
                                objdbmlCommodityCategory.Add(new dbmlCommodityCategory() { CategoryId = item.CategoryId.Value, Category = item.Category });
                            }
                        }
                    }                    
                    else if (intBusinessProcessId == 1225)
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
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion

         #region "Command"
        public RelayCommand<EditValueChangedEventArgs> cmdEditValueChangedScheme { get; private set; }
        #endregion
        #endregion
    }
}
