/*
 * Runs editing of the release order detail grid and submission of the document's workflow step for
 * this view model. InitializeCommands creates the commands the view binds to. The grid Loaded
 * commands store the grid in propGrd, which the other grid handlers need. InitNewRow numbers the
 * rows and sets blnGridStatus, and ValidateRow checks rows only while that flag is set. When a
 * check fails, ValidateRow sets blnEscap and remembers the row in rowReleaseOrderDetail, so an
 * Escape in PreviewKeyDown can remove that row. IsAddHeader and IsEditHeader choose how rows are
 * numbered and whether Escape does anything.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using Common;
using Common.ServiceAgent.CommonWCFAgent;
using Common.ServiceAgent.MasterWCFAgent;
using Common.SmartePDSService;
using DevExpress.Xpf.Grid;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Regions;
using System.Data;
using System.Windows.Input;
namespace CommodityModule.ViewModels
{
    public partial class NewReleaseOrderViewModel : VMbase, IConfirmNavigationRequest
    {
        #region VariableInitialization

        //RelayCommand
        public RelayCommand<DevExpress.Xpf.Grid.InitNewRowEventArgs> cmdInitNewRow { get { return _cmdInitNewRow; } private set { _cmdInitNewRow = value; } }
        /// <summary>
        /// Bound to the main grid's Loaded event. Its handler stores the grid in propGrd, and the
        /// new-row, validation and key handlers all return early or skip their work while propGrd
        /// is null.
        /// </summary>
        public RelayCommand<object> cmdGrdLoaded { get { return _cmdGrdLoaded; } private set { _cmdGrdLoaded = value; } }
        /// <summary>
        /// The indent detail grid is stored in its own field, propGrdIndentDetail, so loading it
        /// never replaces the grid held in propGrd.
        /// </summary>
        public RelayCommand<object> cmdGrdIndentDetailLoaded { get { return _cmdGrdIndentDetailLoaded; } private set { _cmdGrdIndentDetailLoaded = value; } }
        /// <summary>
        /// Row validation for the detail grid. It only checks rows after a new row has set
        /// blnGridStatus to true.
        /// </summary>
        public RelayCommand<DevExpress.Xpf.Grid.GridRowValidationEventArgs> cmdValidateRow { get { return _cmdValidateRow; } private set { _cmdValidateRow = value; } }
        /// <summary>
        /// Handles Escape, F5 and Return before the grid's own key handling runs.
        /// </summary>
        public RelayCommand<System.Windows.Input.KeyEventArgs> cmdPreviewKeyDown { get { return _cmdPreviewKeyDown; } private set { _cmdPreviewKeyDown = value; } }
        public RelayCommand<System.Windows.Input.KeyEventArgs> cmdKeyDown { get { return _cmdKeyDown; } private set { _cmdKeyDown = value; } }
        public RelayCommand<System.Windows.Input.KeyEventArgs> cmdKeyDownIndentDetail { get { return _cmdKeyDownIndentDetail; } private set { _cmdKeyDownIndentDetail = value; } }
        public RelayCommand<System.Windows.RoutedEventArgs> cmdGotFocus { get { return _cmdGotFocus; } private set { _cmdGotFocus = value; } }

        #endregion VariableInitialization

        #region SubmitDocLogic
        /// <summary>
        /// Needs an action to be chosen (ActionId not null and not 0). The revert action also needs
        /// a workflow. The method builds one or two activity records and sends them all in one call
        /// to AgentCommon.WorkFlowActivityInsert. WorkFlowActivityInsertCompleted receives the
        /// result.
        /// </summary>
        void oncmdSubmitDoc(object obj)
        {
            try
            {
                if (ActionId != null && ActionId != 0)
                {
                    // Revert is the only action whose workflow is checked here. The pending record
                    // built below takes its WorkFlowId from this selection.
                    if (ActionId == Common.CommonHardCodeFunctions.GetRevertStatus() && (WorkFlowId == null || WorkFlowId == 0))
                    {
                        commonStatic.MessageBoxInformation("Select WorkFlow");
                    }
                    else
                    {
                        // Ends up holding one record for an ordinary action. It holds two records,
                        // submit then pending, for a reject, or for a revert whose current
                        // workflow is the beginning workflow.
                        ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityViewCol = new ObservableCollection<dbmlWorkFlowActivityView>();
                        dbmlWorkFlowActivityView objdbmlWorkFlowActivityViewForSubmit = new dbmlWorkFlowActivityView();
                        dbmlWorkFlowActivityView objdbmlWorkFlowActivityViewForPending = new dbmlWorkFlowActivityView();

                        // GeneralColl.CopyObject fills both records from the first entry of
                        // objdbmlWorkFlowActivityView. The fields assigned below then override
                        // what that call set, and fields not assigned keep the copied values.
                        GeneralColl<dbmlWorkFlowActivityView>.CopyObject(objdbmlWorkFlowActivityView.FirstOrDefault(), objdbmlWorkFlowActivityViewForSubmit);
                        GeneralColl<dbmlWorkFlowActivityView>.CopyObject(objdbmlWorkFlowActivityView.FirstOrDefault(), objdbmlWorkFlowActivityViewForPending);



                        // Takes the two-record path for a reject, or for a revert whose current
                        // activity's WorkFlowId matches the workflow flagged beginWorkFlow. For
                        // example, if the beginning workflow is 5 and the current activity's
                        // workflow is 5, a revert comes here. If the current workflow is 7, the
                        // revert takes the single-record path.
                        if (ActionId == Common.CommonHardCodeFunctions.GetRejectStatus() ||
                            (ActionId == Common.CommonHardCodeFunctions.GetRevertStatus() &&
                             objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId ==
                             objdbmlWorkFlow.Where(a => a.beginWorkFlow == true).FirstOrDefault().WorkFlowId))
                        {
                            // Identifiers are reset to 0 so the new record does not carry the
                            // current activity's WorkFlowActivityId and AuditId.
                            objdbmlWorkFlowActivityViewForSubmit.WorkFlowActivityId = 0;
                            objdbmlWorkFlowActivityViewForSubmit.AuditId = 0;
                            objdbmlWorkFlowActivityViewForSubmit.OfficeId = SecurityInfoClient.OfficeId;
                            objdbmlWorkFlowActivityViewForSubmit.ActivityPropId = Common.CommonHardCodeFunctions.GetSubmitActivityId();
                            objdbmlWorkFlowActivityViewForSubmit.StatusWorkflowId = WorkFlowId;
                            objdbmlWorkFlowActivityViewForSubmit.StatusPropertyId = ActionId.Value;
                            // In this branch the submit record is inactive. The pending record
                            // built next is the one with Active set to true.
                            objdbmlWorkFlowActivityViewForSubmit.Active = false;
                            objdbmlWorkFlowActivityViewForSubmit.UserId = SecurityInfoClient.UserId;
                            objdbmlWorkFlowActivityViewForSubmit.Remark = Remark;

                            objdbmlWorkFlowActivityViewForPending.WorkFlowActivityId = 0;
                            objdbmlWorkFlowActivityViewForPending.AuditId = 0;
                            objdbmlWorkFlowActivityViewForPending.OfficeId = SecurityInfoClient.OfficeId;
                            objdbmlWorkFlowActivityViewForPending.ActivityPropId = Common.CommonHardCodeFunctions.GetPendingActivityId();
                            // WorkFlowId is only checked at the top for the revert action. For a
                            // reject with no workflow chosen, .Value throws here, and the catch
                            // block below shows the error.
                            objdbmlWorkFlowActivityViewForPending.WorkFlowId = WorkFlowId.Value;
                            objdbmlWorkFlowActivityViewForPending.StatusWorkflowId = WorkFlowId;
                            // A revert gets the revert-pending status. A reject gets the plain
                            // pending status.
                            if (ActionId == Common.CommonHardCodeFunctions.GetRevertStatus())
                                objdbmlWorkFlowActivityViewForPending.StatusPropertyId = Common.CommonHardCodeFunctions.GetRevertPendingStatus();
                            else
                                objdbmlWorkFlowActivityViewForPending.StatusPropertyId = Common.CommonHardCodeFunctions.GetPendingStatus();
                            objdbmlWorkFlowActivityViewForPending.Active = true;
                            // The current user is stored as PriorUserId, and UserId is set to 0
                            // rather than to the current user.
                            objdbmlWorkFlowActivityViewForPending.PriorUserId = SecurityInfoClient.UserId;
                            objdbmlWorkFlowActivityViewForPending.UserId = 0;
                            objdbmlWorkFlowActivityViewForPending.Remark = Remark;
                            objdbmlWorkFlowActivityViewCol.Add(objdbmlWorkFlowActivityViewForSubmit);
                            objdbmlWorkFlowActivityViewCol.Add(objdbmlWorkFlowActivityViewForPending);

                        }
                        else
                        {
                            // Single-record path. StatusWorkflowId and WorkFlowId are not set
                            // here, so both keep the values copied from the current activity, and
                            // this record is the active one.
                            objdbmlWorkFlowActivityViewForSubmit.WorkFlowActivityId = 0;
                            objdbmlWorkFlowActivityViewForSubmit.AuditId = 0;
                            objdbmlWorkFlowActivityViewForSubmit.OfficeId = SecurityInfoClient.OfficeId;
                            objdbmlWorkFlowActivityViewForSubmit.ActivityPropId = Common.CommonHardCodeFunctions.GetSubmitActivityId();
                            objdbmlWorkFlowActivityViewForSubmit.StatusPropertyId = ActionId.Value;
                            objdbmlWorkFlowActivityViewForSubmit.Active = true;
                            objdbmlWorkFlowActivityViewForSubmit.UserId = SecurityInfoClient.UserId;
                            objdbmlWorkFlowActivityViewForSubmit.Remark = Remark;
                            objdbmlWorkFlowActivityViewCol.Add(objdbmlWorkFlowActivityViewForSubmit);
                        }



                        // Set before the asynchronous insert, so the field already holds "submit"
                        // by the time WorkFlowActivityInsertCompleted runs.
                        strSubmitOperation = "submit";
                        AgentCommon.WorkFlowActivityInsert(objdbmlWorkFlowActivityViewCol,
                                                           WorkFlowActivityInsertCompleted);
                    }
                }
                else
                {
                    commonStatic.MessageBoxInformation("Select Action");
                }
            }
            catch (Exception ex)
            {
                // Errors are shown in a message box with the assembly, class and method names and
                // the exception message. They are not rethrown, so the view stays open.
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                                                               MethodBase.GetCurrentMethod().ReflectedType.Name.
                                                                   ToString(),
                                                               MethodBase.GetCurrentMethod().Name.ToString(),
                                                               ex.Message.ToString());
            }
        }
        #endregion SubmitDocLogic


        #region LoadAndInitializeCommand
        /// <summary>
        /// Creates every command object the view binds to. The command properties stay null until
        /// this runs. It also reads the server date into objDateTime and calls
        /// GetVendorRegistrationRecord. An exception partway through leaves the later commands
        /// unassigned.
        /// </summary>
        public void InitializeCommands()
        {
            try
            {
                cmdAdd = new DelegateCommand<object>(oncmdAdd);
                cmdEdit = new DelegateCommand<object>(oncmdEdit);
                cmdDelete = new DelegateCommand<object>(oncmdDelete);
                cmdSave = new DelegateCommand<object>(oncmdSave);
                cmdSearch = new DelegateCommand<object>(oncmdSearch);
                cmdCancel = new DelegateCommand<object>(oncmdCancel);
                cmdAccept = new DelegateCommand<object>(oncmdAccept);
                cmdChangeStatus = new DelegateCommand<object>(oncmdChangeStatus);
                cmdSubmit = new DelegateCommand<object>(oncmdSubmit);
                cmdClose = new DelegateCommand<object>(oncmdClose);
                cmdSelectIndent = new DelegateCommand<object>(oncmdSelectIndent);
                cmducButtonControl = new RelayCommand<RoutedEventArgs>(oncmducButtonControl);
                cmducWorkFlow = new RelayCommand<RoutedEventArgs>(oncmducWorkFlow);
                cmdEditValueChangedFileNo = new RelayCommand<DevExpress.Xpf.Editors.EditValueChangedEventArgs>(oncmdEditValueChangedFileNo);
                cmducAttachment = new RelayCommand<object>(oncmducAttachment);
                cmdMouseDoubleClickSearch = new DelegateCommand<object>(oncmdMouseDoubleClickSearch);
                cmdGDLoadSearch = new RelayCommand<RoutedEventArgs>(oncmdGDLoadSearch);
                cmdGDLoadPop = new RelayCommand<RoutedEventArgs>(oncmdGDLoadPop);
                cmdSelectIndentDone = new DelegateCommand<object>(oncmdSelectIndentDone);
                cmdDocStatusChange = new DelegateCommand<object>(oncmdDocStatusChange);
                cmdSubmitDoc = new DelegateCommand<object>(oncmdSubmitDoc);
                cmdRCTabItemChanged = new RelayCommand<object>(oncmdRCTabItemChanged);
                cmdInitNewRow = new RelayCommand<DevExpress.Xpf.Grid.InitNewRowEventArgs>(oncmdInitNewRow);
                cmdHiddenEditor = new RelayCommand<DevExpress.Xpf.Grid.EditorEventArgs>(oncmdHiddenEditor);
                cmdValidateRow = new RelayCommand<DevExpress.Xpf.Grid.GridRowValidationEventArgs>(oncmdValidateRow);
                cmdPreviewKeyDown = new RelayCommand<System.Windows.Input.KeyEventArgs>(oncmdPreviewKeyDown);
                cmdGrdLoaded = new RelayCommand<object>(oncmdGrdLoaded);
                cmdGrdIndentDetailLoaded = new RelayCommand<object>(oncmdGrdIndentDetailLoaded);
                cmdKeyDown = new RelayCommand<System.Windows.Input.KeyEventArgs>(oncmdKeyDown);
                cmdKeyDownIndentDetail = new RelayCommand<System.Windows.Input.KeyEventArgs>(oncmdKeyDownIndentDetail);
                cmdGotFocus = new RelayCommand<System.Windows.RoutedEventArgs>(oncmdGotFocus);
                cmdRefreshMonth = new DelegateCommand<Object>(oncmdRefreshMonth);
                // The server date is read once here, after all commands are created.
                objDateTime = Agent.GetServerDate();
                GetVendorRegistrationRecord();
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                                                               MethodBase.GetCurrentMethod().ReflectedType.Name.
                                                                   ToString(),
                                                               MethodBase.GetCurrentMethod().Name.ToString(),
                                                               ex.Message.ToString());
            }
        }
        #endregion LoadAndInitializeCommand

        #region Grid

        /// <summary>
        /// The "as" cast gives null when the sender is not a GridControl. The handlers that check
        /// propGrd then do nothing.
        /// </summary>
        private void oncmdGrdLoaded(Object obj)
        {
            propGrd = obj as DevExpress.Xpf.Grid.GridControl;
        }
        private void oncmdGrdIndentDetailLoaded(Object obj)
        {
            propGrdIndentDetail = obj as DevExpress.Xpf.Grid.GridControl;
        }

        /// <summary>
        /// Acts only when the stored grid is grdReleaseOrderDetail. It sets blnGridStatus so that
        /// validation runs for rows entered from now on.
        /// </summary>
        private void oncmdInitNewRow(DevExpress.Xpf.Grid.InitNewRowEventArgs obj)
        {
            try
            {
                if (propGrd != null && propGrd.Name == "grdReleaseOrderDetail")
                {
                    blnGridStatus = true;

                    // In add mode every row is renumbered, with SrNo counting up from 1 and
                    // ReleaseOrderDetailId counting down from -1. For example, three rows get SrNo
                    // 1, 2, 3 and ids -1, -2, -3.
                    if (IsAddHeader == true)
                    {
                        int i = 1, j = -1;
                        foreach (dbmlReleaseOrderDetail drow in listReleaseOrderDetail)
                        {
                            dbmlReleaseOrderDetail rowdrow = drow;
                            rowdrow.SrNo = i;
                            rowdrow.ReleaseOrderDetailId = j;
                            i++;
                            j--;
                        }

                    }
                    else if (IsEditHeader == true)
                    {
                        // In edit mode rows keep their stored ids and only SrNo is renumbered.
                        // Rows whose id is 0 get an id one below the current minimum, so they
                        // never take a saved positive id.
                        int i = 1;
                        foreach (dbmlReleaseOrderDetail drow in listReleaseOrderDetail)
                        {
                            dbmlReleaseOrderDetail rowdrow = drow;
                            rowdrow.SrNo = i;
                            i++;
                            // This list is rebuilt for each outer row, but after the first pass no
                            // id is 0 any more, so later passes find nothing. With ids {10, 12, 0,
                            // 0}, the minimum is 0, so the first 0 becomes -1. The minimum is then
                            // -1, so the second 0 becomes -2.
                            List<dbmlReleaseOrderDetail> listlocIndentDetail1 =
                                                      listReleaseOrderDetail.Where(
                                                      a => a.ReleaseOrderDetailId == 0).ToList();
                            foreach (dbmlReleaseOrderDetail drow1 in listlocIndentDetail1)
                            {
                                // The minimum is read again for each row, which is what makes
                                // successive new rows get -1, -2, -3 and so on.
                                int minId = listReleaseOrderDetail.Min(md => md.ReleaseOrderDetailId);
                                if (Convert.ToInt32(minId) >= 0)
                                {
                                    drow1.ReleaseOrderDetailId = -1;
                                }
                                else
                                {
                                    drow1.ReleaseOrderDetailId = Convert.ToInt32(minId) - 1;
                                }
                                // Marks that a new row exists, so Escape in PreviewKeyDown may
                                // remove it.
                                blnEscap = true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                                                               MethodBase.GetCurrentMethod().ReflectedType.Name.
                                                                   ToString(),
                                                               MethodBase.GetCurrentMethod().Name.ToString(),
                                                               ex.Message.ToString());
            }
        }

        /// <summary>
        /// Checks fields in a fixed order: SrNo, GodownId, CommodityId, NoofBags, UOMId. The first
        /// failure shows a message, marks the row invalid, sets blnEscap, moves focus to that
        /// column and returns, so only one message appears per attempt. Rows that pass are then
        /// checked for a repeated godown and commodity pair.
        /// </summary>
        private void oncmdValidateRow(DevExpress.Xpf.Grid.GridRowValidationEventArgs obj)
        {
            try
            {
                if (blnGridStatus == true)
                {
                    int blnduplicatecommodity;
                    if (propGrd == null)
                        return;
                    if (obj != null)
                        propGrd = (DevExpress.Xpf.Grid.GridControl)obj.OriginalSource;

                    intRowHandle = propGrd.View.FocusedRowHandle;
                    var objReleaseOrderDetailRow = (dbmlReleaseOrderDetail)obj.Row;
                    // The row is remembered so that Escape can remove this row from
                    // listReleaseOrderDetail.
                    rowReleaseOrderDetail = (dbmlReleaseOrderDetail)obj.Row;
                    if (objReleaseOrderDetailRow != null)
                    {
                        // A null value and 0 both count as missing.
                        if (!objReleaseOrderDetailRow.SrNo.HasValue ||
                            objReleaseOrderDetailRow.SrNo == 0)
                        {
                            commonStatic.MessageBoxInformation("Please enter sr. no.");
                            obj.IsValid = false;
                            blnEscap = true;
                            SetFocusedGridColumn("SrNo");
                            return;
                        }
                        if (!objReleaseOrderDetailRow.GodownId.HasValue ||
                            objReleaseOrderDetailRow.GodownId == 0)
                        {
                            commonStatic.MessageBoxInformation("Please Select Godown ");
                            obj.IsValid = false;
                            blnEscap = true;
                            SetFocusedGridColumn("GodownId");
                            return;
                        }
                        if (!objReleaseOrderDetailRow.CommodityId.HasValue ||
                            objReleaseOrderDetailRow.CommodityId == 0)
                        {
                            commonStatic.MessageBoxInformation("Please Select Commodity");
                            obj.IsValid = false;
                            blnEscap = true;
                            SetFocusedGridColumn("CommodityId");
                            return;
                        }
                        if (!objReleaseOrderDetailRow.NoofBags.HasValue ||
                            objReleaseOrderDetailRow.NoofBags == 0)
                        {
                            commonStatic.MessageBoxInformation("Please enter No of Bags ");
                            obj.IsValid = false;
                            blnEscap = true;
                            SetFocusedGridColumn("NoofBags");
                            return;
                        }
                        if (!objReleaseOrderDetailRow.UOMId.HasValue ||
                            objReleaseOrderDetailRow.UOMId == 0)
                        {
                            commonStatic.MessageBoxInformation("Please Select Unit ");
                            obj.IsValid = false;
                            blnEscap = true;
                            SetFocusedGridColumn("UOMId");
                            return;
                        }

                        // listGlobalReleaseOrderDetail is refreshed from the grid's list, so the
                        // count below includes the row being validated.
                        GeneralColl<dbmlReleaseOrderDetail>.CopyCollection(listReleaseOrderDetail,listGlobalReleaseOrderDetail);

                        if (listGlobalReleaseOrderDetail != null)
                        {
                            // The threshold is more than 1 because the row itself is counted. For
                            // example, two rows with godown 3 and commodity 8 give a count of 2,
                            // so the row is rejected.
                            blnduplicatecommodity = listGlobalReleaseOrderDetail.Where(a => a.GodownId == objReleaseOrderDetailRow.GodownId && a.CommodityId == objReleaseOrderDetailRow.CommodityId).Count();
                            if (blnduplicatecommodity > 1)
                            {
                                commonStatic.MessageBoxInformation("The Godown and Commodity already exists. ");
                                obj.IsValid = false;
                                blnEscap = true;
                                SetFocusedGridColumn("GodownId");
                                return;
                            }
                        }

                    }
                    else
                    {
                        // A null row clears blnEscap, so Escape will not try to remove anything.
                        blnEscap = false;
                    }

                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                                                               MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                                                               MethodBase.GetCurrentMethod().Name.ToString(),
                                                               ex.Message.ToString());
            }
        }

        /// <summary>
        /// Escape drops the invalid row, F5 reloads lookups, Enter on the last 'Remark' column commits editing
        /// </summary>
        private void oncmdPreviewKeyDown(System.Windows.Input.KeyEventArgs obj)
        {
            // Each key branch first checks that propGrd is set and has the right name, so key
            // presses on other grids are ignored.
            try
            {
                if (obj == null)
                {
                    return;
                }
                // Escape only removes a row on the detail grid, in add or edit mode, and when
                // blnEscap has been set by a new row or a failed validation.
                if (obj.Key == System.Windows.Input.Key.Escape)
                {
                    if (propGrd != null && propGrd.Name == "grdReleaseOrderDetail")
                    {
                        if (IsAddHeader == true || IsEditHeader == true)
                        {
                            if (blnEscap == true)
                            {

                                // After the remembered row is removed, the list passes through
                                // listGlobalReleaseOrderDetail into a new collection object, and
                                // SrNo is renumbered from 1. For example, removing the second of
                                // three rows leaves SrNo 1, 2.
                                if (rowReleaseOrderDetail != null)
                                {
                                    blnEscap = false;
                                    // Both flags are cleared, so validation and Escape removal
                                    // stay off until the next new row sets them again.
                                    blnGridStatus = false;
                                    listReleaseOrderDetail.Remove(rowReleaseOrderDetail);
                                    GeneralColl<dbmlReleaseOrderDetail>.CopyCollection(listReleaseOrderDetail, listGlobalReleaseOrderDetail);
                                    listReleaseOrderDetail = new ObservableCollection<dbmlReleaseOrderDetail>();
                                    GeneralColl<dbmlReleaseOrderDetail>.CopyCollection(listGlobalReleaseOrderDetail, listReleaseOrderDetail);

                                    int i = 1;
                                    foreach (dbmlReleaseOrderDetail drow in listReleaseOrderDetail)
                                    {
                                        drow.SrNo = i;
                                        i++;
                                    }
                                }
                            }
                        }
                    }

                }
                else if (obj.Key == System.Windows.Input.Key.F5)
                {
                    // F5 asks the service again for the lookup list that feeds the focused column.
                    // The matching Completed callback receives the result.
                    if (propGrd != null && propGrd.View != null && propGrd.Name == "grdReleaseOrderDetail")
                    {

                        if (propGrd.CurrentColumn == propGrd.Columns["CommodityId"])
                        {
                            Agent.CommodityGetAll(CommodityGetAllCompleted);
                        }
                        if (propGrd.CurrentColumn == propGrd.Columns["GodownId"])
                        {
                            Agent.GodownGetAll(GodownGetAllCompleted);
                        }
                        if (propGrd.CurrentColumn == propGrd.Columns["UOMId"])
                        {
                            Agent.UOMGetAll(UOMGetAllCompleted);
                        }
                    }
                    // The monthly detail grid has its own lookups, for category and scheme. The
                    // scheme lookup is filtered by a fixed scheme property id.
                    if (propGrd != null && propGrd.View != null && propGrd.Name == "grdReleaseOrderMonthlyDetail")
                    {
                        if (propGrd.CurrentColumn == propGrd.Columns["CategoryId"])
                        {
                            CommodityCategory();
                        }
                        if (propGrd.CurrentColumn == propGrd.Columns["SchemeId"])
                        {
                            Agent.DistinctSchemeCategoryGetBySchemePropertyId(Common.CommonHardCodeFunctions.GetSelfSchemeCategoryPropertyId(), DistinctSchemeCategoryGetBySchemePropertyIdCompleted);
                        }
                    }
                }


                // This is a separate if, not an else-if, so Return is checked whatever the other
                // branches did.
                if (obj.Key == System.Windows.Input.Key.Return)
                {
                    if (propGrd != null && propGrd.Name == "grdReleaseOrderDetail" && propGrd.View != null)
                    {
                        if (propGrd.CurrentColumn == propGrd.Columns["Remark"])
                        {
                            // Editing is committed only from the Remark column of the last visible
                            // row. For example, with 4 visible rows that is row handle 3.
                            if (propGrd.View.FocusedRowHandle == propGrd.VisibleRowCount - 1)
                            {
                                propGrd.View.CommitEditing(true, true);
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                                                               MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                                                               MethodBase.GetCurrentMethod().Name.ToString(),
                                                               ex.Message.ToString());
            }
        }

        /// <summary>
        /// Runs when a grid cell editor closes. It returns at once when no grid has been stored or
        /// there is no event data, and otherwise only reads the edited row of the detail grid.
        /// </summary>
        private void oncmdHiddenEditor(DevExpress.Xpf.Grid.EditorEventArgs obj)
        {
            try
            {
                if (propGrd == null || obj == null)
                {
                    return;
                }
                if (propGrd != null && propGrd.Name == "grdReleaseOrderDetail")
                {
                    dbmlReleaseOrderDetail objGridRow = new dbmlReleaseOrderDetail();
                    objGridRow = (dbmlReleaseOrderDetail)obj.Row;
                    if (objGridRow != null && rowReleaseOrder != null)
                    {


                    }
                }
            }
            catch (Exception ex)
            {
                // As in the other handlers, an exception here is shown in a message box and not
                // rethrown.
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                                                               MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                                                               MethodBase.GetCurrentMethod().Name.ToString(),
                                                               ex.Message.ToString());
            }
        }


        #endregion Grid
    }
}
