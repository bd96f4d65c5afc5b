/*
 * Holds the state behind a screen for issue-order headers and their indent lines: search options,
 * tab and panel visibility, workflow lists, lookup lists and references to child windows and
 * shared controls. Most public properties store a backing field and raise a change notification so
 * bound controls refresh, while a few store silently. A few setters also act. Changing a search
 * mode clears the current search results. Assigning FPSNo while controls are enabled looks the
 * shop up through FPSAgent and copies its details into the current header row. Assigning ActionId
 * rebinds the workflow. The payment-mode query is built on request and exposed as a bindable
 * DataServiceQuery.
 */
using System;
using System.Linq;
using System.Windows.Input;
using Common;
using Microsoft.Practices.Prism.Regions;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.Prism.ViewModel;
using DevExpress.Xpf.Grid;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using Microsoft.Practices.Prism.Interactivity;
using GalaSoft.MvvmLight.Messaging;
using Common.ServiceAgent;
using Common.ServiceAgent.MasterWCFAgent;
using System.Windows;
using System.Data.Services.Client;
using CommodityModule.ChildWindow;
using DevExpress.Xpf.Editors;
using Common.ServiceAgent.FPSWCFAgent;
using System.Windows.Automation;
using System.Windows.Threading;
using Common.SmartePDSService;


namespace CommodityModule.ViewModels
{
    public partial class IssueOrderForMillerViewModel : VMbase, IConfirmNavigationRequest, INavigationAware
    {
		#region Declaration

		/// <summary>
		/// Readonly, so only a field initializer or constructor can assign it. A Prism
		/// InteractionRequest hands a Confirmation to whatever view-side trigger is bound to it,
		/// letting the view model ask for confirmation without opening windows itself. The class
		/// implements IConfirmNavigationRequest, which in Prism derives from INavigationAware, so
		/// region navigation can ask this view model to confirm before it navigates away.
		/// </summary>
		private readonly InteractionRequest<Confirmation> navigationInteractionRequest;
        /// <summary>
        /// The field initializer runs once, when the instance is constructed. The field therefore
        /// holds the creation time, not the current time, for as long as the view model lives.
        /// </summary>
        DateTime objDateTime = System.DateTime.Now;

        /// <summary>
        /// References to the shared custom controls this view model drives. Each stays null until
        /// assigned.
        /// </summary>
        private Common.CustomControls.ucButtonControl objucButtonControl;
        private Common.CustomControls.ucWorkFlow objucWorkFlow;
        private Common.CustomControls.ucAttachment objucAttachment;
        private Common.CustomControls.ucTrack objucTrack;
        private Common.CustomControls.ucSubmitWindow objucSubmitWindow;
        private Common.CustomControls.ucChangeStatusWindow objucChangeStatusWindow;
        /// <summary>
        /// Two independent holders of the same service return type. Assigning one never changes the
        /// other.
        /// </summary>
        private Common.SmartePDSService.returndbmlIssueOrderForFPS objreturndbmlIssueOrderForFPS;
        private Common.SmartePDSService.returndbmlIssueOrderForFPS objreturndbmlIssueOrderForFPSLocal;

        /// <summary>
        /// Child-window and report-viewer references. Like the controls above, they are null until
        /// assigned.
        /// </summary>
        CommodityModule.ChildWindow.ucChallan objucChallan;
        private Common.CustomControls.ucReportViewerView objucReportViewerView;

        private int intWFSequence;
        private int intWFTypeId;

        /// <summary>
        /// Reference to the search child window. It is held as a field so the same window instance
        /// can be reached again after creation.
        /// </summary>
        private CommodityModule.ChildWindow.IssueOrderForMillerSearchView objIssueOrderForMillerSearchView;

        #region Properties
        /// <summary>
        /// Header rows. The first is the bound collection and the second is the row being edited,
        /// whose fields the FPSNo setter writes into. The "Global" copy is exposed through a
        /// property that raises no change notification, so reassigning it alone does not refresh
        /// the view.
        /// </summary>
        private ObservableCollection<dbmlIssueOrderForFPS> _objdbmlIssueOrderForFPS;
        private dbmlIssueOrderForFPS _objdbmlIssueOrderForFPSRow;
        private dbmlIssueOrderForFPS _objGlobaldbmlIssueOrderForFPSRow;

        /// <summary>
        /// Indent lines follow the same split: a bound list, a silent "Global" list and two
        /// single-row references with their own notifications.
        /// </summary>
        private ObservableCollection<dbmlIssueOrderIndent> _objdbmlIssueOrderIndent;
        private ObservableCollection<dbmlIssueOrderIndent> _objGlobaldbmlIssueOrderIndent;
        private dbmlIssueOrderIndent _objdbmlIssueOrderIndentRow;
        private dbmlIssueOrderIndent _objdbmlIssueOrderRow;

        /// <summary>
        /// Workflow data: element links, activity rows, a separate link list used when adding, and
        /// workflow definitions. Their public wrappers below store the value without notifying.
        /// </summary>
        private ObservableCollection<dbmlBPWFElementLinkView> _objdbmlBPWFElementLinkView;
        private ObservableCollection<dbmlWorkFlowActivityView> _objdbmlWorkFlowActivityView;
        private ObservableCollection<dbmlBPWFElementLinkView> _objdbmlBPWFElementLinkViewForAdd;
        private ObservableCollection<dbmlWorkFlow> _objdbmlWorkFlow;

        /// <summary>
        /// Lookup lists for units of measure and commodities. Their properties do notify, so
        /// replacing a whole list rebinds its editors.
        /// </summary>
        private ObservableCollection<dbmlUOM> _objdbmlUOMList;
        private ObservableCollection<dbmlCommodity> _objdbmlCommodityList;


        /// <summary>
        /// Explicitly null, meaning no document month has been picked. Being nullable also lets a
        /// bound date editor show empty.
        /// </summary>
        private DateTime? _SearchByDocumentMonth = null;
        private string _txtShopName;
        private DateTime? _dtMonth;
        private DateTime? _dtFromDate;
        private DateTime? _dtToDate;
        /// <summary>
        /// A plain int, so it reads 0 until assigned. The nullable ids below use null for "not
        /// chosen" instead.
        /// </summary>
        private int intBusinessProcessId;
        int? _ActionId;
        int? _WorkFlowId;
        /// <summary>
        /// A DataServiceQuery is not run when built; it runs only when it is enumerated or
        /// executed, for example by a bound control.
        /// </summary>
        private DataServiceQuery _DSQueryPaymentMode;
        int? _HoldActionId;


        #endregion

        #region Command Fields

        /// <summary>
        /// Backing fields for the screen's commands. For RelayCommand&lt;T&gt;, T is the type the
        /// execute delegate receives. Here that is mostly the event-args of the control event bound
        /// to it, such as grid row validation, focused-row change or key events. A bare ICommand
        /// passes an untyped parameter.
        /// </summary>
        private ICommand _ucButtonControlLoadedCommand;
        private ICommand _ucButtonControlClickCommand;
        private RelayCommand<object> _btnAddTesterNameCommand;
        private RelayCommand<object> _btnClearCommand;
        private RelayCommand<System.Windows.RoutedEventArgs> _searchCommand;
        private RelayCommand<System.Windows.RoutedEventArgs> _addCommand;
        private RelayCommand<System.Windows.RoutedEventArgs> _saveCommand;
        private ICommand _ucSubmitWindowLoadedCommand;
        private RelayCommand<object> _ucSaveActivityControlClickCommand;
        private ICommand _ucChangeStatusControlLoadedCommand;
        private ICommand _ucChangeStatusControlClickCommand;
        private ICommand _ucTrackControlClickCommand;
        private RelayCommand<EditValueChangedEventArgs> _saveCommandIndent;
        private RelayCommand<System.Windows.RoutedEventArgs> _editCommand;
        private ICommand _editCommandIndent;
        private ICommand _ucWorkFlowLoadedCommand;
        private ICommand _ucWorkFlowControlClickCopyCommand;
        private ICommand _ucWorkFlowControlClickDeleteCommand;
        private ICommand _ucWorkFlowControlClickInsertCommand;
        private ICommand _ucWorkFlowControlClickDownCommand;
        private ICommand _ucWorkFlowControlClickUpCommand;
        private ICommand _ucWorkFlowControlLastActiveCommand;
        private ICommand _ucWorkFlowControlClickEditCommand;
        private ICommand _ucWorkFlowControlClickUpdateCommand;
        private ICommand _ucWorkFlowControlClickCancelCommand;
        private ICommand _btnConfirmForReceivedCommand;
        private ICommand _cellLostFocusCommand;
        private ICommand _btnSendForReceiveCommand;
        private ICommand _btnSendForReceiveForWelfareCommand;
        private ICommand _printIssueOrderForFPSCommand;
        private ICommand _printIndentRptCommand;
        private ICommand _printIndent1RptCommand;
        private ICommand _printIndent2RptCommand;
        private RelayCommand<EditValueChangedEventArgs> _editValueChangedCommand;
        private ICommand _printAllotmentCommand;
        private RelayCommand<object> _datePickerOtherGodownsByDateCommand;
        private RelayCommand<DevExpress.Xpf.Grid.InitNewRowEventArgs> _addNewCommand;
        private RelayCommand<DevExpress.Xpf.Grid.GridRowValidationEventArgs> _saveNewCommand;
        private RelayCommand<DevExpress.Xpf.Grid.FocusedRowChangedEventArgs> _calculateCommand;
        private RelayCommand<System.Windows.Input.KeyEventArgs> _btnSendForApprovalCommand;
        private RelayCommand<DevExpress.Xpf.Grid.EditorEventArgs> _printChallanReportCommand;
        private ICommand _txtOrderNoLostFocusCommand;
        private RelayCommand<System.Windows.RoutedEventArgs> _btnReCalculateWelFareCommand;
        private ICommand _btnIssueForReceivedWelfareCommand;
        private ICommand _printAnnapurnaReportCommand;
        private ICommand _printReceiptCommand;

        #endregion

        #endregion

        #region Properties

        /// <summary>
        /// Data service client that PropertyGetByPropertyTypeIdPaymentMode refreshes through the
        /// DSClient property before it builds the payment-mode query.
        /// </summary>
        DataServiceContext _DSClient;

        /// <summary>
        /// Public properties mostly follow one pattern: store the backing field, then call
        /// RaisePropertyChanged. The lambda names the property through an expression rather than a
        /// string, so renaming the property keeps the notification in step.
        /// </summary>
        public ObservableCollection<dbmlVendorRegistrationView> listVendorRegistration
        {
            get { return _listVendorRegistration; }
            set
            {
                _listVendorRegistration = value;
                this.RaisePropertyChanged(() => listVendorRegistration);
            }
        }

        public ObservableCollection<dbmlIssueOrderForFPSView> listIssueOrderIndentSearch
        {
            get { return _listIssueOrderIndentSearch; }
            set
            {
                _listIssueOrderIndentSearch = value;
                this.RaisePropertyChanged(() => listIssueOrderIndentSearch);
            }
        }


        public ObservableCollection<dbmlWelfareInstitutionMonthalyAllocationView> objdbmlWelfareInstitutionMonthalyAllocationViewList
        {
            get { return _objdbmlWelfareInstitutionMonthalyAllocationView; }
            set
            {
                _objdbmlWelfareInstitutionMonthalyAllocationView = value;
                this.RaisePropertyChanged(() => objdbmlWelfareInstitutionMonthalyAllocationViewList);
            }
        }

        /// <summary>
        /// Untyped data service queries for godowns and all FPS records. Like the payment-mode
        /// query, neither runs until it is enumerated.
        /// </summary>
        DataServiceQuery _DSQueryGodown;
        DataServiceQuery _DSQueryFPSGetAll;
        /// <summary>
        /// This setter raises no notification. Replacing the collection does not refresh bindings,
        /// but adding or removing items still notifies through ObservableCollection.
        /// </summary>
        public ObservableCollection<dbmlFPSQuotaOpStockEarIssue> objdbmlFPSQuotaOpStockEarIssuelist
        {
            get { return _objdbmlFPSQuotaOpStockEarIssuelist; }
            set
            {
                _objdbmlFPSQuotaOpStockEarIssuelist = value;
            }
        }


        public ObservableCollection<dbmlIssueOrderForFPS> objdbmlIssueOrderForFPS
        {
            get { return _objdbmlIssueOrderForFPS; }
            set
            {
                _objdbmlIssueOrderForFPS = value;
                this.RaisePropertyChanged(() => objdbmlIssueOrderForFPS);
            }
        }


        public dbmlIssueOrderForFPS objdbmlIssueOrderForFPSRow
        {
            get { return _objdbmlIssueOrderForFPSRow; }
            set
            {
                _objdbmlIssueOrderForFPSRow = value;
                this.RaisePropertyChanged(() => objdbmlIssueOrderForFPSRow);
            }
        }

        /// <summary>
        /// Silent setter. It holds a second reference to a header row that bindings are not told
        /// about.
        /// </summary>
        public dbmlIssueOrderForFPS objGlobaldbmlIssueOrderForFPSRow
        {
            get { return _objGlobaldbmlIssueOrderForFPSRow; }
            set
            {
                _objGlobaldbmlIssueOrderForFPSRow = value;
            }
        }

        public ObservableCollection<dbmlIssueOrderIndent> objdbmlIssueOrderIndent
        {
            get { return _objdbmlIssueOrderIndent; }
            set
            {
                _objdbmlIssueOrderIndent = value;
                this.RaisePropertyChanged(() => objdbmlIssueOrderIndent);
            }
        }


        /// <summary>
        /// Silent holder of another indent-line collection. Since it holds a reference, the two
        /// lists share items only if the same collection object is assigned.
        /// </summary>
        public ObservableCollection<dbmlIssueOrderIndent> listIssueOrderIndentBkp
        {
            get { return _listIssueOrderIndentBkp; }
            set
            {
                _listIssueOrderIndentBkp = value;
            }
        }

        /// <summary>
        /// Silent setter for the "Global" indent list. The bound list is objdbmlIssueOrderIndent,
        /// which does notify.
        /// </summary>
        public ObservableCollection<dbmlIssueOrderIndent> objGlobaldbmlIssueOrderIndent
        {
            get { return _objGlobaldbmlIssueOrderIndent; }
            set
            {
                _objGlobaldbmlIssueOrderIndent = value;
            }
        }
        /// <summary>
        /// Currently selected indent line. Its setter notifies, so detail editors bound to it
        /// follow the selection.
        /// </summary>
        public dbmlIssueOrderIndent objdbmlIssueOrderIndentRow
        {
            get { return _objdbmlIssueOrderIndentRow; }
            set
            {
                _objdbmlIssueOrderIndentRow = value;
                this.RaisePropertyChanged(() => objdbmlIssueOrderIndentRow);
            }
        }


        /// <summary>
        /// Challan row pair: the notified one drives the view, and the "Global" one is stored
        /// silently.
        /// </summary>
        public dbmlIssueOrderChallan objdbmlIssueOrderChallanrow
        {
            get { return _objdbmlIssueOrderChallanrow; }
            set
            {
                _objdbmlIssueOrderChallanrow = value;
                this.RaisePropertyChanged(() => objdbmlIssueOrderChallanrow);
            }
        }

        public dbmlIssueOrderChallan objGlobaldbmlIssueOrderChallanrow
        {
            get { return _objGlobaldbmlIssueOrderChallanrow; }
            set
            {
                _objGlobaldbmlIssueOrderChallanrow = value;
            }
        }



        /// <summary>
        /// A separate indent-line list with its own row below. It is distinct from
        /// objdbmlIssueOrderIndent, and the two are never linked here.
        /// </summary>
        public ObservableCollection<dbmlIssueOrderIndent> objdbmlIssueOrderList
        {
            get { return _objdbmlIssueOrderList; }
            set
            {
                _objdbmlIssueOrderList = value;
                this.RaisePropertyChanged(() => objdbmlIssueOrderList);
            }
        }


        public dbmlIssueOrderIndent objdbmlIssueOrderRow
        {
            get { return _objdbmlIssueOrderRow; }
            set
            {
                _objdbmlIssueOrderRow = value;
                this.RaisePropertyChanged(() => objdbmlIssueOrderRow);
            }
        }

        /// <summary>
        /// Workflow definitions bound to the view. This one notifies, unlike objdbmlWorkFlow
        /// further down.
        /// </summary>
        public ObservableCollection<dbmlWorkFlow> dbmlLstWorkFlow
        {
            get { return _dbmlLstWorkFlow; }
            set
            {
                _dbmlLstWorkFlow = value;
                this.RaisePropertyChanged(() => dbmlLstWorkFlow);
            }
        }

        /// <summary>
        /// A List rather than an ObservableCollection. Only replacing the whole list tells the
        /// view; in-place changes are not announced.
        /// </summary>
        public List<ActivityStatus> lstActivityStatus
        {
            get { return _lstActivityStatus; }
            set
            {
                _lstActivityStatus = value;
                this.RaisePropertyChanged(() => lstActivityStatus);
            }

        }

        /// <summary>
        /// Four workflow collections whose setters store without notifying. They suit values the
        /// view does not bind to directly.
        /// </summary>
        public ObservableCollection<dbmlBPWFElementLinkView> objdbmlBPWFElementLinkView
        {
            get { return _objdbmlBPWFElementLinkView; }
            set
            {
                _objdbmlBPWFElementLinkView = value;
            }

        }

        public ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityView
        {
            get { return _objdbmlWorkFlowActivityView; }
            set
            {
                _objdbmlWorkFlowActivityView = value;
            }

        }

        public ObservableCollection<dbmlBPWFElementLinkView> objdbmlBPWFElementLinkViewForAdd
        {
            get { return _objdbmlBPWFElementLinkViewForAdd; }
            set
            {
                _objdbmlBPWFElementLinkViewForAdd = value;
            }

        }

        public ObservableCollection<dbmlWorkFlow> objdbmlWorkFlow
        {
            get { return _objdbmlWorkFlow; }
            set
            {
                _objdbmlWorkFlow = value;
            }

        }

        public ObservableCollection<dbmlUOM> objdbmlUOMList
        {
            get { return _objdbmlUOMList; }
            set
            {
                _objdbmlUOMList = value;
                this.RaisePropertyChanged(() => objdbmlUOMList);
            }
        }

        public ObservableCollection<dbmlCommodity> objdbmlCommodityList
        {
            get { return _objdbmlCommodityList; }
            set
            {
                _objdbmlCommodityList = value;
                this.RaisePropertyChanged(() => objdbmlCommodityList);
            }
        }

        /// <summary>
        /// Precondition: listIssueOrderIndentSearch must already hold a collection whenever a
        /// different value is assigned, because it is cleared before the new mode is stored. For
        /// example, switching from false to true first empties the result grid and then notifies.
        /// Assigning the same value leaves the results untouched.
        /// </summary>
        public bool IsSearchByFPSNo
        {
            get { return _IsSearchByFPSNo; }
            set
            {
                if (_IsSearchByFPSNo != value)
                    listIssueOrderIndentSearch.Clear();
                _IsSearchByFPSNo = value;
                this.RaisePropertyChanged(() => this.IsSearchByFPSNo);
            }
        }

        /// <summary>
        /// Same rule as IsSearchByFPSNo: a change of mode empties the current results first, so no
        /// stale rows from another search mode remain.
        /// </summary>
        public bool IsSearchByDocumentMonth
        {
            get { return _IsSearchByDocumentMonth; }
            set
            {
                if (_IsSearchByDocumentMonth != value)
                    listIssueOrderIndentSearch.Clear();
                _IsSearchByDocumentMonth = value;
                this.RaisePropertyChanged(() => this.IsSearchByDocumentMonth);
            }
        }


        /// <summary>
        /// Same clearing rule for the "all" mode. The three flags are independent properties, and
        /// nothing here forces exactly one of them to be true.
        /// </summary>
        public bool IsSearchAll
        {
            get { return _IsSearchAll; }
            set
            {
                if (_IsSearchAll != value)
                    listIssueOrderIndentSearch.Clear();
                _IsSearchAll = value;
                this.RaisePropertyChanged(() => this.IsSearchAll);
            }
        }

        /// <summary>
        /// A plain int, so an untouched search reads 0 rather than null.
        /// </summary>
        public int SearchByMillerCode
        {
            get
            {
                return this._SearchByMillerCode;
            }
            set
            {
                this._SearchByMillerCode = value;
                this.RaisePropertyChanged(() => this.SearchByMillerCode);
            }
        }

        public DateTime? SearchByDocumentMonth
        {
            get
            {
                return this._SearchByDocumentMonth;
            }
            set
            {
                this._SearchByDocumentMonth = value;
                this.RaisePropertyChanged(() => this.SearchByDocumentMonth);
            }
        }

        /// <summary>
        /// Two guards control the lookup: the value must be non-null, and it must differ from the
        /// current one while EnableControl is true. For example, changing "A12" to "B07" on an
        /// editable screen clears ZZShopName and stores "B07" first, then queries FPSAgent.
        /// Re-entering "A12", or any value while controls are disabled, skips the lookup and only
        /// stores and notifies.
        /// </summary>
        public string FPSNo
        {
            get { return _FPSNo; }
            set
            {
                if (value != null)
                {
                    if (value != _FPSNo && this.EnableControl)
                    {
                        // Cleared before the lookup, so a failed or empty lookup leaves no name
                        // from the previous shop. objdbmlIssueOrderForFPSRow must be non-null at
                        // this point.
                        objdbmlIssueOrderForFPSRow.ZZShopName = string.Empty;
                        _FPSNo = value;
                        Common.SmartePDSService.returndbmlFPSDetail objreturndbmlFPSDetail = FPSAgent.FPSHeaderGetByShopNo(value);
                        // A status id of 1 is the only branch that reads the header list. Any
                        // other id shows the returned status text, and the shop fields stay
                        // cleared.
                        if (objreturndbmlFPSDetail.objdbmlStatus.StatusId == 1)
                        {
                            if (objreturndbmlFPSDetail.objdbmlHeader.Count == 0)
                            {
                                commonStatic.MessageBoxInformation("FPS No. Not Found.");
                                // Token-scoped message: only recipients registered for string
                                // messages under this exact token receive the control name.
                                Messenger.Default.Send<string>("txtFPSNo", "IssueOrderForFPSViewModel");
                            }
                            else
                            {
                                // When several headers match, the first is used for all three
                                // fields. FirstOrDefault is safe here because Count is above zero.
                                // FPSUniqueId must have a value, since .Value is read directly.
                                objdbmlIssueOrderForFPSRow.ZZShopName = objreturndbmlFPSDetail.objdbmlHeader.FirstOrDefault().ShopName;
                                objdbmlIssueOrderForFPSRow.ZZShopNo = objreturndbmlFPSDetail.objdbmlHeader.FirstOrDefault().ShopNo;
                                objdbmlIssueOrderForFPSRow.FPSId = objreturndbmlFPSDetail.objdbmlHeader.FirstOrDefault().FPSUniqueId.Value;

                            }
                        }
                        else { commonStatic.MessageBoxInformation(objreturndbmlFPSDetail.objdbmlStatus.Status); }

                    }
                }
                // Runs on every path, so the typed number is kept and announced even when the
                // lookup failed or was skipped.
                _FPSNo = value;
                this.RaisePropertyChanged(() => this.FPSNo);

            }
        }

        /// <summary>
        /// Visibility properties that show or hide group boxes, stack panels and print buttons.
        /// Each setter notifies, so the bound element collapses or reappears at once.
        /// </summary>
        public Visibility GrpBooxVisibility
        {
            get { return _GrpBooxVisibility; }
            set
            {
                _GrpBooxVisibility = value;
                this.RaisePropertyChanged(() => GrpBooxVisibility);
            }
        }



        public Visibility StackPanelVisibilityForWelFare
        {
            get { return _StackPanelVisibilityForWelFare; }
            set
            {
                _StackPanelVisibilityForWelFare = value;
                this.RaisePropertyChanged(() => StackPanelVisibilityForWelFare);
            }
        }

        public Visibility VisibilitybtnPrintIndentNew
        {
            get { return _VisibilitybtnPrintIndentNew; }
            set
            {
                _VisibilitybtnPrintIndentNew = value;
                this.RaisePropertyChanged(() => VisibilitybtnPrintIndentNew);
            }
        }


        public Visibility VisibilitybtnPrintIndent
        {
            get { return _VisibilitybtnPrintIndent; }
            set
            {
                _VisibilitybtnPrintIndent = value;
                this.RaisePropertyChanged(() => VisibilitybtnPrintIndent);
            }
        }

        public Visibility StackPanelVisibilityForTPDSAnnapurna
        {
            get { return _StackPanelVisibilityForTPDSAnnapurna; }
            set
            {
                _StackPanelVisibilityForTPDSAnnapurna = value;
                this.RaisePropertyChanged(() => StackPanelVisibilityForTPDSAnnapurna);
            }
        }

        /// <summary>
        /// A bool rather than a Visibility. A converter or a bool-typed property is needed wherever
        /// it drives visibility.
        /// </summary>
        public bool IsVisibleCategory
        {
            get { return _IsVisibleCategory; }
            set
            {
                _IsVisibleCategory = value;
                this.RaisePropertyChanged(() => IsVisibleCategory);
            }
        }

        /// <summary>
        /// Per-scheme tab visibilities. Each is set independently, so several tabs can be visible
        /// at the same time.
        /// </summary>
        public Visibility dxTabVisibilityTPDS
        {
            get { return _dxTabVisibilityTPDS; }
            set
            {
                _dxTabVisibilityTPDS = value;
                this.RaisePropertyChanged(() => dxTabVisibilityTPDS);
            }
        }

        public Visibility dxTabVisibilityWelFare
        {
            get { return _dxTabVisibilityWelFare; }
            set
            {
                _dxTabVisibilityWelFare = value;
                this.RaisePropertyChanged(() => dxTabVisibilityWelFare);
            }
        }



        public Visibility dxTabVisibilityAnnapurna
        {
            get { return _dxTabVisibilityAnnapurna; }
            set
            {
                _dxTabVisibilityAnnapurna = value;
                this.RaisePropertyChanged(() => dxTabVisibilityAnnapurna);
            }
        }


        /// <summary>
        /// Header search text. It is stored and announced only, and nothing here filters on it.
        /// </summary>
        public string txtHeaderSearch
        {
            get { return _txtHeaderSearch; }
            set
            {
                _txtHeaderSearch = value;
                this.RaisePropertyChanged(() => txtHeaderSearch);
            }
        }

        /// <summary>
        /// Separate from EnableControl, so the scheme editor can be locked while the rest of the
        /// form stays editable.
        /// </summary>
        public bool EnableControlScheme
        {
            get { return _EnableControlScheme; }
            set
            {
                _EnableControlScheme = value;
                this.RaisePropertyChanged(() => EnableControlScheme);
            }
        }
        public string txtShopName
        {
            get { return _txtShopName; }
            set
            {
                _txtShopName = value;
                this.RaisePropertyChanged(() => txtShopName);
            }
        }

        /// <summary>
        /// Nullable month and date-range fields. null means "not set", and each notifies
        /// independently.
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
                this.RaisePropertyChanged(() => dtMonth);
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
                this.RaisePropertyChanged(() => FromDate);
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
                this.RaisePropertyChanged(() => ToDate);
            }
        }


        /// <summary>
        /// Silent int store. It is not announced to the view.
        /// </summary>
        public int intRowHandle
        {
            get { return _intRowHandle; }
            set
            {
                _intRowHandle = value;
            }
        }

        /// <summary>
        /// Selected indices of the main and child tab controls. Setting them from code switches the
        /// visible tab through the binding.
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
                this.RaisePropertyChanged(() => TabControlMainIndex);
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
                this.RaisePropertyChanged(() => TabControlChildIndex);
            }
        }

        /// <summary>
        /// Per-scheme tab indices, each bound to its own tab control.
        /// </summary>
        public int TabIndexTPDS
        {
            get
            {

                return _TabIndexTPDS;
            }
            set
            {
                _TabIndexTPDS = value;
                this.RaisePropertyChanged(() => TabIndexTPDS);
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
                this.RaisePropertyChanged(() => TabIndexWelFare);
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
                this.RaisePropertyChanged(() => TabIndexAnnapurna);
            }
        }


        /// <summary>
        /// Busy flag for the view. It is only stored and announced here, so whoever sets it true
        /// must also set it back.
        /// </summary>
        public bool isBusy
        {
            get { return _isBusy; }
            set
            {
                _isBusy = value;
                this.RaisePropertyChanged(() => isBusy);
            }
        }



        public string ViewTitle
        {
            get { return _ViewTitle; }
            set
            {
                _ViewTitle = value;
                this.RaisePropertyChanged(() => ViewTitle);
            }
        }


        /// <summary>
        /// Date format string exposed for binding by date editors and columns.
        /// </summary>
        public string dateFormat
        {
            get { return _dateFormat; }
            set
            {
                _dateFormat = value;
                this.RaisePropertyChanged(() => dateFormat);
            }
        }


        /// <summary>
        /// Private and silent: a direct reference to a DevExpress GridControl for code that needs
        /// the grid object itself rather than its bound data.
        /// </summary>
        private GridControl propGrd
        {
            get { return _Propgrd; }
            set
            {
                _Propgrd = value;
            }
        }

        /// <summary>
        /// Grid editability flag, separate from EnableControl, which governs the form controls.
        /// </summary>
        public bool AllowGridEdit
        {
            get { return _AllowGridEdit; }
            set
            {
                _AllowGridEdit = value;
                this.RaisePropertyChanged(() => AllowGridEdit);
            }
        }

        /// <summary>
        /// Besides enabling controls, this flag gates the FPSNo lookup: while it is false, a new
        /// shop number is stored without being checked.
        /// </summary>
        public bool EnableControl
        {
            get { return _EnableControl; }
            set
            {
                _EnableControl = value;
                this.RaisePropertyChanged(() => EnableControl);
            }
        }

        /// <summary>
        /// Notifies and then calls BindWorkFlow on every assignment, including an unchanged value
        /// or null. Each set therefore rebinds the workflow, and set order matters when other
        /// workflow state is also being changed.
        /// </summary>
        public int? ActionId
        {
            get { return _ActionId; }
            set
            {
                _ActionId = value;
                this.RaisePropertyChanged(() => ActionId);
                BindWorkFlow();
            }
        }

        /// <summary>
        /// Stored and announced only. Unlike ActionId, it triggers no rebinding.
        /// </summary>
        public int? WorkFlowId
        {
            get { return _WorkFlowId; }
            set
            {
                _WorkFlowId = value;
                this.RaisePropertyChanged(() => WorkFlowId);
            }
        }

        /// <summary>
        /// Free-text remark bound to the view.
        /// </summary>
        public string Remark
        {
            get { return _Remark; }
            set
            {
                _Remark = value;
                this.RaisePropertyChanged(() => Remark);
            }
        }

        /// <summary>
        /// Enable flag for workflow controls, independent of EnableControl.
        /// </summary>
        public bool EnabledWF
        {
            get { return _EnabledWF; }
            set
            {
                _EnabledWF = value;
                this.RaisePropertyChanged(() => EnabledWF);
            }
        }
        /// <summary>
        /// Category lists: commodity categories, the scheme-category view and a separate
        /// distinct-category list. Because they are plain fields, assigning them announces nothing.
        /// </summary>
        ObservableCollection<dbmlCommodityCategory> _objdbmlCommodityCategory;

        ObservableCollection<dbmlSchemeCategoryView> _objdbmlSchemeCategoryView;
        ObservableCollection<dbmlSchemeCategory> _objdbmlDistinctSchemeCategory;



        #endregion

        /// <summary>
        /// The setter notifies, so a control bound to this query receives the new query object and
        /// can run it.
        /// </summary>
        public DataServiceQuery DSQueryPaymentMode
        {
            get { return _DSQueryPaymentMode; }
            set
            {
                _DSQueryPaymentMode = value;
                this.RaisePropertyChanged(() => DSQueryPaymentMode);
            }
        }

        /// <summary>
        /// Builds the payment-mode lookup. It fetches a fresh client, then asks Agent for the
        /// property query whose type id comes from CommonHardCodeFunctions. Calling it again
        /// replaces both the client and the query.
        /// </summary>
        private void PropertyGetByPropertyTypeIdPaymentMode()
        {
            DSClient = Agent.GetDataServiceClient();
            // The as cast yields null instead of throwing when the returned object is not a
            // DataServiceQuery. The bound control then receives null.
            DSQueryPaymentMode = Agent.DSPropertyGetByPropertyTypeId(Common.CommonHardCodeFunctions.GetPamyMentModePropertyTypeId()) as DataServiceQuery;
        }

        /// <summary>
        /// Flag kept next to the IConfirmNavigationRequest implementation. As a plain bool it
        /// starts false.
        /// </summary>
        bool _confirmNavigation;

    }
}
