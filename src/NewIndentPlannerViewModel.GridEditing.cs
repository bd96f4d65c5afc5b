/*
 * Handles grid editing and workflow callbacks for an indent planner screen: detail rows are
 * numbered when a new row starts, get an indent quantity filled in when an editor closes, and are
 * checked field by field before a row is accepted. Each grid handler first looks at the name of
 * the shared propGrd to decide which grid it is serving, and reads and writes the shared
 * objdbmlIndentPlannerDetailList. InitializeCommands binds every command to its handler and starts
 * the lookup loads. The service callbacks then set up the primary workflow and its element rights,
 * load a planner passed by navigation, and update button states after a workflow activity is
 * inserted. Every handler reports exceptions through ExceptionHandleClass instead of letting them
 * propagate.
 */
#region USINGDIRECTIVES

using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Regions;

using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;

using Common;
using Common.CustomControls;
using Common.ServiceAgent;
using Common.SmartePDSService;
using GalaSoft.MvvmLight.Command;

#endregion USINGDIRECTIVES

namespace CommodityModule.ViewModels
{
    public partial class NewIndentPlannerViewModel : VMbase, IConfirmNavigationRequest, INavigationAware
    {
        #region NEWIndentPlanner

        #region validationfunction

        /// <summary>
        /// Row-validation handler for the grids. Checks run in a fixed order and only the first
        /// failure is reported: it shows a message, often moves focus to the offending column, and
        /// sets obj.IsValid to false, so the grid keeps the row in edit mode. The summaries are
        /// rebuilt only after a detail row passes every check.
        /// </summary>
        private void OncmdValidateRow(GridRowValidationEventArgs obj)
        {
            try
            {
                if (obj != null)
                {
                    // The same handler serves several grids, so the grid's Name picks which row
                    // type obj.Row is cast to.
                    if (propGrd.Name == "grdIndentPlannerDetail")
                    {
                        // The focused row handle is kept in the shared intRowHandle field before
                        // any check runs, so it is updated even when the row is rejected.
                        intRowHandle = propGrd.View.FocusedRowHandle;
                        dbmlIndentPlannerDetail objdbmlIndentPlannerDetailRow = (dbmlIndentPlannerDetail)obj.Row;
                        objdbmlIndentPlannerDetailRow = (dbmlIndentPlannerDetail)obj.Row;

                        if (objdbmlIndentPlannerDetailRow != null)
                        {
                            // Counts the list entries that share this row's SrNo. A count of 2 or
                            // more means at least two entries carry that number. Because this runs
                            // before the null check, two rows that both have a null SrNo get
                            // "Record already exist." rather than "Please enter Sr No.".
                            int intCount = objdbmlIndentPlannerDetailList.Where(x => x.SrNo == objdbmlIndentPlannerDetailRow.SrNo).Count();
                            if (intCount >= 2)
                            {
                                commonStatic.MessageBoxInformation("Record already exist.");
                                obj.IsValid = false;
                                return;
                            }
                            if (objdbmlIndentPlannerDetailRow.SrNo == null)
                            {
                                commonStatic.MessageBoxInformation("Please enter Sr No.");
                                // SetFocusedGridColumn takes the column's field name, such as
                                // "SrNo", so the user lands on the empty cell.
                                SetFocusedGridColumn("SrNo");
                                obj.IsValid = false;
                                return;
                            }
                            if (objdbmlIndentPlannerDetailRow.GodownId == null)
                            {
                                commonStatic.MessageBoxInformation("Please select Godown.");
                                SetFocusedGridColumn("GodownId");
                                obj.IsValid = false;
                                return;
                            }


                            if (objdbmlIndentPlannerDetailRow.SchemeId == null)
                            {
                                commonStatic.MessageBoxInformation("Please select Scheme.");
                                SetFocusedGridColumn("SchemeId");
                                obj.IsValid = false;
                                return;
                            }
                            if (objdbmlIndentPlannerDetailRow.CommodityId == null)
                            {
                                commonStatic.MessageBoxInformation("Please select Commodity.");
                                SetFocusedGridColumn("CommodityId");
                                obj.IsValid = false;
                                return;
                            }
                            if (objdbmlIndentPlannerDetailRow.CategoryId == null)
                            {
                                commonStatic.MessageBoxInformation("Please select Category.");
                                SetFocusedGridColumn("CategoryId");
                                obj.IsValid = false;
                                return;
                            }


                            // Once the row is valid, both summaries are rebuilt from the whole
                            // detail list, godown first and then commodity, before CheckIndentQty
                            // runs. This happens on every successful validation, not just when the
                            // list changes.
                            if (objdbmlIndentPlannerDetailList != null && objdbmlIndentPlannerDetailList.Count > 0)
                            {
                                PrepareGodownSummary(objdbmlIndentPlannerDetailList);
                                PrepareCommoditySummary(objdbmlIndentPlannerDetailList);
                                CheckIndentQty();
                            }

                        }


                    }


                    // For the godown summary grid, the handler only records the focused row handle
                    // and casts the row. It runs no field checks, so such rows are never marked
                    // invalid here.
                    if (propGrd.Name == "grdIndentPlannerGodownSummary")
                    {


                        intRowHandle = propGrd.View.FocusedRowHandle;
                        dbmlIndentPlannerGodownSummary objdbmlIndentPlannerDetailRow = (dbmlIndentPlannerGodownSummary)obj.Row;
                        objdbmlIndentPlannerDetailRow = (dbmlIndentPlannerGodownSummary)obj.Row;
                    }
                }
            }
            catch (Exception exp)
            {
                // The exception is shown with the assembly name, the declaring type and the method
                // name, and is not rethrown. Whatever obj.IsValid held when the exception hit
                // stays in effect.
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                                   MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                                   MethodBase.GetCurrentMethod().Name, exp.Message.ToString());
            }
        }

        #endregion validationfunction


        #region RelayCommand
        /// <summary>
        /// Command bound to the grid's new-row event. Its private setter is assigned in
        /// InitializeCommands, and it is null until that method runs.
        /// </summary>
        public RelayCommand<InitNewRowEventArgs> cmdInitNewRow
        {
            get { return _cmdInitNewRow; }
            private set { _cmdInitNewRow = value; }
        }
        /// <summary>
        /// Renumbers every detail row's SrNo from 1 in list order each time a new row starts, so
        /// gaps left by deleted rows close up. For example, rows numbered 1, 3 and 7 become 1, 2
        /// and 3.
        /// </summary>
        void oncmdInitNewRow(InitNewRowEventArgs obj)
        {
            try
            {
                if (propGrd != null && propGrd.Name == "grdIndentPlannerDetail")
                {
                    int serial = 1;
                    foreach (dbmlIndentPlannerDetail drow in objdbmlIndentPlannerDetailList)
                    {
                        drow.SrNo = serial;
                        serial++;
                        // Rows with no scheme yet, such as the new one, get the scheme of the first
                        // scheme category. This is skipped when that collection is null or empty.
                        if (drow.SchemeId == null && objdbmlSchemeCategory != null && objdbmlSchemeCategory.Count > 0)
                        {
                            drow.SchemeId = objdbmlSchemeCategory.FirstOrDefault().SchemeTypeId;
                        }
                    }

                }
            }
            catch (Exception exp)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                                   MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                                   MethodBase.GetCurrentMethod().Name, exp.Message.ToString());
            }
        }

        /// <summary>
        /// Command bound to the grid's PreviewKeyDown event, created in InitializeCommands.
        /// </summary>
        public RelayCommand<KeyEventArgs> cmdPreviewKeyDown
        {
            get { return _cmdPreviewKeyDown; }
            private set { _cmdPreviewKeyDown = value; }
        }
        /// <summary>
        /// Commits the pending edit when Return is pressed in the RequiredQty column of the last
        /// visible row. Any other key, column or row leaves the grid's own handling untouched.
        /// </summary>
        void oncmdPreviewKeyDown(KeyEventArgs obj)
        {
            try
            {
                if (obj.Key == Key.Return)
                {
                    if (propGrd != null && propGrd.View!=null)
                    {
                        if (propGrd.CurrentColumn == propGrd.Columns["RequiredQty"])
                        {
                            // Data row handles count from 0, so with 5 visible rows the last one
                            // has handle 4, which equals VisibleRowCount - 1.
                            if (propGrd.View.FocusedRowHandle == propGrd.VisibleRowCount - 1)
                            {
                                propGrd.View.CommitEditing(true,true);
                            }
                        }
                    }
                }
               
            }
            catch (Exception exp)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                                   MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                                   MethodBase.GetCurrentMethod().Name, exp.Message.ToString());
            }
        }

        /// <summary>
        /// Command raised when a cell editor closes, created in InitializeCommands.
        /// </summary>
        public RelayCommand<EditorEventArgs> cmdHiddenEditor
        {
            get { return _cmdHiddenEditor; }
            private set { _cmdHiddenEditor = value; }
        }
        /// <summary>
        /// Fills in IndentQty for a detail row when an editor closes. It does this only when the
        /// planner header has both a stock tally date and a planner month, and the row has non-zero
        /// godown, commodity, category and scheme ids.
        /// </summary>
        void oncmdHiddenEditor(EditorEventArgs obj)
        {
            try
            {
                if (propGrd != null && obj != null)
                {
                    if (propGrd.Name == "grdIndentPlannerDetail")
                    {

                        dbmlIndentPlannerDetail objdbmlIndentPlannerDetailRow = new dbmlIndentPlannerDetail();
                        objdbmlIndentPlannerDetailRow = (dbmlIndentPlannerDetail)obj.Row;

                        if (objdbmlIndentPlannerDetailRow != null && commonStatic.IsDateNull(objdbmlIndentPlannerRow.StockTallyDate) == false && commonStatic.IsDateNull(objdbmlIndentPlannerRow.PlannerMonth) == false
                                && objdbmlIndentPlannerDetailRow.GodownId != null && objdbmlIndentPlannerDetailRow.CommodityId != null && objdbmlIndentPlannerDetailRow.CategoryId != null && objdbmlIndentPlannerDetailRow.SchemeId != null && objdbmlIndentPlannerDetailRow.CommodityId!=0 && objdbmlIndentPlannerDetailRow.GodownId!=0  && objdbmlIndentPlannerDetailRow.CategoryId!=0 && objdbmlIndentPlannerDetailRow.SchemeId!=0 )
                        {


                            // Closing the IndentQty editor itself never triggers the calculation.
                            // Together with the check that follows, this means the formula only
                            // fills a quantity that is still null or 0, so a value the user has
                            // entered is kept.
                            if (obj.Column.Name != "colIndentQty")
                            {
                                if (objdbmlIndentPlannerDetailRow.IndentQty == null || objdbmlIndentPlannerDetailRow.IndentQty == 0)
                                {
                                    // All four inputs must be non-null and non-zero. If any one of
                                    // them is 0, such as no pending supply, no value is computed.
                                    if (objdbmlIndentPlannerDetailRow.StockQty != null && objdbmlIndentPlannerDetailRow.RequiredQty != null && objdbmlIndentPlannerDetailRow.PendingInwardQty != null && objdbmlIndentPlannerDetailRow.PendingSupplyQty != null && objdbmlIndentPlannerDetailRow.StockQty != 0 && objdbmlIndentPlannerDetailRow.RequiredQty != 0 && objdbmlIndentPlannerDetailRow.PendingInwardQty != 0 && objdbmlIndentPlannerDetailRow.PendingSupplyQty != 0)
                                    {
                                        // IndentQty = RequiredQty - (StockQty + PendingInwardQty -
                                        // PendingSupplyQty). For example, required 100, stock 40,
                                        // inward 30 and supply 10 give 100 - (40 + 20) = 40.
                                        // Nothing clamps the result, so required 100, stock 90,
                                        // inward 30 and supply 10 give -10.
                                        objdbmlIndentPlannerDetailRow.IndentQty = objdbmlIndentPlannerDetailRow.RequiredQty - (objdbmlIndentPlannerDetailRow.StockQty + (objdbmlIndentPlannerDetailRow.PendingInwardQty - objdbmlIndentPlannerDetailRow.PendingSupplyQty));
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name,
                                   System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                                   System.Reflection.MethodBase.GetCurrentMethod().Name, exp.Message.ToString());
            }
        }

       

        #endregion RelayCommand

        #endregion NEWIndentPlanner

        #region Other
        /// <summary>
        /// Commodity category list for binding. Replacing the whole collection raises
        /// PropertyChanged so bindings pick up the new instance, while changes inside the
        /// collection are reported by ObservableCollection itself.
        /// </summary>
        public ObservableCollection<dbmlCommodityCategory> objdbmlCommodityCategory
        {
            get
            {
                return _objdbmlCommodityCategory;
            }
            set
            {
                _objdbmlCommodityCategory = value;
                RaisePropertyChanged("objdbmlCommodityCategory");
            }
        }

        #endregion Other


        #region INavigationAware
        /// <summary>
        /// Creates the calendar, binds every toolbar, workflow and grid command to its handler, and
        /// then starts the commodity, godown and UOM loads. Until this runs, the command properties
        /// are null, so bound controls have nothing to execute.
        /// </summary>
        public void InitializeCommands()
        {
            try
            {
                CreateCalander();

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
                cmdEditValueChangedFileNo = new RelayCommand<EditValueChangedEventArgs>(oncmdEditValueChangedFileNo);
                cmdEditValueChangedMonth = new RelayCommand<EditValueChangedEventArgs>(oncmdEditValueChangedMonth);
                cmducButtonControl = new RelayCommand<System.Windows.RoutedEventArgs>(oncmducButtonControl);
                cmducWorkFlow = new RelayCommand<System.Windows.RoutedEventArgs>(oncmducWorkFlow);
                cmdEditGetRequirment = new DelegateCommand<object>(oncmdEditGetRequirment);
                cmducAttachment = new RelayCommand<object>(oncmducAttachment);
                cmdDocStatusChange = new DelegateCommand<object>(oncmdDocStatusChange);
                cmdSubmitDoc = new DelegateCommand<object>(oncmdSubmitDoc);
                cmdRCTabItemChanged = new RelayCommand<object>(oncmdRCTabItemChanged);
                cmdRefreshMonth = new DelegateCommand<object>(oncmdRefreshMonth);
                cmdMouseDoubleClickSearch = new DelegateCommand<object>(oncmdMouseDoubleClickSearch);


                // The grid event commands use RelayCommand with typed event args, so each handler
                // receives the DevExpress or WPF event argument directly.
                cmdGDLoadSearch = new RelayCommand<RoutedEventArgs>(oncmdGDLoadSearch);
                cmdHiddenEditor = new RelayCommand<EditorEventArgs>(oncmdHiddenEditor);
                cmdValidateRow = new RelayCommand<GridRowValidationEventArgs>(OncmdValidateRow);
                cmdInitNewRow = new RelayCommand<InitNewRowEventArgs>(oncmdInitNewRow);
                cmdGrdLoaded = new RelayCommand<object>(oncmdGrdLoaded);
                cmdPreviewKeyDown = new RelayCommand<KeyEventArgs>(oncmdPreviewKeyDown);

                // These loads are asynchronous: each result arrives later in its Completed
                // callback, and this method does not wait for them.
                Agent.CommodityGetAll(CommodityGetAllCompleted);
                Agent.GodownGetAll(GodownGetAllCompleted);
                Agent.UOMGetAll(UOMGetAllCompleted);
            }
            catch (Exception exp)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                           MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                           MethodBase.GetCurrentMethod().Name, exp.Message.ToString());
            }
        }
        


        #region Async Completed

        /// <summary>
        /// Callback for loading a planner by id. A status id of 1 is the only case that stores the
        /// result. The first workflow activity entry then supplies the workflow id used for the
        /// button states and the element rights. After that, the document is shown and its
        /// categories are bound.
        /// </summary>
        void IndentPlannerGetByIndentPlannerIdCompleted(object sender, IndentPlannerGetByIndentPlannerIdCompletedEventArgs e)
        {
            try
            {
                returndbmlIndentPlanner objreturndbmlIndentPlanner = e.Result;

                if (objreturndbmlIndentPlanner != null && objreturndbmlIndentPlanner.objdbmlStatus.StatusId == 1)
                {
                    // Both the "old" field and the current field are set from the same result
                    // object.
                    this.objreturndbmlIndentPlannerOld = objreturndbmlIndentPlanner;
                    this.objreturndbmlIndentPlanner = objreturndbmlIndentPlanner;
                    objucButtonControl.EnableDisableActionsPageLoad(intBusinessProcessId, objreturndbmlIndentPlanner.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId);

                    // Unlike the callback-style Agent calls, this returns its result directly, so
                    // the rights are known before SetSearchedDocument runs.
                    returndbmlBPWFElementLinkView objreturndbmlBPWFElementLinkView = Agent.ElementsRightsViewGetByBPIdWorkFlowIdOfficeIdUserId(intBusinessProcessId, objreturndbmlIndentPlanner.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId);

                    if (objreturndbmlBPWFElementLinkView != null && objreturndbmlBPWFElementLinkView.objdbmlStatus.StatusId == 1)
                    {
                        objdbmlBPWFElementLinkView = objreturndbmlBPWFElementLinkView.objdbmlBPWFElementLinkView;
                       
                    }
                    else
                    {
                        // If the rights fail to load, the error is shown but execution falls
                        // through, so the document is still set and its categories bound with
                        // whatever rights were held before.
                        this.isBusy = false;
                        commonStatic.MessageBoxError(objreturndbmlBPWFElementLinkView != null ? objreturndbmlBPWFElementLinkView.objdbmlStatus.Status : "Unable to load element rights.");
                    }
                    SetSearchedDocument();
                    BindCategory();
                    this.isBusy = false;
                }
                else
                {
                    this.isBusy = false;
                    // When the service returns null, the status text is taken from the planner the
                    // view model already holds.
                    commonStatic.MessageBoxError((objreturndbmlIndentPlanner ?? this.objreturndbmlIndentPlanner).objdbmlStatus.Status);
                }
            }
            catch (Exception exp)
            {
                // isBusy is cleared here as well, so the busy indicator does not stay on after an
                // exception.
                this.isBusy = false;
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name,
                                   System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                                   System.Reflection.MethodBase.GetCurrentMethod().Name, exp.Message.ToString());
            }
        }


        #endregion Async Completed


        #endregion INavigationAware
        #region ucWorkFlow

        #region WorkFlow/BPWFElementLinkView

        /// <summary>
        /// Sets up the workflow used for a new document, then loads a planner passed by navigation.
        /// </summary>
        void WorkFlowGetByBPIdCompleted(object sender, WorkFlowGetByBPIdCompletedEventArgs e)
        {
            try
            {
                returndbmlWorkFlow objreturndbmlWorkFlow = e.Result;

                // A status id of 1 is the only case that stores the workflow list, sets up rights
                // and loads a navigated planner.
                if (objreturndbmlWorkFlow != null && objreturndbmlWorkFlow.objdbmlStatus.StatusId == 1)
                {
                    objdbmlWorkFlow = objreturndbmlWorkFlow.objdbmlWorkFlow;

                    if (objreturndbmlWorkFlow.objdbmlWorkFlow != null && objreturndbmlWorkFlow.objdbmlWorkFlow.Count > 0)
                    {
                        // Picks the first workflow marked IsPrimary. Its id drives both the button
                        // states and the element rights.
                        int intWorkFlowId = objreturndbmlWorkFlow.objdbmlWorkFlow.Where(x => x.IsPrimary == true).FirstOrDefault().WorkFlowId;

                        returndbmlBPWFElementLinkView objreturndbmlBPWFElementLinkView = Agent.ElementsRightsViewGetByBPIdWorkFlowIdOfficeIdUserId(intBusinessProcessId, intWorkFlowId);

                        objucButtonControl.EnableDisableActionsPageLoad(intBusinessProcessId, intWorkFlowId);

                        if (objreturndbmlBPWFElementLinkView != null && objreturndbmlBPWFElementLinkView.objdbmlStatus.StatusId == 1)
                        {
                            objdbmlBPWFElementLinkView = objreturndbmlBPWFElementLinkView.objdbmlBPWFElementLinkView;
                            // The same rights list is also kept in
                            // objdbmlBPWFElementLinkViewForAdd, so the rights for a new document
                            // stay available after a loaded planner replaces
                            // objdbmlBPWFElementLinkView.
                            objdbmlBPWFElementLinkViewForAdd = objreturndbmlBPWFElementLinkView.objdbmlBPWFElementLinkView;
                        }
                        else
                        {
                            this.isBusy = false;
                            commonStatic.MessageBoxError(objreturndbmlBPWFElementLinkView != null ? objreturndbmlBPWFElementLinkView.objdbmlStatus.Status : "Unable to load element rights.");
                        }
                    }
                    // Loaded after the steps, so these rights do not overwrite its current step's.
                    if (intNavIndentPlannerId > 0)
                    {
                        // Runs only when navigation supplied a planner id greater than 0.
                        // Otherwise the screen stays set up for a new document.
                        GetIndentPlannerByAckId();
                    }
                }
                else
                {
                    this.isBusy = false;
                    commonStatic.MessageBoxError(objreturndbmlWorkFlow.objdbmlStatus.Status);
                }
            }
            catch (Exception exp)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                                       MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                                       MethodBase.GetCurrentMethod().Name, exp.Message.ToString());
            }
        }

        #endregion  WorkFlow/BPWFElementLinkView

        #region Document/WorkFlowActivityView

        /// <summary>
        /// Callback after a workflow activity is inserted. On a status id of 1 it stores the
        /// activity view, refreshes the element links and disables the controls, then acts on the
        /// operation recorded in strSubmitOperation, compared case-insensitively.
        /// </summary>
        void WorkFlowActivityInsertCompleted(object sender, WorkFlowActivityInsertCompletedEventArgs e)
        {
            try
            {
                returndbmlWorkFlowActivity objreturndbmlWorkFlowActivity = e.Result;

                if (objreturndbmlWorkFlowActivity != null && objreturndbmlWorkFlowActivity.objdbmlStatus.StatusId == 1)
                {
                    objdbmlWorkFlowActivityView = objreturndbmlWorkFlowActivity.objdbmlWorkFlowActivity;
                
                    RefreshWorkFlowElementLink();
                    DisableControl();

                    // Only "submit", "changestatus" and "release" have cases. Any other value
                    // leaves just the refresh and disable steps above.
                    switch (strSubmitOperation.ToLower())
                    {
                        case "submit":
                            // Submit closes the submit window and then points the workflow control
                            // at the first activity entry's document, workflow, status and user.
                            ShowSubmitWindow(false);
                            objucButtonControl.EnableDisableActions("submit");
                            objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId, objdbmlWorkFlowActivityView.FirstOrDefault().DocId, objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId, objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId, objdbmlWorkFlowActivityView.FirstOrDefault().UserId);
                            commonStatic.MessageBoxInformation("Application Submitted Successfully!");
                            SetRightsAfterChangeStatus();
                            break;
                        case "changestatus":
                            ShowChangeStatusWindow(false);
                            // The button set depends on whether the new status equals the hold
                            // status from CommonHardCodeFunctions. Unlike submit and release, this
                            // case does not reset the workflow control.
                            if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetHoldStatus())
                                objucButtonControl.EnableDisableActions("holdchangestatus");
                            else
                                objucButtonControl.EnableDisableActions("activechangestatus");
                            commonStatic.MessageBoxInformation("Application Status Changed Successfully!");
                            SetRightsAfterChangeStatus();
                            break;
                        case "release":
                            objucButtonControl.EnableDisableActions("release");
                            objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId, objdbmlWorkFlowActivityView.FirstOrDefault().DocId, objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId, objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId, objdbmlWorkFlowActivityView.FirstOrDefault().UserId);
                            commonStatic.MessageBoxInformation("Application Released Successfully!");
                            // SetRightsAfterChangeStatus runs last in each case, after the button
                            // states and the message.
                            SetRightsAfterChangeStatus();
                            break;

                    }
                }
                else
                {
                    this.isBusy = false;
                    commonStatic.MessageBoxError(objreturndbmlWorkFlowActivity.objdbmlStatus.Status);
                }
            }
            catch (Exception exp)
            {
                // The exception is shown with the assembly name, the declaring type and the method
                // name, and is not rethrown.
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name,
                                   System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                                   System.Reflection.MethodBase.GetCurrentMethod().Name, exp.Message.ToString());
            }
        }

        #endregion Document/WorkFlowActivityView

        #endregion ucWorkFlow
    }
}
