/*
 * Backs a goods receipt screen. Bindable properties raise change notifications for the view, and
 * private fields hold lookup lists, mode flags, service agents and grid references. The
 * constructor starts lookup requests through the master agent with completion callbacks, runs
 * further loaders, reads the server date and then creates empty receipt collections. Hosted
 * controls are captured by command handlers the first time each one fires. The attachment handler
 * also requests the workflow steps, and it fetches the receipt once a header id, a business
 * process id and at least one workflow step are present. A status change edits the first workflow
 * activity row in place and sends it through the common agent.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using System.Linq;

using System.Collections.ObjectModel;

using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Prism.ViewModel;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;

using Common.ServiceAgent.MasterWCFAgent;
using Common.ServiceAgent.CommonWCFAgent;
using Common.ServiceAgent.CommodityWCFAgent;
using Common.ServiceAgent.FPSWCFAgent;

using Common.SmartePDSService;
using Common.CustomControls;
using Common;
using System.Collections.Generic;

using CommodityModule.Services;
using System.Data.Services.Client;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.Prism.Commands;

using System.Windows.Controls;

using DevExpress.Xpf.Grid;
using System.Windows.Media.Animation;
using static Common.commonStatic;
using Loding;

namespace CommodityModule.ViewModels
{
    public partial class GoodsReceiptViewModel : VMbase, IConfirmNavigationRequest, INavigationAware
    {


        #region Properties
        /// <summary>
        /// List of Units of Measurement
        /// </summary>
        public ObservableCollection<dbmlUOM> listUOM
        {
            get
            {
                return _objdbmlUOMList;
            }
            set
            {
                _objdbmlUOMList = value;
                // The notification uses the literal property name, so renaming the property
                // without also changing this string leaves bindings showing the old list.
                this.RaisePropertyChanged("listUOM");
            }


        }

        /// <summary>
        /// Assigning a new collection notifies bindings through the setter. Items added to the
        /// existing collection are reported by the ObservableCollection itself.
        /// </summary>
        public ObservableCollection<dbmlGodown> objdbmlGodownList
        {
            get
            {
                return _objdbmlGodownList;
            }
            set
            {
                _objdbmlGodownList = value;
                this.RaisePropertyChanged("objdbmlGodownList");
            }
        }
        /// <summary>
        /// Stored in a different field from listCommodityAll, so replacing one list leaves the
        /// other unchanged.
        /// </summary>
        public ObservableCollection<dbmlCommodity> listCommodity
        {
            get
            {
                return _objdbmlCommodityList;
            }
            set
            {

                _objdbmlCommodityList = value;
                this.RaisePropertyChanged("listCommodity");
            }
        }





        /// <summary>
        /// Has its own backing field and notification, apart from listCommodity.
        /// </summary>
        public ObservableCollection<dbmlCommodity> listCommodityAll
        {
            get
            {
                return _listCommodityAll;
            }
            set
            {

                _listCommodityAll = value;
                this.RaisePropertyChanged("listCommodityAll");
            }
        }












        /// <summary>
        /// The setter raises no change notification, so a bound view does not see a replaced
        /// collection. It only sees changes made inside the collection it already holds.
        /// </summary>
        public ObservableCollection<dbmlBPWFElementLinkView> objdbmlBPWFElementLinkView
        {
            get
            {
                return _objdbmlBPWFElementLinkView;
            }
            set
            {
                _objdbmlBPWFElementLinkView = value;
            }
        }
        /// <summary>
        /// oncmdDocStatusChange edits the first element of this collection in place and then sends
        /// the whole collection. It therefore needs at least one row. An empty or null collection
        /// causes a null reference, which that handler catches and reports.
        /// </summary>
        public ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityView
        {
            get
            {
                return _objdbmlWorkFlowActivityView;
            }
            set
            {
                _objdbmlWorkFlowActivityView = value;
            }
        }
        /// <summary>
        /// A plain holder with no notification, kept apart from objdbmlBPWFElementLinkView.
        /// </summary>
        public ObservableCollection<dbmlBPWFElementLinkView> objdbmlBPWFElementLinkViewForAdd
        {
            get
            {
                return _objdbmlBPWFElementLinkViewForAdd;
            }
            set
            {
                _objdbmlBPWFElementLinkViewForAdd = value;
            }
        }
        /// <summary>
        /// A plain holder for the OData client context. Assigning it raises no notification.
        /// </summary>
        public DataServiceContext DSClient
        {
            get { return _DSClient; }
            set { _DSClient = value; }
        }
        public DataServiceQuery DSQueryVendor
        {
            get { return _DSQueryVendor; }
            set { _DSQueryVendor = value; }
        }
        /// <summary>
        /// Null until oncmducAttachment first runs. That handler treats null as the signal to
        /// request the workflow steps, then assigns an empty collection. The receipt fetch there
        /// waits until this holds at least one item.
        /// </summary>
        public ObservableCollection<dbmlWorkFlow> objdbmlWorkFlow
        {
            get { return _objdbmlWorkFlow; }
            set { _objdbmlWorkFlow = value; }
        }
        /// <summary>
        /// Created empty by its field initializer and notified when replaced. This is a different
        /// instance from objdbmlWorkFlow.
        /// </summary>
        public ObservableCollection<dbmlWorkFlow> dbmlLstWorkFlow
        {
            get { return _dbmlLstWorkFlow; }
            set
            {
                _dbmlLstWorkFlow = value;
                this.RaisePropertyChanged("dbmlLstWorkFlow");
            }
        }
        /// <summary>
        /// This is a List, not an ObservableCollection. Only assigning a new list refreshes
        /// bindings; adding items to the current one does not.
        /// </summary>
        public List<ActivityStatus> lstActivityStatus
        {
            get { return _lstActivityStatus; }
            set
            {
                _lstActivityStatus = value;
                this.RaisePropertyChanged("lstActivityStatus");
            }
        }

        /// <summary>
        /// Starts as an unattached GridControl from the field initializer. oncmdGrdLoaded replaces
        /// it with the view's grid, or with null if that command receives something other than a
        /// GridControl.
        /// </summary>
        private DevExpress.Xpf.Grid.GridControl propGrd
        {
            get { return _Propgrd; }
            set { _Propgrd = value; }
        }

        /// <summary>
        /// Follows the same pattern as propGrd, but for the unloading grid, and is filled by
        /// oncmdGrdLoadedUnloading.
        /// </summary>
        private DevExpress.Xpf.Grid.GridControl propGrdUnloading
        {
            get { return _PropgrdUnloading; }
            set { _PropgrdUnloading = value; }
        }

        /// <summary>
        /// Starts false, like the other enable flags in this class.
        /// </summary>
        public bool AllowGridEdit
        {
            get { return _AllowGridEdit; }
            set
            {
                _AllowGridEdit = value;
                this.RaisePropertyChanged("AllowGridEdit");
            }
        }

        public bool EnableControl
        {
            get { return _EnableControl; }
            set
            {
                _EnableControl = value;
                this.RaisePropertyChanged("EnableControl");
            }
        }


        public int intRowHandle
        {
            get { return _intRowHandle; }
            set { _intRowHandle = value; }
        }

        /// <summary>
        /// Raises its notification through a lambda expression instead of a string, so the compiler
        /// checks the name. The control handlers below read intBusinessProcessId, not this
        /// property.
        /// </summary>
        public int BusinessProcessId
        {
            get { return _businessProcessId; }
            set
            {
                _businessProcessId = value;
                this.RaisePropertyChanged(() => BusinessProcessId);
            }
        }
        /// <summary>
        /// Starts false, and every assignment raises a notification.
        /// </summary>
        public bool isBusy
        {
            get { return _isBusy; }
            set
            {
                _isBusy = value;
                this.RaisePropertyChanged("isBusy");
            }
        }


        public string ViewTitle
        {
            get { return _ViewTitle; }
            set
            {
                _ViewTitle = value;
                this.RaisePropertyChanged("ViewTitle");
            }
        }

        /// <summary>
        /// Its field starts as Hidden, which keeps the element's space in the layout, unlike
        /// Collapsed.
        /// </summary>
        public Visibility IsVisibilitylbl
        {
            get { return _IsVisibilitylbl; }
            set
            {
                _IsVisibilitylbl = value;
                this.RaisePropertyChanged("IsVisibilitylbl");
            }
        }
        public bool EnableControlCommodity
        {
            get { return _EnableControlCommodity; }
            set
            {
                _EnableControlCommodity = value;
                this.RaisePropertyChanged("EnableControlCommodity");
            }
        }

        public string dateFormat
        {
            get { return _dateFormat; }
            set
            {
                _dateFormat = value;
                this.RaisePropertyChanged("dateFormat");
            }
        }

        /// <summary>
        /// Shares the _dtUpToDate field with FromDate but raises no notification. A value set here
        /// reaches FromDate's bindings only when FromDate itself is next notified.
        /// </summary>
        public DateTime? dtUpDate
        {
            get { return _dtUpToDate; }
            set { _dtUpToDate = value; }
        }

        /// <summary>
        /// Reads and writes the same field as dtUpDate, so each name returns what the other last
        /// stored.
        /// </summary>
        public DateTime? FromDate
        {
            get { return _dtUpToDate; }
            set
            {
                _dtUpToDate = value;
                this.RaisePropertyChanged("FromDate");
            }
        }

        /// <summary>
        /// Backed by its own field _dtToDate, apart from the shared FromDate and dtUpDate field.
        /// </summary>
        public DateTime? ToDate
        {
            get { return _dtToDate; }
            set
            {
                _dtToDate = value;
                this.RaisePropertyChanged("ToDate");
            }
        }

        /// <summary>
        /// All six unloading-detail enable flags start false, so each matching button stays
        /// disabled until its flag is set true.
        /// </summary>
        public bool IsEnabledbtnDeleteUnLoadingDetail
        {
            get { return _IsEnabledbtnDeleteUnLoadingDetail; }
            set
            {
                _IsEnabledbtnDeleteUnLoadingDetail = value;
                this.RaisePropertyChanged("IsEnabledbtnDeleteUnLoadingDetail");
            }
        }
        public bool IsEnabledGoodsIssueUnLoadingDetail
        {
            get { return _IsEnabledGoodsIssueUnLoadingDetail; }
            set
            {
                _IsEnabledGoodsIssueUnLoadingDetail = value;
                this.RaisePropertyChanged("IsEnabledGoodsIssueUnLoadingDetail");
            }
        }
        public bool IsEnabledbtnAddUnLoadingDetail
        {
            get { return _IsEnabledbtnAddUnLoadingDetail; }
            set
            {
                _IsEnabledbtnAddUnLoadingDetail = value;
                this.RaisePropertyChanged("IsEnabledbtnAddUnLoadingDetail");
            }
        }
        public bool IsEnabledbtnEditUnLoadingDetail
        {
            get { return _IsEnabledbtnEditUnLoadingDetail; }
            set
            {
                _IsEnabledbtnEditUnLoadingDetail = value;
                this.RaisePropertyChanged("IsEnabledbtnEditUnLoadingDetail");
            }
        }
        public bool IsEnabledbtnSaveUnLoadingDetail
        {
            get { return _IsEnabledbtnSaveUnLoadingDetail; }
            set
            {
                _IsEnabledbtnSaveUnLoadingDetail = value;
                this.RaisePropertyChanged("IsEnabledbtnSaveUnLoadingDetail");
            }
        }
        public bool IsEnabledbtnCancelUnLoadingDetail
        {
            get { return _IsEnabledbtnCancelUnLoadingDetail; }
            set
            {
                _IsEnabledbtnCancelUnLoadingDetail = value;
                this.RaisePropertyChanged("IsEnabledbtnCancelUnLoadingDetail");
            }
        }
        /// <summary>
        /// A plain holder with no notification, like DSQueryVendor and DSQuerySchmeCategory.
        /// </summary>
        public DataServiceQuery DSQueryGodown
        {
            get { return _DSQueryGodown; }
            set { _DSQueryGodown = value; }
        }
        public DataServiceQuery DSQuerySchmeCategory
        {
            get { return _DSQuerySchmeCategory; }
            set { _DSQuerySchmeCategory = value; }
        }
        /// <summary>
        /// The order of steps matters: the field is stored and notified before BindWorkFlow runs,
        /// so BindWorkFlow sees the new value. Every assignment runs BindWorkFlow again, including
        /// one that repeats the same value or sets null.
        /// </summary>
        public int? ActionId
        {
            get { return _ActionId; }
            set
            {
                _ActionId = value;
                this.RaisePropertyChanged("ActionId");
                BindWorkFlow();
            }
        }
        /// <summary>
        /// Stores and notifies only; unlike ActionId, setting it does not run BindWorkFlow.
        /// </summary>
        public int? WorkFlowId
        {
            get { return _WorkFlowId; }
            set
            {
                _WorkFlowId = value;
                this.RaisePropertyChanged("WorkFlowId");
            }
        }
        /// <summary>
        /// Kept apart from HoldRemark, which the status-change handler checks and sends instead of
        /// this value.
        /// </summary>
        public string Remark
        {
            get { return _Remark; }
            set
            {
                _Remark = value;
                this.RaisePropertyChanged("Remark");
            }
        }
        public bool EnabledWF
        {
            get { return _EnabledWF; }
            set
            {
                _EnabledWF = value;
                this.RaisePropertyChanged("EnabledWF");
            }
        }

        #endregion Properties

        #region variables
        #region strings
        /// <summary>
        /// String that saves whether the selected BusinessProcess is Add or Update 
        /// </summary>
        private string strSubmitOperation = string.Empty;
        /// <summary>
        /// These are public fields, not properties, so the view gets no change notification when
        /// they change.
        /// </summary>
        public string strGetWeightFirst = "";
        public string strGetWeightSecond = "";
        #endregion strings

        #region Lists
        /// <summary>
        /// Each list in this region is created empty by its initializer, so reading these fields
        /// never returns null before the first load. Each Global list is a separate instance from
        /// its plain counterpart.
        /// </summary>
        private ObservableCollection<dbmlGoodsReceiptROWiseDetail> _listGlobleGoodsReceiptROWiseDetail = new ObservableCollection<dbmlGoodsReceiptROWiseDetail>();

        private ObservableCollection<dbmlGoodsReceiptROWiseDetail> _listGoodsReceiptROWiseDetail = new ObservableCollection<dbmlGoodsReceiptROWiseDetail>();

        private ObservableCollection<dbmlGoodsReceiptUnloading> _objdbmlGoodsReceiptUnloading = new ObservableCollection<dbmlGoodsReceiptUnloading>();

        private ObservableCollection<dbmlGoodsReceiptUnloading> _objGlobaldbmlGoodsReceiptUnloading = new ObservableCollection<dbmlGoodsReceiptUnloading>();

        private ObservableCollection<dbmlGoodsReceiptSummary> _objdbmlGoodsReceiptSummary = new ObservableCollection<dbmlGoodsReceiptSummary>();

        private ObservableCollection<dbmlGoodsReceiptSummary> _objdbmlGlobalGoodsReceiptSummary = new ObservableCollection<dbmlGoodsReceiptSummary>();

        private ObservableCollection<dbmlWorkFlow> _dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>();

        private List<ActivityStatus> _lstActivityStatus = new List<ActivityStatus>();
        #endregion Lists

        #region objects
        /// <summary>
        /// A placeholder grid, so propGrd is not null before the view's grid-loaded command runs.
        /// </summary>
        private DevExpress.Xpf.Grid.GridControl _Propgrd = new DevExpress.Xpf.Grid.GridControl();

        private DevExpress.Xpf.Grid.GridControl _PropgrdUnloading = new DevExpress.Xpf.Grid.GridControl();
        #endregion objects

        #region Boolean
        /// <summary>
        /// All flags in this region start false.
        /// </summary>
        private bool _AllowGridEdit = false;

        private bool _EnableControl = false;


        private bool _IsEnabledbtnDeleteUnLoadingDetail = false;
        private bool _IsEnabledGoodsIssueUnLoadingDetail = false;
        private bool _IsEnabledbtnAddUnLoadingDetail = false;
        private bool _IsEnabledbtnEditUnLoadingDetail = false;
        private bool _IsEnabledbtnSaveUnLoadingDetail = false;
        private bool _IsEnabledbtnCancelUnLoadingDetail = false;

        private bool _IsEnabledCOMPort = false;
        private bool _IsEnabledFirstWeight = false;
        private bool _IsEnabledSecondWeight = false;

        private bool _EnabledWF = false;

        #endregion Boolean

        #region Ints
        private int _intRowHandle = 0;
        private bool IsLoadPreData = true;
        /// <summary>
        /// A positive value marks a receipt that still has to be fetched, and 0 means nothing is
        /// pending. oncmducAttachment checks it, and GetIndentToVenderGetByAKcId clears it.
        /// </summary>
        private int intNavFPSHeaderId = 0;
        /// <summary>
        /// Set from SecurityInfoClient.OfficeId just before the receipt fetch in oncmducAttachment.
        /// </summary>
        private int intOfficeId = 0;
        private int intWFTypeId = 0;
        private int intPKGoodsReceiptId = 0;
        private bool blnSearchCategorywise = false;
        private int intCommodityId = 0;

        private bool _isBusy = false;
        private string _ViewTitle = "";

        /// <summary>
        /// The agents are field initializers, so they exist before the constructor body sends its
        /// first requests through them. Each view model instance creates its own four agents.
        /// </summary>
        private CommodityWCFAgent AgentCommodity = new CommodityWCFAgent();
        private CommonWCFAgent AgentCommon = new CommonWCFAgent();
        private MasterWCFagent Agent = new MasterWCFagent();
        private FPSWCFAgent FPSAgent = new FPSWCFAgent();
        private bool blnCancelLoading = false;
        private Visibility _IsVisibilitylbl = Visibility.Hidden;
        /// <summary>
        /// These mode flags all start false.
        /// </summary>
        private bool IsAddHeader = false;
        private bool IsEditHeader = false;
        private bool IsAddUnLoadingDetail = false;
        private bool IsEditUnLoadingDetail = false;
        private bool IsDeleteUnLoadingDetail = false;
        private bool _EnableControlCommodity = false;
        #endregion Ints

        #region DataContexts
        private dbmlGoodsReceipt _objdbmlGlobalGoodsReceiptRow = new dbmlGoodsReceipt();
        /// <summary>
        /// Read once, when the instance is created. A later change to SecurityInfoClient.DateFormat
        /// reaches this view only by assigning dateFormat.
        /// </summary>
        private string _dateFormat = SecurityInfoClient.DateFormat;
        private string _Remark = string.Empty;
        #endregion DataContexts
        #endregion variables

        public GoodsReceiptViewModel(IDataService dataService, IEventAggregator eventAggregator, IRegionManager regionManager)
        {
            try
            {
                // Created first, so the navigation confirmation request exists even if a lookup
                // call below throws.
                navigationInteractionRequest = new InteractionRequest<Confirmation>();
                // Each request is given a completion callback and its result arrives through that
                // callback. The constructor does not wait for them, so the collections below are
                // created before any lookup result is handled.
                Agent.CommodityGetAll(CommodityGetAllCompleted);
                Agent.GodownGetAll(GodownGetAllCompleted);
                GodownGetAll();
                GetVendorRegistrationRecord();

                Agent.UOMGetAll(UOMGetAllCompleted);
                Agent.SchemeCategoryGetAll(SchemeCategoryGetAllCompleted);
                CategoryGetAll();
                // Unlike the requests above, the server date is taken from the call's return
                // value.
                objDateTime = Agent.GetServerDate();
                ////............................objGoodsReceipt...................//
                rowGoodsReceipt = new dbmlGoodsReceipt();
                // The working rows and their Global counterparts are created as separate empty
                // instances.
                rowGlobalGoodsReceipt = new dbmlGoodsReceipt();
                listGoodsReceipt = new ObservableCollection<dbmlGoodsReceipt>();
                ////............................objGoodsReceiptUnloading.................//
                listGoodsReceiptUnloading = new ObservableCollection<dbmlGoodsReceiptUnloading>();
                rowGoodsReceiptUnloading = new dbmlGoodsReceiptUnloading();
                rowGlobalGoodsReceiptUnloading = new dbmlGoodsReceiptUnloading();
                ////............................GoodsReceiptIndentWiseView.................//
                listGoodsReceiptIndentWiseView = new ObservableCollection<dbmlGoodsReceiptIndentWiseView>();
                listGlobalGoodsReceiptIndentWiseView = new ObservableCollection<dbmlGoodsReceiptIndentWiseView>();
                listGlobalGoodsReceipt = new ObservableCollection<dbmlGoodsReceipt>();
                listGlobalGoodsReceiptUnloading = new ObservableCollection<dbmlGoodsReceiptUnloading>();
            }
            catch (Exception ex)
            {
                // If any call above throws, the remaining assignments are skipped and those
                // collections stay unset. The message box names the assembly, class and method,
                // and construction still completes.
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                             System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                             System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        #region Hold

        #region Properties
        /// <summary>
        /// When null or 0, oncmdDocStatusChange leaves the activity row's StatusPropertyId as it
        /// already was.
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

        /// <summary>
        /// Must contain non-whitespace text. Otherwise oncmdDocStatusChange shows "Remark Required"
        /// and sends nothing.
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

        #endregion Properties
        #region variables
        private string _HoldRemark = string.Empty;
        #endregion variables
        #region commands
        /// <summary>
        /// The setter is private, so only this class assigns the command.
        /// </summary>
        public ICommand cmdDocStatusChange { get; private set; }
        #endregion commands

        #region functions
        /// <summary>
        /// objucChangeStatusWindow is captured by oncmducAttachment. If this runs before then, the
        /// null reference is caught and shown as an error message.
        /// </summary>
        private void ShowChangeStatusWindow(Boolean blnShow)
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
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                             System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                             System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        #endregion functions
        #region command functions
        private void oncmdDocStatusChange(object obj)
        {
            try
            {
                if (HoldRemark != null && HoldRemark.Trim() != string.Empty)
                {
                    // The collection created here is discarded at once. The next line points the
                    // local variable at the view model's own collection, so every edit below
                    // changes that collection's first row in place.
                    ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityView = new ObservableCollection<dbmlWorkFlowActivityView>();

                    objdbmlWorkFlowActivityView = this.objdbmlWorkFlowActivityView;

                    // FirstOrDefault is called for each assignment and returns the same first row
                    // each time. With an empty collection it returns null, so this first
                    // assignment throws and the catch below reports the error.
                    objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowActivityId = 0;
                    objdbmlWorkFlowActivityView.FirstOrDefault().AuditId = 0;
                    objdbmlWorkFlowActivityView.FirstOrDefault().OfficeId = SecurityInfoClient.OfficeId;
                    objdbmlWorkFlowActivityView.FirstOrDefault().ActivityPropId = CommonHardCodeFunctions.GetChangeStatusActivityId();
                    // A null or zero HoldActionId skips this step, so the row keeps the
                    // StatusPropertyId it already had.
                    if (HoldActionId != null && HoldActionId != 0)
                        objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId = HoldActionId.Value;
                    objdbmlWorkFlowActivityView.FirstOrDefault().Active = true;
                    objdbmlWorkFlowActivityView.FirstOrDefault().UserId = SecurityInfoClient.UserId;
                    objdbmlWorkFlowActivityView.FirstOrDefault().Remark = HoldRemark;
                    // Recorded in the shared strSubmitOperation field before the insert is sent,
                    // replacing any earlier add or update value.
                    strSubmitOperation = "changestatus";
                    AgentCommon.WorkFlowActivityInsert(objdbmlWorkFlowActivityView, WorkFlowActivityInsertCompleted);
                }
                else
                    commonStatic.MessageBoxInformation("Remark Required");
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                             System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                             System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion command functions

        #endregion Hold
        #region Control command
        /// <summary>
        /// One command is shared by several hosted controls, and its handler branches on the
        /// runtime type of the argument.
        /// </summary>
        public RelayCommand<object> cmducAttachment { get; private set; }

        #region command functions
        /// <summary>
        /// This handler has no try/catch, unlike the other handlers here. An exception from
        /// LoadDocuments or the agent call goes back to the command's caller.
        /// </summary>
        private void oncmducAttachment(object obj)
        {
            if (obj != null)
            {
                // Each control type is captured only the first time it arrives; later calls with
                // the same type are ignored, so LoadDocuments runs once per instance.
                if ((obj is ucAttachment) && (objucAttachment == null))
                {
                    objucAttachment = (ucAttachment)obj;
                    objucAttachment.LoadDocuments(intBusinessProcessId);
                }
                if (obj is ucTrack && objucTrack == null)
                {
                    objucTrack = (ucTrack)obj;
                }
                if (obj is ucSubmitWindow && objucSubmitWindow == null)
                {
                    objucSubmitWindow = (ucSubmitWindow)obj;
                }
                if (obj is ucChangeStatusWindow && objucChangeStatusWindow == null)
                {
                    objucChangeStatusWindow = (ucChangeStatusWindow)obj;
                }
                // The empty collection is assigned right after the request, so this branch runs
                // only once. The count check below stays false until the collection holds at least
                // one step.
                if (objdbmlWorkFlow == null)
                {
                    Agent.WorkFlowGetByBPId(intBusinessProcessId, WorkFlowGetByBPIdCompleted);
                    objdbmlWorkFlow = new ObservableCollection<dbmlWorkFlow>();
                }
                // This command fires once for each hosted control. The header id is reset to 0
                // inside the load below, so the receipt is fetched only once, and only when both
                // ids are positive and the workflow steps have arrived; until then the workflow
                // callback loads it.
                if (intNavFPSHeaderId > 0 && intBusinessProcessId > 0 && objdbmlWorkFlow.Count > 0)
                {
                    // The office id is read at fetch time, not when the view model is built.
                    intOfficeId = SecurityInfoClient.OfficeId;
                    GetIndentToVenderGetByAKcId();
                }
            }
        }

        #endregion command functions

        #region Functions
        /// <summary>
        /// The id is cleared right after the request starts, not in its callback. This makes the
        /// guard in oncmducAttachment false at once, so another control firing before the reply
        /// arrives does not issue a second fetch.
        /// </summary>
        private void GetIndentToVenderGetByAKcId()
        {
            AgentCommodity.GoodsReceiptGetByGoodsReceiptId(intNavFPSHeaderId, GoodsReceiptGetByGoodsReceiptIdCompleted);
            intNavFPSHeaderId = 0;
        }
        #endregion Functions

        public RelayCommand<RoutedEventArgs> cmducButtonControl { get; private set; }

        public RelayCommand<RoutedEventArgs> cmdLostFocus { get; private set; }

        #region command functions
        /// <summary>
        /// Casts OriginalSource to ucButtonControl. Any other type throws InvalidCastException,
        /// which is caught and reported, and objucButtonControl stays null so a later event can try
        /// again.
        /// </summary>
        private void oncmducButtonControl(RoutedEventArgs obj)
        {
            try
            {
                if (obj != null && objucButtonControl == null)
                {
                    objucButtonControl = (ucButtonControl)obj.OriginalSource;
                    objucButtonControl.EnableDisableActionsPageLoad(intBusinessProcessId,0);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                             System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                             System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion command functions

        #region command functions
        /// <summary>
        /// The as cast stores null when the argument is not a GridControl, replacing the
        /// placeholder grid created by the field initializer.
        /// </summary>
        private void oncmdGrdLoaded(Object obj)
        {
            propGrd = obj as DevExpress.Xpf.Grid.GridControl;
        }

        private void oncmdGrdLoadedUnloading(Object obj)
        {
            propGrdUnloading = obj as DevExpress.Xpf.Grid.GridControl;
        }
        #endregion command functions

        #region command functions

        private void oncmdLostFocus(RoutedEventArgs obj)
        {
        }

        #endregion command functions

        public RelayCommand<RoutedEventArgs> cmducWorkFlow { get; private set; }

        #region command functions
        /// <summary>
        /// Captured once. SetWorkFlowByBPId receives intBusinessProcessId as it stands at capture
        /// time, and this handler does not pass on a later change.
        /// </summary>
        private void oncmducWorkFlow(RoutedEventArgs obj)
        {
            try
            {
                if (obj != null && objucWorkFlow == null)
                {
                    objucWorkFlow = (ucWorkFlow)obj.OriginalSource;
                    objucWorkFlow.SetWorkFlowByBPId(intBusinessProcessId);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                             System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                             System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion command functions

        public RelayCommand<object> cmdRCTabItemChanged { get; private set; }

        #region command functions
        /// <summary>
        /// Loads tracking data only when the tab named dxTabItmTrack is selected and at least one
        /// receipt has been returned; it uses the first receipt's GoodsReceiptId. Renaming that tab
        /// item stops the load. A null SelectedItem or an uncaptured objucTrack causes a null
        /// reference, which the catch reports.
        /// </summary>
        private void oncmdRCTabItemChanged(object obj)
        {
            try
            {
                if (obj != null)
                {
                    if (obj is DevExpress.Xpf.Core.DXTabControl)
                    {
                        DevExpress.Xpf.Core.DXTabControl dxTabctrl;
                        DevExpress.Xpf.Core.DXTabItem tab;
                        dxTabctrl = obj as DevExpress.Xpf.Core.DXTabControl;
                        tab = (DevExpress.Xpf.Core.DXTabItem)dxTabctrl.SelectedItem;

                        if (tab.Name == "dxTabItmTrack" &&
                            objreturndbmlGoodsReceipt != null && objreturndbmlGoodsReceipt.objdbmlGoodsReceipt != null
                                && objreturndbmlGoodsReceipt.objdbmlGoodsReceipt.Count > 0)
                        {
                            objucTrack.LoadData(intBusinessProcessId, objreturndbmlGoodsReceipt.objdbmlGoodsReceipt.FirstOrDefault().GoodsReceiptId);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                             System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                             System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion command functions

        #region ICommands
        /// <summary>
        /// All command properties have private setters, so only this class can assign them.
        /// </summary>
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
        #endregion ICommands
        #endregion Control command
    }
}
