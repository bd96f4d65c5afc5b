/*
 * Holds the state and the hosted-control plumbing of the indent planner screen's view model:
 * service agents, working collections, the custom controls the view hands over, and several
 * command handlers. Hosted controls are captured from their own events through relay commands,
 * each only once, and later steps such as showing dialogs, loading the track tab or changing
 * status call into those captured instances, so capture must come first. Once the attachment
 * control is attached, the business process workflow is fetched and a planner id passed in by
 * navigation is loaded. The requirement handler turns godown requirement rows into numbered
 * planner detail rows and builds the godown and commodity summaries from them. Header validation
 * and an add-rights check guard saving and adding.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Services.Client;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Input;
using CommodityModule.Services;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using Microsoft.Practices.Prism.Regions;
using Common;
using Common.SmartePDSService;
using Common.CustomControls;
using CommodityModule.ChildWindow;


namespace CommodityModule.ViewModels
{
    public partial class NewIndentPlannerViewModel : VMbase, IConfirmNavigationRequest, INavigationAware
    {
        #region Define all objects here

        /// <summary>
        /// One agent per service area; each is created with the view model, and every asynchronous
        /// call in this class goes through one of them with a completion callback.
        /// </summary>
        Common.ServiceAgent.CommonWCFAgent.CommonWCFAgent AgentCommon = new Common.ServiceAgent.CommonWCFAgent.CommonWCFAgent();
        Common.ServiceAgent.MasterWCFAgent.MasterWCFagent Agent = new Common.ServiceAgent.MasterWCFAgent.MasterWCFagent();
        Common.ServiceAgent.FPSWCFAgent.FPSWCFAgent FPSAgent = new Common.ServiceAgent.FPSWCFAgent.FPSWCFAgent();
        Common.ServiceAgent.CommodityWCFAgent.CommodityWCFAgent AgentCommodity = new Common.ServiceAgent.CommodityWCFAgent.CommodityWCFAgent();

        bool IsLoadPreData = true;

        int intPKIndentPlannerId = 0;
        /// <summary>
        /// Planner id received through navigation; it is loaded once the workflow steps are present
        /// and is reset to 0 as soon as that load is requested.
        /// </summary>
        int intNavIndentPlannerId = 0;
        int intSchemeId = 0;

        ObservableCollection<dbmlWorkFlow> _dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>();
        List<ActivityStatus> _lstActivityStatus = new List<ActivityStatus>();
        ObservableCollection<dbmlGodownRequirement> _objdbmlGodownRequirementList = new ObservableCollection<dbmlGodownRequirement>();
        ObservableCollection<dbmlIndentPlanner> _objdbmlIndentPlannerList = new ObservableCollection<dbmlIndentPlanner>();
        

        ObservableCollection<dbmlIndentPlannerDetail> _objdbmlIndentPlannerDetailList = new ObservableCollection<dbmlIndentPlannerDetail>();
        /// <summary>
        /// The Global collections are a second set of holders beside the working lists; the
        /// constructor sets them to fresh empty collections through their properties.
        /// </summary>
        ObservableCollection<dbmlIndentPlannerDetail> _objGlobaldbmlIndentPlannerDetailList = new ObservableCollection<dbmlIndentPlannerDetail>();
        
        ObservableCollection<dbmlIndentPlannerGodownSummary> _objdbmlIndentPlannerGodownSummaryList = new ObservableCollection<dbmlIndentPlannerGodownSummary>();
        ObservableCollection<dbmlIndentPlannerGodownSummary> _objGLobaldbmlIndentPlannerGodownSummaryList = new ObservableCollection<dbmlIndentPlannerGodownSummary>();
        
        
        ObservableCollection<dbmlIndentPlannerCommoditySummary> _objdbmlIndentPlannerCommoditySummaryList = new ObservableCollection<dbmlIndentPlannerCommoditySummary>();
        ObservableCollection<dbmlIndentPlannerCommoditySummary> _objGlobaldbmlIndentPlannerCommoditySummaryList = new ObservableCollection<dbmlIndentPlannerCommoditySummary>();

        #endregion

        #region Declaration

        private bool _IsEnabledbtnGetRequirment = false;
        private string _txtHeaderSearch = "";
        private GridControl _Propgrd = new GridControl();
        private Boolean _AllowGridEdit = false;
        bool _blnIsVisibleEdit = true;
        bool _EnableControl = false;

        int _intRowHandle = 0;

        bool _isBusy = false;
        string _ViewTitle = "";

        /// <summary>
        /// Names the operation currently being submitted; the status change handler sets it before
        /// its asynchronous insert starts.
        /// </summary>
        string strSubmitOperation = string.Empty;

        bool IsAddHeader = false;
        bool IsEditHeader = false;

        ObservableCollection<dbmlMonthYear> _objdbmlMonthYearList = new ObservableCollection<dbmlMonthYear>();

        /// <summary>
        /// Read once, when the field initializer runs, so a format change made later is not seen by
        /// this instance.
        /// </summary>
        private string _dateFormat = SecurityInfoClient.DateFormat;

        string _Remark = string.Empty;

        bool _EnabledWF = false;

        
        #endregion

        /// <summary>
        /// Marks the view model busy and starts the navigation confirmation request and the global
        /// planner holders empty; any failure goes to the shared exception dialog instead of
        /// escaping the constructor.
        /// </summary>
        public NewIndentPlannerViewModel(IDataService dataService, IEventAggregator eventAggregator, IRegionManager regionManager)
        {
            try
            {
                this.isBusy = true;
                this.navigationInteractionRequest = new InteractionRequest<Confirmation>();
                objGlobaldbmlIndentPlannerRow = new dbmlIndentPlanner();
                objGlobaldbmlIndentPlannerDetailList = new ObservableCollection<dbmlIndentPlannerDetail>();
                objGLobaldbmlIndentPlannerGodownSummaryList = new ObservableCollection<dbmlIndentPlannerGodownSummary>();
                objGlobaldbmlIndentPlannerCommoditySummaryList = new ObservableCollection<dbmlIndentPlannerCommoditySummary>();
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        #region SaveAction
        /// <summary>
        /// Status chosen in the change-status dialog; null or 0 means no status was picked, and the
        /// existing status on the activity record is then kept.
        /// </summary>
        public System.Nullable<int> HoldActionId
        {
            get { return _HoldActionId; }
            set
            {
                _HoldActionId = value;
                this.RaisePropertyChanged("HoldActionId");
            }
        }

        private string _HoldRemark = string.Empty;
        public string HoldRemark
        {
            get { return _HoldRemark; }
            set
            {
                _HoldRemark = value;
                this.RaisePropertyChanged("HoldRemark");
            }
        }


        #region Command Property for Change Status
        public ICommand cmdDocStatusChange { get; private set; }
        

        /// <summary>
        /// Shows or hides the change-status dialog. It needs objucChangeStatusWindow to have been
        /// captured by oncmducAttachment first; otherwise the call throws and the error is reported
        /// through the shared dialog.
        /// </summary>
        void ShowChangeStatusWindow(bool blnShow)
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
        /// Records a status change as a new workflow activity. A remark is required, and one made
        /// only of spaces counts as blank. The first activity of objdbmlWorkFlowActivityView is
        /// filled in with zeroed ids, the current office and user, the change-status activity, the
        /// remark and, if one was picked, the chosen status.
        /// </summary>
        void oncmdDocStatusChange(object obj)
        {
            try
            {
                if (HoldRemark != null && HoldRemark.Trim() != "")
                {
                    ObservableCollection<dbmlWorkFlowActivityView> objDocStatus = new ObservableCollection<dbmlWorkFlowActivityView>();
                    // The collection created on the line above is replaced at once, so the fields
                    // below are written into the first item of objdbmlWorkFlowActivityView.
                    objDocStatus = objdbmlWorkFlowActivityView;
                    objDocStatus.FirstOrDefault().WorkFlowActivityId = 0;
                    objDocStatus.FirstOrDefault().AuditId = 0;
                    objDocStatus.FirstOrDefault().OfficeId = SecurityInfoClient.OfficeId;
                    objDocStatus.FirstOrDefault().ActivityPropId = CommonHardCodeFunctions.GetChangeStatusActivityId();
                    if (HoldActionId != null && HoldActionId != 0)
                        objDocStatus.FirstOrDefault().StatusPropertyId = HoldActionId.Value;
                    objDocStatus.FirstOrDefault().Active = true;
                    objDocStatus.FirstOrDefault().UserId = SecurityInfoClient.UserId;
                    objDocStatus.FirstOrDefault().Remark = HoldRemark;
                    // Set before the asynchronous insert, so it already reads "changestatus" when
                    // WorkFlowActivityInsertCompleted runs.
                    this.strSubmitOperation = "changestatus";
                    AgentCommon.WorkFlowActivityInsert(objDocStatus, WorkFlowActivityInsertCompleted);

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
        #endregion

        #region Predefine Functions

        public RelayCommand<System.Windows.RoutedEventArgs> cmducButtonControl { get; private set; }
        public RelayCommand<System.Windows.RoutedEventArgs> cmdLostFocus { get; private set; }


        /// <summary>
        /// Captures the button bar from the first event that reaches this command and sets its
        /// page-load action state for the current business process; later events are ignored
        /// because the field is no longer null.
        /// </summary>
        void oncmducButtonControl(System.Windows.RoutedEventArgs obj)
        {
            try
            {
                if (obj != null)
                {
                    if (objucButtonControl == null)
                    {
                        objucButtonControl = (Common.CustomControls.ucButtonControl)obj.OriginalSource;
                        objucButtonControl.EnableDisableActionsPageLoad(intBusinessProcessId, 0);
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        void oncmdLostFocus(System.Windows.RoutedEventArgs obj)
        {
            
        }
        public RelayCommand<System.Windows.RoutedEventArgs> cmducWorkFlow { get; private set; }
        /// <summary>
        /// Captures the workflow control once, from the event's original source, and binds it to
        /// the current business process id.
        /// </summary>
        void oncmducWorkFlow(System.Windows.RoutedEventArgs obj)
        {
            try
            {
                if (obj != null)
                {
                    if (objucWorkFlow == null)
                    {
                        objucWorkFlow = (Common.CustomControls.ucWorkFlow)obj.OriginalSource;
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
        /// Reacts only when the tab named dxTabItmTrack is selected, and then only if a planner has
        /// been loaded; the track control is loaded with the id of the first planner in the
        /// returned result. objucTrack must already have been captured through cmducAttachment.
        /// </summary>
        void oncmdRCTabItemChanged(object obj)
        {
            try
            {
                if (obj != null)
                {
                    if (obj is DXTabControl)
                    {
                        DXTabControl dxTab = obj as DXTabControl;
                        DXTabItem dxTabItem = (DXTabItem)dxTab.SelectedItem;
                        if (dxTabItem.Name == "dxTabItmTrack")
                        {
                            if (objreturndbmlIndentPlanner != null)
                            {
                                if (objreturndbmlIndentPlanner.objdbmlIndentPlanner != null && objreturndbmlIndentPlanner.objdbmlIndentPlanner.Count > 0)
                                {
                                    objucTrack.LoadData(intBusinessProcessId, objreturndbmlIndentPlanner.objdbmlIndentPlanner.FirstOrDefault().IndentPlannerId);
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
        public RelayCommand<object> cmducAttachment { get; private set; }
        /// <summary>
        /// One command is shared by several hosted controls, and each is recognised by its runtime
        /// type. Every control is stored only the first time it arrives, so a control that raises
        /// its event again keeps the first instance. The attachment control also loads its
        /// documents, and the search view receives the business process id.
        /// </summary>
        void oncmducAttachment(object obj)
        {
            try
            {
                if (obj != null)
                {
                    if (obj is ucAttachment)
                    {
                        if (objucAttachment == null)
                        {
                            objucAttachment = (ucAttachment)obj;
                            objucAttachment.LoadDocuments(intBusinessProcessId);
                        }
                    }

                    if (obj is ucTrack)
                    {
                        if (objucTrack == null)
                        {
                            objucTrack = (ucTrack)obj;
                        }
                    }
                    if (obj is cwIndentPlannerSearchView)
                    {
                        if (objcwIndentPlannerSearchView == null)
                        {
                            objcwIndentPlannerSearchView = (cwIndentPlannerSearchView)obj;
                            objcwIndentPlannerSearchView.BPId = intBusinessProcessId;
                        }
                    }

                    if (obj is ucSubmitWindow)
                    {
                        if (objucSubmitWindow == null)
                        {
                            objucSubmitWindow = (ucSubmitWindow)obj;
                        }
                    }

                    if (obj is ucChangeStatusWindow)
                    {
                        if (objucChangeStatusWindow == null)
                        {
                            objucChangeStatusWindow = (ucChangeStatusWindow)obj;
                        }
                    }
                    // Workflow data and a planner opened through navigation are loaded only after
                    // the attachment control is attached. The workflow is fetched only once, while
                    // objdbmlWorkFlow is still null. The empty collection is assigned before the
                    // async call, so repeated attach events during the call do not fetch it again.
                    // Until the steps arrive, the workflow callback loads the planner instead.
                    if (this.objucAttachment != null)
                    {
                        if (objdbmlWorkFlow == null)
                        {
                            objdbmlWorkFlow = new ObservableCollection<dbmlWorkFlow>();
                            Agent.WorkFlowGetByBPId(intBusinessProcessId, WorkFlowGetByBPIdCompleted);
                        }

                        if(intNavIndentPlannerId>0 && objdbmlWorkFlow.Count > 0)
                        {
                            GetIndentPlannerByAckId();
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
        /// Requests the planner named by the navigation id and marks the view busy. Clearing the id
        /// right after the request stops later attach events from loading it again.
        /// </summary>
        void GetIndentPlannerByAckId()
        {
            isBusy = true;
            AgentCommodity.IndentPlannerGetByIndentPlannerId(intNavIndentPlannerId, IndentPlannerGetByIndentPlannerIdCompleted);
            intNavIndentPlannerId = 0;
        }

        /// <summary>
        /// Captures the search view from the first event if it was not already stored, then clears
        /// the search header. When the business process id is 1094, the header is set to the TPDS
        /// title and the search view gets that id.
        /// </summary>
        void oncmdGDLoadSearch(System.Windows.RoutedEventArgs obj)
        {
            if (obj != null)
            {
                if (objcwIndentPlannerSearchView == null)
                    objcwIndentPlannerSearchView = (cwIndentPlannerSearchView)obj.OriginalSource;
            }
            txtHeaderSearch = "";
            if (intBusinessProcessId == 1094)
            {
                txtHeaderSearch = "Indent Planner TPDS";
                objcwIndentPlannerSearchView.BPId = intBusinessProcessId;
            }
        }
        public RelayCommand<System.Windows.RoutedEventArgs> cmdGDLoadSearch { get; private set; }

        /// <summary>
        /// Shows or hides the planner search dialog; objcwIndentPlannerSearchView must have been
        /// captured first.
        /// </summary>
        void ShowSearchWindow(bool blnShow)
        {
            try
            {
                if (blnShow)
                {
                    objcwIndentPlannerSearchView.ShowHandlerDialog();
                }
                else
                {
                    objcwIndentPlannerSearchView.HideHandlerDialog();
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Loads the planner double-clicked in the search grid. The type name must be exactly
        /// "GridControl" and the grid must be grdIndentPlannerSeach. A row is used only if its
        /// handle is non-negative and its IndentPlannerId cell is not null.
        /// </summary>
        void oncmdMouseDoubleClickSearch(object obj)
        {
            try
            {
                if (obj != null)
                {
                    GridControl grd = obj as GridControl;

                    Type t = obj.GetType();
                    if (t.Name == "GridControl")
                    {
                        if (grd.Name == "grdIndentPlannerSeach")
                        {
                            if (grd.View.FocusedRowHandle >= 0 && grd.GetFocusedRowCellValue("IndentPlannerId") != null)
                            {
                                object rec = grd.GetFocusedRow();
                                // The grid hands out rows wrapped in a DevExpress thread-safe
                                // proxy, so the proxy's OriginalRow is cast to the planner view
                                // entity to read its id.
                                objedmxIndentPlannerView = ((DevExpress.Data.Async.Helpers.ReadonlyThreadSafeProxyForObjectFromAnotherThread)(rec)).OriginalRow as Common.WCFDataServiceRefrence.edmxIndentPlannerView;

                                AgentCommodity.IndentPlannerGetByIndentPlannerId((objedmxIndentPlannerView).IndentPlannerId, IndentPlannerGetByIndentPlannerIdCompleted);
                            }
                            else
                            { ShowSearchWindow(true); }
                        }
                    }
                }
                ShowSearchWindow(false);
            }
            catch (Exception ex)
            {
                // An exception also closes the search dialog before the error is reported.
                ShowSearchWindow(false);
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        

        #region For predefine controls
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

        public ICommand cmdMouseDoubleClickSearch { get; private set; }

        #endregion

        #endregion

        public ICommand cmdEditGetRequirment { get; private set; }
        /// <summary>
        /// Builds planner detail rows from the godown requirements for the chosen month and stock
        /// tally date. The month is checked before the tally date, and the handler stops at the
        /// first one missing. The requirement fetch returns its result directly, and a status id
        /// other than 1 shows the returned status text as an error.
        /// </summary>
        void oncmdEditGetRequirment(object obj)
        {
            try
            {
                if(commonStatic.IsDateNull(objdbmlIndentPlannerRow.PlannerMonth))
                {
                    commonStatic.MessageBoxInformation("Plese select month.");
                    return;
                }

                if (commonStatic.IsDateNull(objdbmlIndentPlannerRow.StockTallyDate))
                {
                    commonStatic.MessageBoxInformation("Plese enter stock tally Date.");
                    return;
                }
        returndbmlGodownRequirement objreturndbmlGodownRequirement=AgentCommodity.RequiementGetByPlanMonthStockTallyDate(Convert.ToDateTime(objdbmlIndentPlannerRow.PlannerMonth), Convert.ToDateTime(objdbmlIndentPlannerRow.StockTallyDate));
            if (objreturndbmlGodownRequirement.objdbmlStatus.StatusId == 1)
            {
                objdbmlGodownRequirementList = objreturndbmlGodownRequirement.objdbmlGodownRequirement;
               
                if (objdbmlGodownRequirementList != null && objdbmlGodownRequirementList.Count > 0)
                {
                    // A fresh list is built only when requirements come back; if the returned list
                    // is empty or null, the earlier detail rows stay as they were.
                    objdbmlIndentPlannerDetailList = new ObservableCollection<dbmlIndentPlannerDetail>();
                    Int32 intSrNo = 1;
                    
                    foreach (dbmlGodownRequirement objGodownRequirement in objdbmlGodownRequirementList)
                    {
                        // Serial numbers start at 1 and rise by one per row, and every row gets
                        // the same UOM id. IndentQty is required minus (stock plus pending inward
                        // minus pending supply): required 100, stock 30, inward 20, supply 5 gives
                        // 100 - (30 + 15) = 55. It turns negative when stock and net pending
                        // exceed the requirement.
                        objdbmlIndentPlannerDetailList.Add(new dbmlIndentPlannerDetail()
                        {
                            GodownId = Convert.ToInt32(objGodownRequirement.GodownId),
                            CommodityId = Convert.ToInt32(objGodownRequirement.CommodityId)
                            ,
                            SchemeId = Convert.ToInt32(objGodownRequirement.SchemeId),
                            CategoryId = Convert.ToInt32(objGodownRequirement.CategoryId),
                            RequiredQty = Convert.ToDecimal(objGodownRequirement.RequiredQty),
                            StockQty = Convert.ToDecimal(objGodownRequirement.StockQty),
                            PendingInwardQty = Convert.ToDecimal(objGodownRequirement.PendingInwardQty),
                            PendingSupplyQty = Convert.ToDecimal(objGodownRequirement.PendingSupplyQty),
                            UOMId = CommonHardCodeFunctions.GetUOMId(),
                            SrNo = Convert.ToInt32(intSrNo++),
                            IndentQty = Convert.ToDecimal(objGodownRequirement.RequiredQty - (objGodownRequirement.StockQty + (objGodownRequirement.PendingInwardQty - objGodownRequirement.PendingSupplyQty)))

                        });
                    }
                    if (objdbmlIndentPlannerDetailList != null && objdbmlIndentPlannerDetailList.Count > 0)
                    {
                        // Both summaries and the indent quantity check run on the finished list,
                        // in this order, and only when it has at least one row.
                        PrepareGodownSummary(objdbmlIndentPlannerDetailList);
                        PrepareCommoditySummary(objdbmlIndentPlannerDetailList);
                        CheckIndentQty();
                    }
                }
                
            }
            else
            {
                commonStatic.MessageBoxError(objreturndbmlGodownRequirement.objdbmlStatus.Status);
            }
            }
            catch (Exception ex)
            {
              ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// True only when the element-link list is present and at least one entry carries the
        /// indent planner header element id; a null or empty list gives false.
        /// </summary>
        bool IsRightsForAdd()
        {
            bool blnIsRights = false;
            if (objdbmlBPWFElementLinkViewForAdd != null && objdbmlBPWFElementLinkViewForAdd.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetIndentPlannerHeaderElementId()).ToList().Count > 0)
            {
                blnIsRights = true;
            }
            return blnIsRights;
        }

        /// <summary>
        /// Collects every header problem into one message and shows it once. For each problem, the
        /// name of the failing control is sent through the default Messenger to recipients
        /// registered under the "NewIndentPlannerViewModel" token.
        /// </summary>
        bool CheckValidateHeader()
        {
            bool blnIsValid = true;
            string strMessage = string.Empty;
            try
            {
                // Only null is rejected here, so an empty File No string passes this check.
                if (objdbmlIndentPlannerRow.FileNo == null)
                {
                    strMessage += "Please enter File No.\n";
                    Messenger.Default.Send<string>("txtFileNo", "NewIndentPlannerViewModel");
                }
                if (!objdbmlIndentPlannerRow.PlannerMonth.HasValue)
                {
                    strMessage += "Please selec Month \n";
                    Messenger.Default.Send<string>("lkpMonthYear", "NewIndentPlannerViewModel");
                }
                if (strMessage != null && strMessage != "")
                {
                    blnIsValid = false;
                    commonStatic.MessageBoxInformation(strMessage);
                }
            }
            catch (Exception ex)
            {
                blnIsValid = false;
                commonStatic.MessageBoxInformation(ex.Message);
            }
            return blnIsValid;
        }
    }
}
