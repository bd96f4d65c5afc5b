/*
 * Holds the payment process screen's state, the bound properties that raise change notifications
 * for the view, the constructor that starts loading the lookup data, and the handlers that capture
 * the screen's custom controls. The constructor marks the view busy and assigns data service
 * queries for scheme category, payment mode, payment type, allocation type and approved vendors.
 * It then reads the server date, starts an asynchronous commodity load, creates empty payment rows
 * and lists, wires the report and print commands and builds the month-year list. The lookup
 * loaders share DSClient, and most of them reassign it from Agent before setting their query. A
 * status change copies the hold remark and hold action into the loaded workflow activity view and
 * submits it through AgentCommon, setting strSubmitOperation first.
 */
#region namespace
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Microsoft.Practices.Prism.Events;
using CommodityModule.Services;
using Common;
using GalaSoft.MvvmLight.Command;
using System.Windows.Input;
using System.Windows.Controls;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using Common.SmartePDSService;
using Common.CustomControls;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using Microsoft.Practices.Prism.Commands;
using System.Windows;
using System.Windows.Threading;
using System.Linq;
using DevExpress.Xpf.Grid;
using System.Data.Services.Client;
using System.Reflection;
using Common.ServiceAgent.MasterWCFAgent;
using Common.ServiceAgent.FPSWCFAgent;
using Common.ServiceAgent.CommodityWCFAgent;
using Common.ServiceAgent.CommonWCFAgent;
#endregion

namespace CommodityModule.ViewModels
{
    public partial class PaymentProcessViewModel : VMbase, IConfirmNavigationRequest, INavigationAware
    {
        #region variable declaration
        ObservableCollection<dbmlWorkFlow> _dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>();

        List<ActivityStatus> _lstActivityStatus = new List<ActivityStatus>();
        dbmlPaymentProcess _objGlobaldbmlPaymentProcessRow = new dbmlPaymentProcess();
        ObservableCollection<dbmlPaymentProcessDetail> _objGlobaldbmlPaymentProcessDetail = new ObservableCollection<dbmlPaymentProcessDetail>();
        ObservableCollection<dbmlPaymentProcessDetail> _objGlobalCanceldbmlPaymentProcessDetail= new ObservableCollection<dbmlPaymentProcessDetail>();
        ObservableCollection<dbmlPaymentProcessOrderReference> _objdbmlPaymentProcessOrderReference = new ObservableCollection<dbmlPaymentProcessOrderReference>();
        dbmlPaymentProcessOrderReference _objdbmlPaymentProcessOrderReferenceRow = new dbmlPaymentProcessOrderReference();
        ObservableCollection<dbmlPaymentProcessOrderReferenceView> _objdbmlPaymentProcessOrderReferenceView = new ObservableCollection<dbmlPaymentProcessOrderReferenceView>();
        ObservableCollection<dbmlPaymentProcessOrderReferenceView> _objdbmlGlobalPaymentProcessOrderReferenceView = new ObservableCollection<dbmlPaymentProcessOrderReferenceView>();
        dbmlPaymentProcessOrderReferenceView _objdbmlPaymentProcessOrderReferenceViewRow = new dbmlPaymentProcessOrderReferenceView();
        ObservableCollection<dbmlGOIAllocationPaymentProcessView> _objdbmlGOIAllocationPaymentProcessView = new ObservableCollection<dbmlGOIAllocationPaymentProcessView>();
        ObservableCollection<dbmlProperties> _listProperty = new ObservableCollection<dbmlProperties>();
        ObservableCollection<dbmlAuthorityOrder> _listdbmlAuthorityOrder = new ObservableCollection<dbmlAuthorityOrder>();

        /// <summary>
        /// The four service agents are created with the view model and kept for its lifetime; every
        /// remote call in this partial goes through one of them.
        /// </summary>
        MasterWCFagent Agent = new MasterWCFagent();
        FPSWCFAgent AgentFPS = new FPSWCFAgent();
        CommodityWCFAgent AgentCommodity = new CommodityWCFAgent();
        CommonWCFAgent AgentCommon = new CommonWCFAgent();

        ObservableCollection<dbmlMonthYear> _objdbmlMonthYearList = new ObservableCollection<dbmlMonthYear>();
        /// <summary>
        /// Starts true for each new view model instance; it is not read or changed in this partial.
        /// </summary>
        bool IsLoadPreData = true;
        int intNavPaymentProcessHeaderId = 0;
        int intOfficeId = 0;
        int intPkPaymentProcessId = 0;
        /// <summary>
        /// Starts as an empty string rather than null, so the bound search box and any code that
        /// reads it get a usable value before the user types.
        /// </summary>
        string _txtHeaderSearch = "";
        int _TabControlMainIndex = 0;
        bool _AllowEditingGOIPopup = false;
        bool _EnabledbtnGOIAllocation = false;
        bool _EnableControlScheme = false;
        /// <summary>
        /// The payment order edit, save and cancel buttons all start disabled until some state
        /// change enables them.
        /// </summary>
        bool _IsEnabledBtnEditPO = false, _IsEnabledBtnSavePO = false, _IsEnabledBtnCancelPO = false;
        /// <summary>
        /// The payment reference buttons likewise all start disabled.
        /// </summary>
        bool _IsEnabledBtnEditPayRef = false, _IsEnabledBtnCancelPayRef = false, _IsEnabledBtnSavePayRef = false;
        bool blnGridStatus = true;
        /// <summary>
        /// These grid instances are placeholders; the private propGrd, propGrdPayRef and
        /// propGrdPayOrder properties let them be replaced by the grids actually on the screen.
        /// </summary>
        GridControl _Propgrd = new GridControl();
        GridControl _propGrdPayRef = new GridControl();
        GridControl _propGrdPayOrder = new GridControl();
        bool _EnableControl = false;
        bool _EnableControlPO = false;
        bool _EnableControlPRef = false;
        int _intRowHandle = 0;
        bool _isBusy = false;
        string _ViewTitle = "";
        bool blnEscap = false;
        bool blnHiddenEditor = false;
        bool btnPOEdit = false, btnPOREdit = false;
        /// <summary>
        /// oncmdDocStatusChange sets this to "changestatus" before calling WorkFlowActivityInsert,
        /// so the value is already in place when the WorkFlowActivityInsertCompleted callback runs.
        /// </summary>
        private string strSubmitOperation = string.Empty;
        private bool IsAddHeader = false;
        private bool IsEditHeader = false;
        private bool IsPaymentOrderWF = false;
        private bool IsPaymentReferenceWF = false;
        bool _AllowEditingPaymentDetail = false;
        bool _AllowEditingPayRef = false;
        bool _AllowEditingPO = false;
        private DateTime? _dtFromDate = null;
        private DateTime? _dtToDate = null;
        /// <summary>
        /// Read once from SecurityInfoClient when the view model is constructed; later changes
        /// there are not seen unless dateFormat is assigned again.
        /// </summary>
        private string _dateFormat = SecurityInfoClient.DateFormat;
        private bool _IsEnabledPrint = true;
        private string _Remark = string.Empty;
        private bool _EnabledWF = false;
        private string _HoldRemark = string.Empty;
        #endregion


        /// <summary>
        /// Each load step runs in order inside one try block, so an exception in any step skips
        /// every step after it and is reported through the shared exception message box.
        /// </summary>
        public PaymentProcessViewModel(IDataService dataService, IEventAggregator eventAggregator,IRegionManager regionManager)
        {
            try
            {
                // Set before any load starts so the bound busy indicator shows while the lookups
                // are fetched; nothing in this constructor sets it back to false.
                this.isBusy = true;
                // Created before the lookups so the navigation confirmation request exists even if
                // a later step throws.
                navigationInteractionRequest = new InteractionRequest<Confirmation>();
                // These three calls only assign DataServiceQuery objects to bound properties; the
                // data itself is fetched by whatever controls are bound to those queries.
                SchmeCategoryGetBySchmeCategoryPropertyId();
                PropertyGetByPropertyTypeIdPaymentMode();
                PropertyGetByPropertyTypeIdPaymentType();

                // ServerDate's setter raises no change notification, so bindings only see this
                // value if they read it after construction.
                ServerDate = Agent.GetServerDate();
                VendorRegistrationViewGetAll();
                PropertyGetByPropertyTypeId();
                // Runs asynchronously; the commodity list arrives later through
                // CommodityGetAllCompleted, so code placed after this line cannot rely on it.
                Agent.CommodityGetAll(CommodityGetAllCompleted);
                // Fresh empty rows and lists give the bindings non-null targets before any payment
                // process is loaded or added.
                rowPaymentProcess = new dbmlPaymentProcess();
                rowPaymentProcessDetail = new dbmlPaymentProcessDetail();
                rowGlobalPaymentProcess = new dbmlPaymentProcess();
                listPaymentProcessDetail = new ObservableCollection<dbmlPaymentProcessDetail>();
                listGlobalPaymentProcessDetail = new ObservableCollection<dbmlPaymentProcessDetail>();
                cmdReportViewerLoad = new RelayCommand<RoutedEventArgs>(oncmdReportViewerLoad);
                cmdPrint = new DelegateCommand<object>(oncmdPrint);
                  // CreateCalander calls GetServerDate again, so the month list rests on a second
                  // server call and not on ServerDate.
                  CreateCalander();
            }
            catch (Exception ex)
            {

                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }


        #region public properties
        /// <summary>
        /// Like most public properties here, the setter stores the value and then raises
        /// PropertyChanged with the property name so WPF bindings refresh; the name string must
        /// match the property name exactly.
        /// </summary>
        public ObservableCollection<dbmlCommodityCategory> objdbmlCommodityCategory
        {
            get { return _objdbmlCommodityCategory; }
            set
            {
                _objdbmlCommodityCategory = value;
                RaisePropertyChanged("objdbmlCommodityCategory");
            }
        }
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
        /// Builds the month-year list: the start year comes from the server date shifted by
        /// GetStartYear years, the start month from the server date shifted by GetStartMonth
        /// months, and the end year from the local clock shifted by GetEndYear years. Example:
        /// start month 4, end year two years after the start year, local month 3 gives 9 entries
        /// for the first year, 12 for the middle year and 3 for the last, with Ids 1 to 24.
        /// </summary>
        void CreateCalander()
        {
            try
            {
                DateTime serverDate = Agent.GetServerDate();
                System.Globalization.DateTimeFormatInfo dtfo = new System.Globalization.DateTimeFormatInfo();
                objdbmlMonthYearList = new ObservableCollection<dbmlMonthYear>();
                dbmlMonthYear objdbmlMonthYear = new dbmlMonthYear();
                int yearstart = 0, yearend = 0, monthstart = 0, itr = 0;
                // Convert.ToDateTime on a DateTime returns the same value; the year offset can be
                // negative to reach back in time.
                DateTime YearStart = Convert.ToDateTime(serverDate);
                YearStart = YearStart.AddYears(Common.CommonHardCodeFunctions.GetStartYear());
                yearstart = YearStart.Year;

                DateTime MonthStart = Convert.ToDateTime(serverDate);
                // AddMonths can roll the date into another year, but only the resulting month
                // number is kept, so the year part of this shift is ignored.
                MonthStart = MonthStart.AddMonths(Common.CommonHardCodeFunctions.GetStartMonth());
                monthstart = MonthStart.Month;

                // The end year uses the local machine clock, not the server date, and the loop
                // below stops at the local current month.
                DateTime YearEnd = DateTime.Now;
                YearEnd = YearEnd.Date;
                YearEnd = YearEnd.AddYears(Common.CommonHardCodeFunctions.GetEndYear());
                yearend = YearEnd.Year;
                
                itr = 0;
                // If the start year is after the end year the loop body never runs and the list
                // stays empty.
                for (int i = yearstart; i <= yearend; i++)
                {
                    int j;
                    // j is declared outside the loop so its final value can be checked after the
                    // loop to tell a full year from one cut short by the break.
                    for (j = monthstart; j <= 12; j++)
                    {
                        objdbmlMonthYear = new dbmlMonthYear();
                        itr++;
                        objdbmlMonthYear.Id = itr;
                        objdbmlMonthYear.Month = j;
                        objdbmlMonthYear.Year = i;
                        // A new DateTimeFormatInfo uses invariant culture month names, so the
                        // label reads like "April / " followed by the year; Substring(0, 4) keeps
                        // the whole year when it has four digits.
                        objdbmlMonthYear.MonthYear = dtfo.GetMonthName(j) + " / " + i.ToString().Substring(0, 4);
                        objdbmlMonthYearList.Add(objdbmlMonthYear);
                        // In the end year the list stops after the local current month, so it
                        // never runs past the present month.
                        if (yearend == i && j == DateTime.Now.Month)
                        {
                            break;
                        }
                    }
                    // j reaches 13 only when the inner loop ran through December without breaking;
                    // every year after the first then starts in January.
                    if (j == 13)
                    {
                        monthstart = 1;
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure here leaves objdbmlMonthYearList holding whatever entries were added
                // before the exception.
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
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
        public int TabControlMainIndex
        {
            get
            {
                return _TabControlMainIndex;
            }
            set
            {
                _TabControlMainIndex = value;
                RaisePropertyChanged("TabControlMainIndex");
            }
        }
        public bool AllowEditingGOIPopup
        {
            get
            {
                return _AllowEditingGOIPopup;
            }
            set
            {
                _AllowEditingGOIPopup = value;
                RaisePropertyChanged("AllowEditingGOIPopup");
            }
        }
        public bool EnabledbtnGOIAllocation
        {
            get
            {
                return _EnabledbtnGOIAllocation;
            }
            set
            {
                _EnabledbtnGOIAllocation = value;
                RaisePropertyChanged("EnabledbtnGOIAllocation");
            }
        }
        public bool EnableControlScheme
        {
            get
            {
                return _EnableControlScheme;
            }
            set
            {
                _EnableControlScheme = value;
                RaisePropertyChanged("EnableControlScheme");
            }
        }
        public bool IsEnabledBtnEditPO
        {
            get
            {
                return _IsEnabledBtnEditPO;
            }
            set
            {
                _IsEnabledBtnEditPO = value;
                RaisePropertyChanged("IsEnabledBtnEditPO");
            }
        }
        public bool IsEnabledBtnSavePO
        {
            get
            {
                return _IsEnabledBtnSavePO;
            }
            set
            {
                _IsEnabledBtnSavePO = value;
                RaisePropertyChanged("IsEnabledBtnSavePO");
            }
        }
        public bool IsEnabledBtnCancelPO
        {
            get
            {
                return _IsEnabledBtnCancelPO;
            }
            set
            {
                _IsEnabledBtnCancelPO = value;
                RaisePropertyChanged("IsEnabledBtnCancelPO");
            }
        }
        public bool IsEnabledBtnEditPayRef
        {
            get
            {
                return _IsEnabledBtnEditPayRef;
            }
            set
            {
                _IsEnabledBtnEditPayRef = value;
                RaisePropertyChanged("IsEnabledBtnEditPayRef");
            }
        }
        public bool IsEnabledBtnCancelPayRef
        {
            get
            {
                return _IsEnabledBtnCancelPayRef;
            }
            set
            {
                _IsEnabledBtnCancelPayRef = value;
                RaisePropertyChanged("IsEnabledBtnCancelPayRef");
            }
        }
        public bool IsEnabledBtnSavePayRef
        {
            get
            {
                return _IsEnabledBtnSavePayRef;
            }
            set
            {
                _IsEnabledBtnSavePayRef = value;
                RaisePropertyChanged("IsEnabledBtnSavePayRef");
            }
        }
        /// <summary>
        /// Private and without change notification, these hold references to the view's grids for
        /// the view model's own use and are not meant for binding.
        /// </summary>
        GridControl propGrd
        {
            get { return _Propgrd; }
            set { _Propgrd = value; }
        }
        GridControl propGrdPayRef
        {
            get { return _propGrdPayRef; }
            set { _propGrdPayRef = value; }
        }
        GridControl propGrdPayOrder
        {
            get { return _propGrdPayOrder; }
            set { _propGrdPayOrder = value; }
        }
        public bool EnableControl
        {
            get { return _EnableControl; }
            set
            {
                _EnableControl = value;
                RaisePropertyChanged("EnableControl");
            }
        }
        public bool EnableControlPO
        {
            get { return _EnableControlPO; }
            set
            {
                _EnableControlPO = value;
                RaisePropertyChanged("EnableControlPO");
            }
        }
        public bool EnableControlPRef
        {
            get { return _EnableControlPRef; }
            set
            {
                _EnableControlPRef = value;
                RaisePropertyChanged("EnableControlPRef");
            }
        }
        /// <summary>
        /// The setter raises no PropertyChanged, so a binding will not see changes made from code.
        /// </summary>
        public int intRowHandle
        {
            get { return _intRowHandle; }
            set { _intRowHandle = value; }
        }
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
        public bool AllowEditingPaymentDetail
        {
            get { return _AllowEditingPaymentDetail; }
            set
            {
                _AllowEditingPaymentDetail = value;
                this.RaisePropertyChanged("AllowEditingPaymentDetail");
            }
        }
        public bool AllowEditingPayRef
        {
            get { return _AllowEditingPayRef; }
            set
            {
                _AllowEditingPayRef = value;
                this.RaisePropertyChanged("AllowEditingPayRef");
            }
        }
        public bool AllowEditingPO
        {
            get { return _AllowEditingPO; }
            set
            {
                _AllowEditingPO = value;
                this.RaisePropertyChanged("AllowEditingPO");
            }
        }
       
        public DateTime? FromDate
        {
            get
            {
                return _dtFromDate;
            }
            set
            {
                _dtFromDate = value;
                this.RaisePropertyChanged("FromDate");
            }
        }
        public DateTime? ToDate
        {
            get
            {
                return _dtToDate;
            }
            set
            {
                _dtToDate = value;
                this.RaisePropertyChanged("ToDate");
            }
        }
        /// <summary>
        /// The setter raises no change notification; the constructor fills it from
        /// Agent.GetServerDate.
        /// </summary>
        public DateTime ServerDate
        {
            get
            {
                return _dtServerDate;
            }
            set
            {
                _dtServerDate = value;
            }
        }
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
        /// <summary>
        /// The setter stores the value and calls BindWorkFlow before raising PropertyChanged, so
        /// BindWorkFlow already sees the new ActionId and runs on every assignment, even when the
        /// value is unchanged.
        /// </summary>
        public int? ActionId
        {
            get
            {
                return _ActionId;
            }
            set
            {
                _ActionId = value;
                BindWorkFlow();
                RaisePropertyChanged("ActionId");
            }
        }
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
        /// <summary>
        /// Read by oncmdDocStatusChange; null or 0 leaves the workflow row's existing status
        /// unchanged.
        /// </summary>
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
        /// oncmdDocStatusChange requires this to be non-null and not blank after trimming before it
        /// submits anything.
        /// </summary>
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
        /// Shows or hides the change-status dialog; if objucChangeStatusWindow is not set yet, the
        /// resulting exception goes to the shared exception message box.
        /// </summary>
        void ShowChangeStatusWindow(Boolean blnShow)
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
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        /// <summary>
        /// Submits a status change for the current document by reusing the first row of
        /// objdbmlWorkFlowActivityView as a new workflow activity with the hold remark, then sends
        /// it with WorkFlowActivityInsert; the result is handled asynchronously in
        /// WorkFlowActivityInsertCompleted.
        /// </summary>
        private void oncmdDocStatusChange(object obj)
        {
            try
            {
                // A null, empty or whitespace-only remark skips the submit and shows "Remark
                // Required" instead.
                if (HoldRemark != null && HoldRemark.Trim() != "")
                {
                    ObservableCollection<dbmlWorkFlowActivityView> objChangeStatuslstWorkFlowActivityView;
                    objChangeStatuslstWorkFlowActivityView = new ObservableCollection<dbmlWorkFlowActivityView>();
                    // This assigns the same collection instance, so the edits below change
                    // objdbmlWorkFlowActivityView itself and the collection created on the
                    // previous line is discarded.
                    objChangeStatuslstWorkFlowActivityView = objdbmlWorkFlowActivityView;
                    // Every edit targets FirstOrDefault(); if the collection is empty this throws
                    // NullReferenceException, which the catch block reports, and nothing is
                    // submitted.
                    objChangeStatuslstWorkFlowActivityView.FirstOrDefault().WorkFlowActivityId = 0;
                    objChangeStatuslstWorkFlowActivityView.FirstOrDefault().AuditId = 0;
                    objChangeStatuslstWorkFlowActivityView.FirstOrDefault().OfficeId = SecurityInfoClient.OfficeId;
                    objChangeStatuslstWorkFlowActivityView.FirstOrDefault().ActivityPropId = CommonHardCodeFunctions.GetChangeStatusActivityId();
                    // The status is overwritten only when a hold action is chosen; otherwise the
                    // row keeps the status it was loaded with.
                    if (HoldActionId != null && HoldActionId != 0)
                    {
                        objChangeStatuslstWorkFlowActivityView.FirstOrDefault().StatusPropertyId = (int)HoldActionId;
                    }
                    objChangeStatuslstWorkFlowActivityView.FirstOrDefault().Active = true;
                    objChangeStatuslstWorkFlowActivityView.FirstOrDefault().UserId = SecurityInfoClient.UserId;
                    objChangeStatuslstWorkFlowActivityView.FirstOrDefault().Remark = HoldRemark;
                    // Set before the asynchronous insert so the completion callback can tell which
                    // operation it is finishing.
                    strSubmitOperation = "changestatus";
                    AgentCommon.WorkFlowActivityInsert(objChangeStatuslstWorkFlowActivityView, WorkFlowActivityInsertCompleted);
                }
                else
                {
                    Common.commonStatic.MessageBoxInformation("Remark Required");
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Most lookup loaders below assign a fresh client from Agent.GetDataServiceClient before
        /// setting their query, so this holds the client from the last loader that ran.
        /// </summary>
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
        /// Setting a query raises PropertyChanged so that controls bound to it pick up the new
        /// DataServiceQuery.
        /// </summary>
        public DataServiceQuery DSQuerySchmeCategory
        {
            get
            {
                return _DSQuerySchmeCategory;
            }
            set
            {
                _DSQuerySchmeCategory = value;
                this.RaisePropertyChanged("DSQuerySchmeCategory");
            }
        }

        void SchmeCategoryGetBySchmeCategoryPropertyId()
        {
            DSClient = Agent.GetDataServiceClient();
            // The "as" cast yields null when the agent returns something other than a
            // DataServiceQuery, leaving the bound query empty rather than throwing.
            DSQuerySchmeCategory = Agent.DSDistinctSchemeCategoryGetBySchemePropertyId(CommonHardCodeFunctions.GetSelfSchemeCategoryPropertyId())as DataServiceQuery;
        }

        public DataServiceQuery DSQueryPaymentType
        {
            get
            {
                return _DSQueryPaymentType;
            }
            set
            {
                _DSQueryPaymentType = value;
                this.RaisePropertyChanged("DSQueryPaymentType");
            }
        }
        void PropertyGetByPropertyTypeIdPaymentType()
        {
            DSClient = Agent.GetDataServiceClient();
            // Payment type and payment mode use the same agent method and differ only in the
            // property type id passed in.
            DSQueryPaymentType = Agent.DSPropertyGetByPropertyTypeId(CommonHardCodeFunctions.GetPamyMentTypePropertyTypeId())as DataServiceQuery;
        }

        public DataServiceQuery DSQueryPaymentMode
        {
            get
            {
                return _DSQueryPaymentMode;
            }
            set
            {
                _DSQueryPaymentMode = value;
                this.RaisePropertyChanged("DSQueryPaymentMode");
            }
        }

        void PropertyGetByPropertyTypeIdPaymentMode()
        {
            DSClient = Agent.GetDataServiceClient();
            DSQueryPaymentMode = Agent.DSPropertyGetByPropertyTypeId(CommonHardCodeFunctions.GetPamyMentModePropertyTypeId())as DataServiceQuery;
        }

        public DataServiceQuery DSQueryGOIAllocation
        {
            get
            {
                return _DSQueryGOIAllocation;
            }
            set
            {
                _DSQueryGOIAllocation = value;
                this.RaisePropertyChanged("DSQueryGOIAllocation");
            }
        }

        /// <summary>
        /// Chooses the GOI allocation query by business process: 1093 reads allocations for 1092,
        /// and 1224 reads those for 1223. Any other id leaves DSQueryGOIAllocation as it was.
        /// Unlike the other loaders, this one does not reassign DSClient.
        /// </summary>
        void GOIAllocationViewGetByBPId()
        {
            if (intBusinessProcessId == 1093)
            {
                DSQueryGOIAllocation = Agent.DSGOIAllocationViewGetByBPId(1092) as DataServiceQuery;
            }
            if (intBusinessProcessId == 1224)
            {
                DSQueryGOIAllocation = Agent.DSGOIAllocationViewGetByBPId(1223) as DataServiceQuery;
            }
        }

        public DataServiceQuery DSQueryAllocationType
        {
            get
            {
                return _DSQueryAllocationType;

            }
            set
            {
                _DSQueryAllocationType = value;
                this.RaisePropertyChanged("DSQueryAllocationType");
            }
        }

        
        void PropertyGetByPropertyTypeId()
        {
            DSClient = Agent.GetDataServiceClient();
            // Fills the allocation type lookup through the same property-type query used for
            // payment type and mode.
            DSQueryAllocationType = Agent.DSPropertyGetByPropertyTypeId(CommonHardCodeFunctions.GetAllocationTypePropertyId())as DataServiceQuery;
        }

        public DataServiceQuery DSQueryVendorRegistration
        {
            get
            {
                return _DSQueryVendorRegistration;

            }
            set
            {
                _DSQueryVendorRegistration = value;
                this.RaisePropertyChanged("DSQueryVendorRegistration");
            }
        }
        void VendorRegistrationViewGetAll()
        {
            // Uses the FPS agent and, unlike the Agent-based loaders, does not reassign DSClient.
            DSQueryVendorRegistration = AgentFPS.VendorRegistrationViewGetApprovedRecord() as DataServiceQuery;
        }
        #endregion
        #region ICommand instance
        public RelayCommand<RoutedEventArgs> cmdLostFocus { get; private set; }
        public RelayCommand<object> cmducButtonControl { get; private set; }
        public RelayCommand<RoutedEventArgs> cmducWorkFlow { get; private set; }
        public RelayCommand<object> cmdRCTabItemChanged { get; private set; }
        public RelayCommand<object> cmducAttachment { get; private set; }
        #endregion
        #region Command Execution
        /// <summary>
        /// Captures the button control from the first non-null parameter and ignores later calls; a
        /// parameter that is not a ucButtonControl throws InvalidCastException, which the catch
        /// block reports.
        /// </summary>
        private void oncmducButtonControl(object obj)
        {
            try
            {
                if (obj != null)
                    if (objucButtonControl == null)
                        objucButtonControl = (ucButtonControl)obj;
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        private void oncmdLostFocus(RoutedEventArgs obj)
        {
        }
        /// <summary>
        /// Takes the workflow control from the event's OriginalSource the first time only and
        /// configures it for intBusinessProcessId then; a later change to intBusinessProcessId does
        /// not reconfigure the control.
        /// </summary>
        private void oncmducWorkFlow(RoutedEventArgs obj)
        {
            try
            {
                if (obj != null)
                {
                    if (objucWorkFlow == null)
                    {
                        objucWorkFlow = (Common.CustomControls.ucWorkFlow)((System.Windows.RoutedEventArgs)(obj)).OriginalSource;
                        objucWorkFlow.SetWorkFlowByBPId(intBusinessProcessId);
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }

        }
        /// <summary>
        /// When the tracking tab is selected and at least one payment process is loaded, loads the
        /// tracking control for the current business process and the first payment process's id;
        /// other tabs, or no loaded data, do nothing.
        /// </summary>
        private void oncmdRCTabItemChanged(object obj)
        {
            try
            {
                if (obj != null && obj is DevExpress.Xpf.Core.DXTabControl)
                {
                    DXTabControl ObjTab = obj as DXTabControl;
                    // If the tab control has no selected item, reading Name throws and the
                    // exception goes to the shared handler.
                    DXTabItem ObjSelectedTab = (DXTabItem)(ObjTab.SelectedItem);
                    if (ObjSelectedTab.Name == "dxTabItmTrack")
                    {
                        if (objreturndbmlPaymentProcess != null && objreturndbmlPaymentProcess.objdbmlPaymentProcess != null && objreturndbmlPaymentProcess.objdbmlPaymentProcess.Count > 0)
                        {
                            objucTrack.LoadData(intBusinessProcessId, objreturndbmlPaymentProcess.objdbmlPaymentProcess.FirstOrDefault().PaymentProcessId);
                        }

                    }

                }
            }
            catch (Exception ex)
            {

                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion
    }
}
