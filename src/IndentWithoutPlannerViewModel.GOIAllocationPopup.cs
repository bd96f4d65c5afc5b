/*
 * Drives the GOI allocation popup, the indent detail grid and workflow submission for the indent
 * view model. InitializeCommands assigns the commands that the view binds to. Loaded events cache
 * the GridControl and the popup view, and later handlers use them. oncmdGetGOIAllocation requests
 * payment process and GOI allocation data from the service after header validation. oncmdOK turns
 * the selected allocation rows into indent detail rows, replacing any rows with the same category
 * and commodity, and then hides the popup. Row validation guards the detail grid, and
 * oncmdSubmitDoc builds one or two workflow activity records depending on the chosen action.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Regions;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using DevExpress.Xpf.Grid;
using Common;
using Common.SmartePDSService;
using DevExpress.Xpf.Editors;




namespace CommodityModule.ViewModels
{
    public partial class IndentWithoutPlannerViewModel : VMbase, IConfirmNavigationRequest, INavigationAware
    {

        #region commmand

        /// <summary>
        /// The generic RelayCommand properties receive DevExpress or WPF event arguments from the
        /// bound events. Their setters are private, so they can only be assigned inside this class,
        /// as InitializeCommands does for most of them.
        /// </summary>
        public RelayCommand<object> cmdGrdLoaded { get; private set; }
        public RelayCommand<InitNewRowEventArgs> cmdInitNewRow { get; private set; }
        public RelayCommand<GridRowValidationEventArgs> cmdValidateRow { get; private set; }
        public RelayCommand<EditValueChangedEventArgs> cmdEditValueChanged { get; private set; }
        public RelayCommand<EditorEventArgs> cmdHiddenEditor { get; private set; }
        public RelayCommand<FocusedRowChangedEventArgs> cmdFocusedRowChanged { get; private set; }
        public ICommand cmdMouseDoubleClickHOF { get; private set; }
        public ICommand cmdSchmeCategory { get; private set; }
        public RelayCommand<KeyEventArgs> cmdPreviewKeyDown { get; private set; }
        public ICommand cmdOK { get; private set; }
        public ICommand cmdGetGOIAllocation { get; private set; }
        public RelayCommand<RoutedEventArgs> cmdGDLoadPop { get; private set; }
        #endregion

        #region GetGOI

        /// <summary>
        /// Commad Function
        /// </summary>
        /// <param name="obj"></param>
        private void oncmdGDLoadPop(RoutedEventArgs obj)
        {
            // The popup view is taken from OriginalSource of the first Loaded event and then kept.
            // Later Loaded events do not replace it, because the null check below skips the
            // assignment.
            if (obj != null)
            {
                if (objIndentWithoutPlannerGOIPopUpWindowView == null)
                {
                    objIndentWithoutPlannerGOIPopUpWindowView = (CommodityModule.ChildWindow.IndentWithoutPlannerGOIPopUpWindowView)obj.OriginalSource;
                }
            }
        }
        /// <summary>
        /// Shows the cached popup when blnShow is true and hides it otherwise. If oncmdGDLoadPop
        /// has not yet cached the view, the call throws, and the catch reports it in a message box.
        /// </summary>
        private void ShowPopUpWindow(bool blnShow)
        {
            try
            {
                if (blnShow == true)
                {
                    objIndentWithoutPlannerGOIPopUpWindowView.ShowHandlerDialog();
                }
                else
                    objIndentWithoutPlannerGOIPopUpWindowView.HideHandlerDialog();
            }
            catch (Exception ex)
            {
                // Reports the assembly name, class name, method name and exception message, and
                // then swallows the exception. This same pattern ends every handler in this file.
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        /// <summary>
        /// Get GOI Allocation Details
        /// </summary>
        /// <param name="obj"></param>
        private void oncmdGetGOIAllocation(object obj)
        {
            try
            {
                // Allocation data is fetched only while a header is being added or edited.
                // CheckValidate must also pass with the arguments false and true, otherwise the
                // method does nothing.
                if (IsAddHeader || IsEditHeader)
                {
                    if (CheckValidate(false, true))
                    {
                        // 1225 for Payment Process
                        if (intBusinessProcessId == 1225)
                        {
                            // The payment process lookup is keyed by scheme, indent month and
                            // vendor registration, all read from the current header row. Its
                            // result comes back through
                            // PaymentProcessViewGetBySchemeIdMonthVendorIdCompleted.
                            AgentCommodity.PaymentProcessViewGetBySchemeIdMonthVendorId(Convert.ToInt32(objdbmlIndentVendorRow.SchemeId), Convert.ToDateTime(objdbmlIndentVendorRow.IndentMonth), Convert.ToInt32(objdbmlIndentVendorRow.VendorRegistrationId), PaymentProcessViewGetBySchemeIdMonthVendorIdCompleted);
                        }

                        // This call is issued on every validated path, whatever the business
                        // process. It is keyed by allocation type, scheme and indent month, and
                        // its result is handled by the passed completion method.
                        AgentCommodity.GOIAllocationPaymentProcessViewForIndentGetBySchemeIdAllocationTypeId(Convert.ToInt32(objdbmlIndentVendorRow.AllocationTypeId), Convert.ToInt32(objdbmlIndentVendorRow.SchemeId), Convert.ToDateTime(objdbmlIndentVendorRow.IndentMonth), GOIAllocationPaymentProcessViewForIndentGetBySchemeIdAllocationTypeIdComlpeted);

                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Commad Function
        /// </summary>
        /// <param name="obj"></param>
        private void oncmdOK(object obj)
        {
            try
            {
                // Serial numbers for the added detail rows start at 1 on every OK. For example, if
                // three allocation rows are present and only the first and third are selected, the
                // new rows get SrNo 1 and 2.
                int SrNo = 1;

                // When objdbmlIndentVendorDetail is null, listGlobalIndentVendorDetail is replaced
                // with a new empty collection before any rows are merged into it.
                if (objdbmlIndentVendorDetail == null)
                {
                    listGlobalIndentVendorDetail = new ObservableCollection<dbmlIndentVendorDetail>();
                }

                // With no allocation rows loaded, nothing is merged and the popup is shown instead
                // of closed.
                if (listGOIAllocationPaymentProcessView != null && listGOIAllocationPaymentProcessView.Count > 0)
                {
                    List<dbmlIndentVendorDetail> list;

                    if (listGlobalIndentVendorDetail != null)
                    {
                        if (listGlobalIndentVendorDetail.Count > 0)
                        {
                            // Every existing detail row that matches any allocation row on both
                            // CategoryId and CommodityId is removed first, whether or not that
                            // allocation row is selected. Each selection therefore replaces the
                            // earlier rows for those pairs.
                            foreach (var varRemove1 in listGOIAllocationPaymentProcessView)
                            {
                                // ToList copies the matches before the removal loop. Without the
                                // copy, removing items while enumerating the Where query over the
                                // same collection would throw.
                                list = listGlobalIndentVendorDetail.Where(x => x.CategoryId == varRemove1.CategoryId && x.CommodityId == varRemove1.CommodityId).ToList();
                                foreach (dbmlIndentVendorDetail row in list)
                                {
                                    listGlobalIndentVendorDetail.Remove(row);
                                }
                            }
                        }
                    }

                    foreach (var row1 in listGOIAllocationPaymentProcessView)
                    {
                        // Only rows ticked through ZZSelect become detail rows. The allocation
                        // row's business process and monthly allocation id are stored as LinkBPId
                        // and LinkDetailId.
                        if (row1.ZZSelect == true)
                        {
                            // CommodityId.Value throws when a selected row has no commodity, and
                            // the catch below then reports it. Amount is IndentDueQty times Rate;
                            // for example, 10 units at a rate of 25 give 250.
                            listGlobalIndentVendorDetail.Add(new dbmlIndentVendorDetail
                            {
                                LinkBPId = Convert.ToInt32(row1.BusinessProcessId),
                                LinkDetailId = row1.GOILinkCommodityLinkMonthyAllocationId,
                                CommodityId = row1.CommodityId.Value,
                                SchemeId = objdbmlIndentVendorRow.SchemeId,
                                CategoryId = row1.CategoryId,
                                UOMId = Convert.ToInt32(row1.UOMId),
                                Quantity = row1.IndentDueQty,
                                Rate = Convert.ToDecimal(row1.Rate),
                                Amount = Convert.ToDecimal(row1.IndentDueQty * row1.Rate),
                                SrNo = SrNo++
                            });
                        }
                    }

                    // After the merged list is passed to CopyCollection together with
                    // objdbmlIndentVendorDetail, grid editing is enabled and the popup is closed.
                    GeneralColl<dbmlIndentVendorDetail>.CopyCollection(listGlobalIndentVendorDetail, objdbmlIndentVendorDetail);
                    AllowGridEdit = true;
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

        #region other's

        public ICommand cmdRefreshlkp { get; private set; }
        #endregion

        #region Function

        /// <summary>
        /// Commad Function
        /// </summary>
        /// <param name="obj"></param>
        private void oncmdRefreshlkp(object obj)
        {
            try
            {
                // The parameter is a lookup key sent from the view. A null parameter makes GetType
                // throw, and the catch reports it.
                Type tblName = obj.GetType();

                // Only string parameters are handled; any other type is ignored. Each key is
                // tested independently, and a key that matches none of them reloads nothing.
                if (tblName.Name == "String")
                {
                    if (obj.ToString() == "lkpMonthYear")
                    {
                        CreateCalander();
                    }

                    if (obj.ToString() == "lkpVender")
                    {
                        GetVendorRegistrationRecord();
                    }
                    if (obj.ToString() == "lkpScheme")
                    {
                        BusinessProcessWise();
                    }
                    if (obj.ToString() == "lkpAllocationType")
                    {
                        PropertyGetByPropertyTypeId();
                    }
                    // This if has no braces, so only the PaymentStatusPropertyGetByPropertyTypeId
                    // call below the blank line depends on the lkpPaymentMode key.
                    if (obj.ToString() == "lkpPaymentMode")

                        PaymentStatusPropertyGetByPropertyTypeId();
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Commad Function
        /// </summary>
        /// <param name="obj"></param>
        private void oncmdGrdLoaded(object obj)
        {
            // The as cast leaves propGrd null when the sender is not a GridControl. Row validation
            // then returns at once without checking any rows.
            propGrd = obj as GridControl;
        }

        /// <summary>
        /// Commad Function
        /// </summary>
        /// <param name="obj"></param>
        private void OncmdValidateRow(GridRowValidationEventArgs obj)
        {
            try
            {
                if (obj != null)
                {
                    // Validation is skipped until the grid has been cached by the Loaded command.
                    if (propGrd == null)
                    {
                        return;
                    }

                    if (obj != null)
                    {
                        // Replaces the cached grid with the grid that raised this validation
                        // event.
                        propGrd = (GridControl)obj.OriginalSource;
                    }

                    dbmlIndentVendorDetail objdbmlIndentVendorDetailLocalRow = (dbmlIndentVendorDetail)obj.Row;
                    objdbmlIndentVendorDetailLocalRow = (dbmlIndentVendorDetail)obj.Row;

                    // The checks run in a fixed order: Category, Godown, Quantity, Rate, then the
                    // duplicate check. The first failure shows its message, focuses the matching
                    // column, marks the row invalid and returns, so the user sees only one message
                    // per attempt.
                    if (objdbmlIndentVendorDetailLocalRow.CategoryId == null)
                    {
                        commonStatic.MessageBoxInformation("Please enter Category.");
                        SetFocusedGridColumn("CategoryId");
                        obj.IsValid = false;
                        return;
                    }

                    if (objdbmlIndentVendorDetailLocalRow.GodownId == null)
                    {
                        commonStatic.MessageBoxInformation("Please enter Godown.");
                        SetFocusedGridColumn("GodownId");
                        obj.IsValid = false;
                        return;
                    }

                    if (objdbmlIndentVendorDetailLocalRow.Quantity == null)
                    {
                        commonStatic.MessageBoxInformation("Quantity should not be empty!");
                        SetFocusedGridColumn("Quantity");
                        obj.IsValid = false;
                        return;
                    }

                    if (objdbmlIndentVendorDetailLocalRow.Rate == null)
                    {
                        commonStatic.MessageBoxInformation("Rate should not be empty!");
                        SetFocusedGridColumn("Rate");
                        obj.IsValid = false;
                        return;
                    }


                    if (objdbmlIndentVendorDetail != null)
                    {
                        // Counts the rows in objdbmlIndentVendorDetail that share this row's
                        // category, commodity and godown. A count of one passes, for example the
                        // edited row itself if it is already in the collection. Two rows with
                        // category 3, commodity 7 and godown 2 give a count of 2, and the row is
                        // rejected.
                        int cnt = objdbmlIndentVendorDetail.Where(rec => rec.CategoryId == objdbmlIndentVendorDetailLocalRow.CategoryId && rec.CommodityId == objdbmlIndentVendorDetailLocalRow.CommodityId && rec.GodownId == objdbmlIndentVendorDetailLocalRow.GodownId).Count();
                        if (cnt > 1)
                        {
                            commonStatic.MessageBoxInformation("The Category , Commodity and Godown already exists. ");
                            obj.IsValid = false;
                            // For duplicates, focus goes to the commodity column rather than the
                            // category column.
                            SetFocusedGridColumn("CommodityId");
                            return;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion

        #region Grid Function
        /// <summary>
        /// Event Function 
        /// </summary>
        /// <param name="obj"></param>
        private void OnCmdFocusedRowChanged(FocusedRowChangedEventArgs obj)
        {
            try
            {


                int intOldLocalId = 0;
                int intNewLocalId = 0;
                // Both rows are cast to dbmlIndentVendorDetail, so a focused row of another type
                // throws here and is reported by the catch.
                dbmlIndentVendorDetail objdbmlIndentVendorDetailNewRow = (dbmlIndentVendorDetail)obj.NewRow;
                dbmlIndentVendorDetail objdbmlIndentVendorDetailOldRow = (dbmlIndentVendorDetail)obj.OldRow;
                objdbmlIndentVendorDetailNewRow = (dbmlIndentVendorDetail)(obj.NewRow);
                objdbmlIndentVendorDetailOldRow = (dbmlIndentVendorDetail)(obj.OldRow);


                if ((objdbmlIndentVendorDetailOldRow != null) && (objdbmlIndentVendorDetailOldRow != null))
                {
                    // Reads the IndentVendorDetailId of the row losing focus. It stays 0 when
                    // there was no previous row.
                    intOldLocalId = objdbmlIndentVendorDetailOldRow.IndentVendorDetailId;
                }

                if (objdbmlIndentVendorDetailNewRow != null)
                {
                    // Reads the id of the row gaining focus. It stays 0 when focus moves to no
                    // row.
                    intNewLocalId = objdbmlIndentVendorDetailNewRow.IndentVendorDetailId;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }


        #endregion

        #region WorkFlow

        void oncmdSubmitDoc(object obj)
        {
            ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityViewLog;
            try
            {
                // An action must be chosen before anything is built, and both null and 0 count as
                // not chosen.
                if (ActionId != null && ActionId != 0)
                {
                    // Because && binds tighter than ||, this reads as revert with a null workflow,
                    // or revert with workflow 0. Only the revert action requires a target
                    // workflow.
                    if (ActionId == Common.CommonHardCodeFunctions.GetRevertStatus() && WorkFlowId == null || ActionId == Common.CommonHardCodeFunctions.GetRevertStatus() && WorkFlowId == 0)
                    {
                        commonStatic.MessageBoxInformation("Select WorkFlow");
                    }
                    else
                    {
                        objdbmlWorkFlowActivityViewLog = new ObservableCollection<dbmlWorkFlowActivityView>();

                        dbmlWorkFlowActivityView objdbmlWorkFlowActivityViewSubmit = new dbmlWorkFlowActivityView();
                        dbmlWorkFlowActivityView objdbmlWorkFlowActivityViewPending = new dbmlWorkFlowActivityView();

                        // Both new records start as copies of the first current activity view, and
                        // only the fields set below are changed.
                        GeneralColl<dbmlWorkFlowActivityView>.CopyObject(objdbmlWorkFlowActivityView.Cast<dbmlWorkFlowActivityView>().FirstOrDefault(), objdbmlWorkFlowActivityViewSubmit);
                        GeneralColl<dbmlWorkFlowActivityView>.CopyObject(objdbmlWorkFlowActivityView.Cast<dbmlWorkFlowActivityView>().FirstOrDefault(), objdbmlWorkFlowActivityViewPending);

                        // Takes the two-record path for a reject when the current workflow is not
                        // the init-type workflow, and for every revert. A reject on the init-type
                        // workflow falls through to the single-record path. If no init-type
                        // workflow exists, reading WorkFlowId here throws, and the catch reports
                        // it.
                        if (ActionId == Common.CommonHardCodeFunctions.GetRejectStatus() && objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId != objdbmlWorkFlow.Where(y => y.IsInitType == true).FirstOrDefault().WorkFlowId
                           || ActionId == Common.CommonHardCodeFunctions.GetRevertStatus()
                            )
                        {
                            objdbmlWorkFlowActivityViewSubmit.WorkFlowActivityId = 0;
                            objdbmlWorkFlowActivityViewSubmit.AuditId = 0;
                            objdbmlWorkFlowActivityViewSubmit.OfficeId = SecurityInfoClient.OfficeId;
                            objdbmlWorkFlowActivityViewSubmit.ActivityPropId = Common.CommonHardCodeFunctions.GetSubmitActivityId();
                            objdbmlWorkFlowActivityViewSubmit.StatusWorkflowId = WorkFlowId;
                            objdbmlWorkFlowActivityViewSubmit.StatusPropertyId = Convert.ToInt32(ActionId);
                            // On the two-record path the submit entry is stored inactive. The
                            // following pending entry carries the activity forward to the target
                            // WorkFlowId.
                            objdbmlWorkFlowActivityViewSubmit.Active = false;
                            objdbmlWorkFlowActivityViewSubmit.UserId = SecurityInfoClient.UserId;
                            objdbmlWorkFlowActivityViewSubmit.Remark = Remark;

                            objdbmlWorkFlowActivityViewPending.WorkFlowActivityId = 0;
                            objdbmlWorkFlowActivityViewPending.AuditId = 0;
                            objdbmlWorkFlowActivityViewPending.OfficeId = SecurityInfoClient.OfficeId;
                            objdbmlWorkFlowActivityViewPending.ActivityPropId = Common.CommonHardCodeFunctions.GetPendingActivityId();
                            objdbmlWorkFlowActivityViewPending.WorkFlowId = Convert.ToInt32(WorkFlowId);
                            objdbmlWorkFlowActivityViewPending.StatusWorkflowId = WorkFlowId;
                            // A revert creates a revert-pending status; a reject creates the
                            // normal pending status.
                            if (ActionId == Common.CommonHardCodeFunctions.GetRevertStatus())
                            {
                                objdbmlWorkFlowActivityViewPending.StatusPropertyId = Common.CommonHardCodeFunctions.GetRevertPendingStatus();
                            }
                            else
                                objdbmlWorkFlowActivityViewPending.StatusPropertyId = Common.CommonHardCodeFunctions.GetPendingStatus();
                            objdbmlWorkFlowActivityViewPending.Active = true;
                            // The pending entry records the current user as the prior user, and
                            // its UserId is 0.
                            objdbmlWorkFlowActivityViewPending.PriorUserId = SecurityInfoClient.UserId;
                            objdbmlWorkFlowActivityViewPending.UserId = 0;
                            objdbmlWorkFlowActivityViewPending.Remark = Remark;

                            objdbmlWorkFlowActivityViewLog.Add(objdbmlWorkFlowActivityViewSubmit);
                            objdbmlWorkFlowActivityViewLog.Add(objdbmlWorkFlowActivityViewPending);
                        }
                        else
                        {
                            // Any other action produces a single active submit record that holds
                            // the chosen action as its status.
                            objdbmlWorkFlowActivityViewSubmit.WorkFlowActivityId = 0;
                            objdbmlWorkFlowActivityViewSubmit.AuditId = 0;
                            objdbmlWorkFlowActivityViewSubmit.OfficeId = SecurityInfoClient.OfficeId;
                            objdbmlWorkFlowActivityViewSubmit.ActivityPropId = Common.CommonHardCodeFunctions.GetSubmitActivityId();
                            objdbmlWorkFlowActivityViewSubmit.StatusPropertyId = Convert.ToInt32(ActionId);
                            objdbmlWorkFlowActivityViewSubmit.Active = true;
                            objdbmlWorkFlowActivityViewSubmit.UserId = SecurityInfoClient.UserId;
                            objdbmlWorkFlowActivityViewSubmit.Remark = Remark;
                            objdbmlWorkFlowActivityViewLog.Add(objdbmlWorkFlowActivityViewSubmit);
                        }

                        // strSubmitOperation is set before the insert call, and the insert reports
                        // back through WorkFlowActivityInsertCompleted.
                        strSubmitOperation = "submit";
                        AgentCommon.WorkFlowActivityInsert(objdbmlWorkFlowActivityViewLog, WorkFlowActivityInsertCompleted);
                    }
                }
                else
                {
                    commonStatic.MessageBoxInformation("Select Action");
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion WorkFlow

        #region Initialize Commands

        /// <summary>
        /// Event Function
        /// </summary>
        public void InitializeCommands()
        {
            try
            {
                // Record commands use Prism DelegateCommand<object>, while commands that receive
                // event arguments use MvvmLight RelayCommand with typed parameters.
                cmdAdd = new DelegateCommand<object>(oncmdAdd);
                cmdEdit = new DelegateCommand<object>(oncmdEdit);
                cmdDelete = new DelegateCommand<object>(oncmdDelete);
                cmdDeleteFun = new DelegateCommand<object>(bbtnDeleteFun);
                cmdSave = new DelegateCommand<object>(oncmdSave);
                cmdSearch = new DelegateCommand<object>(oncmdSearch);
                cmdCancel = new DelegateCommand<object>(oncmdCancel);
                cmdAccept = new DelegateCommand<object>(oncmdAccept);

                cmdChangeStatus = new DelegateCommand<object>(oncmdChangeStatus); //Common for approve & Reject

                cmdSubmit = new DelegateCommand<object>(oncmdSubmit);
                cmdClose = new DelegateCommand<object>(oncmdClose);

                cmdEditValueChangedFileNo = new RelayCommand<EditValueChangedEventArgs>(oncmdEditValueChangedFileNo);

                cmducButtonControl = new RelayCommand<RoutedEventArgs>(oncmducButtonControl);
                cmducWorkFlow = new RelayCommand<RoutedEventArgs>(oncmducWorkFlow);
                cmducAttachment = new RelayCommand<object>(oncmducAttachment);

                cmdValidateRow = new RelayCommand<GridRowValidationEventArgs>(OncmdValidateRow);
                cmdEditValueChanged = new RelayCommand<EditValueChangedEventArgs>(oncmdEditValueChanged);

                cmdInitNewRow = new RelayCommand<InitNewRowEventArgs>(oncmdInitNewRow);

                cmdGrdLoaded = new RelayCommand<object>(oncmdGrdLoaded);


                #region

                // These commands drive the GOI allocation popup: confirming the selection,
                // fetching allocations, and caching the popup view when it loads.
                cmdOK = new DelegateCommand<object>(oncmdOK);
                cmdGetGOIAllocation = new DelegateCommand<object>(oncmdGetGOIAllocation);
                cmdGDLoadPop = new RelayCommand<RoutedEventArgs>(oncmdGDLoadPop);

                cmdEditValueChangedScheme = new RelayCommand<DevExpress.Xpf.Editors.EditValueChangedEventArgs>(oncmdEditValueChangedScheme);




                #endregion

                cmdPreviewKeyDown = new RelayCommand<KeyEventArgs>(oncmdPreviewKeyDown);

                cmdRefreshlkp = new DelegateCommand<object>(oncmdRefreshlkp);

                cmdMouseDoubleClickSearch = new DelegateCommand<object>(oncmdMouseDoubleClickSearch);

                cmdGDLoadSearch = new RelayCommand<RoutedEventArgs>(oncmdGDLoadSearch);

                cmdHiddenEditor = new RelayCommand<EditorEventArgs>(oncmdHiddenEditor);

                cmdDocStatusChange = new DelegateCommand<object>(oncmdDocStatusChange);

                cmdFocusedRowChanged = new RelayCommand<FocusedRowChangedEventArgs>(OnCmdFocusedRowChanged);

                cmdSubmitDoc = new DelegateCommand<object>(oncmdSubmitDoc);

                cmdRCTabItemChanged = new RelayCommand<object>(oncmdRCTabItemChanged);

                // The server date is fetched last, so any failure here is reported after every
                // command above has already been assigned.
                objDateTime = Agent.GetServerDate();
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        #endregion Initialize Commands
    }
}
