// The goods issue view model's members that its pieces (src/GoodsIssueViewModel*.cs, src/DailyReportSSViewModel.cs)
// call and none of them holds: the commands' backing fields and properties, the bound properties over the pieces'
// own fields, the document controls' hand-over, the button bar's commands, and the loads of the lookups, the pending
// issue orders and the open and closed tokens. Each is written from its callers.
using System;
using System.Collections.ObjectModel;
using System.Data.Services.Client;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using Common;
using Common.CustomControls;
using Common.SmartePDSService;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;

namespace CommodityModule.ViewModels
{
    public partial class GoodsIssueViewModel
    {
        #region Command backing fields
        /// <summary>
        /// Backing fields for commands. Each is typed by the event args its command receives:
        /// RoutedEventArgs for load events, KeyEventArgs for key presses in the token box, and
        /// EditValueChangedEventArgs for changes in an editor's value.
        /// </summary>
        ICommand _cmdEditCategoryWise, _cmdSaveCategoryWise, _cmdCancelCategoryWise, _cmdSubmitDoc, _cmdMouseDoubleClickSearch, _cmdClosePopUp, _cmdClosePopUpFPS, _cmdbtnFPSNo, _cmdOpenTokenNo, _cmdMouseDoubleClickPopup;
        RelayCommand<RoutedEventArgs> _cmdGDLoadPopFPSNO, _cmdGDLoadPop, _cmdReportViewerLoad, _cmdCategoryWiseCommodityLoad;
        RelayCommand<KeyEventArgs> _cmdtxtTokenNoKeyDown;
        RelayCommand<EditValueChangedEventArgs> _cmdEditValueChanged;
        #endregion

        #region Button bar and document control commands
        /// <summary>
        /// The setters are private, so only the view model assigns these. An auto-property raises
        /// no change notification, so a command must be set before its binding first reads it.
        /// </summary>
        public ICommand cmdAdd { get; private set; }
        public ICommand cmdEdit { get; private set; }
        public ICommand cmdDelete { get; private set; }
        public ICommand cmdSave { get; private set; }
        public ICommand cmdCancel { get; private set; }
        public ICommand cmdSearch { get; private set; }
        public ICommand cmdAccept { get; private set; }
        public ICommand cmdChangeStatus { get; private set; }
        public ICommand cmdSubmit { get; private set; }
        public ICommand cmdClose { get; private set; }
        public ICommand cmdRefreshlkp { get; private set; }
        public ICommand cmdDocStatusChange { get; private set; }
        /// <summary>
        /// These two receive routed events whose OriginalSource is the control itself; the matching
        /// handlers below cast that source and keep it.
        /// </summary>
        public RelayCommand<RoutedEventArgs> cmducButtonControl { get; private set; }
        public RelayCommand<RoutedEventArgs> cmducWorkFlow { get; private set; }
        /// <summary>
        /// Typed as object because the attachment, track, submit and change-status controls pass
        /// themselves in directly, and oncmducAttachment tells them apart by type.
        /// </summary>
        public RelayCommand<object> cmducAttachment { get; private set; }
        /// <summary>
        /// Receives the DXTabControl itself; oncmdRCTabItemChanged ignores any other argument.
        /// </summary>
        public RelayCommand<object> cmdRCTabItemChanged { get; private set; }
        #endregion

        #region Bound properties over the pieces' fields
        /// <summary>
        /// Every setter in this region stores the value and raises PropertyChanged under the
        /// property's own name, even when the value is unchanged. Bindings only update if that
        /// string matches the property name exactly.
        /// </summary>
        public bool isBusy
        {
            get { return _isBusy; }
            set { _isBusy = value; RaisePropertyChanged("isBusy"); }
        }

        public string ViewTitle
        {
            get { return _ViewTitle; }
            set { _ViewTitle = value; RaisePropertyChanged("ViewTitle"); }
        }

        /// <summary>The title of the open-token and pending issue order pop-up.</summary>
        public string txtTitleSearch
        {
            get { return _txtTitleSearch; }
            set { _txtTitleSearch = value; RaisePropertyChanged("txtTitleSearch"); }
        }

        /// <summary>The plan of the loading detail's commodity for this token.</summary>
        public decimal decPlanForThisToken
        {
            // The field name differs from the property name. The notification uses the property
            // name, because that is the name bindings listen for.
            get { return _dectxtPlanForThisToken; }
            set { _dectxtPlanForThisToken = value; RaisePropertyChanged("decPlanForThisToken"); }
        }

        public bool EnableControlCommodity
        {
            get { return _EnableControlCommodity; }
            set { _EnableControlCommodity = value; RaisePropertyChanged("EnableControlCommodity"); }
        }

        public bool AllowEditingCategoryWise
        {
            get { return _AllowEditingCategoryWise; }
            set { _AllowEditingCategoryWise = value; RaisePropertyChanged("AllowEditingCategoryWise"); }
        }

        public int? ActionId
        {
            get { return _ActionId; }
            set
            {
                // Every assignment, including one that sets the same value again, notifies and
                // then reruns BindWorkFlow, in that order.
                _ActionId = value;
                RaisePropertyChanged("ActionId");
                BindWorkFlow();
            }
        }

        public int? WorkFlowId
        {
            get { return _WorkFlowId; }
            set { _WorkFlowId = value; RaisePropertyChanged("WorkFlowId"); }
        }

        public string Remark
        {
            get { return _Remark; }
            set { _Remark = value; RaisePropertyChanged("Remark"); }
        }

        public bool EnabledWF
        {
            get { return _EnabledWF; }
            set { _EnabledWF = value; RaisePropertyChanged("EnabledWF"); }
        }

        public int? HoldActionId
        {
            get { return _HoldActionId; }
            set { _HoldActionId = value; RaisePropertyChanged("HoldActionId"); }
        }

        public string HoldRemark
        {
            get { return _HoldRemark; }
            set { _HoldRemark = value; RaisePropertyChanged("HoldRemark"); }
        }

        public ObservableCollection<dbmlSchemeCategory> objdbmlSchemeCategory
        {
            // Exposed as objdbmlSchemeCategory but stored in the distinct-scheme-category field;
            // the notification carries the property name.
            get { return _objdbmlDistinctSchemeCategory; }
            set { _objdbmlDistinctSchemeCategory = value; RaisePropertyChanged("objdbmlSchemeCategory"); }
        }

        public ObservableCollection<dbmlSchemeCategoryView> objdbmlSchemeCategoryView
        {
            get { return _objdbmlSchemeCategoryView; }
            set { _objdbmlSchemeCategoryView = value; RaisePropertyChanged("objdbmlSchemeCategoryView"); }
        }

        /// <summary>The ration-card categories of the token's scheme (the category-wise grid's category column).</summary>
        public ObservableCollection<dbmlCommodityCategory> objdbmlCommodityCategory
        {
            get { return _objdbmlCommodityCategory; }
            set { _objdbmlCommodityCategory = value; RaisePropertyChanged("objdbmlCommodityCategory"); }
        }

        public DataServiceContext DSClient
        {
            // This context and the DataServiceQuery properties below hold the queries built by the
            // lookup and token methods. Assigning a new query raises the change, so any binding to
            // the property sees the new query.
            get { return _DSClient; }
            set { _DSClient = value; RaisePropertyChanged("DSClient"); }
        }

        public DataServiceQuery DSQueryGodown
        {
            get { return _DSQueryGodown; }
            set { _DSQueryGodown = value; RaisePropertyChanged("DSQueryGodown"); }
        }

        public DataServiceQuery DSQuerySchmeCategory
        {
            get { return _DSQuerySchmeCategory; }
            set { _DSQuerySchmeCategory = value; RaisePropertyChanged("DSQuerySchmeCategory"); }
        }

        public DataServiceQuery DSQueryFPSGetAll
        {
            get { return _DSQueryFPSGetAll; }
            set { _DSQueryFPSGetAll = value; RaisePropertyChanged("DSQueryFPSGetAll"); }
        }

        public DataServiceQuery DSQueryFPSGetAllName
        {
            get { return _DSQueryFPSGetAllName; }
            set { _DSQueryFPSGetAllName = value; RaisePropertyChanged("DSQueryFPSGetAllName"); }
        }

        public DataServiceQuery DSOpenTokenSearch
        {
            get { return _DSOpenTokenSearch; }
            set { _DSOpenTokenSearch = value; RaisePropertyChanged("DSOpenTokenSearch"); }
        }

        public DataServiceQuery DSCloseTokenSearch
        {
            get { return _DSCloseTokenSearch; }
            set { _DSCloseTokenSearch = value; RaisePropertyChanged("DSCloseTokenSearch"); }
        }

        public DataServiceQuery DSPendingIssueOrderFPSAdd
        {
            get { return _DSPendingIssueOrderFPSAdd; }
            set { _DSPendingIssueOrderFPSAdd = value; RaisePropertyChanged("DSPendingIssueOrderFPSAdd"); }
        }

        public DataServiceQuery DSPendingIssueOrderWelfareFPSAdd
        {
            get { return _DSPendingIssueOrderWelfareFPSAdd; }
            set { _DSPendingIssueOrderWelfareFPSAdd = value; RaisePropertyChanged("DSPendingIssueOrderWelfareFPSAdd"); }
        }

        public DataServiceQuery DSPendingIssueOrderMDMAdd
        {
            get { return _DSPendingIssueOrderMDMAdd; }
            set { _DSPendingIssueOrderMDMAdd = value; RaisePropertyChanged("DSPendingIssueOrderMDMAdd"); }
        }
        #endregion

        #region Lookups
        private void SchmeCategoryGetBySchmeCategoryPropertyId()
        {
            // Only the query object is stored; the property id passed to the call comes from
            // CommonHardCodeFunctions.
            DSQuerySchmeCategory = Agent.DSDistinctSchemeCategoryGetBySchemePropertyId(CommonHardCodeFunctions.GetSelfSchemeCategoryPropertyId());
        }

        /// <summary>The shops, for the shop-number look-up.</summary>
        private void FPSGetAll()
        {
            DSQueryFPSGetAll = Agent.DSActiveFPSHeaderViewGetAll();
        }

        /// <summary>The shops, for the shop-name look-up.</summary>
        private void FPSGetAllName()
        {
            // Builds the same call as FPSGetAll but stores it in its own property, so the number
            // look-up and the name look-up each have their own query object.
            DSQueryFPSGetAllName = Agent.DSActiveFPSHeaderViewGetAll();
        }

        private void GodownGetAll()
        {
            DSQueryGodown = Agent.DSGodownGetAll();
        }

        /// <summary>The ration-card categories of the token's scheme, from the scheme category view loaded for 1122.</summary>
        private void BindCategory()
        {
            // Runs only when the category view has rows and a token is loaded. Otherwise
            // objdbmlCommodityCategory keeps its previous list and is not cleared. Example: view
            // rows (scheme 5, category 2), (scheme 5, no category) and (scheme 7, category 3),
            // with the token's SchemeId 5, give one category, 2.
            if (objdbmlSchemeCategoryView != null && objdbmlSchemeCategoryView.Count > 0 && rowGoodsIssue != null)
            {
                // Replaces the whole collection, so bindings see a single property change. Rows
                // without a CategoryId are filtered out before CategoryId.Value is read.
                objdbmlCommodityCategory = new ObservableCollection<dbmlCommodityCategory>(objdbmlSchemeCategoryView
                    .Where(a => a.SchemeTypeId == rowGoodsIssue.SchemeId && a.CategoryId != null)
                    .Select(a => new dbmlCommodityCategory { CategoryId = a.CategoryId.Value, Category = a.Category }));
            }
        }

        private void oncmdRefreshlkp(object obj)
        {
            try
            {
                // The argument names the lookup group to reload. Null returns at once, and any
                // string that matches no case does nothing.
                if (obj == null) { return; }
                switch (obj.ToString())
                {
                    case "lkpHeader":
                        FPSGetAll();
                        FPSGetAllName();
                        GodownGetAll();
                        SchmeCategoryGetBySchmeCategoryPropertyId();
                        // The contractor lists are requested with callbacks, so they arrive
                        // through their Completed methods, possibly after the query properties
                        // above have been set.
                        Agent.MDMContractorGetAll(MDMContractorGetAllCompleted);
                        Agent.ICDSContractorGetAll(ICDSContractorGetAllCompleted);
                        break;
                    case "lkpCommodity":
                        Agent.CommodityGetAll(CommodityGetAllCompleted);
                        Agent.UOMGetAll(UOMGetAllCompleted);
                        break;
                }
            }
            catch (Exception ex)
            {
                // The exception is shown in a message box with the assembly, type and method
                // names, and does not propagate out of the command; the other handlers in this
                // file use the same pattern.
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name, MethodBase.GetCurrentMethod().Name, ex.Message);
            }
        }
        #endregion

        #region Pending issue orders and tokens
        /// <summary>The pending orders to shops and to welfare institutions' shops.</summary>
        private void GetPendingIssueOrderFPS()
        {
            // Two separate queries, one for ordinary shops and one for welfare institutions'
            // shops, each kept in its own property.
            DSPendingIssueOrderFPSAdd = AgentCommodity.DSPendingIssueOrderForFPSViewGetAll();
            DSPendingIssueOrderWelfareFPSAdd = AgentCommodity.DSPendingIssueOrderForWelfareFPSViewGetAll();
        }

        private void GetPendingIssueOrderMDM()
        {
            DSPendingIssueOrderMDMAdd = AgentCommodity.DSPendingIssueorderForMDMGetAll();
        }

        private void GetPendingIssueOrderICDS()
        {
            returndbmlPendingIssueorderForICD objReturn = AgentCommodity.PendingIssueorderForICDGetAll();
            // Unlike the FPS and MDM loads, this call returns its rows directly with a status.
            // StatusId 1 stores the rows; any other value shows the status text and leaves
            // listPendingIssueorderForICD as it was.
            if (objReturn.objdbmlStatus.StatusId == 1)
                listPendingIssueorderForICD = objReturn.objdbmlPendingIssueorderForICD;
            else
                commonStatic.MessageBoxError(objReturn.objdbmlStatus.Status);
        }

        private void GetPendingIssueOrderMiller()
        {
            // This method and the next one call the same service method with different
            // business-process ids and keep the rows in different lists.
            returndbmlPendingIssueOrderForMillerView objReturn = AgentCommodity.PendingIssueOrderForMillerViewGetByBPId(1436);
            if (objReturn.objdbmlStatus.StatusId == 1)
                listPendingIssueOrderForMillerView = objReturn.objdbmlPendingIssueOrderForMillerView;
            else
                commonStatic.MessageBoxError(objReturn.objdbmlStatus.Status);
        }

        private void GetPendingIssueOrderForAdimJanjatiView()
        {
            returndbmlPendingIssueOrderForMillerView objReturn = AgentCommodity.PendingIssueOrderForMillerViewGetByBPId(1437);
            if (objReturn.objdbmlStatus.StatusId == 1)
                listPendingIssueOrderForAdimJanjati = objReturn.objdbmlPendingIssueOrderForMillerView;
            else
                commonStatic.MessageBoxError(objReturn.objdbmlStatus.Status);
        }

        private void GoodsIssueGetOpenToken()
        {
            // Open tokens and closed tokens are both filtered by the screen's business process id.
            DSOpenTokenSearch = AgentCommodity.DSGoodsIssueViewGetOpenToken(intBusinessProcessId);
        }

        private void GoodsIssueGetClosedToken()
        {
            DSCloseTokenSearch = AgentCommodity.DSGoodsIssueViewGetClosedToken(intBusinessProcessId);
        }
        #endregion

        #region Button bar commands
        /// <summary>A new token: the pending issue orders open in the pop-up, where a double click creates the token.</summary>
        private void oncmdAdd(object obj)
        {
            try
            {
                // Rights are checked before anything is cleared, so a refused add leaves the
                // loaded token as it is.
                if (!IsRightsForAdd()) { return; }
                ClearAll();
                // Setting IsAddHeader and clearing IsEditHeader makes oncmdSave insert a new token
                // rather than save an edit.
                IsAddHeader = true;
                IsEditHeader = false;
                DisableControls();
                objucWorkFlow.SetWorkFlowByBPId(intBusinessProcessId);
                objucAttachment.EnabledControl = false;
                txtTitleSearch = "Pendding Issue Order";
                // All five pending-order loads run before the pop-up opens. The FPS and MDM loads
                // only store queries, while each of the other three can show its own error box.
                GetPendingIssueOrderFPS();
                GetPendingIssueOrderMDM();
                GetPendingIssueOrderICDS();
                GetPendingIssueOrderMiller();
                GetPendingIssueOrderForAdimJanjatiView();
                // Sends the tab's name as a string message under the "GoodsIssueViewModel" token,
                // so only recipients registered with that token receive it.
                Messenger.Default.Send<string>("dxTabPendingIssueOrderAddFPS", "GoodsIssueViewModel");
                IsVisibilitybtnClosePopUp = Visibility.Visible;
                // The close button is made visible before the dialog is shown.
                objGoodsIssueOpenTokenNoPopupView.ShowHandlerDialog();
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name, MethodBase.GetCurrentMethod().Name, ex.Message);
            }
        }

        /// <summary>Opens the token's header (vehicle, driver) for editing; the loaded header is kept to cancel to.</summary>
        private void oncmdEdit(object obj)
        {
            try
            {
                // Editing is refused while a loading detail is being added or edited; oncmdSave
                // makes the same check.
                if (IsAddLoadingDetail || IsEditLoadingDetail)
                {
                    commonStatic.MessageBoxInformation("Document is in loading mode.");
                    return;
                }
                if (!IsRightsForEdit()) { return; }
                IsEditHeader = true;
                IsAddHeader = false;
                DisableControls();
                EnableControlHeader = true;
                // Taken after the edit flags are set and before anyone can type in the header, so
                // the kept copy holds the header as it was loaded.
                GeneralColl<dbmlGoodsIssue>.CopyObject(rowGoodsIssue, rowGlobalGoodsIssue);
                objucButtonControl.EnableDisableActions("edit");
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name, MethodBase.GetCurrentMethod().Name, ex.Message);
            }
        }

        /// <summary>Saves the header: a new token is inserted, an edited one saved with its current loading row.</summary>
        private void oncmdSave(object obj)
        {
            try
            {
                if (IsAddLoadingDetail || IsEditLoadingDetail)
                {
                    commonStatic.MessageBoxInformation("Document is in loading mode.");
                    return;
                }
                // Validation has to pass first. If neither IsAddHeader nor IsEditHeader is set,
                // nothing is saved and no message is shown.
                if (!CheckValidate(true, false)) { return; }
                if (IsAddHeader)
                {
                    InsertCreateToken();
                }
                else if (IsEditHeader)
                {
                    EditHeader();
                }
            }
            catch (Exception ex)
            {
                // Clears the busy flag on any exception, so the screen does not stay marked busy
                // after a failed save.
                isBusy = false;
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name, MethodBase.GetCurrentMethod().Name, ex.Message);
            }
        }
        #endregion

        #region Document controls
        private void oncmducButtonControl(RoutedEventArgs obj)
        {
            try
            {
                // Only the first event is taken. Once the control is held, later events are
                // ignored, so the page-load actions are set up once, with document id 0.
                if (obj != null && objucButtonControl == null)
                {
                    objucButtonControl = (ucButtonControl)obj.OriginalSource;
                    objucButtonControl.EnableDisableActionsPageLoad(intBusinessProcessId, 0);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name, MethodBase.GetCurrentMethod().Name, ex.Message);
            }
        }

        private void oncmducWorkFlow(RoutedEventArgs obj)
        {
            try
            {
                // As with the button control, only the first workflow control is kept, and its
                // workflow is set for the screen's business process.
                if (obj != null && objucWorkFlow == null)
                {
                    objucWorkFlow = (ucWorkFlow)obj.OriginalSource;
                    objucWorkFlow.SetWorkFlowByBPId(intBusinessProcessId);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name, MethodBase.GetCurrentMethod().Name, ex.Message);
            }
        }

        /// <summary>
        /// Takes over the attachment, track, submit and change-status controls (each passes itself), and once they are
        /// there asks for the business process's workflow, whose answer loads the document the screen was opened with.
        /// </summary>
        private void oncmducAttachment(object obj)
        {
            if (obj == null) { return; }
            // Each control is kept only the first time it arrives. The checks are independent, so
            // the controls can come in any order and in separate calls.
            if (obj is ucAttachment && objucAttachment == null)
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
            // The workflow is requested once both the attachment and track controls are held; the
            // submit and change-status controls are not waited for. Setting objdbmlWorkFlow to an
            // empty collection right after the request stops later calls from sending it again.
            if (objdbmlWorkFlow == null && objucAttachment != null && objucTrack != null)
            {
                Agent.WorkFlowGetByBPId(intBusinessProcessId, WorkFlowGetByBPIdCompleted);
                objdbmlWorkFlow = new ObservableCollection<dbmlWorkFlow>();
            }
        }

        /// <summary>The Track tab shows the loaded token's workflow history.</summary>
        private void oncmdRCTabItemChanged(object obj)
        {
            try
            {
                DXTabControl objDXTabControl = obj as DXTabControl;
                if (objDXTabControl == null) { return; }
                DXTabItem objDXTabItem = objDXTabControl.SelectedItem as DXTabItem;
                // History loads only when the Track tab is selected and a token id above zero is
                // loaded; selecting the tab with no token does nothing.
                if (objDXTabItem != null && objDXTabItem.Name == "dxTabItmTrack" && intPkGoodsIssueId > 0)
                {
                    objucTrack.LoadData(intBusinessProcessId, intPkGoodsIssueId);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name, MethodBase.GetCurrentMethod().Name, ex.Message);
            }
        }

        private void ShowChangeStatusWindow(bool blnShow)
        {
            try
            {
                // Needs objucChangeStatusWindow to have been handed over through
                // oncmducAttachment. Until then, either call fails and the catch below shows the
                // error.
                if (blnShow)
                    objucChangeStatusWindow.ShowHandlerDialog();
                else
                    objucChangeStatusWindow.HideHandlerDialog();
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name, MethodBase.GetCurrentMethod().Name, ex.Message);
            }
        }

        /// <summary>Puts the token on hold or opens it again, with the remark the change-status window asks for.</summary>
        private void oncmdDocStatusChange(object obj)
        {
            try
            {
                // A null, empty or all-space remark stops here with a message, before any activity
                // row is built.
                if (HoldRemark == null || HoldRemark.Trim() == "")
                {
                    commonStatic.MessageBoxInformation("Remark Required");
                    return;
                }
                ObservableCollection<dbmlWorkFlowActivityView> objWorkActivityView = new ObservableCollection<dbmlWorkFlowActivityView>();
                dbmlWorkFlowActivityView rowActivity = new dbmlWorkFlowActivityView();
                // The new activity starts as a copy of the first loaded activity row. Its ids are
                // then zeroed, and office, activity type, user and remark are overwritten.
                GeneralColl<dbmlWorkFlowActivityView>.CopyObject(objdbmlWorkFlowActivityView.FirstOrDefault(), rowActivity);
                rowActivity.WorkFlowActivityId = 0;
                rowActivity.AuditId = 0;
                rowActivity.OfficeId = SecurityInfoClient.OfficeId;
                rowActivity.ActivityPropId = CommonHardCodeFunctions.GetChangeStatusActivityId();
                // A null or zero HoldActionId leaves the status that was copied from the first
                // activity row.
                if (HoldActionId != null && HoldActionId != 0)
                {
                    rowActivity.StatusPropertyId = (int)HoldActionId;
                }
                rowActivity.Active = true;
                rowActivity.UserId = SecurityInfoClient.UserId;
                rowActivity.Remark = HoldRemark;
                objWorkActivityView.Add(rowActivity);
                // The operation name is set before the insert is sent, so it is already in place
                // when WorkFlowActivityInsertCompleted runs.
                strSubmitOperation = "changestatus";
                AgentCommon.WorkFlowActivityInsert(objWorkActivityView, WorkFlowActivityInsertCompleted);
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name, MethodBase.GetCurrentMethod().Name, ex.Message);
            }
        }
        #endregion
    }
}
