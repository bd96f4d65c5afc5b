/*
 * Holds the state and bindable properties for the goods issue screen, which covers issues against
 * fair price shop, MDM and ICDS issue orders, their loading summary and detail rows, and a
 * commodity category-wise breakup. Most properties write a backing field and raise a change
 * notification so the bound view refreshes; some only store the value. Two setters carry logic.
 * Assigning rowGoodsIssueLoadingDetail copies its bag count into NoOfBags and, depending on the
 * workflow type, sets the plan quantity and the control and button states. NoOfBags recalculates
 * the selected detail row's empty bag weight while a detail row is being added or edited.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Microsoft.Practices.Prism;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;

using System.Linq;



using CommodityModule.Services;
using System.Windows.Input;
using System.Reflection;
using Common;
using GalaSoft.MvvmLight.Command;
using System.Data;
using Common.SmartePDSService;

using Common.ServiceAgent.MasterWCFAgent;
using Common.ServiceAgent.CommonWCFAgent;
using Common.ServiceAgent.FPSWCFAgent;
using Common.ServiceAgent.CommodityWCFAgent;
using GalaSoft.MvvmLight.Messaging;
using DevExpress.Xpf.Grid;


namespace CommodityModule.ViewModels
{
    public partial class GoodsIssueViewModel : VMbase, IConfirmNavigationRequest ,INavigationAware
    {
        #region Global Variable
        /// <summary>
        /// Each view model creates its own four service agents in field initializers, so they exist
        /// before the constructor body calls Agent.
        /// </summary>
        CommonWCFAgent AgentCommon = new CommonWCFAgent();
        MasterWCFagent Agent = new MasterWCFagent();
        FPSWCFAgent AgentFPS = new FPSWCFAgent();
        CommodityWCFAgent AgentCommodity = new CommodityWCFAgent();
        /// <summary>
        /// These two are plain public fields, not properties, so changing them raises no change
        /// notification to bindings.
        /// </summary>
        public string strGetWeightFirst = "";
        public string strGetWeightSecond = "";
        /// <summary>
        /// Port and weight entry all start disabled.
        /// </summary>
        private bool _IsEnabledCOMPort = false;
        private bool _IsEnabledFirstWeight = false;
        private bool _IsEnabledSecondWeight = false; 
        /// <summary>
        /// Starts at 0 and is a private field, so setting it updates no binding.
        /// </summary>
        private int RefBPId = 0;
        /// <summary>
        /// Search options start as an empty collection rather than null.
        /// </summary>
        private ObservableCollection<dbmlGoodsIssueSearchOptionView> _listSearch = new ObservableCollection<dbmlGoodsIssueSearchOptionView>();
        private string _FPSNo = "उचित मूल्य दुकान क्रमांक/ FPS No. ";
        /// <summary>
        /// The FPS number label starts as fixed text, while the FPS number being searched for
        /// starts empty.
        /// </summary>
        private string _SearchByFPSNo = "";
        /// <summary>
        /// Of the search flags, only search by FPS number starts true, so it is the initial search
        /// mode.
        /// </summary>
        private bool _IsSearchByFPSNo = true;
        private bool _IsSearchByTokenNo = false;
        private bool _IsSearchByTokenDate = false;
        private bool _IsSearchByOpen = false;
        private bool _IsSearchByClose = false;
        private bool _IsSearchAll = false;
        private bool _IsWelfareSearchAll = false;
        private bool _IsMDMSearchAll = false;
        private bool _IsICDSSearchAll = false;
        /// <summary>
        /// Hidden keeps the print control's layout space while it stays invisible.
        /// </summary>
        private System.Windows.Visibility _VisibilityPrint = Visibility.Hidden;
        /// <summary>
        /// While the per-bag weight stays 0, the NoOfBags setter never recalculates the empty bag
        /// weight, because it requires a value above 0.
        /// </summary>
        private Decimal? _EmptyPerBagWeight = 0;
        private int? _NoOfBags = 0;
        /// <summary>
        /// Besides storing the bag count, the setter recalculates the selected detail row's empty
        /// bag weight as per-bag weight times bag count while a detail row is being added or
        /// edited.
        /// </summary>
        public int? NoOfBags
        {
            get
            {
                return _NoOfBags;
            }
            set
            {
                // Outside add or edit mode, the value is stored and announced without touching the
                // detail row.
                if (IsAddLoadingDetail || IsEditLoadingDetail)
                { 
                    if(this.rowGoodsIssueLoadingDetail != null)
                    {
                        // The check runs against the old value, before it is overwritten below.
                        // Setting the same count again, or null, leaves EmptyBagWeight as it was.
                        if (value != null && _NoOfBags != value && EmptyPerBagWeight > 0)
                        {
                            // For example, with EmptyPerBagWeight 0.5 and the count changing from
                            // 0 to 40, EmptyBagWeight becomes 0.5 × 40 = 20.
                            rowGoodsIssueLoadingDetail.EmptyBagWeight = EmptyPerBagWeight * value;
                        }
                    }
                }
                // The notification is raised on every set, even when the value has not changed.
                _NoOfBags = value;
                RaisePropertyChanged("NoOfBags");
            }
        }
        /// <summary>
        /// IsLoadPreData starts true and the identifiers below start at 0. They are plain fields,
        /// so changes to them reach no binding.
        /// </summary>
        bool IsLoadPreData = true;
        int intNavGoodsIssueHeaderId = 0;
        int intOfficeId = 0;
        int intPkGoodsIssueId = 0;
        int intIssueOrderId = 0;
        private bool IsEditCategoryWise = false;
        private int TokenNo = 0;
        private bool blnSearchCategorywise = false;
        /// <summary>
        /// Nullable month filter. Setting null is stored and announced like any other value.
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
        /// These two mode flags gate the empty bag weight recalculation in NoOfBags, and the
        /// loading detail row setter clears both.
        /// </summary>
        private bool IsAddLoadingDetail = false;
        private bool IsEditLoadingDetail = false;
        /// <summary>
        /// This collection and the next hold the same view type but are separate instances, each
        /// announced under its own property name.
        /// </summary>
        private ObservableCollection<dbmlPendingIssueOrderForMillerView>_listPendingIssueOrderForAdimJanjati = new ObservableCollection<dbmlPendingIssueOrderForMillerView>();
        public ObservableCollection<dbmlPendingIssueOrderForMillerView> listPendingIssueOrderForAdimJanjati
        {
            get { return _listPendingIssueOrderForAdimJanjati; }
            set
            {
                _listPendingIssueOrderForAdimJanjati = value;
                RaisePropertyChanged("listPendingIssueOrderForAdimJanjati");
            }
        }
        private ObservableCollection<dbmlPendingIssueOrderForMillerView>_listPendingIssueOrderForMillerView = new ObservableCollection<dbmlPendingIssueOrderForMillerView>();
        public ObservableCollection<dbmlPendingIssueOrderForMillerView> listPendingIssueOrderForMillerView
        {
            get { return _listPendingIssueOrderForMillerView; }
            set
            {
                _listPendingIssueOrderForMillerView = value;
                RaisePropertyChanged("listPendingIssueOrderForMillerView");
            }
        }
        /// <summary>
        /// The backing collections below start empty rather than null, so bindings and LINQ calls
        /// on them work before any load.
        /// </summary>
        private ObservableCollection<dbmlPendingIssueorderForICD> _listPendingIssueorderForICD = new ObservableCollection<dbmlPendingIssueorderForICD>();
        public ObservableCollection<dbmlPendingIssueorderForICD> listPendingIssueorderForICD
        {
            get { return _listPendingIssueorderForICD; }
            set
            {
                _listPendingIssueorderForICD = value;
                RaisePropertyChanged("listPendingIssueorderForICD");
            }
        }
        private ObservableCollection<dbmlWorkFlow> _dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>();
        public ObservableCollection<dbmlWorkFlow> dbmlLstWorkFlow
        {
            get { return _dbmlLstWorkFlow; }
            set
            {
                _dbmlLstWorkFlow = value;
                RaisePropertyChanged("dbmlLstWorkFlow");
            }
        }

        private List<ActivityStatus> _lstActivityStatus = new List<ActivityStatus>();
        public List<ActivityStatus> lstActivityStatus
        {
            get { return _lstActivityStatus; }
            set
            {
                _lstActivityStatus = value;
                RaisePropertyChanged("lstActivityStatus");
            }
        }
        
        /// <summary>
        /// This property and the next three only store the value and raise no change notification,
        /// so bindings see changes made inside the collections but not a replacement of the
        /// collection itself.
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
        /// The loading detail row setter looks up the workflow here by the WorkFlowId of the first
        /// workflow activity.
        /// </summary>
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

        /// <summary>
        /// listCommodity and listCommodityAll are separate collections. The constructor replaces
        /// listCommodity with a new empty collection.
        /// </summary>
        public ObservableCollection<dbmlCommodity> listCommodity
        {
            get { return _objdbmlCommodityList; }
            set
            {
                _objdbmlCommodityList = value;
                RaisePropertyChanged("listCommodity");
            }
        }
        public ObservableCollection<dbmlCommodity> listCommodityAll
        {
            get { return _listCommodityAll; }
            set
            {
                _listCommodityAll = value;
                RaisePropertyChanged("listCommodityAll");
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

        /// <summary>
        /// The issue order, MDM contractor and ICDS contractor lists below announce replacement, so
        /// the lookups bound to them refresh.
        /// </summary>
        public ObservableCollection<dbmlIssueOrderForFPS> listIssueOrderForFPS
        {
            get
            {
                return _listIssueOrderForFPS;
            }
            set
            {
                _listIssueOrderForFPS = value;
                RaisePropertyChanged("listIssueOrderForFPS");
            }

        }
        public ObservableCollection<dbmlMDMContractor> listMDMContractor
        {
            get
            {
                return _listMDMContractor;
            }
            set
            {
                _listMDMContractor = value;
                RaisePropertyChanged("listMDMContractor");
            }

        }
        public ObservableCollection<dbmlICDSContractor> listICDSContractor
        {
            get
            {
                return _listICDSContractor;
            }
            set
            {
                _listICDSContractor = value;
                RaisePropertyChanged("listICDSContractor");
            }

        }
        /// <summary>
        /// The current goods issue header. The constructor sets it to a new empty row.
        /// </summary>
        public dbmlGoodsIssue rowGoodsIssue
        {
            get
            {
                return _objdbmlGoodsIssueRow;
            }
            set
            {
                _objdbmlGoodsIssueRow = value;
                RaisePropertyChanged("rowGoodsIssue");
            }
        }
        /// <summary>
        /// The global header row starts as a new instance and its setter raises no notification.
        /// Replacing it is invisible to bindings.
        /// </summary>
        private dbmlGoodsIssue _objGlobaldbmlGoodsIssueRow = new dbmlGoodsIssue();
        public dbmlGoodsIssue rowGlobalGoodsIssue
        {
            get
            {
                return _objGlobaldbmlGoodsIssueRow;
            }
            set
            {
                _objGlobaldbmlGoodsIssueRow = value;
            }
        }
        /// <summary>
        /// This list and the three summary lists below store without notification.
        /// </summary>
        public ObservableCollection<dbmlGoodsIssue> listGlobalGoodsIssue
        {
            get
            {
                return _listGlobaldbmlGoodsIssue;
            }
            set
            {
                _listGlobaldbmlGoodsIssue = value;
            }

        }
        public ObservableCollection<dbmlIssueOrderIndentSummary> listIssueOrderIndentSummary
        {
            get
            {
                return _listIssueOrderIndentSummary;
            }
            set
            {
                _listIssueOrderIndentSummary = value;
            }

        }
        public ObservableCollection<dbmlIssueOrderForMDMSummary> listIssueOrderForMDMSummary
        {
            get
            {
                return _listdbmlIssueOrderForMDMSummary;
            }
            set
            {
                _listdbmlIssueOrderForMDMSummary = value;
            }

        }
        public ObservableCollection<dbmlIssueOrderForICDSSummary> listIssueOrderForICDSSummary
        {
            get
            {
                return _listdbmlIssueOrderForICDSSummary;
            }
            set
            {
                _listdbmlIssueOrderForICDSSummary = value;
            }

        }
        /// <summary>
        /// Goods Issue Loading Summary For BackGround Data Manipulation
        /// </summary>
        public ObservableCollection<dbmlGoodsIssueLoadingSummary> listGoodsIssueLoadingSummary
        {
            // The loading detail row setter reads this summary list to find the plan quantity for
            // a commodity.
            get
            {
                return _listdbmlGoodsIssueLoadingSummary;
            }
            set
            {
                _listdbmlGoodsIssueLoadingSummary = value;
                RaisePropertyChanged("listGoodsIssueLoadingSummary");
            }

        }

        /// <summary>
        /// The global summary list and row store without notification, unlike
        /// listGoodsIssueLoadingSummary and rowGoodsIssueLoadingSummary.
        /// </summary>
        public ObservableCollection<dbmlGoodsIssueLoadingSummary> listGlobalGoodsIssueLoadingSummary
        {
            get
            {
                return _listGlobalGoodsIssueLoadingSummary;
            }
            set
            {
                _listGlobalGoodsIssueLoadingSummary = value;
            }
        }
        /// <summary>
        /// The constructor sets this to a new empty summary row.
        /// </summary>
        public dbmlGoodsIssueLoadingSummary rowGoodsIssueLoadingSummary
        {
            get
            {
                return _objdbmlGoodsIssueLoadingSummary;
            }
            set
            {
                _objdbmlGoodsIssueLoadingSummary = value;
                RaisePropertyChanged("rowGoodsIssueLoadingSummary");
            }
        }
        private dbmlGoodsIssueLoadingSummary _objGlobaldbmlGoodsIssueLoadingSummaryRow = new dbmlGoodsIssueLoadingSummary();
        public dbmlGoodsIssueLoadingSummary rowGlobalGoodsIssueLoadingSummary
        {
            get
            {
                return _objGlobaldbmlGoodsIssueLoadingSummaryRow;
            }
            set
            {
                _objGlobaldbmlGoodsIssueLoadingSummaryRow = value;
            }
        }
        /// <summary>
        /// Announces changes to the selected category-wise breakup row, while its global
        /// counterpart below does not.
        /// </summary>
        public dbmlGoodsIssueCommodityCategoryWise rowGoodsIssueCommodityCategoryWise
        {
            get
            {
                return _objdbmlGoodsIssueCommodityCategoryWiseRow;
            }
            set
            {
                _objdbmlGoodsIssueCommodityCategoryWiseRow = value;
                RaisePropertyChanged("rowGoodsIssueCommodityCategoryWise");
            }
        }
        private dbmlGoodsIssueCommodityCategoryWise _objGlobaldbmlGoodsIssueCommodityCategoryWiseRow = new dbmlGoodsIssueCommodityCategoryWise();
        public dbmlGoodsIssueCommodityCategoryWise rowGlobalGoodsIssueCommodityCategoryWise
        {
            get
            {
                return _objGlobaldbmlGoodsIssueCommodityCategoryWiseRow;
            }
            set
            {
                _objGlobaldbmlGoodsIssueCommodityCategoryWiseRow = value;
            }
        }
        /// <summary>
        /// Stores without notification.
        /// </summary>
        public ObservableCollection<dbmlIssueOrderIndent> listIssueOrderIndent
        {
            get
            {
                return _listIssueOrderIndent;
            }
            set
            {
                _listIssueOrderIndent = value;
            }

        }
        /// <summary>
        /// The category-wise breakup list announces replacement, while its global copy below does
        /// not.
        /// </summary>
        public ObservableCollection<dbmlGoodsIssueCommodityCategoryWise> listGoodsIssueCommodityCategoryWise
        {
            get
            {
                return _listdbmlGoodsIssueCommodityCategoryWise;
            }
            set
            {
                _listdbmlGoodsIssueCommodityCategoryWise = value;
                RaisePropertyChanged("listGoodsIssueCommodityCategoryWise");
            }

        }
        public ObservableCollection<dbmlGoodsIssueCommodityCategoryWise> listGlobalGoodsIssueCommodityCategoryWise
        {
            get
            {
                return _listGlobalGoodsIssueCommodityCategoryWise;
            }
            set
            {
                _listGlobalGoodsIssueCommodityCategoryWise = value;
            }

        }
        /// <summary>
        /// The setter stores and announces the row first, then syncs NoOfBags from it, then sets
        /// the plan quantity and the control states from the current workflow.
        /// </summary>
        public dbmlGoodsIssueLoadingDetail rowGoodsIssueLoadingDetail
        {
            get { return _objdbmlGoodsIssueLoadingDetailRow; }
            set
            {
                _objdbmlGoodsIssueLoadingDetailRow = value;
                RaisePropertyChanged("rowGoodsIssueLoadingDetail");
                // When the row is null, NoOfBags keeps its old value, and the workflow check below
                // also fails, so only the plan quantity is cleared.
                if (_objdbmlGoodsIssueLoadingDetailRow != null)
                {
                    // This runs through the NoOfBags setter. In add or edit mode, a bag count
                    // different from the previous row's value recalculates EmptyBagWeight on the
                    // newly assigned row.
                    NoOfBags = _objdbmlGoodsIssueLoadingDetailRow.NoOfBags;
                }
                // Workflow handling needs both the activity list and the workflow list. If either
                // is null or the first activity has no matching workflow, only the plan quantity
                // is cleared.
                if (rowGoodsIssueLoadingDetail != null && objdbmlWorkFlowActivityView != null && objdbmlWorkFlow != null
                    && objdbmlWorkFlowActivityView.Count > 0 && objdbmlWorkFlow.Any(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.First().WorkFlowId))
                {
                    // The workflow type comes from the workflow matching the first activity's
                    // WorkFlowId. This expects its PropertyId to have a value.
                    intWFTypeId = (objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault()).PropertyId.Value;
                    // Only the create workflow type allows editing of the loading detail. Any
                    // other type ends header editing and disables the controls.
                    if (intWFTypeId == CommonHardCodeFunctions.GetCreateWorkFlowTypeId())
                    {
                        // A CommodityId of 0 means no commodity is set on the row. The plan is
                        // cleared, the controls are disabled, and every add and edit mode is left,
                        // after NoOfBags has already been synced above.
                        if (rowGoodsIssueLoadingDetail.CommodityId == 0)
                        {
                            decPlanForThisToken = 0;
                            EnableControl = false;
                            EnableControlCommodity = false;

                            IsAddLoadingDetail = false;
                            IsEditLoadingDetail = false;
                            // Both header flags are cleared in one chained assignment.
                            IsAddHeader = IsEditHeader = false;
                            EnableDisableLoadingDetailButtonControl(true, false, false, false);
                        }
                        else
                        {
                            // The plan quantity comes from the first loading summary row with the
                            // same commodity. This expects such a row to exist in
                            // listGoodsIssueLoadingSummary.
                            decPlanForThisToken = listGoodsIssueLoadingSummary.Where(a => a.CommodityId == rowGoodsIssueLoadingDetail.CommodityId).FirstOrDefault().PlanForThisToken;
                            // The button flag pattern differs from the no-commodity case only in
                            // its second argument, which is true here.
                            EnableDisableLoadingDetailButtonControl(true, true, false, false);
                        }
                    }
                    else
                    {
                        // Header add and edit modes are cleared before DisableControls runs.
                        IsAddHeader = false;
                        IsEditHeader = false;
                        DisableControls();
                    }
                }
                else
                {
                    // Without a usable workflow and activity, only the plan quantity is reset. The
                    // control and mode states stay as they were.
                    decPlanForThisToken = 0;
                }
            }
        }
        /// <summary>
        /// The global detail row starts as a new instance and is stored without notification.
        /// </summary>
        private dbmlGoodsIssueLoadingDetail _objGlobaldbmlGoodsIssueLoadingDetailRow = new dbmlGoodsIssueLoadingDetail();
        public dbmlGoodsIssueLoadingDetail rowGlobalGoodsIssueLoadingDetail
        {
            get { return _objGlobaldbmlGoodsIssueLoadingDetailRow; }
            set
            {
                _objGlobaldbmlGoodsIssueLoadingDetailRow = value;
            }
        }
        /// <summary>
        /// Announces replacement of the loading detail list, while the global copy below does not.
        /// </summary>
        public ObservableCollection<dbmlGoodsIssueLoadingDetail> listGoodsIssueLoadingDetail
        {
            get
            {
                return _listdbmlGoodsIssueLoadingDetail;
            }
            set
            {
                _listdbmlGoodsIssueLoadingDetail = value;
                RaisePropertyChanged("listGoodsIssueLoadingDetail");
            }

        }
        public ObservableCollection<dbmlGoodsIssueLoadingDetail> listGlobalGoodsIssueLoadingDetail
        {
            get
            {
                return _listGlobalGoodsIssueLoadingDetail;
            }
            set
            {
                _listGlobalGoodsIssueLoadingDetail = value;
            }

        }

        /// <summary>
        /// Panel Information
        /// </summary>
        private System.Windows.Visibility _stkPanelFPS = System.Windows.Visibility.Visible;
        /// <summary>
        /// Only the FPS panel starts visible. MDM and ICDS start collapsed, so they take no layout
        /// space.
        /// </summary>
        private System.Windows.Visibility _stkPanelMDM = System.Windows.Visibility.Collapsed;
        private System.Windows.Visibility _stkPanelICDS = System.Windows.Visibility.Collapsed;
        /// <summary>
        /// Index 0 selects the first tab of the main tab control.
        /// </summary>
        private int _TabControlMainIndex = 0;
        /// <summary>
        /// Loading Detail IsEnable Check
        /// </summary>
        private bool _IsEnabledGoodsIssueLoadingDetail = false;
        /// <summary>
        /// Every loading detail button starts disabled.
        /// </summary>
        private bool _IsEnabledbtnAddLoadingDetail = false;
        private bool _IsEnabledbtnEditLoadingDetail = false;
        private bool _IsEnabledbtnSaveLoadingDetail = false;
        private bool _IsEnabledbtnCancelLoadingDetail = false;
        /// <summary>
        /// BTN CategoryWiseBreakUp Button IsEnalbeCheck
        /// </summary>
        private bool _IsEnabledBtnEditCategoryWise = false;
        /// <summary>
        /// Save and cancel for the category-wise breakup start disabled, like edit.
        /// </summary>
        private bool _IsEnabledBtnSaveCategoryWise = false;
        private bool _IsEnabledBtnCancelCategoryWise = false;
        /// <summary>
        /// CategoryWiseBreakUp TAB Visibility control
        /// </summary>
        private System.Windows.Visibility _dxTabVisibilityCategoryWise = System.Windows.Visibility.Visible;

        /// <summary>
        /// The label, contractor panel and contractor lookups start Hidden rather than Collapsed,
        /// so they keep their layout space. The FPS stack panel starts visible.
        /// </summary>
        private System.Windows.Visibility _IsVisibilitylbl = System.Windows.Visibility.Hidden;
        private System.Windows.Visibility _IsVisibilityStackPanelFPS = System.Windows.Visibility.Visible;
        private System.Windows.Visibility _IsVisibilityStackPanelContractor = System.Windows.Visibility.Hidden;
        private System.Windows.Visibility _IsVisibilitylkpContractorICDS = System.Windows.Visibility.Hidden;
        private System.Windows.Visibility _IsVisibilitylkpContractorMDM = System.Windows.Visibility.Hidden;

        /// <summary>
        /// The close-popup button starts hidden.
        /// </summary>
        private System.Windows.Visibility _IsVisibilitybtnClosePopUp=System.Windows.Visibility.Hidden;

        /// <summary>
        /// The panel visibility properties below raise notifications, so the view shows or hides
        /// each panel when its value is replaced.
        /// </summary>
        public System.Windows.Visibility stkPanelFPS
        {
            get { return _stkPanelFPS; }
            set
            {
                _stkPanelFPS = value;
                RaisePropertyChanged("stkPanelFPS");
            }
        }
        public System.Windows.Visibility stkPanelMDM
        {
            get { return _stkPanelMDM; }
            set
            {
                _stkPanelMDM = value;
                RaisePropertyChanged("stkPanelMDM");
            }
        }
        public System.Windows.Visibility stkPanelICDS
        {
            get { return _stkPanelICDS; }
            set
            {
                _stkPanelICDS = value;
                RaisePropertyChanged("stkPanelICDS");
            }
        }
        public int TabControlMainIndex
        {
            get { return _TabControlMainIndex; }
            set
            {
                _TabControlMainIndex = value;
                RaisePropertyChanged("TabControlMainIndex");
            }
        }
        /// <summary>
        /// The enable flags below each raise their own notification. The loading detail button
        /// flags are also driven through EnableDisableLoadingDetailButtonControl.
        /// </summary>
        public bool IsEnabledGoodsIssueLoadingDetail
        {
            get { return _IsEnabledGoodsIssueLoadingDetail; }
            set
            {
                _IsEnabledGoodsIssueLoadingDetail = value;
                RaisePropertyChanged("IsEnabledGoodsIssueLoadingDetail");
            }
        }
        public bool IsEnabledbtnAddLoadingDetail
        {
            get { return _IsEnabledbtnAddLoadingDetail; }
            set
            {
                _IsEnabledbtnAddLoadingDetail = value;
                RaisePropertyChanged("IsEnabledbtnAddLoadingDetail");
            }
        }
        public bool IsEnabledbtnEditLoadingDetail
        {
            get { return _IsEnabledbtnEditLoadingDetail; }
            set
            {
                _IsEnabledbtnEditLoadingDetail = value;
                RaisePropertyChanged("IsEnabledbtnEditLoadingDetail");
            }
        }
        public bool IsEnabledbtnSaveLoadingDetail
        {
            get { return _IsEnabledbtnSaveLoadingDetail; }
            set
            {
                _IsEnabledbtnSaveLoadingDetail = value;
                RaisePropertyChanged("IsEnabledbtnSaveLoadingDetail");
            }
        }
        public bool IsEnabledbtnCancelLoadingDetail
        {
            get { return _IsEnabledbtnCancelLoadingDetail; }
            set
            {
                _IsEnabledbtnCancelLoadingDetail = value;
                RaisePropertyChanged("IsEnabledbtnCancelLoadingDetail");
            }
        }
        public bool IsEnabledBtnEditCategoryWise
        {
            get { return _IsEnabledBtnEditCategoryWise; }
            set
            {
                _IsEnabledBtnEditCategoryWise = value;
                RaisePropertyChanged("IsEnabledBtnEditCategoryWise");
            }
        }
        public bool IsEnabledBtnSaveCategoryWise
        {
            get { return _IsEnabledBtnSaveCategoryWise; }
            set
            {
                _IsEnabledBtnSaveCategoryWise = value;
                RaisePropertyChanged("IsEnabledBtnSaveCategoryWise");
            }
        }
        public bool IsEnabledBtnCancelCategoryWise
        {
            get { return _IsEnabledBtnCancelCategoryWise; }
            set
            {
                _IsEnabledBtnCancelCategoryWise = value;
                RaisePropertyChanged("IsEnabledBtnCancelCategoryWise");
            }
        }
        /// <summary>
        /// The category-wise breakup tab starts visible.
        /// </summary>
        public System.Windows.Visibility dxTabVisibilityCategoryWise
        {
            get { return _dxTabVisibilityCategoryWise; }
            set
            {
                _dxTabVisibilityCategoryWise = value;
                RaisePropertyChanged("dxTabVisibilityCategoryWise");
            }
        }
        /// <summary>
        /// The visibility setters below each raise a notification under their own property name.
        /// </summary>
        public System.Windows.Visibility IsVisibilitylbl
        {
            get { return _IsVisibilitylbl; }
            set
            {
                _IsVisibilitylbl = value;
                RaisePropertyChanged("IsVisibilitylbl");
            }
        }
        public System.Windows.Visibility IsVisibilityStackPanelFPS
        {
            get { return _IsVisibilityStackPanelFPS; }
            set
            {
                _IsVisibilityStackPanelFPS = value;
                RaisePropertyChanged("IsVisibilityStackPanelFPS");
            }
        }
        public System.Windows.Visibility IsVisibilityStackPanelContractor
        {
            get { return _IsVisibilityStackPanelContractor; }
            set
            {
                _IsVisibilityStackPanelContractor = value;
                RaisePropertyChanged("IsVisibilityStackPanelContractor");
            }
        }
        public System.Windows.Visibility IsVisibilitylkpContractorICDS
        {
            get { return _IsVisibilitylkpContractorICDS; }
            set
            {
                _IsVisibilitylkpContractorICDS = value;
                RaisePropertyChanged("IsVisibilitylkpContractorICDS");
            }
        }
        public System.Windows.Visibility IsVisibilitylkpContractorMDM
        {
            get { return _IsVisibilitylkpContractorMDM; }
            set
            {
                _IsVisibilitylkpContractorMDM = value;
                RaisePropertyChanged("IsVisibilitylkpContractorMDM");
            }
        }
        public System.Windows.Visibility IsVisibilitybtnClosePopUp
        {
            get { return _IsVisibilitybtnClosePopUp; }
            set
            {
                _IsVisibilitybtnClosePopUp = value;
                RaisePropertyChanged("IsVisibilitybtnClosePopUp");
            }
        }

        /// <summary>
        /// Each view model holds its own two grid control instances, exposed only through the
        /// private properties below without notification.
        /// </summary>
        private GridControl _Propgrd = new GridControl();
        private GridControl  _PropgrdIndentDetail = new GridControl();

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
        private GridControl propGrdIndentDetail
        {
            get
            {
                return _PropgrdIndentDetail;
            }
        set
            {
                _PropgrdIndentDetail = value;
            }
        }      
        /// <summary>
        /// Header controls start disabled.
        /// </summary>
        private bool _EnableControlHeader = false;
        public bool EnableControlHeader
        {
            get { return _EnableControlHeader; }
            set
            {
                _EnableControlHeader = value;
                RaisePropertyChanged("EnableControlHeader");
            }
        }
        /// <summary>
        /// The loading detail row setter clears this when the row has no commodity under the create
        /// workflow type.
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
        /// <summary>
        /// Commodity selection and loading end time start disabled, and the row handle and plan
        /// text value start at 0.
        /// </summary>
        private bool _EnableControlCommodity = false;        
        private bool _EnableLoadingEndTime = false;
        private int _intRowHandle = 0;
        private decimal _dectxtPlanForThisToken = 0;

        /// <summary>
        /// The view title and search title start empty, and the submit operation starts as an empty
        /// string.
        /// </summary>
        private string _ViewTitle = "";

        private string _txtTitleSearch = "";
        private string strSubmitOperation = string.Empty;
      
        /// <summary>
        /// The loading detail row setter clears both header mode flags in either workflow branch
        /// that changes control states.
        /// </summary>
        private bool IsAddHeader = false;
        private bool IsEditHeader = false;

        /// <summary>
        /// Editing of the category-wise breakup starts disallowed.
        /// </summary>
        private bool _AllowEditingCategoryWise = false;

        /// <summary>
        /// The date format is read from SecurityInfoClient once, when the view model is created.
        /// </summary>
        private String _dateFormat = SecurityInfoClient.DateFormat;
        /// <summary>
        /// The remark texts start empty and the workflow control starts disabled.
        /// </summary>
        private string _Remark = string.Empty;
        private bool _EnabledWF = false;
        private string _HoldRemark = string.Empty;
        /// <summary>
        /// The constructor marks the view as busy, gets the data service client, starts the lookup
        /// loads, reads the server date, and then sets the header, detail, summary and list
        /// properties to fresh instances.
        /// </summary>
        public GoodsIssueViewModel(IDataService dataService, IEventAggregator eventAggregator, IRegionManager regionManager)
        {
            try
            {
                // isBusy is set first, and in this constructor it is cleared only in the catch
                // block.
                isBusy = true;

                navigationInteractionRequest = new InteractionRequest<Confirmation>();

                // The data service client is fetched before any of the lookup calls below.
                DSClient = Agent.GetDataServiceClient();
                SchmeCategoryGetBySchmeCategoryPropertyId();
                FPSGetAll();
                FPSGetAllName();
                GodownGetAll();
                // The UOM and commodity loads take completion handlers, which receive the results.
                Agent.UOMGetAll(UOMGetAllCompleted);
                Agent.CommodityGetAll(CommodityGetAllCompleted);
                // The server date is assigned directly from the agent call's return value.
                dtServerDate = Agent.GetServerDate();

                // The header row and commodity list are replaced with new empty instances after
                // the lookup calls above have been started.
                rowGoodsIssue = new dbmlGoodsIssue();
                listCommodity = new ObservableCollection<dbmlCommodity>();

                // Assigning through the property runs the setter logic. It syncs NoOfBags from the
                // new row, and with no usable workflow data it only clears the plan quantity.
                rowGoodsIssueLoadingDetail = new dbmlGoodsIssueLoadingDetail();
                rowGoodsIssueLoadingSummary = new dbmlGoodsIssueLoadingSummary();                
                listGlobalGoodsIssue = new ObservableCollection<dbmlGoodsIssue>();
                listGoodsIssueCommodityCategoryWise = new ObservableCollection<dbmlGoodsIssueCommodityCategoryWise>();
                listGoodsIssueLoadingDetail = new ObservableCollection<dbmlGoodsIssueLoadingDetail>();
                // The loading summary list is replaced after the detail row assignment above, so
                // the setter at that point still saw the field initializer's list.
                listGoodsIssueLoadingSummary = new ObservableCollection<dbmlGoodsIssueLoadingSummary>();

            }
            catch (Exception exp)
            {
                // On failure, isBusy is cleared and the message is reported along with the
                // assembly name, the declaring type's name and the method name. The properties not
                // yet assigned keep their field initializer values.
                isBusy = false;
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, exp.Message.ToString());
            
            }
        }
        
        #endregion
    }
}
