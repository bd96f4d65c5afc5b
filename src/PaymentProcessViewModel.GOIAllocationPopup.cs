/*
 * Fills and shows a popup of GOI allocation rows for a payment process, and submits the document's
 * workflow action as workflow activity rows. It also wires every command of the view model to its
 * handler, requests lookup data, reloads a lookup named by a string key, and clears the payment
 * details when an edited header value changes. The popup view is captured when its grid loads and
 * must be captured before it can be shown or hidden. Several steps read shared state of the view
 * model, above all IsAddHeader, IsEditHeader, rowPaymentProcess and the detail lists.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using CommodityModule.ChildWindow;
using Common;
using Common.ServiceAgent;
using Common.ServiceAgent.CommodityWCFAgent;
using Common.ServiceAgent.CommonWCFAgent;
using Common.ServiceAgent.MasterWCFAgent;
using Common.SmartePDSService;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Prism.ViewModel;

namespace CommodityModule.ViewModels
{
    public partial class PaymentProcessViewModel : VMbase, IConfirmNavigationRequest, INavigationAware
    {
        /// <summary>
        ///  A show return function to provide work flow.
        /// </summary>
        /// <param name="obj">A arguement pass document service</param>
        private void oncmdSubmitDoc(object obj)
        {
            // Any exception below, including a null dereference in the workflow lookup, is caught
            // and shown as a message, and no rows are inserted.
            try
            {
                // Null and zero both count as no action chosen, and they fall to the "Select
                // Action" message in the else branch.
                if (!(ActionId == null || ActionId == 0))
                {
                    // A revert needs a target workflow, so without one the user is told and
                    // nothing is inserted.
                    if (ActionId == CommonHardCodeFunctions.GetRevertStatus()
                        && (WorkFlowId == null || WorkFlowId == 0))
                    {
                        commonStatic.MessageBoxInformation("Select WorkFlow");
                        return;
                    }


                    // Rows go into this collection in insert order, which is the submit row first
                    // and then the pending row when there is one. They are sent together in a
                    // single insert call.
                    ObservableCollection<dbmlWorkFlowActivityView> objIns = new ObservableCollection<dbmlWorkFlowActivityView>();
                    // Both rows start as copies of the first current activity row, so they carry
                    // the document's copied fields and only the fields set below differ.
                    dbmlWorkFlowActivityView objSubmitRow = new dbmlWorkFlowActivityView();
                    dbmlWorkFlowActivityView objPendingRow = new dbmlWorkFlowActivityView();
                    // Parent Row details to be Submit Row
                    GeneralColl<dbmlWorkFlowActivityView>.CopyObject(objdbmlWorkFlowActivityView
                        .FirstOrDefault<dbmlWorkFlowActivityView>(), objSubmitRow);
                    // Parent Row details to be Pending Row
                    GeneralColl<dbmlWorkFlowActivityView>.CopyObject(objdbmlWorkFlowActivityView
                        .FirstOrDefault<dbmlWorkFlowActivityView>(), objPendingRow);

                    // A two-row submit, made of a closed submit row and an active pending row for
                    // the chosen workflow, happens on revert. It also happens when the action is
                    // not a reject, a workflow is chosen, and the current workflow id differs from
                    // the chosen workflow's row in objdbmlWorkFlow. Any other case writes a single active submit row. The
                    // Where(...).FirstOrDefault() assumes a matching workflow exists; if none
                    // does, the null dereference is caught below and shown as a message.
                    if ((ActionId != CommonHardCodeFunctions.GetRejectStatus()
                        && WorkFlowId != null
                        && objdbmlWorkFlowActivityView.FirstOrDefault<dbmlWorkFlowActivityView>().WorkFlowId != objdbmlWorkFlow.Where
                        (a => a.WorkFlowId == WorkFlowId).FirstOrDefault<dbmlWorkFlow>().WorkFlowId)
                        || ActionId == CommonHardCodeFunctions.GetRevertStatus())
                    {
                        //Submit Entry
                        objSubmitRow.WorkFlowActivityId = 0;
                        // Overwrites the ids copied from the parent row with zero.
                        objSubmitRow.AuditId = 0;
                        objSubmitRow.OfficeId = SecurityInfoClient.OfficeId;
                        objSubmitRow.ActivityPropId = CommonHardCodeFunctions.GetSubmitActivityId();
                        // The submit row keeps the copied WorkFlowId and records the chosen
                        // workflow only as its status workflow.
                        objSubmitRow.StatusWorkflowId = WorkFlowId;
                        objSubmitRow.StatusPropertyId = (int)ActionId;
                        // The submit row is written inactive, so in this branch the pending row is
                        // the only active one.
                        objSubmitRow.Active = false;
                        objSubmitRow.UserId = SecurityInfoClient.UserId;
                        objSubmitRow.Remark = Remark;

                        //Pending Entry
                        objPendingRow.WorkFlowActivityId = 0;
                        objPendingRow.AuditId = 0;
                        objPendingRow.OfficeId = SecurityInfoClient.OfficeId;
                        objPendingRow.ActivityPropId = CommonHardCodeFunctions.GetPendingActivityId();
                        // WorkFlowId cannot be null here, because the revert path returned earlier
                        // when it was null or zero and the other path tests it for null.
                        objPendingRow.WorkFlowId = (int)WorkFlowId;
                        objPendingRow.StatusWorkflowId = WorkFlowId;

                        // The pending status depends on the action: a revert gets the revert
                        // pending status and any other action gets the normal pending status.
                        if (ActionId == CommonHardCodeFunctions.GetRevertStatus())
                        {
                            objPendingRow.StatusPropertyId = CommonHardCodeFunctions.GetRevertPendingStatus();
                        }
                        else
                        {
                            objPendingRow.StatusPropertyId = CommonHardCodeFunctions.GetPendingStatus();
                        }

                        objPendingRow.Active = true;
                        // Records the current user as the prior user, while UserId on the pending
                        // row is set to 0.
                        objPendingRow.PriorUserId = SecurityInfoClient.UserId;
                        objPendingRow.UserId = 0;
                        objPendingRow.Remark = Remark;

                        objIns.Add(objSubmitRow);
                        objIns.Add(objPendingRow);
                    }
                    else
                    {
                        //Submit Entry
                        objSubmitRow.WorkFlowActivityId = 0;
                        objSubmitRow.AuditId = 0;
                        objSubmitRow.OfficeId = SecurityInfoClient.OfficeId;
                        objSubmitRow.ActivityPropId = CommonHardCodeFunctions.GetSubmitActivityId();
                        // In this branch the submit row keeps the copied WorkFlowId and
                        // StatusWorkflowId. It is the single active row written.
                        objSubmitRow.StatusPropertyId = (int)ActionId;
                        objSubmitRow.Active = true;
                        objSubmitRow.UserId = SecurityInfoClient.UserId;
                        objSubmitRow.Remark = Remark;

                        objIns.Add(objSubmitRow);
                    }
                    strSubmitOperation = "submit";
                    // Sends the one or two rows in one call, and the result is handled in
                    // WorkFlowActivityInsertCompleted.
                    AgentCommon.WorkFlowActivityInsert(objIns, WorkFlowActivityInsertCompleted);
                }
                else
                {
                    commonStatic.MessageBoxInformation("Select Action");
                    return;
                }

            }
            catch (Exception ex)
            {
                // The report names the executing assembly, the declaring class, this method and
                // the exception message.
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        #region Command Event

        /// <summary>
        /// All Event intialisation here
        /// </summary>
        public void InitializeCommands()
        {

            // Must run before the view binds to these properties, since each command property is
            // null until it is assigned here.
            try
            {
                // Commands with an object parameter use Prism DelegateCommand and mostly serve
                // buttons and lookups.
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
                cmdGetGOIAllocation = new DelegateCommand<object>(oncmdGetGOIAllocation);
                cmdOK = new DelegateCommand<object>(oncmdOK);

                // Commands that receive typed event arguments from the view use MvvmLight
                // RelayCommand<T>.
                cmducButtonControl = new RelayCommand<object>(oncmducButtonControl);
                cmducWorkFlow = new RelayCommand<RoutedEventArgs>(oncmducWorkFlow);
                cmdRCTabItemChanged = new RelayCommand<object>(oncmdRCTabItemChanged);
                cmducAttachment = new RelayCommand<object>(oncmducAttachment);

                cmdRefreshlkp = new DelegateCommand<object>(oncmdRefreshlkp);
                cmdMouseDoubleClickSearch = new DelegateCommand<object>(oncmdMouseDoubleClickSearch);

                cmdGDLoadSearch = new RelayCommand<RoutedEventArgs>(oncmdGDLoadSearch);
                cmdGDLoadPop = new RelayCommand<RoutedEventArgs>(oncmdGDLoadPop);

                cmdEditValueChanged = new RelayCommand<EditValueChangedEventArgs>(oncmdEditValueChanged);

                #region GlobalShowReturn
                // cmdSubmitDoc routes to oncmdSubmitDoc above, which builds and inserts the
                // workflow activity rows.
                cmdDocStatusChange = new DelegateCommand<object>(oncmdDocStatusChange);
                cmdSubmitDoc = new DelegateCommand<object>(oncmdSubmitDoc);
                #endregion

                cmdEditValueChangedFileNo = new RelayCommand<EditValueChangedEventArgs>(oncmdEditValueChangedFileNo);

                cmdKeyDown = new RelayCommand<KeyEventArgs>(oncmdKeyDown);

                cmdEditPO = new DelegateCommand<object>(oncmdEditPO);
                cmdSavePO = new DelegateCommand<object>(oncmdSavePO);
                cmdCancelPO = new DelegateCommand<object>(oncmdCancelPO);

                cmdEditPayRef = new DelegateCommand<object>(oncmdEditPayRef);
                cmdSavePayRef = new DelegateCommand<object>(oncmdSavePayRef);
                cmdCancelPayRef = new DelegateCommand<object>(oncmdCancelPayRef);

                cmdInitNewRow = new RelayCommand<InitNewRowEventArgs>(oncmdInitNewRow);
                cmdHiddenEditor = new RelayCommand<EditorEventArgs>(oncmdHiddenEditor);
                cmdValidateRow = new RelayCommand<GridRowValidationEventArgs>(oncmdValidateRow);
                cmdPreviewKeyDown = new RelayCommand<KeyEventArgs>(oncmdPreviewKeyDown);
                cmdGrdLoaded = new RelayCommand<object>(oncmdGrdLoaded);

                cmdEditValueChangedScheme = new RelayCommand<EditValueChangedEventArgs>(oncmdEditValueChangedScheme);

                cmdHiddenEditorPayReference = new RelayCommand<EditorEventArgs>(oncmdHiddenEditorPayReference);
                cmdValidateRowPayRef = new RelayCommand<GridRowValidationEventArgs>(oncmdValidateRowPayRef);
                cmdPreviewKeyDownPayRefe = new RelayCommand<KeyEventArgs>(oncmdPreviewKeyDownPayRefe);
                cmdGrdLoadedPayRefe = new RelayCommand<object>(oncmdGrdLoadedPayRefe);

                cmdGrdLoadedPayOrder = new RelayCommand<object>(oncmdGrdLoadedPayOrder);
                cmdValidateRowPayOder = new RelayCommand<GridRowValidationEventArgs>(oncmdValidateRowPayOder);

                // The server date is read synchronously and stored before the lookups below are
                // requested.
                objDateTime = Agent.GetServerDate();

                // These three lookups take callbacks, so their data comes back in the Completed
                // methods, not before this method returns.
                Agent.UOMGetAll(UOMGetAllCompleted);
                // Requests properties by the payment-mode property type id.
                Agent.PropertiesGetByPropertyTypeId(CommonHardCodeFunctions.GetPaymentModePropertyId(), PropertiesGetByPropertyTypeCompleted);
                Agent.AuthorityOrderGetAll(AuthorityOrderGetAllCompleted);

            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion

        #region Event Command

        /// <summary>
        /// A show return function to refresh.
        /// </summary>
        /// <param name="obj">A arguement pass document service</param>
        private void oncmdRefreshlkp(object obj)
        {
            try
            {

                // A null parameter throws here, and the exception is caught and shown as a
                // message.
                Type type = obj.GetType();
                // Only string parameters are handled, and a parameter of any other type does
                // nothing.
                if (type.Name == "String")
                {
                    // Each key is tested on its own. For example, "lkpGOI" reloads through
                    // PropertyGetByPropertyTypeId, and a string that matches no key reloads
                    // nothing.
                    if (obj.ToString() == "lkpSchme")
                    {
                        BusinessProcessWise();
                    }
                    if (obj.ToString() == "lkpPaymentType")
                    {
                        PropertyGetByPropertyTypeIdPaymentType();
                    }
                    if (obj.ToString() == "lkpPaymentMode")
                    {
                        PropertyGetByPropertyTypeIdPaymentMode();
                    }
                    if (obj.ToString() == "lkpVender")
                    {
                        VendorRegistrationViewGetAll();
                    }
                    if (obj.ToString() == "lkpGOI")
                    {
                        PropertyGetByPropertyTypeId();
                    }
                }

            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion

        private void oncmdEditValueChanged(EditValueChangedEventArgs e)
        {
            try
            {
                // Changes made outside add or edit header mode leave the details untouched.
                if (IsAddHeader || IsEditHeader)
                {
                    if (e.NewValue != e.OldValue)
                    {
                        // Replaces the detail list with a new empty collection, which drops the
                        // details chosen under the previous value.
                        listPaymentProcessDetail = new ObservableCollection<dbmlPaymentProcessDetail>();
                    }
                }

            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        #region Pop up window
        /// <summary>
        /// Backing fields for the popup commands, which are set only through the private setters,
        /// in InitializeCommands.
        /// </summary>
        ICommand _cmdOK, _cmdGetGOIAllocation;
        RelayCommand<RoutedEventArgs> _cmdGDLoadPop;
        public ICommand cmdOK
        {
            get { return _cmdOK; }
            private set { _cmdOK = value; }
        }
        public ICommand cmdGetGOIAllocation
        {
            get { return _cmdGetGOIAllocation; }
            private set { _cmdGetGOIAllocation = value; }
        }

        public RelayCommand<RoutedEventArgs> cmdGDLoadPop
        {
            get { return _cmdGDLoadPop; }
            private set { _cmdGDLoadPop = value; }
        }
        /// <summary>
        /// Captures the popup view from the loaded event's source once, and later loads keep the
        /// first instance. If the source is not a PaymentProcessGOIPopUpWindowView, the cast
        /// throws, since this method has no catch.
        /// </summary>
        private void oncmdGDLoadPop(RoutedEventArgs obj)
        {
            if (obj != null)
            {
                if (objPaymentProcessGOIPopUpWindowView == null)
                {
                    objPaymentProcessGOIPopUpWindowView = (PaymentProcessGOIPopUpWindowView)obj.OriginalSource;
                }
            }
        }
        /// <summary>
        /// Relies on oncmdGDLoadPop having stored the popup view. If it is still null, the call
        /// throws and the error is shown through the catch below.
        /// </summary>
        private void ShowPopUpWindow(bool blnShow)
        {
            try
            {
                if (blnShow)
                {
                    objPaymentProcessGOIPopUpWindowView.ShowHandlerDialog();
                }
                else
                {
                    objPaymentProcessGOIPopUpWindowView.HideHandlerDialog();
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Runs only in add or edit header mode and only when CheckValidate(false, true) passes. It
        /// loads the allocation rows, marks the rows already used by this payment process, enables
        /// editing and shows the popup.
        /// </summary>
        private void oncmdGetGOIAllocation(object obj)
        {
            try
            {
                //Valid GOI Allocation type
                if (IsAddHeader || IsEditHeader)
                {
                    if (CheckValidate(false, true))
                    {
                        // Synchronous fetch keyed by the header's GOI allocation type, scheme
                        // category, the server date and the payment process id.
                        returndbmlGOIAllocationPaymentProcessView objreturndbmlGOIAllocationPaymentProcessView = AgentCommodity
                            .GOIAllocationPaymentProcessViewGetByAllocationTypeIdRefDate(rowPaymentProcess.GOIAllocationTypeId,
                            rowPaymentProcess.SchemeCategotyId, ServerDate, rowPaymentProcess.PaymentProcessId);

                        // Only a StatusId of 1 replaces the list, and any other status keeps
                        // whatever list was loaded before.
                        if (objreturndbmlGOIAllocationPaymentProcessView.objdbmlStatus.StatusId == 1)
                        {
                            listGOIAllocationPaymentProcessView = new ObservableCollection<dbmlGOIAllocationPaymentProcessView>();
                            listGOIAllocationPaymentProcessView = objreturndbmlGOIAllocationPaymentProcessView.objGOIAllocationPaymentProcessView;
                        }

                        // In add mode, each allocation row whose id matches a row in the current
                        // detail list gets ZZSelect set, so earlier choices show as selected.
                        if (IsAddHeader)
                        {
                            if (listPaymentProcessDetail != null && listPaymentProcessDetail.Count > 0)
                            {
                                foreach (dbmlPaymentProcessDetail item in listPaymentProcessDetail)
                                {
                                    foreach (dbmlGOIAllocationPaymentProcessView varRow in listGOIAllocationPaymentProcessView.Where
                                        (i => i.GOIAllocationPaymentProcessViewId == item.GOIAllocationPaymentProcessViewId))
                                    {
                                        varRow.ZZSelect = true;
                                    }
                                }
                            }
                        }

                        // In edit mode, the rows matched from listGlobalCancelPaymentProcessDetail
                        // are selected, and the quantity already paid is added back to what is
                        // due. The row then shows the full amount that is open to this payment.
                        if (IsEditHeader)
                        {
                            if (listGlobalCancelPaymentProcessDetail != null && listGlobalCancelPaymentProcessDetail.Count > 0)
                            {
                                foreach (dbmlPaymentProcessDetail item in listGlobalCancelPaymentProcessDetail)
                                {
                                    foreach (dbmlGOIAllocationPaymentProcessView varRow in listGOIAllocationPaymentProcessView.Where
                                        (i => i.GOIAllocationPaymentProcessViewId == item.GOIAllocationPaymentProcessViewId))
                                    {
                                        varRow.ZZSelect = true;
                                        // Adds the first matching detail's PaymentQty to the due
                                        // quantity of the first view row with that id. For
                                        // example, a detail with PaymentQty 25 and a fetched
                                        // PaymentDueQty of 75 gives 100.
                                        varRow.PaymentDueQty = listGlobalCancelPaymentProcessDetail.FirstOrDefault
                                            (p => p.GOIAllocationPaymentProcessViewId == varRow.GOIAllocationPaymentProcessViewId).PaymentQty
                                            + listGOIAllocationPaymentProcessView.FirstOrDefault
                                            (v => v.GOIAllocationPaymentProcessViewId == item.GOIAllocationPaymentProcessViewId).PaymentDueQty;
                                    }
                                }
                            }
                        }

                        // Editing is switched on before the popup opens, so the grid is editable
                        // when it appears.
                        AllowEditingGOIPopup = true;
                        ShowPopUpWindow(true);
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        #endregion



    }
}
