/*
 * Drives a WPF screen for entering and routing allocation documents, each a header with commodity
 * detail rows, for the business process ids 1092, 1223 and 1118. Navigation sets the business
 * process and an optional document id. Child controls report themselves through load commands;
 * once the attachment control is known, the workflow steps and first-step rights are fetched, and
 * then a navigated document is loaded. A load copies the server result into bound objects and into
 * snapshots that Cancel restores from. Add, Edit and Save change the document itself, while
 * Accept, Release, Submit and Change Status post workflow activity rows whose callbacks reset
 * rights and buttons.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data.Services.Client;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using Common;
using CommodityModule.ChildWindow;
using CommodityModule.Services;
using Common.CustomControls;
using Common.SmartePDSService;
using Common.WCFDataServiceRefrence;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using Microsoft.Practices.Prism.Regions;
using Common.ServiceAgent.CommonWCFAgent;
using Common.ServiceAgent.MasterWCFAgent;
using Common.ServiceAgent.CommodityWCFAgent;
using Common.ServiceAgent.FPSWCFAgent;

namespace CommodityModule.ViewModels
{
    public class NewGOIAllocationViewModel : VMbase, IConfirmNavigationRequest, INavigationAware
    {
        #region Attribute
        /// <summary>
        /// Prism request raised by ConfirmNavigationRequest when ConfirmNavigation is true; the
        /// view answers with a Confirmation whose Confirmed value is passed on to the navigation
        /// continuation callback.
        /// </summary>
        private readonly InteractionRequest<Confirmation> navigationInteractionRequest;
        /// <summary>
        /// Service agents used throughout: Agent supplies master data, workflow steps, element
        /// rights and the server date; AgentCommodity loads, inserts, edits and deletes allocation
        /// documents and fetches scheme and category lists; AgentCommon posts workflow activity
        /// inserts and edits. Most calls take a completion callback and return before the data
        /// arrives, so code placed after such a call must not depend on its result; the element
        /// rights call and GetServerDate return their values directly.
        /// </summary>
        private CommonWCFAgent AgentCommon = new CommonWCFAgent();
        private MasterWCFagent Agent = new MasterWCFagent();
        private CommodityWCFAgent AgentCommodity = new CommodityWCFAgent();
        private FPSWCFAgent FPSAgent = new FPSWCFAgent();
        /// <summary>
        /// Starts true and is cleared by the first SetSearchedDocument call; nothing else in this
        /// class sets it back.
        /// </summary>
        private bool IsLoadPreData = true;
        /// <summary>
        /// Id of the document on screen, taken from the first header of each loaded result; it is
        /// handed to the workflow, attachment and track controls so they show that document.
        /// </summary>
        private int intPKGOIAllcocationId = 0;
        /// <summary>
        /// Document id from the DocId navigation parameter, 0 when absent.
        /// GetGOIAllocationDeatilByAckId requests it and resets it to 0, so a positive value means
        /// a navigated document is still waiting. Three places try to load it: OnNavigatedTo when
        /// the track control already exists, the attachment load command once the workflow steps
        /// are present, and the workflow-steps callback. Whichever runs first with its
        /// prerequisites met consumes it, and the reset stops a second request.
        /// </summary>
        private int intNavGOIAllcocationId = 0;
        private int intGOILinkCommodityLinkMonthyAllocationId = 0;
        /// <summary>
        /// Business process id parsed in OnNavigatedTo, 0 before that. It selects the scheme type
        /// list, the search header, the attachment rights element and the add behaviour, and it is
        /// passed with the workflow, rights, attachment and track requests. The code handles 1092,
        /// 1223 and 1118; any other id gets no scheme lookup, no search header and no Add or Edit
        /// action.
        /// </summary>
        private int intBusinessProcessId;
        /// <summary>
        /// Set true when OncmdValidateRow rejects a detail row. The next Escape in the detail grid
        /// while adding or editing then removes objdbmlGOILinkCommodityAllocationRow and clears the
        /// flag, so a rejected row does not stay in the list.
        /// </summary>
        private bool blnEscap = false;
        private DateEdit dtDateEdit;
        private bool _IndentPlan = false;
        public bool IndentPlan
        {
            get
            {
                return _IndentPlan;
            }
            set
            {
                _IndentPlan = value;
                RaisePropertyChanged("IndentPlan");
            }
        }

        /// <summary>
        /// Child controls captured from their load commands the first time each reports itself;
        /// later reports are ignored. Most document handlers call into these directly, so a
        /// document can be shown only after the button, workflow, attachment and track controls
        /// have been captured; an uncaptured one makes the call throw, and the surrounding catch
        /// reports it.
        /// </summary>
        private ucButtonControl objucButtonControl;
        private ucWorkFlow objucWorkFlow;
        private GOIAllocationSearchView objGOIAllocationSearchView;
        private ucAttachment objucAttachment;
        private ucTrack objucTrack;
        private ucFPSInspection objucFPSInspection;
        private ucSubmitWindow objucSubmitWindow;
        private ucChangeStatusWindow objucChangeStatusWindow;

        /// <summary>
        /// Target workflow steps offered in the submit window; BindWorkFlow rebuilds it each time
        /// ActionId changes.
        /// </summary>
        private ObservableCollection<dbmlWorkFlow> _dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>();
        public ObservableCollection<dbmlWorkFlow> dbmlLstWorkFlow
        {
            get
            {
                return _dbmlLstWorkFlow;
            }
            set
            {
                _dbmlLstWorkFlow = value;
                RaisePropertyChanged("dbmlLstWorkFlow");
            }
        }

        /// <summary>
        /// Status choices shown in the submit or change-status window: oncmdSubmit fills it
        /// according to the current step's type, oncmdChangeStatus with the hold list.
        /// </summary>
        private List<ActivityStatus> _lstActivityStatus = new List<ActivityStatus>();
        public List<ActivityStatus> lstActivityStatus
        {
            get
            {
                return _lstActivityStatus;
            }
            set
            {
                _lstActivityStatus = value;
                RaisePropertyChanged("lstActivityStatus");
            }
        }

        #region Work Flow and documents rights related declaration

        /// <summary>
        /// Sequence number of the step the document is at, read in oncmdSubmit just before ActionId
        /// is set. BindWorkFlow compares step sequences with it: +1 for forward or approve, lower
        /// for revert, equal for reject. It is not updated anywhere else, so it has to be refreshed
        /// before ActionId triggers BindWorkFlow.
        /// </summary>
        private int intWFSequence;

        /// <summary>
        /// Element rights of the workflow's first step, the one with the lowest Sequence, set from
        /// WorkFlowGetByBPIdCompleted. IsRightsForAdd reads this list, so permission to add a new
        /// document is judged against the first step rather than against the step of whatever
        /// document is on screen.
        /// </summary>
        public ObservableCollection<dbmlBPWFElementLinkView> objdbmlBPWFElementLinkViewForAdd
        {
            get { return _objdbmlBPWFElementLinkViewForAdd; }
            set { _objdbmlBPWFElementLinkViewForAdd = value; }
        }
        private ObservableCollection<dbmlBPWFElementLinkView> _objdbmlBPWFElementLinkViewForAdd;

        /// <summary>
        /// Element rights for the step of the document on screen; replaced after each load and,
        /// through RefreshWorkFlowElementLink, after each workflow activity change. IsRightsForEdit
        /// and the attachment-enabling checks read it, and those checks call Where on it directly,
        /// so it must be set before a document is shown.
        /// </summary>
        public ObservableCollection<dbmlBPWFElementLinkView> objdbmlBPWFElementLinkView
        {
            get { return _objdbmlBPWFElementLinkView; }
            set { _objdbmlBPWFElementLinkView = value; }
        }
        private ObservableCollection<dbmlBPWFElementLinkView> _objdbmlBPWFElementLinkView;

        /// <summary>
        /// Latest workflow activity rows of the document on screen, as returned by the server. Its
        /// first row carries the step (WorkFlowId), the status (StatusPropertyId) and the holding
        /// user (UserId, 0 when nobody has accepted it), which drive most rights and button
        /// decisions. Some handlers modify that first row in place before sending it.
        /// </summary>
        public ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityView
        {
            get { return _objdbmlWorkFlowActivityView; }
            set { _objdbmlWorkFlowActivityView = value; }
        }
        private ObservableCollection<dbmlWorkFlowActivityView> _objdbmlWorkFlowActivityView;

        /// <summary>
        /// Workflow steps of the business process. It is null until the attachment control loads,
        /// then an empty collection while WorkFlowGetByBPId is in flight, then the server's list.
        /// oncmducAttachment relies on the null-versus-empty difference to request the steps once,
        /// and on Count &gt; 0 to know they have arrived.
        /// </summary>
        public ObservableCollection<dbmlWorkFlow> objdbmlWorkFlow
        {
            get { return _objdbmlWorkFlow; }
            set { _objdbmlWorkFlow = value; }
        }
        private ObservableCollection<dbmlWorkFlow> _objdbmlWorkFlow;
        #endregion



        /// <summary>
        /// Last server result for the document on screen, from a load, an insert or an edit. The
        /// track tab handler and SetSearchedDocument read its first header and its activity rows.
        /// </summary>
        private returndbmlGOIAllocation objreturndbmlGOIAllocation;
        /// <summary>
        /// Holds the result of the last load only; insert and edit results replace
        /// objreturndbmlGOIAllocation but not this one.
        /// </summary>
        private returndbmlGOIAllocation objreturndbmlGOIAllocationOld;

        /// <summary>
        /// Commodity categories offered in the detail grid. BindCategory derives them from
        /// objdbmlSchemeCategoryView for the header's scheme type; for business process 1092 the
        /// category callback also fills them as soon as its reply arrives.
        /// </summary>
        private ObservableCollection<dbmlCommodityCategory> _objdbmlCommodityCategory;
        public ObservableCollection<dbmlCommodityCategory> objdbmlCommodityCategory
        {
            get
            {
                return _objdbmlCommodityCategory;
            }
            set
            {
                _objdbmlCommodityCategory = value;
                RaisePropertyChanged("objdbmlCommodityCategory");
            }
        }

        /// <summary>
        /// Scheme-type-to-category rows from the commodity category lookup. Its setter raises no
        /// change notification; BindCategory and the lookup callback read the rows in code.
        /// </summary>
        private ObservableCollection<dbmlSchemeCategoryView> _objdbmlSchemeCategoryView;
        public ObservableCollection<dbmlSchemeCategoryView> objdbmlSchemeCategoryView
        {
            get { return _objdbmlSchemeCategoryView; }
            set { _objdbmlSchemeCategoryView = value; }
        }

        /// <summary>
        /// Commodity list for the detail grid, filled by CommodityGetAllCompleted after
        /// InitializeCommands requests it.
        /// </summary>
        private ObservableCollection<dbmlCommodity> _objdbmlCommodityList;
        public ObservableCollection<dbmlCommodity> objdbmlCommodityList
        {
            get { return _objdbmlCommodityList; }
            set
            {
                _objdbmlCommodityList = value;
                RaisePropertyChanged("objdbmlCommodityList");
            }
        }

        /// <summary>
        /// Stock category rows filled by RationCardCategoryGetAllCompleted.
        /// </summary>
        private ObservableCollection<dbmlStockCategoryView> _objdbmlRationCardCategoryList;
        public ObservableCollection<dbmlStockCategoryView> objdbmlRationCardCategoryList
        {
            get { return _objdbmlRationCardCategoryList; }
            set
            {
                _objdbmlRationCardCategoryList = value;
                RaisePropertyChanged("objdbmlRationCardCategoryList");
            }
        }

        /// <summary>
        /// Units filled by UOMGetAllCompleted; an error or a failed status leaves the list
        /// unchanged without a message.
        /// </summary>
        private ObservableCollection<dbmlUOM> _objdbmlUOMList;
        public ObservableCollection<dbmlUOM> objdbmlUOMList
        {
            get { return _objdbmlUOMList; }
            set
            {
                _objdbmlUOMList = value;
                RaisePropertyChanged("objdbmlUOMList");
            }
        }

        /// <summary>
        /// Scheme categories for the header lookup, backed by the distinct-scheme field. For
        /// business process 1092, Add and Edit set the header's scheme type to its first entry, so
        /// this list must have loaded before either action.
        /// </summary>
        private ObservableCollection<dbmlSchemeCategory> _objdbmlDistinctSchemeCategory;
        public ObservableCollection<dbmlSchemeCategory> objdbmlSchemeCategory
        {
            get { return _objdbmlDistinctSchemeCategory; }
            set
            {
                _objdbmlDistinctSchemeCategory = value;
                RaisePropertyChanged("objdbmlSchemeCategory");
            }
        }

        private ObservableCollection<dbmlGOIAllocation> _objdbmlGOIAllocation;
        public ObservableCollection<dbmlGOIAllocation> objdbmlGOIAllocation
        {
            get
            {
                return _objdbmlGOIAllocation;
            }
            set
            {
                _objdbmlGOIAllocation = value;
                RaisePropertyChanged("objdbmlGOIAllocation");
            }
        }

        /// <summary>
        /// Header row bound to the editors. SetSearchedDocument fills it by copying from the loaded
        /// result, edit-mode Cancel refills it from the snapshot, ClearAll replaces it, and Save
        /// sends it as the single header of the request.
        /// </summary>
        private dbmlGOIAllocation _objdbmlGOIAllocationRow;
        public dbmlGOIAllocation objdbmlGOIAllocationRow
        {
            get
            {
                return _objdbmlGOIAllocationRow;
            }
            set
            {
                _objdbmlGOIAllocationRow = value;
                RaisePropertyChanged("objdbmlGOIAllocationRow");
            }
        }

        /// <summary>
        /// Snapshot of the header as last loaded; edit-mode Cancel copies it back into
        /// objdbmlGOIAllocationRow. Its setter raises no change notification.
        /// </summary>
        private dbmlGOIAllocation _objGlobaldbmlGOIAllocationRow;
        public dbmlGOIAllocation objGlobaldbmlGOIAllocationRow
        {
            get
            {
                return _objGlobaldbmlGOIAllocationRow;
            }
            set
            {
                _objGlobaldbmlGOIAllocationRow = value;
            }
        }

        /// <summary>
        /// Detail row last handled by OncmdValidateRow. Delete (key or button) and Escape act on
        /// this row, not on whichever row is focused when the key is pressed, so both depend on
        /// validation having run for the intended row.
        /// </summary>
        private dbmlGOILinkCommodityAllocation _objdbmlGOILinkCommodityAllocationRow;
        public dbmlGOILinkCommodityAllocation objdbmlGOILinkCommodityAllocationRow
        {
            get
            {
                return _objdbmlGOILinkCommodityAllocationRow;
            }
            set
            {
                _objdbmlGOILinkCommodityAllocationRow = value;
                RaisePropertyChanged("objdbmlGOILinkCommodityAllocationRow");
            }
        }

        /// <summary>
        /// Detail rows bound to the commodity grid. After a row removal it is replaced by a new
        /// collection refilled through CopyCollection, and ClearAll also replaces it; the setter's
        /// change notification lets bindings pick up the new instance.
        /// </summary>
        private ObservableCollection<dbmlGOILinkCommodityAllocation> _objdbmlGOILinkCommodityAllocation = new ObservableCollection<dbmlGOILinkCommodityAllocation>();
        public ObservableCollection<dbmlGOILinkCommodityAllocation> objdbmlGOILinkCommodityAllocation
        {
            get
            {
                return _objdbmlGOILinkCommodityAllocation;
            }
            set
            {
                _objdbmlGOILinkCommodityAllocation = value;
                RaisePropertyChanged("objdbmlGOILinkCommodityAllocation");
            }
        }

        /// <summary>
        /// Snapshot of detail rows used by edit-mode Cancel. Row removal by Delete or Escape
        /// overwrites it with the reduced list, so a Cancel after a removal restores the list
        /// without that row.
        /// </summary>
        private ObservableCollection<dbmlGOILinkCommodityAllocation> _objGlobaldbmlGOILinkCommodityAllocation = new ObservableCollection<dbmlGOILinkCommodityAllocation>();
        public ObservableCollection<dbmlGOILinkCommodityAllocation> objGlobaldbmlGOILinkCommodityAllocation
        {
            get
            {
                return _objGlobaldbmlGOILinkCommodityAllocation;
            }
            set
            {
                _objGlobaldbmlGOILinkCommodityAllocation = value;
            }
        }

        /// <summary>
        /// Search result grid captured by cmdGrdGOIAllocationLoaded; it starts as an unattached
        /// GridControl so the reference is not null before the view loads.
        /// </summary>
        private GridControl _PropgrdIGOIAlocation = new GridControl();
        private GridControl PropgrdIGOIAlocation
        {
            get
            {
                return _PropgrdIGOIAlocation;
            }
            set
            {
                _PropgrdIGOIAlocation = value;
            }
        }

        /// <summary>
        /// Detail grid captured by cmdGrdLoaded. It starts as an unnamed GridControl, and the key,
        /// new-row and editor handlers act only when its Name is grdCommodityDetail, so events that
        /// arrive before the real grid is captured are ignored.
        /// </summary>
        private GridControl _Propgrd = new GridControl();
        private GridControl propGrd
        {
            get
            {
                return _Propgrd;
            }
            set
            {
                _Propgrd = value;
            }
        }

        private bool _IsEnablegrdCommodityDetail = true;
        public bool IsEnablegrdCommodityDetail
        {
            get { return _IsEnablegrdCommodityDetail; }
            set
            {
                _IsEnablegrdCommodityDetail = value;
                RaisePropertyChanged("IsEnablegrdCommodityDetail");
            }
        }

        /// <summary>
        /// Enables detail row editing: Add and Edit turn it on; Cancel, a successful insert or
        /// edit, and the delete callback turn it off.
        /// </summary>
        private bool _AllowGridEdit = false;
        public bool AllowGridEdit
        {
            get { return _AllowGridEdit; }
            set
            {
                _AllowGridEdit = value;
                RaisePropertyChanged("AllowGridEdit");
            }
        }

        /// <summary>
        /// Set true when a searched document is shown and back to false when the current user holds
        /// it in approved status; blnIsVisibleEdit follows the same rule, and Add also sets it
        /// true.
        /// </summary>
        private bool _AllowGridEditQty = false;
        public bool AllowGridEditQty
        {
            get { return _AllowGridEditQty; }
            set
            {
                _AllowGridEditQty = value;
                RaisePropertyChanged("AllowGridEditQty");
            }
        }

        private bool _blnIsVisibleEdit = true;
        public bool blnIsVisibleEdit
        {
            get { return _blnIsVisibleEdit; }
            set
            {
                _blnIsVisibleEdit = value;
                RaisePropertyChanged("blnIsVisibleEdit");
            }
        }

        /// <summary>
        /// Editor enabling flags: EnableControl is set true by Add only, EnableControlEdit by Add
        /// and Edit, and EnableControlScheme by Add under 1223 or 1118; Cancel and showing a
        /// searched document reset all three.
        /// </summary>
        private bool _EnableControl = false;
        public bool EnableControl
        {
            get { return _EnableControl; }
            set
            {
                _EnableControl = value;
                RaisePropertyChanged("EnableControl");
            }
        }

        private bool _EnableControlScheme = false;
        public bool EnableControlScheme
        {
            get { return _EnableControlScheme; }
            set
            {
                _EnableControlScheme = value;
                RaisePropertyChanged("EnableControlScheme");
            }
        }

        private bool _EnableControlEdit = false;
        public bool EnableControlEdit
        {
            get { return _EnableControlEdit; }
            set
            {
                _EnableControlEdit = value;
                RaisePropertyChanged("EnableControlEdit");
            }
        }

        private int _intRowHandleGOIAllocation = 0;
        public int intRowHandleGOIAllocation
        {
            get { return _intRowHandleGOIAllocation; }

            set { _intRowHandleGOIAllocation = value; }
        }

        /// <summary>
        /// Focused row handle recorded by OncmdValidateRow each time a detail row is validated.
        /// </summary>
        private int _intRowHandle = 0;
        public int intRowHandle
        {
            get { return _intRowHandle; }

            set { _intRowHandle = value; }
        }

        /// <summary>
        /// Busy flag for the view. The constructor raises it and OnNavigatedTo clears it; load,
        /// save and delete requests raise it again and their callbacks clear it, including on
        /// failure.
        /// </summary>
        private bool _isBusy = false;
        public bool isBusy
        {
            get { return _isBusy; }
            set
            {
                _isBusy = value;
                RaisePropertyChanged("isBusy");
            }
        }

        private string _txtHeaderSearch = "";
        public string txtHeaderSearch
        {
            get { return _txtHeaderSearch; }
            set
            {
                _txtHeaderSearch = value;
                RaisePropertyChanged("txtHeaderSearch");
            }
        }

        private string _ViewTitle = "";
        public string ViewTitle
        {
            get { return _ViewTitle; }
            set
            {
                _ViewTitle = value;
                RaisePropertyChanged("ViewTitle");
            }
        }

        /// <summary>
        /// Name of the pending workflow operation: "submit", "changestatus" or "release" for
        /// inserts, "accept" for the edit request. WorkFlowActivityInsertCompleted switches on it
        /// in lower case, so it has to be set before the insert is sent.
        /// </summary>
        private string strSubmitOperation = string.Empty;

        /// <summary>
        /// Mode flags: IsAddHeader while a new document is entered, IsEditHeader while a loaded one
        /// is edited, both false while a document is only viewed. Save, Cancel, row removal and the
        /// file-number and scheme handlers act only in one of these modes, and the period handlers
        /// only while adding.
        /// </summary>
        private bool IsAddHeader = false;
        private bool IsEditHeader = false;

        /// <summary>
        /// Date display format read once from SecurityInfoClient when the view model is created.
        /// </summary>
        private string _dateFormat = SecurityInfoClient.DateFormat;
        public string dateFormat
        {
            get
            {
                return _dateFormat;
            }
            set
            {
                _dateFormat = value;
                RaisePropertyChanged("dateFormat");
            }
        }

        private DateTime? _dtFromDate;
        public DateTime? FromDate
        {
            get
            {
                return _dtFromDate;
            }
            set
            {
                _dtFromDate = value;
                RaisePropertyChanged("FromDate");
            }
        }

        private DateTime? _dtToDate;
        public DateTime? ToDate
        {
            get
            {
                return _dtToDate;
            }
            set
            {
                _dtToDate = value;
                RaisePropertyChanged("ToDate");
            }
        }

        /// <summary>
        /// Action chosen in the submit window. Its setter calls BindWorkFlow, so each assignment
        /// recomputes the target step list from the current intWFSequence and workflow steps.
        /// </summary>
        private int? _ActionId;
        public int? ActionId
        {
            get
            {
                return _ActionId;
            }
            set
            {
                _ActionId = value;
                RaisePropertyChanged("ActionId");
                BindWorkFlow();
            }
        }

        /// <summary>
        /// Target step chosen in the submit window; BindWorkFlow presets it except for Revert,
        /// which leaves it null for the user to pick, and oncmdSubmitDoc refuses Revert without it.
        /// </summary>
        private int? _WorkFlowId;
        public int? WorkFlowId
        {
            get
            {
                return _WorkFlowId;
            }
            set
            {
                _WorkFlowId = value;
                RaisePropertyChanged("WorkFlowId");
            }
        }

        /// <summary>
        /// Remark entered in the submit window, written onto each activity row that oncmdSubmitDoc
        /// sends.
        /// </summary>
        private string _Remark = string.Empty;
        public string Remark
        {
            get
            {
                return _Remark;
            }
            set
            {
                _Remark = value;
                RaisePropertyChanged("Remark");
            }
        }

        /// <summary>
        /// True only while the selected action is Revert, letting the user choose among earlier
        /// steps; BindWorkFlow clears it first on each action change.
        /// </summary>
        private bool _EnabledWF = false;
        public bool EnabledWF
        {
            get
            {
                return _EnabledWF;
            }
            set
            {
                _EnabledWF = value;
                RaisePropertyChanged("EnabledWF");
            }
        }
        #endregion

        /// <summary>
        /// The injected services are not stored. Setup creates the interaction request, empty
        /// snapshots and the month list; isBusy stays raised until OnNavigatedTo ends, and a
        /// failure here is reported after clearing it.
        /// </summary>
        public NewGOIAllocationViewModel(IDataService dataService, IEventAggregator eventAggregator, IRegionManager regionManager)
        {
            try
            {
                isBusy = true;
                navigationInteractionRequest = new InteractionRequest<Confirmation>();
                objGlobaldbmlGOIAllocationRow = new dbmlGOIAllocation();
                objGlobaldbmlGOILinkCommodityAllocation = new ObservableCollection<dbmlGOILinkCommodityAllocation>();
                CreateCalander();
            }
            catch (Exception ex)
            {
                isBusy = false;
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        #region Data Services
        /// <summary>
        /// Data service context from the master agent, replaced each time one of the two query
        /// builders below runs.
        /// </summary>
        private DataServiceContext _DSClient;
        public DataServiceContext DSClient
        {
            get
            {
                return _DSClient;
            }
            set
            {
                _DSClient = value;
            }
        }

        /// <summary>
        /// Query feeding the scheme category lookup, built by
        /// SchmeCategoryGetBySchmeCategoryPropertyId; its setter notifies bindings when the query
        /// is replaced.
        /// </summary>
        private DataServiceQuery _DSQuerySchmeCategory;
        public DataServiceQuery DSQuerySchmeCategory
        {
            get
            {
                return _DSQuerySchmeCategory;
            }
            set
            {
                _DSQuerySchmeCategory = value;
                RaisePropertyChanged("DSQuerySchmeCategory");
            }
        }

        /// <summary>
        /// Query for the allocation type lookup, built by PropertyGetByPropertyTypeId from
        /// InitializeCommands or cmdAllocationType.
        /// </summary>
        private DataServiceQuery _DSQueryAllocationType;
        public DataServiceQuery DSQueryAllocationType
        {
            get
            {
                return _DSQueryAllocationType;
            }
            set
            {
                _DSQueryAllocationType = value;
                RaisePropertyChanged("DSQueryAllocationType");
            }
        }

        /// <summary>
        /// Builds the scheme category query for the property id given by CommonHardCodeFunctions;
        /// the as-cast yields null if the agent returns something that is not a DataServiceQuery.
        /// </summary>
        private void SchmeCategoryGetBySchmeCategoryPropertyId()
        {
            DSClient = Agent.GetDataServiceClient();
            DSQuerySchmeCategory = Agent.DSDistinctSchemeCategoryGetBySchemePropertyId(CommonHardCodeFunctions.GetSelfSchemeCategoryPropertyId()) as DataServiceQuery;

        }

        private void PropertyGetByPropertyTypeId()
        {
            DSClient = Agent.GetDataServiceClient();
            DSQueryAllocationType = Agent.DSPropertyGetByPropertyTypeId(CommonHardCodeFunctions.GetAllocationTypePropertyId()) as DataServiceQuery;
        }

        /// <summary>
        /// Month-year choices built by CreateCalander and rebuilt on cmdRefreshMonth.
        /// </summary>
        private ObservableCollection<dbmlMonthYear> _objdbmlMonthYearList = new ObservableCollection<dbmlMonthYear>();
        public ObservableCollection<dbmlMonthYear> objdbmlMonthYearList
        {
            get
            {
                return _objdbmlMonthYearList;
            }
            set
            {
                _objdbmlMonthYearList = value;
                RaisePropertyChanged("objdbmlMonthYearList");
            }
        }

        /// <summary>
        /// Builds the month-year list from a start month up to the current month. The start year is
        /// the server date shifted by GetStartYear years, the first month is the month of the
        /// server date shifted by GetStartMonth months, and the end year is the local clock's year
        /// shifted by GetEndYear years. Ids run 1, 2, 3 in list order. If the start year is after
        /// the end year the list stays empty.
        /// </summary>
        private void CreateCalander()
        {
            try
            {
                DateTime dttoday = Agent.GetServerDate();
                System.Globalization.DateTimeFormatInfo DTL = new System.Globalization.DateTimeFormatInfo();
                objdbmlMonthYearList = new ObservableCollection<dbmlMonthYear>();

                dbmlMonthYear objdbmlMonthYear = new dbmlMonthYear();
                int intStartYear, intMonth, intEndYear, intCounter, intEndMonCnt;
                DateTime dtmStartYear = (Convert.ToDateTime(dttoday)).AddYears(CommonHardCodeFunctions.GetStartYear());
                DateTime dtEndMonth = (Convert.ToDateTime(dttoday)).AddMonths(CommonHardCodeFunctions.GetStartMonth());
                intStartYear = dtmStartYear.Year;
                intMonth = dtEndMonth.Month;
                // The end year and the stopping month come from DateTime.Now on this machine,
                // while the start comes from the server date, so a clock difference between the
                // two can shift the ends of the list.
                intEndYear = DateTime.Now.Date.AddYears(CommonHardCodeFunctions.GetEndYear()).Year;
                intCounter = 0;
                intEndMonCnt = intStartYear;
                // Trace: if the first month is 10 in start year S and the end year is S + 1 with
                // current month 3, year S yields months 10 to 12 (ids 1 to 3), the for loop leaves
                // intMonth at 13, which is reset to 1, and year S + 1 yields months 1 to 3 (ids 4
                // to 6) before the break; intStartYear then passes the end year and the while loop
                // ends.
                while (intStartYear <= intEndYear)
                {
                    // The for loop continues from whatever intMonth holds, so the first year can
                    // start mid-year while later years start at 1 after the reset below.
                    for (; intMonth <= 12; intMonth++)
                    {
                        objdbmlMonthYear = new dbmlMonthYear();
                        intCounter += 1;
                        objdbmlMonthYear.Id = intCounter;
                        objdbmlMonthYear.Month = intMonth;
                        objdbmlMonthYear.Year = intStartYear;
                        // Month names come from a new DateTimeFormatInfo, which is
                        // culture-independent, so they do not follow the user's culture; the year
                        // part is the four-digit year text.
                        objdbmlMonthYear.MonthYear = DTL.GetMonthName(intMonth) + " / " + Convert.ToString(intStartYear).Substring(0, 4);
                        objdbmlMonthYearList.Add(objdbmlMonthYear);
                        // Stops the list at the local current month in the end year; without it
                        // the end year would run on to December.
                        if (intEndYear == intStartYear && intMonth == DateTime.Now.Month)
                        {
                            break;
                        }
                    }

                    // After a full year the for loop exits with intMonth 13, and resetting it to 1
                    // makes the next year start in January. After the break intMonth is the
                    // current month, but the year increment then ends the while loop.
                    if (intMonth == 13)
                    {
                        intMonth = 1;
                    }
                    intStartYear += 1;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion

        /// <summary>
        /// Lookup refresh commands created in InitializeCommands: cmdAllocationType rebuilds the
        /// allocation type query, cmdSchmeCategory reissues the scheme and category requests.
        /// </summary>
        public ICommand cmdAllocationType { get; private set; }
        public ICommand cmdSchmeCategory { get; private set; }

        /// <summary>
        /// Re-requests scheme categories and commodity categories for the current business process;
        /// the results arrive in their callbacks.
        /// </summary>
        private void oncmdSchmeCategory(object obj)
        {
            try
            {
                BusinessProcessWise();
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        private void oncmdAllocationType(object obj)
        {
            try
            {
                PropertyGetByPropertyTypeId();
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        #region Change Document Status

        /// <summary>
        /// Status chosen in the change-status window; null or 0 keeps the current status.
        /// </summary>
        private int? _HoldActionId;
        public int? HoldActionId
        {
            get
            {
                return _HoldActionId;
            }
            set
            {
                _HoldActionId = value;
                RaisePropertyChanged("HoldActionId");
            }
        }

        /// <summary>
        /// Remark entered in the change-status window; oncmdDocStatusChange requires it to be
        /// non-blank.
        /// </summary>
        private string _HoldRemark = string.Empty;
        public string HoldRemark
        {
            get
            {
                return _HoldRemark;
            }
            set
            {
                _HoldRemark = value;
                RaisePropertyChanged("HoldRemark");
            }
        }

        public ICommand cmdDocStatusChange { get; private set; }

        /// <summary>
        /// Shows or hides the change-status dialog; objucChangeStatusWindow must already have been
        /// captured by cmducAttachment, otherwise the call throws and is reported here.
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
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Records a status change on the document. The first activity row of
        /// objdbmlWorkFlowActivityView is reused as the new row: id and audit id zeroed, office,
        /// activity type, user and remark set, and the chosen status applied when one was picked.
        /// The collection goes to WorkFlowActivityInsert with strSubmitOperation "changestatus",
        /// and the insert callback closes the window and resets the buttons. A blank remark stops
        /// here with a message.
        /// </summary>
        private void oncmdDocStatusChange(object obj)
        {
            try
            {
                if (HoldRemark != null && HoldRemark.Trim() != "")
                {
                    ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityViewTmp = new ObservableCollection<dbmlWorkFlowActivityView>();
                    // The new collection is replaced by the field's own instance, so the
                    // assignments below change the shared activity row itself rather than a
                    // separate one.
                    objdbmlWorkFlowActivityViewTmp = objdbmlWorkFlowActivityView;
                    objdbmlWorkFlowActivityViewTmp.FirstOrDefault().WorkFlowActivityId = 0;
                    objdbmlWorkFlowActivityViewTmp.FirstOrDefault().AuditId = 0;
                    objdbmlWorkFlowActivityViewTmp.FirstOrDefault().OfficeId = SecurityInfoClient.OfficeId;
                    objdbmlWorkFlowActivityViewTmp.FirstOrDefault().ActivityPropId = CommonHardCodeFunctions.GetChangeStatusActivityId();
                    // Without a selected status the row keeps its current StatusPropertyId.
                    if (HoldActionId != null && HoldActionId != 0)
                    {
                        objdbmlWorkFlowActivityViewTmp.FirstOrDefault().StatusPropertyId = HoldActionId.Value;
                    }
                    objdbmlWorkFlowActivityViewTmp.FirstOrDefault().Active = true;
                    objdbmlWorkFlowActivityViewTmp.FirstOrDefault().UserId = SecurityInfoClient.UserId;
                    objdbmlWorkFlowActivityViewTmp.FirstOrDefault().Remark = HoldRemark;
                    strSubmitOperation = "changestatus";
                    AgentCommon.WorkFlowActivityInsert(objdbmlWorkFlowActivityViewTmp, WorkFlowActivityInsertCompleted);
                }
                else
                {
                    commonStatic.MessageBoxInformation("Remark Required");
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        #endregion

        public RelayCommand<RoutedEventArgs> cmducButtonControl { get; private set; }
        public RelayCommand<RoutedEventArgs> cmdLostFocus { get; private set; }

        /// <summary>
        /// Captures the button bar the first time it loads and sets its page-load actions, passing
        /// 0 as the step because no workflow step is known yet.
        /// </summary>
        private void oncmducButtonControl(RoutedEventArgs obj)
        {
            try
            {
                if (obj != null && objucButtonControl == null)
                {
                    objucButtonControl = (ucButtonControl)obj.OriginalSource;
                    objucButtonControl.EnableDisableActionsPageLoad(intBusinessProcessId, 0);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        private void oncmdLostFocus(RoutedEventArgs obj)
        {
        }

        public RelayCommand<RoutedEventArgs> cmducWorkFlow { get; private set; }

        /// <summary>
        /// Captures the workflow control on its first load and sets it up for the business process
        /// with no document.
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
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        public RelayCommand<object> cmdRCTabItemChanged { get; private set; }

        /// <summary>
        /// When the Track tab is selected, loads the track history of the first header of the
        /// current result. Nothing is loaded when no document is on screen, and selecting other
        /// tabs does nothing.
        /// </summary>
        private void oncmdRCTabItemChanged(object obj)
        {
            try
            {
                if (obj != null && obj is DXTabControl)
                {
                    DXTabControl tabcontrol = obj as DXTabControl;
                    DXTabItem item = (DXTabItem)tabcontrol.SelectedItem;
                    if (item.Name == "dxTabItmTrack")
                    {
                        if (objreturndbmlGOIAllocation != null && objreturndbmlGOIAllocation.objdbmlGOIAllocation != null && objreturndbmlGOIAllocation.objdbmlGOIAllocation.Count > 0)
                        {
                            objucTrack.LoadData(intBusinessProcessId, objreturndbmlGOIAllocation.objdbmlGOIAllocation.FirstOrDefault().GOIAllocationId);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        public RelayCommand<object> cmducAttachment { get; private set; }

        /// <summary>
        /// One command wired to several child controls' load events: each control is recognised by
        /// type and kept the first time it reports, and later reports are ignored. The attachment
        /// control also loads its document list for the business process as soon as it is captured.
        /// </summary>
        private void oncmducAttachment(object obj)
        {
            try
            {
                if (obj != null)
                {
                    if (obj is ucAttachment && objucAttachment == null)
                    {
                        objucAttachment = (ucAttachment)obj;
                        objucAttachment.LoadDocuments(intBusinessProcessId);
                    }

                    if (obj is ucFPSInspection && objucFPSInspection == null)
                    {
                        objucFPSInspection = (ucFPSInspection)obj;
                    }

                    if (obj is ucTrack && objucTrack == null)
                    {
                        objucTrack = (ucTrack)obj;
                    }

                    if (obj is GOIAllocationSearchView && objGOIAllocationSearchView == null)
                    {
                        objGOIAllocationSearchView = (GOIAllocationSearchView)obj;
                    }
                    if (obj is ucSubmitWindow && objucSubmitWindow == null)
                    {
                        objucSubmitWindow = (ucSubmitWindow)obj;
                    }
                    if (obj is ucChangeStatusWindow && objucChangeStatusWindow == null)
                    {
                        objucChangeStatusWindow = (ucChangeStatusWindow)obj;
                    }

                    // Once the attachment control exists, the workflow steps are fetched one time.
                    // A document passed by navigation is then loaded if it has not been loaded
                    // already and the steps have arrived; until then the workflow callback loads it.
                    if (objucAttachment != null)
                    {
                        if (objdbmlWorkFlow == null)
                        {
                            objdbmlWorkFlow = new ObservableCollection<dbmlWorkFlow>();
                            Agent.WorkFlowGetByBPId(intBusinessProcessId, WorkFlowGetByBPIdCompleted);
                        }
                        if (intNavGOIAllcocationId > 0 && objdbmlWorkFlow.Count > 0)
                        {
                            GetGOIAllocationDeatilByAckId();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        public RelayCommand<RoutedEventArgs> cmdGDLoadSearch { get; private set; }

        /// <summary>
        /// Captures the search view if it is not yet known, then sets the search header text and
        /// the view's BPId for the three handled business processes. For any other id the header is
        /// left empty and BPId is not set.
        /// </summary>
        private void oncmdGDLoadSearch(RoutedEventArgs obj)
        {
            if (obj != null && objGOIAllocationSearchView == null)
                objGOIAllocationSearchView = (GOIAllocationSearchView)obj.OriginalSource;
            txtHeaderSearch = "";
            if (intBusinessProcessId == 1092)
            {
                txtHeaderSearch = "GOI Allocation TPDS";
                objGOIAllocationSearchView.BPId = intBusinessProcessId;
            }
            if (intBusinessProcessId == 1223)
            {
                txtHeaderSearch = "GOI Allocation Annapurna / Welfare Institution";
                objGOIAllocationSearchView.BPId = intBusinessProcessId;
            }
            if (intBusinessProcessId == 1118)
            {
                txtHeaderSearch = "GOI Allocation MDM/ICDS";
                objGOIAllocationSearchView.BPId = intBusinessProcessId;
            }
        }

        /// <summary>
        /// Shows or hides the search dialog; objGOIAllocationSearchView must already be captured.
        /// </summary>
        private void ShowSearchWindow(bool blnShow)
        {
            try
            {
                if (blnShow)
                {
                    objGOIAllocationSearchView.ShowHandlerDialog();
                }
                else
                {
                    objGOIAllocationSearchView.HideHandlerDialog();
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        public ICommand cmdMouseDoubleClickSearch { get; private set; }

        /// <summary>
        /// Handles a double-click in the search results. Loading starts only for a GridControl
        /// named grdGOIAllocation with a focused data row (handle 0 or above) and a non-null
        /// GOIAllocationId; the request runs asynchronously and
        /// GOIAllocationGetByGOIAllocationIdCompleted shows the document. On an exception the
        /// search window is hidden before the error is reported.
        /// </summary>
        private void oncmdMouseDoubleClickSearch(object obj)
        {
            try
            {
                if (obj != null)
                {
                    GridControl grd = obj as GridControl;
                    System.Type type = obj.GetType();
                    if (type.Name == "GridControl")
                    {
                        if (grd.Name == "grdGOIAllocation")
                        {
                            if (grd.View.FocusedRowHandle >= 0 && grd.GetFocusedRowCellValue("GOIAllocationId") != null)
                            {
                                isBusy = true;
                                object row = grd.GetFocusedRow();
                                // The search grid hands out rows as DevExpress read-only
                                // thread-safe proxies; OriginalRow unwraps the
                                // edmxGOIAllocationView behind the focused row.
                                edmxGOIAllocationView objedmxGOIAllocationView = ((DevExpress.Data.Async.Helpers.ReadonlyThreadSafeProxyForObjectFromAnotherThread)row).OriginalRow as edmxGOIAllocationView;
                                AgentCommodity.GOIAllocationGetByGOIAllocationId(objedmxGOIAllocationView.GOIAllocationId, GOIAllocationGetByGOIAllocationIdCompleted);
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
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        public ICommand cmdAdd { get; private set; }
        public ICommand cmdEdit { get; private set; }
        public ICommand cmdDelete { get; private set; }
        public ICommand cmdSave { get; private set; }
        public ICommand cmdSearch { get; private set; }
        public ICommand cmdCancel { get; private set; }
        public ICommand cmdAccept { get; private set; }
        public ICommand cmdChangeStatus { get; private set; }
        public ICommand cmdSubmit { get; private set; }
        public ICommand cmdClose { get; private set; }
        public ICommand CloseCommand { get; private set; }
        public ICommand cmdRefreshFPS { get; private set; }

        public RelayCommand<DevExpress.Xpf.Editors.EditValueChangedEventArgs> cmdEditValueChangedFileNo { get; private set; }

        /// <summary>
        /// Upper-cases the file number as typed, but only in add or edit mode; a null, empty or
        /// whitespace value leaves the header untouched. Example: typing "abc/12" sets FileNo to
        /// "ABC/12".
        /// </summary>
        private void oncmdEditValueChangedFileNo(DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            try
            {
                if (IsAddHeader || IsEditHeader)
                {
                    if (e.NewValue == null)
                    {
                        return;
                    }
                    if (e.NewValue != null)
                    {
                        string strFileNo = e.NewValue as string;
                        if (!string.IsNullOrWhiteSpace(strFileNo))
                        {
                            objdbmlGOIAllocationRow.FileNo = strFileNo.ToUpper();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        public ICommand cmdRefreshMonth { get; private set; }
        /// <summary>
        /// Rebuilds the month list when either month lookup asks for a refresh by passing its name;
        /// other strings and other argument types do nothing.
        /// </summary>
        private void oncmdRefreshMonth(object obj)
        {
            try
            {
                System.Type type = obj.GetType();
                if (type.Name == "String")
                {
                    if (obj.ToString() == "lkpFromMonthYear")
                    {
                        CreateCalander();
                    }
                    if (obj.ToString() == "lkpToMonthYear")
                    {
                        CreateCalander();
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Refreshes element rights and button actions for the step of the current activity row.
        /// The rights call returns synchronously; on success objdbmlBPWFElementLinkView is
        /// replaced, otherwise the server's message, or a fixed text when nothing came back, is
        /// shown and the old rights stay. The button bar is reset for the step either way. Its
        /// callers follow it with SetRightsAfterChangeStatus, which reads the refreshed rights.
        /// </summary>
        private void RefreshWorkFlowElementLink()
        {
            int intWorkFlowId = objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId;
            returndbmlBPWFElementLinkView objreturndbmlBPWFElementLinkView = Agent.ElementsRightsViewGetByBPIdWorkFlowIdOfficeIdUserId(intBusinessProcessId, intWorkFlowId);
            if (objreturndbmlBPWFElementLinkView != null && objreturndbmlBPWFElementLinkView.objdbmlStatus.StatusId == 1)
            {
                objdbmlBPWFElementLinkView = objreturndbmlBPWFElementLinkView.objdbmlBPWFElementLinkView;
            }
            else
            {
                commonStatic.MessageBoxError(objreturndbmlBPWFElementLinkView != null ? objreturndbmlBPWFElementLinkView.objdbmlStatus.Status : "Unable to load element rights.");
            }
            objucButtonControl.EnableDisableActionsPageLoad(intBusinessProcessId, objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId);
        }

        /// <summary>
        /// Sets attachment and button state from the current activity row, the same decision
        /// SetSearchedDocument makes. If the current user holds the document: open status enables
        /// attachments when the rights contain the process's element and shows the "Acceptsearch"
        /// actions; hold status shows "holdchangestatus"; other statuses "submitsearch". A document
        /// held by nobody (UserId 0) shows "Pendingsearch", one held by another user "Othersearch".
        /// Exceptions pass to the caller's catch.
        /// </summary>
        private void SetRightsAfterChangeStatus()
        {
            try
            {
                dbmlWorkFlow objdbmlWorkFlow = this.objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault();
                if (objdbmlWorkFlowActivityView.FirstOrDefault().UserId == SecurityInfoClient.UserId)
                {
                    if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetOpenStatus())
                    {
                        if (intBusinessProcessId == 1092)
                        {
                            // Each business process looks for its own element id in the current
                            // step's rights before enabling attachments.
                            if (objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetGOIAllocationAttachmentElementId()).ToList().Count > 0)
                            {
                                objucAttachment.EnabledControl = true;
                            }
                        }
                        if (intBusinessProcessId == 1223)
                        {
                            if (objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetGOIAllocationAnnapurnaWelfareElementId()).ToList().Count > 0)
                            {
                                objucAttachment.EnabledControl = true;
                            }
                        }
                        if (intBusinessProcessId == 1118)
                        {
                            if (objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetGOIAllocationMDMICDSElementId()).ToList().Count > 0)
                            {
                                objucAttachment.EnabledControl = true;
                            }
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
        /// True when the first step's rights contain any of the three header element ids, whichever
        /// business process is active; a null rights list gives false, which makes Add do nothing.
        /// </summary>
        private bool IsRightsForAdd()
        {
            bool blnreturn = false;
            if (objdbmlBPWFElementLinkViewForAdd != null && objdbmlBPWFElementLinkViewForAdd.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetGOIAllocationHeaderElementId()).ToList().Count > 0)
            {
                blnreturn = true;
            }
            if (objdbmlBPWFElementLinkViewForAdd != null && objdbmlBPWFElementLinkViewForAdd.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetGOIAllocationAnnapurnaWelfareElementId()).ToList().Count > 0)
            {
                blnreturn = true;
            }
            if (objdbmlBPWFElementLinkViewForAdd != null && objdbmlBPWFElementLinkViewForAdd.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetGOIAllocationMDMICDSElementId()).ToList().Count > 0)
            {
                blnreturn = true;
            }
            return blnreturn;
        }

        /// <summary>
        /// Same test against the rights of the current document's step, so Edit depends on the step
        /// the loaded document is at; with no rights loaded it returns false and Edit does nothing.
        /// </summary>
        private bool IsRightsForEdit()
        {
            bool blnreturn = false;
            if (objdbmlBPWFElementLinkView != null && objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetGOIAllocationHeaderElementId()).ToList().Count > 0)
            {
                blnreturn = true;
            }
            if (objdbmlBPWFElementLinkView != null && objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetGOIAllocationAnnapurnaWelfareElementId()).ToList().Count > 0)
            {
                blnreturn = true;
            }
            if (objdbmlBPWFElementLinkView != null && objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetGOIAllocationMDMICDSElementId()).ToList().Count > 0)
            {
                blnreturn = true;
            }
            return blnreturn;
        }

        /// <summary>
        /// Checks required header fields and collects one line per missing field, so the user sees
        /// every gap in one message box. FileNo, AllocationTypePropertyId and SchemeCategoryTypeId
        /// are tested for null, RefLetterNo for null or empty, and the three dates for having a
        /// value. Returns false when any line was collected, and also when the check itself throws.
        /// </summary>
        private bool CheckValidate()
        {
            bool blnRetuan = true;
            string message = string.Empty;
            try
            {
                if (objdbmlGOIAllocationRow.FileNo == null)
                {
                    message = message + "Please enter File No.\n";
                    // Each missing field also sends its control name on the default MvvmLight
                    // messenger with "NewGOIAllocationViewModel" as token, for the view that
                    // listens on that token.
                    GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<string>("txEditFileNo", "NewGOIAllocationViewModel");
                }
                if (objdbmlGOIAllocationRow.AllocationTypePropertyId == null)
                {
                    message = message + "Please select Allocation Type\n";
                    GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<string>("lkpAllocType", "NewGOIAllocationViewModel");

                }
                if (objdbmlGOIAllocationRow.SchemeCategoryTypeId == null)
                {
                    message = message + "Please select Scheme Category \n";
                    GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<string>("lkpScemetype", "NewGOIAllocationViewModel");
                }

                if (string.IsNullOrEmpty(objdbmlGOIAllocationRow.RefLetterNo))
                {
                    message = message + "Please enter RefLetter No. \n";
                    GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<string>("txtRefNo", "NewGOIAllocationViewModel");

                }
                if (!objdbmlGOIAllocationRow.RefDate.HasValue)
                {
                    message = message + "Please enter Ref. Date \n";
                    GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<string>("dtRef", "NewGOIAllocationViewModel");
                }
                if (!objdbmlGOIAllocationRow.PeriodFrom.HasValue)
                {
                    message = message + "Please enter Period From \n";
                    GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<string>("dtPeroidFrom", "NewGOIAllocationViewModel");
                }

                if (!objdbmlGOIAllocationRow.PeriodTo.HasValue)
                {
                    message = message + "Please enter Period To \n";
                    GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<string>("dtPeroidTo", "NewGOIAllocationViewModel");
                }


                // A non-empty message means at least one field was missing; all collected lines
                // are shown together.
                if (message != null && message != "")
                {
                    blnRetuan = false;
                    commonStatic.MessageBoxInformation(message);
                }
                return blnRetuan;
            }
            catch (Exception ex)
            {
                blnRetuan = false;
                commonStatic.MessageBoxInformation(ex.Message);
                return blnRetuan;
            }
        }

        /// <summary>
        /// Checks that both period dates are set and lie strictly between DateTime.MinValue and
        /// DateTime.MaxValue, then that From is not after To; the first failure shows its message
        /// and returns false. Equal dates pass. A cleared date editor gives DateTime.MinValue
        /// through Convert.ToDateTime, which fails the range test.
        /// </summary>
        private bool CheckValidateDate()
        {
            if (!(objdbmlGOIAllocationRow.PeriodFrom == null) && !(objdbmlGOIAllocationRow.PeriodFrom.Value <= DateTime.MinValue) && !(objdbmlGOIAllocationRow.PeriodFrom.Value >= DateTime.MaxValue))
            {
            }
            else
            {
                commonStatic.MessageBoxInformation("Please select valid Period From date.");
                return false;
            }
            if (!(objdbmlGOIAllocationRow.PeriodTo == null) && !(objdbmlGOIAllocationRow.PeriodTo.Value <= DateTime.MinValue) && !(objdbmlGOIAllocationRow.PeriodTo.Value >= DateTime.MaxValue))
            {
            }
            else
            {
                commonStatic.MessageBoxInformation("Please select valid Period To date.");
                return false;
            }

            if (objdbmlGOIAllocationRow.PeriodFrom != null && objdbmlGOIAllocationRow.PeriodTo != null && (objdbmlGOIAllocationRow.PeriodFrom.Value > objdbmlGOIAllocationRow.PeriodTo.Value))
            {
                commonStatic.MessageBoxInformation("Period From date should be less than Period To date.");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Stamps audit fields before a save. Detail rows get create and update time and user plus
        /// the header's GOIAllocationId, in add or edit mode only; the header then gets the same
        /// time and user stamps, the office, the business process id, and AuditId and DBId set to
        /// 0. Save calls it after validation and before RecordMode is set.
        /// </summary>
        private void SetValue()
        {
            try
            {
                foreach (dbmlGOILinkCommodityAllocation item in objdbmlGOILinkCommodityAllocation)
                {
                    if (IsAddHeader || IsEditHeader)
                    {
                        item.UpdateDate = DateTime.Now;
                        item.UpdateId = SecurityInfoClient.UserId;
                        item.CreateDate = DateTime.Now;
                        item.CreateId = SecurityInfoClient.UserId;
                        item.GOIAllocationId = objdbmlGOIAllocationRow.GOIAllocationId;
                    }
                }
                objdbmlGOIAllocationRow.CreateDate = DateTime.Now;
                objdbmlGOIAllocationRow.UpdateId = SecurityInfoClient.UserId;
                objdbmlGOIAllocationRow.UpdateDate = DateTime.Now;
                objdbmlGOIAllocationRow.CreateId = SecurityInfoClient.UserId;
                objdbmlGOIAllocationRow.OfficeId = SecurityInfoClient.OfficeId;
                objdbmlGOIAllocationRow.BusinessProcessId = intBusinessProcessId;
                objdbmlGOIAllocationRow.AuditId = 0;
                objdbmlGOIAllocationRow.DBId = 0;
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Moves the detail grid's current column to the given field and opens its editor, so the
        /// user lands on the field that a validation message names.
        /// </summary>
        private void SetFocusedGridColumn(string strColumnFieldName)
        {
            propGrd.CurrentColumn = propGrd.Columns[strColumnFieldName];
            propGrd.View.ShowEditor();
        }

        /// <summary>
        /// Shows a loaded document. It clears the screen, leaves add and edit mode, copies the
        /// first header and the detail rows into the bound objects, then copies them again into the
        /// snapshots that edit-mode Cancel restores from. The workflow, attachment and track
        /// controls are pointed at the document, and attachment and button state follow the current
        /// activity row. objdbmlBPWFElementLinkView and objdbmlWorkFlow must be loaded first;
        /// exceptions pass to the caller.
        /// </summary>
        private void SetSearchedDocument()
        {
            try
            {
                ClearAll();
                if (IsLoadPreData)
                {
                    IsLoadPreData = false;
                }
                IsAddHeader = false;
                IsEditHeader = false;
                EnableControlScheme = false;
                EnableControl = false;
                EnableControlEdit = false;

                intPKGOIAllcocationId = objreturndbmlGOIAllocation.objdbmlGOIAllocation.FirstOrDefault().GOIAllocationId;
                GeneralColl<dbmlGOIAllocation>.CopyObject(objreturndbmlGOIAllocation.objdbmlGOIAllocation.FirstOrDefault(), objdbmlGOIAllocationRow);
                GeneralColl<dbmlGOILinkCommodityAllocation>.CopyCollection(objreturndbmlGOIAllocation.objdbmlGOILinkCommodityAllocation, objdbmlGOILinkCommodityAllocation);

                // The snapshots are taken from the bound copies just filled, so Cancel returns to
                // the values as loaded.
                GeneralColl<dbmlGOIAllocation>.CopyObject(objdbmlGOIAllocationRow, objGlobaldbmlGOIAllocationRow);
                GeneralColl<dbmlGOILinkCommodityAllocation>.CopyCollection(objdbmlGOILinkCommodityAllocation, objGlobaldbmlGOILinkCommodityAllocation);

                objdbmlWorkFlowActivityView = objreturndbmlGOIAllocation.objdbmlWorkFlowActivityView;
                // The workflow control gets the business process, document, step, status and
                // holding user so it can show where the document stands.
                objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId, intPKGOIAllcocationId, objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId, objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId, objdbmlWorkFlowActivityView.FirstOrDefault().UserId);
                objucAttachment.DocId = intPKGOIAllcocationId;
                objucAttachment.GetDocumentsByBPIdDocId(intBusinessProcessId, intPKGOIAllcocationId);
                objdbmlWorkFlowActivityView = objreturndbmlGOIAllocation.objdbmlWorkFlowActivityView;
                // Drops the previous document's track query; the track tab handler loads the new
                // one when the tab is selected.
                objucTrack.DSQueryTrack = null;

                dbmlWorkFlow objdmbWorkFlow = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault();
                // Quantities stay editable and the edit action visible unless the branch below
                // finds the current user holding an approved document.
                AllowGridEditQty = true;
                blnIsVisibleEdit = true;
                // Button and attachment state follow the holder of the current activity row: the
                // current user, nobody (UserId 0) or another user; the branches match
                // SetRightsAfterChangeStatus.
                if (objdbmlWorkFlowActivityView.FirstOrDefault().UserId == SecurityInfoClient.UserId)
                {
                    if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetApproveStatus())
                    {
                        AllowGridEditQty = false;
                        blnIsVisibleEdit = false;
                    }
                    if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetOpenStatus())
                    {
                        if (intBusinessProcessId == 1092)
                        {
                            if (objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetGOIAllocationAttachmentElementId()).ToList().Count > 0)
                            {
                                objucAttachment.EnabledControl = true;
                            }
                        }
                        if (intBusinessProcessId == 1223)
                        {
                            if (objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetGOIAllocationAnnapurnaWelfareElementId()).ToList().Count > 0)
                            {
                                objucAttachment.EnabledControl = true;
                            }
                        }
                        if (intBusinessProcessId == 1118)
                        {
                            if (objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetGOIAllocationMDMICDSElementId()).ToList().Count > 0)
                            {
                                objucAttachment.EnabledControl = true;
                            }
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
        /// Points the screen at a just-saved document: enables attachments when the current rights
        /// contain the attachment element, takes the id and activity rows from
        /// objreturndbmlGOIAllocation, updates the workflow control, sets the "accept" button state
        /// and loads the document's attachments. Exceptions pass to the caller.
        /// </summary>
        private void SetSavedDocument()
        {
            try
            {
                if (objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetGOIAllocationAttachmentElementId()).ToList().Count > 0)
                {
                    objucAttachment.EnabledControl = true;
                }
                intPKGOIAllcocationId = objreturndbmlGOIAllocation.objdbmlGOIAllocation.FirstOrDefault().GOIAllocationId;
                objdbmlWorkFlowActivityView = objreturndbmlGOIAllocation.objdbmlWorkFlowActivityView;
                objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId, intPKGOIAllcocationId, objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId, objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId, objdbmlWorkFlowActivityView.FirstOrDefault().UserId);
                objucButtonControl.EnableDisableActions("accept");
                objucAttachment.DocId = intPKGOIAllcocationId;
                objucAttachment.GetDocumentsByBPIdDocId(intBusinessProcessId, intPKGOIAllcocationId);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Builds the target step list for the submit window from ActionId, intWFSequence and the
        /// workflow steps. Example with steps of Sequence 1, 2 and 3 and the document at 2: forward
        /// or approve offers step 3, revert offers step 1 for the user to pick, reject offers step
        /// 2. Nothing is built until ActionId and the steps are present; EnabledWF is cleared first
        /// so that only Revert turns it back on.
        /// </summary>
        private void BindWorkFlow()
        {
            EnabledWF = false;
            if (_ActionId != null && objdbmlWorkFlow != null && objdbmlWorkFlow.Count > 0)
            {
                // The last step is the one with the highest Sequence; when the document is already
                // there, forward or approve has no next step, so the current step becomes the
                // target.
                if ((_ActionId == CommonHardCodeFunctions.GetForwardStatus() || _ActionId == CommonHardCodeFunctions.GetApproveStatus()) && objdbmlWorkFlowActivityView != null && objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId == objdbmlWorkFlow.Where(itm => itm.Sequence == objdbmlWorkFlow.Max(seq => seq.Sequence)).FirstOrDefault().WorkFlowId)
                {
                    dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>(objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId));
                    WorkFlowId = objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId;
                }
                else
                {
                    if (_ActionId == CommonHardCodeFunctions.GetForwardStatus() || _ActionId == CommonHardCodeFunctions.GetApproveStatus())
                    {
                        // With no step at intWFSequence + 1 the list is empty and WorkFlowId keeps
                        // its previous value.
                        dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>(objdbmlWorkFlow.Where(itm => itm.Sequence == (intWFSequence + 1)));
                        if (dbmlLstWorkFlow.Count > 0)
                            WorkFlowId = dbmlLstWorkFlow.FirstOrDefault().WorkFlowId;
                    }
                    if (_ActionId == CommonHardCodeFunctions.GetRevertStatus())
                    {
                        dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>(objdbmlWorkFlow.Where(itm => itm.Sequence < intWFSequence));
                        EnabledWF = true;
                        WorkFlowId = null;
                    }
                    if (_ActionId == CommonHardCodeFunctions.GetRejectStatus())
                    {
                        dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>(objdbmlWorkFlow.Where(itm => itm.Sequence == intWFSequence));
                        if (dbmlLstWorkFlow.Count > 0)
                            WorkFlowId = dbmlLstWorkFlow.FirstOrDefault().WorkFlowId;
                    }
                }
            }

        }

        /// <summary>
        /// Requests the navigated document and clears intNavGOIAllcocationId so that later triggers
        /// do not request it again; the result arrives in
        /// GOIAllocationGetByGOIAllocationIdCompleted.
        /// </summary>
        private void GetGOIAllocationDeatilByAckId()
        {
            AgentCommodity.GOIAllocationGetByGOIAllocationId(intNavGOIAllcocationId, GOIAllocationGetByGOIAllocationIdCompleted);
            intNavGOIAllcocationId = 0;
        }

        /// <summary>
        /// Empties the screen: clears and disables attachments, replaces the bound header and
        /// details and both snapshots with empty objects, and drops the track query. The attachment
        /// and track controls must already be captured; a failure is reported here and the rest of
        /// the reset is skipped.
        /// </summary>
        private void ClearAll()
        {
            try
            {
                objucAttachment.ClearDocuments();
                objucAttachment.EnabledControl = false;
                objdbmlGOIAllocationRow = new dbmlGOIAllocation();
                objdbmlGOILinkCommodityAllocation = new ObservableCollection<dbmlGOILinkCommodityAllocation>();

                objGlobaldbmlGOIAllocationRow = new dbmlGOIAllocation();
                objGlobaldbmlGOILinkCommodityAllocation = new ObservableCollection<dbmlGOILinkCommodityAllocation>();

                objucTrack.DSQueryTrack = null;
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Prepares a new document: clears the screen, sets the button bar to "add", resets the
        /// workflow control to the business process without a document, enables the editors, enters
        /// add mode and stamps the document date with the server date. Attachments stay disabled,
        /// as the new document has no id yet.
        /// </summary>
        private void AddSetting()
        {
            ClearAll();
            objucButtonControl.EnableDisableActions("add");
            objucWorkFlow.SetWorkFlowByBPId(intBusinessProcessId);

            EnableControl = true;
            EnableControlEdit = true;
            objucAttachment.EnabledControl = false;
            IsAddHeader = true;
            IsEditHeader = false;
            objdbmlGOILinkCommodityAllocation.Clear();
            objdbmlGOIAllocationRow.DocumentDate = Agent.GetServerDate();
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<string>("txEditFileNo", "NewGOIAllocationViewModel");
            AllowGridEdit = true;
            blnIsVisibleEdit = true;
        }

        /// <summary>
        /// Rebuilds the category list from the objdbmlSchemeCategoryView rows whose SchemeTypeId
        /// equals the header's scheme type. Example: with rows for scheme types 5 and 7 and the
        /// header at 7, only the categories of type 7 remain. Does nothing when either list or the
        /// header is absent, so an empty lookup keeps the previous categories.
        /// </summary>
        private void BindCategory()
        {
            if (objdbmlSchemeCategoryView != null && objdbmlSchemeCategoryView.Count > 0 && objdbmlGOIAllocationRow != null)
            {
                objdbmlCommodityCategory = new ObservableCollection<dbmlCommodityCategory>();
                foreach (dbmlSchemeCategoryView item in objdbmlSchemeCategoryView.Where(a => a.SchemeTypeId == objdbmlGOIAllocationRow.SchemeCategoryTypeId).ToList())
                {
                    objdbmlCommodityCategory.Add(new dbmlCommodityCategory() { CategoryId = item.CategoryId.Value, Category = item.Category });
                }
            }
        }

        /// <summary>
        /// Requests the scheme category list and the commodity category rows for the current
        /// business process, each with its own id list from CommonHardCodeFunctions; both replies
        /// arrive asynchronously. An unhandled id sends nothing.
        /// </summary>
        private void BusinessProcessWise()
        {
            if (intBusinessProcessId == 1092)
            {
                AgentCommodity.DistinctSchemeCategoryViewGetBySchemeTypeIdsInList(CommonHardCodeFunctions.GetDistinctSchemeCategoryViewGetBySchemeTypeIdsTPDS(), DistinctSchemeCategoryViewGetBySchemeTypeIdsInListCompleted);
                AgentCommodity.CommodityCategoryGetBySchemeTypeIdsInList(CommonHardCodeFunctions.GetDistinctSchemeCategoryViewGetBySchemeTypeIdsTPDS(), CommodityCategoryGetBySchemeTypeIdsInListCompleted);
            }
            if (intBusinessProcessId == 1223)
            {
                AgentCommodity.DistinctSchemeCategoryViewGetBySchemeTypeIdsInList(CommonHardCodeFunctions.GetDistinctSchemeCategoryViewGetBySchemeTypeIdsAnnpurnaSocialWelfare(), DistinctSchemeCategoryViewGetBySchemeTypeIdsInListCompleted);
                AgentCommodity.CommodityCategoryGetBySchemeTypeIdsInList(CommonHardCodeFunctions.GetDistinctSchemeCategoryViewGetBySchemeTypeIdsAnnpurnaSocialWelfare(), CommodityCategoryGetBySchemeTypeIdsInListCompleted);
            }
            if (intBusinessProcessId == 1118)
            {
                AgentCommodity.DistinctSchemeCategoryViewGetBySchemeTypeIdsInList(CommonHardCodeFunctions.GetDistinctSchemeCategoryViewGetBySchemeTypeIdsMDMICDS(), DistinctSchemeCategoryViewGetBySchemeTypeIdsInListCompleted);
                AgentCommodity.CommodityCategoryGetBySchemeTypeIdsInList(CommonHardCodeFunctions.GetDistinctSchemeCategoryViewGetBySchemeTypeIdsMDMICDS(), CommodityCategoryGetBySchemeTypeIdsInListCompleted);
            }
        }

        /// <summary>
        /// Starts a new document when the first step's rights allow it. Under 1092 the scheme
        /// lookup stays disabled and the header's scheme type is set to the first loaded scheme
        /// category after AddSetting, which matters because AddSetting replaces the header row;
        /// under 1223 and 1118 the user picks the scheme.
        /// </summary>
        private void oncmdAdd(object obj)
        {
            try
            {
                if (intBusinessProcessId == 1092 && IsRightsForAdd())
                {
                    EnableControlScheme = false;
                    AddSetting();
                    objdbmlGOIAllocationRow.SchemeCategoryTypeId = objdbmlSchemeCategory.FirstOrDefault().SchemeTypeId;
                }
                if (intBusinessProcessId == 1223 && IsRightsForAdd())
                {
                    EnableControlScheme = true;
                    AddSetting();
                }
                if (intBusinessProcessId == 1118 && IsRightsForAdd())
                {
                    EnableControlScheme = true;
                    AddSetting();
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Enters edit mode when the current step's rights allow it: the fields that only Add
        /// enables stay locked, while the edit fields, the grid and attachments are enabled and
        /// focus is requested for the file number. Under 1092 the scheme type is set to the first
        /// loaded scheme category; the other two keep the document's scheme.
        /// </summary>
        private void oncmdEdit(object obj)
        {
            try
            {
                if (intBusinessProcessId == 1092 && IsRightsForEdit())
                {
                    EnableControlScheme = false;
                    objdbmlGOIAllocationRow.SchemeCategoryTypeId = objdbmlSchemeCategory.FirstOrDefault().SchemeTypeId;
                    objucButtonControl.EnableDisableActions("edit");
                    IsAddHeader = false;
                    IsEditHeader = true;
                    EnableControl = false;
                    EnableControlEdit = true;
                    AllowGridEdit = true;
                    objucAttachment.EnabledControl = true;
                    GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<string>("txEditFileNo", "NewGOIAllocationViewModel");
                }
                if (intBusinessProcessId == 1223 && IsRightsForEdit())
                {
                    EnableControlScheme = false;
                    objucButtonControl.EnableDisableActions("edit");
                    IsAddHeader = false;
                    IsEditHeader = true;
                    EnableControl = false;
                    EnableControlEdit = true;
                    AllowGridEdit = true;
                    objucAttachment.EnabledControl = true;
                    GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<string>("txEditFileNo", "NewGOIAllocationViewModel");
                }
                if (intBusinessProcessId == 1118 && IsRightsForEdit())
                {
                    EnableControlScheme = false;
                    objucButtonControl.EnableDisableActions("edit");
                    IsAddHeader = false;
                    IsEditHeader = true;
                    EnableControl = false;
                    EnableControlEdit = true;
                    AllowGridEdit = true;
                    objucAttachment.EnabledControl = true;
                    GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<string>("txEditFileNo", "NewGOIAllocationViewModel");
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Asks for confirmation and deletes the header on screen by its GOIAllocationId; the
        /// callback clears the screen on success.
        /// </summary>
        private void oncmdDelete(object obj)
        {
            try
            {
                if (objdbmlGOIAllocationRow != null)
                {
                    if (commonStatic.MessageBoxConfirmation("Do you want to Delete.") == MessageBoxResult.Yes)
                    {
                        isBusy = true;
                        AgentCommodity.GOIAllocationDelete(objdbmlGOIAllocationRow.GOIAllocationId, GOIAllocationDeleteCompleted);
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Saves the document after the date check, the required-field check, a non-empty detail
        /// list and a confirmation, in that order; each failing check shows a message and stops.
        /// The request carries the header as a one-item list and the bound detail rows. Add mode
        /// inserts with RecordMode 1; edit mode sends RecordMode 2 plus an edit activity row, and
        /// the completion callbacks report the result. Outside both modes nothing is sent.
        /// </summary>
        private void oncmdSave(object obj)
        {
            try
            {
                if (!CheckValidateDate())
                {
                    return;
                }
                if (!CheckValidate())
                {
                    return;
                }
                ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityViewlst = new ObservableCollection<dbmlWorkFlowActivityView>();
                returndbmlGOIAllocation objGOIAllocationtoSave = new returndbmlGOIAllocation();
                ObservableCollection<dbmlGOIAllocation> objtoSaveGOIAllocationn = new ObservableCollection<dbmlGOIAllocation>();
                ObservableCollection<dbmlGOIAllocation> objGOIAllocationnOld = new ObservableCollection<dbmlGOIAllocation>();
                objtoSaveGOIAllocationn.Add(objdbmlGOIAllocationRow);
                objGOIAllocationtoSave.objdbmlGOILinkCommodityAllocation = objdbmlGOILinkCommodityAllocation;
                objGOIAllocationtoSave.objdbmlGOIAllocation = objtoSaveGOIAllocationn;
                if (objdbmlGOILinkCommodityAllocation.Count == 0)
                {
                    commonStatic.MessageBoxInformation("Please enter Commodity Detail");
                    return;
                }
                if (objdbmlGOIAllocationRow.PeriodTo < objdbmlGOIAllocationRow.PeriodFrom)
                {
                    commonStatic.MessageBoxInformation("\"Period To Should be greater then Period From\"");
                    return;
                }
                if (commonStatic.MessageBoxConfirmation("Do You Want to Save") == MessageBoxResult.Yes)
                {
                    if (IsAddHeader)
                    {
                        isBusy = true;
                        objGOIAllocationtoSave.objdbmlGOILinkCommodityAllocation = objdbmlGOILinkCommodityAllocation;
                        SetValue();
                        objdbmlGOIAllocationRow.RecordMode = 1;
                        AgentCommodity.GOIAllocationInsert(objGOIAllocationtoSave, GOIAllocationInsertCompleted);
                    }
                    else if (IsEditHeader)
                    {
                        isBusy = true;
                        SetValue();
                        objdbmlGOIAllocationRow.RecordMode = 2;
                        // The first activity row of the shared collection is turned into an edit
                        // activity in place, with id and audit id zeroed and the current office
                        // and user, and goes out with the edit request.
                        objdbmlWorkFlowActivityViewlst = objdbmlWorkFlowActivityView;
                        objdbmlWorkFlowActivityViewlst.FirstOrDefault().WorkFlowActivityId = 0;
                        objdbmlWorkFlowActivityViewlst.FirstOrDefault().AuditId = 0;
                        objdbmlWorkFlowActivityViewlst.FirstOrDefault().OfficeId = SecurityInfoClient.OfficeId;
                        objdbmlWorkFlowActivityViewlst.FirstOrDefault().ActivityPropId = CommonHardCodeFunctions.GetEditActivityId();
                        objdbmlWorkFlowActivityViewlst.FirstOrDefault().Active = true;
                        objdbmlWorkFlowActivityViewlst.FirstOrDefault().UserId = SecurityInfoClient.UserId;
                        objGOIAllocationtoSave.objdbmlWorkFlowActivityView = objdbmlWorkFlowActivityViewlst;
                        AgentCommodity.GOIAllocationEdit(objGOIAllocationtoSave, GOIAllocationEditCompleted);
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        private void oncmdSearch(object obj)
        {
            try
            {
                ShowSearchWindow(true);
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Leaves add or edit mode. Cancelling an add clears the screen and the selected detail
        /// row; cancelling an edit copies the snapshots back into the bound header and detail rows.
        /// Both reset the button bar and lock the editors; in view mode it does nothing.
        /// </summary>
        private void oncmdCancel(object obj)
        {
            try
            {
                if (IsAddHeader)
                {
                    ClearAll();
                    objucButtonControl.EnableDisableActions("addcancel");
                    IsAddHeader = false;
                    IsEditHeader = false;
                    objdbmlGOILinkCommodityAllocationRow = null;
                    EnableControl = false;
                    EnableControlEdit = false;
                    AllowGridEdit = false;
                    EnableControlScheme = false;
                }
                if (IsEditHeader)
                {
                    objucButtonControl.EnableDisableActions("editcancel");
                    IsAddHeader = false;
                    IsEditHeader = false;
                    EnableControl = false;
                    EnableControlEdit = false;
                    AllowGridEdit = false;
                    EnableControlScheme = false;
                    GeneralColl<dbmlGOIAllocation>.CopyObject(objGlobaldbmlGOIAllocationRow, objdbmlGOIAllocationRow);
                    GeneralColl<dbmlGOILinkCommodityAllocation>.CopyCollection(objGlobaldbmlGOILinkCommodityAllocation, objdbmlGOILinkCommodityAllocation);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Handles the accept-or-release button from the current activity row. A pending or
        /// revert-pending document held by nobody can be accepted: a copy of the row is set to open
        /// status with the current user and sent as an edit. An open document held by the current
        /// user can be released: two rows are inserted, a closed release row and a new pending row
        /// with UserId 0 so it can be accepted again. Other states do nothing.
        /// </summary>
        private void oncmdAccept(object obj)
        {
            try
            {
                ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityViewN = new ObservableCollection<dbmlWorkFlowActivityView>();
                if (objdbmlWorkFlowActivityView != null)
                {
                    dbmlWorkFlowActivityView objdbmlWorkFlowActivityViewOld = new dbmlWorkFlowActivityView();
                    dbmlWorkFlowActivityView objdbmlWorkFlowActivityViewNew = new dbmlWorkFlowActivityView();
                    // Both copies start from the first activity row, so the release path builds
                    // its closing row and its new pending row from the same step and document.
                    GeneralColl<dbmlWorkFlowActivityView>.CopyObject(objdbmlWorkFlowActivityView.FirstOrDefault(), objdbmlWorkFlowActivityViewOld);
                    GeneralColl<dbmlWorkFlowActivityView>.CopyObject(objdbmlWorkFlowActivityView.FirstOrDefault(), objdbmlWorkFlowActivityViewNew);
                    if ((objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetPendingStatus() || objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetRevertPendingStatus()) && objdbmlWorkFlowActivityView.FirstOrDefault().UserId == 0)
                    {
                        if (commonStatic.MessageBoxConfirmation("Do You Want to Accept?") == MessageBoxResult.Yes)
                        {
                            strSubmitOperation = "accept";
                            objdbmlWorkFlowActivityViewOld.OfficeId = SecurityInfoClient.OfficeId;
                            objdbmlWorkFlowActivityViewOld.ActivityPropId = CommonHardCodeFunctions.GetAcceptActivityId();
                            objdbmlWorkFlowActivityViewOld.StatusPropertyId = CommonHardCodeFunctions.GetOpenStatus();
                            objdbmlWorkFlowActivityViewOld.Active = true;
                            objdbmlWorkFlowActivityViewOld.UserId = SecurityInfoClient.UserId;
                            objdbmlWorkFlowActivityViewN.Add(objdbmlWorkFlowActivityViewOld);
                            AgentCommon.WorkFlowActivityEdit(objdbmlWorkFlowActivityViewN, WorkFlowActivityEditCompleted);
                        }
                    }
                    else if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetOpenStatus() && objdbmlWorkFlowActivityView.FirstOrDefault().UserId == SecurityInfoClient.UserId)
                    {
                        // Release path: the two rows are inserted together with strSubmitOperation
                        // "release", and WorkFlowActivityInsertCompleted then updates rights and
                        // buttons.
                        if (commonStatic.MessageBoxConfirmation("Do You Want to Release?") == MessageBoxResult.Yes)
                        {
                            strSubmitOperation = "release";
                            objdbmlWorkFlowActivityViewOld.WorkFlowActivityId = 0;
                            objdbmlWorkFlowActivityViewOld.AuditId = 0;
                            objdbmlWorkFlowActivityViewOld.OfficeId = SecurityInfoClient.OfficeId;
                            objdbmlWorkFlowActivityViewOld.ActivityPropId = CommonHardCodeFunctions.GetReleaseActivityId();
                            objdbmlWorkFlowActivityViewOld.StatusPropertyId = CommonHardCodeFunctions.GetReleaseStatus();
                            objdbmlWorkFlowActivityViewOld.Active = false;
                            objdbmlWorkFlowActivityViewOld.UserId = SecurityInfoClient.UserId;
                            objdbmlWorkFlowActivityViewNew.WorkFlowActivityId = 0;
                            objdbmlWorkFlowActivityViewNew.AuditId = 0;
                            objdbmlWorkFlowActivityViewNew.OfficeId = SecurityInfoClient.OfficeId;
                            objdbmlWorkFlowActivityViewNew.ActivityPropId = CommonHardCodeFunctions.GetPendingActivityId();
                            objdbmlWorkFlowActivityViewNew.StatusPropertyId = CommonHardCodeFunctions.GetPendingStatus();
                            objdbmlWorkFlowActivityViewNew.Active = true;
                            objdbmlWorkFlowActivityViewNew.UserId = 0;
                            objdbmlWorkFlowActivityViewN.Add(objdbmlWorkFlowActivityViewOld);
                            objdbmlWorkFlowActivityViewN.Add(objdbmlWorkFlowActivityViewNew);
                            AgentCommon.WorkFlowActivityInsert(objdbmlWorkFlowActivityViewN, WorkFlowActivityInsertCompleted);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Opens the change-status window with the hold status choices and a cleared action and
        /// remark; oncmdDocStatusChange sends the result.
        /// </summary>
        private void oncmdChangeStatus(object obj)
        {
            try
            {
                lstActivityStatus = CommonHardCodeFunctions.GetActivityStatusListHold();
                HoldActionId = null;
                HoldRemark = null;
                ShowChangeStatusWindow(true);
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Prepares the submit window for the document's current step. The step's Sequence goes to
        /// intWFSequence and its PropertyId picks the status list: create, approve or final, or the
        /// general list. WorkFlowId and Remark are cleared, then ActionId is set to the first
        /// status, which runs BindWorkFlow; that order matters because BindWorkFlow reads
        /// intWFSequence.
        /// </summary>
        private void oncmdSubmit(object obj)
        {
            try
            {
                if (objdbmlWorkFlowActivityView != null)
                {
                    intWFSequence = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().Sequence.Value;
                    int intPropertyTypeId = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().PropertyId.Value;
                    if (intPropertyTypeId == CommonHardCodeFunctions.GetCreateWorkFlowTypeId())
                    {
                        lstActivityStatus = CommonHardCodeFunctions.GetActivityStatusListCreate();
                    }
                    else if (intPropertyTypeId == CommonHardCodeFunctions.GetApproveWorkTypeFlowId() || intPropertyTypeId == CommonHardCodeFunctions.GetFinalWorkFlowTypeId())
                    {
                        lstActivityStatus = CommonHardCodeFunctions.GetActivityStatusListApprove();
                    }
                    else
                    {
                        lstActivityStatus = CommonHardCodeFunctions.GetActivityStatusList();
                    }
                    WorkFlowId = null;
                    Remark = null;
                    ActionId = lstActivityStatus.FirstOrDefault().StatusId;
                    ShowSubmitWindow(true);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        private void oncmdClose(object obj)
        {
            try
            {
                objucButtonControl.EnableDisableActions("close");
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        public ICommand cmdSubmitDoc { get; private set; }

        /// <summary>
        /// Shows or hides the submit dialog captured by cmducAttachment.
        /// </summary>
        private void ShowSubmitWindow(bool blnShow)
        {
            try
            {
                if (blnShow)
                {
                    objucSubmitWindow.ShowHandlerDialog();
                }
                else
                {
                    objucSubmitWindow.HideHandlerDialog();
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Sends the submit window's choice as workflow activity rows. An action is required, and
        /// Revert also needs a target step. The rows are built from copies of the current first
        /// activity row and inserted with strSubmitOperation "submit"; the insert callback closes
        /// the window and resets rights and buttons.
        /// </summary>
        private void oncmdSubmitDoc(object obj)
        {
            try
            {
                if (ActionId != null && ActionId != 0)
                {
                    if (ActionId == CommonHardCodeFunctions.GetRevertStatus() && (WorkFlowId == null || WorkFlowId == 0))
                    {
                        commonStatic.MessageBoxInformation("Select WorkFlow");
                    }
                    else
                    {
                        ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityViewN = new ObservableCollection<dbmlWorkFlowActivityView>();
                        // This local shares its name with the field, so the current activity rows
                        // are reached through this. below.
                        dbmlWorkFlowActivityView objdbmlWorkFlowActivityView = new dbmlWorkFlowActivityView();
                        dbmlWorkFlowActivityView objdbmlWorkFlowActivityViewN1 = new dbmlWorkFlowActivityView();
                        GeneralColl<dbmlWorkFlowActivityView>.CopyObject(this.objdbmlWorkFlowActivityView.FirstOrDefault(), objdbmlWorkFlowActivityView);
                        GeneralColl<dbmlWorkFlowActivityView>.CopyObject(this.objdbmlWorkFlowActivityView.FirstOrDefault(), objdbmlWorkFlowActivityViewN1);
                        // Two rows are sent when the document moves to another step: any action
                        // but Reject while it is not at the last step, or a Revert at any step.
                        // Otherwise (Reject, or forward or approve at the last step) a single
                        // active row records the action at the same step.
                        if ((ActionId != CommonHardCodeFunctions.GetRejectStatus() && this.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId != objdbmlWorkFlow.Where(itm => itm.Sequence == objdbmlWorkFlow.Max(seq => seq.Sequence)).FirstOrDefault().WorkFlowId) || ActionId == CommonHardCodeFunctions.GetRevertStatus())
                        {
                            // First row closes the current step: inactive, carrying the chosen
                            // status, the target step in StatusWorkflowId and the current user.
                            objdbmlWorkFlowActivityView.WorkFlowActivityId = 0;
                            objdbmlWorkFlowActivityView.AuditId = 0;
                            objdbmlWorkFlowActivityView.OfficeId = SecurityInfoClient.OfficeId;
                            objdbmlWorkFlowActivityView.ActivityPropId = CommonHardCodeFunctions.GetSubmitActivityId();
                            objdbmlWorkFlowActivityView.StatusWorkflowId = WorkFlowId;
                            objdbmlWorkFlowActivityView.StatusPropertyId = ActionId.Value;
                            objdbmlWorkFlowActivityView.Active = false;
                            objdbmlWorkFlowActivityView.UserId = SecurityInfoClient.UserId;
                            objdbmlWorkFlowActivityView.Remark = Remark;
                            // Second row opens the target step as pending, or revert-pending for
                            // Revert, with UserId 0 so it waits to be accepted and PriorUserId
                            // recording who sent it. WorkFlowId must have a value here;
                            // BindWorkFlow supplies it for forward and approve, and the user for
                            // Revert.
                            objdbmlWorkFlowActivityViewN1.WorkFlowActivityId = 0;
                            objdbmlWorkFlowActivityViewN1.AuditId = 0;
                            objdbmlWorkFlowActivityViewN1.OfficeId = SecurityInfoClient.OfficeId;
                            objdbmlWorkFlowActivityViewN1.ActivityPropId = CommonHardCodeFunctions.GetPendingActivityId();
                            objdbmlWorkFlowActivityViewN1.WorkFlowId = WorkFlowId.Value;
                            objdbmlWorkFlowActivityViewN1.StatusWorkflowId = WorkFlowId;
                            if (ActionId == CommonHardCodeFunctions.GetRevertStatus())
                            {
                                objdbmlWorkFlowActivityViewN1.StatusPropertyId = CommonHardCodeFunctions.GetRevertPendingStatus();
                            }
                            else
                            {
                                objdbmlWorkFlowActivityViewN1.StatusPropertyId = CommonHardCodeFunctions.GetPendingStatus();
                            }
                            objdbmlWorkFlowActivityViewN1.Active = true;
                            objdbmlWorkFlowActivityViewN1.PriorUserId = SecurityInfoClient.UserId;
                            objdbmlWorkFlowActivityViewN1.UserId = 0;
                            objdbmlWorkFlowActivityViewN1.Remark = Remark;
                            objdbmlWorkFlowActivityViewN.Add(objdbmlWorkFlowActivityView);
                            objdbmlWorkFlowActivityViewN.Add(objdbmlWorkFlowActivityViewN1);
                        }
                        else
                        {
                            // Single-row case: the document stays at its step, and the row stays
                            // active with the chosen status and the current user.
                            objdbmlWorkFlowActivityView.WorkFlowActivityId = 0;
                            objdbmlWorkFlowActivityView.AuditId = 0;
                            objdbmlWorkFlowActivityView.OfficeId = SecurityInfoClient.OfficeId;
                            objdbmlWorkFlowActivityView.ActivityPropId = CommonHardCodeFunctions.GetSubmitActivityId();
                            objdbmlWorkFlowActivityView.StatusPropertyId = ActionId.Value;
                            objdbmlWorkFlowActivityView.Active = true;
                            objdbmlWorkFlowActivityView.UserId = SecurityInfoClient.UserId;
                            objdbmlWorkFlowActivityView.Remark = Remark;
                            objdbmlWorkFlowActivityViewN.Add(objdbmlWorkFlowActivityView);
                        }

                        strSubmitOperation = "submit";
                        AgentCommon.WorkFlowActivityInsert(objdbmlWorkFlowActivityViewN, WorkFlowActivityInsertCompleted);
                    }
                }
                else
                {
                    commonStatic.MessageBoxInformation("Select Action");
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        public ICommand cmdDeleteGrdDetail { get; private set; }
        /// <summary>
        /// The button's argument only has to be non-null; the row removed is
        /// objdbmlGOILinkCommodityAllocationRow, the row last validated.
        /// </summary>
        private void oncmdDeleteGrdDetail(object obj)
        {
            try
            {
                if (obj != null)
                {
                    // The Delete Row button does what the Delete key does on the grid.
                    oncmdKeyDown(new System.Windows.Input.KeyEventArgs(System.Windows.Input.Keyboard.PrimaryDevice, PresentationSource.FromVisual(propGrd), 0, System.Windows.Input.Key.Delete));
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        public RelayCommand<object> cmdGrdLoaded { get; private set; }
        /// <summary>
        /// Captures the detail grid from its Loaded event; a non-grid argument sets it to null,
        /// which the key and editor handlers test for.
        /// </summary>
        private void oncmdGrdLoaded(object obj)
        {
            propGrd = obj as GridControl;
        }

        public RelayCommand<object> cmdGrdGOIAllocationLoaded { get; private set; }
        /// <summary>
        /// Captures the search results grid from its Loaded event.
        /// </summary>
        private void oncmdGrdGOIAllocationLoaded(object obj)
        {
            PropgrdIGOIAlocation = obj as GridControl;
        }

        public RelayCommand<GridRowValidationEventArgs> cmdValidateRow { get; private set; }

        /// <summary>
        /// Validates a detail row before the grid accepts it. The row becomes
        /// objdbmlGOILinkCommodityAllocationRow for later Delete and Escape handling. It first
        /// rejects a repeated commodity and category pair, then requires Sr No, commodity,
        /// category, monthly quantity, total quantity and unit in that order; the first gap shows a
        /// message, focuses that column, marks the row invalid and sets blnEscap so Escape will
        /// remove it.
        /// </summary>
        private void OncmdValidateRow(GridRowValidationEventArgs obj)
        {
            try
            {
                if (obj != null)
                {
                    intRowHandle = propGrd.View.FocusedRowHandle;
                    dbmlGOILinkCommodityAllocation dbmlGOILinkCommodityAllocationRow;
                    dbmlGOILinkCommodityAllocationRow = (dbmlGOILinkCommodityAllocation)obj.Row;
                    objdbmlGOILinkCommodityAllocationRow = (dbmlGOILinkCommodityAllocation)obj.Row;
                    // The count includes the row being validated when it is already in the
                    // collection, so one match is allowed and two mean a duplicate. Example: a
                    // second row with the same commodity and category gives a count of 2 and is
                    // rejected.
                    var count = objdbmlGOILinkCommodityAllocation.Where(item => item.CommodityId == objdbmlGOILinkCommodityAllocationRow.CommodityId && item.CategoryId == dbmlGOILinkCommodityAllocationRow.CategoryId).Count();
                    if (count >= 2)
                    {
                        commonStatic.MessageBoxInformation("Record already exist.");
                        obj.IsValid = false;
                        blnEscap = true;
                        return;
                    }
                    if (dbmlGOILinkCommodityAllocationRow != null)
                    {
                        if (!dbmlGOILinkCommodityAllocationRow.SrNo.HasValue)
                        {
                            commonStatic.MessageBoxInformation("Please enter \"Sr No.\" .");
                            SetFocusedGridColumn("SrNo");
                            obj.IsValid = false;
                            blnEscap = true;
                            return;
                        }
                        if (!dbmlGOILinkCommodityAllocationRow.CommodityId.HasValue)
                        {
                            commonStatic.MessageBoxInformation("Please select \"Commodity\" .");
                            SetFocusedGridColumn("CommodityId");
                            blnEscap = true;
                            obj.IsValid = false;
                            return;
                        }
                        if (!dbmlGOILinkCommodityAllocationRow.CategoryId.HasValue)
                        {
                            commonStatic.MessageBoxInformation("Please select \"Category\"");
                            SetFocusedGridColumn("CategoryId");
                            obj.IsValid = false;
                            blnEscap = true;
                            return;
                        }
                        if (!dbmlGOILinkCommodityAllocationRow.MonthlyQty.HasValue)
                        {
                            commonStatic.MessageBoxInformation("Please enter \"Monthly Qty.\"");
                            SetFocusedGridColumn("MonthlyQty");
                            obj.IsValid = false;
                            blnEscap = true;
                            return;
                        }
                        if (!dbmlGOILinkCommodityAllocationRow.TotalQty.HasValue)
                        {
                            commonStatic.MessageBoxInformation("Please enter \"Total Qty.\"");
                            SetFocusedGridColumn("TotalQty");
                            obj.IsValid = false;
                            blnEscap = true;
                            return;
                        }
                        if (!dbmlGOILinkCommodityAllocationRow.UOMId.HasValue)
                        {
                            commonStatic.MessageBoxInformation("Please select \"Unit\"");
                            SetFocusedGridColumn("UOMId");
                            obj.IsValid = false;
                            blnEscap = true;
                            return;
                        }
                    }
                    else
                    {
                        // A null row clears blnEscap so Escape leaves the list alone.
                        blnEscap = false;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        public RelayCommand<InitNewRowEventArgs> cmdInitNewRow { get; private set; }

        /// <summary>
        /// When the detail grid starts a new row, renumbers the existing rows' SrNo from 1 in list
        /// order, closing gaps left by removals. Example: rows numbered 1, 3, 4 become 1, 2, 3.
        /// </summary>
        private void oncmdInitNewRow(InitNewRowEventArgs obj)
        {
            try
            {
                if (propGrd != null && propGrd.Name == "grdCommodityDetail")
                {
                    int intCnt = 1;
                    foreach (dbmlGOILinkCommodityAllocation item in objdbmlGOILinkCommodityAllocation)
                    {
                        item.SrNo = intCnt;
                        intCnt += 1;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        public RelayCommand<EditorEventArgs> cmdHiddenEditor { get; private set; }

        /// <summary>
        /// Recomputes a detail row's total when its editor closes: TotalQty = MonthlyQty times the
        /// number of calendar months from Period From to Period To, both ends counted. Nothing
        /// changes when either period date is absent or invalid, and an empty monthly quantity
        /// gives an empty total.
        /// </summary>
        private void oncmdHiddenEditor(EditorEventArgs obj)
        {
            try
            {
                if (propGrd == null || obj == null)
                {
                    return;
                }
                if (propGrd != null && propGrd.Name == "grdCommodityDetail")
                {
                    dbmlGOILinkCommodityAllocation dbmlGOILinkCommodityAllocationRow = new dbmlGOILinkCommodityAllocation();

                    dbmlGOILinkCommodityAllocationRow = (dbmlGOILinkCommodityAllocation)obj.Row;
                    int intCntMonth = 0;
                    if (dbmlGOILinkCommodityAllocationRow != null && objdbmlGOIAllocationRow != null)
                    {
                        if (objdbmlGOIAllocationRow.PeriodFrom.HasValue && objdbmlGOIAllocationRow.PeriodTo.HasValue)
                        {
                            DateTime startMonth = Convert.ToDateTime(objdbmlGOIAllocationRow.PeriodFrom);
                            DateTime endMonth = Convert.ToDateTime(objdbmlGOIAllocationRow.PeriodTo);
                            if (!CheckValidateDate())
                            {
                                return;
                            }
                            // Months are counted as Month + Year × 12 at each end. Example: from
                            // March of year Y to February of year Y + 1 gives (2 + (Y + 1) × 12) −
                            // (3 + Y × 12) + 1 = 12, so a monthly quantity of 50 gives a total of
                            // 600. Days are ignored, so two dates in the same month count as 1.
                            intCntMonth = (endMonth.Month + endMonth.Year * 12) - (startMonth.Month + startMonth.Year * 12) + 1;
                            dbmlGOILinkCommodityAllocationRow.TotalQty = dbmlGOILinkCommodityAllocationRow.MonthlyQty * intCntMonth;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        public RelayCommand<EditValueChangedEventArgs> cmdEditValueChangedPeroidFrom { get; private set; }

        /// <summary>
        /// Recomputes every detail total when Period From changes, only while adding. When Period
        /// To is set, the new value is written to the header before CheckValidateDate so the check
        /// sees it; when Period To is empty the month count stays 0 and every total becomes 0, or
        /// stays empty where the monthly quantity is empty.
        /// </summary>
        private void oncmdEditValueChangedPeroidFrom(EditValueChangedEventArgs e)
        {
            try
            {
                if (IsAddHeader)
                {
                    if (e.NewValue != e.OldValue)
                    {
                        int intCntMonth = 0;
                        if (objdbmlGOIAllocationRow.PeriodTo != null)
                        {
                            // A cleared editor converts to DateTime.MinValue, which
                            // CheckValidateDate rejects, so the totals are left as they were.
                            DateTime startMonth = Convert.ToDateTime(e.NewValue);
                            DateTime endMonth = Convert.ToDateTime(objdbmlGOIAllocationRow.PeriodTo);
                            objdbmlGOIAllocationRow.PeriodFrom = Convert.ToDateTime(e.NewValue);
                            if (!CheckValidateDate())
                            {
                                return;
                            }
                            intCntMonth = (endMonth.Month + endMonth.Year * 12) - (startMonth.Month + startMonth.Year * 12) + 1;
                        }
                        if (objdbmlGOILinkCommodityAllocation != null && objdbmlGOILinkCommodityAllocation.Count > 0)
                        {
                            foreach (dbmlGOILinkCommodityAllocation item in objdbmlGOILinkCommodityAllocation)
                            {
                                item.TotalQty = item.MonthlyQty * intCntMonth;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }


        public RelayCommand<EditValueChangedEventArgs> cmdEditValueChanged { get; private set; }

        /// <summary>
        /// Same recomputation for a Period To change: with Period From set, the new end date is
        /// written to the header, checked, and each detail total set to MonthlyQty times the
        /// months; without Period From every total becomes 0, or stays empty where the monthly
        /// quantity is empty.
        /// </summary>
        private void oncmdEditValueChanged(EditValueChangedEventArgs e)
        {
            try
            {
                if (IsAddHeader)
                {
                    if (e.NewValue != e.OldValue)
                    {
                        int intCntMonth = 0;
                        if (objdbmlGOIAllocationRow.PeriodFrom != null)
                        {
                            DateTime startMonth = Convert.ToDateTime(objdbmlGOIAllocationRow.PeriodFrom);
                            objdbmlGOIAllocationRow.PeriodTo = Convert.ToDateTime(e.NewValue);
                            if (!CheckValidateDate())
                            {
                                return;
                            }
                            DateTime endMonth = Convert.ToDateTime(e.NewValue);
                            intCntMonth = (endMonth.Month + endMonth.Year * 12) - (startMonth.Month + startMonth.Year * 12) + 1;
                        }
                        if (objdbmlGOILinkCommodityAllocation != null && objdbmlGOILinkCommodityAllocation.Count > 0)
                        {
                            foreach (dbmlGOILinkCommodityAllocation item in objdbmlGOILinkCommodityAllocation)
                            {
                                item.TotalQty = item.MonthlyQty * intCntMonth;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        public RelayCommand<System.Windows.Input.KeyEventArgs> cmdKeyDown { get; private set; }

        /// <summary>
        /// Removes the validated detail row on Delete, in add or edit mode, after confirmation.
        /// Only unsaved rows (id 0) can be removed; a saved row gets a message instead. The reduced
        /// list goes into the Cancel snapshot, the bound list is replaced by a new collection
        /// filled from it, and SrNo is renumbered from 1.
        /// </summary>
        private void oncmdKeyDown(System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                if (e != null)
                {
                    if (propGrd != null && propGrd.Name == "grdCommodityDetail")
                    {
                        if (e.Key == System.Windows.Input.Key.Delete && objdbmlGOILinkCommodityAllocationRow != null)
                        {
                            if (IsAddHeader || IsEditHeader)
                            {
                                // No indent detail links to a row not yet saved (id 0); this screen holds no indent list to count.
                                if (objdbmlGOILinkCommodityAllocationRow.GOILinkCommodityAllocationId == 0)
                                {
                                    if (commonStatic.MessageBoxConfirmation("Do You Want to Delete") == MessageBoxResult.Yes)
                                    {
                                        objdbmlGOILinkCommodityAllocation.Remove(objdbmlGOILinkCommodityAllocationRow);
                                        // Replacing the bound collection raises its property
                                        // change so the grid rebinds to the reduced list; the
                                        // snapshot overwrite means an edit-mode Cancel does not
                                        // bring the row back.
                                        GeneralColl<dbmlGOILinkCommodityAllocation>.CopyCollection(objdbmlGOILinkCommodityAllocation, objGlobaldbmlGOILinkCommodityAllocation);
                                        objdbmlGOILinkCommodityAllocation = new ObservableCollection<dbmlGOILinkCommodityAllocation>();
                                        GeneralColl<dbmlGOILinkCommodityAllocation>.CopyCollection(objGlobaldbmlGOILinkCommodityAllocation, objdbmlGOILinkCommodityAllocation);
                                        int intCnt = 1;
                                        foreach (dbmlGOILinkCommodityAllocation item in objdbmlGOILinkCommodityAllocation)
                                        {
                                            item.SrNo = intCnt;
                                            intCnt += 1;
                                        }
                                    }
                                }
                                else
                                {
                                    commonStatic.MessageBoxInformation("Can not delete the record , Indent Detail linked.");
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        public RelayCommand<EditValueChangedEventArgs> cmdEditValueChangedScheme { get; private set; }
        /// <summary>
        /// In add or edit mode, stores the chosen scheme type on the header and rebuilds the
        /// category list for it; a null value is ignored. The value is unboxed as int, so the
        /// lookup has to supply an int.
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
                        objdbmlGOIAllocationRow.SchemeCategoryTypeId = (int)e.NewValue;
                        BindCategory();
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        public RelayCommand<System.Windows.Input.KeyEventArgs> cmdPreviewKeyDown { get; private set; }

        /// <summary>
        /// Handles keys in the detail grid before the grid does. Escape after a failed validation
        /// removes the rejected row, updates the Cancel snapshot, rebinds and renumbers, as the
        /// Delete path does. Return on the unit column of the last visible row commits the pending
        /// edit.
        /// </summary>
        private void oncmdPreviewKeyDown(System.Windows.Input.KeyEventArgs obj)
        {
            try
            {
                if (obj == null)
                {
                    return;
                }

                if (obj.Key == System.Windows.Input.Key.Escape)
                {
                    if (propGrd != null && propGrd.Name == "grdCommodityDetail")
                    {
                        if (IsAddHeader || IsEditHeader)
                        {
                            if (blnEscap)
                            {
                                if (objdbmlGOILinkCommodityAllocationRow != null)
                                {
                                    blnEscap = false;
                                    objdbmlGOILinkCommodityAllocation.Remove(objdbmlGOILinkCommodityAllocationRow);
                                    GeneralColl<dbmlGOILinkCommodityAllocation>.CopyCollection(objdbmlGOILinkCommodityAllocation, objGlobaldbmlGOILinkCommodityAllocation);
                                    objdbmlGOILinkCommodityAllocation = new ObservableCollection<dbmlGOILinkCommodityAllocation>();
                                    GeneralColl<dbmlGOILinkCommodityAllocation>.CopyCollection(objGlobaldbmlGOILinkCommodityAllocation, objdbmlGOILinkCommodityAllocation);
                                    int intCnt = 1;
                                    foreach (dbmlGOILinkCommodityAllocation item in objdbmlGOILinkCommodityAllocation)
                                    {
                                        item.SrNo = intCnt;
                                        intCnt += 1;
                                    }
                                }
                            }
                        }
                    }
                }

                if (obj.Key == System.Windows.Input.Key.Return)
                {
                    if (propGrd != null && propGrd.Name == "grdCommodityDetail" && propGrd.View != null)
                    {
                        if (propGrd.CurrentColumn == propGrd.Columns["UOMId"])
                        {
                            if (propGrd.View.FocusedRowHandle == propGrd.VisibleRowCount - 1)
                            {
                                propGrd.View.CommitEditing(true, true);
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #region Constructor

        /// <summary>
        /// Starts the lookups and creates the commands; OnNavigatedTo calls it after the business
        /// process is known. The scheme and allocation type queries are built here, and units,
        /// commodities and stock categories are requested asynchronously. Commands are created anew
        /// on each call, replacing earlier instances.
        /// </summary>
        public void InitializeCommands()
        {
            try
            {
                SchmeCategoryGetBySchmeCategoryPropertyId();
                PropertyGetByPropertyTypeId();

                Agent.UOMGetAll(UOMGetAllCompleted);
                Agent.CommodityGetAll(CommodityGetAllCompleted);
                Agent.RationCardCategoryGetAll(RationCardCategoryGetAllCompleted);

                BackgroundWorker bgWorker = new BackgroundWorker();
                bgWorker.DoWork += (o, ea) =>
                {
                    try
                    {
                    }
                    catch { }
                };
                bgWorker.RunWorkerAsync();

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
                cmdEditValueChangedFileNo = new RelayCommand<EditValueChangedEventArgs>(oncmdEditValueChangedFileNo);
                cmducButtonControl = new RelayCommand<RoutedEventArgs>(oncmducButtonControl);
                cmducWorkFlow = new RelayCommand<RoutedEventArgs>(oncmducWorkFlow);
                cmducAttachment = new RelayCommand<object>(oncmducAttachment);
                cmdMouseDoubleClickSearch = new DelegateCommand<object>(oncmdMouseDoubleClickSearch);
                cmdGDLoadSearch = new RelayCommand<RoutedEventArgs>(oncmdGDLoadSearch);
                cmdDocStatusChange = new DelegateCommand<object>(oncmdDocStatusChange);
                cmdSubmitDoc = new DelegateCommand<object>(oncmdSubmitDoc);
                cmdRCTabItemChanged = new RelayCommand<object>(oncmdRCTabItemChanged);
                cmdRefreshMonth = new DelegateCommand<object>(oncmdRefreshMonth);
                cmdDeleteGrdDetail = new DelegateCommand<object>(oncmdDeleteGrdDetail);
                cmdPreviewKeyDown = new RelayCommand<System.Windows.Input.KeyEventArgs>(oncmdPreviewKeyDown);
                cmdKeyDown = new RelayCommand<System.Windows.Input.KeyEventArgs>(oncmdKeyDown);
                cmdValidateRow = new RelayCommand<GridRowValidationEventArgs>(OncmdValidateRow);
                cmdInitNewRow = new RelayCommand<InitNewRowEventArgs>(oncmdInitNewRow);
                cmdGrdLoaded = new RelayCommand<object>(oncmdGrdLoaded);
                cmdGrdGOIAllocationLoaded = new RelayCommand<object>(oncmdGrdGOIAllocationLoaded);
                cmdHiddenEditor = new RelayCommand<EditorEventArgs>(oncmdHiddenEditor);
                cmdEditValueChanged = new RelayCommand<EditValueChangedEventArgs>(oncmdEditValueChanged);
                cmdEditValueChangedScheme = new RelayCommand<EditValueChangedEventArgs>(oncmdEditValueChangedScheme);
                cmdEditValueChangedPeroidFrom = new RelayCommand<EditValueChangedEventArgs>(oncmdEditValueChangedPeroidFrom);
                cmdSchmeCategory = new DelegateCommand<object>(oncmdSchmeCategory);
                cmdAllocationType = new DelegateCommand<object>(oncmdAllocationType);

            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        #endregion

        #region Completed Events

        /// <summary>
        /// Shows a loaded document. On success the result becomes the current one, the button bar
        /// is set for the document's step, the step's rights are fetched synchronously, and
        /// SetSearchedDocument and BindCategory run before the busy flag clears. A failed rights
        /// call shows a message but still shows the document with the previous rights.
        /// </summary>
        private void GOIAllocationGetByGOIAllocationIdCompleted(object sender, GOIAllocationGetByGOIAllocationIdCompletedEventArgs e)
        {
            try
            {
                returndbmlGOIAllocation objreturndbmlGOIAllocationTemp = e.Result;
                if (objreturndbmlGOIAllocationTemp != null && objreturndbmlGOIAllocationTemp.objdbmlStatus.StatusId == 1)
                {
                    objreturndbmlGOIAllocationOld = objreturndbmlGOIAllocationTemp;
                    objreturndbmlGOIAllocation = objreturndbmlGOIAllocationTemp;
                    objucButtonControl.EnableDisableActionsPageLoad(intBusinessProcessId, objreturndbmlGOIAllocation.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId);
                    returndbmlBPWFElementLinkView objreturndbmlBPWFElementLinkView = Agent.ElementsRightsViewGetByBPIdWorkFlowIdOfficeIdUserId(intBusinessProcessId, objreturndbmlGOIAllocation.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId);
                    if (objreturndbmlBPWFElementLinkView != null && objreturndbmlBPWFElementLinkView.objdbmlStatus.StatusId == 1)
                    {
                        objdbmlBPWFElementLinkView = objreturndbmlBPWFElementLinkView.objdbmlBPWFElementLinkView;
                    }
                    else
                    {
                        isBusy = false;
                        commonStatic.MessageBoxError(objreturndbmlBPWFElementLinkView != null ? objreturndbmlBPWFElementLinkView.objdbmlStatus.Status : "Unable to load element rights.");
                    }
                    // Rights must be in place before SetSearchedDocument, which reads them to
                    // enable attachments.
                    SetSearchedDocument();
                    BindCategory();
                    isBusy = false;
                }
                else
                {
                    isBusy = false;
                    commonStatic.MessageBoxError(objreturndbmlGOIAllocationTemp.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                isBusy = false;
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// After an insert, the button bar is set to "save" and the new document is reloaded by the
        /// id the server returned, so SetSearchedDocument shows it with its workflow rows; the busy
        /// flag stays raised until that reload completes.
        /// </summary>
        private void GOIAllocationInsertCompleted(object sender, GOIAllocationInsertCompletedEventArgs e)
        {
            try
            {
                returndbmlGOIAllocation objreturndbmlGOIAllocationTemp = e.Result;
                if (objreturndbmlGOIAllocationTemp != null && objreturndbmlGOIAllocationTemp.objdbmlStatus.StatusId == 1)
                {
                    objucButtonControl.EnableDisableActions("save");
                    objreturndbmlGOIAllocation = objreturndbmlGOIAllocationTemp;
                    AgentCommodity.GOIAllocationGetByGOIAllocationId(objreturndbmlGOIAllocationTemp.objPKTable.PKTableId, GOIAllocationGetByGOIAllocationIdCompleted);
                    commonStatic.MessageBoxInformation("Data Saved Successfully!");
                    EnableControl = false;
                    EnableControlEdit = false;
                    AllowGridEdit = false;
                }
                else
                {
                    isBusy = false;
                    commonStatic.MessageBoxError(objreturndbmlGOIAllocationTemp.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                isBusy = false;
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// After an edit, the result replaces objreturndbmlGOIAllocation and the editors are
        /// locked; unlike an insert the document is not reloaded, so the bound objects keep the
        /// values as entered.
        /// </summary>
        private void GOIAllocationEditCompleted(object sender, GOIAllocationEditCompletedEventArgs e)
        {
            try
            {
                returndbmlGOIAllocation objreturndbmlGOIAllocationTemp = e.Result;
                if (objreturndbmlGOIAllocationTemp != null && objreturndbmlGOIAllocationTemp.objdbmlStatus.StatusId == 1)
                {
                    objucButtonControl.EnableDisableActions("save");
                    isBusy = false;
                    objreturndbmlGOIAllocation = objreturndbmlGOIAllocationTemp;
                    commonStatic.MessageBoxInformation("Data Saved Successfully!");
                    EnableControl = false;
                    EnableControlEdit = false;
                    AllowGridEdit = false;
                }
                else
                {
                    isBusy = false;
                    commonStatic.MessageBoxError(objreturndbmlGOIAllocationTemp.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                isBusy = false;
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// After a delete, the screen is cleared on success; grid editing is switched off whatever
        /// the outcome.
        /// </summary>
        private void GOIAllocationDeleteCompleted(object sender, GOIAllocationDeleteCompletedEventArgs e)
        {
            try
            {
                returndbmlStatus objreturndbmlStatust = e.Result;
                if (objreturndbmlStatust != null && objreturndbmlStatust.objdbmlStatus.StatusId == 1)
                {
                    isBusy = false;
                    objucButtonControl.EnableDisableActions("delete");
                    ClearAll();
                    commonStatic.MessageBoxInformation("Delete Successfully!");
                }
                else
                {
                    isBusy = false;
                    commonStatic.MessageBoxError(objreturndbmlStatust.objdbmlStatus.Status);
                }
                AllowGridEdit = false;
            }
            catch (Exception ex)
            {
                isBusy = false;
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
            finally
            {

            }
        }

        /// <summary>
        /// Stores the stock category list; a failed status shows the server's message.
        /// </summary>
        private void RationCardCategoryGetAllCompleted(object sender, RationCardCategoryGetAllCompletedEventArgs e)
        {
            try
            {
                returndbmlStockCategoryView objreturndbmlStockCategoryView = e.Result;
                if (objreturndbmlStockCategoryView != null && objreturndbmlStockCategoryView.objdbmlStatus.StatusId == 1)
                {
                    objdbmlRationCardCategoryList = objreturndbmlStockCategoryView.objdbmlStockCategoryView;
                }
                else
                {
                    isBusy = false;
                    commonStatic.MessageBoxError(objreturndbmlStockCategoryView.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Stores the unit list only when the call succeeded without error and with a success
        /// status.
        /// </summary>
        private void UOMGetAllCompleted(object sender, UOMGetAllCompletedEventArgs e)
        {
            if (e.Error == null && e.Result != null && e.Result.objdbmlStatus.StatusId == 1)
            {
                objdbmlUOMList = e.Result.objdbmlUOM;
            }
        }


        /// <summary>
        /// Stores the commodity list; a failed status shows the server's message.
        /// </summary>
        private void CommodityGetAllCompleted(object sender, CommodityGetAllCompletedEventArgs e)
        {
            try
            {
                returndbmlCommodity objreturndbmlCommodity = e.Result;
                if (objreturndbmlCommodity != null && objreturndbmlCommodity.objdbmlStatus.StatusId == 1)
                {
                    objdbmlCommodityList = objreturndbmlCommodity.objdbmlCommodity;
                }
                else
                {
                    isBusy = false;
                    commonStatic.MessageBoxError(objreturndbmlCommodity.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Stores the scheme category list for the header lookup; each business process branch
        /// assigns the same result.
        /// </summary>
        private void DistinctSchemeCategoryViewGetBySchemeTypeIdsInListCompleted(object sender, DistinctSchemeCategoryViewGetBySchemeTypeIdsInListCompletedEventArgs e)
        {
            try
            {
                returndbmlDistinctSchemeCategory objreturndbmlSchemeCategory = e.Result;
                if (objreturndbmlSchemeCategory != null && objreturndbmlSchemeCategory.objdbmlStatus.StatusId == 1)
                {
                    objdbmlSchemeCategory = new ObservableCollection<dbmlSchemeCategory>();
                    if (intBusinessProcessId == 1092)
                    {
                        objdbmlSchemeCategory = objreturndbmlSchemeCategory.objdbmlSchemeCategory;
                    }
                    else if (intBusinessProcessId == 1223)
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
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Stores the scheme-type-to-category rows. For 1092 it also fills the category list at
        /// once, with the rows whose scheme type equals the value sent as the request's id list,
        /// converted to a single int; for 1223 and 1118 the list waits for BindCategory, which
        /// needs a chosen scheme type.
        /// </summary>
        private void CommodityCategoryGetBySchemeTypeIdsInListCompleted(object sender, CommodityCategoryGetBySchemeTypeIdsInListCompletedEventArgs e)
        {
            try
            {
                returndbmlCommodityCategory objreturndbmlCommodityCategory = e.Result;
                if (objreturndbmlCommodityCategory != null && objreturndbmlCommodityCategory.objdbmlStatus.StatusId == 1)
                {
                    objdbmlSchemeCategoryView = new ObservableCollection<dbmlSchemeCategoryView>();
                    if (intBusinessProcessId == 1092)
                    {
                        objdbmlSchemeCategoryView = objreturndbmlCommodityCategory.objdbmlSchemeCategoryView;
                        if (objdbmlSchemeCategoryView != null && objdbmlSchemeCategoryView.Count > 0)
                        {
                            objdbmlCommodityCategory = new ObservableCollection<dbmlCommodityCategory>();
                            foreach (dbmlSchemeCategoryView item in objdbmlSchemeCategoryView.Where(a => a.SchemeTypeId == Convert.ToInt32(CommonHardCodeFunctions.GetDistinctSchemeCategoryViewGetBySchemeTypeIdsTPDS())).ToList())
                            {
                                objdbmlCommodityCategory.Add(new dbmlCommodityCategory { CategoryId = item.CategoryId.Value, Category = item.Category });
                            }
                        }
                    }
                    else if (intBusinessProcessId == 1223)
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
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Receives the workflow steps. Rights for the first step, the one with the lowest
        /// Sequence, are fetched synchronously and stored both as current rights and as the rights
        /// for adding, and the button bar is set for that step. A document id passed by navigation
        /// is then requested.
        /// </summary>
        private void WorkFlowGetByBPIdCompleted(object sender, WorkFlowGetByBPIdCompletedEventArgs e)
        {
            try
            {
                returndbmlWorkFlow objreturndbmlWorkFlow = e.Result;
                if (objreturndbmlWorkFlow != null && objreturndbmlWorkFlow.objdbmlStatus.StatusId == 1)
                {
                    objdbmlWorkFlow = objreturndbmlWorkFlow.objdbmlWorkFlow;
                    if (objreturndbmlWorkFlow.objdbmlWorkFlow != null && objreturndbmlWorkFlow.objdbmlWorkFlow.Count > 0)
                    {
                        // intPropertyTypeId holds the WorkFlowId of the first step here.
                        int intPropertyTypeId = objreturndbmlWorkFlow.objdbmlWorkFlow.Where(lstRow => lstRow.Sequence == objreturndbmlWorkFlow.objdbmlWorkFlow.Min(itm => itm.Sequence)).FirstOrDefault().WorkFlowId;
                        returndbmlBPWFElementLinkView objreturndbmlBPWFElementLinkView = Agent.ElementsRightsViewGetByBPIdWorkFlowIdOfficeIdUserId(intBusinessProcessId, intPropertyTypeId);
                        objucButtonControl.EnableDisableActionsPageLoad(intBusinessProcessId, intPropertyTypeId);
                        if (objreturndbmlBPWFElementLinkView != null && objreturndbmlBPWFElementLinkView.objdbmlStatus.StatusId == 1)
                        {
                            objdbmlBPWFElementLinkView = objreturndbmlBPWFElementLinkView.objdbmlBPWFElementLinkView;
                            objdbmlBPWFElementLinkViewForAdd = objreturndbmlBPWFElementLinkView.objdbmlBPWFElementLinkView;
                        }
                        else
                        {
                            isBusy = false;
                            commonStatic.MessageBoxError(objreturndbmlBPWFElementLinkView != null ? objreturndbmlBPWFElementLinkView.objdbmlStatus.Status : "Unable to load element rights.");
                        }
                    }
                    if (intNavGOIAllcocationId > 0)
                    {
                        GetGOIAllocationDeatilByAckId();
                    }
                }
                else
                {
                    isBusy = false;
                    commonStatic.MessageBoxError(objreturndbmlWorkFlow.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
            finally
            {

            }
        }

        /// <summary>
        /// Handles the reply to a submit, status change or release. The returned activity rows
        /// replace the current ones and rights are refreshed for the step they name; then
        /// strSubmitOperation picks the follow-up: closing the submit or change-status window,
        /// setting the button bar, updating the workflow control for submit and release, and
        /// recomputing attachment and button state. An unrecognised operation name gets only the
        /// common part.
        /// </summary>
        private void WorkFlowActivityInsertCompleted(object sender, WorkFlowActivityInsertCompletedEventArgs e)
        {
            try
            {
                returndbmlWorkFlowActivity objreturndbmlWorkFlowActivity = e.Result;
                if (objreturndbmlWorkFlowActivity != null && objreturndbmlWorkFlowActivity.objdbmlStatus.StatusId == 1)
                {
                    objdbmlWorkFlowActivityView = objreturndbmlWorkFlowActivity.objdbmlWorkFlowActivity;
                    // Rights are refreshed before the switch, so SetRightsAfterChangeStatus in
                    // each case reads the rights of the new step.
                    RefreshWorkFlowElementLink();
                    switch (strSubmitOperation.ToLower())
                    {
                        case "submit":
                            ShowSubmitWindow(false);
                            objucButtonControl.EnableDisableActions("submit");
                            objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId, objdbmlWorkFlowActivityView.FirstOrDefault().DocId, objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId, objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId, objdbmlWorkFlowActivityView.FirstOrDefault().UserId);
                            commonStatic.MessageBoxInformation("Application Submitted Successfully!");
                            SetRightsAfterChangeStatus();
                            break;
                        case "changestatus":
                            ShowChangeStatusWindow(false);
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
                        case "release":
                            objucButtonControl.EnableDisableActions("release");
                            objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId, objdbmlWorkFlowActivityView.FirstOrDefault().DocId, objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId, objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId, objdbmlWorkFlowActivityView.FirstOrDefault().UserId);
                            commonStatic.MessageBoxInformation("Application Released Successfully!");
                            SetRightsAfterChangeStatus();
                            break;
                    }
                }
                else
                {
                    commonStatic.MessageBoxError(objreturndbmlWorkFlowActivity.objdbmlStatus.Status);
                }

            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
            finally
            {

            }
        }

        /// <summary>
        /// Handles the reply to an accept: the returned activity rows replace the current ones, the
        /// button bar is set to "accept", and, when rows came back, rights, the workflow control
        /// and attachment and button state are refreshed.
        /// </summary>
        private void WorkFlowActivityEditCompleted(object sender, WorkFlowActivityEditCompletedEventArgs e)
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
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
            finally
            {

            }
        }
        #endregion

        #region INavigationAware Members
        /// <summary>
        /// Exposes the confirmation request to the view for binding.
        /// </summary>
        public IInteractionRequest NavigationInteractionRequest
        {
            get
            {
                return this.navigationInteractionRequest;
            }
        }

        private bool _confirmNavigation;
        /// <summary>
        /// When false, the default, ConfirmNavigationRequest lets navigation proceed without
        /// asking.
        /// </summary>
        public bool ConfirmNavigation
        {
            get { return _confirmNavigation; }
            set
            {
                _confirmNavigation = value;
                RaisePropertyChanged(() => ConfirmNavigation);
            }
        }
        #endregion

        #region IConfirmNavigationRequest Members
        /// <summary>
        /// Prism asks here before leaving the view; the continuation receives true at once, or the
        /// user's answer from the confirmation dialog when ConfirmNavigation is set.
        /// </summary>
        public void ConfirmNavigationRequest(NavigationContext navigationContext, Action<bool> continuationCallback)
        {
            if (!ConfirmNavigation)
            {
                continuationCallback(true);
            }
            else
            {
                this.navigationInteractionRequest.Raise(new Confirmation { Content = "Proceed with navigation?", Title = "Confirm Navigation" }, c => continuationCallback(c.Confirmed));
            }
        }
        #endregion


        /// <summary>
        /// Prism reuses this instance when the requested BusinessProcessId equals that of
        /// CurrentItem; a null parameter converts to 0, and a null CurrentItem gives false.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            bool returnvalue = false;
            string strbpid = navigationContext.Parameters["BusinessProcessId"];
            if (CurrentItem != null)
            {
                if (CurrentItem.BusinessProcessId == Convert.ToInt32(strbpid))
                {
                    returnvalue = true;
                }
            }
            return returnvalue;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        /// <summary>
        /// Entry point for each navigation to the view. The business process id is parsed and the
        /// scheme lookups requested, the DocId parameter is kept for later loading, CurrentItem and
        /// the title are set, commands are created, and the navigated document is loaded directly
        /// when the track control is already captured; otherwise the attachment or workflow
        /// callbacks load it. An empty BusinessProcessId skips all of this and leaves the busy flag
        /// raised.
        /// </summary>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            int id;
            string strId = navigationContext.Parameters["BusinessProcessId"];
            if (!string.IsNullOrEmpty(strId))
            {
                // A non-numeric id parses to 0, which matches none of the handled business
                // processes.
                Int32.TryParse(strId, out id);
                intBusinessProcessId = id;
                BusinessProcessWise();
                // An absent or empty DocId means no document is waiting to load.
                intNavGOIAllcocationId = string.IsNullOrEmpty(navigationContext.Parameters["DocId"]) ? 0 : Convert.ToInt32(navigationContext.Parameters["DocId"]);
                CurrentItem = commonStatic.dbmlBusinessProcessList.FirstOrDefault(item => item.BusinessProcessId == Convert.ToInt32(strId));
                RaisePropertyChanged("CurrentItem");
                ViewTitle = Convert.ToString(navigationContext.Parameters["ViewTitleHin"]) + "  " +Convert.ToString(navigationContext.Parameters["ViewTitleEng"]); 
                // The business process entry's titles replace the parameter titles: both present
                // gives "Hindi / English", one present gives that one, neither gives
                // BusinessProcessName. The parameter text stays only when no entry matches.
                if (CurrentItem != null && !string.IsNullOrEmpty(CurrentItem.ViewTitleHindi) && !string.IsNullOrEmpty(CurrentItem.ViewTitle))
                {
                    ViewTitle = Convert.ToString(CurrentItem.ViewTitleHindi) + " / " + Convert.ToString(CurrentItem.ViewTitle);
                }
                else if (CurrentItem != null)
                {
                    ViewTitle = (!string.IsNullOrEmpty(CurrentItem.ViewTitleHindi) ? Convert.ToString(CurrentItem.ViewTitleHindi) : (!string.IsNullOrEmpty(CurrentItem.ViewTitle) ? Convert.ToString(CurrentItem.ViewTitle) : CurrentItem.BusinessProcessName));
                }
                InitializeCommands();
                // A captured track control means the view has loaded before, so the document can
                // be requested now; on a first visit the load commands fire later and load it
                // instead.
                if (objucTrack != null)
                {
                    if (intNavGOIAllcocationId > 0)
                    {
                        GetGOIAllocationDeatilByAckId();
                    }
                }
                isBusy = false;
            }
        }
    }
}
