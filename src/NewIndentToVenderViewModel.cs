/*
 * Runs a Prism view model for a screen that creates, edits, deletes, prints and moves through an
 * approval workflow an indent-to-vendor document: a header row plus detail rows keyed by
 * commodity, category and godown, with quantity, rate and amount. The constructor starts the
 * lookup loads. OnNavigatedTo takes the business process id and an optional document id from the
 * navigation parameters, then builds the commands. The view's child controls (button bar,
 * workflow, attachment, track, submit and change-status windows, search window, report viewer)
 * hand themselves over through load commands and are kept in fields that later methods assume are
 * already set. A document is read through IndentVendorGetByIndentVendorIdCompleted, which loads
 * element rights and then calls SetSearchedDocument to fill the screen and set the buttons from
 * the current workflow activity. Workflow actions post activity rows, and strSubmitOperation tells
 * the insert callback which follow-up to run.
 */
#region Namespaces

using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;

using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using GalaSoft.MvvmLight.Command;

using System.Data.Services.Client;
using System.ComponentModel;
using System.Windows.Input;

using System.Windows;
using System.Windows.Controls;

using System.Reflection;


using System.IO;


using Common;
using Common.CustomControls;
using CommodityModule.Services;
using DevExpress.Xpf.Grid;
using DevExpress.Data.Async.Helpers;
using Common.SmartePDSService;
using Common.WCFDataServiceRefrence;
using Microsoft.Windows.Controls;
using GalaSoft.MvvmLight.Messaging;
using Common.ServiceAgent.MasterWCFAgent;
using DevExpress.Xpf.Editors;


using Common.ServiceAgent.FPSWCFAgent;
using Microsoft.Practices.Prism.Events;
using Common.ServiceAgent.CommodityWCFAgent;
using Common.ServiceAgent.CommonWCFAgent;
using ChildWindow = CommodityModule.ChildWindow;
#endregion

namespace CommodityModule.ViewModels
{
    /// <summary>
    /// Implements IConfirmNavigationRequest and INavigationAware, so Prism region navigation asks
    /// this instance whether to leave (ConfirmNavigationRequest), whether to reuse it
    /// (IsNavigationTarget) and hands it the navigation parameters (OnNavigatedTo).
    /// </summary>
    public class NewIndentToVenderViewModel : VMbase, IConfirmNavigationRequest, INavigationAware
    {

        #region Declaration
        /// <summary>
        /// Used only to insert and edit workflow activity rows; both calls answer through callbacks
        /// in the Service Callbacks region.
        /// </summary>
        CommonWCFAgent AgentCommon = new CommonWCFAgent();

        /// <summary>
        /// Created once in the constructor and raised by ConfirmNavigationRequest; the view binds
        /// to it through NavigationInteractionRequest.
        /// </summary>
        private readonly InteractionRequest<Confirmation> navigationInteractionRequest;

        /// <summary>
        /// Serves the lookups, the server date, the workflow steps, the data-service client and the
        /// synchronous element-rights calls that decide which buttons and attachments the user may
        /// use.
        /// </summary>
        MasterWCFagent Agent = new MasterWCFagent();

        /// <summary>
        /// Used here only to build the approved vendor registration query in
        /// GetVendorRegistrationRecord.
        /// </summary>
        FPSWCFAgent FPSAgent = new FPSWCFAgent();

        /// <summary>
        /// Serves the document itself: load, insert, edit and delete, commodity rates, planner
        /// details, payment rows and the scheme and category lists of BusinessProcessWise.
        /// </summary>
        CommodityWCFAgent AgentCommodity = new CommodityWCFAgent();

        /// <summary>
        /// Starts true and is set to false by the first SetSearchedDocument call.
        /// </summary>
        private bool IsLoadPreData = true;
        /// <summary>
        /// Key of the document on screen. It is set by a grid double-click in the search window and
        /// by each loaded document, and it is what delete, the edit reload and the attachment
        /// lookups send.
        /// </summary>
        private int intPkIndentVendorId = 0;

        /// <summary>
        /// Server date read in InitializeCommands; oncmdSave stamps it into the create and update
        /// dates, so a save carries the date of the last navigation, not the moment of saving.
        /// </summary>
        DateTime objDateTime;
        /// <summary>
        /// Document id taken from the DocId navigation parameter; zero means no document is waiting
        /// to be opened. GetIndentToVenderGetByAKcId resets it once the load is requested.
        /// </summary>
        private int intNavFPSHeaderId = 0;

        /// <summary>
        /// Office of the document, taken from a selected search row or from the logged-in user when
        /// a navigated document is opened.
        /// </summary>
        int intOfficeId = 0;
        /// <summary>
        /// Child controls from the view. Each is stored the first time its load command fires, and
        /// methods such as AddSettings, ClearAll and SetSearchedDocument call into them without
        /// checking for null.
        /// </summary>
        ucButtonControl objucButtonControl;
        ucWorkFlow objucWorkFlow;
        ucAttachment objucAttachment;

        ucTrack objucTrack;
        ucSubmitWindow objucSubmitWindow;
        ucChangeStatusWindow objucChangeStatusWindow;

        /// <summary>
        /// Raw result of the latest load call, kept even when its status is not success;
        /// oncmdCancel and SetSearchedDocument read it.
        /// </summary>
        returndbmlIndentVendor objreturndbmlIndentVendorLocal;
        /// <summary>
        /// Document currently shown. On a successful load it is the same object as the local
        /// result; oncmdSave replaces it with the outgoing edit package before the server answers.
        /// </summary>
        returndbmlIndentVendor objreturndbmlIndentVendor;
        /// <summary>
        /// Sequence number of the workflow step the document is on. oncmdSubmit computes it, and
        /// BindWorkFlow uses it to find the next, earlier or same step.
        /// </summary>
        int intWFSequence;


        # region ObservableCollection

        /// <summary>
        /// Planner detail rows fetched by oncmdbtnGetCommodtyDetail; the planner callback copies
        /// them into new indent detail rows.
        /// </summary>
        private ObservableCollection<dbmlIndentPlannerDetailView> _dbmlIndentPlannerDetailView = new ObservableCollection<dbmlIndentPlannerDetailView>();

        /// <summary>
        /// Payment rows bound to the payment grid. The global list is a copy taken in
        /// SetSearchedDocument.
        /// </summary>
        private ObservableCollection<dbmlPaymentProcessDetailView> _objdbmlPaymentProcessDetailViewlist = new ObservableCollection<dbmlPaymentProcessDetailView>();
        private ObservableCollection<dbmlPaymentProcessDetailView> _objdbmlPaymentProcessDetailViewGloballist = new ObservableCollection<dbmlPaymentProcessDetailView>();


        /// <summary>
        /// Copies of the loaded header list and detail rows, taken in SetSearchedDocument;
        /// oncmdCancel copies them back when an edit is abandoned.
        /// </summary>
        private ObservableCollection<dbmlIndentVendor> _objdbmlIndentVendorForCancel = new ObservableCollection<dbmlIndentVendor>();
        private ObservableCollection<dbmlIndentVendorDetail> _objdbmlIndentVendorDetailForCancel = new ObservableCollection<dbmlIndentVendorDetail>();
        /// <summary>
        /// Detail rows of the grid. Save sends this collection as it stands, and row validation
        /// checks it for duplicates.
        /// </summary>
        private ObservableCollection<dbmlIndentVendorDetail> _objdbmlIndentVendorDetail = new ObservableCollection<dbmlIndentVendorDetail>();

        ChildWindow.cwIndentVendorSearchView objcwIndentVendorSearchView;
        ucReportViewerView objucReportViewerView;

        /// <summary>
        /// Detail row selected in the grid; bbtnDeleteFun removes this row from the detail
        /// collection.
        /// </summary>
        dbmlIndentVendorDetail _objdbmlIndentVendorDetailRow;
        ObservableCollection<dbmlIndentVendor> _objdbmlIndentVendor;

        dbmlIndentVendor _objdbmlIndentVendorRow;
        /// <summary>
        /// Copy of the detail rows as they were at the last rate lookup. oncmdHiddenEditor compares
        /// an edited row against it to decide whether the commodity or category really changed and
        /// a new rate must be fetched.
        /// </summary>
        private ObservableCollection<dbmlIndentVendorDetail> _listIndentVendorDetailBkp = new ObservableCollection<dbmlIndentVendorDetail>();
        dbmlIndentVendor _objdbmlIndentVendorRowForCancel;

        /// <summary>
        /// Lookup lists for the grid and header editors, each filled by its own asynchronous
        /// callback and null until that callback succeeds.
        /// </summary>
        ObservableCollection<dbmlUOM> _objdbmlUOMList;
        
        ObservableCollection<dbmlSchemeCategoryView> _objdbmlSchemeCategoryView;
        ObservableCollection<dbmlSchemeCategory> _objdbmlDistinctSchemeCategory;
        ObservableCollection<dbmlGodown> _objdbmlGodownList;
        ObservableCollection<dbmlProperties> _objdbmlPropertyList;
        ObservableCollection<dbmlCommodity> _objdbmlCommodityList;
        ObservableCollection<dbmlSchemeCategory> _objdbmlSchemeTypeList;

        /// <summary>
        /// Steps offered in the submit window, rebuilt by BindWorkFlow each time an action is
        /// chosen.
        /// </summary>
        ObservableCollection<dbmlWorkFlow> _dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>();
        /// <summary>
        /// Actions offered in the submit or change-status window, chosen by the step type in
        /// oncmdSubmit or set to the hold list in oncmdChangeStatus.
        /// </summary>
        List<ActivityStatus> _lstActivityStatus = new List<ActivityStatus>();

        /// <summary>
        /// Element rights for the step the document is on; IsRightsForEdit and the attachment
        /// checks search it by element id.
        /// </summary>
        private ObservableCollection<dbmlBPWFElementLinkView> _objdbmlBPWFElementLinkView;
        /// <summary>
        /// Workflow activity rows of the document. Every workflow decision reads only the first
        /// row: its WorkFlowId, StatusPropertyId and UserId.
        /// </summary>
        private ObservableCollection<dbmlWorkFlowActivityView> _objdbmlWorkFlowActivityView;

        /// <summary>
        /// Element rights at the first workflow step, loaded once with the steps and read only by
        /// IsRightsForAdd.
        /// </summary>
        private ObservableCollection<dbmlBPWFElementLinkView> _objdbmlBPWFElementLinkViewForAdd;

        #endregion

        /// <summary>
        /// Header text of the search window, set in oncmdGDLoadSearch.
        /// </summary>
        string _txtHeaderSearch = "";

        DateTime? _dtFromDate;
        DateTime? _dtToDate;
        int _businessProcessId = 0;
        /// <summary>
        /// Business process id from the navigation parameter; the service calls, the rights checks
        /// and the 1095 branches read this field.
        /// </summary>
        int intBusinessProcessId = 0;

        /// <summary>
        /// Enable flags bound by the view; AddSettings and oncmdEdit turn them on, and
        /// DisableControl turns them off.
        /// </summary>
        bool _EnabledbtnGetCommodityDetail = false;
        bool _EnableControlScheme = false;
        bool _EnableControlEdit = false;

        /// <summary>
        /// Starts as an empty GridControl, so the grid handlers have a non-null grid before
        /// oncmdGrdLoaded supplies the real one.
        /// </summary>
        GridControl _Propgrd = new GridControl();
        #endregion

        /// <summary>
        /// The three injected services are not kept. Most Agent calls here return at once and fill
        /// their lists in callbacks, so those lists stay null until the server answers. The
        /// data-service queries and CreateCalander run synchronously.
        /// </summary>
        public NewIndentToVenderViewModel(IDataService dataService, IEventAggregator eventAggregator, IRegionManager regionManager)
        {
            try
            {
                // Left on until OnNavigatedTo clears it at the end of navigation.
                isBusy = true;
                navigationInteractionRequest = new InteractionRequest<Confirmation>();
                PropertyGetByPropertyTypeId();
                IndentPlannerGetApproved();
                PaymentStatusPropertyGetByPropertyTypeId();
                // The commodity list is requested again on every search in oncmdSearch.
                Agent.CommodityGetAll(CommodityGetAllCompleted);
                Agent.GodownGetAll(GodownGetAllCompleted);
                Agent.DistinctSchemeCategoryGetBySchemePropertyId(CommonHardCodeFunctions.GetSelfSchemeCategoryPropertyId(), DistinctSchemeCategoryGetBySchemePropertyIdCompleted);
                GetVendorRegistrationRecord();
                SchmeCategoryGetBySchmeCategoryPropertyId();
                Agent.UOMGetAll(UOMGetAllCompleted);
                CreateCalander();

                // Empty header, detail and cancel-copy objects, so bindings have non-null sources
                // before any document is loaded.
                objdbmlIndentVendorRow = new dbmlIndentVendor();
                objdbmlIndentVendorDetail = new ObservableCollection<dbmlIndentVendorDetail>();
                objdbmlIndentVendorDetailRow = new dbmlIndentVendorDetail();
                objdbmlIndentVendorForCancel = new ObservableCollection<dbmlIndentVendor>();
                objdbmlIndentVendorRowForCancel = new dbmlIndentVendor();
                objdbmlIndentVendor = new ObservableCollection<dbmlIndentVendor>();

                // Only the two report commands exist after construction; every other command stays
                // null until InitializeCommands runs from OnNavigatedTo.
                cmdReportViewerLoad = new RelayCommand<RoutedEventArgs>(oncmdReportViewerLoad);
                cmdPrint = new DelegateCommand<object>(oncmdPrint);
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }


        private bool _IsEnabledPrint = true;

        public bool IsEnabledPrint
        {
            get { return _IsEnabledPrint; }
            set
            {
                _IsEnabledPrint = value;
                RaisePropertyChanged("IsEnabledPrint");
            }
        } 

        #region Report
        /// <summary>
        /// Prints the loaded document through the report viewer the view handed over in
        /// oncmdReportViewerLoad, using the report name and the document id.
        /// </summary>
        private void oncmdPrint(object obj)
        {
            try
            {
                // An unsaved or empty header has IndentVendorId 0, so nothing is printed until a
                // document has been saved or opened.
                if (objdbmlIndentVendorRow == null || objdbmlIndentVendorRow.IndentVendorId < 1)
                {
                    return;
                }
                objucReportViewerView.ReportSetting("rptIndentToVendorNew", Convert.ToInt32(objdbmlIndentVendorRow.IndentVendorId));
                objucReportViewerView.ShowHandlerDialog();
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        public RelayCommand<RoutedEventArgs> cmdReportViewerLoad { get; private set; }
        public ICommand cmdPrint { get; private set; }
        /// <summary>
        /// Keeps the first ucReportViewerView raised by the view; later load events are ignored
        /// once one is stored.
        /// </summary>
        private void oncmdReportViewerLoad(RoutedEventArgs obj)
        {
            if (obj != null)
            {
                if (objucReportViewerView == null && obj.OriginalSource is ucReportViewerView)
                {
                    objucReportViewerView = (ucReportViewerView)obj.OriginalSource;
                }
            }
        }
        #endregion


        #region Properties

       

        /// <summary>
        /// This setter raises no PropertyChanged, like several others here, so a binding keeps the
        /// collection it first read when ClearAll or a callback assigns a new one.
        /// </summary>
        public ObservableCollection<dbmlIndentPlannerDetailView> objdbmlIndentPlannerDetailView
        {
            get { return _dbmlIndentPlannerDetailView; }
            set { _dbmlIndentPlannerDetailView = value; }
        }

        public ObservableCollection<dbmlPaymentProcessDetailView> objdbmlPaymentProcessDetailViewlist
        {
            get { return _objdbmlPaymentProcessDetailViewlist; }
            set 
            { 
                _objdbmlPaymentProcessDetailViewlist = value;
                RaisePropertyChanged("objdbmlPaymentProcessDetailViewlist");
            }
        }

        /// <summary>
        /// Filled by copying the payment rows in SetSearchedDocument.
        /// </summary>
        public ObservableCollection<dbmlPaymentProcessDetailView> objdbmlPaymentProcessDetailViewGloballist
        {
            get { return _objdbmlPaymentProcessDetailViewGloballist; }
            set
            {
                _objdbmlPaymentProcessDetailViewGloballist = value;
            }
        }

        /// <summary>
        /// Bound to the grid's selected row. oncmdAdd also puts a preset row here that is not part
        /// of the detail collection.
        /// </summary>
        public dbmlIndentVendorDetail objdbmlIndentVendorDetailRow
        {
            get { return _objdbmlIndentVendorDetailRow; }
            set
            {
                _objdbmlIndentVendorDetailRow = value;
                RaisePropertyChanged("objdbmlIndentVendorDetailRow");
            }
        }

        /// <summary>
        /// Header list of the loaded document; oncmdCancel restores it from the cancel copy and
        /// takes its first item as the header again.
        /// </summary>
        public ObservableCollection<dbmlIndentVendor> objdbmlIndentVendor
        {
            get { return _objdbmlIndentVendor; }
            set { _objdbmlIndentVendor = value; }
        }

        public ObservableCollection<dbmlIndentVendor> objdbmlIndentVendorForCancel
        {
            get { return _objdbmlIndentVendorForCancel; }
            set { _objdbmlIndentVendorForCancel = value; }
        }

        public ObservableCollection<dbmlIndentVendorDetail> objdbmlIndentVendorDetailForCancel
        {
            get { return _objdbmlIndentVendorDetailForCancel; }
            set { _objdbmlIndentVendorDetailForCancel = value; }
        }
        public ObservableCollection<dbmlIndentVendorDetail> objdbmlIndentVendorDetail
        {
            get { return _objdbmlIndentVendorDetail; }
            set
            {
                _objdbmlIndentVendorDetail = value;
                RaisePropertyChanged("objdbmlIndentVendorDetail");
            }
        }

        /// <summary>
        /// Cleared by oncmdAdd, refreshed by oncmdHiddenEditor after a rate lookup and by
        /// SetSearchedDocument after a load.
        /// </summary>
        public ObservableCollection<dbmlIndentVendorDetail> listIndentVendorDetailBkp
        {
            get { return _listIndentVendorDetailBkp; }
            set { _listIndentVendorDetailBkp = value; }
        }

        /// <summary>
        /// Header bound to the form. ClearAll and the constructor put in an empty instance, and a
        /// loaded document puts in its first header row.
        /// </summary>
        public dbmlIndentVendor objdbmlIndentVendorRow
        {
            get { return _objdbmlIndentVendorRow; }
            set
            {
                _objdbmlIndentVendorRow = value;
                RaisePropertyChanged("objdbmlIndentVendorRow");
            }
        }
        
       
       
        public dbmlIndentVendor objdbmlIndentVendorRowForCancel
        {
            get { return _objdbmlIndentVendorRowForCancel; }
            set { _objdbmlIndentVendorRowForCancel = value; }
        }

        public ObservableCollection<dbmlUOM> objdbmlUOMList
        {
            get { return _objdbmlUOMList; }
            set
            {
                _objdbmlUOMList = value;
                RaisePropertyChanged("objdbmlUOMList");
            }
        }

        public ObservableCollection<dbmlSchemeCategoryView> objdbmlSchemeCategoryView
        {
            get { return _objdbmlSchemeCategoryView; }
            set { _objdbmlSchemeCategoryView = value; }
        }

        /// <summary>
        /// Backed by the field of distinct scheme categories and filled only for business process
        /// 1095; oncmdAdd and oncmdEdit take the SchemeTypeId of its first item as the header
        /// scheme.
        /// </summary>
        public ObservableCollection<dbmlSchemeCategory> objdbmlSchemeCategory
        {
            get { return _objdbmlDistinctSchemeCategory; }
            set { _objdbmlDistinctSchemeCategory = value;
            RaisePropertyChanged("objdbmlSchemeCategory");
            }
        }

        public ObservableCollection<dbmlGodown> objdbmlGodownList
        {
            get { return _objdbmlGodownList; }
            set
            {
                _objdbmlGodownList = value;
                RaisePropertyChanged("objdbmlGodownList");
            }
        }
        public ObservableCollection<dbmlProperties> objdbmlPropertyList
        {
            get { return _objdbmlPropertyList; }
            set
            {
                _objdbmlPropertyList = value;
                RaisePropertyChanged("objdbmlPropertyList");
            }
        }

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
         /// Scheme types loaded by the constructor through
         /// DistinctSchemeCategoryGetBySchemePropertyIdCompleted.
         /// </summary>
         public ObservableCollection<dbmlSchemeCategory> objdbmlSchemeTypeList
        {
            get { return _objdbmlSchemeTypeList; }
            set
            {
                _objdbmlSchemeTypeList = value;
                RaisePropertyChanged("objdbmlSchemeTypeList");
            }
        }
        public ObservableCollection<dbmlWorkFlow> dbmlLstWorkFlow
        {
            get { return _dbmlLstWorkFlow; }
            set
            {
                _dbmlLstWorkFlow = value;
                RaisePropertyChanged("dbmlLstWorkFlow");
            }
        }

        public List<ActivityStatus> lstActivityStatus
        {
            get { return _lstActivityStatus; }
            set
            {
                _lstActivityStatus = value;
                RaisePropertyChanged("lstActivityStatus");
            }
        }
 

        public ObservableCollection<dbmlBPWFElementLinkView> objdbmlBPWFElementLinkView
        {
            get { return _objdbmlBPWFElementLinkView; }
            set { _objdbmlBPWFElementLinkView = value; }
        }

        public ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityView
        {
            get { return _objdbmlWorkFlowActivityView; }
            set { _objdbmlWorkFlowActivityView = value; }
        }

        public ObservableCollection<dbmlBPWFElementLinkView> objdbmlBPWFElementLinkViewForAdd
        {
            get { return _objdbmlBPWFElementLinkViewForAdd; }
            set { _objdbmlBPWFElementLinkViewForAdd = value; }
        }
       
        public DateTime? FromDate
        {
            get { return _dtFromDate; }
            set
            {
                _dtFromDate = value;
                RaisePropertyChanged("FromDate");
            }
        }

        public DateTime? ToDate
        {
            get { return _dtToDate; }
            set
            {
                _dtToDate = value;
                RaisePropertyChanged("ToDate");
            }
        }

        public string txtHeaderSearch
        {
            get { return _txtHeaderSearch; }
            set
            {
                _txtHeaderSearch = value;
                RaisePropertyChanged("txtHeaderSearch");
            }
        }

        public bool EnabledbtnGetCommodityDetail
        {
            get { return _EnabledbtnGetCommodityDetail; }
            set
            {
                _EnabledbtnGetCommodityDetail = value;
                RaisePropertyChanged("EnabledbtnGetCommodityDetail");
            }
        }
       

        public bool EnableControlScheme
        {
            get { return _EnableControlScheme; }
            set
            {
                _EnableControlScheme = value;
                RaisePropertyChanged("EnableControlScheme");
            }
        }

        public bool EnableControlEdit
        {
            get { return _EnableControlEdit; }
            set
            {
                _EnableControlEdit = value;
                RaisePropertyChanged("EnableControlEdit");
            }
        }

        /// <summary>
        /// Grid used by the validation, key and editor handlers; set by oncmdGrdLoaded and replaced
        /// by the grid that raises row validation.
        /// </summary>
        GridControl propGrd
        {
            get { return _Propgrd; }
            set { _Propgrd = value; }
        }

        private bool _AllowGridEdit = false;

        /// <summary>
        /// Bound to the grid's edit permission: on in add and edit mode, off in DisableControl and
        /// while the search window is open.
        /// </summary>
        public bool AllowGridEdit
        {
            get { return _AllowGridEdit; }
            set
            {
                _AllowGridEdit = value;
                RaisePropertyChanged("AllowGridEdit");
            }
        }

       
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

        /// <summary>
        /// Decreased by bbtnDeleteFun after each confirmed removal.
        /// </summary>
        public int intRowHandle { get; set; }

        #region Control Common Properties
        public int BusinessProcessId
        {
            get { return _businessProcessId; }
            set
            {
                _businessProcessId = value;
                base.RaisePropertyChanged(() => BusinessProcessId);
            }
        }
        private bool _isBusy = false;
        /// <summary>
        /// Drives the busy indicator. Long calls set it on, and their callbacks or error paths set
        /// it off again.
        /// </summary>
        public bool isBusy
        {
            get
            {
                return _isBusy;
            }
            set
            {
                _isBusy = value;
                RaisePropertyChanged("isBusy");
            }
        }
        private string _ViewTitle = "";
        /// <summary>
        /// Built in OnNavigatedTo from the business process entry or from the navigation
        /// parameters.
        /// </summary>
        public string ViewTitle
        {
            get
            {
                return _ViewTitle;
            }
            set
            {
                _ViewTitle = value;
                RaisePropertyChanged("ViewTitle");
            }
        }
        /// <summary>
        /// Names the workflow operation in flight ("changestatus", "accept", "release" or "submit")
        /// so WorkFlowActivityInsertCompleted knows which window to close and which button state to
        /// apply.
        /// </summary>
        private string strSubmitOperation = string.Empty;
        /// <summary>
        /// Mode flags. Add and edit are set one at a time, and both false means the document is
        /// read-only; save, cancel and the edit-value handlers branch on them.
        /// </summary>
        bool IsAddHeader = false;
        bool IsEditHeader = false;

        string _dateFormat = SecurityInfoClient.DateFormat;
        public string dateFormat
        {
            get { return _dateFormat; }
            set
            {
                _dateFormat = value;
                RaisePropertyChanged("dateFormat");
            }
        }


        private int? _ActionId = null;

        /// <summary>
        /// Setting an action also calls BindWorkFlow, so choosing an action in the submit window at
        /// once rebuilds the step list and may preselect WorkFlowId.
        /// </summary>
        public int? ActionId
        {
            get { return _ActionId; }
            set
            {
                _ActionId = value;
                RaisePropertyChanged("ActionId");
                BindWorkFlow();
            }
        }

        private int? _WorkFlowId = null;

        /// <summary>
        /// Target step for a submit; oncmdSubmitDoc writes it into the new activity rows.
        /// </summary>
        public int? WorkFlowId
        {
            get { return _WorkFlowId; }
            set
            {
                _WorkFlowId = value;
                RaisePropertyChanged("WorkFlowId");
            }
        }

        private string _Remark = string.Empty;
        public string Remark
        {
            get { return _Remark; }
            set
            {
                _Remark = value;
                RaisePropertyChanged("Remark");
            }
        }
        private bool _EnabledWF = false;
        /// <summary>
        /// True only after a revert action is chosen, so the user can pick which earlier step the
        /// document goes back to.
        /// </summary>
        public bool EnabledWF
        {
            get { return _EnabledWF; }
            set
            {
                _EnabledWF = value;
                RaisePropertyChanged("EnabledWF");
            }
        }
        #endregion
        #endregion


        #region Properties for Data Services

        /// <summary>
        /// Shared data-service client, fetched again by each query builder below before it builds
        /// its query.
        /// </summary>
        public DataServiceContext DSClient { get; set; }
        public DataServiceQuery DSQueryVendor { get; set; }
        private DataServiceQuery _DSQueryIndentPlanner;
        public DataServiceQuery DSQueryIndentPlanner
        {
            get { return _DSQueryIndentPlanner; }
            set
            {
                _DSQueryIndentPlanner = value;
                RaisePropertyChanged("DSQueryIndentPlanner");
            }
        }
 
        private ObservableCollection<dbmlWorkFlow> _objdbmlWorkFlow;
        public ObservableCollection<dbmlWorkFlow> objdbmlWorkFlow
        {
            get { return _objdbmlWorkFlow; }
            set
            {
                _objdbmlWorkFlow = value;
            }
        }

        private DataServiceQuery _DSQueryPaymentType;
        public DataServiceQuery DSQueryPaymentType
        {
            get { return _DSQueryPaymentType; }
            set
            {
                _DSQueryPaymentType = value;
                RaisePropertyChanged("DSQueryPaymentType");
            }
        }

        private DataServiceQuery _DSQueryPaymentStatus;
        public DataServiceQuery DSQueryPaymentStatus
        {
            get { return _DSQueryPaymentStatus; }
            set
            {
                _DSQueryPaymentStatus = value;
                RaisePropertyChanged("DSQueryPaymentStatus");
            }
        }

        private DataServiceQuery _DSQuerySchmeCategory;
        public DataServiceQuery DSQuerySchmeCategory
        {
            get { return _DSQuerySchmeCategory; }
            set
            {
                _DSQuerySchmeCategory = value;
                RaisePropertyChanged("DSQuerySchmeCategory");
            }
        }

        /// <summary>
        /// Each builder replaces its query property with a new DataServiceQuery, whose setter
        /// raises PropertyChanged so bound lookups pick up the new query; oncmdRefreshlkp reruns
        /// some of them on demand.
        /// </summary>
        private void PropertyGetByPropertyTypeId()
        {
            DSClient = Agent.GetDataServiceClient();
            DSQueryPaymentType = Agent.DSPropertyGetByPropertyTypeId(CommonHardCodeFunctions.GetPaymentTypePropertyId()) as DataServiceQuery;
        }
        private void PaymentStatusPropertyGetByPropertyTypeId()
        {
            DSClient = Agent.GetDataServiceClient();
            DSQueryPaymentStatus = Agent.DSPropertyGetByPropertyTypeId(CommonHardCodeFunctions.GetPaymentStatusPropertyId()) as DataServiceQuery;
        }
        private void GetVendorRegistrationRecord()
        {
            DSClient = Agent.GetDataServiceClient();
            DSQueryVendor = FPSAgent.VendorRegistrationViewGetApprovedRecord() as DataServiceQuery;
        }
        private void IndentPlannerGetApproved()
        {
            DSClient = Agent.GetDataServiceClient();
            DSQueryIndentPlanner = Agent.DSIndentPlannerGetApproved() as DataServiceQuery;
        }


       
        private void SchmeCategoryGetBySchmeCategoryPropertyId()
        {
            DSClient = Agent.GetDataServiceClient();
            DSQuerySchmeCategory = Agent.DSDistinctSchemeCategoryGetBySchemePropertyId(CommonHardCodeFunctions.GetSelfSchemeCategoryPropertyId()) as DataServiceQuery;
        }



        #endregion

        private ObservableCollection<dbmlMonthYear> _objdbmlMonthYearList = new ObservableCollection<dbmlMonthYear>();

        public ObservableCollection<dbmlMonthYear> objdbmlMonthYearList
        {
            get { return _objdbmlMonthYearList; }
            set
            {
                _objdbmlMonthYearList = value;
                RaisePropertyChanged("objdbmlMonthYearList");
            }
        }

        /// <summary>
        /// Builds the Month / Year list of the month lookup, starting from the server date shifted
        /// by the configured year and month offsets and ending at the current month of the end
        /// year. Example with offsets -1, 0, 0 and a March 2024 server date: the year starts at
        /// 2023 and the month at 3, giving March 2023 to December 2023 (10 rows) plus January to
        /// March 2024 (3 rows), ids 1 to 13.
        /// </summary>
        private void CreateCalander()
        {
            try
            {
                DateTime date = Agent.GetServerDate();
                
                // A new DateTimeFormatInfo is culture-independent, so the month names are the
                // invariant English ones, e.g. "March / 2023".
                System.Globalization.DateTimeFormatInfo mfi = new System.Globalization.DateTimeFormatInfo();
                objdbmlMonthYearList = new ObservableCollection<dbmlMonthYear>();
                
                dbmlMonthYear objrow = new dbmlMonthYear();
                int year, month, lastyear;
                int intId = 0;
                int _year;
                DateTime st = Convert.ToDateTime(date);
                // The start year and start month are taken separately from the server date, each
                // with its own offset; only the month number is kept from the second shift.
                st = st.AddYears(CommonHardCodeFunctions.GetStartYear());
                year = st.Year;
                st = Convert.ToDateTime(date);
                st = st.AddMonths(CommonHardCodeFunctions.GetStartMonth());
                month = st.Month;
                // The end year is taken from the local clock, not the server date.
                st = DateTime.Now;
                st = st.Date;
                st = st.AddYears(CommonHardCodeFunctions.GetEndYear());
                lastyear = st.Year;
                intId = 0;
                _year = year;
                for (; year <= lastyear; year++)
                {
                    int _month = month;
                    // The inner loop carries on from the current month variable, so the first year
                    // starts at the start month and each later year starts at January after the
                    // reset below.
                    for (; month <= 12; month++)
                    {
                        objrow = new dbmlMonthYear();
                        intId = intId + 1;
                        objrow.Id = intId;
                        objrow.Month = month;
                        objrow.Year = year;
                        objrow.MonthYear = mfi.GetMonthName(month) + " / " + year.ToString().Substring(0, 4);
                        objdbmlMonthYearList.Add(objrow);
                        // Stops in the last year at the current local month; if that month is
                        // earlier than the start month of the same year, the break never matches
                        // and the rows run to December.
                        if (lastyear == year && month == DateTime.Now.Month)
                        {
                            break;
                        }
                    }
                    // A completed year leaves month at 13; resetting it makes the next year begin
                    // at January.
                    if (month == 13)
                    {
                        month = 1;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        #region For Commodity Category
        private ObservableCollection<dbmlCommodityCategory> _objdbmlCommodityCategory;
        public ObservableCollection<dbmlCommodityCategory> objdbmlCommodityCategory
        {
            get { return _objdbmlCommodityCategory; }
            set
            {
                _objdbmlCommodityCategory = value;
                RaisePropertyChanged("objdbmlCommodityCategory");
            }
        }

        /// <summary>
        /// Loads all commodity categories on a BackgroundWorker, so the property is assigned and
        /// its PropertyChanged raised off the UI thread. An exception from the fetch is caught and
        /// dropped, leaving the previous list in place.
        /// </summary>
        private void CommodityCategory()
        {

            BackgroundWorker bw = new BackgroundWorker();
            bw.DoWork += new DoWorkEventHandler(delegate(object o, DoWorkEventArgs ea)
            {
                try
                {
                    objdbmlCommodityCategory = CommonRepositry.CommodityCategoryGetAll();
                }
                catch
                {
                }

            });
            bw.RunWorkerAsync();
        }
      

        #endregion


        #region ChangeStatus

        private int? _HoldActionId = null;

        public int? HoldActionId
        {
            get { return _HoldActionId; }
            set
            {
                _HoldActionId = value;
                RaisePropertyChanged("HoldActionId");
            }
        }

        private string _HoldRemark = string.Empty;
        public string HoldRemark
        {
            get { return _HoldRemark; }
            set
            {
                _HoldRemark = value;
                RaisePropertyChanged("HoldRemark");
            }
        }
        public ICommand cmdDocStatusChange { get; private set; }
        /// <summary>
        /// Opens or closes the change-status window handed over through oncmducAttachment.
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

       
        /// <summary>
        /// Records a status change from the change-status window. A remark is required. The first
        /// current activity row is rewritten in place as a new change-status activity for this user
        /// and office, and inserted; WorkFlowActivityInsertCompleted then handles the
        /// "changestatus" case.
        /// </summary>
        private void oncmdDocStatusChange(object obj)
        {
            try
            {
                if (HoldRemark != null && HoldRemark.Trim() != "")
                {
                    ObservableCollection<dbmlWorkFlowActivityView> objList = new ObservableCollection<dbmlWorkFlowActivityView>();
                    // objList refers to the same collection as the activity view, so the first row
                    // on screen is changed before the server answers.
                    objList = objdbmlWorkFlowActivityView;
                    // The id and audit fields are zeroed, as on every activity row this class
                    // inserts.
                    objList.FirstOrDefault().WorkFlowActivityId = 0;
                    objList.FirstOrDefault().AuditId = 0;
                    objList.FirstOrDefault().OfficeId = SecurityInfoClient.OfficeId;
                    objList.FirstOrDefault().ActivityPropId = CommonHardCodeFunctions.GetChangeStatusActivityId();
                    // When no hold action was chosen (null or 0), the row keeps its current status
                    // and only the remark and activity type change.
                    if (HoldActionId != null && HoldActionId != 0)
                    {
                        objList.FirstOrDefault().StatusPropertyId = (int)HoldActionId;
                    }
                    objList.FirstOrDefault().Active = true;
                    objList.FirstOrDefault().UserId = SecurityInfoClient.UserId;
                    objList.FirstOrDefault().Remark = HoldRemark;



                    strSubmitOperation = "changestatus";
                  
                    AgentCommon.WorkFlowActivityInsert(objList, WorkFlowActivityInsertCompleted);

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


        #region Common Commands

        public RelayCommand<object> cmducAttachment { get; private set; }

        /// <summary>
        /// One command shared by several child controls: the argument's type decides which field it
        /// fills, and each field is filled only once. The first call also requests the workflow
        /// steps, and a pending navigated document is opened only once those steps are known.
        /// </summary>
        private void oncmducAttachment(object obj)
        {
            if (obj != null)
            {
                if (obj is ucAttachment && objucAttachment == null)
                {
                    objucAttachment = (ucAttachment)obj;
                    // The attachment control loads its document list for the business process as
                    // soon as it is handed over.
                    objucAttachment.LoadDocuments(intBusinessProcessId);
                }
                if (obj is ucTrack && objucTrack == null)
                {
                    objucTrack = (ucTrack)obj;
                }
                if (obj is ChildWindow.cwIndentVendorSearchView && objcwIndentVendorSearchView == null)
                {
                    objcwIndentVendorSearchView = (ChildWindow.cwIndentVendorSearchView)obj;
                }
                if (obj is ucSubmitWindow && objucSubmitWindow == null)
                {
                    objucSubmitWindow = (ucSubmitWindow)obj;
                }

                if (obj is ucChangeStatusWindow && objucChangeStatusWindow == null)
                {
                    objucChangeStatusWindow = (ucChangeStatusWindow)obj;
                }
                if (objdbmlWorkFlow == null)
                {
                    // The step request is asynchronous. The empty collection set next marks it as
                    // sent, so later calls don't repeat it, and keeps the count test below false
                    // until WorkFlowGetByBPIdCompleted replaces it.
                    Agent.WorkFlowGetByBPId(intBusinessProcessId, WorkFlowGetByBPIdCompleted);
                    objdbmlWorkFlow = new ObservableCollection<dbmlWorkFlow>();
                }

                //set navigated document, once the workflow steps have arrived; until then the
                //workflow callback loads it
                if (intNavFPSHeaderId > 0 && intBusinessProcessId > 0 && objdbmlWorkFlow.Count > 0)
                {
                    // A navigated document is opened under the logged-in user's office.
                    intOfficeId = SecurityInfoClient.OfficeId;
                    GetIndentToVenderGetByAKcId();
                }
            }
        }

        /// <summary>
        /// Requests the pending navigated document by id; IndentVendorGetByIndentVendorIdCompleted
        /// receives it and clears the busy flag.
        /// </summary>
        private void GetIndentToVenderGetByAKcId()
        {
            isBusy = true;

            AgentCommodity.IndentVendorGetByIndentVendorId(intNavFPSHeaderId, IndentVendorGetByIndentVendorIdCompleted);
            // The pending id is zeroed once the load is requested. This method is reachable from
            // oncmducAttachment, WorkFlowGetByBPIdCompleted and OnNavigatedTo, and only the first
            // of them to run actually loads the document.
            intNavFPSHeaderId = 0;
        }

        /// <summary>
        /// The as-cast stores null when the argument is not a GridControl.
        /// </summary>
        private void oncmdGrdLoaded(object obj)
        {
            propGrd = obj as GridControl;
        }


        public RelayCommand<RoutedEventArgs> cmducButtonControl { get; private set; }
        public RelayCommand<RoutedEventArgs> cmdLostFocus { get; private set; }
        /// <summary>
        /// Stores the button bar the first time it loads and enables its actions for the business
        /// process with workflow id 0, that is before any document or step is known.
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

        public RelayCommand<RoutedEventArgs> cmducWorkFlow { get; private set; }
        /// <summary>
        /// Stores the workflow control the first time it loads and shows the steps of the business
        /// process.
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

        public RelayCommand<object> cmdRCTabItemChanged { get; private set; }
        /// <summary>
        /// When the track tab is selected and a document with a header row is loaded, the track
        /// control loads that document's history; other tabs do nothing here.
        /// </summary>
        private void oncmdRCTabItemChanged(object obj)
        {
            try
            {
                if (obj != null)
                {
                    if (obj is DevExpress.Xpf.Core.DXTabControl)
                    {
                        DevExpress.Xpf.Core.DXTabControl tabControl = obj as DevExpress.Xpf.Core.DXTabControl;
                        DevExpress.Xpf.Core.DXTabItem selectedTabItem = (DevExpress.Xpf.Core.DXTabItem)tabControl.SelectedItem;

                        if (selectedTabItem.Name == "dxTabItmTrack")
                        {
                            if (objreturndbmlIndentVendor != null
                            && objreturndbmlIndentVendor.objdbmlIndentVendor != null && objreturndbmlIndentVendor.objdbmlIndentVendor.Count > 0)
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
        #endregion

        #region cmdMouseDoubleClickSearch
        /// <summary>
        /// Opens or closes the indent vendor search window.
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
        /// Handles a double-click in the search grid named "grdFPS". A focused row with an
        /// IndentVendorId is unwrapped, and its id and office are stored before the document load
        /// is requested. The loaded document is shown by IndentVendorGetByIndentVendorIdCompleted.
        /// </summary>
        private void oncmdMouseDoubleClickSearch(object obj)
        {
            try
            {
                if (obj != null)
                {
                    GridControl gridctl = obj as GridControl;

                    var objtype = obj.GetType();

                    // The check compares the exact type name, so a class derived from GridControl
                    // is not handled.
                    if (objtype.Name == "GridControl")
                    {
                        if (gridctl.Name == "grdFPS")
                        {
                            if (gridctl.View.FocusedRowHandle >= 0 && gridctl.GetFocusedRowCellValue("IndentVendorId") != null)
                            {
                                isBusy = true;
                                object objRow = gridctl.GetFocusedRow();
                                // The row of an asynchronous DevExpress grid source is a
                                // thread-safe proxy; its OriginalRow is the real
                                // edmxIndentVendorView record.
                                edmxIndentVendorView EditItem = ((ReadonlyThreadSafeProxyForObjectFromAnotherThread)objRow).OriginalRow as edmxIndentVendorView;
                                intPkIndentVendorId = EditItem.IndentVendorId;
                                
                                intOfficeId = Convert.ToInt32(EditItem.OfficeId);

                                AgentCommodity.IndentVendorGetByIndentVendorId(intPkIndentVendorId, IndentVendorGetByIndentVendorIdCompleted);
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
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        #endregion


        #region Control Buttons
        /// <summary>
        /// Button commands bound by the view; InitializeCommands assigns them.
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
        public RelayCommand<RoutedEventArgs> cmdGDLoadSearch { get; private set; }
        public ICommand cmdMouseDoubleClickSearch { get; private set; }

        /// <summary>
        /// Rebuilds the commodity category list from the scheme category view, keeping only rows
        /// whose SchemeTypeId equals the header's SchemeId. Example: with rows for scheme 3
        /// (category 10) and scheme 4 (category 11) and SchemeId 3, the list holds only category
        /// 10. When there is no view data or no header, the old list stays.
        /// </summary>
        private void BindCategory()
        {
            if (objdbmlSchemeCategoryView != null && objdbmlSchemeCategoryView.Count > 0 && objdbmlIndentVendorRow != null)
            {
                objdbmlCommodityCategory = new ObservableCollection<dbmlCommodityCategory>();

                foreach (var item in objdbmlSchemeCategoryView.Where(a => a.SchemeTypeId == objdbmlIndentVendorRow.SchemeId).ToList())
                {
                    objdbmlCommodityCategory.Add(new dbmlCommodityCategory() { CategoryId = item.CategoryId.Value, Category = item.Category });
                }
            }
        }
     


        /// <summary>
        /// Only for business process 1095 does this request the scheme categories and the commodity
        /// category view for the configured scheme type ids; for any other id no request is made
        /// and these lists stay as they were.
        /// </summary>
        private void BusinessProcessWise()
        {
            if (intBusinessProcessId == 1095)
            {
                AgentCommodity.DistinctSchemeCategoryViewGetBySchemeTypeIdsInList(CommonHardCodeFunctions.GetDistinctSchemeCategoryViewGetBySchemeTypeIdsTPDS(), DistinctSchemeCategoryViewGetBySchemeTypeIdsInListCompleted);
                AgentCommodity.CommodityCategoryGetBySchemeTypeIdsInList(CommonHardCodeFunctions.GetDistinctSchemeCategoryViewGetBySchemeTypeIdsTPDS(), CommodityCategoryGetBySchemeTypeIdsInListCompleted);
            }
        }
        /// <summary>
        /// On success, replaces the scheme category list for business process 1095; for any other
        /// id the list is left empty. On failure, clears the busy flag and shows the server's
        /// status text.
        /// </summary>
        private void DistinctSchemeCategoryViewGetBySchemeTypeIdsInListCompleted(object sender, DistinctSchemeCategoryViewGetBySchemeTypeIdsInListCompletedEventArgs e)
        {
            try
            {
                returndbmlDistinctSchemeCategory objReturndbmlDistinctSchemeCategory = e.Result;
                if (objReturndbmlDistinctSchemeCategory != null && objReturndbmlDistinctSchemeCategory.objdbmlStatus.StatusId == 1)
                {
                    objdbmlSchemeCategory = new ObservableCollection<dbmlSchemeCategory>();
                    if (intBusinessProcessId == 1095)
                    {
                        objdbmlSchemeCategory = objReturndbmlDistinctSchemeCategory.objdbmlSchemeCategory;
                    }
                }
                else
                {
                    isBusy = false;
                    commonStatic.MessageBoxError(objReturndbmlDistinctSchemeCategory.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        /// <summary>
        /// Stores the scheme category view, which BindCategory reads later, and fills the commodity
        /// categories with the rows whose SchemeTypeId equals the configured scheme type value
        /// converted to int.
        /// </summary>
        private void CommodityCategoryGetBySchemeTypeIdsInListCompleted(object sender, CommodityCategoryGetBySchemeTypeIdsInListCompletedEventArgs e)
        {
            try
            {
                returndbmlCommodityCategory objReturndbmlCommodityCategory = e.Result;
                if (objReturndbmlCommodityCategory != null && objReturndbmlCommodityCategory.objdbmlStatus.StatusId == 1)
                {
                    objdbmlSchemeCategoryView = new ObservableCollection<dbmlSchemeCategoryView>();
                    if (intBusinessProcessId == 1095)
                    {
                        objdbmlSchemeCategoryView = objReturndbmlCommodityCategory.objdbmlSchemeCategoryView;
                        if (objdbmlSchemeCategoryView != null && objdbmlSchemeCategoryView.Count > 0)
                        {
                            objdbmlCommodityCategory = new ObservableCollection<dbmlCommodityCategory>();
                            
                            foreach (var item in objdbmlSchemeCategoryView.Where(a => a.SchemeTypeId == Convert.ToInt32(CommonHardCodeFunctions.GetDistinctSchemeCategoryViewGetBySchemeTypeIdsTPDS())).ToList())
                            {
                                objdbmlCommodityCategory.Add(new dbmlCommodityCategory() { CategoryId = item.CategoryId.Value, Category = item.Category });
                            }
                        }
                    }
                }
                else
                {
                    isBusy = false;
                    commonStatic.MessageBoxError(objReturndbmlCommodityCategory.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        public RelayCommand<DevExpress.Xpf.Editors.EditValueChangedEventArgs> cmdEditValueChangedScheme { get; private set; }
        /// <summary>
        /// Only in add or edit mode: a new scheme value is written into the header and the category
        /// list is rebuilt for it. A null value leaves the header unchanged.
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
                        objdbmlIndentVendorRow.SchemeId = (int)e.NewValue;


                        BindCategory();
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        public RelayCommand<DevExpress.Xpf.Editors.EditValueChangedEventArgs> cmdEditValueChangedFileNo { get; private set; }
        /// <summary>
        /// Only in add or edit mode: the typed file number is stored upper-cased, so "ab/12"
        /// becomes "AB/12"; null, empty or blank input leaves the stored value as it was.
        /// </summary>
        private void oncmdEditValueChangedFileNo(EditValueChangedEventArgs e)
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
                        var data = e.NewValue as string;
                        if (!string.IsNullOrWhiteSpace(data))
                        {
                            objdbmlIndentVendorRow.FileNo = data.ToUpper();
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
        /// Puts the screen into add mode. ClearAll runs first so the document date set afterwards
        /// lands on the fresh header. Attachments stay disabled because a new document has no id
        /// yet. Every child control must already be stored, since each is called here without a
        /// null check.
        /// </summary>
        private void AddSettings()
        {
            ClearAll();
            objucButtonControl.EnableDisableActions("add");
            objucWorkFlow.SetWorkFlowByBPId(intBusinessProcessId);
            EnableControl = true;
            objucAttachment.EnabledControl = false;
            IsAddHeader = true;
            IsEditHeader = false;

            AllowGridEdit = true;
            EnabledbtnGetCommodityDetail = true;

            objdbmlIndentVendorRow.DocumentDate = Agent.GetServerDate();

            Messenger.Default.Send<string>("txtCode", "FPSWelfareInstitutionsLicenseViewModel");
        }
        /// <summary>
        /// Moves the grid to the named column and opens its editor; nothing happens while the grid
        /// has no current column or no view.
        /// </summary>
        private void SetFocusedGridColumn(string strColumnFieldName)
        {
            if (this.propGrd.CurrentColumn == null || propGrd.View == null)
                return;
            this.propGrd.CurrentColumn = this.propGrd.Columns[strColumnFieldName];
            this.propGrd.View.ShowEditor();
        }

        /// <summary>
        /// Fills the screen from a freshly saved document: attachments are enabled when the current
        /// rights contain the indent-to-vendor element, and the workflow control and buttons are
        /// set for it. Errors are rethrown to the caller.
        /// </summary>
        private void SetSavedDocument()
        {
            try
            {
                if (objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetIndentToVendorElementId()).ToList().Count > 0)
                {
                    objucAttachment.EnabledControl = true;
                }

                intPkIndentVendorId = objreturndbmlIndentVendor.objdbmlIndentVendor.FirstOrDefault().IndentVendorId;
                objdbmlIndentVendorRow = objreturndbmlIndentVendor.objdbmlIndentVendor.FirstOrDefault();
                objdbmlWorkFlowActivityView = objreturndbmlIndentVendor.objdbmlWorkFlowActivityView;
                objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId, intPkIndentVendorId, objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId, objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId, objdbmlWorkFlowActivityView.FirstOrDefault().UserId);
                objucButtonControl.EnableDisableActions("accept");
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Rebuilds the steps for the chosen action. Example with steps at sequence 1, 2 and 3 and
        /// the document at 2: forward or approve offers step 3 and preselects it, revert offers
        /// step 1 for the user to pick, reject offers and preselects step 2. At the last step,
        /// forward or approve keep that step. No action, or no steps loaded, leaves the list
        /// unchanged.
        /// </summary>
        private void BindWorkFlow()
        {
            EnabledWF = false;
            if (_ActionId != null && objdbmlWorkFlow != null && objdbmlWorkFlow.Count > 0)
            {
                // The last step is the one whose Sequence equals the highest Sequence; a forward
                // or approve from there cannot go further, so only the current step is offered.
                if ((_ActionId == CommonHardCodeFunctions.GetForwardStatus() || _ActionId == CommonHardCodeFunctions.GetApproveStatus())
                    && objdbmlWorkFlowActivityView != null
                    && objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId == objdbmlWorkFlow.Where(itm => itm.Sequence == objdbmlWorkFlow.Max(seq => seq.Sequence)).FirstOrDefault().WorkFlowId)
                {
                    dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>(objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId));
                    WorkFlowId = objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId;
                }
                else
                {
                    if (_ActionId == CommonHardCodeFunctions.GetForwardStatus() || _ActionId == CommonHardCodeFunctions.GetApproveStatus())
                    {
                        dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>(objdbmlWorkFlow.Where(itm => itm.Sequence == (intWFSequence + 1)));
                        if (dbmlLstWorkFlow.Count > 0)
                            WorkFlowId = dbmlLstWorkFlow.FirstOrDefault().WorkFlowId;
                    }
                    if (_ActionId == CommonHardCodeFunctions.GetRevertStatus())
                    {
                        // Revert offers every earlier step and clears WorkFlowId, so
                        // oncmdSubmitDoc asks the user to select one.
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
        /// Fills the screen from the loaded document in read-only mode: header, detail rows,
        /// activity rows, payment rows and the cancel copies. It then points the workflow,
        /// attachment and track controls at the document. Last, it sets the buttons by who holds
        /// the document and in what status. The caller must have stored a successful load result.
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
                DisableControl();
                EnableControl = false;
                intPkIndentVendorId = objreturndbmlIndentVendor.objdbmlIndentVendor.FirstOrDefault().IndentVendorId;
                objdbmlIndentVendorRow = objreturndbmlIndentVendor.objdbmlIndentVendor.FirstOrDefault();
                objdbmlIndentVendorDetail = objreturndbmlIndentVendor.objdbmlIndentVendorDetail;
                objdbmlWorkFlowActivityView = objreturndbmlIndentVendor.objdbmlWorkFlowActivityView;

                objdbmlPaymentProcessDetailViewlist = objreturndbmlIndentVendor.objdbmlPaymentProcessDetailView;

                // The displayed and local results become the same object here; the cancel copies
                // below are taken from it.
                objreturndbmlIndentVendor = objreturndbmlIndentVendorLocal;
                objdbmlIndentVendor = objreturndbmlIndentVendorLocal.objdbmlIndentVendor;

                objdbmlIndentVendorRowForCancel = objreturndbmlIndentVendorLocal.objdbmlIndentVendor.FirstOrDefault();
                // These copies are what oncmdCancel copies back when an edit is abandoned.
                GeneralColl<dbmlIndentVendor>.CopyCollection(objdbmlIndentVendor, objdbmlIndentVendorForCancel);
                GeneralColl<dbmlIndentVendorDetail>.CopyCollection(objdbmlIndentVendorDetail, objdbmlIndentVendorDetailForCancel);

                GeneralColl<dbmlPaymentProcessDetailView>.CopyCollection(objdbmlPaymentProcessDetailViewlist, objdbmlPaymentProcessDetailViewGloballist);



                objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId, intPkIndentVendorId, objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId, objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId, objdbmlWorkFlowActivityView.FirstOrDefault().UserId);


                objucAttachment.DocId = intPkIndentVendorId;
                objucAttachment.GetDocumentsByBPIdDocId(intBusinessProcessId, intPkIndentVendorId);

                objdbmlWorkFlowActivityView = objreturndbmlIndentVendor.objdbmlWorkFlowActivityView;

                objucTrack.DSQueryTrack = null;

                var objCurrentActivityWF = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault();

                // Holder is the current user: Open allows accept-side actions (and attachments
                // when the rights include the element), Hold allows only a status change, and any
                // other status allows submit.
                if (objdbmlWorkFlowActivityView.FirstOrDefault().UserId == SecurityInfoClient.UserId)
                {
                    if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetOpenStatus())
                    {
                        if (objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetIndentToVendorElementId()).ToList().Count > 0)
                        {
                            objucAttachment.EnabledControl = true;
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
                    // UserId 0 means no one has taken the document yet, so the pending button set
                    // lets a user accept it.
                    objucButtonControl.EnableDisableActions("Pendingsearch");
                }
                else
                {
                    objucButtonControl.EnableDisableActions("Othersearch");
                }

                // Taken last, so the first rate lookup after loading runs only for rows whose
                // commodity or category is changed later.
                GeneralColl<dbmlIndentVendorDetail>.CopyCollection(objdbmlIndentVendorDetail, listIndentVendorDetailBkp);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Leaves add and edit mode and locks the header, scheme, grid and detail button.
        /// </summary>
        private void DisableControl()
        {
            IsAddHeader = false;
            IsEditHeader = false;
            EnableControl = false;
            AllowGridEdit = false;
            EnableControlScheme = false;

            EnabledbtnGetCommodityDetail = false;
        }

        /// <summary>
        /// Resets the header, detail, planner and payment data and empties the attachment and track
        /// controls; the data resets happen before the controls are used, so they still take effect
        /// if a control is missing and the catch reports it.
        /// </summary>
        private void ClearAll()
        {
            try
            {
                objdbmlIndentVendorDetailRow = new dbmlIndentVendorDetail();
                objdbmlIndentVendorDetail = new ObservableCollection<dbmlIndentVendorDetail>();
                objdbmlIndentVendorRow = new dbmlIndentVendor();

                objdbmlIndentPlannerDetailView = new ObservableCollection<dbmlIndentPlannerDetailView>();
                objdbmlPaymentProcessDetailViewlist = new ObservableCollection<dbmlPaymentProcessDetailView>();
                objucAttachment.ClearDocuments();
                objucTrack.DSQueryTrack = null;
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }



        /// <summary>
        /// Sets the buttons from the current activity row with the same rules as
        /// SetSearchedDocument, without reloading the document; it runs after each workflow
        /// callback. Errors are rethrown.
        /// </summary>
        private void SetRightsAfterChangeStatus()
        {
            try
            {
                var objCurrentActivityWF = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault();
                if (objdbmlWorkFlowActivityView.FirstOrDefault().UserId == SecurityInfoClient.UserId)
                {
                    if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetOpenStatus())
                    {
                        if (objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetIndentToVendorElementId()).ToList().Count > 0)
                        {
                            objucAttachment.EnabledControl = true;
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
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Add is allowed when the first-step rights contain either the indent-to-vendor element or
        /// the second configured element; with no rights loaded the answer is false.
        /// </summary>
        private bool IsRightsForAdd()
        {
            bool blnIsRights = false;


            if (objdbmlBPWFElementLinkViewForAdd != null && objdbmlBPWFElementLinkViewForAdd.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetIndentToVendorElementId()).ToList().Count > 0)
            {
                blnIsRights = true;
            }
            if (objdbmlBPWFElementLinkViewForAdd != null && objdbmlBPWFElementLinkViewForAdd.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetIndentToVendorAnnapurnaElementId()).ToList().Count > 0)
            {
                blnIsRights = true;
            }

            return blnIsRights;
        }

        /// <summary>
        /// Same test as IsRightsForAdd but against the rights of the step the document is on.
        /// </summary>
        private bool IsRightsForEdit()
        {
            bool blnIsRights = false;

            if (objdbmlBPWFElementLinkView != null && objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetIndentToVendorElementId()).ToList().Count > 0)
            {
                blnIsRights = true;
            }
            if (objdbmlBPWFElementLinkView != null && objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetIndentToVendorAnnapurnaElementId()).ToList().Count > 0)
            {
                blnIsRights = true;
            }
            return blnIsRights;
        }

        /// <summary>
        /// Gathers every failed check into one message. Example: a missing indent month and an
        /// empty detail grid give a two-line message and false. Only a null file number is caught,
        /// so an empty string passes. An exception also returns false and shows its message.
        /// </summary>
        private bool CheckValidate()
        {
            bool blnIsSuccess = true;
            string strErrorMsg = string.Empty;
            try
            {
                if (objdbmlIndentVendorRow.FileNo == null)
                {
                    strErrorMsg = strErrorMsg + "Please Enter File No.\n";
                }

                if (!objdbmlIndentVendorRow.IndentMonth.HasValue)
                {
                    strErrorMsg = strErrorMsg + "Please Enter Indent Month\n";
                }
                if (!objdbmlIndentVendorRow.ExpectedDate.HasValue)
                {
                    strErrorMsg = strErrorMsg + "Please Enter Expected Date \n";
                }
                if (objdbmlIndentVendorDetail == null || objdbmlIndentVendorDetail.Count == 0)
                {
                    strErrorMsg = strErrorMsg + "Indent Detail not available. \n";
                }

                if (strErrorMsg != null && strErrorMsg != "")
                {
                    blnIsSuccess = false;
                    commonStatic.MessageBoxInformation(strErrorMsg);
                }
            }
            catch (Exception ex)
            {
                blnIsSuccess = false;
                commonStatic.MessageBoxInformation(ex.Message);
            }
            return blnIsSuccess;
        }

        /// <summary>
        /// Reloads, synchronously, the element rights for the step named in the first activity row.
        /// On failure the previous rights are kept and a message is shown; either way the button
        /// bar is reset for that step.
        /// </summary>
        private void RefreshWorkFlowElementLink()
        {
            int intWorkFlowId = objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId;
            returndbmlBPWFElementLinkView objReturndbmlBPWFElementLinkView = Agent.ElementsRightsViewGetByBPIdWorkFlowIdOfficeIdUserId(intBusinessProcessId, intWorkFlowId);
            if (objReturndbmlBPWFElementLinkView != null && objReturndbmlBPWFElementLinkView.objdbmlStatus.StatusId == 1)
            {

                objdbmlBPWFElementLinkView = objReturndbmlBPWFElementLinkView.objdbmlBPWFElementLinkView;

            }
            else
            {
                commonStatic.MessageBoxError(objReturndbmlBPWFElementLinkView != null ? objReturndbmlBPWFElementLinkView.objdbmlStatus.Status : "Unable to load element rights.");
            }
            objucButtonControl.EnableDisableActionsPageLoad(intBusinessProcessId, objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId);
        }


        /// <summary>
        /// Starts a new document, only for business process 1095 and only with add rights;
        /// otherwise the click does nothing. The header scheme is taken from the first scheme
        /// category, so that list must have arrived, or the exception goes to the catch after
        /// AddSettings has already switched to add mode.
        /// </summary>
        private void oncmdAdd(object obj)
        {
            try
            {
                if (intBusinessProcessId == 1095)
                {
                    if (IsRightsForAdd())
                    {

                        AddSettings();


                        EnableControlScheme = false;
                        AllowGridEdit = true;
                        objdbmlIndentVendorRow.SchemeId = Convert.ToInt32(objdbmlSchemeCategory.FirstOrDefault().SchemeTypeId);

                        // Puts a preset row into the selected-row property; this row is not added
                        // to the detail collection.
                        objdbmlIndentVendorDetailRow = new dbmlIndentVendorDetail();
                        objdbmlIndentVendorDetailRow.Amount = new decimal(100);
                        objdbmlIndentVendorDetailRow.UOMId = 1;
                        objdbmlIndentVendorDetailRow.CommodityId = 1;
                        objdbmlIndentVendorDetailRow.SrNo = 1;


                        // An empty copy means the first commodity or category chosen in the grid
                        // always triggers a rate lookup.
                        listIndentVendorDetailBkp.Clear();
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        
        /// <summary>
        /// Switches a loaded document into edit mode, only for business process 1095 and only with
        /// edit rights for the current step. The header scheme is reset to the first scheme
        /// category, and attachments are enabled.
        /// </summary>
        private void oncmdEdit(object obj)
        {
            try
            {
                if (intBusinessProcessId == 1095)
                {
                    if (IsRightsForEdit())
                {
                    EnableControlScheme = false;
                    objdbmlIndentVendorRow.SchemeId = Convert.ToInt32(objdbmlSchemeCategory.FirstOrDefault().SchemeTypeId);

                    objucButtonControl.EnableDisableActions("edit");
                    IsAddHeader = false;
                    IsEditHeader = true;
                    EnableControl = true;
                    objucAttachment.EnabledControl = true;
                    AllowGridEdit = true;
                    EnabledbtnGetCommodityDetail = true;


                    Messenger.Default.Send<string>("txtCode", "NewIndentToVendorViewModel");
                }
            }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

     
        /// <summary>
        /// After confirmation, deletes the document with the current key through a synchronous
        /// call; on success the buttons switch to the deleted state and the screen is cleared,
        /// otherwise the server's status text is shown.
        /// </summary>
        private void oncmdDelete(object obj)
        {
            try
            {
                if (commonStatic.MessageBoxConfirmation("Do you want to Delete.") == MessageBoxResult.Yes)
                {
                    isBusy = true;
                    returndbmlStatus objReturndbmlStatus = AgentCommodity.IndentVendorDelete(intPkIndentVendorId);
                    if (objReturndbmlStatus.objdbmlStatus.StatusId == 1)
                    {
                        isBusy = false;
                        objucButtonControl.EnableDisableActions("delete");
                        ClearAll();
                        commonStatic.MessageBoxInformation("Delete Successfully!");
                    }
                    else
                    {
                        isBusy = false;
                        commonStatic.MessageBoxError(objReturndbmlStatus.objdbmlStatus.Status);
                    }
                }
            }
            catch (Exception ex)
            {
                isBusy = false;
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Validates, asks for confirmation, then inserts in add mode or updates in edit mode
        /// through synchronous calls. On success it reloads the saved document asynchronously, and
        /// that reload puts the screen back into read-only mode through SetSearchedDocument.
        /// </summary>
        private void oncmdSave(object obj)
        {
            try
            {
                
                    if (CheckValidate())
                    {
                        returndbmlIndentVendor objReturndbmlIndentVendor = new returndbmlIndentVendor();
                        ObservableCollection<dbmlIndentVendor> lstIndentVendor = new ObservableCollection<dbmlIndentVendor>();
                        ObservableCollection<dbmlIndentVendorDetail> lstIndentVendorDetail = new ObservableCollection<dbmlIndentVendorDetail>();


                        ObservableCollection<dbmlWorkFlowActivityView> lstWorkFlowActivityView = new ObservableCollection<dbmlWorkFlowActivityView>();
                        if (commonStatic.MessageBoxConfirmation("Do You Want to Save?") == MessageBoxResult.Yes)
                        {
                            // A new header gets business process, office, creator, updater, the
                            // stored server date and the configured allocation type before it is
                            // sent together with the detail rows.
                            if (IsAddHeader)
                            {
                                isBusy = true;
                                objdbmlIndentVendorRow.BPId = Convert.ToInt32(intBusinessProcessId);
                                objdbmlIndentVendorRow.OfficeId = SecurityInfoClient.OfficeId;
                                objdbmlIndentVendorRow.CreateDate = objDateTime;
                                objdbmlIndentVendorRow.CreateId = SecurityInfoClient.UserId;                                
                                objdbmlIndentVendorRow.UpdateDate = objDateTime;
                                objdbmlIndentVendorRow.UpdateId = SecurityInfoClient.UserId;
                                objdbmlIndentVendorRow.AllocationTypeId = CommonHardCodeFunctions.GetGOIAllocationTypeId();
                                lstIndentVendor.Add(objdbmlIndentVendorRow);

                                objReturndbmlIndentVendor.objdbmlIndentVendor = lstIndentVendor;
                                objReturndbmlIndentVendor.objdbmlIndentVendorDetail = objdbmlIndentVendorDetail;

                                returndbmlIndentVendor objreturndbmlStatus = AgentCommodity.IndentVendorInsert(objReturndbmlIndentVendor);

                                if (objreturndbmlStatus.objdbmlStatus.StatusId == 1)
                                {
                                    // Both mode flags are cleared on success, so the edit block
                                    // below cannot also run in the same call.
                                    IsAddHeader = IsEditHeader = false;
                                    objucButtonControl.EnableDisableActions("save");

                                    // The server returns the new key in PKTableId; the reload
                                    // shows the saved document with its workflow rows.
                                    AgentCommodity.IndentVendorGetByIndentVendorId(Convert.ToInt32(objreturndbmlStatus.objdbmlPKTable.PKTableId), IndentVendorGetByIndentVendorIdCompleted);

                                    commonStatic.MessageBoxInformation("Data Saved Successfully!");
                                }
                                else
                                {
                                    isBusy = false;
                                    commonStatic.MessageBoxError(objreturndbmlStatus.objdbmlStatus.Status);
                                }
                            }
                            if (IsEditHeader)
                            {
                                isBusy = true;

                                // In edit mode only the update stamp changes; creator and creation
                                // date stay as loaded.
                                objdbmlIndentVendorRow.UpdateDate = objDateTime;
                                objdbmlIndentVendorRow.UpdateId = SecurityInfoClient.UserId;

                                lstIndentVendor.Add(objdbmlIndentVendorRow);
                                objReturndbmlIndentVendor.objdbmlIndentVendor = lstIndentVendor;
                                objReturndbmlIndentVendor.objdbmlIndentVendorDetail = objdbmlIndentVendorDetail;


                                // The edit activity is built in place on the first current
                                // activity row, zeroed like every new activity row and marked as
                                // an edit by this user.
                                lstWorkFlowActivityView = objdbmlWorkFlowActivityView;
                                lstWorkFlowActivityView.FirstOrDefault().WorkFlowActivityId = 0;
                                lstWorkFlowActivityView.FirstOrDefault().AuditId = 0;
                                lstWorkFlowActivityView.FirstOrDefault().OfficeId = SecurityInfoClient.OfficeId;
                                lstWorkFlowActivityView.FirstOrDefault().ActivityPropId = CommonHardCodeFunctions.GetEditActivityId();
                                lstWorkFlowActivityView.FirstOrDefault().Active = true;
                                lstWorkFlowActivityView.FirstOrDefault().UserId = SecurityInfoClient.UserId;


                                objReturndbmlIndentVendor.objdbmlWorkFlowActivityView = lstWorkFlowActivityView;

                                // The outgoing package becomes the displayed result before the
                                // call; the reload that follows a successful save replaces it.
                                objreturndbmlIndentVendor = objReturndbmlIndentVendor;


                                returndbmlIndentVendor objReturndbmlStatusEdit = AgentCommodity.IndentVendorEdit(objReturndbmlIndentVendor);

                                if (objReturndbmlStatusEdit.objdbmlStatus.StatusId == 1)
                                {

                                    objucButtonControl.EnableDisableActions("save");
                                    AgentCommodity.IndentVendorGetByIndentVendorId(intPkIndentVendorId, IndentVendorGetByIndentVendorIdCompleted);
                                    commonStatic.MessageBoxInformation("Data Saved Successfully!");
                                }
                                else
                                {
                                    isBusy = false;
                                    commonStatic.MessageBoxError(objReturndbmlStatusEdit.objdbmlStatus.Status);
                                }
                            }
                        }
                    }
            }
            catch (Exception ex)
            {
                isBusy = false;
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// In add mode, cancel clears and locks the form. In edit mode, a loaded document's header
        /// and detail rows are restored from the copies taken at load, and the form is locked.
        /// </summary>
        private void oncmdCancel(object obj)
        {
            try
            {
               

                    if (IsAddHeader)
                    {
                        ClearAll();
                        DisableControl();
                        objucButtonControl.EnableDisableActions("addcancel");
                    }
                    if (IsEditHeader)
                    {
                        if (objreturndbmlIndentVendorLocal.objdbmlIndentVendor != null && objreturndbmlIndentVendorLocal.objdbmlIndentVendor.Count > 0)
                        {
                            GeneralColl<dbmlIndentVendor>.CopyCollection(objdbmlIndentVendorForCancel, objdbmlIndentVendor);
                            GeneralColl<dbmlIndentVendorDetail>.CopyCollection(objdbmlIndentVendorDetailForCancel, objdbmlIndentVendorDetail);
                            objdbmlIndentVendorRow = objdbmlIndentVendor.FirstOrDefault();
                        }
                        objucButtonControl.EnableDisableActions("editcancel");
                        DisableControl();
                    }

            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Handles both accept and release. A pending or revert-pending document held by no one is
        /// taken by the current user as Open through an activity edit. An Open document held by the
        /// current user is released: two rows are inserted, an inactive release record and a new
        /// active pending row with no user. Working on copies leaves the on-screen row unchanged.
        /// Other states do nothing.
        /// </summary>
        private void oncmdAccept(object obj)
        {
            try
            {
                ObservableCollection<dbmlWorkFlowActivityView> objList = new ObservableCollection<dbmlWorkFlowActivityView>();
                if (objdbmlWorkFlowActivityView != null)
                {
                    dbmlWorkFlowActivityView objrowNew = new dbmlWorkFlowActivityView();
                    dbmlWorkFlowActivityView objrowOld = new dbmlWorkFlowActivityView();
                    GeneralColl<dbmlWorkFlowActivityView>.CopyObject(objdbmlWorkFlowActivityView.FirstOrDefault(), objrowNew);
                    GeneralColl<dbmlWorkFlowActivityView>.CopyObject(objdbmlWorkFlowActivityView.FirstOrDefault(), objrowOld);
                    if ((objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetPendingStatus() || objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetRevertPendingStatus())
                        && objdbmlWorkFlowActivityView.FirstOrDefault().UserId == 0)
                    {
                        if (commonStatic.MessageBoxConfirmation("Do You Want to Accept?") == MessageBoxResult.Yes)
                        {
                            // The edit callback for accept does not branch on this value; it
                            // always applies the accept button state.
                            strSubmitOperation = "accept";
                            objrowNew.OfficeId = SecurityInfoClient.OfficeId;
                            objrowNew.ActivityPropId = CommonHardCodeFunctions.GetAcceptActivityId();
                            objrowNew.StatusPropertyId = CommonHardCodeFunctions.GetOpenStatus();
                            objrowNew.Active = true;
                            objrowNew.UserId = SecurityInfoClient.UserId;
                            objList.Add(objrowNew);

                            AgentCommon.WorkFlowActivityEdit(objList, WorkFlowActivityEditCompleted);
                        }
                    }
                    else if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetOpenStatus()
                        && objdbmlWorkFlowActivityView.FirstOrDefault().UserId == SecurityInfoClient.UserId)
                    {
                        if (commonStatic.MessageBoxConfirmation("Do You Want to Release?") == MessageBoxResult.Yes)
                        {
                            strSubmitOperation = "release";
                            objrowNew.WorkFlowActivityId = 0;
                            objrowNew.AuditId = 0;
                            objrowNew.OfficeId = SecurityInfoClient.OfficeId;
                            objrowNew.ActivityPropId = CommonHardCodeFunctions.GetReleaseActivityId();
                            objrowNew.StatusPropertyId = CommonHardCodeFunctions.GetReleaseStatus();
                            objrowNew.Active = false;
                            objrowNew.UserId = SecurityInfoClient.UserId;

                            // The second row puts the document back in the pending pool with no
                            // holder, so another user can accept it.
                            objrowOld.WorkFlowActivityId = 0;
                            objrowOld.AuditId = 0;
                            objrowOld.OfficeId = SecurityInfoClient.OfficeId;
                            objrowOld.ActivityPropId = CommonHardCodeFunctions.GetPendingActivityId();
                            objrowOld.StatusPropertyId = CommonHardCodeFunctions.GetPendingStatus();
                            objrowOld.Active = true;
                            objrowOld.UserId = 0;

                            objList.Add(objrowNew);
                            objList.Add(objrowOld);

                            AgentCommon.WorkFlowActivityInsert(objList, WorkFlowActivityInsertCompleted);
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
        /// Opens the change-status window with the hold action list and an empty action and remark;
        /// oncmdDocStatusChange sends the choice.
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
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Prepares the submit window. It looks up the current step's sequence and type, picks the
        /// action list for that type (create, approve or final, or the general list) and preselects
        /// the first action. Example: at a create-type step with sequence 1, the create list is
        /// shown and BindWorkFlow offers the step with sequence 2 for forward.
        /// </summary>
        private void oncmdSubmit(object obj)
        {
            try
            {
                if (objdbmlWorkFlowActivityView != null)
                {
                    intWFSequence = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().Sequence.Value;
                    var intPropertyId = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().PropertyId.Value;

                    if (intPropertyId == CommonHardCodeFunctions.GetCreateWorkFlowTypeId())
                    {
                        lstActivityStatus = CommonHardCodeFunctions.GetActivityStatusListCreate();
                    }
                    else if (intPropertyId == CommonHardCodeFunctions.GetApproveWorkTypeFlowId() || intPropertyId == CommonHardCodeFunctions.GetFinalWorkFlowTypeId())
                    {
                        lstActivityStatus = CommonHardCodeFunctions.GetActivityStatusListApprove();
                    }
                    else
                    {
                        lstActivityStatus = CommonHardCodeFunctions.GetActivityStatusList();
                    }

                    // WorkFlowId and Remark are cleared before ActionId is set, because the
                    // ActionId setter runs BindWorkFlow, which may preselect a step.
                    WorkFlowId = null;
                    Remark = null;
                    ActionId = lstActivityStatus.FirstOrDefault().StatusId;
                    ShowSubmitWindow(true);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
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
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Stores the search window each time it loads and, for business process 1095, sets its
        /// header text and business process id; for other ids the header stays empty.
        /// </summary>
        private void oncmdGDLoadSearch(RoutedEventArgs obj)
        {
            objcwIndentVendorSearchView = (ChildWindow.cwIndentVendorSearchView)obj.OriginalSource;

            txtHeaderSearch = "";
            
            if (intBusinessProcessId == 1095)
            {
                txtHeaderSearch = "Indent Vendor TPDS";
                objcwIndentVendorSearchView.BPId = intBusinessProcessId;
            }
        }

        /// <summary>
        /// Opens the search window, locks grid editing and requests the commodity list again.
        /// </summary>
        private void oncmdSearch(object obj)
        {
            try
            {
                ShowHOFSearchWindow(true);
                AllowGridEdit = false;

                Agent.CommodityGetAll(CommodityGetAllCompleted);
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Opens or closes the search window, as ShowSearchWindow does.
        /// </summary>
        private void ShowHOFSearchWindow(bool blnShow)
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

        public ICommand cmdSubmitDoc { get; private set; }
        /// <summary>
        /// Opens or closes the submit window handed over through oncmducAttachment.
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
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        /// <summary>
        /// Sends the submit-window choice as activity rows. The two-row branch runs for every
        /// action other than revert and reject, and for revert only when the current step has the
        /// highest sequence, since the outer test excludes reject. Reject, and a revert from any
        /// other step, take the single-row branch. WorkFlowActivityInsertCompleted then handles the
        /// "submit" case.
        /// </summary>
        private void oncmdSubmitDoc(object obj)
        {
            try
            {
                if (ActionId != null && ActionId != 0)
                {
                    // A revert needs a target step from the list BindWorkFlow built; an empty
                    // choice stops here with a message.
                    if ((ActionId == CommonHardCodeFunctions.GetRevertStatus()) && (WorkFlowId == null || WorkFlowId <= 0))
                    {
                        commonStatic.MessageBoxInformation("Select WorkFlow");
                    }
                    else
                    {
                        ObservableCollection<dbmlWorkFlowActivityView> lstWorkFlowApp = new ObservableCollection<dbmlWorkFlowActivityView>();

                        dbmlWorkFlowActivityView objrowNew1 = new dbmlWorkFlowActivityView();
                        dbmlWorkFlowActivityView objrowNew2 = new dbmlWorkFlowActivityView();

                        GeneralColl<dbmlWorkFlowActivityView>.CopyObject(objdbmlWorkFlowActivityView.FirstOrDefault(), objrowNew1);
                        GeneralColl<dbmlWorkFlowActivityView>.CopyObject(objdbmlWorkFlowActivityView.FirstOrDefault(), objrowNew2);
                        if (  ActionId != CommonHardCodeFunctions.GetRejectStatus() && 
                            (
                            (ActionId == CommonHardCodeFunctions.GetRevertStatus() && objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId == objdbmlWorkFlow.Where(itm => itm.Sequence == objdbmlWorkFlow.Max(seq => seq.Sequence)).FirstOrDefault().WorkFlowId) || (ActionId != CommonHardCodeFunctions.GetRevertStatus() && ActionId != CommonHardCodeFunctions.GetRejectStatus()) || (ActionId == CommonHardCodeFunctions.GetRejectStatus() && objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId == objdbmlWorkFlow.Where(itm => itm.Sequence == 1).FirstOrDefault().WorkFlowId)))
                        {
                            // First row: an inactive submit record of this user's action, pointing
                            // at the target step. A null WorkFlowId makes the cast throw into the
                            // catch, so a forward with no next step stops there.
                            objrowNew1.WorkFlowActivityId = 0;
                            objrowNew1.AuditId = 0;
                            objrowNew1.OfficeId = SecurityInfoClient.OfficeId;
                            objrowNew1.ActivityPropId = CommonHardCodeFunctions.GetSubmitActivityId();
                            objrowNew1.StatusWorkflowId = (int)WorkFlowId;
                            objrowNew1.StatusPropertyId = (int)ActionId;
                            objrowNew1.Active = false;
                            objrowNew1.UserId = SecurityInfoClient.UserId;
                            objrowNew1.Remark = Remark;

                            // Second row: an active pending entry at the target step with no
                            // holder and the submitter as prior user; a revert marks it
                            // revert-pending so the accept logic knows it came back.
                            objrowNew2.WorkFlowActivityId = 0;
                            objrowNew2.AuditId = 0;
                            objrowNew2.OfficeId = SecurityInfoClient.OfficeId;
                            objrowNew2.ActivityPropId = CommonHardCodeFunctions.GetPendingActivityId();
                            objrowNew2.WorkFlowId = (int)WorkFlowId;
                            objrowNew2.StatusWorkflowId = (int)WorkFlowId;
                            if (ActionId == CommonHardCodeFunctions.GetRevertStatus())
                            {
                                objrowNew2.StatusPropertyId = CommonHardCodeFunctions.GetRevertPendingStatus();
                            }
                            else
                            {
                                objrowNew2.StatusPropertyId = CommonHardCodeFunctions.GetPendingStatus();
                            }
                            objrowNew2.Active = true;
                            objrowNew2.PriorUserId = SecurityInfoClient.UserId;
                            objrowNew2.UserId = 0;
                            objrowNew2.Remark = Remark;


                            lstWorkFlowApp.Add(objrowNew1);
                            lstWorkFlowApp.Add(objrowNew2);
                        }
                        else
                        {
                            // Single row: the action is recorded as an active submit activity held
                            // by this user on the current step.
                            objrowNew1.WorkFlowActivityId = 0;
                            objrowNew1.AuditId = 0;
                            objrowNew1.OfficeId = SecurityInfoClient.OfficeId;
                            objrowNew1.ActivityPropId = CommonHardCodeFunctions.GetSubmitActivityId();
                            objrowNew1.StatusPropertyId = (int)ActionId;
                            objrowNew1.Active = true;
                            objrowNew1.UserId = SecurityInfoClient.UserId;
                            objrowNew1.Remark = Remark;

                            lstWorkFlowApp.Add(objrowNew1);
                        }

                        strSubmitOperation = "submit";

                        AgentCommon.WorkFlowActivityInsert(lstWorkFlowApp, WorkFlowActivityInsertCompleted);
                    }
                }
                else
                {
                    commonStatic.MessageBoxInformation("Select Action");
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }


        #endregion


        /// <summary>
        /// Creates the commands on every navigation and reads the server date that oncmdSave
        /// stamps. The view's bound commands are null until this runs.
        /// </summary>
        public void InitializeCommands()
        {
            try
            {
                cmdAdd = new DelegateCommand<object>(oncmdAdd);
                cmdEdit = new DelegateCommand<object>(oncmdEdit);
                cmdDelete = new DelegateCommand<object>(oncmdDelete);
                cmdDeleteFun = new DelegateCommand<object>(bbtnDeleteFun);
                cmdSave = new DelegateCommand<object>(oncmdSave);
                cmdSearch = new DelegateCommand<object>(oncmdSearch);
                cmdCancel = new DelegateCommand<object>(oncmdCancel);
                cmdAccept = new DelegateCommand<object>(oncmdAccept);
                cmdChangeStatus = new DelegateCommand<object>(oncmdChangeStatus);
                cmdSubmit = new DelegateCommand<object>(oncmdSubmit);
                cmdClose = new DelegateCommand<object>(oncmdClose);
                cmdEditValueChangedFileNo = new RelayCommand<DevExpress.Xpf.Editors.EditValueChangedEventArgs>(oncmdEditValueChangedFileNo);
                cmducButtonControl = new RelayCommand<RoutedEventArgs>(oncmducButtonControl);
                cmducWorkFlow = new RelayCommand<RoutedEventArgs>(oncmducWorkFlow);
                cmducAttachment = new RelayCommand<object>(oncmducAttachment);
                cmdValidateRow = new RelayCommand<GridRowValidationEventArgs>(OncmdValidateRow);
                cmdEditValueChanged = new RelayCommand<DevExpress.Xpf.Editors.EditValueChangedEventArgs>(oncmdEditValueChanged);
               
                cmdInitNewRow = new RelayCommand<InitNewRowEventArgs>(oncmdInitNewRow);
                cmdGrdLoaded = new RelayCommand<object>(oncmdGrdLoaded);
                cmdEditValueChangedScheme = new RelayCommand<EditValueChangedEventArgs>(oncmdEditValueChangedScheme);
                cmdPreviewKeyDown = new RelayCommand<System.Windows.Input.KeyEventArgs>(oncmdPreviewKeyDown);
                cmdRefreshlkp = new DelegateCommand<object>(oncmdRefreshlkp);
                cmdMouseDoubleClickSearch = new DelegateCommand<object>(oncmdMouseDoubleClickSearch);
                cmdGDLoadSearch = new RelayCommand<RoutedEventArgs>(oncmdGDLoadSearch);
                cmdHiddenEditor = new RelayCommand<EditorEventArgs>(oncmdHiddenEditor);
                cmdDocStatusChange = new DelegateCommand<object>(oncmdDocStatusChange);

                cmdFocusedRowChanged = new RelayCommand<FocusedRowChangedEventArgs>(OnCmdFocusedRowChanged);

                cmdSubmitDoc = new DelegateCommand<object>(oncmdSubmitDoc);

                cmdRCTabItemChanged = new RelayCommand<object>(oncmdRCTabItemChanged);
                cmdbtnGetCommodtyDetail = new DelegateCommand<object>(oncmdbtnGetCommodtyDetail);

                objDateTime = Agent.GetServerDate();
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        public ICommand cmdbtnGetCommodtyDetail { get; private set; }
        /// <summary>
        /// Fills the detail grid and the payment rows for the chosen planner, scheme, month and
        /// vendor through two asynchronous calls. Nothing is sent until both month and scheme are
        /// set; a missing vendor gets a message.
        /// </summary>
        private void oncmdbtnGetCommodtyDetail(object obj)
        {
            try
            {
                if (objdbmlIndentVendorRow == null)
                {
                    return;
                }
                if (!commonStatic.IsDateNull(objdbmlIndentVendorRow.IndentMonth) && objdbmlIndentVendorRow.SchemeId != null && objdbmlIndentVendorRow.SchemeId != 0)
                {
                    if (objdbmlIndentVendorRow.VendorRegistrationId != null && objdbmlIndentVendorRow.VendorRegistrationId != 0)
                    {
                        AgentCommodity.IndentPlannerDetailViewGetByIndentPlannerId(objdbmlIndentVendorRow.IndentPlannerId, IndentPlannerDetailViewGetByIndentPlannerIdCompleted);

                        AgentCommodity.PaymentProcessViewGetBySchemeIdMonthVendorId(Convert.ToInt32(objdbmlIndentVendorRow.SchemeId),
                        Convert.ToDateTime(objdbmlIndentVendorRow.IndentMonth), Convert.ToInt32(objdbmlIndentVendorRow.VendorRegistrationId), PaymentProcessViewGetBySchemeIdMonthVendorIdCompleted);
                    }
                    else
                    {
                        commonStatic.MessageBoxInformation("Plese select Vender.");
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        public RelayCommand<object> cmdGrdLoaded { get; private set; }
        
        public RelayCommand<InitNewRowEventArgs> cmdInitNewRow { get; private set; }
       
        public RelayCommand<GridRowValidationEventArgs> cmdValidateRow { get; private set; }
        public RelayCommand<DevExpress.Xpf.Editors.EditValueChangedEventArgs> cmdEditValueChanged { get; private set; }
       

        public RelayCommand<EditorEventArgs> cmdHiddenEditor { get; private set; }
        public RelayCommand<System.Windows.Input.KeyEventArgs> cmdPreviewKeyDown { get; private set; }
        public RelayCommand<FocusedRowChangedEventArgs> cmdFocusedRowChanged { get; private set; }
        public ICommand cmdMouseDoubleClickHOF { get; private set; }
        public ICommand cmdSchmeCategory { get; private set; }

        public ICommand cmdRefreshlkp { get; private set; }
        /// <summary>
        /// The argument names the lookup to refresh: document number, vendor, scheme or month list.
        /// Other names are ignored, and a null argument fails in GetType and goes to the catch.
        /// </summary>
        private void oncmdRefreshlkp(object obj)
        {
            try
            {
                var objtype = obj.GetType();
                if (objtype.Name == "String")
                {

                    if (obj.ToString() == "lkpDOCNo")
                    {
                        IndentPlannerGetApproved();
                    }
                    if (obj.ToString() == "lkpVender")
                    {
                        GetVendorRegistrationRecord();
                    }
                    if (obj.ToString() == "lkpScheme")
                    {
                        BusinessProcessWise();
                    }
                    if (obj.ToString() == "lkpMonthYear")
                    {
                        CreateCalander();
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        //grd validation
        private void OncmdValidateRow(GridRowValidationEventArgs obj)
        {
            // Validates a grid row before it is accepted. The checks run in order: commodity (also
            // not 0), category, godown, quantity, rate, then duplicates. The first failure shows a
            // message, focuses its column and marks the row invalid.
            try
            {
                if (obj != null)
                {
                    if (propGrd == null)
                    {
                        return;
                    }
                    if (obj != null)
                    {
                        // The grid that raised the event replaces the stored grid, so
                        // SetFocusedGridColumn acts on it.
                        propGrd = (GridControl)obj.OriginalSource;
                    }

                    int intCnt;

                    var objdbmlIndentVendorDetailLocalRow = (dbmlIndentVendorDetail)obj.Row;

                    

                    var objdbmlIndentVendorDetailLocal = (dbmlIndentVendorDetail)obj.Row;

                    if (objdbmlIndentVendorDetailLocal.CommodityId == null || objdbmlIndentVendorDetailLocal.CommodityId == 0)
                    {
                        commonStatic.MessageBoxInformation("Please enter Commodity.");
                        SetFocusedGridColumn("CommodityId");
                        obj.IsValid = false;
                        return;
                    }
                    if (objdbmlIndentVendorDetailLocal.CategoryId == null)
                    {
                        commonStatic.MessageBoxInformation("Please enter Category.");
                        SetFocusedGridColumn("CategoryId");
                        obj.IsValid = false;
                        return;
                    }
                    if (objdbmlIndentVendorDetailLocal.GodownId == null)
                    {
                        commonStatic.MessageBoxInformation("Please enter Godown.");
                        SetFocusedGridColumn("GodownId");
                        obj.IsValid = false;
                        return;
                    }

                    if (objdbmlIndentVendorDetailLocal.Quantity == null)
                    {
                        commonStatic.MessageBoxInformation("Quantity should not be empty!");
                        SetFocusedGridColumn("Quantity");
                        obj.IsValid = false;
                        return;
                    }

                    if (objdbmlIndentVendorDetailLocal.Rate == null)
                    {
                        commonStatic.MessageBoxInformation("Rate should not be empty!");
                        SetFocusedGridColumn("Rate");
                        obj.IsValid = false;
                        return;
                    }
                    if (objdbmlIndentVendorDetail != null)
                    {
                        // The count includes the row itself, so more than one match means another
                        // row has the same commodity, category and godown. Example: two rows with
                        // commodity 5, category 2 and godown 7 give a count of 2 and are rejected.
                        intCnt = objdbmlIndentVendorDetail.Where(Item => Item.CommodityId == objdbmlIndentVendorDetailLocalRow.CommodityId && Item.CategoryId == objdbmlIndentVendorDetailLocalRow.CategoryId && Item.GodownId == objdbmlIndentVendorDetailLocalRow.GodownId).Count();

                        if (intCnt > 1)
                        {
                            commonStatic.MessageBoxInformation("The Category , Commodity and Godown already exists. ");
                            obj.IsValid = false;
                            SetFocusedGridColumn("CommodityId");
                            return;
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }


        private void OnCmdFocusedRowChanged(FocusedRowChangedEventArgs obj)
        {
            try
            {
                int intOldIndentVendorDetailId = 0;
                int intNewIndentVendorDetailId = 0;
                                
                var objdbmlIndentVendorDetailNewRow = (dbmlIndentVendorDetail)obj.NewRow;
                var objdbmlIndentVendorDetailOldRow = (dbmlIndentVendorDetail)obj.OldRow;

                var objdbmlIndentVendorDetailNewRow1 = (dbmlIndentVendorDetail)obj.NewRow;
                var objdbmlIndentVendorDetailOldRow1 = (dbmlIndentVendorDetail)obj.OldRow;

                if (objdbmlIndentVendorDetailOldRow != null)
                {
                    intOldIndentVendorDetailId = objdbmlIndentVendorDetailOldRow.IndentVendorDetailId;
                }
                if (objdbmlIndentVendorDetailNewRow != null)
                {
                    intNewIndentVendorDetailId = objdbmlIndentVendorDetailNewRow.IndentVendorDetailId;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Runs when a grid editor closes. When a commodity or category edit differs from the copy,
        /// it looks up the rate synchronously, refreshes the copy, then recomputes Amount as Rate
        /// times Quantity. Example: rate 25.50 and quantity 40 give 1020.00.
        /// </summary>
        private void oncmdHiddenEditor(EditorEventArgs obj)
        {
            try
            {
                if (propGrd == null || obj == null)
                {
                    return;
                }
                string aaa = propGrd.Name;

                if (propGrd != null)
                {
                    var objdbmlIndentVendorDetailEditorRow = new dbmlIndentVendorDetail();
                    objdbmlIndentVendorDetailEditorRow = (dbmlIndentVendorDetail)obj.Row;

                    if (((GridColumn)obj.Column).FieldName == "CommodityId" || ((GridColumn)obj.Column).FieldName == "CategoryId")
                    {
                        // A copy row with the same commodity, category and serial number means the
                        // row has not changed since the last lookup, and the method returns
                        // without touching rate or amount.
                        int intCnt = listIndentVendorDetailBkp.Where(item => 
                            item.CommodityId == objdbmlIndentVendorDetailEditorRow.CommodityId && item.CategoryId == objdbmlIndentVendorDetailEditorRow.CategoryId && item.SrNo == objdbmlIndentVendorDetailEditorRow.SrNo).Count();

                        if (intCnt < 1)
                        {
                            // The rate is fetched only when commodity, scheme and category are all
                            // positive and the indent month is set; otherwise the rate stays as it
                            // is.
                            if ((objdbmlIndentVendorDetailEditorRow.CommodityId != null)
                            && (objdbmlIndentVendorRow.SchemeId != null)
                            && (objdbmlIndentVendorDetailEditorRow.CategoryId != null)
                            && (objdbmlIndentVendorRow.IndentMonth != null)
                            && objdbmlIndentVendorDetailEditorRow.CommodityId > 0
                            && objdbmlIndentVendorRow.SchemeId > 0
                            && objdbmlIndentVendorDetailEditorRow.CategoryId > 0)
                            {
                                var Cntact = AgentCommodity.GetCommodityRate(Convert.ToInt32(objdbmlIndentVendorDetailEditorRow.CommodityId),
                                                                    Convert.ToInt32(objdbmlIndentVendorRow.SchemeId),
                                                                    Convert.ToInt32(objdbmlIndentVendorDetailEditorRow.CategoryId),
                                                                    Convert.ToDateTime(objdbmlIndentVendorRow.IndentMonth));

                                if (Cntact.objdbmlStatus.StatusId == 1 && Cntact.objdbmlCommodityRate.Count > 0)
                                {
                                    objdbmlIndentVendorDetailEditorRow.Rate = Cntact.objdbmlCommodityRate.FirstOrDefault().Rate;
                                }
                                else
                                {
                                    commonStatic.MessageBoxInformation(Cntact.objdbmlStatus.Status);
                                }
                            }

                            // The copy now matches the grid, so closing the same editor again with
                            // no change does not trigger another lookup.
                            if (objdbmlIndentVendorDetail.Count > 0)
                            {
                                GeneralColl<dbmlIndentVendorDetail>.CopyCollection(objdbmlIndentVendorDetail, listIndentVendorDetailBkp);
                            }
                            else
                            {
                                listIndentVendorDetailBkp.Clear();
                            }
                            
                        }
                        else
                        {
                            return;
                        }
                    }

                    if (objdbmlIndentVendorDetailEditorRow != null)
                    {
                        if (objdbmlIndentVendorDetailEditorRow.Rate != null && objdbmlIndentVendorDetailEditorRow.Quantity != null)
                        {
                            objdbmlIndentVendorDetailEditorRow.Amount = (decimal?)objdbmlIndentVendorDetailEditorRow.Rate * (decimal?)objdbmlIndentVendorDetailEditorRow.Quantity;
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
        /// Requests the scheme and commodity category lists again through BusinessProcessWise.
        /// </summary>
        private void oncmdSchmeCategory(object obj)
        {
            try
            {
                BusinessProcessWise();
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// After confirmation, removes the selected detail row from the grid collection. Serial
        /// numbers are not renumbered here; oncmdInitNewRow renumbers them when the next row is
        /// started.
        /// </summary>
        public void bbtnDeleteFun(object objparameter)
        {
            try
            {
                if (objparameter != null)
                {
                    if (commonStatic.MessageBoxConfirmation("Do you want to Remove") == MessageBoxResult.Yes)
                    {
                        if (objdbmlIndentVendorDetailRow != null)
                        {
                            objdbmlIndentVendorDetail.Remove(objdbmlIndentVendorDetailRow);
                        }
                        intRowHandle = intRowHandle - 1;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        private void GetPlannerValue(int intIndentPlannerId)
        {
        }

        /// <summary>
        /// When the grid starts a new row, every row in the collection is renumbered from 1 in
        /// collection order. Example: rows numbered 1, 3 and 4 become 1, 2 and 3.
        /// </summary>
        private void oncmdInitNewRow(InitNewRowEventArgs obj)
        {
            try
            {
                if (propGrd != null)
                {
                    int intSrNo = 1;
                    foreach (dbmlIndentVendorDetail IndentRow  in objdbmlIndentVendorDetail)
                    {
                       IndentRow.SrNo = intSrNo;
                       intSrNo = intSrNo + 1;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Only in add or edit mode: choosing a planner document copies its planner month into the
        /// header's indent month.
        /// </summary>
        private void oncmdEditValueChanged(EditValueChangedEventArgs e)
        {
            try
            {
                if (IsAddHeader || IsEditHeader)
                {
                    if (e.NewValue != e.OldValue)
                    {
                        object sender = e.OriginalSource;
                        edmxIndentPlanner objIndentPlanner = new edmxIndentPlanner();


                        if (((EPSLookUpEdit)sender).SelectedValue != null)
                        {
                            // The lookup's selected value is a thread-safe proxy; OriginalRow
                            // holds the actual edmxIndentPlanner.
                            objIndentPlanner = ((ReadonlyThreadSafeProxyForObjectFromAnotherThread)(((EPSLookUpEdit)sender).SelectedValue)).OriginalRow as edmxIndentPlanner;

                            objdbmlIndentVendorRow.IndentMonth = objIndentPlanner.PlannerMonth;
                           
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
        /// Enter on the Rate column of the last visible row of the grid named
        /// "grdMemberInformation" commits the edit; other keys, columns and grids are left to the
        /// grid.
        /// </summary>
        private void oncmdPreviewKeyDown(System.Windows.Input.KeyEventArgs obj)
        {
            try
            {
                if (obj == null)
                {
                    return;
                }
                if (obj.Key == Key.Enter)
                {
                    if (propGrd != null)
                    {
                        if (propGrd.Name == "grdMemberInformation")
                        {
                            if (propGrd.View != null)
                            {
                                if (propGrd.CurrentColumn == propGrd.Columns["Rate"])
                                {
                                    if (propGrd.View.FocusedRowHandle == propGrd.VisibleRowCount - 1)
                                    {
                                        propGrd.View.CommitEditing(true, true);
                                    }
                                }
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

        #region Service Callbacks

        /// <summary>
        /// Handles every document load: the grid double-click, the navigated document and the
        /// reload after save. On success, when activity rows exist, it resets the buttons for the
        /// current step and loads that step's rights synchronously, then fills the screen with
        /// SetSearchedDocument. The busy flag is cleared in every case.
        /// </summary>
        private void IndentVendorGetByIndentVendorIdCompleted(object sender, IndentVendorGetByIndentVendorIdCompletedEventArgs e)
        {
            try
            {
                objreturndbmlIndentVendorLocal = e.Result;
                if (objreturndbmlIndentVendorLocal.objdbmlStatus.StatusId == 1)
                {
                    objreturndbmlIndentVendor = objreturndbmlIndentVendorLocal;
                    if (objreturndbmlIndentVendorLocal.objdbmlWorkFlowActivityView.Count > 0)
                    {
                        objucButtonControl.EnableDisableActionsPageLoad(intBusinessProcessId, objreturndbmlIndentVendorLocal.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId);
                        returndbmlBPWFElementLinkView objReturndbmlBPWFElementLinkView = Agent.ElementsRightsViewGetByBPIdWorkFlowIdOfficeIdUserId(intBusinessProcessId, objreturndbmlIndentVendorLocal.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId);
                        if (objReturndbmlBPWFElementLinkView != null && objReturndbmlBPWFElementLinkView.objdbmlStatus.StatusId == 1)
                        {
                            objdbmlBPWFElementLinkView = objReturndbmlBPWFElementLinkView.objdbmlBPWFElementLinkView;
                        }
                        else
                        {
                            isBusy = false;
                            commonStatic.MessageBoxError(objReturndbmlBPWFElementLinkView != null ? objReturndbmlBPWFElementLinkView.objdbmlStatus.Status : "Unable to load element rights.");
                        }
                    }
                    SetSearchedDocument();
                    isBusy = false;
                }
                else
                {
                    isBusy = false;
                    commonStatic.MessageBoxError(objreturndbmlIndentVendorLocal.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                isBusy = false;
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
            finally
            {
                isBusy = false;
            }
        }

        /// <summary>
        /// Replaces the detail rows with one row per planner detail, linked back to the planner row
        /// with link business-process id 1094. Quantity is what remains unlinked. Example:
        /// IndentQty 500 with LinkIndentQty 120 gives 380, and at rate 30 an amount of 11400. An
        /// empty result leaves the current rows.
        /// </summary>
        private void IndentPlannerDetailViewGetByIndentPlannerIdCompleted(object sender, IndentPlannerDetailViewGetByIndentPlannerIdCompletedEventArgs e)
        {
            try
            {
                returndbmlIndentPlannerDetail objReturndbmlIndentPlannerDetail = e.Result;
                if (objReturndbmlIndentPlannerDetail != null && objReturndbmlIndentPlannerDetail.objdbmlStatus.StatusId == 1)
                {
                    objdbmlIndentPlannerDetailView = objReturndbmlIndentPlannerDetail.objdbmlIndentPlannerDetailView;
                    if (objdbmlIndentPlannerDetailView != null && objdbmlIndentPlannerDetailView.Count > 0)
                    {
                        objdbmlIndentVendorDetail = new ObservableCollection<dbmlIndentVendorDetail>();
                        int intSrNo = 1;
                        foreach (dbmlIndentPlannerDetailView PlannerRow in objdbmlIndentPlannerDetailView)
                        {
                            // Null linked quantity and rate are set to 0 on the planner row
                            // itself, so the subtraction and product below don't turn null.
                            if (PlannerRow.LinkIndentQty == null)
                            {
                                PlannerRow.LinkIndentQty = 0;
                            }
                            if (PlannerRow.Rate == null)
                            {
                                PlannerRow.Rate = 0;
                            }

                            dbmlIndentVendorDetail objDetailRow = new dbmlIndentVendorDetail();
                            objDetailRow.CommodityId = PlannerRow.CommodityId;
                            objDetailRow.SchemeId = PlannerRow.SchemeId;
                            objDetailRow.CategoryId = PlannerRow.CategoryId;
                            objDetailRow.GodownId = PlannerRow.GodownId;
                            objDetailRow.LinkDetailId = PlannerRow.IndentPlannerDetailId;
                            objDetailRow.LinkBPId = 1094;
                            objDetailRow.Quantity = PlannerRow.IndentQty - PlannerRow.LinkIndentQty;
                            objDetailRow.Rate = PlannerRow.Rate;
                            objDetailRow.PendingQty = 0;
                            objDetailRow.CancelQty = 0;
                            objDetailRow.UOMId = Convert.ToInt32(PlannerRow.UOMId);
                            objDetailRow.Amount = objDetailRow.Quantity * objDetailRow.Rate;
                            objDetailRow.SrNo = intSrNo++;
                            objdbmlIndentVendorDetail.Add(objDetailRow);
                        }
                    }
                }
                else
                {
                    isBusy = false;
                    commonStatic.MessageBoxError(objReturndbmlIndentPlannerDetail.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                isBusy = false;
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// On success, the payment grid shows the payment rows for the chosen scheme, month and
        /// vendor.
        /// </summary>
        private void PaymentProcessViewGetBySchemeIdMonthVendorIdCompleted(object sender, PaymentProcessViewGetBySchemeIdMonthVendorIdCompletedEventArgs e)
        {
            try
            {
                returndbmlPaymentProcessDetail objReturndbmlPaymentProcessDetail = e.Result;
                if (objReturndbmlPaymentProcessDetail != null && objReturndbmlPaymentProcessDetail.objdbmlStatus.StatusId == 1)
                {
                    objdbmlPaymentProcessDetailViewlist = new ObservableCollection<dbmlPaymentProcessDetailView>();
                    objdbmlPaymentProcessDetailViewlist = objReturndbmlPaymentProcessDetail.objdbmlPaymentProcessDetailView;
                }
                else
                {
                    isBusy = false;
                    commonStatic.MessageBoxError(objReturndbmlPaymentProcessDetail.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                isBusy = false;
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Stores the workflow steps and takes the one with the lowest Sequence as the starting
        /// step; for example, steps at 2, 3 and 5 give step 2. Its rights become both the edit
        /// rights and the add rights, the button bar is set for it, and any pending navigated
        /// document is then opened.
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
                        int intWorkFlowId = objreturndbmlWorkFlow.objdbmlWorkFlow.Where(lstRow => lstRow.Sequence == objreturndbmlWorkFlow.objdbmlWorkFlow.Min(itm => itm.Sequence)).FirstOrDefault().WorkFlowId;
                        returndbmlBPWFElementLinkView objReturndbmlBPWFElementLinkView = Agent.ElementsRightsViewGetByBPIdWorkFlowIdOfficeIdUserId(intBusinessProcessId, intWorkFlowId);
                        objucButtonControl.EnableDisableActionsPageLoad(intBusinessProcessId, intWorkFlowId);
                        if (objReturndbmlBPWFElementLinkView != null && objReturndbmlBPWFElementLinkView.objdbmlStatus.StatusId == 1)
                        {
                            objdbmlBPWFElementLinkView = objReturndbmlBPWFElementLinkView.objdbmlBPWFElementLinkView;
                            objdbmlBPWFElementLinkViewForAdd = objReturndbmlBPWFElementLinkView.objdbmlBPWFElementLinkView;
                        }
                        else
                        {
                            isBusy = false;
                            commonStatic.MessageBoxError(objReturndbmlBPWFElementLinkView != null ? objReturndbmlBPWFElementLinkView.objdbmlStatus.Status : "Unable to load element rights.");
                        }
                    }
                    if (intNavFPSHeaderId > 0)
                    {
                        GetIndentToVenderGetByAKcId();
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
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// After an inserted activity succeeds, the returned rows become the current activity and
        /// the rights are reloaded for the new step. The stored operation then picks the window to
        /// close, the button state and the message. An operation not in the switch gets only the
        /// refresh.
        /// </summary>
        private void WorkFlowActivityInsertCompleted(object sender, WorkFlowActivityInsertCompletedEventArgs e)
        {
            try
            {
                returndbmlWorkFlowActivity objReturndbmlWorkFlowActivity = e.Result;
                if (objReturndbmlWorkFlowActivity != null && objReturndbmlWorkFlowActivity.objdbmlStatus.StatusId == 1)
                {
                    objdbmlWorkFlowActivityView = objReturndbmlWorkFlowActivity.objdbmlWorkFlowActivity;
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
                            // After a change of status, Hold leaves only status changes available;
                            // any other status gets the active button set.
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
                    isBusy = false;
                    commonStatic.MessageBoxError(objReturndbmlWorkFlowActivity.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// After an accept succeeds, the returned activity rows become current, the workflow
        /// control shows the new holder and status, and the buttons are set from them.
        /// </summary>
        private void WorkFlowActivityEditCompleted(object sender, WorkFlowActivityEditCompletedEventArgs e)
        {
            try
            {
                returndbmlWorkFlowActivity objReturndbmlWorkFlowActivity = e.Result;
                if (objReturndbmlWorkFlowActivity != null && objReturndbmlWorkFlowActivity.objdbmlStatus.StatusId == 1)
                {
                    objdbmlWorkFlowActivityView = objReturndbmlWorkFlowActivity.objdbmlWorkFlowActivity;
                    objucButtonControl.EnableDisableActions("accept");
                    if (objdbmlWorkFlowActivityView != null)
                    {
                        objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId, objdbmlWorkFlowActivityView.FirstOrDefault().DocId, objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId, objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId, objdbmlWorkFlowActivityView.FirstOrDefault().UserId);
                        SetRightsAfterChangeStatus();
                    }
                    commonStatic.MessageBoxInformation("Application Accepted Successfully!");
                }
                else
                {
                    isBusy = false;
                    commonStatic.MessageBoxError(objReturndbmlWorkFlowActivity.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                isBusy = false;
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Fills the unit list on success; otherwise shows the server's status text.
        /// </summary>
        private void UOMGetAllCompleted(object sender, UOMGetAllCompletedEventArgs e)
        {
            try
            {
                returndbmlUOM objReturndbmlUOM = e.Result;
                if (objReturndbmlUOM != null && objReturndbmlUOM.objdbmlStatus.StatusId == 1)
                {
                    objdbmlUOMList = objReturndbmlUOM.objdbmlUOM;
                }
                else
                {
                    commonStatic.MessageBoxError(objReturndbmlUOM.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Fills the scheme type list loaded at construction; otherwise shows the server's status
        /// text.
        /// </summary>
        private void DistinctSchemeCategoryGetBySchemePropertyIdCompleted(object sender, DistinctSchemeCategoryGetBySchemePropertyIdCompletedEventArgs e)
        {
            try
            {
                returndbmlDistinctSchemeCategory objReturndbmlDistinctSchemeCategory = e.Result;
                if (objReturndbmlDistinctSchemeCategory.objdbmlStatus.StatusId == 1)
                {
                    objdbmlSchemeTypeList = objReturndbmlDistinctSchemeCategory.objdbmlSchemeCategory;
                }
                else
                {
                    commonStatic.MessageBoxError(e.Result.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// A call that ended in error is treated like an empty answer: the property list is left
        /// unchanged and no message is shown.
        /// </summary>
        private void PropertiesGetByPropertyIdCompleted(object sender, PropertiesGetByPropertyIdCompletedEventArgs e)
        {
            returndbmlProperties objReturndbmlProperties = e.Error == null ? e.Result : null;
            if (objReturndbmlProperties != null && objReturndbmlProperties.objdbmlStatus.StatusId == 1)
            {
                objdbmlPropertyList = objReturndbmlProperties.objdbmlProperties;
            }
        }

        /// <summary>
        /// Fills the commodity list on success; otherwise shows the server's status text.
        /// </summary>
        private void CommodityGetAllCompleted(object sender, CommodityGetAllCompletedEventArgs e)
        {
            try
            {
                returndbmlCommodity objReturndbmlCommodity = e.Result;
                if (objReturndbmlCommodity != null && objReturndbmlCommodity.objdbmlStatus.StatusId == 1)
                {
                    objdbmlCommodityList = objReturndbmlCommodity.objdbmlCommodity;
                }
                else
                {
                    commonStatic.MessageBoxError(objReturndbmlCommodity.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// A call that ended in error, or any status other than 1, leaves the godown list unchanged
        /// without a message.
        /// </summary>
        private void GodownGetAllCompleted(object sender, GodownGetAllCompletedEventArgs e)
        {
            returndbmlGodown objReturndbmlGodown = e.Error == null ? e.Result : null;
            if (objReturndbmlGodown != null && objReturndbmlGodown.objdbmlStatus.StatusId == 1)
            {
                objdbmlGodownList = objReturndbmlGodown.objdbmlGodown;
            }
        }

        #endregion

        #region Navigation

        /// <summary>
        /// Bound by the view to show the confirmation that ConfirmNavigationRequest raises.
        /// </summary>
        public IInteractionRequest NavigationInteractionRequest
        {
            get { return navigationInteractionRequest; }
        }

        /// <summary>
        /// False by default, so navigation away proceeds without asking.
        /// </summary>
        private bool _confirmNavigation;
        public bool ConfirmNavigation
        {
            get { return _confirmNavigation; }
            set
            {
                _confirmNavigation = value;
                base.RaisePropertyChanged(() => ConfirmNavigation);
            }
        }

        /// <summary>
        /// When confirmation is on, a dialog is shown and navigation continues only if the user
        /// confirms.
        /// </summary>
        public void ConfirmNavigationRequest(NavigationContext navigationContext, Action<bool> continuationCallback)
        {
            if (!ConfirmNavigation)
            {
                continuationCallback(true);
            }
            else
            {
                Confirmation objConfirmation = new Confirmation();
                objConfirmation.Content = "Proceed with navigation?";
                objConfirmation.Title = "Confirm Navigation";
                navigationInteractionRequest.Raise(objConfirmation, c => continuationCallback(c.Confirmed));
            }
        }

        /// <summary>
        /// Prism reuses this instance only when its current business process has the id in the
        /// navigation parameters; a missing parameter converts to 0 and matches only an entry whose
        /// id is 0.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            bool blnIsTarget = false;
            string id = navigationContext.Parameters["BusinessProcessId"];
            if (base.CurrentItem != null && base.CurrentItem.BusinessProcessId == Convert.ToInt32(id))
            {
                blnIsTarget = true;
            }
            return blnIsTarget;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        /// <summary>
        /// Reads the business process id (0 when it doesn't parse) and the optional document id,
        /// then starts the scheme loads and sets CurrentItem and the title. Last, it builds the
        /// commands.
        /// </summary>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            string id = navigationContext.Parameters["BusinessProcessId"];
            if (!string.IsNullOrEmpty(id))
            {
                int intId;
                int.TryParse(id, out intId);
                intBusinessProcessId = intId;
                BusinessProcessWise();
                intNavFPSHeaderId = string.IsNullOrEmpty(navigationContext.Parameters["DocId"]) ? 0 : Convert.ToInt32(navigationContext.Parameters["DocId"]);

                // When the business process is not in the list, the title from the navigation
                // parameters is kept.
                base.CurrentItem = commonStatic.dbmlBusinessProcessList.FirstOrDefault(item => item.BusinessProcessId == Convert.ToInt32(id));
                base.RaisePropertyChanged("CurrentItem");

                // The title from the parameters joins the Hindi and English titles with two
                // spaces. A business process entry with both titles gives "Hindi / English"; with
                // one title, that title; with neither, its BusinessProcessName.
                ViewTitle = Convert.ToString(navigationContext.Parameters["ViewTitleHin"]) + "  " + Convert.ToString(navigationContext.Parameters["ViewTitleEng"]);
                if (base.CurrentItem != null && !string.IsNullOrEmpty(base.CurrentItem.ViewTitleHindi) && !string.IsNullOrEmpty(base.CurrentItem.ViewTitle))
                {
                    ViewTitle = Convert.ToString(base.CurrentItem.ViewTitleHindi) + " / " + Convert.ToString(base.CurrentItem.ViewTitle);
                }
                else if (base.CurrentItem != null)
                {
                    ViewTitle = !string.IsNullOrEmpty(base.CurrentItem.ViewTitleHindi) ? Convert.ToString(base.CurrentItem.ViewTitleHindi)
                        : !string.IsNullOrEmpty(base.CurrentItem.ViewTitle) ? Convert.ToString(base.CurrentItem.ViewTitle)
                        : base.CurrentItem.BusinessProcessName;
                }

                // Commands are rebuilt on every navigation, and the save date is read again.
                InitializeCommands();

                // This load is attempted here only when the track control already exists, which is
                // the case when navigating back to a view that has already loaded. A first load
                // goes through WorkFlowGetByBPIdCompleted instead.
                if (objucTrack != null && intNavFPSHeaderId > 0)
                {
                    GetIndentToVenderGetByAKcId();
                }
                isBusy = false;
            }
        }

        #endregion
    }
}
