/*
 * Holds the bindable state of an issue-order screen: collections, the selected header, indent and
 * challan rows, search flags, visibility switches, tab indices and workflow values, which views
 * read through RaisePropertyChanged notifications. Most setters only store the value and raise a
 * notification, but a few have side effects. Changing a search flag clears the search results.
 * Setting FPSNo while EnableControl is true looks up the shop through FPSAgent and copies its
 * name, number and unique id into objdbmlIssueOrderForFPSRow. Setting ActionId rebinds the
 * workflow, and PropertyGetByPropertyTypeIdPaymentMode prepares a payment-mode data service query
 * and publishes it through DSQueryPaymentMode.
 */
#region Using Directives

using System;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows;
using System.Collections.Generic;
using Common;
using Common.CustomControls;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Common.SmartePDSService;
using Common.ServiceAgent;
using Common.ServiceAgent.MasterWCFAgent;
using Loding;
using System.Data.Services.Client;
using Common.ServiceAgent.FPSWCFAgent;
using CommodityModule.ChildWindow;

#endregion

namespace CommodityModule.ViewModels
{
    public partial class IssueOrderForFPSViewModel : VMbase, IConfirmNavigationRequest, INavigationAware
    {
        /// <summary>
        /// Readonly, so it can only be assigned in a constructor or initializer and then stays the
        /// same instance for the life of the view-model.
        /// </summary>
        readonly InteractionRequest<Confirmation> navigationInteractionRequest;
        private DateTime objDateTime;

        #region Declaration

        DataServiceContext _DSClient;

        #endregion

        #region Objects

        ucButtonControl objucButtonControl;
        ucWorkFlow objucWorkFlow;
        ucAttachment objucAttachment;
        ucTrack objucTrack;
        ucSubmitWindow objucSubmitWindow;
        ucChangeStatusWindow objucChangeStatusWindow;
        /// <summary>
        /// Both result holders are created at construction, so code can read them before any
        /// service call has replaced them without checking for null.
        /// </summary>
        returndbmlIssueOrderForFPS objreturndbmlIssueOrderForFPS = new returndbmlIssueOrderForFPS();
        returndbmlIssueOrderForFPS objreturndbmlIssueOrderForFPSLocal = new returndbmlIssueOrderForFPS();
        ucChallan objucChallan;
        ucReportViewerView objucReportViewerView;
        int intWFSequence;
        int intWFTypeId;

        IssueOrderForFPSSearchView objIssueOrderForFPSSearchView;

        private int? _HoldActionId;
        DataServiceQuery _DSQueryGodown;
        DataServiceQuery _DSQueryFPSGetAll;
        private ObservableCollection<dbmlCommodityCategory> _objdbmlCommodityCategory;
        private ObservableCollection<dbmlSchemeCategoryView> _objdbmlSchemeCategoryView;
        private ObservableCollection<dbmlSchemeCategory> _objdbmlDistinctSchemeCategory;
        private bool _confirmNavigation;
        #endregion

        #region Observable Collection Objects

        private ObservableCollection<dbmlProperties> _objdbmlPropertyAllocationTypeList;
        /// <summary>
        /// Replacing this collection raises a change notification, so bound lists refresh; adding
        /// or removing items relies on the ObservableCollection's own events instead.
        /// </summary>
        public ObservableCollection<dbmlProperties> objdbmlPropertyAllocationTypeList
        {
            get
            {
                return _objdbmlPropertyAllocationTypeList;
            }
            set
            {
                _objdbmlPropertyAllocationTypeList = value;
                RaisePropertyChanged("objdbmlPropertyAllocationTypeList");
            }
        }

        private ObservableCollection<dbmlIssueOrderForFPS> _objdbmlIssueOrderForFPS;
        public ObservableCollection<dbmlIssueOrderForFPS> objdbmlIssueOrderForFPS
        {
            get
            {
                return _objdbmlIssueOrderForFPS;
            }
            set
            {
                _objdbmlIssueOrderForFPS = value;
                RaisePropertyChanged("objdbmlIssueOrderForFPS");
            }
        }

        /// <summary>
        /// The three search-flag setters call Clear on this collection whenever a flag actually
        /// changes value, so it must already hold a collection instance before any of those flags
        /// is toggled.
        /// </summary>
        public ObservableCollection<dbmlIssueOrderForFPSView> listIssueOrderIndentSearch
        {
            get
            {
                return _listIssueOrderIndentSearch;
            }
            set
            {
                _listIssueOrderIndentSearch = value;
                RaisePropertyChanged("listIssueOrderIndentSearch");
            }
        }


        public ObservableCollection<dbmlWelfareInstitutionMonthalyAllocationView> objdbmlWelfareInstitutionMonthalyAllocationViewList
        {
            get
            {
                return _objdbmlWelfareInstitutionMonthalyAllocationView;
            }
            set
            {
                _objdbmlWelfareInstitutionMonthalyAllocationView = value;
                RaisePropertyChanged("objdbmlWelfareInstitutionMonthalyAllocationViewList");
            }
        }

        /// <summary>
        /// This setter raises no change notification, so assigning a new collection here will not
        /// refresh any binding until something else re-reads the property.
        /// </summary>
        public ObservableCollection<dbmlFPSQuotaOpStockEarIssue> objdbmlFPSQuotaOpStockEarIssuelist
        {
            get
            {
                return _objdbmlFPSQuotaOpStockEarIssuelist;
            }
            set
            {
                _objdbmlFPSQuotaOpStockEarIssuelist = value;
            }
        }

        /// <summary>
        /// Like the quota list above, this setter stores the value without notifying, so bound
        /// controls keep showing the old collection after a reassignment.
        /// </summary>
        public ObservableCollection<dbmlIssueOrderIndent> listIssueOrderIndentBkp
        {
            get
            {
                return _listIssueOrderIndentBkp;
            }
            set
            {
                _listIssueOrderIndentBkp = value;
            }
        }

        private dbmlIssueOrderForFPS _objdbmlIssueOrderForFPSRow;
        /// <summary>
        /// The FPSNo setter writes ZZShopName, ZZShopNo and FPSId into this row, so it must be
        /// non-null whenever FPSNo changes while EnableControl is true.
        /// </summary>
        public dbmlIssueOrderForFPS objdbmlIssueOrderForFPSRow
        {
            get
            {
                return _objdbmlIssueOrderForFPSRow;
            }
            set
            {
                _objdbmlIssueOrderForFPSRow = value;
                RaisePropertyChanged("objdbmlIssueOrderForFPSRow");
            }
        }

        private dbmlIssueOrderForFPS _objGlobaldbmlIssueOrderForFPSRow;
        /// <summary>
        /// This property raises no notification. It holds a row separate from
        /// objdbmlIssueOrderForFPSRow, and replacing it does not affect what the screen shows.
        /// </summary>
        public dbmlIssueOrderForFPS objGlobaldbmlIssueOrderForFPSRow
        {
            get
            {
                return _objGlobaldbmlIssueOrderForFPSRow;
            }
            set
            {
                _objGlobaldbmlIssueOrderForFPSRow = value;
            }
        }

        private ObservableCollection<dbmlIssueOrderIndent> _objdbmlIssueOrderIndent;
        public ObservableCollection<dbmlIssueOrderIndent> objdbmlIssueOrderIndent
        {
            get
            {
                return _objdbmlIssueOrderIndent;
            }
            set
            {
                _objdbmlIssueOrderIndent = value;
                RaisePropertyChanged("objdbmlIssueOrderIndent");
            }
        }

        private ObservableCollection<dbmlIssueOrderIndent> _objGlobaldbmlIssueOrderIndent;
        public ObservableCollection<dbmlIssueOrderIndent> objGlobaldbmlIssueOrderIndent
        {
            get
            {
                return _objGlobaldbmlIssueOrderIndent;
            }
            set
            {
                _objGlobaldbmlIssueOrderIndent = value;
            }
        }

        private dbmlIssueOrderIndent _objdbmlIssueOrderIndentRow;
        public dbmlIssueOrderIndent objdbmlIssueOrderIndentRow
        {
            get
            {
                return _objdbmlIssueOrderIndentRow;
            }
            set
            {
                _objdbmlIssueOrderIndentRow = value;
                RaisePropertyChanged("objdbmlIssueOrderIndentRow");

            }
        }

        public dbmlIssueOrderChallan objdbmlIssueOrderChallanrow
        {
            get
            {
                return _objdbmlIssueOrderChallanrow;
            }
            set
            {
                _objdbmlIssueOrderChallanrow = value;
                RaisePropertyChanged("objdbmlIssueOrderChallanrow");
            }
        }

        public dbmlIssueOrderChallan objGlobaldbmlIssueOrderChallanrow
        {
            get
            {
                return _objGlobaldbmlIssueOrderChallanrow;
            }
            set
            {
                _objGlobaldbmlIssueOrderChallanrow = value;
            }
        }

        public ObservableCollection<dbmlIssueOrderIndent> objdbmlIssueOrderList
        {
            get
            {
                return _objdbmlIssueOrderList;
            }
            set
            {
                _objdbmlIssueOrderList = value;
                RaisePropertyChanged("objdbmlIssueOrderList");
            }
        }

        private dbmlIssueOrderIndent _objdbmlIssueOrderRow;
        public dbmlIssueOrderIndent objdbmlIssueOrderRow
        {
            get
            {
                return _objdbmlIssueOrderRow;
            }
            set
            {
                _objdbmlIssueOrderRow = value;
                RaisePropertyChanged("objdbmlIssueOrderRow");
            }
        }

        /// <summary>
        /// Replacing the workflow list raises a notification so controls bound to it refresh with
        /// the new items.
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

        /// <summary>
        /// This collection and the workflow collections that follow store their values without
        /// raising notifications, so a binding to them only reflects the collection present when
        /// the binding first read it.
        /// </summary>
        private ObservableCollection<dbmlBPWFElementLinkView> _objdbmlBPWFElementLinkView;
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

        private ObservableCollection<dbmlWorkFlowActivityView> _objdbmlWorkFlowActivityView;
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

        private ObservableCollection<dbmlBPWFElementLinkView> _objdbmlBPWFElementLinkViewForAdd;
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

        private ObservableCollection<dbmlWorkFlow> _objdbmlWorkFlow;
        public ObservableCollection<dbmlWorkFlow> objdbmlWorkFlow
        {
            get
            {
                return _objdbmlWorkFlow;
            }
            set
            {
                _objdbmlWorkFlow = value;
            }
        }

        private ObservableCollection<dbmlUOM> _objdbmlUOMList;
        public ObservableCollection<dbmlUOM> objdbmlUOMList
        {
            get
            {
                return _objdbmlUOMList;
            }
            set
            {
                _objdbmlUOMList = value;
                RaisePropertyChanged("objdbmlUOMList");
            }
        }

        private ObservableCollection<dbmlCommodity> _objdbmlCommodityList;
        public ObservableCollection<dbmlCommodity> objdbmlCommodityList
        {
            get
            {
                return _objdbmlCommodityList;
            }
            set
            {
                _objdbmlCommodityList = value;
                RaisePropertyChanged("objdbmlCommodityList");
            }
        }

        #endregion

        #region Variable

        /// <summary>
        /// Each search-mode flag empties listIssueOrderIndentSearch when its value changes, so
        /// results found under one mode never stay on screen under another.
        /// </summary>
        public bool IsSearchByFPSNo
        {
            get
            {
                return _IsSearchByFPSNo;
            }
            set
            {
                // The comparison runs before the field is written; assigning the value the flag
                // already holds keeps the current results. For example, setting true twice clears
                // the results only once.
                if (_IsSearchByFPSNo != value)
                {
                    listIssueOrderIndentSearch.Clear();
                }
                _IsSearchByFPSNo = value;
                RaisePropertyChanged("IsSearchByFPSNo");
            }
        }

        /// <summary>
        /// Follows the same clear-on-change rule as IsSearchByFPSNo.
        /// </summary>
        public bool IsSearchByDocumentMonth
        {
            get
            {
                return _IsSearchByDocumentMonth;
            }
            set
            {
                if (_IsSearchByDocumentMonth != value)
                {
                    listIssueOrderIndentSearch.Clear();
                }
                _IsSearchByDocumentMonth = value;
                RaisePropertyChanged("IsSearchByDocumentMonth");
            }
        }

        /// <summary>
        /// Follows the same clear-on-change rule as the other search-mode flags.
        /// </summary>
        public bool IsSearchAll
        {
            get
            {
                return _IsSearchAll;
            }
            set
            {
                if (_IsSearchAll != value)
                {
                    listIssueOrderIndentSearch.Clear();
                }
                _IsSearchAll = value;
                RaisePropertyChanged("IsSearchAll");
            }
        }

        /// <summary>
        /// Plain text holder for the shop number used in search. Unlike FPSNo, setting it triggers
        /// no lookup.
        /// </summary>
        public string SearchByFPSNo
        {
            get
            {
                return _SearchByFPSNo;
            }
            set
            {
                _SearchByFPSNo = value;
                RaisePropertyChanged("SearchByFPSNo");
            }
        }   
        
        private DateTime? _SearchByDocumentMonth;
        /// <summary>
        /// Nullable, so an unset month is null rather than a default date.
        /// </summary>
        public DateTime? SearchByDocumentMonth
        {
            get
            {
                return _SearchByDocumentMonth;
            }
            set
            {
                _SearchByDocumentMonth = value;
                RaisePropertyChanged("SearchByDocumentMonth");
            }
        }

        /// <summary>
        /// Setting this property can run a synchronous shop lookup, so assigning it from a binding
        /// may block until FPSAgent returns.
        /// </summary>
        public string FPSNo
        {
            get
            {
                return _FPSNo;
            }
            set
            {
                #region Validation

                // The lookup runs only for a non-null value that differs from the stored one while
                // the screen is editable. Re-entering the same number, clearing it to null, or
                // setting it while EnableControl is false just stores the value.
                if (value != null && value != _FPSNo && EnableControl == true)
                {
                    // The shop name is blanked before the lookup, so a number that is not found or
                    // a failed call leaves the row with no stale name from an earlier shop.
                    objdbmlIssueOrderForFPSRow.ZZShopName = string.Empty;
                    // The field is updated before the service call, and the same value is assigned
                    // again at the end of the setter.
                    _FPSNo = value;
                    returndbmlFPSDetail objreturndbmlFPSDetail = new returndbmlFPSDetail();
                    // The service is called with the raw value entered; the returned object
                    // carries both a status and the matching header rows.
                    objreturndbmlFPSDetail = FPSAgent.FPSHeaderGetByShopNoOfficeId(value);

                    // Status id 1 is the only branch that inspects the headers; any other status
                    // shows the returned status text instead.
                    if (objreturndbmlFPSDetail.objdbmlStatus.StatusId == 1)
                    {
                        // A successful call with no header rows means the number matched no shop,
                        // so the user is told and the name stays blank.
                        if (objreturndbmlFPSDetail.objdbmlHeader.Count == 0)
                        {
                            commonStatic.MessageBoxInformation("FPS No. Not Found.");

                            // Sends the string "txtFPSNo" under the token
                            // "IssueOrderForFPSViewModel", so only Messenger recipients registered
                            // with that token receive it.
                            Messenger.Default.Send<string>("txtFPSNo", "IssueOrderForFPSViewModel");

                        }
                        else
                        {
                            // Only the first returned header is used; if several rows come back,
                            // the others are ignored.
                            objdbmlIssueOrderForFPSRow.ZZShopName = objreturndbmlFPSDetail.objdbmlHeader.FirstOrDefault().ShopName;
                            objdbmlIssueOrderForFPSRow.ZZShopNo = objreturndbmlFPSDetail.objdbmlHeader.FirstOrDefault().ShopNo;
                            // FPSUniqueId is read through .Value, so the first header must carry a
                            // value or an InvalidOperationException is thrown.
                            objdbmlIssueOrderForFPSRow.FPSId = objreturndbmlFPSDetail.objdbmlHeader.FirstOrDefault().FPSUniqueId.Value;
                        }
                    }
                    else
                    {
                        // Non-success statuses show the service's own message, and the row's
                        // fields other than the blanked name keep their earlier values.
                        commonStatic.MessageBoxInformation(objreturndbmlFPSDetail.objdbmlStatus.Status);
                    }
                }

                #endregion

                // Every path ends here, so the number is stored and announced whether or not a
                // lookup ran or succeeded.
                _FPSNo = value;
                RaisePropertyChanged("FPSNo");
            }
        }

        /// <summary>
        /// These Visibility properties let the view show or hide whole panels and buttons by
        /// binding to them directly.
        /// </summary>
        public Visibility GrpBooxVisibility
        {
            get
            {
                return _GrpBooxVisibility;
            }
            set
            {
                _GrpBooxVisibility = value;
                RaisePropertyChanged("GrpBooxVisibility");
            }
        }

        public Visibility StackPanelVisibilityForWelFare
        {
            get
            {
                return _StackPanelVisibilityForWelFare;
            }
            set
            {
                _StackPanelVisibilityForWelFare = value;
                RaisePropertyChanged("StackPanelVisibilityForWelFare");
            }
        }

        public Visibility VisibilitybtnPrintIndentNew
        {
            get
            {
                return _VisibilitybtnPrintIndentNew;
            }
            set
            {
                _VisibilitybtnPrintIndentNew = value;
                RaisePropertyChanged("VisibilitybtnPrintIndentNew");
            }
        }

        public Visibility VisibilitybtnPrintIndent
        {
            get
            {
                return _VisibilitybtnPrintIndent;
            }
            set
            {
                _VisibilitybtnPrintIndent = value;
                RaisePropertyChanged("VisibilitybtnPrintIndent");
            }
        }

        public Visibility StackPanelVisibilityForTPDSAnnapurna
        {
            get
            {
                return _StackPanelVisibilityForTPDSAnnapurna;
            }
            set
            {
                _StackPanelVisibilityForTPDSAnnapurna = value;
                RaisePropertyChanged("StackPanelVisibilityForTPDSAnnapurna");
            }
        }

        /// <summary>
        /// Unlike the neighbouring switches, this is a bool rather than a Visibility, so a binding
        /// to a Visibility target needs a converter.
        /// </summary>
        public bool IsVisibleCategory
        {
            get
            {
                return _IsVisibleCategory;
            }
            set
            {
                _IsVisibleCategory = value;
                RaisePropertyChanged("IsVisibleCategory");
            }
        }

        /// <summary>
        /// One visibility switch per tab; each is independent, so any combination of tabs can be
        /// shown at once.
        /// </summary>
        public Visibility dxTabVisibilityTPDS
        {
            get
            {
                return _dxTabVisibilityTPDS;
            }
            set
            {
                _dxTabVisibilityTPDS = value;
                RaisePropertyChanged("dxTabVisibilityTPDS");
            }
        }

        public Visibility dxTabVisibilityWelFare
        {
            get
            {
                return _dxTabVisibilityWelFare;
            }
            set
            {
                _dxTabVisibilityWelFare = value;
                RaisePropertyChanged("dxTabVisibilityWelFare");
            }
        }

        public Visibility dxTabVisibilityAnnapurna
        {
            get
            {
                return _dxTabVisibilityAnnapurna;
            }
            set
            {
                _dxTabVisibilityAnnapurna = value;
                RaisePropertyChanged("dxTabVisibilityAnnapurna");
            }
        }

        public string txtHeaderSearch
        {
            get
            {
                return _txtHeaderSearch;
            }
            set
            {
                _txtHeaderSearch = value;
                RaisePropertyChanged("txtHeaderSearch");
            }
        }

        /// <summary>
        /// Separate from EnableControl, so the scheme controls can be locked or unlocked without
        /// changing whether the FPSNo lookup runs.
        /// </summary>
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

        private string _txtShopName;
        public string txtShopName
        {
            get
            {
                return _txtShopName;
            }
            set
            {
                _txtShopName = value;
                RaisePropertyChanged("txtShopName");
            }
        }

        private DateTime? _dtMonth;
        /// <summary>
        /// This month and the From/To dates are nullable, so an empty picker binds as null.
        /// </summary>
        public DateTime? dtMonth
        {
            get
            {
                return _dtMonth;
            }
            set
            {
                _dtMonth = value;
                RaisePropertyChanged("dtMonth");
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

        int intBusinessProcessId;

        /// <summary>
        /// Stores a grid row handle with no notification, so changing it does not move any
        /// selection shown in a bound grid.
        /// </summary>
        public int intRowHandle
        {
            get
            {
                return _intRowHandle;
            }
            set
            {
                _intRowHandle = value;
            }
        }

        #region Tab Variable

        /// <summary>
        /// Settable indices for the main, child and per-scheme tab controls; each raises its own
        /// notification so the view can switch tabs from the view-model.
        /// </summary>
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

        public int TabControlChildIndex
        {
            get
            {
                return _TabControlChildIndex;
            }
            set
            {
                _TabControlChildIndex = value;
                RaisePropertyChanged("TabControlChildIndex");
            }
        }

        public int TabIndexTPDS
        {
            get
            {
                return _TabIndexTPDS;
            }
            set
            {
                _TabIndexTPDS = value;
                RaisePropertyChanged("TabIndexTPDS");
            }
        }

        public int TabIndexWelFare
        {
            get
            {
                return _TabIndexWelFare;
            }
            set
            {
                _TabIndexWelFare = value;
                RaisePropertyChanged("TabIndexWelFare");
            }
        }

        public int TabIndexAnnapurna
        {
            get
            {
                return _TabIndexAnnapurna;
            }
            set
            {
                _TabIndexAnnapurna = value;
                RaisePropertyChanged("TabIndexAnnapurna");
            }
        }

        #endregion

        /// <summary>
        /// Raises a notification on every set so a bound busy indicator can show or hide.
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
        /// Holds a format string for date display; it does not convert or check the string.
        /// </summary>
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
        /// Private and without notification, so only this class can assign the grid, and no binding
        /// is told about it.
        /// </summary>
        private DevExpress.Xpf.Grid.GridControl propGrd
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

        public bool AllowGridEdit
        {
            get
            {
                return _AllowGridEdit;
            }
            set
            {
                _AllowGridEdit = value;
                RaisePropertyChanged("AllowGridEdit");
            }
        }

        /// <summary>
        /// Besides enabling inputs, this flag gates the FPSNo setter: the shop lookup only runs
        /// while it is true.
        /// </summary>
        public bool EnableControl
        {
            get
            {
                return _EnableControl;
            }
            set
            {
                _EnableControl = value;
                RaisePropertyChanged("EnableControl");
            }
        }

        private int? _ActionId;
        /// <summary>
        /// Every assignment triggers a workflow rebind, even when the new value equals the old one.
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
                RaisePropertyChanged("ActionId");
                // The notification is raised before BindWorkFlow runs, so bindings see the new
                // action id first.
                BindWorkFlow();
            }
        }

        private int? _WorkFlowId;
        /// <summary>
        /// Stored and announced only; unlike ActionId, setting it does not rebind anything.
        /// </summary>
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

        DataServiceQuery _DSQueryPaymentMode;
        /// <summary>
        /// Raising the notification lets a bound control pick up the newly built query once it is
        /// assigned.
        /// </summary>
        public DataServiceQuery DSQueryPaymentMode
        {
            get
            {
                return _DSQueryPaymentMode;
            }
            set
            {
                _DSQueryPaymentMode = value;
                RaisePropertyChanged("DSQueryPaymentMode");
            }
        }
      
        #endregion

        #region Method

        /// <summary>
        /// Builds a fresh data service client and a payment-mode query in that order; the query is
        /// deferred and is only sent when it is enumerated or executed.
        /// </summary>
        void PropertyGetByPropertyTypeIdPaymentMode()
        {
            // The client is replaced on every call, so any earlier client held in DSClient is no
            // longer referenced from here.
            DSClient = Agent.GetDataServiceClient();
            // The property type id comes from CommonHardCodeFunctions. The "as" cast yields null
            // if Agent returns something other than a DataServiceQuery, and in that case null is
            // published.
            DSQueryPaymentMode = Agent.DSPropertyGetByPropertyTypeId(CommonHardCodeFunctions.GetPamyMentModePropertyTypeId()) as DataServiceQuery;
        }

        #endregion
    }
}
