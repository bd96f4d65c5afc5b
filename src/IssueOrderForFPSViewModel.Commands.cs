/*
 * Holds the state and command handlers for a screen that searches, shows and edits issue orders
 * for fair price shops, driven by a business process id. Controls hand themselves to the view
 * model through commands, and the view model stores each one on first arrival. The attachment
 * command also starts the workflow fetch, and once workflow steps and a positive navigation id
 * exist, it fetches the order. Searching opens a dialog and asks for commodities; double-clicking
 * a row in the search grid fetches that order by id. Service calls with a completion callback
 * return their data later, while the server date and data-service queries come back directly.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Win32;
using CommodityModule.Services;
using CommodityModule.Views;
using Common;
using Common.ServiceAgent;
using CommonWCFAgent = Common.ServiceAgent.CommonWCFAgent;
using MasterWCFAgent = Common.ServiceAgent.MasterWCFAgent;
using CommodityWCFAgent = Common.ServiceAgent.CommodityWCFAgent;
using FPSWCFAgent = Common.ServiceAgent.FPSWCFAgent;
using System.Windows.Input;
using Common.SmartePDSService;
using System.Data.Services.Client;
using Common.CustomControls;
using Microsoft.Practices.Prism.Events;
using CommodityModule.ChildWindow;


namespace CommodityModule.ViewModels
{
    public partial class IssueOrderForFPSViewModel : VMbase, IConfirmNavigationRequest, INavigationAware
    {
        /// <summary>
        /// The four agent clients are built once per view model and shared by every handler below;
        /// calls that take a completion callback deliver their results only when that callback
        /// runs, so code after such a call cannot rely on the data yet.
        /// </summary>
        CommonWCFAgent.CommonWCFAgent AgentCommon = new CommonWCFAgent.CommonWCFAgent();
        MasterWCFAgent.MasterWCFagent Agent = new MasterWCFAgent.MasterWCFagent();
        CommodityWCFAgent.CommodityWCFAgent AgentCommodity = new CommodityWCFAgent.CommodityWCFAgent();
        FPSWCFAgent.FPSWCFAgent FPSAgent = new FPSWCFAgent.FPSWCFAgent();

        bool IsLoadPreData = true;

        /// <summary>
        /// Set from the IssueOrderId cell of the focused search-grid row on double click, then
        /// passed to the fetch-by-id call.
        /// </summary>
        int intPkIssueOrderId = 0;
        int intNavPkIssueOrderId = 0;
        /// <summary>
        /// Refreshed from the signed-in user's office just before the order fetch in
        /// oncmducAttachment.
        /// </summary>
        int intOfficeId = 0;
        decimal decRebateFromFunCall = 0;
        decimal decFPSMarginFromFunCall = 0;

        #region Properties

        /// <summary>
        /// Bound search results; ShowSearchWindow clears it each time the dialog opens, so rows
        /// from an earlier search never show in a new one.
        /// </summary>
        ObservableCollection<dbmlIssueOrderForFPSView> _listIssueOrderIndentSearch = new ObservableCollection<dbmlIssueOrderForFPSView>();

        ObservableCollection<dbmlWelfareInstitutionMonthalyAllocationView> _objdbmlWelfareInstitutionMonthalyAllocationView = new ObservableCollection<dbmlWelfareInstitutionMonthalyAllocationView>();
        ObservableCollection<dbmlFPSQuotaOpStockEarIssue> _objdbmlFPSQuotaOpStockEarIssuelist = new ObservableCollection<dbmlFPSQuotaOpStockEarIssue>();

        ObservableCollection<dbmlIssueOrderIndent> _listIssueOrderIndentBkp = new ObservableCollection<dbmlIssueOrderIndent>();

        dbmlIssueOrderChallan _objdbmlIssueOrderChallanrow = new dbmlIssueOrderChallan();
        dbmlIssueOrderChallan _objGlobaldbmlIssueOrderChallanrow = new dbmlIssueOrderChallan();

        ObservableCollection<dbmlIssueOrderIndent> _objdbmlIssueOrderList = new ObservableCollection<dbmlIssueOrderIndent>();

        ObservableCollection<dbmlWorkFlow> _dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>();

        List<ActivityStatus> _lstActivityStatus = new List<ActivityStatus>();

        /// <summary>
        /// Starts true, and ShowSearchWindow sets IsSearchByFPSNo back to true on every open, so
        /// each search begins in FPS-number mode.
        /// </summary>
        bool _IsSearchByFPSNo = true;

        bool _IsSearchByDocumentMonth = false;

        bool _IsSearchAll = false;

        string _SearchByFPSNo = string.Empty;

        string _FPSNo = string.Empty;


        /// <summary>
        /// Hidden, unlike Collapsed, keeps the element's layout space in WPF, so these panels and
        /// tabs reserve room even while invisible.
        /// </summary>
        Visibility _GrpBooxVisibility = Visibility.Hidden;

        Visibility _StackPanelVisibilityForWelFare = Visibility.Hidden;

        /// <summary>
        /// The two print-indent buttons start visible, unlike the panels and tabs above, which
        /// start hidden.
        /// </summary>
        Visibility _VisibilitybtnPrintIndentNew = Visibility.Visible;
        Visibility _VisibilitybtnPrintIndent = Visibility.Visible;
        Visibility _StackPanelVisibilityForTPDSAnnapurna = Visibility.Hidden;

        bool _IsVisibleCategory = false;

        Visibility _dxTabVisibilityTPDS = Visibility.Hidden;


        Visibility _dxTabVisibilityWelFare = Visibility.Hidden;

        Visibility _dxTabVisibilityAnnapurna = Visibility.Hidden;


        string _txtHeaderSearch = "";

        bool _EnableControlScheme = false;



        int _intRowHandle = 0;

        /// <summary>
        /// All tab indexes start at zero, which selects the first tab of each tab control when
        /// bound.
        /// </summary>
        int _TabControlMainIndex = 0;
        int _TabControlChildIndex = 0;
        int _TabIndexTPDS = 0;
        int _TabIndexWelFare = 0;
        int _TabIndexAnnapurna = 0;

        bool _isBusy = false;

        string _ViewTitle = "";

        string strSubmitOperation = string.Empty;
        bool IsAddHeader = false;
        bool IsEditHeader = false;
        /// <summary>
        /// Read once when the view model is built, so a later change to
        /// SecurityInfoClient.DateFormat does not reach this instance.
        /// </summary>
        string _dateFormat = SecurityInfoClient.DateFormat;
        GridControl _Propgrd = new GridControl();
        bool _AllowGridEdit = false;

        bool _EnableControl = false;


        string _Remark = string.Empty;

        bool _EnabledWF = false;


        string _HoldRemark = string.Empty;
        /// <summary>
        /// Must be non-blank after trimming for oncmdDocStatusChange to insert anything; null,
        /// empty or spaces-only text only shows a "Remark Required" message.
        /// </summary>
        public string HoldRemark
        {
            get { return _HoldRemark; }
            set
            {
                _HoldRemark = value;
                this.RaisePropertyChanged("HoldRemark");
            }
        }


        /// <summary>
        /// Null or 0 leaves the status id already in the first workflow activity; any other value
        /// overwrites it in oncmdDocStatusChange.
        /// </summary>
        public int? HoldActionId
        {
            get { return _HoldActionId; }
            set
            {
                _HoldActionId = value;
                this.RaisePropertyChanged("HoldActionId");
            }
        }

        bool _IsEnableIssueOrderMain = false;
        /// <summary>
        /// Like the other enable flags below, this starts false, so the bound controls stay
        /// disabled until a handler turns them on.
        /// </summary>
        public bool IsEnableIssueOrderMain
        {
            get { return _IsEnableIssueOrderMain; }
            set
            {
                _IsEnableIssueOrderMain = value;
                this.RaisePropertyChanged("IsEnableIssueOrderMain");
            }
        }

        bool _IsEnabledBtnPrintChallan = false;
        public bool IsEnabledBtnPrintChallan
        {
            get { return _IsEnabledBtnPrintChallan; }
            set
            {
                _IsEnabledBtnPrintChallan = value;
                this.RaisePropertyChanged("IsEnabledBtnPrintChallan");
            }
        }

        bool _IsEnabledBtnPrintIndet = false;
        public bool IsEnabledBtnPrintIndet
        {
            get { return _IsEnabledBtnPrintIndet; }
            set
            {
                _IsEnabledBtnPrintIndet = value;
                this.RaisePropertyChanged("IsEnabledBtnPrintIndet");
            }
        }

        bool _EnabledIssueOrderControl = false;
        public bool EnabledIssueOrderControl
        {
            get { return _EnabledIssueOrderControl; }
            set
            {
                _EnabledIssueOrderControl = value;
                this.RaisePropertyChanged("EnabledIssueOrderControl");
            }
        }

        bool _IsEnabledBtnPrintIssueOrder = false;
        public bool IsEnabledBtnPrintIssueOrder
        {
            get { return _IsEnabledBtnPrintIssueOrder; }
            set
            {
                _IsEnabledBtnPrintIssueOrder = value;
                this.RaisePropertyChanged("IsEnabledBtnPrintIssueOrder");
            }
        }
        bool _IsEnabledBtnEditIssueOrder = false;
        public bool IsEnabledBtnEditIssueOrder
        {
            get { return _IsEnabledBtnEditIssueOrder; }
            set
            {
                _IsEnabledBtnEditIssueOrder = value;
                this.RaisePropertyChanged("IsEnabledBtnEditIssueOrder");
            }
        }
        bool _IsEnabledBtnSaveIssueOrder = false;
        public bool IsEnabledBtnSaveIssueOrder
        {
            get { return _IsEnabledBtnSaveIssueOrder; }
            set
            {
                _IsEnabledBtnSaveIssueOrder = value;
                this.RaisePropertyChanged("IsEnabledBtnSaveIssueOrder");
            }
        }
        bool _IsEnabledBtnCancelIssueOrder = false;
        public bool IsEnabledBtnCancelIssueOrder
        {
            get { return _IsEnabledBtnCancelIssueOrder; }
            set
            {
                _IsEnabledBtnCancelIssueOrder = value;
                this.RaisePropertyChanged("IsEnabledBtnCancelIssueOrder");
            }
        }
        /// <summary>
        /// Sets all four issue-order button flags in one call, each raising its own change
        /// notification; the edit handler passes (false, true, true, false), which leaves only Save
        /// and Cancel enabled.
        /// </summary>
        private void EnableDisableIssueOrderButtonControl(bool blnEditIssueOrder, bool blnSaveIssueOrder, bool blnCancelIssueOrder, bool blnPrintIssueOrder)
        {
            IsEnabledBtnEditIssueOrder = blnEditIssueOrder;
            IsEnabledBtnSaveIssueOrder = blnSaveIssueOrder;
            IsEnabledBtnCancelIssueOrder = blnCancelIssueOrder;
            IsEnabledBtnPrintIssueOrder = blnPrintIssueOrder;
        }


        #endregion

        /// <summary>
        /// Sets isBusy first and builds empty objects so bindings and later copies never meet null;
        /// only the failure path clears isBusy here, and any exception is shown in a message box
        /// rather than thrown to the caller.
        /// </summary>
        public IssueOrderForFPSViewModel(IDataService dataService, IEventAggregator eventAggregator, IRegionManager regionManager)
        {
            try
            {
                isBusy = true;
                CreateCalander();
                // Request object used for the navigation confirmation the class offers through
                // IConfirmNavigationRequest.
                navigationInteractionRequest = new InteractionRequest<Confirmation>();
                // A fresh row and indent collection give the edit command a non-null target for
                // CopyObject before any order has been loaded.
                objGlobaldbmlIssueOrderForFPSRow = new dbmlIssueOrderForFPS();
                objGlobaldbmlIssueOrderIndent = new ObservableCollection<dbmlIssueOrderIndent>();
                objdbmlPropertyAllocationTypeList = new ObservableCollection<dbmlProperties>();

            }
            catch (Exception ex)
            {
                isBusy = false;
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                   MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                   MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        ObservableCollection<dbmlMonthYear> _objdbmlMonthYearList = new ObservableCollection<dbmlMonthYear>();

        ObservableCollection<dbmlIssurOrderForFPSWorkFlowStatusView> _listCheckIndent = new ObservableCollection<dbmlIssurOrderForFPSWorkFlowStatusView>();

        dbmlIssurOrderForFPSWorkFlowStatusView _rowCheckIndent = new dbmlIssurOrderForFPSWorkFlowStatusView();



        #region RelayCommands
        public ICommand cmdIndentOperation
        {
            get { return _cmdIndentOperation; }
            private set { _cmdIndentOperation = value; }
        }
        public ICommand cmdDocStatusChange
        {
            get { return _cmdDocStatusChange; }
            private set { _cmdDocStatusChange = value; }
        }
        /// <summary>
        /// Depends on objucChangeStatusWindow having been registered by cmducAttachment; if it is
        /// still null the call throws, and the catch reports it in a message box.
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
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                    MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                    MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Builds one change-status activity from the held remark and action id and sends it to the
        /// workflow service; without a remark nothing is sent.
        /// </summary>
        private void oncmdDocStatusChange(object obj)
        {
            try
            {
                if (HoldRemark != null && HoldRemark.Trim() != "")
                {
                    // The new collection is replaced on the next line, so the edits below write
                    // straight into the first item of the shared objdbmlWorkFlowActivityView; if
                    // that collection is empty, FirstOrDefault gives null and the catch reports
                    // the exception.
                    ObservableCollection<dbmlWorkFlowActivityView> objWorkActivityView = new ObservableCollection<dbmlWorkFlowActivityView>();
                    objWorkActivityView = objdbmlWorkFlowActivityView;
                    // Every FirstOrDefault call returns the same first item, so these lines all
                    // fill in one activity before it is inserted.
                    objWorkActivityView.FirstOrDefault().WorkFlowActivityId = 0;
                    objWorkActivityView.FirstOrDefault().AuditId = 0;
                    objWorkActivityView.FirstOrDefault().OfficeId = SecurityInfoClient.OfficeId;
                    objWorkActivityView.FirstOrDefault().ActivityPropId = CommonHardCodeFunctions.GetChangeStatusActivityId();
                    if (HoldActionId != null && HoldActionId != 0)
                    {
                        objWorkActivityView.FirstOrDefault().StatusPropertyId = (int)HoldActionId;
                    }
                    objWorkActivityView.FirstOrDefault().Active = true;
                    objWorkActivityView.FirstOrDefault().UserId = SecurityInfoClient.UserId;
                    objWorkActivityView.FirstOrDefault().Remark = HoldRemark;

                    // Stored in a shared field before the asynchronous insert starts, so code that
                    // runs when the insert completes can tell which operation began it.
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
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                          MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                          MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        public RelayCommand<object> cmducAttachment
        {
            get { return _cmducAttachment; }
            private set { _cmducAttachment = value; }
        }
        /// <summary>
        /// A single command receives several kinds of control; each kind is stored only on its
        /// first arrival, and later instances of the same kind are ignored, while a null argument
        /// does nothing at all.
        /// </summary>
        private void oncmducAttachment(object obj)
        {
            if (obj != null)
            {
                if (obj is ucAttachment && objucAttachment == null)
                {
                    objucAttachment = (ucAttachment)obj;
                    // Documents for the current business process id are loaded once, at the moment
                    // the attachment control is first registered.
                    objucAttachment.LoadDocuments(intBusinessProcessId);
                }

                if (obj is ucTrack && objucTrack == null)
                {
                    objucTrack = (ucTrack)obj;
                }
                if (obj is IssueOrderForFPSSearchView && objIssueOrderForFPSSearchView == null)
                {
                    objIssueOrderForFPSSearchView = (IssueOrderForFPSSearchView)obj;
                }

                if (obj is ucSubmitWindow && objucSubmitWindow == null)
                {
                    objucSubmitWindow = (ucSubmitWindow)obj;
                }

                if (obj is ucChangeStatusWindow && objucChangeStatusWindow == null)
                {
                    objucChangeStatusWindow = (ucChangeStatusWindow)obj;
                }

                // Setting an empty collection right after the request means later calls never
                // request the workflow again; it stays empty, and the load below stays blocked,
                // until a callback gives it items.
                if (objdbmlWorkFlow == null)
                {
                    Agent.WorkFlowGetByBPId(intBusinessProcessId, WorkFlowGetByBPIdCompleted);
                    objdbmlWorkFlow = new ObservableCollection<dbmlWorkFlow>();
                }

                // The order is loaded only when both the navigation order id and the business
                // process id are positive and the workflow steps have arrived; until then the
                // workflow callback loads it. With a zero id, this command only registers the
                // control.
                if (intNavPkIssueOrderId > 0
                    && intBusinessProcessId > 0 && objdbmlWorkFlow.Count > 0)
                {
                    intOfficeId = SecurityInfoClient.OfficeId;
                    GetIndentToVenderGetByAKcId();
                }
            }
        }

        public RelayCommand<object> cmducChallan
        {
            get { return _cmducChallan; }
            private set { _cmducChallan = value; }
        }
        /// <summary>
        /// Stores the first non-null argument as the challan control; the cast has no type check,
        /// so any other object type throws here.
        /// </summary>
        private void oncmducChallan(object obj)
        {
            if (obj != null)
            {
                if (objucChallan == null)
                {
                    objucChallan = (ucChallan)obj;
                }
            }
        }
        public RelayCommand<RoutedEventArgs> cmducButtonControl
        {
            get { return _cmducButtonControl; }
            private set { _cmducButtonControl = value; }
        }
        /// <summary>
        /// The control comes from the event's OriginalSource and is set up once with the business
        /// process id and 0 as its second argument; a later event does not run this setup again.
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
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                    MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                    MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        public RelayCommand<RoutedEventArgs> cmducWorkFlow
        {
            get { return _cmducWorkFlow; }
            private set { _cmducWorkFlow = value; }
        }
        /// <summary>
        /// Registers the workflow control once from the event source and sets it up for the current
        /// business process id.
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
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                    MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                    MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        #region Search Command
        public RelayCommand<RoutedEventArgs> cmdGDLoadSearch
        {
            get { return _cmdGDLoadSearch; }
            private set { _cmdGDLoadSearch = value; }
        }

        public ICommand cmdMouseDoubleClickSearch
        {
            get { return _cmdMouseDoubleClickSearch; }
            private set { _cmdMouseDoubleClickSearch = value; }
        }
        /// <summary>
        /// Takes the search view from the event source, overwriting any view stored earlier, and
        /// picks the header from the business process id: 1111, 1113 and 1228 each set a header and
        /// the view's BPId, while any other id leaves the header empty and BPId unset. A null
        /// argument throws, since this method has no catch.
        /// </summary>
        private void oncmdGDLoadSearch(RoutedEventArgs obj)
        {
            objIssueOrderForFPSSearchView = (IssueOrderForFPSSearchView)obj.OriginalSource;
            txtHeaderSearch = "";
            if (intBusinessProcessId == 1111)
            {
                txtHeaderSearch = "Issue Order For FPS TPDS";
                objIssueOrderForFPSSearchView.BPId = intBusinessProcessId;
            }
            if (intBusinessProcessId == 1113)
            {
                txtHeaderSearch = "Issue Order For FPS Welfare Scheme";
                objIssueOrderForFPSSearchView.BPId = intBusinessProcessId;
            }
            if (intBusinessProcessId == 1228)
            {
                txtHeaderSearch = "Issue Order For FPS Annapurna";
                objIssueOrderForFPSSearchView.BPId = intBusinessProcessId;
            }
        }

        /// <summary>
        /// Opens the search dialog with a reset form, makes the grid read-only, then requests all
        /// commodities; the list only arrives when the callback runs.
        /// </summary>
        private void oncmdSearch(object obj)
        {
            try
            {
                ShowSearchWindow(true);
                AllowGridEdit = false;
                Agent.CommodityGetAll(CommodityGetAllCompleted);
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                         MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                         MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }

        }

        /// <summary>
        /// Opening resets the document month to today, selects FPS-number mode and clears old
        /// results before the dialog shows; closing only hides the dialog.
        /// </summary>
        private void ShowSearchWindow(bool blnShow)
        {
            try
            {
                if (blnShow)
                {
                    SearchByDocumentMonth = DateTime.Now.Date;
                    IsSearchByFPSNo = true;
                    listIssueOrderIndentSearch.Clear();

                    objIssueOrderForFPSSearchView.ShowHandlerDialog();
                }
                else
                {
                    objIssueOrderForFPSSearchView.HideHandlerDialog();
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                    MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                    MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Acts only on a GridControl named grdFPS; the type is matched by its exact Name, so a
        /// class derived from GridControl is skipped. Every path that returns normally, and the
        /// catch, ends by hiding the search dialog.
        /// </summary>
        private void oncmdMouseDoubleClickSearch(object obj)
        {
            try
            {
                if (obj != null)
                {
                    GridControl objGCSearch = obj as GridControl;

                    Type t = obj.GetType();

                    if (t.Name == "GridControl")
                    {
                        if (objGCSearch.Name == "grdFPS")
                        {
                            // A negative row handle means no data row has focus, as with a group
                            // row, so the id is read only from a focused data row that has an
                            // IssueOrderId value.
                            if (objGCSearch.View.FocusedRowHandle >= 0 && objGCSearch.GetFocusedRowCellValue("IssueOrderId") != null)
                            {
                                // A boxed numeric cell value such as 57 becomes 57; a value that
                                // cannot convert throws, and the catch hides the dialog and
                                // reports the error.
                                intPkIssueOrderId = Convert.ToInt32(objGCSearch.GetFocusedRowCellValue("IssueOrderId"));
                                AgentCommodity.IssueOrderForFPSGetByIssueOrderId(intPkIssueOrderId, IssueOrderForFPSGetByIssueOrderIdCompleted);
                            }
                            else
                            {
                                ShowSearchWindow(true);
                            }
                        }
                    }
                }
                ShowSearchWindow(false);
            }
            catch (Exception ex)
            {
                ShowSearchWindow(false);
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                    MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                    MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion

        #region Tab Change Event
        public RelayCommand<object> cmdRCTabItemChanged
        {
            get { return _cmdRCTabItemChanged; }
            private set { _cmdRCTabItemChanged = value; }
        }

        /// <summary>
        /// Only a switch to the tab named dxTabItmTrack does anything; it loads tracking for the
        /// first loaded order's IssueOrderId, and with no loaded order the call is skipped. A null
        /// selection makes the Name access throw, and the catch reports it.
        /// </summary>
        private void oncmdRCTabItemChanged(object obj)
        {
            try
            {
                if (obj != null)
                {
                    if (obj is DXTabControl)
                    {
                        DXTabControl objDXTabControl = obj as DXTabControl;

                        DXTabItem objDXTabItem = (DXTabItem)objDXTabControl.SelectedItem;

                        if (objDXTabItem.Name == "dxTabItmTrack")
                        {
                            if (objreturndbmlIssueOrderForFPS != null && objreturndbmlIssueOrderForFPS.objdbmlIssueOrderForFPSList != null && objreturndbmlIssueOrderForFPS.objdbmlIssueOrderForFPSList.Count > 0)
                            {
                                objucTrack.LoadData(intBusinessProcessId, objreturndbmlIssueOrderForFPS.objdbmlIssueOrderForFPSList.FirstOrDefault().IssueOrderId);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                    MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                    MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion

        #region FPS

        /// <summary>
        /// Unlike the two query properties below, this setter raises no change notification, so
        /// bindings are not told when the client is replaced.
        /// </summary>
        public DataServiceContext DSClient
        {
            get { return _DSClient; }
            set
            {
                _DSClient = value;
            }
        }

        public DataServiceQuery DSQueryGodown
        {
            get { return _DSQueryGodown; }
            set
            {
                _DSQueryGodown = value;
                RaisePropertyChanged("DSQueryGodown");
            }
        }

        public DataServiceQuery DSQueryFPSGetAll
        {
            get { return _DSQueryFPSGetAll; }
            set
            {
                _DSQueryFPSGetAll = value;
                RaisePropertyChanged("DSQueryFPSGetAll");
            }
        }

        /// <summary>
        /// The client is set before the query; assigning the query raises DSQueryFPSGetAll so bound
        /// controls pick up the active-FPS list.
        /// </summary>
        private void FPSGetAll()
        {
            DSClient = Agent.GetDataServiceClient();
            DSQueryFPSGetAll = Agent.DSActiveFPSHeaderViewGetAll() as DataServiceQuery;
        }

        /// <summary>
        /// Builds the godown query only for a loaded row with a positive FPSId; otherwise
        /// DSQueryGodown keeps whatever query it held before.
        /// </summary>
        private void GodownGetAll()
        {
            if (objdbmlIssueOrderForFPSRow != null)
            {
                if (objdbmlIssueOrderForFPSRow.FPSId > 0)
                {
                    DSQueryGodown = Agent.DSFPSGodownLinkViewGetbyFPSId(objdbmlIssueOrderForFPSRow.FPSId) as DataServiceQuery;
                }
            }
        }
        #endregion

        #region Issue Order

        /// <summary>
        /// Gathers every failed check into one message and shows it once, returning false whenever
        /// any check fails.
        /// </summary>
        private bool CheckValidateIssueOrder()
        {
            bool IsSave = true;
            string strMessage = string.Empty;
            if (!objdbmlIssueOrderForFPSRow.IssueOrderDate.HasValue)
            {
                strMessage = strMessage + "Please enter Issue Order Date \n";
            }
            // GodownId can be null, and both null and 0 count as no godown chosen.
            if (objdbmlIssueOrderForFPSRow.GodownId == null || objdbmlIssueOrderForFPSRow.GodownId == 0)
            {
                strMessage = strMessage + "Please select  Godown \n";
            }

            objDateTime = Agent.GetServerDate();
            // A missing date converts to DateTime.MinValue, so an empty date also fails the check
            // below and both date messages appear. The comparison is strict: with a server date of
            // the 10th, an order dated the 10th passes and one dated the 9th fails.
            DateTime dtChallanDate = Convert.ToDateTime(objdbmlIssueOrderForFPSRow.IssueOrderDate);
            if (dtChallanDate.Date < objDateTime.Date)
            {
                strMessage = strMessage + "Issue Order date should greater than current date \n";
                // Sends the string "dtIssueOrder" under the token "IssueOrderForFPSViewModel" to
                // any Messenger listener registered for that token.
                Messenger.Default.Send("dtIssueOrder", "IssueOrderForFPSViewModel");
            }
            if (strMessage != null && strMessage != "")
            {
                IsSave = false;
                commonStatic.MessageBoxInformation(strMessage);
            }
            return IsSave;
        }

        public ICommand cmdEditIssueOrder
        {
            get { return _cmdEditIssueOrder; }
            private set { _cmdEditIssueOrder = value; }
        }
        public ICommand cmdSaveIssueOrder
        {
            get { return _cmdSaveIssueOrder; }
            private set { _cmdSaveIssueOrder = value; }
        }
        public ICommand cmdCancelIssueOrder
        {
            get { return _cmdCancelIssueOrder; }
            private set { _cmdCancelIssueOrder = value; }
        }

        /// <summary>
        /// Enters edit mode: the issue-order controls become enabled, only Save and Cancel are
        /// active, the order date is reset to the server date, the row is copied with the global
        /// row via CopyObject, and the string "txtIssueOrderNo" is sent under the view model's
        /// token.
        /// </summary>
        private void oncmdEditIssueOrder(object obj)
        {
            try
            {
                EnabledIssueOrderControl = true;
                EnableDisableIssueOrderButtonControl(false, true, true, false);

                // The server date is used instead of the local clock, and it is set before the
                // CopyObject call so the copy includes the new date.
                objDateTime = Agent.GetServerDate();
                objdbmlIssueOrderForFPSRow.IssueOrderDate = objDateTime;
                GeneralColl<dbmlIssueOrderForFPS>.CopyObject(objdbmlIssueOrderForFPSRow, objGlobaldbmlIssueOrderForFPSRow);
                Messenger.Default.Send("txtIssueOrderNo", "IssueOrderForFPSViewModel");
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                     MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                     MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }


        #endregion

        #endregion

    }
}
