/*
 * Handles the results of the asynchronous service calls for an issue order, the Prism navigation
 * callbacks, three print commands and one synchronous quota lookup. A save result requests a fresh
 * copy of the order by intPkIssueOrderId, and that reply is handled by
 * IssueOrderForFPSGetByIssueOrderIdCompleted, which applies workflow rights and calls
 * SetSearchedDocument. The welfare allocation reply fills the indent rows in
 * objdbmlIssueOrderIndent, which the print commands later check. OnNavigatedTo sets
 * intBusinessProcessId, and that value picks which report each print command opens. Most handlers
 * clear isBusy when they finish and show a failure's status text with
 * commonStatic.MessageBoxError.
 */
using System;
using System.Windows;
using System.Linq;
using System.Windows.Input;
using System.Collections.ObjectModel;
using Microsoft.Practices.Prism.Commands;
using GalaSoft.MvvmLight.Command;
using Common;
using Common.SmartePDSService;
using Microsoft.Practices.Prism.Interactivity;
using System.Windows.Controls;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using Common.CustomControls;
using Common.ServiceAgent.MasterWCFAgent;
using Common.ServiceAgent.CommodityWCFAgent;
using CommodityModule.ChildWindow;
using System.Reflection;
using Loding;


namespace CommodityModule.ViewModels
{
    public partial class IssueOrderForMillerViewModel : VMbase, IConfirmNavigationRequest, INavigationAware
    {
        #region Service Call Back
        /// <summary>
        /// Handles the save reply, where StatusId 1 is the only success value. On success it locks
        /// the form and grid, moves the action buttons to their post-save state, asks for the saved
        /// order again, and reports success. On any other status the server's status text is shown
        /// instead.
        /// </summary>
        void IssueOrderForFPSEditCompleted(object sender, IssueOrderForFPSEditCompletedEventArgs e)
        {
            try
            {
                returndbmlIssueOrderForFPS objToSaveResult = e.Result;

                if (objToSaveResult != null
                    && objToSaveResult.objdbmlStatus.StatusId == 1)
                {
                    this.EnableControl = false;
                    this.AllowGridEdit = false;
                    objucButtonControl.EnableDisableActions("save");
                    // This reload is asynchronous, so SetSavedDocument and the success message run
                    // before fresh data arrives. The grid is refreshed later by
                    // IssueOrderForFPSGetByIssueOrderIdCompleted.
                    AgentCommodity.IssueOrderForFPSGetByIssueOrderId(this.intPkIssueOrderId, IssueOrderForFPSGetByIssueOrderIdCompleted);

                    SetSavedDocument();
                    EnableDisableIssueOrderButtonControl(true, false, false, true);
                    EnabledIssueOrderControl = false;
                    objucChallan.IsEnabled = false;
                    isBusy = false;
                    commonStatic.MessageBoxInformation("Data Save Successfully!");
                }
                else
                {
                    isBusy = false;
                    commonStatic.MessageBoxError(objToSaveResult.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                isBusy = false;
                // Every handler in this file reports exceptions the same way: it passes the
                // assembly name, the declaring class, the method name and the message to the
                // shared handler.
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
            finally
            {
                // isBusy is also cleared here, so the busy indicator is released even after the
                // catch block runs.
                isBusy = false;
            }
        }
        /// <summary>
        /// Handles the delete reply. On success it disables every issue-order button, both print
        /// buttons and the challan control, and then ClearAll empties the form. Nothing is reloaded
        /// because the record is gone.
        /// </summary>
        void IssueOrderForFPSDeleteCompleted(object sender, IssueOrderForFPSDeleteCompletedEventArgs e)
        {
            try
            {
                returndbmlStatus objDeleteResult = e.Result;

                if (objDeleteResult.objdbmlStatus.StatusId == 1)
                {
                    isBusy = false;
                    commonStatic.MessageBoxInformation("Record Deleted Successfully!");
                    objucButtonControl.EnableDisableActions("delete");
                    this.EnableControl = false;
                    this.AllowGridEdit = false;
                    EnableDisableIssueOrderButtonControl(false, false, false, false);
                    IsEnabledBtnPrintChallan = false;
                    IsEnabledBtnPrintIndet = false;
                    EnabledIssueOrderControl = false;
                    objucChallan.IsEnabled = false;
                    // ClearAll runs only after every control is locked, so the emptied form is
                    // left read-only until a new action turns it back on.
                    ClearAll();
                }
                else
                {
                    isBusy = false;
                    commonStatic.MessageBoxError(objDeleteResult.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                isBusy = false;
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                    MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                    MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
            finally
            {
                isBusy = false;
            }
        }
        /// <summary>
        /// Keeps the reply in objreturndbmlIssueOrderForFPSLocal first and copies it to
        /// objreturndbmlIssueOrderForFPS only when StatusId is 1. A failed reload therefore leaves
        /// the document already shown in place.
        /// </summary>
        void IssueOrderForFPSGetByIssueOrderIdCompleted(object sender, IssueOrderForFPSGetByIssueOrderIdCompletedEventArgs e)
        {

            objreturndbmlIssueOrderForFPSLocal = e.Result;
            if (objreturndbmlIssueOrderForFPSLocal.objdbmlStatus.StatusId == 1)
            {
                objreturndbmlIssueOrderForFPS = objreturndbmlIssueOrderForFPSLocal;
                // Workflow rights are applied only when at least one workflow activity row came
                // back. The first row's WorkFlowId drives both the action buttons and the
                // element-rights lookup.
                if (objreturndbmlIssueOrderForFPS.objdbmlWorkFlowActivityView != null && objreturndbmlIssueOrderForFPS.objdbmlWorkFlowActivityView.Count > 0)
                {
                    // The shop number shown as FPSNo comes from the first order entry in the list.
                    FPSNo = objreturndbmlIssueOrderForFPS.objdbmlIssueOrderForFPSList.FirstOrDefault().ZZShopNo;
                    objucButtonControl.EnableDisableActionsPageLoad(intBusinessProcessId, objreturndbmlIssueOrderForFPS.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId);
                    // This Agent call returns its result directly and does not use a completion
                    // callback. When its status is not 1, the previous objdbmlBPWFElementLinkView
                    // is kept and only an error is shown.
                    returndbmlBPWFElementLinkView objreturndbmlBPWFElementLinkView = Agent.ElementsRightsViewGetByBPIdWorkFlowIdOfficeIdUserId(intBusinessProcessId, objreturndbmlIssueOrderForFPS.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId);
                    if (objreturndbmlBPWFElementLinkView != null && objreturndbmlBPWFElementLinkView.objdbmlStatus.StatusId == 1)
                    {
                        objdbmlBPWFElementLinkView = objreturndbmlBPWFElementLinkView.objdbmlBPWFElementLinkView;
                    }
                    else
                    {
                        commonStatic.MessageBoxError(objreturndbmlBPWFElementLinkView != null ? objreturndbmlBPWFElementLinkView.objdbmlStatus.Status : "Unable to load element rights.");
                    }
                }

                // SetSearchedDocument runs on every successful reply, whether or not workflow rows
                // were present.
                SetSearchedDocument();
                isBusy = false;
            }
            else
            {
                isBusy = false;
                commonStatic.MessageBoxError(objreturndbmlIssueOrderForFPSLocal.objdbmlStatus.Status);
            }

        }
        /// <summary>
        /// Stores the allocation views and the quota, opening-stock and earlier-issue rows from the
        /// reply. When there is at least one allocation, it builds the indent summary, fills the
        /// quantities on each indent row and then binds categories.
        /// </summary>
        void WelfareInstitutionMonthalyAllocationGetByFPSIdMonthCompleted(object sender, WelfareInstitutionMonthalyAllocationGetByFPSIdMonthCompletedEventArgs e)
        {
            returndbmlWelfareInstitutions objresultWelfareInstitution = e.Result;
            if (objresultWelfareInstitution.objdbmlStatus.StatusId == 1)
            {

                objdbmlWelfareInstitutionMonthalyAllocationViewList = objresultWelfareInstitution.objdbmlWelfareInstitutionMonthalyAllocationView;
                objdbmlFPSQuotaOpStockEarIssuelist = objresultWelfareInstitution.objdbmlFPSQuotaOpStockEarIssue;
                if (objdbmlWelfareInstitutionMonthalyAllocationViewList != null
                    && objdbmlWelfareInstitutionMonthalyAllocationViewList.Count > 0)
                {
                    // PrepareIndentSummary builds the rows that the loop below enriches, so it
                    // must run first.
                    PrepareIndentSummary(objdbmlWelfareInstitutionMonthalyAllocationViewList);

                    if (objdbmlIssueOrderIndent != null)
                    {
                        foreach (var item in objdbmlIssueOrderIndent)
                        {
                            // Quota rows are matched to an indent row by both CommodityId and
                            // UOMId. If several rows match, each overwrites the previous one and
                            // the last match wins. An indent row with no match keeps the values
                            // PrepareIndentSummary gave it.
                            foreach (var i in objdbmlFPSQuotaOpStockEarIssuelist.Where(a => a.CommodityId == item.CommodityId && a.UOMId == item.UOMId).ToList())
                            {
                                item.OpeningStock = Convert.ToDecimal(i.OpStock);
                                item.AllreadyLifted = Convert.ToDecimal(i.EarlierIssued);
                                // Worked example: with Quota 100 and EarlierIssued 30,
                                // EligibleQuantity is 70, and IndentQuantity and ApprovedQuantity
                                // both become 70. With Rate 20 and Rebate 0, Amount is 70 × 20 =
                                // 1400. With Rebate 50, Amount is 1350.
                                item.EligibleQuantity = (item.Quota - item.AllreadyLifted);
                                item.IndentQuantity = Convert.ToDecimal(item.EligibleQuantity);
                                item.ApprovedQuantity = Convert.ToDecimal(item.IndentQuantity);
                                item.Rate = Convert.ToDecimal(i.Rate);
                                item.Amount = Convert.ToDecimal((item.ApprovedQuantity * item.Rate) - item.Rebate);
                            }
                        }
                    }

                    // BindCategory is reached only when the allocation list is non-empty. An empty
                    // list leaves the category bindings as they were.
                    BindCategory();
                }
            }
            else
            {
                isBusy = false;
                commonStatic.MessageBoxError(objresultWelfareInstitution.objdbmlStatus.Status);
            }
        }
        /// <summary>
        /// Assigns the UOM list only when there is no transport error, the result is present and
        /// StatusId is 1. Otherwise it fails silently and keeps the previous list.
        /// </summary>
        void UOMGetAllCompleted(object sender, UOMGetAllCompletedEventArgs e)
        {
            if (e.Error == null && e.Result != null && e.Result.objdbmlStatus.StatusId == 1)
            {
                objdbmlUOMList = e.Result.objdbmlUOM;
            }
        }
        /// <summary>
        /// Replaces objdbmlCommodityList on success. On a failure status it shows the status text
        /// and leaves the old list bound.
        /// </summary>
        void CommodityGetAllCompleted(object sender, CommodityGetAllCompletedEventArgs e)
        {
            try
            {
                returndbmlCommodity objRetrun = e.Result;

                if (objRetrun != null
                    && objRetrun.objdbmlStatus.StatusId == 1)
                {
                    objdbmlCommodityList = objRetrun.objdbmlCommodity;
                }
                else
                {
                    commonStatic.MessageBoxError(objRetrun.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name,
                ex.Message.ToString());
            }


        }
        /// <summary>
        /// Replaces objdbmlSchemeCategory with the collection from the reply. The empty collection
        /// created first is overwritten straight away, so the field ends up holding the reference
        /// the service returned.
        /// </summary>
        void DistinctSchemeCategoryViewGetBySchemeTypeIdsInListCompleted(object sender, DistinctSchemeCategoryViewGetBySchemeTypeIdsInListCompletedEventArgs e)
        {
            try
            {
                returndbmlDistinctSchemeCategory objReturnSchemeCat = e.Result;

                if (objReturnSchemeCat != null && objReturnSchemeCat.objdbmlStatus.StatusId == 1)
                {
                    objdbmlSchemeCategory = new ObservableCollection<dbmlSchemeCategory>();
                    objdbmlSchemeCategory = objReturnSchemeCat.objdbmlSchemeCategory;
                }
                else
                {
                    isBusy = false;
                    commonStatic.MessageBoxError(objReturnSchemeCat.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name,
                ex.Message.ToString());
            }
        }
        /// <summary>
        /// Builds objdbmlCommodityCategory from the scheme category view. It keeps only rows whose
        /// SchemeTypeId equals the value from
        /// CommonHardCodeFunctions.GetDistinctSchemeCategoryViewGetBySchemeTypeIdsTPDS and projects
        /// each to a CategoryId and Category pair.
        /// </summary>
        void CommodityCategoryGetBySchemeTypeIdsInListCompleted(object sender, CommodityCategoryGetBySchemeTypeIdsInListCompletedEventArgs e)
        {
            try
            {
                returndbmlCommodityCategory objReturnSchemeCat = e.Result;

                if (objReturnSchemeCat != null && objReturnSchemeCat.objdbmlStatus.StatusId == 1)
                {
                    objdbmlSchemeCategoryView = new ObservableCollection<dbmlSchemeCategoryView>();
                    objdbmlSchemeCategoryView = objReturnSchemeCat.objdbmlSchemeCategoryView;

                    // A null or empty view skips the rebuild, so objdbmlCommodityCategory keeps
                    // its earlier contents.
                    if (objdbmlSchemeCategoryView != null && objdbmlSchemeCategoryView.Count > 0)
                    {
                        objdbmlCommodityCategory = new ObservableCollection<dbmlCommodityCategory>();

                        // The scheme type id is converted again for each row inside the predicate.
                        // A value that cannot be converted throws and is routed to the catch
                        // block.
                        foreach (var item in objdbmlSchemeCategoryView.Where(a => a.SchemeTypeId == Convert.ToInt32(CommonHardCodeFunctions.GetDistinctSchemeCategoryViewGetBySchemeTypeIdsTPDS())).ToList())
                        {
                            objdbmlCommodityCategory.Add(new dbmlCommodityCategory()
                            {
                                CategoryId = (int)item.CategoryId,
                                Category = item.Category
                            });
                        }
                    }
                }
                else
                {
                    isBusy = false;
                    commonStatic.MessageBoxError(objReturnSchemeCat.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name,
                ex.Message.ToString());
            }
        }

        #endregion

        #region Navigation Methods.


        /// <summary>
        /// This is the request object the view binds to. Raising it shows the confirmation dialog
        /// used by ConfirmNavigationRequest.
        /// </summary>
        public IInteractionRequest NavigationInteractionRequest
        {
            get { return this.navigationInteractionRequest; }
        }


        /// <summary>
        /// Setting this raises a change notification, so bound controls see when navigation
        /// confirmation is switched on or off.
        /// </summary>
        public bool ConfirmNavigation
        {
            get { return _confirmNavigation; }
            set
            {
                _confirmNavigation = value;
                this.RaisePropertyChanged<bool>(() => this.ConfirmNavigation);
            }
        }

        /// <summary>
        /// Prism calls this before it navigates away from the view. When ConfirmNavigation is
        /// false, navigation continues at once. Otherwise a confirmation is raised and the user's
        /// Confirmed answer is passed to the continuation callback.
        /// </summary>
        public void ConfirmNavigationRequest(NavigationContext navigationContext, Action<bool> continuationCallback)
        {
            if (!ConfirmNavigation)
            {
                continuationCallback(true);
            }
            else
            {

                this.navigationInteractionRequest.Raise(
                    new Confirmation
                    {
                        Content = "Proceed with navigation?",
                        Title = "Confirm Navigation"
                    },
                    (c) => continuationCallback(c.Confirmed));
            }
        }

        /// <summary>
        /// Tells Prism to reuse this instance only when CurrentItem matches the BusinessProcessId
        /// parameter. A missing parameter converts to 0, which matches only a CurrentItem whose id
        /// is 0, and a non-numeric value throws FormatException.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            bool retVal = false;
            String id = navigationContext.Parameters["BusinessProcessId"];


            if (CurrentItem != null && CurrentItem.BusinessProcessId == Convert.ToInt32(id))
            {
                retVal = true;
            }
            return retVal;

        }

        /// <summary>
        /// Nothing is released on leave, so the view model keeps its state for any later reuse.
        /// </summary>
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        /// <summary>
        /// Configures the view for the business process named in the navigation parameters. Nothing
        /// happens when BusinessProcessId is absent or empty.
        /// </summary>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            

            String id = navigationContext.Parameters["BusinessProcessId"];
            if (!string.IsNullOrEmpty(id))
            {
                int parsedValue = 0;
                // A non-numeric id leaves parsedValue at 0, so intBusinessProcessId becomes 0 and
                // no print report matches it.
                Int32.TryParse(id, out parsedValue);
                this.intBusinessProcessId = parsedValue;
                // BusinessProcessWise runs after intBusinessProcessId is set and before the
                // commands are initialized, so it sees the new process id.
                BusinessProcessWise();
                // DocId is optional. When it is absent, the value is 0 and no existing document is
                // loaded below.
                intNavPkIssueOrderId = string.IsNullOrEmpty(navigationContext.Parameters["DocId"]) ? 0 : Convert.ToInt32(navigationContext.Parameters["DocId"]);
                CurrentItem = commonStatic.dbmlBusinessProcessList.FirstOrDefault(a => a.BusinessProcessId == Convert.ToInt32(id));
                RaisePropertyChanged("CurrentItem");
                // This title, joined from the navigation parameters with two spaces, is only a
                // fallback. Any matching CurrentItem replaces it below.
                ViewTitle = Convert.ToString(navigationContext.Parameters["ViewTitleHin"]) + "  " + Convert.ToString(navigationContext.Parameters["ViewTitleEng"]);

                if (CurrentItem != null && !string.IsNullOrEmpty(CurrentItem.ViewTitleHindi) && !string.IsNullOrEmpty(CurrentItem.ViewTitle))
                {
                    ViewTitle = Convert.ToString(CurrentItem.ViewTitleHindi) + " / " + Convert.ToString(CurrentItem.ViewTitle);
                }
                else if (CurrentItem != null)
                {
                    // Fallback order: the Hindi title, then the English title, then
                    // BusinessProcessName. With both titles present, the line above yields the
                    // form "Hindi / English".
                    ViewTitle = (!string.IsNullOrEmpty(CurrentItem.ViewTitleHindi)) ? Convert.ToString(CurrentItem.ViewTitleHindi) : ((!string.IsNullOrEmpty(CurrentItem.ViewTitle)) ? Convert.ToString(CurrentItem.ViewTitle) : CurrentItem.BusinessProcessName);
                }


                InitializeCommands();


                // An existing document is fetched only when the tracking control exists and DocId
                // is greater than 0.
                if (objucTrack != null && intNavPkIssueOrderId > 0)
                {

                    GetIndentToVenderGetByAKcId();
                }
                isBusy = false;
            }
        }
        #endregion

        #region ICommand
        /// <summary>
        /// Bound to the report viewer's load event. It captures the viewer control that every print
        /// command in this file uses.
        /// </summary>
        public RelayCommand<RoutedEventArgs> cmdReportViewerLoad
        {
            get { return _cmdReportViewerLoad; }
            private set { _cmdReportViewerLoad = value; }
        }
        private void oncmdReportViewerLoad(RoutedEventArgs obj)
        {
            // Only the first load is kept. Later load events do not replace an already captured
            // viewer.
            if (obj != null && objucReportViewerView == null)
            {
                objucReportViewerView = (ucReportViewerView)obj.OriginalSource;
            }
        }
        public ICommand cmdPrintChallan
        {
            get { return _cmdPrintChallan; }
            private set { _cmdPrintChallan = value; }
        }
        /// <summary>
        /// Prints the bank challan for the selected challan row's IssueOrderId. Business process
        /// 1436 and 1437 each choose their own report, and any other id prints nothing. This relies
        /// on cmdReportViewerLoad having already set objucReportViewerView.
        /// </summary>
        private void oncmdPrintChallan(object obj)
        {
            try
            {
                if (objdbmlIssueOrderChallanrow != null)
                {
                    if (intBusinessProcessId == 1436)
                    {
                        objucReportViewerView.ReportSetting("116_rptCommodityMillerBankChallan", objdbmlIssueOrderChallanrow.IssueOrderId);
                        objucReportViewerView.ShowHandlerDialog();
                    }
                    else if (intBusinessProcessId == 1437)
                    {
                        objucReportViewerView.ReportSetting("119_rptCommodityGAMPCSBankChallan", objdbmlIssueOrderChallanrow.IssueOrderId);
                        objucReportViewerView.ShowHandlerDialog();
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name,
                ex.Message.ToString());
            }
        }
        public ICommand cmdPrintIndent
        {
            get { return _cmdPrintIndent; }
            private set { _cmdPrintIndent = value; }
        }
        /// <summary>
        /// Prints the indent for the selected order.
        /// </summary>
        private void oncmdPrintIndent(object obj)
        {
            try
            {
                if (objdbmlIssueOrderForFPSRow == null || objdbmlIssueOrderIndent == null)
                {
                    return;
                }

                // Printing requires a non-zero FPSId, a SchemeId that is neither null nor 0, and
                // at least one indent row. If any of these fails, nothing happens.
                if (objdbmlIssueOrderForFPSRow.FPSId != 0 && objdbmlIssueOrderForFPSRow.SchemeId != null && objdbmlIssueOrderForFPSRow.SchemeId != 0 && objdbmlIssueOrderIndent != null && objdbmlIssueOrderIndent.Count > 0)
                {
                    if (intBusinessProcessId == 1436)
                    {
                        objucReportViewerView.ReportSetting("117_rptCommodityMillerIndent", Convert.ToInt32(objdbmlIssueOrderForFPSRow.IssueOrderId));
                        objucReportViewerView.ShowHandlerDialog();
                    }
                    else if (intBusinessProcessId == 1437)
                    {
                        objucReportViewerView.ReportSetting("120_rptCommodityGAMPCSIndent", Convert.ToInt32(objdbmlIssueOrderForFPSRow.IssueOrderId));
                        objucReportViewerView.ShowHandlerDialog();
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name,
                ex.Message.ToString());
            }
        }
        public ICommand cmdPrintIssueOrder
        {
            get { return _cmdPrintIssueOrder; }
            private set { _cmdPrintIssueOrder = value; }
        }
        /// <summary>
        /// Prints the issue order once it has a non-zero IssueOrderId. The early return still
        /// requires objdbmlIssueOrderIndent to be non-null, although only the order row's id is
        /// passed to the report.
        /// </summary>
        private void oncmdPrintIssueOrder(object obj)
        {
            try
            {
                if (objdbmlIssueOrderForFPSRow == null || objdbmlIssueOrderIndent == null)
                {
                    return;
                }
                if (objdbmlIssueOrderForFPSRow.IssueOrderId != 0)
                {
                    if (intBusinessProcessId == 1436)
                    {
                        objucReportViewerView.ReportSetting("118_rptCmmodityMillerIssueOrder", objdbmlIssueOrderForFPSRow.IssueOrderId);
                        objucReportViewerView.ShowHandlerDialog();
                    }
                    else if (intBusinessProcessId == 1437)
                    {
                        objucReportViewerView.ReportSetting("121_rptCmmodityGAMPCSIssueOrder", objdbmlIssueOrderForFPSRow.IssueOrderId);
                        objucReportViewerView.ShowHandlerDialog();
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name,
                ex.Message.ToString());
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Fetches quota, opening stock and earlier issues synchronously for the selected order's
        /// FPS and scheme. It uses the given commodity and category, and the allocation type from
        /// CommonHardCodeFunctions.GetGOIAllocationTypeId.
        /// </summary>
        private returndbmlFPSQuotaOpStockEarIssue FPSQuotaOpStockEarlierIssueGetBySchemeIdCategoryId(DateTime dtMonth, int intCommodityId, int intCategoryId)
        {
            returndbmlFPSQuotaOpStockEarIssue objreturndbmlFPSQuotaOpStockEarIssue = new returndbmlFPSQuotaOpStockEarIssue();
            try
            {
                int intDayMonth = Convert.ToDateTime(dtMonth).Day;
                // Subtracting the day number moves back to the last day of the previous month. For
                // example, day 15 minus 15 days, or day 1 minus 1 day, both land on that month
                // end. That month end and dtMonth are passed to the service as a pair of dates.
                DateTime dtIssueMonth = (Convert.ToDateTime(dtMonth)).AddDays(-intDayMonth);

                objreturndbmlFPSQuotaOpStockEarIssue =
                    AgentCommodity.FPSQuotaOpStockEarlierIssueGetBySchemeIdCategoryId(objdbmlIssueOrderForFPSRow.FPSId,
                    intCommodityId, CommonHardCodeFunctions.GetGOIAllocationTypeId(), Convert.ToInt32(objdbmlIssueOrderForFPSRow.SchemeId),
                    intCategoryId, dtIssueMonth, Convert.ToDateTime(dtMonth), objdbmlIssueOrderForFPSRow.IssueOrderId);

            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name,
                    ex.Message.ToString());
            }

            // If the service call throws, the empty object created at the top is returned rather
            // than null, so callers get an object with no data filled in.
            return objreturndbmlFPSQuotaOpStockEarIssue;
        }

        #endregion
    }
}
