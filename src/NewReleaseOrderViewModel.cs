/*
 * Keeps the state for editing one release order: a header row with its detail and monthly-detail
 * rows, a separate "global" copy of each, and lookup lists for commodities, godowns, units, scheme
 * categories and commodity categories. Views bind to these through properties that raise change
 * notifications. The constructor sends the lookup requests through the master service agent, each
 * finishing in its own callback. It then creates empty working rows and lists and builds the
 * month/year list with CreateCalander. That list is rebuilt when the refresh-month command
 * receives either of two lookup names. Failures on these paths go to a shared message-box
 * exception handler and are not rethrown.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using Common;
using Common.CustomControls;
using CommodityModule.ChildWindow;
using CommodityModule.Services;
using CommodityModule.Views;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using Microsoft.Practices.Prism.Regions;
using Common.ServiceAgent.MasterWCFAgent;
using Common.ServiceAgent.FPSWCFAgent;
using Common.ServiceAgent.CommodityWCFAgent;
using Common.SmartePDSService;
using Common.ServiceAgent;
using System.ComponentModel;
using System.Windows.Controls;
using System.Data.Services.Client;
using Common.ServiceAgent.CommonWCFAgent;

namespace CommodityModule.ViewModels
{
    public partial class NewReleaseOrderViewModel : VMbase, IConfirmNavigationRequest, INavigationAware
        {
        #region Variable Declaration
        /// <summary>
        /// Each view-model instance creates its own four service agents. Agent is the one used for
        /// the constructor's lookup calls and for the server date read in CreateCalander.
        /// </summary>
        CommodityWCFAgent AgentCommodity=new CommodityWCFAgent ();
        CommonWCFAgent AgentCommon = new CommonWCFAgent();
        MasterWCFagent Agent = new MasterWCFagent();
        FPSWCFAgent FPSAgent = new FPSWCFAgent();
        private readonly InteractionRequest<Confirmation> navigationInteractionRequest;
        bool IsLoadPreData = true;
        int intNavReleaseOrderHeaderId = 0;
        int intOfficeId = 0;
        int intPkReleaseOrderId = 0;
        DateTime objDateTime;
        bool blnGridStatus = true;
        bool blnEscap = false;
        bool blnHiddenEditor = false;
        ucButtonControl objucButtonControl;
        /// <summary>
        /// Replacing the whole collection raises PropertyChanged so bindings switch to the new
        /// instance. Adding to or removing from the existing collection relies on
        /// ObservableCollection's own notifications.
        /// </summary>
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
        /// Starts as an empty collection rather than null, so a binding reads an empty list before
        /// anything is assigned.
        /// </summary>
        ObservableCollection<dbmlWorkFlow> _dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>();     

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
        private List<ActivityStatus> _lstActivityStatus = new List<ActivityStatus>();
          ucWorkFlow objucWorkFlow;
        ReleaseOrderManifestoSearchView objReleaseOrderManifestoSearchView;
        ucTrack objucTrack;
        ucSubmitWindow objucSubmitWindow;
        ucChangeStatusWindow objucChangeStatusWindow;
        PendingIndentPopUpWindowView objPendingIndentPopUpWindowView;

        int intWFSequence;
        decimal indentQty;
        decimal RONetWeightQty;
        returndbmlReleaseOrder objreturndbmlReleaseOrder;
        ObservableCollection<dbmlBPWFElementLinkView> _objdbmlBPWFElementLinkViewForAdd;
        ObservableCollection<dbmlBPWFElementLinkView> _objdbmlBPWFElementLinkView;
        ObservableCollection<dbmlWorkFlowActivityView> _objdbmlWorkFlowActivityView;
        ObservableCollection<dbmlWorkFlow> _objdbmlWorkFlow;

        /// <summary>
        /// None of these four setters raises PropertyChanged, so assigning a new collection is not
        /// seen by bindings that already read the old one. Their backing fields start as null.
        /// </summary>
        public ObservableCollection<dbmlBPWFElementLinkView> objdbmlBPWFElementLinkViewForAdd
        {
            get { return _objdbmlBPWFElementLinkViewForAdd; }
            set { _objdbmlBPWFElementLinkViewForAdd = value; }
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
        public ObservableCollection<dbmlWorkFlow> objdbmlWorkFlow
        {
            get { return _objdbmlWorkFlow; }
            set { _objdbmlWorkFlow = value; }
        }

        /// <summary>
        /// The "global" and "temp" monthly collections are separate instances from the working
        /// listReleaseOrderMonthlyDetail. Their property setters do not notify, so they hold state
        /// for the view model rather than for the screen.
        /// </summary>
        ObservableCollection<dbmlReleaseOrderMonthlyDetail> _objGlobaldbmlReleaseOrderMonthlyDetail = new ObservableCollection<dbmlReleaseOrderMonthlyDetail>(); 
        ObservableCollection<dbmlReleaseOrderMonthlyDetail> _objTempdbmlReleaseOrderMonthlyDetail = new ObservableCollection<dbmlReleaseOrderMonthlyDetail>(); 
        ObservableCollection<dbmlMonthYear> _objdbmlMonthYearList = new ObservableCollection<dbmlMonthYear>();
        /// <summary>
        /// Has no initializer and stays null until the constructor assigns it. If the constructor
        /// fails before that assignment, rowReleaseOrder stays null.
        /// </summary>
        dbmlReleaseOrder _objdbmlReleaseOrderRow;
        dbmlReleaseOrder _objGlobaldbmlReleaseOrderRow = new dbmlReleaseOrder();
        public dbmlReleaseOrder rowReleaseOrder
        {
            get { return _objdbmlReleaseOrderRow; }
            set
            {
                _objdbmlReleaseOrderRow = value;
                RaisePropertyChanged("rowReleaseOrder");
            }
        }
        /// <summary>
        /// Holds a row separate from rowReleaseOrder. Its setter raises no PropertyChanged, so
        /// replacing it never refreshes a binding.
        /// </summary>
        public dbmlReleaseOrder rowGlobalReleaseOrder
        {
            get { return _objGlobaldbmlReleaseOrderRow; }
            set
            {
                _objGlobaldbmlReleaseOrderRow = value;
            }
        }
        ObservableCollection<dbmlReleaseOrderDetail> _objdbmlReleaseOrderDetail;
        /// <summary>
        /// The global detail list is initialized here and again in the constructor, so it is
        /// non-null even if the constructor stops early. The working _objdbmlReleaseOrderDetail is
        /// only set by the constructor.
        /// </summary>
        ObservableCollection<dbmlReleaseOrderDetail> _objGlobaldbmlReleaseOrderDetail = new ObservableCollection<dbmlReleaseOrderDetail>();
        public ObservableCollection<dbmlReleaseOrderDetail> listGlobalReleaseOrderDetail
        {
            get { return _objGlobaldbmlReleaseOrderDetail; }
            set
            {
                _objGlobaldbmlReleaseOrderDetail = value;
            }
        }
        /// <summary>
        /// Notifies on replacement, unlike listGlobalReleaseOrderDetail, so grids bound to it
        /// follow a newly assigned collection.
        /// </summary>
        public ObservableCollection<dbmlReleaseOrderDetail> listReleaseOrderDetail
        {
            get { return _objdbmlReleaseOrderDetail; }
            set
            {
                _objdbmlReleaseOrderDetail = value;
                RaisePropertyChanged("listReleaseOrderDetail");
            }
        }
        ucAttachment objucAttachment;
        dbmlReleaseOrderDetail _objdbmlReleaseOrderDetailRow;
        public dbmlReleaseOrderDetail rowReleaseOrderDetail
        {
            get { return _objdbmlReleaseOrderDetailRow; }
            set
            {
                _objdbmlReleaseOrderDetailRow = value;
                RaisePropertyChanged("rowReleaseOrderDetail");
            }
        }
        ObservableCollection<dbmlReleaseOrderMonthlyDetail> _objdbmlReleaseOrderMonthlyDetail;
        dbmlReleaseOrderMonthlyDetail _objdbmlReleaseOrderMonthlyDetailRow;
        /// <summary>
        /// Same pattern as the detail lists: the global monthly list does not notify on
        /// replacement, but the working listReleaseOrderMonthlyDetail does.
        /// </summary>
        public ObservableCollection<dbmlReleaseOrderMonthlyDetail> listGlobalReleaseOrderMonthlyDetail
        {
            get { return _objGlobaldbmlReleaseOrderMonthlyDetail; }
            set
            {
                _objGlobaldbmlReleaseOrderMonthlyDetail = value;
            }
        }
        public ObservableCollection<dbmlReleaseOrderMonthlyDetail> listReleaseOrderMonthlyDetail
        {
            get { return _objdbmlReleaseOrderMonthlyDetail; }
            set
            {
                _objdbmlReleaseOrderMonthlyDetail = value;
                RaisePropertyChanged("listReleaseOrderMonthlyDetail");
            }
        }
        public dbmlReleaseOrderMonthlyDetail rowReleaseOrderMonthlyDetail
        {
            get { return _objdbmlReleaseOrderMonthlyDetailRow; }
            set
            {
                _objdbmlReleaseOrderMonthlyDetailRow = value;
                RaisePropertyChanged("rowReleaseOrderMonthlyDetail");
            }
        }
        /// <summary>
        /// Returns the temp monthly collection created by the field initializer. The setter swaps
        /// the reference without notifying.
        /// </summary>
        public ObservableCollection<dbmlReleaseOrderMonthlyDetail> listTempReleaseOrderMonthlyDetail
        {
            get { return _objTempdbmlReleaseOrderMonthlyDetail; }
            set
            {
                _objTempdbmlReleaseOrderMonthlyDetail = value;
            }
        }
        /// <summary>
        /// These lookup lists start as null and are set only through their properties, which raise
        /// PropertyChanged. The one exception is objdbmlSchemeCategoryView, whose setter does not
        /// notify.
        /// </summary>
        ObservableCollection<dbmlCommodity> _objdbmlCommodityList;
        ObservableCollection<dbmlSchemeCategory> _objdbmlSchemeTypeList;
        ObservableCollection<dbmlGodown> _objdbmlGodownList;
        ObservableCollection<dbmlUOM> _objdbmlUOM;
        ObservableCollection<dbmlSchemeCategory> _objdbmlDistinctSchemeCategory;
        ObservableCollection<dbmlSchemeCategoryView> _objdbmlSchemeCategoryView;
        ObservableCollection<dbmlIndentVendorDetailView> _objdbmlIndentVendorDetailView;
        ObservableCollection<dbmlCommodityCategory> _objdbmlCommodityCategory;
        public ObservableCollection<dbmlCommodity> listCommodity
        {
            get { return _objdbmlCommodityList; }
            set
            {
                _objdbmlCommodityList = value;
                RaisePropertyChanged("listCommodity");
            }
        }
        public ObservableCollection<dbmlSchemeCategory> listSchemeCategory
        {
            get { return _objdbmlSchemeTypeList; }
            set
            {
                _objdbmlSchemeTypeList = value;
                RaisePropertyChanged("listSchemeCategory");
            }
        }
        public ObservableCollection<dbmlGodown> listGodown
        {
            get { return _objdbmlGodownList; }
            set
            {
                _objdbmlGodownList = value;
                RaisePropertyChanged("listGodown");
            }
        }
        public ObservableCollection<dbmlUOM> listUOM
        {
            get { return _objdbmlUOM; }
            set
            {
                _objdbmlUOM = value;
                RaisePropertyChanged("listUOM");
            }
        }
        public ObservableCollection<dbmlSchemeCategory> objdbmlSchemeCategory
        {
            get { return _objdbmlDistinctSchemeCategory; }
            set
            {
                _objdbmlDistinctSchemeCategory = value;
                RaisePropertyChanged("objdbmlSchemeCategory");
            }
        }
        public ObservableCollection<dbmlSchemeCategoryView> objdbmlSchemeCategoryView
        {
            get { return _objdbmlSchemeCategoryView; }
            set
            {
                _objdbmlSchemeCategoryView = value;
            }
        }
        public ObservableCollection<dbmlIndentVendorDetailView> listIndentVendorDetailView
        {
            get { return _objdbmlIndentVendorDetailView; }
            set
            {
                _objdbmlIndentVendorDetailView = value;
                RaisePropertyChanged("listIndentVendorDetailView");
            }
        }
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
        /// Loads commodity categories on a BackgroundWorker thread, so the objdbmlCommodityCategory
        /// setter, and its PropertyChanged, runs on that worker thread. Any exception is discarded,
        /// leaving the previous value (null if never loaded). No completion handler is attached, so
        /// nothing signals when the load ends.
        /// </summary>
        void CommodityCategory()
        {
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += (o, ea) =>
            {
                try
                {
                    objdbmlCommodityCategory = CommonRepositry.CommodityCategoryGetAll();
                }
                catch
                {
                }
            };
            worker.RunWorkerAsync();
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
        #endregion

        #region Constructor
        /// <summary>
        /// The injected services are not stored by the constructor. It only starts the lookups,
        /// prepares empty rows and lists, and builds the month list, in that order.
        /// </summary>
        public NewReleaseOrderViewModel(IDataService dataService, IEventAggregator eventAggregator, IRegionManager regionManager)
        {
            
            try
            {
    
                // Marks the view model busy before the lookup requests are sent.
                isBusy = true;
                navigationInteractionRequest = new InteractionRequest<Confirmation>();
                // Each lookup passes its result to the named Completed callback instead of
                // returning it. The lists are not guaranteed to be filled when the constructor
                // returns.
                Agent.CommodityGetAll(CommodityGetAllCompleted);
                 Agent.GodownGetAll(GodownGetAllCompleted);
                Agent.UOMGetAll(UOMGetAllCompleted);

               // The scheme-category request is filtered by the property id that
               // CommonHardCodeFunctions supplies.
               Agent.DistinctSchemeCategoryGetBySchemePropertyId(CommonHardCodeFunctions.GetSelfSchemeCategoryPropertyId(), DistinctSchemeCategoryGetBySchemePropertyIdCompleted);

                // Working and global rows and lists are created as separate empty instances, so
                // grids and editors bind to non-null objects before any data arrives.
                rowReleaseOrder = new dbmlReleaseOrder();
                rowReleaseOrderDetail = new dbmlReleaseOrderDetail();
                rowGlobalReleaseOrder = new dbmlReleaseOrder();
                listReleaseOrderDetail = new ObservableCollection<dbmlReleaseOrderDetail>();
                listGlobalReleaseOrderDetail = new ObservableCollection<dbmlReleaseOrderDetail>();
                listReleaseOrderMonthlyDetail = new ObservableCollection<dbmlReleaseOrderMonthlyDetail>();
                listGlobalReleaseOrderMonthlyDetail = new ObservableCollection<dbmlReleaseOrderMonthlyDetail>();
                rowReleaseOrderMonthlyDetail = new dbmlReleaseOrderMonthlyDetail();
                // Runs last and calls the server for the date synchronously. Its own handler
                // reports a failure, so the constructor still finishes.
                CreateCalander();


            }
            catch (Exception ex)
            {
               
                   // An exception at any earlier step skips the rest of the constructor. For
                   // example, if UOMGetAll throws, rowReleaseOrder and the working lists stay
                   // null.
                   ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        /// <summary>
        /// Rebuilds objdbmlMonthYearList as consecutive month/year entries with Ids numbered from
        /// 1. Each entry's year is the year counter for the loop pass that created it. The list
        /// runs from StartMonth of StartYear to the current month of EndYear. If GetServerDate
        /// throws, the list is never replaced and keeps its previous contents.
        /// </summary>
        void CreateCalander()
        {
            try
            {


               // The start of the range comes from the server date. The end year and the stopping
               // month are taken from the local clock.
               DateTime dtsysdate= Agent.GetServerDate();
                // A DateTimeFormatInfo created with new is culture-independent, so month names
                // come out the same whatever the user's culture.
                System.Globalization.DateTimeFormatInfo mfi = new
System.Globalization.DateTimeFormatInfo();
                objdbmlMonthYearList = new ObservableCollection<dbmlMonthYear>();
                dbmlMonthYear objrow = new dbmlMonthYear();
                int StartYear=0;
                int StartMonth=0;
                int EndYear=0;
                int count = 0;
              
                // StartYear uses only the year offset, and StartMonth uses only the month offset.
                // Moving the month across a year boundary does not change StartYear. For example,
                // month 2 shifted by -3 gives StartMonth 11, while StartYear still reflects only
                // GetStartYear().
                System.DateTime  z = Convert.ToDateTime(dtsysdate);
                    z = z.AddYears(CommonHardCodeFunctions.GetStartYear());
                    StartYear = z.Year;
                    z = Convert.ToDateTime(dtsysdate);
                    z = z.AddMonths(CommonHardCodeFunctions.GetStartMonth());
                    StartMonth = z.Month;
                  
                    // DateTime.Now is local machine time, so EndYear and the break month follow
                    // the client clock rather than the server date.
                    z = System.DateTime.Now.Date;
                z = z.AddYears(CommonHardCodeFunctions.GetEndYear());
                EndYear = z.Year;

                // j is the year for the current pass. The Id counter keeps running across years,
                // so Ids stay unique in the whole list.
                int j = StartYear;
                // Runs once per year from StartYear to EndYear inclusive. If EndYear is below
                // StartYear, the list stays empty.
                for (int i = 0; i <= (EndYear - StartYear); i++)
                {

                    int k = StartMonth;
                    // StartMonth itself is the loop counter. Only the first year begins at the
                    // offset month, and each later year starts where the reset below puts it.
                    for (; StartMonth <= 12; StartMonth++)
                    {
                        objrow = new dbmlMonthYear();
                        count = count + 1;
                        objrow.Id = count;
                        objrow.Month = StartMonth;
                        objrow.Year = j;
                        // Takes the first four characters of the year string, which for a
                        // four-digit year is the whole year. Month 3 of year Y gives "March / Y".
                        objrow.MonthYear = mfi.GetMonthName(StartMonth) + " / " + j.ToString().Substring(0, 4);
                        objdbmlMonthYearList.Add(objrow);
                        // Stops at the current month of the end year. Example: StartMonth 11 of
                        // year Y, EndYear Y+1, current month 2 gives entries 11/Y, 12/Y, 1/(Y+1),
                        // 2/(Y+1) with Ids 1 to 4. If EndYear equals StartYear and the current
                        // month is earlier than StartMonth, this never matches and the months run
                        // to December.
                        if (EndYear == j && StartMonth == System.DateTime.Now.Month)
                        {
                            break;
                        }
                    }
                    j = j + 1;
                    // A completed year leaves StartMonth at 13, so it is reset to January for the
                    // next year. After the break, StartMonth is below 13, but j has passed EndYear
                    // and the outer loop ends.
                    if (StartMonth == 13)
                    {
                        StartMonth = 1;
                    }
                }




            }
            catch (Exception ex)
            {

                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());

            }
        }
        #endregion
        #region grid Handle
        /// <summary>
        /// Both grids start as new, unattached GridControl instances. They are reached through the
        /// private propGrd and propGrdIndentDetail wrappers.
        /// </summary>
        DevExpress.Xpf.Grid.GridControl _Propgrd = new DevExpress.Xpf.Grid.GridControl();
        DevExpress.Xpf.Grid.GridControl _PropgrdIndentDetail = new DevExpress.Xpf.Grid.GridControl();
        bool _EnableControl = false;
        int _intRowHandle = 0;
        bool _isBusy = false;
        string _ViewTitle = "";
        #endregion
        #region Commands

        #region RefreshMonth
        /// <summary>
        /// The setter is private, so only this class can assign the command.
        /// </summary>
        public ICommand cmdRefreshMonth { get; private set; }

        /// <summary>
        /// Rebuilds the month list when the parameter is the string "lkpFromMonthYear" or
        /// "lkpToMonthYear"; both names trigger the same full rebuild. Any other string or type is
        /// ignored. A null parameter makes GetType throw, and the handler below reports it.
        /// </summary>
        void oncmdRefreshMonth(object obj)
        {
            try
            {
                Type RefershType = obj.GetType();
                if (RefershType.Name == "String")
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
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion RefreshMonth
        #endregion

        #region Properties

        /// <summary>
        /// Backing state used by other members; none of it is read or written here apart from the
        /// property accessors below.
        /// </summary>
        DataServiceContext _DSClient = null;
        DataServiceQuery _DSQueryVendor;
        bool _confirmNavigation;
        string _txtHeaderSearch = "";
        /// <summary>
        /// Raises PropertyChanged on every assignment, even when the text has not changed.
        /// </summary>
        public string txtHeaderSearch
        {
            get { return _txtHeaderSearch; }
            set
            {
                _txtHeaderSearch = value;
                RaisePropertyChanged("txtHeaderSearch");
            }
        }
        bool _EnableControlScheme = false;
        /// <summary>
        /// Starts false and notifies on change, so controls bound to it stay disabled until
        /// something sets it to true.
        /// </summary>
        public bool EnableControlScheme
        {
            get { return _EnableControlScheme; }
            set
            {
                _EnableControlScheme = value;
                RaisePropertyChanged("EnableControlScheme");
            }
        }
        bool _EnablebtnSelectIndent = false;
        /// <summary>
        /// Starts false like EnableControlScheme and notifies bindings on each assignment.
        /// </summary>
        public bool EnablebtnSelectIndent
        {
            get { return _EnablebtnSelectIndent; }
            set
            {
                _EnablebtnSelectIndent = value;
                RaisePropertyChanged("EnablebtnSelectIndent");
            }
        }
        /// <summary>
        /// Private wrappers with no notification. Reassigning a grid here only changes which
        /// control the view model refers to.
        /// </summary>
        private DevExpress.Xpf.Grid.GridControl propGrd
        {
            get { return _Propgrd; }
            set { _Propgrd = value; }
        }
        private DevExpress.Xpf.Grid.GridControl propGrdIndentDetail
        {
            get { return _PropgrdIndentDetail; }
            set { _PropgrdIndentDetail = value; }
        }
        /// <summary>
        /// Starts as an empty string.
        /// </summary>
        string strSubmitOperation = string.Empty;
        Nullable<DateTime> _dtFromDate;
        Nullable<DateTime> _dtToDate;
        int intBusinessProcessId;
        Nullable<int> _ActionId;
        Nullable<int> _WorkFlowId;
        Nullable<int> _HoldActionId;
        /// <summary>
        /// IsAddHeader and IsEditHeader both start false.
        /// </summary>
        bool IsAddHeader = false;
        bool IsEditHeader = false;
        bool _AllowEditingReleaseOrderDetail = false;
        /// <summary>
        /// Read once when the instance is constructed. A later change to
        /// SecurityInfoClient.DateFormat does not reach an existing view model.
        /// </summary>
        string _dateFormat = SecurityInfoClient.DateFormat;

        bool _AllowEditingReleaseOrderMonthlyDetail = false;
        string _Remark = string.Empty;
        bool _EnabledWF = false;
        string _HoldRemark = string.Empty;
        #endregion
    }
}
