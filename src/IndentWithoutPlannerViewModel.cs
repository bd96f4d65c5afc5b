/*
 * Holds the bindable state for a screen that edits vendor indent headers and their detail rows,
 * along with lookup lists, workflow data, date filters and flags that enable or disable controls.
 * The constructor marks the model busy and starts service requests through the agent fields. Each
 * request names a completion handler, so its results arrive later rather than being returned.
 * After starting the requests it creates empty working objects for the header row, the detail rows
 * and the cancel copies. Most properties raise change notification through RaisePropertyChanged so
 * bound controls refresh. Several only store the value, so replacing them is invisible to the
 * view.
 */
using System;
using System.Collections.ObjectModel;
using System.Data.Services.Client;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Prism.Commands;
using CommodityModule.Services;
using Common;
using Common.CustomControls;
using CommodityModule.ChildWindow;
using System.Collections.Generic;
using Microsoft.Practices.Prism.Events;
using System.Windows;
using System.Reflection;
using System.Windows.Controls;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Core;
using System.Data.Services;
using CommodityModule.Views;
using Common.SmartePDSService;
namespace CommodityModule.ViewModels
{
    public partial class IndentWithoutPlannerViewModel : VMbase, IConfirmNavigationRequest, INavigationAware
    {
        #region Global Declaration
        /// <summary>
        /// Service agents created per view-model instance, so two open screens never share an agent
        /// object; the constructor calls Agent directly, and the other agents are held for later
        /// calls.
        /// </summary>
        Common.ServiceAgent.CommonWCFAgent.CommonWCFAgent AgentCommon = new Common.ServiceAgent.CommonWCFAgent.CommonWCFAgent();
        Common.ServiceAgent.MasterWCFAgent.MasterWCFagent Agent = new Common.ServiceAgent.MasterWCFAgent.MasterWCFagent();
        Common.ServiceAgent.FPSWCFAgent.FPSWCFAgent FPSAgent = new Common.ServiceAgent.FPSWCFAgent.FPSWCFAgent();

        Common.ServiceAgent.CommodityWCFAgent.CommodityWCFAgent AgentCommodity = new Common.ServiceAgent.CommodityWCFAgent.CommodityWCFAgent();
        /// <summary>
        /// Plain fields with no property wrapper, so changing them never reaches a binding; the
        /// three ids start at 0 and IsLoadPreData starts true.
        /// </summary>
        bool IsLoadPreData = true;
        int intPkIndentVendorId = 0;
        int intNavFPSHeaderId = 0;
        int intOfficeId = 0;
        /// <summary>
        /// Prism interaction request that a view can bind to in order to show a Confirmation
        /// dialog; it is readonly and is assigned only in the constructor, before any call that
        /// could need it.
        /// </summary>
        private readonly InteractionRequest<Confirmation> navigationInteractionRequest;
        private DateTime objDateTime;

        ucButtonControl objucButtonControl;
        ucWorkFlow objucWorkFlow;
        ucAttachment objucAttachment;
        ucTrack objucTrack;

        returndbmlIndentVendor objreturndbmlIndentVendorLocal;
        returndbmlIndentVendor objreturndbmlIndentVendor;
        int intWFSequence;
        cwIndentVendorSearchView objcwIndentVendorSearchView;
        IndentWithoutPlannerGOIPopUpWindowView objIndentWithoutPlannerGOIPopUpWindowView;

        /// <summary>
        /// Replacing this collection raises change notification, and adding or removing items
        /// notifies through ObservableCollection, so either style of update refreshes a bound grid.
        /// </summary>
        private ObservableCollection<dbmlGOIAllocationPaymentProcessView> _objdbmlGOIAllocationPaymentProcessView = new ObservableCollection<dbmlGOIAllocationPaymentProcessView>();
        public ObservableCollection<dbmlGOIAllocationPaymentProcessView> listGOIAllocationPaymentProcessView
        {
            get { return _objdbmlGOIAllocationPaymentProcessView; }
            set { _objdbmlGOIAllocationPaymentProcessView = value; RaisePropertyChanged("listGOIAllocationPaymentProcessView"); }
        }

        /// <summary>
        /// The setter stores the collection without raising change notification; a binding sees
        /// only changes made inside the current collection, not a new collection assigned here.
        /// </summary>
        private ObservableCollection<dbmlIndentPlannerDetailView> _dbmlIndentPlannerDetailView = new ObservableCollection<dbmlIndentPlannerDetailView>();
        public ObservableCollection<dbmlIndentPlannerDetailView> objdbmlIndentPlannerDetailView
        {
            get { return _dbmlIndentPlannerDetailView; }
            set { _dbmlIndentPlannerDetailView = value; }
        }

        private ObservableCollection<dbmlPaymentProcessDetailView> _objdbmlPaymentProcessDetailViewlist = new ObservableCollection<dbmlPaymentProcessDetailView>();
        public ObservableCollection<dbmlPaymentProcessDetailView> objdbmlPaymentProcessDetailViewlist
        {
            get { return _objdbmlPaymentProcessDetailViewlist; }
            set { _objdbmlPaymentProcessDetailViewlist = value; RaisePropertyChanged("objdbmlPaymentProcessDetailViewlist"); }
        }

        /// <summary>
        /// Kept separate from objdbmlPaymentProcessDetailViewlist and, unlike it, silent on
        /// assignment, so it suits data the view does not bind to directly.
        /// </summary>
        private ObservableCollection<dbmlPaymentProcessDetailView> _objdbmlPaymentProcessDetailViewGloballist = new ObservableCollection<dbmlPaymentProcessDetailView>();
        public ObservableCollection<dbmlPaymentProcessDetailView> objdbmlPaymentProcessDetailViewGloballist
        {
            get { return _objdbmlPaymentProcessDetailViewGloballist; }
            set { _objdbmlPaymentProcessDetailViewGloballist = value; }
        }



        private dbmlIndentVendorDetail _objdbmlIndentVendorDetailRow;
        public dbmlIndentVendorDetail objdbmlIndentVendorDetailRow
        {
            get { return _objdbmlIndentVendorDetailRow; }
            set { _objdbmlIndentVendorDetailRow = value; RaisePropertyChanged("objdbmlIndentVendorDetailRow"); }
        }
        /// <summary>
        /// Unlike most collections here it has no field initializer and is null until the
        /// constructor assigns a new collection near the end of its body.
        /// </summary>
        private ObservableCollection<dbmlIndentVendor> _objdbmlIndentVendor;
        public ObservableCollection<dbmlIndentVendor> objdbmlIndentVendor
        {
            get { return _objdbmlIndentVendor; }
            set { _objdbmlIndentVendor = value; }
        }
        /// <summary>
        /// Initialized here and then replaced by a fresh empty collection in the constructor, so
        /// the instance created here is discarded right after construction.
        /// </summary>
        private ObservableCollection<dbmlIndentVendor> _objdbmlIndentVendorForCancel = new ObservableCollection<dbmlIndentVendor>();
        public ObservableCollection<dbmlIndentVendor> objdbmlIndentVendorForCancel
        {
            get { return _objdbmlIndentVendorForCancel; }
            set { _objdbmlIndentVendorForCancel = value; }
        }

        private ObservableCollection<dbmlIndentVendorDetail> _objdbmlIndentVendorDetailForCancel = new ObservableCollection<dbmlIndentVendorDetail>();
        public ObservableCollection<dbmlIndentVendorDetail> objdbmlIndentVendorDetailForCancel
        {
            get { return _objdbmlIndentVendorDetailForCancel; }
            set { _objdbmlIndentVendorDetailForCancel = value; }
        }

        private ObservableCollection<dbmlIndentVendorDetail> _objdbmlIndentVendorDetail = new ObservableCollection<dbmlIndentVendorDetail>();
        public ObservableCollection<dbmlIndentVendorDetail> objdbmlIndentVendorDetail
        {
            get { return _objdbmlIndentVendorDetail; }
            set { _objdbmlIndentVendorDetail = value; RaisePropertyChanged("objdbmlIndentVendorDetail"); }
        }

        /// <summary>
        /// Silent on assignment, like the other global list; only in-place changes to the
        /// collection raise notifications.
        /// </summary>
        private ObservableCollection<dbmlIndentVendorDetail> _listGlobalIndentVendorDetail = new ObservableCollection<dbmlIndentVendorDetail>();
        public ObservableCollection<dbmlIndentVendorDetail> listGlobalIndentVendorDetail
        {
            get { return _listGlobalIndentVendorDetail; }
            set { _listGlobalIndentVendorDetail = value; }
        }

        /// <summary>
        /// The current header row being edited; the constructor sets it to a new empty
        /// dbmlIndentVendor so bindings never start against null.
        /// </summary>
        private dbmlIndentVendor _objdbmlIndentVendorRow;
        public dbmlIndentVendor objdbmlIndentVendorRow
        {
            get { return _objdbmlIndentVendorRow; }
            set { _objdbmlIndentVendorRow = value; RaisePropertyChanged("objdbmlIndentVendorRow"); }
        }

        private dbmlIndentVendor _objdbmlIndentVendorRowForCancel;
        public dbmlIndentVendor objdbmlIndentVendorRowForCancel
        {
            get { return _objdbmlIndentVendorRowForCancel; }
            set { _objdbmlIndentVendorRowForCancel = value; }
        }

        ObservableCollection<dbmlUOM> _objdbmlUOMList;
        public ObservableCollection<dbmlUOM> objdbmlUOMList
        {
            get { return _objdbmlUOMList; }
            set { _objdbmlUOMList = value; RaisePropertyChanged("objdbmlUOMList"); }
        }

        private ObservableCollection<dbmlSchemeCategoryView> _objdbmlSchemeCategoryView;
        public ObservableCollection<dbmlSchemeCategoryView> objdbmlSchemeCategoryView
        {
            get { return _objdbmlSchemeCategoryView; }
            set { _objdbmlSchemeCategoryView = value; }
        }

        /// <summary>
        /// The property name differs from its backing field, and the notification uses the property
        /// name objdbmlSchemeCategory, which is the name a binding must use.
        /// </summary>
        ObservableCollection<dbmlSchemeCategory> _objdbmlDistinctSchemeCategory;
        public ObservableCollection<dbmlSchemeCategory> objdbmlSchemeCategory
        {
            get { return _objdbmlDistinctSchemeCategory; }
            set { _objdbmlDistinctSchemeCategory = value; RaisePropertyChanged("objdbmlSchemeCategory"); }
        }

        private ObservableCollection<dbmlGodown> _objdbmlGodownList;
        public ObservableCollection<dbmlGodown> objdbmlGodownList
        {
            get { return _objdbmlGodownList; }
            set { _objdbmlGodownList = value; RaisePropertyChanged("objdbmlGodownList"); }
        }

        ObservableCollection<dbmlProperties> _objdbmlPropertyList;
        public ObservableCollection<dbmlProperties> objdbmlPropertyList
        {
            get { return _objdbmlPropertyList; }
            set { _objdbmlPropertyList = value; RaisePropertyChanged("objdbmlPropertyList"); }
        }

        private ObservableCollection<dbmlCommodity> _objdbmlCommodityList;
        public ObservableCollection<dbmlCommodity> objdbmlCommodityList
        {
            get { return _objdbmlCommodityList; }
            set { _objdbmlCommodityList = value; RaisePropertyChanged("objdbmlCommodityList"); }
        }
        private ObservableCollection<dbmlSchemeCategory> _objdbmlSchemeTypeList;
        public ObservableCollection<dbmlSchemeCategory> objdbmlSchemeTypeList
        {
            get { return _objdbmlSchemeTypeList; }
            set { _objdbmlSchemeTypeList = value; RaisePropertyChanged("objdbmlSchemeTypeList"); }
        }

        /// <summary>
        /// Starts as an empty collection rather than null, so a bound list shows nothing instead of
        /// failing before workflow data is loaded.
        /// </summary>
        private ObservableCollection<dbmlWorkFlow> _dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>();
        public ObservableCollection<dbmlWorkFlow> dbmlLstWorkFlow
        {
            get { return _dbmlLstWorkFlow; }
            set { _dbmlLstWorkFlow = value; RaisePropertyChanged("dbmlLstWorkFlow"); }
        }

        /// <summary>
        /// A List rather than an ObservableCollection: assigning a new list notifies bindings, but
        /// Add or Remove on the existing list does not.
        /// </summary>
        private List<ActivityStatus> _lstActivityStatus = new List<ActivityStatus>();
        public List<ActivityStatus> lstActivityStatus
        {
            get { return _lstActivityStatus; }
            set { _lstActivityStatus = value; RaisePropertyChanged("lstActivityStatus"); }
        }

        private ObservableCollection<dbmlBPWFElementLinkView> _objdbmlBPWFElementLinkView;

        public ObservableCollection<dbmlBPWFElementLinkView> objdbmlBPWFElementLinkView
        {
            get { return _objdbmlBPWFElementLinkView; }
            set { _objdbmlBPWFElementLinkView = value; }
        }

        private ObservableCollection<dbmlWorkFlowActivityView> _objdbmlWorkFlowActivityView;

        public ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityView
        {
            get { return _objdbmlWorkFlowActivityView; }
            set { _objdbmlWorkFlowActivityView = value; }
        }

        private ObservableCollection<dbmlBPWFElementLinkView> _objdbmlBPWFElementLinkViewForAdd;
        public ObservableCollection<dbmlBPWFElementLinkView> objdbmlBPWFElementLinkViewForAdd
        {
            get { return _objdbmlBPWFElementLinkViewForAdd; }
            set { _objdbmlBPWFElementLinkViewForAdd = value; }
        }

       
    

        /// <summary>
        /// Starts Hidden, which in WPF keeps the element's layout space while not drawing it,
        /// unlike Collapsed.
        /// </summary>
        private Visibility _DXVisibilityPayRef = Visibility.Hidden;
        public Visibility DXTabVisibilityPayRef
        {
            get { return _DXVisibilityPayRef; }
            set { _DXVisibilityPayRef = value; RaisePropertyChanged("DXTabVisibilityPayRef"); }
        }

       
      

        /// <summary>
        /// The enable and edit flags all start false, so these controls stay disabled until the
        /// code sets them.
        /// </summary>
        private bool _EnabledbtnGetGOIAllocation = false;
        public bool EnabledbtnGetGOIAllocation
        {
            get { return _EnabledbtnGetGOIAllocation; }
            set { _EnabledbtnGetGOIAllocation = value; RaisePropertyChanged("EnabledbtnGetGOIAllocation"); }
        }

        private bool _AllowEditingGOIPopup = false;
        public bool AllowEditingGOIPopup
        {
            get { return _AllowEditingGOIPopup; }
            set { _AllowEditingGOIPopup = value; RaisePropertyChanged("AllowEditingGOIPopup"); }
        }

        /// <summary>
        /// Nullable so an unset date can be told apart from a real one; null means no date has been
        /// chosen.
        /// </summary>
        private DateTime? _dtFromDate;
        public DateTime? FromDate
        {
            get { return _dtFromDate; }
            set { _dtFromDate = value; RaisePropertyChanged("FromDate"); }
        }
        private DateTime? _dtToDate;
        public DateTime? ToDate
        {
            get { return _dtToDate; }
            set { _dtToDate = value; RaisePropertyChanged("ToDate"); }
        }

        /// <summary>
        /// Starts as an empty string, not null, so string operations on it need no null check
        /// before the user types.
        /// </summary>
        private string _txtHeaderSearch = "";
        public string txtHeaderSearch
        {
            get { return _txtHeaderSearch; }
            set { _txtHeaderSearch= value; RaisePropertyChanged("txtHeaderSearch"); }
        }

        private bool _EnabledbtnGetCommodityDetail = false;
        public bool EnabledbtnGetCommodityDetail
        {
            get { return _EnabledbtnGetCommodityDetail; }
            set { _EnabledbtnGetCommodityDetail = value; RaisePropertyChanged("EnabledbtnGetCommodityDetail"); }
        }

        private bool _EnableControlScheme = false;
        public bool EnableControlScheme
        {
            get { return _EnableControlScheme; }
            set { _EnableControlScheme = value; RaisePropertyChanged("EnableControlScheme"); }
        }

        private bool _EnableControlEdit = false;
        public bool EnableControlEdit
        {
            get { return _EnableControlEdit; }
            set { _EnableControlEdit = value; RaisePropertyChanged("EnableControlEdit"); }
        }
        /// <summary>
        /// Private and not bindable; it holds a GridControl created together with the view model
        /// until another grid is assigned.
        /// </summary>
        private GridControl _Propgrd = new GridControl();
        private GridControl propGrd
        {
            get { return _Propgrd; }
            set { _Propgrd = value; }
        }

        private bool _AllowGridEdit = false;
        public bool AllowGridEdit
        {
            get { return _AllowGridEdit; }
            set { _AllowGridEdit = value; RaisePropertyChanged("AllowGridEdit"); }
        }

        private bool _EnableControl = false;
        public bool EnableControl
        {
            get { return _EnableControl; }
            set { _EnableControl = value; RaisePropertyChanged("EnableControl"); }
        }

        /// <summary>
        /// A grid row handle stored without notification; it starts at 0.
        /// </summary>
        int _intRowHandle = 0;
        public int intRowHandle
        {
            get { return _intRowHandle; }
            set { _intRowHandle = value; }
        }

        /// <summary>
        /// Uses the expression form of RaisePropertyChanged, so the raised name comes from the
        /// property itself and follows a rename.
        /// </summary>
        private int _businessProcessId;
        public int BusinessProcessId
        {
            get { return _businessProcessId; }
            set { _businessProcessId = value; RaisePropertyChanged(() => BusinessProcessId); }
        }

        /// <summary>
        /// Set true first in the constructor, so a busy indicator bound to it is already showing
        /// while the service requests are running.
        /// </summary>
        private bool _isBusy = false;
        public bool isBusy
        {
            get { return _isBusy; }
            set { _isBusy = value; RaisePropertyChanged("isBusy"); }
        }

        private string _ViewTitle = "";
        public string ViewTitle
        {
            get { return _ViewTitle; }
            set { _ViewTitle = value; RaisePropertyChanged("ViewTitle"); }
        }

        /// <summary>
        /// Operation text and add or edit flags held as plain fields; the operation starts empty
        /// and both flags start false.
        /// </summary>
        string strSubmitOperation = string.Empty;
        bool IsAddHeader = false;
        bool IsEditHeader = false;

        /// <summary>
        /// Read once from SecurityInfoClient.DateFormat when the view model is created; a later
        /// change to that source does not reach here unless this property is assigned again.
        /// </summary>
        private string _dateFormat = SecurityInfoClient.DateFormat;
        public string dateFormat
        {
            get { return _dateFormat; }
            set { _dateFormat = value; RaisePropertyChanged("dateFormat"); }
        }

        int intBusinessProcessId;
        /// <summary>
        /// The setter raises the change and then calls BindWorkFlow, so every assignment, including
        /// one with the same value, runs BindWorkFlow again.
        /// </summary>
        private int? _ActionId;
        public int? ActionId
        {
            set { _ActionId = value; RaisePropertyChanged("ActionId"); BindWorkFlow(); }
            get { return _ActionId; }
        }

        private int? _WorkFlowId;
        public int? WorkFlowId
        {
            set { _WorkFlowId = value; RaisePropertyChanged("WorkFlowId"); }
            get { return _WorkFlowId; }
        }

        private string _Remark = string.Empty;
        public string Remark
        {
            set { _Remark = value; RaisePropertyChanged("Remark"); }
            get { return _Remark; }
        }

        ucSubmitWindow objucSubmitWindow;
        ucChangeStatusWindow objucChangeStatusWindow;

        private bool _EnabledWF = false;
        public bool EnabledWF
        {
            get { return _EnabledWF; }
            set
            {
                _EnabledWF = value;
                RaisePropertyChanged("EnabledWF");
            }
        }

        /// <summary>
        /// Untyped WCF Data Services queries exposed without notification, so a view bound to them
        /// sees only the query present when the binding first reads the property.
        /// </summary>
        private DataServiceQuery _DSQueryVendor;
        public DataServiceQuery DSQueryVendor
        {
            get { return _DSQueryVendor; }
            set { _DSQueryVendor = value; }
        }

        private DataServiceQuery _DSQueryIndentPlanner;
        public DataServiceQuery DSQueryIndentPlanner
        {
            get { return _DSQueryIndentPlanner; }
            set { _DSQueryIndentPlanner = value; }
        }

        ObservableCollection<dbmlWorkFlow> _objdbmlWorkFlow;
        public ObservableCollection<dbmlWorkFlow> objdbmlWorkFlow
        {
            get { return _objdbmlWorkFlow; }
            set { _objdbmlWorkFlow = value; }
        }

        /// <summary>
        /// Data service context held with the queries; it has no initializer and stays null until
        /// assigned.
        /// </summary>
        DataServiceContext _DSClient;
        public DataServiceContext DSClient
        {
            get { return _DSClient; }
            set { _DSClient = value; }
        }

        /// <summary>
        /// Unlike the other query properties, assigning this one raises change notification.
        /// </summary>
        private DataServiceQuery _DSQueryPaymentType;
        public DataServiceQuery DSQueryPaymentType
        {
            get { return _DSQueryPaymentType; }
            set { _DSQueryPaymentType = value; RaisePropertyChanged("DSQueryPaymentType"); }
        }

        /// <summary>
        /// Typed queries over the data service entity types, held privately with no property
        /// wrappers.
        /// </summary>
        private DataServiceQuery<Common.WCFDataServiceRefrence.edmxPropertyView> _DSQueryPaymentStatus;
        private DataServiceQuery<Common.WCFDataServiceRefrence.edmxSchemeCategoryView> _DSQuerySchmeCategory;
        private DataServiceQuery<Common.WCFDataServiceRefrence.edmxPropertyView> _DSQueryAllocationType;

        private ObservableCollection<dbmlCommodityCategory> _objdbmlCommodityCategory;

      

        /// <summary>
        /// Month and year list initialized empty and held privately, with no property for binding.
        /// </summary>
        ObservableCollection<dbmlMonthYear> _objdbmlMonthYearList = new ObservableCollection<dbmlMonthYear>();

        private int? _HoldActionId;
        private string _HoldRemark = string.Empty;
        private bool _confirmNavigation;

        #endregion


        #region Constructor

        /// <summary>
        /// Starts loads and builds empty working state. Every step runs inside one try block, so a
        /// failure in any step skips the steps after it.
        /// </summary>
        public IndentWithoutPlannerViewModel(IDataService dataService, IEventAggregator eventAggregator, IRegionManager regionManager)
        {
            try
            {
                // Set before any request starts so the busy state covers all of them.
                this.isBusy = true;
                navigationInteractionRequest = new InteractionRequest<Confirmation>();
                this.PropertyGetByPropertyTypeId();
                this.IndentPlannerGetApproved();
                this.PaymentStatusPropertyGetByPropertyTypeId();
                // Each agent call gets an EventHandler for its Completed event, so the constructor
                // returns before results arrive and the handlers deal with the data.
                Agent.CommodityGetAll(new EventHandler<CommodityGetAllCompletedEventArgs>(CommodityGetAllCompleted));
                Agent.GodownGetAll(new EventHandler<GodownGetAllCompletedEventArgs>(GodownGetAllCompleted));
                // The scheme category property id comes from CommonHardCodeFunctions rather than
                // from a field of this class.
                Agent.DistinctSchemeCategoryGetBySchemePropertyId(CommonHardCodeFunctions.GetSelfSchemeCategoryPropertyId(), new EventHandler<DistinctSchemeCategoryGetBySchemePropertyIdCompletedEventArgs>(DistinctSchemeCategoryGetBySchemePropertyIdCompleted));
                this.GetVendorRegistrationRecord();
                this.SchmeCategoryGetBySchmeCategoryPropertyId();
                Agent.UOMGetAll(new EventHandler<UOMGetAllCompletedEventArgs>(UOMGetAllCompleted));
                this.CreateCalander();
                // Working objects are created after the requests start, so bindings begin with an
                // empty header row, an empty detail list and empty cancel copies.
                objdbmlIndentVendorRow = new dbmlIndentVendor();
                objdbmlIndentVendorDetail = new ObservableCollection<dbmlIndentVendorDetail>();
                objdbmlIndentVendorDetailRow = new dbmlIndentVendorDetail();
                objdbmlIndentVendorForCancel = new ObservableCollection<dbmlIndentVendor>();
                objdbmlIndentVendorRowForCancel = new dbmlIndentVendor();
                objdbmlIndentVendor = new ObservableCollection<dbmlIndentVendor>();
            }
            catch (Exception ex)
            {
                // Reports the error with the assembly name, the type name and the method name;
                // inside a constructor MethodBase.GetCurrentMethod().Name is ".ctor", so the
                // message names the constructor that way.
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion
    }
}
