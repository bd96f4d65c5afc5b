// The issue order for miller view model's members that its pieces (src/IssueOrderForMillerViewModel*.cs) call and none
// of them holds: the constructor, the agents, the fields behind its properties, the issue order tab's switches, the
// document controls' and search pop-up's hand-over, the search, the tab change, the shop and godown lookups, and the
// issue order tab's edit. Each is written from its callers, as the sister screen (issue order for FPS) has it.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Services.Client;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using CommodityModule.ChildWindow;
using CommodityModule.Services;
using Common;
using Common.CustomControls;
using Common.SmartePDSService;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using Microsoft.Practices.Prism.Regions;

namespace CommodityModule.ViewModels
{
    public partial class IssueOrderForMillerViewModel
    {
        #region Agents and state
        /// <summary>
        /// The common agent sends the workflow activity insert for a status change. Like the other
        /// agents, it takes a completion method and reports the result there, not at the call.
        /// </summary>
        Common.ServiceAgent.CommonWCFAgent.CommonWCFAgent AgentCommon = new Common.ServiceAgent.CommonWCFAgent.CommonWCFAgent();
        /// <summary>
        /// The master agent is the most used here: it fetches the workflow by business process, the
        /// commodities, the server date, and the data-service queries for shops and godowns.
        /// </summary>
        Common.ServiceAgent.MasterWCFAgent.MasterWCFagent Agent = new Common.ServiceAgent.MasterWCFAgent.MasterWCFagent();
        /// <summary>
        /// The commodity agent fetches an issue order by its id when a search row is double
        /// clicked.
        /// </summary>
        Common.ServiceAgent.CommodityWCFAgent.CommodityWCFAgent AgentCommodity = new Common.ServiceAgent.CommodityWCFAgent.CommodityWCFAgent();
        Common.ServiceAgent.FPSWCFAgent.FPSWCFAgent FPSAgent = new Common.ServiceAgent.FPSWCFAgent.FPSWCFAgent();

        bool IsLoadPreData = true;
        /// <summary>
        /// Stays 0 until a search row is chosen. It is then set from that row's IssueOrderId just
        /// before the order is requested.
        /// </summary>
        int intPkIssueOrderId = 0;
        /// <summary>
        /// When this is above zero and the workflow has rows, a control hand-over in
        /// oncmducAttachment also calls GetIndentToVenderGetByAKcId. At 0 that load never runs.
        /// </summary>
        int intNavPkIssueOrderId = 0;
        /// <summary>
        /// Holds the operation last sent to the server. oncmdDocStatusChange sets it to
        /// "changestatus" just before its insert call.
        /// </summary>
        string strSubmitOperation = string.Empty;
        bool IsAddHeader = false;
        bool IsEditHeader = false;
        #endregion

        #region Fields behind the properties
        ObservableCollection<dbmlVendorRegistrationView> _listVendorRegistration = new ObservableCollection<dbmlVendorRegistrationView>();
        ObservableCollection<dbmlIssueOrderForFPSView> _listIssueOrderIndentSearch = new ObservableCollection<dbmlIssueOrderForFPSView>();
        ObservableCollection<dbmlWelfareInstitutionMonthalyAllocationView> _objdbmlWelfareInstitutionMonthalyAllocationView = new ObservableCollection<dbmlWelfareInstitutionMonthalyAllocationView>();
        ObservableCollection<dbmlFPSQuotaOpStockEarIssue> _objdbmlFPSQuotaOpStockEarIssuelist = new ObservableCollection<dbmlFPSQuotaOpStockEarIssue>();
        ObservableCollection<dbmlIssueOrderIndent> _listIssueOrderIndentBkp = new ObservableCollection<dbmlIssueOrderIndent>();
        dbmlIssueOrderChallan _objdbmlIssueOrderChallanrow = new dbmlIssueOrderChallan();
        dbmlIssueOrderChallan _objGlobaldbmlIssueOrderChallanrow = new dbmlIssueOrderChallan();
        ObservableCollection<dbmlIssueOrderIndent> _objdbmlIssueOrderList = new ObservableCollection<dbmlIssueOrderIndent>();
        ObservableCollection<dbmlWorkFlow> _dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>();
        List<ActivityStatus> _lstActivityStatus = new List<ActivityStatus>();
        ObservableCollection<dbmlMonthYear> _objdbmlMonthYearList = new ObservableCollection<dbmlMonthYear>();
        /// <summary>
        /// The three search modes start with the first one on. ShowSearchWindow turns
        /// IsSearchByFPSNo back on each time the pop-up opens.
        /// </summary>
        bool _IsSearchByFPSNo = true;
        bool _IsSearchByDocumentMonth = false;
        bool _IsSearchAll = false;
        int _SearchByMillerCode;
        string _FPSNo = string.Empty;
        Visibility _GrpBooxVisibility = Visibility.Hidden;
        Visibility _StackPanelVisibilityForWelFare = Visibility.Hidden;
        Visibility _VisibilitybtnPrintIndentNew = Visibility.Visible;
        Visibility _VisibilitybtnPrintIndent = Visibility.Visible;
        Visibility _StackPanelVisibilityForTPDSAnnapurna = Visibility.Hidden;
        bool _IsVisibleCategory = false;
        Visibility _dxTabVisibilityTPDS = Visibility.Hidden;
        Visibility _dxTabVisibilityWelFare = Visibility.Hidden;
        Visibility _dxTabVisibilityAnnapurna = Visibility.Hidden;
        /// <summary>
        /// Cleared and then set from the business process id each time the search view loads.
        /// </summary>
        string _txtHeaderSearch = "";
        bool _EnableControlScheme = false;
        int _intRowHandle = 0;
        int _TabControlMainIndex = 0;
        int _TabControlChildIndex = 0;
        int _TabIndexTPDS = 0;
        int _TabIndexWelFare = 0;
        int _TabIndexAnnapurna = 0;
        bool _isBusy = false;
        string _ViewTitle = "";
        /// <summary>
        /// Read once from SecurityInfoClient when the view model is built, so a later change there
        /// is not picked up by this field.
        /// </summary>
        string _dateFormat = SecurityInfoClient.DateFormat;
        GridControl _Propgrd = new GridControl();
        bool _AllowGridEdit = false;
        bool _EnableControl = false;
        string _Remark = string.Empty;
        bool _EnabledWF = false;
        ICommand _cmdPrintChallan, _cmdPrintIndent, _cmdPrintIssueOrder;
        RelayCommand<RoutedEventArgs> _cmdReportViewerLoad;
        #endregion

        /// <summary>
        /// Each property and collection the view touches first is created here, so bindings never
        /// meet null. A failure is shown in a message box instead of being thrown, so the view
        /// model is still constructed.
        /// </summary>
        public IssueOrderForMillerViewModel(IDataService dataService, IEventAggregator eventAggregator, IRegionManager regionManager)
        {
            try
            {
                // Set first, so the busy indicator covers the setup below.
                isBusy = true;
                navigationInteractionRequest = new InteractionRequest<Confirmation>();
                objGlobaldbmlIssueOrderForFPSRow = new dbmlIssueOrderForFPS();
                objGlobaldbmlIssueOrderIndent = new ObservableCollection<dbmlIssueOrderIndent>();
                objreturndbmlIssueOrderForFPS = new returndbmlIssueOrderForFPS();
                objreturndbmlIssueOrderForFPSLocal = new returndbmlIssueOrderForFPS();
                // Called last, after the order objects above exist.
                CreateCalander();
            }
            catch (Exception ex)
            {
                // Busy is cleared here only when setup fails.
                isBusy = false;
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name, MethodBase.GetCurrentMethod().Name, ex.Message);
            }
        }

        #region Issue order tab and challan switches
        string _HoldRemark = string.Empty;
        /// <summary>
        /// The remark typed in the change-status window. oncmdDocStatusChange refuses to send when
        /// it is null, empty or only whitespace.
        /// </summary>
        public string HoldRemark
        {
            get { return _HoldRemark; }
            set { _HoldRemark = value; RaisePropertyChanged("HoldRemark"); }
        }

        /// <summary>
        /// When null or 0, the status change keeps the StatusPropertyId already on the activity
        /// row. Any other value replaces it.
        /// </summary>
        public int? HoldActionId
        {
            get { return _HoldActionId; }
            set { _HoldActionId = value; RaisePropertyChanged("HoldActionId"); }
        }

        bool _IsEnableIssueOrderMain;
        public bool IsEnableIssueOrderMain
        {
            get { return _IsEnableIssueOrderMain; }
            set { _IsEnableIssueOrderMain = value; RaisePropertyChanged("IsEnableIssueOrderMain"); }
        }

        bool _IsEnabledBtnPrintChallan;
        public bool IsEnabledBtnPrintChallan
        {
            get { return _IsEnabledBtnPrintChallan; }
            set { _IsEnabledBtnPrintChallan = value; RaisePropertyChanged("IsEnabledBtnPrintChallan"); }
        }

        bool _IsEnabledBtnPrintIndet;
        public bool IsEnabledBtnPrintIndet
        {
            get { return _IsEnabledBtnPrintIndet; }
            set { _IsEnabledBtnPrintIndet = value; RaisePropertyChanged("IsEnabledBtnPrintIndet"); }
        }

        /// <summary>
        /// Turned on by oncmdEditIssueOrder, together with the Save and Cancel buttons.
        /// </summary>
        bool _EnabledIssueOrderControl;
        public bool EnabledIssueOrderControl
        {
            get { return _EnabledIssueOrderControl; }
            set { _EnabledIssueOrderControl = value; RaisePropertyChanged("EnabledIssueOrderControl"); }
        }

        bool _IsEnabledBtnPrintIssueOrder;
        public bool IsEnabledBtnPrintIssueOrder
        {
            get { return _IsEnabledBtnPrintIssueOrder; }
            set { _IsEnabledBtnPrintIssueOrder = value; RaisePropertyChanged("IsEnabledBtnPrintIssueOrder"); }
        }

        bool _IsEnabledBtnEditIssueOrder;
        public bool IsEnabledBtnEditIssueOrder
        {
            get { return _IsEnabledBtnEditIssueOrder; }
            set { _IsEnabledBtnEditIssueOrder = value; RaisePropertyChanged("IsEnabledBtnEditIssueOrder"); }
        }

        bool _IsEnabledBtnSaveIssueOrder;
        public bool IsEnabledBtnSaveIssueOrder
        {
            get { return _IsEnabledBtnSaveIssueOrder; }
            set { _IsEnabledBtnSaveIssueOrder = value; RaisePropertyChanged("IsEnabledBtnSaveIssueOrder"); }
        }

        bool _IsEnabledBtnCancelIssueOrder;
        public bool IsEnabledBtnCancelIssueOrder
        {
            get { return _IsEnabledBtnCancelIssueOrder; }
            set { _IsEnabledBtnCancelIssueOrder = value; RaisePropertyChanged("IsEnabledBtnCancelIssueOrder"); }
        }

        /// <summary>Sets the issue order tab's four buttons together.</summary>
        private void EnableDisableIssueOrderButtonControl(bool blnEditIssueOrder, bool blnSaveIssueOrder, bool blnCancelIssueOrder, bool blnPrintIssueOrder)
        {
            // Each assignment raises its own change notification. Edit passes (false, true, true,
            // false), which leaves only Save and Cancel usable while editing.
            IsEnabledBtnEditIssueOrder = blnEditIssueOrder;
            IsEnabledBtnSaveIssueOrder = blnSaveIssueOrder;
            IsEnabledBtnCancelIssueOrder = blnCancelIssueOrder;
            IsEnabledBtnPrintIssueOrder = blnPrintIssueOrder;
        }
        #endregion

        #region Commands
        /// <summary>
        /// The setters are private, so these commands can only be assigned from inside the class.
        /// </summary>
        public ICommand cmdIndentOperation { get; private set; }
        public ICommand cmdDocStatusChange { get; private set; }
        public RelayCommand<object> cmducAttachment { get; private set; }
        public RelayCommand<object> cmducChallan { get; private set; }
        public RelayCommand<RoutedEventArgs> cmducButtonControl { get; private set; }
        public RelayCommand<RoutedEventArgs> cmducWorkFlow { get; private set; }
        public RelayCommand<RoutedEventArgs> cmdGDLoadSearch { get; private set; }
        public ICommand cmdMouseDoubleClickSearch { get; private set; }
        public RelayCommand<object> cmdRCTabItemChanged { get; private set; }
        public ICommand cmdEditIssueOrder { get; private set; }
        public ICommand cmdSaveIssueOrder { get; private set; }
        public ICommand cmdCancelIssueOrder { get; private set; }
        #endregion

        #region Document controls
        /// <summary>
        /// The change-status window must have been handed over through oncmducAttachment first.
        /// Before that, the field is null and the call fails into the message box below.
        /// </summary>
        private void ShowChangeStatusWindow(bool blnShow)
        {
            try
            {
                if (blnShow)
                    objucChangeStatusWindow.ShowHandlerDialog();
                else
                    objucChangeStatusWindow.HideHandlerDialog();
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name, MethodBase.GetCurrentMethod().Name, ex.Message);
            }
        }

        /// <summary>Puts the document on hold or opens it again, with the remark the change-status window asks for.</summary>
        private void oncmdDocStatusChange(object obj)
        {
            try
            {
                // A remark made only of spaces counts as empty. Nothing is sent and the user sees
                // "Remark Required".
                if (HoldRemark != null && HoldRemark.Trim() != "")
                {
                    // This is not a copy: both names refer to the same collection, so the edits
                    // below change the view model's own first activity row. If the collection is
                    // empty, FirstOrDefault gives null and the error goes to the message box.
                    ObservableCollection<dbmlWorkFlowActivityView> objWorkActivityView = objdbmlWorkFlowActivityView;
                    // The row's own ids are zeroed. Office, activity, user and remark are then
                    // filled from the current session and this change.
                    objWorkActivityView.FirstOrDefault().WorkFlowActivityId = 0;
                    objWorkActivityView.FirstOrDefault().AuditId = 0;
                    objWorkActivityView.FirstOrDefault().OfficeId = SecurityInfoClient.OfficeId;
                    // The activity id comes from CommonHardCodeFunctions rather than from the
                    // workflow rows.
                    objWorkActivityView.FirstOrDefault().ActivityPropId = CommonHardCodeFunctions.GetChangeStatusActivityId();
                    if (HoldActionId != null && HoldActionId != 0)
                    {
                        objWorkActivityView.FirstOrDefault().StatusPropertyId = (int)HoldActionId;
                    }
                    // Active is set and the row is sent whether or not HoldActionId changed the
                    // status.
                    objWorkActivityView.FirstOrDefault().Active = true;
                    objWorkActivityView.FirstOrDefault().UserId = SecurityInfoClient.UserId;
                    objWorkActivityView.FirstOrDefault().Remark = HoldRemark;
                    // Set before the call, because the call returns at once and its outcome
                    // arrives later in WorkFlowActivityInsertCompleted.
                    strSubmitOperation = "changestatus";
                    AgentCommon.WorkFlowActivityInsert(objWorkActivityView, WorkFlowActivityInsertCompleted);
                }
                else
                {
                    commonStatic.MessageBoxInformation("Remark Required");
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name, MethodBase.GetCurrentMethod().Name, ex.Message);
            }
        }

        /// <summary>
        /// The attachment, track, submit and change-status controls and the search pop-up hand themselves over here;
        /// the first hand-over also loads the business process's workflow.
        /// </summary>
        private void oncmducAttachment(object obj)
        {
            // A null hand-over stops here, before the workflow request below.
            if (obj == null)
                return;
            // Each control type is kept only the first time it arrives, so later hand-overs of the
            // same type are ignored. Only the attachment control does work on arrival: it loads
            // its documents for the business process.
            if (obj is ucAttachment && objucAttachment == null)
            {
                objucAttachment = (ucAttachment)obj;
                objucAttachment.LoadDocuments(intBusinessProcessId);
            }
            if (obj is ucTrack && objucTrack == null)
            {
                objucTrack = (ucTrack)obj;
            }
            // The search pop-up can also be set here, although oncmdGDLoadSearch replaces it on
            // every load.
            if (obj is IssueOrderForMillerSearchView && objIssueOrderForMillerSearchView == null)
            {
                objIssueOrderForMillerSearchView = (IssueOrderForMillerSearchView)obj;
            }
            if (obj is ucSubmitWindow && objucSubmitWindow == null)
            {
                objucSubmitWindow = (ucSubmitWindow)obj;
            }
            if (obj is ucChangeStatusWindow && objucChangeStatusWindow == null)
            {
                objucChangeStatusWindow = (ucChangeStatusWindow)obj;
            }
            // The workflow is requested at most once per view model. The empty collection put in
            // place right after the request makes later hand-overs skip it. The rows come back
            // through WorkFlowGetByBPIdCompleted.
            if (objdbmlWorkFlow == null)
            {
                Agent.WorkFlowGetByBPId(intBusinessProcessId, WorkFlowGetByBPIdCompleted);
                objdbmlWorkFlow = new ObservableCollection<dbmlWorkFlow>();
            }
            // On the first hand-over the collection was just created empty, so this is false. The
            // indent load can only happen on a later hand-over, once objdbmlWorkFlow holds rows
            // and a navigated order id and business process are set.
            if (intNavPkIssueOrderId > 0 && intBusinessProcessId > 0 && objdbmlWorkFlow.Count > 0)
            {
                GetIndentToVenderGetByAKcId();
            }
        }

        private void oncmducChallan(object obj)
        {
            // Kept only the first time. There is no try here, so a source that is not a ucChallan
            // throws from the cast.
            if (obj != null && objucChallan == null)
            {
                objucChallan = (ucChallan)obj;
            }
        }

        private void oncmducButtonControl(RoutedEventArgs obj)
        {
            try
            {
                if (obj != null && objucButtonControl == null)
                {
                    // The control is taken from the event's OriginalSource, not from a parameter
                    // of its own type. It is kept once, and then its actions are set for page load
                    // of this business process.
                    objucButtonControl = (ucButtonControl)obj.OriginalSource;
                    objucButtonControl.EnableDisableActionsPageLoad(intBusinessProcessId, 0);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name, MethodBase.GetCurrentMethod().Name, ex.Message);
            }
        }

        private void oncmducWorkFlow(RoutedEventArgs obj)
        {
            try
            {
                if (obj != null && objucWorkFlow == null)
                {
                    // Kept once, like the other controls, then given the business process so it
                    // can show that workflow.
                    objucWorkFlow = (ucWorkFlow)obj.OriginalSource;
                    objucWorkFlow.SetWorkFlowByBPId(intBusinessProcessId);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name, MethodBase.GetCurrentMethod().Name, ex.Message);
            }
        }
        #endregion

        #region Search
        private void oncmdGDLoadSearch(RoutedEventArgs obj)
        {
            // Unlike the hand-overs, this replaces the stored search view on every load event. The
            // header is cleared and then set by business process: 1436 gives "Issue Order For
            // Miller" and 1437 gives the GAMPCS title. Any other id leaves the header empty and
            // BPId unset.
            objIssueOrderForMillerSearchView = (IssueOrderForMillerSearchView)obj.OriginalSource;
            txtHeaderSearch = "";
            if (intBusinessProcessId == 1436)
            {
                txtHeaderSearch = "Issue Order For Miller";
                objIssueOrderForMillerSearchView.BPId = intBusinessProcessId;
            }
            if (intBusinessProcessId == 1437)
            {
                txtHeaderSearch = "Issue Order For Miller (GAMPCS)";
                objIssueOrderForMillerSearchView.BPId = intBusinessProcessId;
            }
        }

        private void oncmdSearch(object obj)
        {
            try
            {
                // The pop-up is opened first and grid editing turned off. The commodities then
                // arrive asynchronously in CommodityGetAllCompleted.
                ShowSearchWindow(true);
                AllowGridEdit = false;
                Agent.CommodityGetAll(CommodityGetAllCompleted);
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name, MethodBase.GetCurrentMethod().Name, ex.Message);
            }
        }

        /// <summary>Opens the search pop-up afresh (this month, by miller, no rows) or closes it.</summary>
        private void ShowSearchWindow(bool blnShow)
        {
            try
            {
                if (blnShow)
                {
                    // Every opening starts fresh: the document month is today's date,
                    // IsSearchByFPSNo is on and earlier results are cleared. Rows from a previous
                    // search never show again.
                    SearchByDocumentMonth = DateTime.Now.Date;
                    IsSearchByFPSNo = true;
                    listIssueOrderIndentSearch.Clear();
                    objIssueOrderForMillerSearchView.ShowHandlerDialog();
                }
                else
                {
                    objIssueOrderForMillerSearchView.HideHandlerDialog();
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name, MethodBase.GetCurrentMethod().Name, ex.Message);
            }
        }

        /// <summary>A double click on a found order's row loads that order and closes the pop-up.</summary>
        private void oncmdMouseDoubleClickSearch(object obj)
        {
            try
            {
                GridControl objGCSearch = obj as GridControl;
                // Only the grid named "grdMiller" is handled. A double click from any other source
                // goes straight to closing the pop-up.
                if (objGCSearch != null && obj.GetType().Name == "GridControl" && objGCSearch.Name == "grdMiller")
                {
                    // A negative focused row handle means no data row is focused, for example a
                    // group row. In that case, or when the id cell is empty, no order is
                    // requested.
                    if (objGCSearch.View.FocusedRowHandle >= 0 && objGCSearch.GetFocusedRowCellValue("IssueOrderId") != null)
                    {
                        intPkIssueOrderId = Convert.ToInt32(objGCSearch.GetFocusedRowCellValue("IssueOrderId"));
                        // The order comes back asynchronously, in
                        // IssueOrderForFPSGetByIssueOrderIdCompleted.
                        AgentCommodity.IssueOrderForFPSGetByIssueOrderId(intPkIssueOrderId, IssueOrderForFPSGetByIssueOrderIdCompleted);
                    }
                    else
                    {
                        // This resets and reopens the pop-up, but the close call that follows runs
                        // anyway. So an invalid double click ends with the pop-up closed and its
                        // rows cleared.
                        ShowSearchWindow(true);
                    }
                }
                // Runs on every path without an exception, after the load request when a row was
                // chosen.
                ShowSearchWindow(false);
            }
            catch (Exception ex)
            {
                // The pop-up is closed even when an error occurs, so a failed lookup does not
                // leave it open.
                ShowSearchWindow(false);
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name, MethodBase.GetCurrentMethod().Name, ex.Message);
            }
        }
        #endregion

        /// <summary>Choosing the Track tab loads the loaded order's workflow history.</summary>
        private void oncmdRCTabItemChanged(object obj)
        {
            try
            {
                // Tab changes coming from anything other than a DXTabControl are ignored.
                DXTabControl objDXTabControl = obj as DXTabControl;
                if (objDXTabControl == null)
                    return;
                DXTabItem objDXTabItem = objDXTabControl.SelectedItem as DXTabItem;
                // Only the item named dxTabItmTrack triggers a load, and only when an order is
                // loaded. The history is reloaded for the first order's IssueOrderId each time the
                // Track tab is chosen.
                if (objDXTabItem != null && objDXTabItem.Name == "dxTabItmTrack"
                    && objreturndbmlIssueOrderForFPS != null && objreturndbmlIssueOrderForFPS.objdbmlIssueOrderForFPSList != null && objreturndbmlIssueOrderForFPS.objdbmlIssueOrderForFPSList.Count > 0)
                {
                    objucTrack.LoadData(intBusinessProcessId, objreturndbmlIssueOrderForFPS.objdbmlIssueOrderForFPSList.FirstOrDefault().IssueOrderId);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name, MethodBase.GetCurrentMethod().Name, ex.Message);
            }
        }

        #region Lookups
        /// <summary>
        /// Unlike the two query properties, the client's setter raises no change notification.
        /// </summary>
        public DataServiceContext DSClient
        {
            get { return _DSClient; }
            set { _DSClient = value; }
        }

        public DataServiceQuery DSQueryGodown
        {
            get { return _DSQueryGodown; }
            set { _DSQueryGodown = value; RaisePropertyChanged("DSQueryGodown"); }
        }

        public DataServiceQuery DSQueryFPSGetAll
        {
            get { return _DSQueryFPSGetAll; }
            set { _DSQueryFPSGetAll = value; RaisePropertyChanged("DSQueryFPSGetAll"); }
        }

        private void FPSGetAll()
        {
            // The client and the active-shop query both come from the master agent. The client is
            // set before the query.
            DSClient = Agent.GetDataServiceClient();
            DSQueryFPSGetAll = Agent.DSActiveFPSHeaderViewGetAll() as DataServiceQuery;
        }

        /// <summary>The godowns of the order's shop or miller, once one is chosen.</summary>
        private void GodownGetAll()
        {
            // With no row or an FPSId of 0, the previous godown query stays as it was.
            if (objdbmlIssueOrderForFPSRow != null && objdbmlIssueOrderForFPSRow.FPSId > 0)
            {
                DSQueryGodown = Agent.DSFPSGodownLinkViewGetbyFPSId(objdbmlIssueOrderForFPSRow.FPSId) as DataServiceQuery;
            }
        }
        #endregion

        #region Issue order tab
        /// <summary>The issue order needs its date (not before the server's date) and its godown.</summary>
        private bool CheckValidateIssueOrder()
        {
            // Messages are collected first, so every problem is shown together in a single message
            // box.
            string strMessage = string.Empty;
            if (!objdbmlIssueOrderForFPSRow.IssueOrderDate.HasValue)
            {
                strMessage = strMessage + "Please enter Issue Order Date \n";
            }
            // A godown id of null and a godown id of 0 both count as not chosen.
            if (objdbmlIssueOrderForFPSRow.GodownId == null || objdbmlIssueOrderForFPSRow.GodownId == 0)
            {
                strMessage = strMessage + "Please select  Godown \n";
            }
            // The check compares against the server's date, not the local clock. Only dates are
            // compared, so an order dated today passes and one dated yesterday fails. A missing
            // date converts to DateTime.MinValue, so it also adds this message on top of the
            // missing-date one.
            objDateTime = Agent.GetServerDate();
            if (Convert.ToDateTime(objdbmlIssueOrderForFPSRow.IssueOrderDate).Date < objDateTime.Date)
            {
                strMessage = strMessage + "Issue Order date should greater than current date \n";
                // Sends the string "dtIssueOrder" to recipients registered under the token
                // "IssueOrderForFPSViewModel", naming the date field that failed.
                Messenger.Default.Send("dtIssueOrder", "IssueOrderForFPSViewModel");
            }
            if (strMessage != "")
            {
                // The method returns false after showing the messages. Callers must not save when
                // it does.
                commonStatic.MessageBoxInformation(strMessage);
                return false;
            }
            return true;
        }

        /// <summary>Opens the issue order's fields for editing, dated today, keeping a copy to cancel back to.</summary>
        private void oncmdEditIssueOrder(object obj)
        {
            try
            {
                // The fields and buttons are switched before the server date is fetched, so the
                // view is already in edit mode if that call fails.
                EnabledIssueOrderControl = true;
                EnableDisableIssueOrderButtonControl(false, true, true, false);
                // The date is replaced before the copy is made, so the kept copy carries the new
                // date as well.
                objDateTime = Agent.GetServerDate();
                objdbmlIssueOrderForFPSRow.IssueOrderDate = objDateTime;
                GeneralColl<dbmlIssueOrderForFPS>.CopyObject(objdbmlIssueOrderForFPSRow, objGlobaldbmlIssueOrderForFPSRow);
                // Sends "txtIssueOrderNo" under the same token that the date check uses.
                Messenger.Default.Send("txtIssueOrderNo", "IssueOrderForFPSViewModel");
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name, MethodBase.GetCurrentMethod().Name, ex.Message);
            }
        }
        #endregion
    }
}
