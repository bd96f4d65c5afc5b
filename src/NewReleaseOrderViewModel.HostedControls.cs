/*
 * Backs a release-order screen with bindable properties that raise change notifications, plus
 * commands that capture hosted user controls the first time their load events fire. The hosted
 * controls are the button bar, workflow, attachment, track, submit, change-status, search and
 * indent popup. Each control is cached in a field on its first event and later events leave the
 * cached one in place. The attachment handler starts the workflow fetch and, for an existing
 * header, the order load. Other handlers change document status and open an order picked from the
 * search grid. Indent selection runs in two steps: oncmdSelectIndent fills
 * listIndentVendorDetailView and opens the popup, then oncmdSelectIndentDone turns the ticked rows
 * into monthly detail lines.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using DevExpress.Xpf.Core;
using Microsoft.Practices.Prism.Regions;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using Common;
using DevExpress.Xpf.Grid;
using Common.SmartePDSService;
using Common.CustomControls;
using System.Reflection;
using System.Windows.Interop;
using DevExpress.Data;
using System.Data.Services.Client;
using Common.ServiceAgent.CommodityWCFAgent;
using Common.ServiceAgent.CommonWCFAgent;
using Common.ServiceAgent.FPSWCFAgent;

namespace CommodityModule.ViewModels
{
    public partial class NewReleaseOrderViewModel : VMbase, IConfirmNavigationRequest, INavigationAware
    {
        #region Property

        /// <summary>
        /// The setter raises the notification on every assignment, even when the value is
        /// unchanged.
        /// </summary>
        public bool EnableControl
        {
            get { return _EnableControl; }
            set
            {
                _EnableControl = value;
                this.RaisePropertyChanged("EnableControl");
            }
        }

        /// <summary>
        /// Unlike the neighbouring properties, this one raises no change notification, so a binding
        /// does not see values set from code.
        /// </summary>
        public int intRowHandle
        {
            get { return _intRowHandle; }
            set { _intRowHandle = value; }
        }

        /// <summary>
        /// oncmdSelectIndent sets this back to false when the indent service reports a failure.
        /// </summary>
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
            get { return _ViewTitle; }
            set
            {
                _ViewTitle = value;
                this.RaisePropertyChanged("ViewTitle");
            }
        }

        public bool AllowEditingReleaseOrderDetail
        {
            get
            { return _AllowEditingReleaseOrderDetail; }
            set
            {
                _AllowEditingReleaseOrderDetail = value;
                this.RaisePropertyChanged("AllowEditingReleaseOrderDetail");
            }
        }

        public DateTime? FromDate
        {
            get { return _dtFromDate; }
            set
            {
                _dtFromDate = value;
                this.RaisePropertyChanged("FromDate");
            }
        }
        public DateTime? ToDate
        {
            get { return _dtToDate; }
            set
            {
                _dtToDate = value;
                this.RaisePropertyChanged("ToDate");
            }
        }
        public string dateFormat
        {
            get { return _dateFormat; }
            set
            {
                _dateFormat = value;
                this.RaisePropertyChanged("dateFormat");
            }
        }

        public bool AllowEditingReleaseOrderMonthlyDetail
        {
            get
            { return _AllowEditingReleaseOrderMonthlyDetail; }
            set
            {
                _AllowEditingReleaseOrderMonthlyDetail = value;
                this.RaisePropertyChanged("AllowEditingReleaseOrderMonthlyDetail");
            }
        }

        /// <summary>
        /// The setter calls BindWorkFlow before raising the notification, so whatever BindWorkFlow
        /// does runs before bound views hear of the new value. It runs on every assignment,
        /// including null.
        /// </summary>
        public int? ActionId
        {
            get
            { return _ActionId; }
            set
            {
                _ActionId = value;
                BindWorkFlow();
                this.RaisePropertyChanged("ActionId");
            }
        }

        public int? WorkFlowId
        {
            get
            { return _WorkFlowId; }
            set
            {
                _WorkFlowId = value;
                this.RaisePropertyChanged("WorkFlowId");
            }
        }

        public string Remark
        {
            get
            { return _Remark; }
            set
            {
                _Remark = value;
                this.RaisePropertyChanged("Remark");
            }
        }

        public bool EnabledWF
        {
            get { return _EnabledWF; }
            set
            {
                _EnabledWF = value;
                this.RaisePropertyChanged("EnabledWF");
            }
        }


        #region Change Status Window Property
        /// <summary>
        /// Read by oncmdDocStatusChange. Null or 0 leaves the status id already on the activity row
        /// as it was.
        /// </summary>
        public int? HoldActionId
        {
            get { return _HoldActionId; }
            set
            {
                _HoldActionId = value;
                this.RaisePropertyChanged("HoldActionId");
            }
        }

        /// <summary>
        /// oncmdDocStatusChange needs this to be non-blank; null, empty or whitespace-only text
        /// stops the status change with a message.
        /// </summary>
        public string HoldRemark
        {
            get
            { return _HoldRemark; }
            set
            {
                _HoldRemark = value;
                this.RaisePropertyChanged("HoldRemark");
            }
        }
        #endregion
        #endregion

        #region Command

        #region Status Change
        /// <summary>
        /// The setter is private, so only this class can assign the command.
        /// </summary>
        public ICommand cmdDocStatusChange
        {
            get { return _cmdDocStatusChange; }
            private set { _cmdDocStatusChange = value; }
        }
        /// <summary>
        /// Relies on objucChangeStatusWindow having been captured by oncmducAttachment. If it has
        /// not, the call throws and the catch shows the error in a message box.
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
        /// Builds one workflow activity row describing the status change and hands it to the async
        /// insert. The result arrives in WorkFlowActivityInsertCompleted.
        /// </summary>
        private void oncmdDocStatusChange(object obj)
        {
            try
            {
                if (HoldRemark != null && HoldRemark.Trim() != "")
                {
                    ObservableCollection<dbmlWorkFlowActivityView> listdbmlWorkFlowActivityView = new ObservableCollection<dbmlWorkFlowActivityView>();
                    // After this assignment the local name refers to the
                    // objdbmlWorkFlowActivityView collection itself, so every edit below changes
                    // the first row of that shared collection.
                    listdbmlWorkFlowActivityView = objdbmlWorkFlowActivityView;
                    // Each FirstOrDefault call returns the same first element. If the collection
                    // is empty it returns null, and the next member access throws into the catch.
                    listdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowActivityId = 0;
                    listdbmlWorkFlowActivityView.FirstOrDefault().AuditId = 0;
                    listdbmlWorkFlowActivityView.FirstOrDefault().OfficeId = SecurityInfoClient.OfficeId;
                    listdbmlWorkFlowActivityView.FirstOrDefault().ActivityPropId = CommonHardCodeFunctions.GetChangeStatusActivityId();
                    // Only a chosen action (non-null and non-zero) overwrites the status;
                    // otherwise the row keeps the status it already carried.
                    if (HoldActionId != null && HoldActionId != 0)
                    {
                        listdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId = HoldActionId.Value;
                    }
                    listdbmlWorkFlowActivityView.FirstOrDefault().Active = true;
                    listdbmlWorkFlowActivityView.FirstOrDefault().UserId = SecurityInfoClient.UserId;
                    listdbmlWorkFlowActivityView.FirstOrDefault().Remark = HoldRemark;
                    // Set before the insert starts, so the shared field already holds the
                    // operation when WorkFlowActivityInsertCompleted runs.
                    strSubmitOperation = "changestatus";
                    AgentCommon.WorkFlowActivityInsert(listdbmlWorkFlowActivityView,
                                                  WorkFlowActivityInsertCompleted);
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

        /// <summary>
        /// Plain pass-through properties with no change notification; GetVendorRegistrationRecord
        /// assigns both.
        /// </summary>
        public DataServiceContext DSClient
        {
            get { return _DSClient; }
            set { _DSClient = value; }
        }
        public DataServiceQuery DSQueryVendor
        {
            get { return _DSQueryVendor; }
            set { _DSQueryVendor = value; }
        }

        /// <summary>
        /// Obtains a data service client and the approved-vendor query; nothing here executes the
        /// query.
        /// </summary>
        private void GetVendorRegistrationRecord()
        {
            DSClient = Agent.GetDataServiceClient();

            // The `as` cast yields null instead of throwing when the returned object is not a
            // DataServiceQuery.
            DSQueryVendor = FPSAgent.VendorRegistrationViewGetApprovedRecord() as DataServiceQuery;
        }

        public RelayCommand<RoutedEventArgs> cmducButtonControl
        {
            get { return _cmducButtonControl; }
            private set { _cmducButtonControl = value; }
        }
        public RelayCommand<RoutedEventArgs> cmdLostFocus
        {
            get { return _cmdLostFocus; }
            private set { _cmdLostFocus = value; }
        }
        /// <summary>
        /// Runs on the button bar's event. Only the first non-null event captures the control, so
        /// actions are enabled or disabled for this business process once.
        /// </summary>
        private void oncmducButtonControl(RoutedEventArgs obj)
        {
            try
            {
                if (obj != null && objucButtonControl == null)
                {
                    // A direct cast: an OriginalSource of another type throws
                    // InvalidCastException, which the catch reports.
                    objucButtonControl = (ucButtonControl)obj.OriginalSource;
                    objucButtonControl.EnableDisableActionsPageLoad(intBusinessProcessId, 0);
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

        public RelayCommand<RoutedEventArgs> cmducWorkFlow
        {
            get { return _cmducWorkFlow; }
            private set { _cmducWorkFlow = value; }
        }
        /// <summary>
        /// Captures the workflow control once and points it at this screen's business process id.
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
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        public RelayCommand<object> cmdRCTabItemChanged
        {
            get { return _cmdRCTabItemChanged; }
            private set { _cmdRCTabItemChanged = value; }
        }
        /// <summary>
        /// Reacts only when the selected tab is named "dxTabItmTrack" and an order has been loaded
        /// into objreturndbmlReleaseOrder. It then loads the tracking history for the first order's
        /// ReleaseOrderId.
        /// </summary>
        private void oncmdRCTabItemChanged(object obj)
        {
            try
            {
                if (obj != null && obj is DXTabControl)
                {
                    DXTabControl objDXtab = obj as DXTabControl;
                    DXTabItem objDxTabItem = (DXTabItem)objDXtab.SelectedItem;
                    if (objDxTabItem.Name == "dxTabItmTrack")
                    {
                        if (objreturndbmlReleaseOrder != null && objreturndbmlReleaseOrder.objdbmlROList != null && objreturndbmlReleaseOrder.objdbmlROList.Count > 0)
                        {
                            // objucTrack is filled by oncmducAttachment. If the track control has
                            // not fired its event yet, this call throws into the catch.
                            objucTrack.LoadData(intBusinessProcessId, objreturndbmlReleaseOrder.objdbmlROList.FirstOrDefault().ReleaseOrderId);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        public RelayCommand<object> cmducAttachment
        {
            get { return _cmducAttachment; }
            private set { _cmducAttachment = value; }
        }
        /// <summary>
        /// One handler serves four control types. The type tests pick which field to fill, and each
        /// field is filled only while it is still null. The workflow and order steps below run on
        /// any event once the attachment control is known.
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
                    if (objucAttachment != null)
                    {
                        if (objdbmlWorkFlow == null)
                        {
                            // The collection is created before the async request. A second event
                            // during the wait therefore sees it as non-null and does not request
                            // again, while its Count stays 0 until it is filled.
                            objdbmlWorkFlow = new ObservableCollection<dbmlWorkFlow>();
                            Agent.WorkFlowGetByBPId(intBusinessProcessId, WorkFlowGetByBPIdCompleted);
                        }
                        // An existing order is loaded only when the screen was opened with a
                        // header id above zero, once the workflow steps have arrived; until then
                        // the workflow callback loads it.
                        if (intNavReleaseOrderHeaderId > 0 && objdbmlWorkFlow.Count > 0)
                        {
                            // The office id is taken from the signed-in user's security info right
                            // before the order is fetched.
                            intOfficeId = SecurityInfoClient.OfficeId;
                            GetReleaseOrderDeatilByAckId();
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
        /// Captures the search view once, then sets the header text by business process id. Each of
        /// the three listed ids gets its own text and passes the id to the view as BPId. Any other
        /// id leaves the header empty and BPId untouched.
        /// </summary>
        private void oncmdGDLoadSearch(RoutedEventArgs obj)
        {
            if (obj != null && objReleaseOrderManifestoSearchView == null)
                objReleaseOrderManifestoSearchView = (ChildWindow.ReleaseOrderManifestoSearchView)obj.OriginalSource;

            txtHeaderSearch = "";
            if (intBusinessProcessId == 1097)//Release Order TPDS
            {
                txtHeaderSearch = "Release Order TPDS";
                objReleaseOrderManifestoSearchView.BPId = intBusinessProcessId;
            }

            if (intBusinessProcessId == 1226)//Release Order Annapurna
            {
                txtHeaderSearch = "Release Order Annapurna / Welfare Institution";
                objReleaseOrderManifestoSearchView.BPId = intBusinessProcessId;
            }

            if (intBusinessProcessId == 1100)//Release Order MDM ICDS_BPId
            {
                txtHeaderSearch = "Release Order MDM ICDS_BPId";
                objReleaseOrderManifestoSearchView.BPId = intBusinessProcessId;
            }
        }

        /// <summary>
        /// Same pattern as the other Show methods: true shows the dialog, false hides it, and any
        /// exception goes to the message box handler.
        /// </summary>
        void ShowSearchWindow(bool blnShow)
        {
            try
            {

                if (blnShow)
                {
                    objReleaseOrderManifestoSearchView.ShowHandlerDialog();
                }
                else
                {
                    objReleaseOrderManifestoSearchView.HideHandlerDialog();
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Opens the order the user double-clicked in the search grid. Whatever branch ran, the
        /// search window is hidden afterwards, and the catch hides it too.
        /// </summary>
        private void oncmdMouseDoubleClickSearch(object obj)
        {
            try
            {
                if (obj != null)
                {
                    GridControl sender = obj as GridControl;
                    // The `as` cast gives null for non-grid senders. The exact type-name test then
                    // keeps them out, and it also rejects any subclass with a different name.
                    Type objType = obj.GetType();
                    if (objType.Name == "GridControl")
                    {
                        if (sender.Name == "grdReleaseOrder")
                        {
                            // A DevExpress row handle below zero is not a data row, so group rows
                            // and an empty focus fall to the else branch.
                            if (sender.View.FocusedRowHandle >= 0 && sender.GetFocusedRowCellValue("ReleaseOrderId") != null)
                            {
                                object focusedRow = sender.GetFocusedRow();
                                // The value is known to be non-null here, so the unboxing cast
                                // only needs it to be a boxed int. The id is stored before the
                                // async fetch, whose result goes to
                                // ReleaseOrderGetByReleaseOrderIdCompleted.
                                intPkReleaseOrderId = (int)sender.GetFocusedRowCellValue("ReleaseOrderId");
                                AgentCommodity.ReleaseOrderGetByReleaseOrderId(intPkReleaseOrderId, ReleaseOrderGetByReleaseOrderIdCompleted);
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

        #region Popup
        public RelayCommand<RoutedEventArgs> cmdGDLoadPop
        {
            get { return _cmdGDLoadPop; }
            private set { _cmdGDLoadPop = value; }
        }
        /// <summary>
        /// Captures the pending-indent popup once; ShowPopUpWindow uses this field.
        /// </summary>
        private void oncmdGDLoadPop(RoutedEventArgs obj)
        {
            if (obj != null && objPendingIndentPopUpWindowView == null)
            {
                objPendingIndentPopUpWindowView = (ChildWindow.PendingIndentPopUpWindowView)obj.OriginalSource;
            }
        }

        void ShowPopUpWindow(bool blnShow)
        {
            try
            {

                if (blnShow)
                {
                    objPendingIndentPopUpWindowView.ShowHandlerDialog();
                }
                else
                {
                    objPendingIndentPopUpWindowView.HideHandlerDialog();
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Works only in add or edit header mode and needs valid dates and a current row. The
        /// indent query returns its result directly, so the list is ready before the popup opens.
        /// </summary>
        private void oncmdSelectIndent(object obj)
        {
            try
            {
                if (IsAddHeader || IsEditHeader)
                {
                    if (!CheckValidateFromToDate())
                    {
                        return;
                    }
                    if (rowReleaseOrder == null)
                    {
                        return;
                    }
                    // When either month is null no query runs, yet the popup still opens with
                    // whatever listIndentVendorDetailView held before.
                    if (rowReleaseOrder != null && rowReleaseOrder.FromMonth != null && rowReleaseOrder.ToMonth != null)
                    {
                        returndbmlIndentVendorDetail indentReturn = AgentCommodity.IndentVendorDetailViewGetByVendorIdSchemeIdFromToMonth(rowReleaseOrder.VendorId,
                                                                                                                                            Convert.ToInt32(rowReleaseOrder.SchemeId),
                                                                                                                                            Convert.ToDateTime(rowReleaseOrder.FromMonth),
                                                                                                                                            Convert.ToDateTime(rowReleaseOrder.ToMonth),
                                                                                                                                            rowReleaseOrder.ReleaseOrderId);

                        // Any StatusId other than 1 shows the returned Status text as an error.
                        // The popup still opens afterwards, because that call sits outside this
                        // if.
                        if (indentReturn.objdbmlStatus.StatusId == 1)
                        {
                            listIndentVendorDetailView = new ObservableCollection<dbmlIndentVendorDetailView>();
                            if (indentReturn.objdbmlIndentVendorDetailView.Count > 0)
                            {
                                listIndentVendorDetailView = indentReturn.objdbmlIndentVendorDetailView;
                            }
                            else
                            {
                                listIndentVendorDetailView = new ObservableCollection<dbmlIndentVendorDetailView>();
                            }
                            if (IsAddHeader)
                            {
                                if (listReleaseOrderMonthlyDetail != null && listReleaseOrderMonthlyDetail.Count > 0)
                                {
                                    foreach (var item in listReleaseOrderMonthlyDetail)
                                    {
                                        // Select only runs its lambda when enumerated. ToList
                                        // forces that enumeration, so rows already on the order
                                        // get ticked; without it nothing would change.
                                        listIndentVendorDetailView.Where(di => di.IndentVendorDetailId == item.IndentVendorDetailId).Select(aa => { aa.ZZSelect = true; return aa; }).ToList();
                                    }
                                }
                            }

                            // In edit mode the quantity this order already holds is added back
                            // onto PendingQty. For example, a line of 40 on the order and 60 still
                            // pending shows 100, which the user can then reduce.
                            if (IsEditHeader)
                            {
                                if (listTempReleaseOrderMonthlyDetail != null && listTempReleaseOrderMonthlyDetail.Count > 0)
                                {
                                    foreach (var item in listTempReleaseOrderMonthlyDetail)
                                    {
                                        foreach (var varRow in listIndentVendorDetailView.Where(di => di.IndentVendorDetailId == item.IndentVendorDetailId))
                                        {
                                            varRow.ZZSelect = true;
                                            varRow.PendingQty = listTempReleaseOrderMonthlyDetail.Where(aa => aa.IndentVendorDetailId == item.IndentVendorDetailId).FirstOrDefault().Quantity + listIndentVendorDetailView.Where(di => di.IndentVendorDetailId == item.IndentVendorDetailId).FirstOrDefault().PendingQty;
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            isBusy = false;
                            commonStatic.MessageBoxError(indentReturn.objdbmlStatus.Status);
                        }

                    }
                    ShowPopUpWindow(true);

                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Merges the popup's choices into listGlobalReleaseOrderMonthlyDetail. Lines for every
        /// indent shown in the popup are removed first, ticked or not, and then each ticked row is
        /// added back, so repeating the step replaces lines instead of duplicating them. For
        /// example, if the global list has indents 5 and 9 and the popup shows 5 and 7 with only 7
        /// ticked, the result is 9 and 7.
        /// </summary>
        private void oncmdSelectIndentDone(object obj)
        {
            try
            {
                if (listGlobalReleaseOrderMonthlyDetail == null)
                {
                    listGlobalReleaseOrderMonthlyDetail = new ObservableCollection<dbmlReleaseOrderMonthlyDetail>();
                }
                // An empty popup list skips the merge and leaves the popup open.
                if (listIndentVendorDetailView != null && listIndentVendorDetailView.Count > 0)
                {
                    if (listGlobalReleaseOrderMonthlyDetail != null && listGlobalReleaseOrderMonthlyDetail.Count > 0)
                    {
                        foreach (var varRemove1 in listIndentVendorDetailView)
                        {
                            // ToList takes a snapshot, so removing from the collection does not
                            // disturb the enumeration that found the items.
                            var varRemoveList = listGlobalReleaseOrderMonthlyDetail.Where(aa => aa.IndentVendorDetailId == varRemove1.IndentVendorDetailId).ToList();
                            foreach (var varRemove in varRemoveList)
                            {
                                listGlobalReleaseOrderMonthlyDetail.Remove(varRemove); 
                            }
                        }
                                       
                    }
                    foreach (var item in listIndentVendorDetailView)
                    {
                        if (item.ZZSelect == true)
                        {
                            // Each ticked indent becomes one monthly line carrying its Pending Qty
                            // as the user left it (all or part). IndentVendorDetailId.Value throws when the id is
                            // null, which ends the step in the catch with the popup still open.
                            listGlobalReleaseOrderMonthlyDetail.Add(new dbmlReleaseOrderMonthlyDetail()
                            {
                                IndentVendorDetailId = item.IndentVendorDetailId.Value,
                                IndentMonth = item.IndentMonth,
                                DocumentNo = Convert.ToString(item.DocumentNo),
                                GodownId = Convert.ToInt32(item.GodownId),
                                SchemeId = item.SchemeId,
                                CategoryId = Convert.ToInt32(item.CategoryId),
                                CommodityId = Convert.ToInt32(item.CommodityId),
                                UOMId = item.UOMId,
                                Quantity = Convert.ToDecimal(item.PendingQty)
                            });
                        }

                    }

                    // listReleaseOrderMonthlyDetail is filled from the global list first, because
                    // the summary and category binding that follow read from it. The popup closes
                    // only after all three steps succeed.
                    GeneralColl<dbmlReleaseOrderMonthlyDetail>.CopyCollection(listGlobalReleaseOrderMonthlyDetail, listReleaseOrderMonthlyDetail);
                    PrepareReleaseOrderDetailSummary(listReleaseOrderMonthlyDetail);
                    BindCategory();
                    ShowPopUpWindow(false);
                }
                else
                {
                    ShowPopUpWindow(true);
                }

            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion
        #endregion
    }
}
