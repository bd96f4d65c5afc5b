/*
 * Wires up the issue-order view model's commands and initial lookups, and handles the commands
 * defined here. InitializeCommands creates every command, reads the server date and starts the
 * lookup loads, whose results come back through callbacks. Changing the scheme writes the new
 * SchemeId into objdbmlIssueOrderForFPSRow and calls BindCategory, which rebuilds
 * objdbmlCommodityCategory from objdbmlSchemeCategoryView. Submitting a document reads ActionId,
 * WorkFlowId and Remark, copies the document's first current workflow activity into one or two new
 * activity rows, and sends them to AgentCommon.WorkFlowActivityInsert. The indent search fills
 * listIssueOrderIndentSearch from service results that are returned directly.
 */
#region NameSpaces

using System.Linq;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using System.Runtime.CompilerServices;
using Microsoft.Practices.Prism.ViewModel;
using Common;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using GalaSoft.MvvmLight.Command;

#region System

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Common.SmartePDSService;
using Common.ServiceAgent.CommodityWCFAgent;
using Loding;

#endregion End System

#endregion End NameSpaces

namespace CommodityModule.ViewModels
{
    #region IssueOrderForMiller

    public partial class IssueOrderForMillerViewModel : VMbase, IConfirmNavigationRequest, INavigationAware
    {
        #region Properties

        /// <summary>
        /// Category list shown for the chosen scheme. BindCategory assigns a new collection here
        /// instead of editing the old one, so this setter's change notification makes bound
        /// controls pick up the new list.
        /// </summary>
        public ObservableCollection<dbmlCommodityCategory> objdbmlCommodityCategory
        {
            get { return _objdbmlCommodityCategory; }
            set
            {
                _objdbmlCommodityCategory = value;
                RaisePropertyChanged("objdbmlCommodityCategory");
            }
        }

        /// <summary>
        /// Source rows for the scheme-to-category filter in BindCategory. Unlike the neighbouring
        /// properties, assigning it raises no PropertyChanged.
        /// </summary>
        public ObservableCollection<dbmlSchemeCategoryView> objdbmlSchemeCategoryView
        {
            get { return _objdbmlSchemeCategoryView; }
            set { _objdbmlSchemeCategoryView = value; }
        }

        /// <summary>
        /// The property name and its backing field differ, but the change notification uses the
        /// property name, which is the one bindings need.
        /// </summary>
        public ObservableCollection<dbmlSchemeCategory> objdbmlSchemeCategory
        {
            get { return _objdbmlDistinctSchemeCategory; }
            set
            {
                _objdbmlDistinctSchemeCategory = value;
                RaisePropertyChanged("objdbmlSchemeCategory");
            }
        }

        /// <summary>
        /// True shows the submit dialog and false hides it. Any error is reported in a message box
        /// and not passed on to the caller.
        /// </summary>
        private void ShowSubmitWindow(bool blnShow)
        {
            try
            {
                if (blnShow)
                {
                    objucSubmitWindow.ShowHandlerDialog();
                }
                else
                {
                    objucSubmitWindow.HideHandlerDialog();
                }
            }
            catch (Exception ex)
            {
                // The report names the assembly, the class, the method and the exception message.
                // The other handlers in this file use the same pattern.
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                        MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                        MethodBase.GetCurrentMethod().Name.ToString(),
                        ex.Message.ToString());
            }

        }

        /// <summary>
        /// Comman Opearation of View.
        /// </summary>
        /// <param name="obj"></param>

        private void oncmdSubmitDoc(object obj)
        {
            // Any exception in the submit steps is caught below and reported, so no partial insert
            // call is started after a failure.
            try
            {
                // A null or zero ActionId means no action is chosen, so nothing is built and the
                // user is asked to pick one.
                if (ActionId != null && ActionId != 0)
                {
                    // Rows are built only when this validation passes. Otherwise the method ends
                    // without sending anything.
                    if (CheckValidateChallanIssueOrderSubmitDoc())
                    {
                        // A revert must name the workflow step to go back to. Without one it stops
                        // here before any row is built.
                        if (ActionId == CommonHardCodeFunctions.GetRevertStatus() && (WorkFlowId == null || WorkFlowId == 0))
                        {
                            commonStatic.MessageBoxInformation("Select WorkFlow");
                            return;
                        }
                        // The rows built below are collected here and sent together in a single
                        // insert call.
                        ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityViewlocal = new ObservableCollection<dbmlWorkFlowActivityView>();
                        dbmlWorkFlowActivityView objdbmlWorkFlowActivityViewrow = new dbmlWorkFlowActivityView();
                        dbmlWorkFlowActivityView objdbmlWorkFlowActivityViewrow2 = new dbmlWorkFlowActivityView();

                        // Both rows start as copies of the document's first current activity, so
                        // any field not set below keeps the value it has there.
                        GeneralColl<dbmlWorkFlowActivityView>.CopyObject(objdbmlWorkFlowActivityView.FirstOrDefault(), objdbmlWorkFlowActivityViewrow);
                        GeneralColl<dbmlWorkFlowActivityView>.CopyObject(objdbmlWorkFlowActivityView.FirstOrDefault(), objdbmlWorkFlowActivityViewrow2);

                        // && binds tighter than ||. Two rows are built when the action is not
                        // reject and the document is past the first step (the step with no
                        // PriorWorkFlowId), or whenever the action is revert. For example, submit
                        // at the first step builds one row, reject at any step builds one row, and
                        // revert at the first step builds two.
                        if (ActionId != CommonHardCodeFunctions.GetRejectStatus() && objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId != objdbmlWorkFlow.Where(a => a.PriorWorkFlowId == null).FirstOrDefault().WorkFlowId ||
                            ActionId == CommonHardCodeFunctions.GetRevertStatus())
                        {
                            // The first row records the user's action. Ids of 0 make it a new
                            // record, Active false closes it, and StatusPropertyId carries the
                            // chosen action.
                            objdbmlWorkFlowActivityViewrow.WorkFlowActivityId = 0;
                            objdbmlWorkFlowActivityViewrow.AuditId = 0;
                            objdbmlWorkFlowActivityViewrow.OfficeId = SecurityInfoClient.OfficeId;
                            objdbmlWorkFlowActivityViewrow.ActivityPropId = CommonHardCodeFunctions.GetSubmitActivityId();
                            objdbmlWorkFlowActivityViewrow.StatusWorkflowId = WorkFlowId;
                            objdbmlWorkFlowActivityViewrow.StatusPropertyId = (int)ActionId;
                            objdbmlWorkFlowActivityViewrow.Active = false;
                            objdbmlWorkFlowActivityViewrow.UserId = SecurityInfoClient.UserId;
                            objdbmlWorkFlowActivityViewrow.Remark = Remark;

                            // The second row is the new pending activity. It is Active, its
                            // PriorUserId is the current user and its UserId is 0, so it is not
                            // yet tied to any user.
                            objdbmlWorkFlowActivityViewrow2.WorkFlowActivityId = 0;
                            objdbmlWorkFlowActivityViewrow2.AuditId = 0;
                            objdbmlWorkFlowActivityViewrow2.OfficeId = SecurityInfoClient.OfficeId;
                            objdbmlWorkFlowActivityViewrow2.ActivityPropId = CommonHardCodeFunctions.GetPendingActivityId();

                            // The pending row moves the document to the chosen step. With no
                            // step chosen it keeps the step copied from the current row.
                            if (WorkFlowId != null)
                            {
                                objdbmlWorkFlowActivityViewrow2.WorkFlowId = (int)WorkFlowId;
                            }
                            objdbmlWorkFlowActivityViewrow2.StatusWorkflowId = WorkFlowId;
                            // A revert leaves the document waiting in revert-pending status. Any
                            // other action leaves it in plain pending status.
                            if (ActionId == CommonHardCodeFunctions.GetRevertStatus())
                            {
                                objdbmlWorkFlowActivityViewrow2.StatusPropertyId = CommonHardCodeFunctions.GetRevertPendingStatus();
                            }
                            else
                            {
                                objdbmlWorkFlowActivityViewrow2.StatusPropertyId = CommonHardCodeFunctions.GetPendingStatus();

                            }
                            // Only this pending row is active, which makes it the document's
                            // current activity after the insert.
                            objdbmlWorkFlowActivityViewrow2.Active = true;
                            objdbmlWorkFlowActivityViewrow2.PriorUserId = SecurityInfoClient.UserId;
                            objdbmlWorkFlowActivityViewrow2.UserId = 0;
                            objdbmlWorkFlowActivityViewrow2.Remark = Remark;

                            // The order is the action row first, then the pending row.
                            objdbmlWorkFlowActivityViewlocal.Add(objdbmlWorkFlowActivityViewrow);
                            objdbmlWorkFlowActivityViewlocal.Add(objdbmlWorkFlowActivityViewrow2);

                        }
                        else
                        {
                            // Single-row case: the action row stays Active, and since
                            // StatusWorkflowId and WorkFlowId are not set here, they keep the
                            // values copied from the current activity.
                            objdbmlWorkFlowActivityViewrow.WorkFlowActivityId = 0;
                            objdbmlWorkFlowActivityViewrow.AuditId = 0;

                            objdbmlWorkFlowActivityViewrow.OfficeId = SecurityInfoClient.OfficeId;
                            objdbmlWorkFlowActivityViewrow.ActivityPropId = CommonHardCodeFunctions.GetSubmitActivityId();
                            objdbmlWorkFlowActivityViewrow.StatusPropertyId = (int)ActionId;
                            objdbmlWorkFlowActivityViewrow.Active = true;
                            objdbmlWorkFlowActivityViewrow.UserId = SecurityInfoClient.UserId;
                            objdbmlWorkFlowActivityViewrow.Remark = Remark;

                            objdbmlWorkFlowActivityViewlocal.Add(objdbmlWorkFlowActivityViewrow);
                        }


                        // The operation is marked as "submit" before the insert call starts. That
                        // call reports back through WorkFlowActivityInsertCompleted.
                        strSubmitOperation = "submit";
                        AgentCommon.WorkFlowActivityInsert(objdbmlWorkFlowActivityViewlocal, WorkFlowActivityInsertCompleted);
                    }
                }
                else
                {
                    commonStatic.MessageBoxInformation("Select Action");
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

        private void BindCategory()
        {
            // If the source list is null or empty, or no document row exists, the method does
            // nothing and the previous category list stays.
            if (objdbmlSchemeCategoryView != null && objdbmlSchemeCategoryView.Count > 0)
            {
                if (objdbmlIssueOrderForFPSRow != null)
                {
                    // A fresh collection is built. For example, with view rows for schemes 5 and 7
                    // and SchemeId 5, only scheme 5's categories are added.
                    objdbmlCommodityCategory = new ObservableCollection<dbmlCommodityCategory>();
                    foreach (dbmlSchemeCategoryView objrow in objdbmlSchemeCategoryView.Where(a => a.SchemeTypeId == objdbmlIssueOrderForFPSRow.SchemeId).ToList())
                    {
                        // CategoryId is nullable and .Value is read, so every matching view row
                        // must carry a category id.
                        objdbmlCommodityCategory.Add(new dbmlCommodityCategory { CategoryId = objrow.CategoryId.Value, Category = objrow.Category });
                    }
                }
            }
        }

        private void BusinessProcessWise()
        {
            // Only these two business process ids change the layout. For any other id this method
            // leaves everything as it is.
            if (intBusinessProcessId == 1436 ||
                intBusinessProcessId == 1437)
            {
                // Selects child tab 3, shows the group box and category field, and hides the three
                // scheme tabs.
                TabControlChildIndex = 3;
                GrpBooxVisibility = Visibility.Visible;
                dxTabVisibilityTPDS = Visibility.Collapsed;
                dxTabVisibilityAnnapurna = Visibility.Collapsed;
                dxTabVisibilityWelFare = Visibility.Collapsed;
                IsVisibleCategory = true;

                // Both loads use the same scheme type id list. Each one fills its data through its
                // own completion callback.
                AgentCommodity.DistinctSchemeCategoryViewGetBySchemeTypeIdsInList(CommonHardCodeFunctions.GetDistinctSchemeCategoryViewGetBySchemeTypeIdsTPDS(),
                            DistinctSchemeCategoryViewGetBySchemeTypeIdsInListCompleted);
                AgentCommodity.CommodityCategoryGetBySchemeTypeIdsInList(CommonHardCodeFunctions.GetDistinctSchemeCategoryViewGetBySchemeTypeIdsTPDS(),
                            CommodityCategoryGetBySchemeTypeIdsInListCompleted);
            }
        }

        #region EditCommand

        /// <summary>
        /// Bound to the scheme editor's value change. It gets the editor's old and new values.
        /// </summary>
        public RelayCommand<EditValueChangedEventArgs> cmdEditValueChangedScheme { get; private set; }

        private void oncmdEditValueChangedScheme(EditValueChangedEventArgs e)
        {
            try
            {
                // Scheme changes are applied only while a header is being added or edited. In any
                // other state they are ignored.
                if (IsAddHeader || IsEditHeader)
                {
                    if (e.NewValue != null)
                    {
                        if (e.NewValue != e.OldValue)
                        {
                            // The cast needs the editor value to be an int. After it, BindCategory
                            // filters categories by the new scheme.
                            objdbmlIssueOrderForFPSRow.SchemeId = (int)e.NewValue;
                            BindCategory();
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

        #endregion End EditCommand

        #region DelegateCommand

        /// <summary>
        /// IssueOrderForMiller Initialize Commands
        /// </summary>
        /// 

        public void InitializeCommands()
        {
            // Everything below runs in one try block, so an exception skips every later command
            // assignment and lookup load, and the catch only reports it.
            try
            {
                // The button commands take an untyped parameter. The editor and grid commands
                // further down take the event args their controls pass.
                cmdRefreshVendorRegistration = new DelegateCommand<object>(oncmdRefreshVendorRegistration);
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

                cmdEditValueChanged = new RelayCommand<EditValueChangedEventArgs>(oncmdEditValueChanged);
                cmdEditValueChangedScheme = new RelayCommand<EditValueChangedEventArgs>(oncmdEditValueChangedScheme);
                cmdIndentOperation = new DelegateCommand<object>(oncmdIndentOperation);

                cmdDocStatusChange = new DelegateCommand<object>(oncmdDocStatusChange);
                cmdSubmitDoc = new DelegateCommand<object>(oncmdSubmitDoc);

                cmdRCTabItemChanged = new RelayCommand<object>(oncmdRCTabItemChanged);
                cmducButtonControl = new RelayCommand<RoutedEventArgs>(oncmducButtonControl);
                cmducWorkFlow = new RelayCommand<RoutedEventArgs>(oncmducWorkFlow);
                cmducAttachment = new RelayCommand<object>(oncmducAttachment);
                cmducChallan = new RelayCommand<object>(oncmducChallan);
                cmdGetData = new DelegateCommand<object>(oncmdGetData);
                cmdMouseDoubleClickSearch = new DelegateCommand<object>(oncmdMouseDoubleClickSearch);
                cmdGDLoadSearch = new RelayCommand<RoutedEventArgs>(oncmdGDLoadSearch);

                cmdEditIssueOrder = new DelegateCommand<object>(oncmdEditIssueOrder);
                cmdSaveIssueOrder = new DelegateCommand<object>(oncmdSaveIssueOrder);
                cmdCancelIssueOrder = new DelegateCommand<object>(oncmdCancelIssueOrder);

                cmdValidateRow = new RelayCommand<GridRowValidationEventArgs>(OncmdValidateRow);
                cmdInitNewRow = new RelayCommand<InitNewRowEventArgs>(oncmdInitNewRow);
                cmdGrdLoaded = new RelayCommand<object>(oncmdGrdLoaded);
                cmdPreviewKeyDown = new RelayCommand<KeyEventArgs>(oncmdPreviewKeyDown);
                cmdHiddenEditor = new RelayCommand<EditorEventArgs>(oncmdHiddenEditor);
                cmdDeleteFun = new DelegateCommand<object>(bbtnDeleteFun);


                // The server date is returned directly, not through a callback.
                objDateTime = Agent.GetServerDate();


                #region Combos binding

                // Lookup lists for the combos are loaded here. Each call fills its list through
                // the named completion callback.
                Agent.CommodityGetAll(CommodityGetAllCompleted);

                Agent.CommodityGetAll(CommodityGetAllCompleted);

                Agent.UOMGetAll(UOMGetAllCompleted);
               
                cmdReportViewerLoad = new RelayCommand<RoutedEventArgs>(oncmdReportViewerLoad);

                cmdPrintChallan = new DelegateCommand<object>(oncmdPrintChallan);
                cmdPrintIndent = new DelegateCommand<object>(oncmdPrintIndent);
                cmdPrintIssueOrder = new DelegateCommand<object>(oncmdPrintIssueOrder);



                cmdRefreshMonth = new RelayCommand<object>(oncmdRefreshMonth);
                cmdRefreshFPS = new RelayCommand<object>(oncmdRefreshFPS);
                cmdRefreshGodown = new RelayCommand<object>(oncmdRefreshGodown);
                cmdRefreshScheme = new RelayCommand<object>(oncmdRefreshScheme);
                cmdRefreshlkp = new DelegateCommand<object>(oncmdRefreshlkp);
                cmdGenerateIndentRow = new DelegateCommand<object>(oncmdGenerateIndentRow);


                // Fair price shop, godown and payment-mode lookups are loaded by helper methods.
                FPSGetAll();
                GodownGetAll();

                PropertyGetByPropertyTypeIdPaymentMode();

                #endregion End combos binding
                // The issue-order edit, cancel and save buttons start disabled.
                IsEnabledBtnEditIssueOrder = false;
                IsEnabledBtnCancelIssueOrder = false;
                IsEnabledBtnSaveIssueOrder = false;

                cmdLostFocus = new RelayCommand<RoutedEventArgs>(oncmdLostFocus);



            }

            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                    MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                    MethodBase.GetCurrentMethod().Name.ToString(),
                    ex.Message.ToString());
            }

        }


        #region Commands Defined

        /// <summary>
        /// A parameter of "CloseSearchWindow" closes the search window. Any other non-null
        /// parameter runs the search, and a null parameter does nothing.
        /// </summary>
        private void oncmdIndentOperation(object obj)
        {
            try
            {
                try
                {
                    if (obj != null)
                    {

                        if (obj.ToString() == "CloseSearchWindow")
                        {
                            ShowSearchWindow(false);
                        }
                        else
                        {
                            // The three mode flags are checked one after another, not as
                            // alternatives. If several are set, each search runs and the last
                            // one's result is kept. For example, with All and Month both set, the
                            // month result remains.
                            if (IsSearchAll)
                            {
                                WaitClass.showPleaseWait(2);
                                listIssueOrderIndentSearch = AgentCommodity.IssueOrderForFPSViewGetBySearchType("All", SearchByMillerCode.ToString(), SearchByDocumentMonth, intBusinessProcessId).listIssueOrderForFPSView;
                            }
                            if (IsSearchByFPSNo)
                            {
                                // A miller code of 0 counts as not entered, so the search returns
                                // before querying.
                                if (SearchByMillerCode != 0)
                                {
                                    WaitClass.showPleaseWait(2);
                                    listIssueOrderIndentSearch = AgentCommodity.IssueOrderForFPSViewGetBySearchType("FPSNo", SearchByMillerCode.ToString(), SearchByDocumentMonth, intBusinessProcessId).listIssueOrderForFPSView;
                                }
                                else
                                {
                                    commonStatic.MessageBoxInformation("Please enter Miller Code.");
                                    return;
                                }
                            }
                            if (IsSearchByDocumentMonth)
                            {
                                // A month search needs a document month. Without one it returns
                                // with a message.
                                if (SearchByDocumentMonth != null)
                                {
                                    WaitClass.showPleaseWait(2);
                                    listIssueOrderIndentSearch = AgentCommodity.IssueOrderForFPSViewGetBySearchType("Month", SearchByMillerCode.ToString(), SearchByDocumentMonth, intBusinessProcessId).listIssueOrderForFPSView;
                                }
                                else
                                {
                                    commonStatic.MessageBoxInformation("Please enter Document Month.");
                                    return;
                                }
                            }
                            // If no mode flag is set, no query runs and the list checked below
                            // keeps its earlier contents.
                            WaitClass.closePleaseWait();
                            // An empty result shows a "not found" message instead of leaving the
                            // grid silently empty.
                            if (listIssueOrderIndentSearch.Count < 1)
                            {
                                listIssueOrderIndentSearch.Clear();
                                commonStatic.MessageBoxInformation("Record not found for this selection.");
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The wait indicator is closed before the error is reported, so it does not
                    // stay on screen after a failed search.
                    WaitClass.closePleaseWait();
                    ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                           MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                           MethodBase.GetCurrentMethod().Name.ToString(),
                           ex.Message.ToString());
                }
            }
            finally
            {

            }
        }

        /// <summary>
        /// Completion handler for the search-type query. A status id of 1 takes the returned list,
        /// and any other status shows the service's status text.
        /// </summary>
        private void IssueOrderForFPSViewGetBySearchTypeCompleted(object sender, IssueOrderForFPSViewGetBySearchTypeCompletedEventArgs e)
        {
            try
            {
                if (e.Result.Status.StatusId == 1)
                {
                    listIssueOrderIndentSearch = e.Result.listIssueOrderForFPSView;
                }
                else
                {
                    commonStatic.MessageBoxInformation(e.Result.Status.Status);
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

        #endregion End Commands Defined
        #endregion End DelegateCommand

        #region Commands

        /// <summary>
        /// Typed as plain ICommand. It is assigned a DelegateCommand that runs bbtnDeleteFun.
        /// </summary>
        public System.Windows.Input.ICommand cmdDeleteFun { get; private set; }

        public RelayCommand<object> cmdGrdLoaded { get; private set; }
        public RelayCommand<InitNewRowEventArgs> cmdInitNewRow { get; private set; }
        public RelayCommand<GridRowValidationEventArgs> cmdValidateRow { get; private set; }

        public RelayCommand<FocusedRowChangedEventArgs> cmdFocusedRowChanged { get; private set; }

        public RelayCommand<KeyEventArgs> cmdPreviewKeyDown { get; private set; }

        public RelayCommand<EditorEventArgs> cmdHiddenEditor { get; private set; }
        #endregion
        #region Commands Defined

        /// <summary>
        /// Removes the selected indent row after the user confirms. The parameter is only checked
        /// for null, and the row removed is objdbmlIssueOrderIndentRow, not the parameter.
        /// </summary>
        public void bbtnDeleteFun(object objparameter)
        {
            try
            {
                if (objparameter != null)
                {

                    // Requires a selected row and a non-empty list. Removing from the
                    // ObservableCollection updates the bound grid.
                    if (objdbmlIssueOrderIndentRow != null && objdbmlIssueOrderIndent.Count > 0)
                    {
                            if (commonStatic.MessageBoxConfirmation("Do you want to Remove") == MessageBoxResult.Yes)
                            {
                                objdbmlIssueOrderIndent.Remove(objdbmlIssueOrderIndentRow);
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
        #endregion
        #endregion

    }

    #endregion
}
