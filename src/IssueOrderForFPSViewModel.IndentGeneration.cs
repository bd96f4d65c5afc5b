/*
 * Drives the indent-generation side of the issue-order screen for a fair price shop (FPS).
 * OnNavigatedTo reads the business process id and optional document id from the navigation
 * parameters, resolves CurrentItem and the view title, builds the commands and, for an existing
 * document, loads it. The generate-indent command first asks the commodity service for the
 * workflow state of the FPS on the indent date, then turns each requirement-calculation line into
 * an indent row using quota, opening stock and earlier issues, and keeps a backup copy of the
 * result. The print commands hand the current issue order id to the report viewer control, which
 * is captured only when that control raises its load event, so that event must fire before any
 * print. The header row objdbmlIssueOrderForFPSRow, the row collection objdbmlIssueOrderIndent and
 * intBusinessProcessId are shared by all of these steps.
 */
using System;
using System.Linq;
using System.Windows.Input;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Regions;
using System.Collections.ObjectModel;
using Common;
using Common.SmartePDSService;
using Loding;
using CommodityModule.Views;
using System.Windows;
using Common.ServiceAgent.MasterWCFAgent;
using Common.ServiceAgent.CommodityWCFAgent;
using Common.CustomControls;

namespace CommodityModule.ViewModels
{
    public partial class IssueOrderForFPSViewModel : VMbase, IConfirmNavigationRequest, INavigationAware
    {
        #region Declaration
        #region User Context details
        /// <summary>
        /// When true, ConfirmNavigationRequest asks the user before leaving the view; when false,
        /// navigation proceeds without a prompt.
        /// </summary>
        public bool ConfirmNavigation
        {
            get
            {
                return _confirmNavigation;
            }
            set
            {
                _confirmNavigation = value;
                RaisePropertyChanged(() => ConfirmNavigation);
            }
        }
        #endregion

        #region Interface Implementation
        public IInteractionRequest NavigationInteractionRequest
        {
            get { return navigationInteractionRequest; }
        }
        /// <summary>
        /// Prism calls this before navigating away; the continuation receives true to allow
        /// navigation or false to stay on this view.
        /// </summary>
        public void ConfirmNavigationRequest(NavigationContext navigationContext, Action<bool> continuationCallback)
        {
            if (!ConfirmNavigation)
            {
                continuationCallback.Invoke(true);
            }
            else
            {
                // The dialog's Confirmed flag is passed straight to the continuation, so
                // cancelling the dialog keeps the user on this view.
                navigationInteractionRequest.Raise(
                    new Confirmation { Content = "Proceed with navigation?", Title = "Confirm Navigation" },
                    x => continuationCallback(x.Confirmed));
            }
        }
        /// <summary>
        /// Prism reuses this view instance only when its CurrentItem has the same BusinessProcessId
        /// as the requested one; Convert.ToInt32 turns a missing (null) parameter into 0.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            bool result = false;

            string id = navigationContext.Parameters["BusinessProcessId"];

            if (CurrentItem != null && CurrentItem.BusinessProcessId == Convert.ToInt32(id))
            {
                result = true;
            }

            return result;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }
        /// <summary>
        /// Nothing is loaded when BusinessProcessId is missing or empty, so every step below
        /// depends on that parameter being present.
        /// </summary>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            int intID;
            var id = navigationContext.Parameters["BusinessProcessId"];
            if (!string.IsNullOrEmpty(id))
            {
                // The TryParse result is not checked, so a value that does not parse leaves intID
                // at 0.
                int.TryParse(id, out intID);
                intBusinessProcessId = intID;
                BusinessProcessWise();
                // A missing DocId gives 0, which means a new document; only a positive id makes
                // the code below load an existing record.
                intNavPkIssueOrderId = string.IsNullOrEmpty(navigationContext.Parameters["DocId"]) ? 0 : Convert.ToInt32(navigationContext.Parameters["DocId"]);
                CurrentItem = commonStatic.dbmlBusinessProcessList.FirstOrDefault(a => a.BusinessProcessId == Convert.ToInt32(id));
                RaisePropertyChanged("CurrentItem");
                // Default title taken from the navigation parameters; it is replaced below
                // whenever CurrentItem was found.
                ViewTitle = Convert.ToString(navigationContext.Parameters["ViewTitleHin"]) + "  " + Convert.ToString(navigationContext.Parameters["ViewTitleEng"]);
                
                // Title choice: with both Hindi and English titles the result is "Hindi /
                // English"; with only one, that one is used; with neither, BusinessProcessName is
                // used.
                if (CurrentItem != null && !string.IsNullOrEmpty(CurrentItem.ViewTitleHindi) && !string.IsNullOrEmpty(CurrentItem.ViewTitle))
                {
                    ViewTitle = Convert.ToString(CurrentItem.ViewTitleHindi) + " / " + Convert.ToString(CurrentItem.ViewTitle);
                }
                else if (CurrentItem != null) { ViewTitle = string.IsNullOrEmpty(CurrentItem.ViewTitleHindi) ? string.IsNullOrEmpty(CurrentItem.ViewTitle) ? CurrentItem.BusinessProcessName
                    : Convert.ToString(CurrentItem.ViewTitle) : Convert.ToString(CurrentItem.ViewTitleHindi); }
                // Commands are rebuilt on every navigation to this view, after the business
                // process id and CurrentItem have been set.
                InitializeCommands();
                // The existing document is loaded only when the tracking control is present and
                // DocId was positive.
                if (objucTrack != null)
                { if (intNavPkIssueOrderId > 0)
                    GetIndentToVenderGetByAKcId(); }
                isBusy = false;
            }
        }
        #endregion

        #endregion

        #region ReportViewerSetting
        public RelayCommand<RoutedEventArgs> cmdReportViewerLoad
        {
            get { return _cmdReportViewerLoad; }
            private set { _cmdReportViewerLoad = value; }
        }
        /// <summary>
        /// Stores the report viewer from the load event's OriginalSource the first time the event
        /// fires; every print command then depends on this field.
        /// </summary>
        void oncmdReportViewerLoad(RoutedEventArgs obj)
        {
            if (obj != null)
            {
                if (objucReportViewerView == null)
                {
                    objucReportViewerView = (ucReportViewerView)obj.OriginalSource;
                }
            }
        }
        #endregion  

        public ICommand cmdPrintChallan
        {
            get { return _cmdPrintChallan; }
            private set { _cmdPrintChallan = value; }
        }
        /// <summary>
        /// Prints the challan report for the selected challan row by its IssueOrderId; nothing
        /// happens when no challan row is selected.
        /// </summary>
        void oncmdPrintChallan(object obj)
        {
            try
            {
                if (objdbmlIssueOrderChallanrow != null)
                {
                    objucReportViewerView.ReportSetting("rptCommodityBankChallan", objdbmlIssueOrderChallanrow.IssueOrderId);
                    objucReportViewerView.ShowHandlerDialog();
                }
            }
            catch (Exception ex)
            {
                // Any failure is shown to the user with the assembly, class and method names and
                // the exception message, and the exception is not rethrown.
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
       
        public ICommand cmdPrintIndent
        {
            get { return _cmdPrintIndent; }
            private set { _cmdPrintIndent = value; }
        }
        /// <summary>
        /// Needs a header row with a non-zero FPS and scheme and at least one indent row; otherwise
        /// the command does nothing.
        /// </summary>
        void oncmdPrintIndent(object obj)
        {
            try
            {
                if (objdbmlIssueOrderForFPSRow == null || objdbmlIssueOrderIndent == null)
                {
                    return;
                }               

                if ((objdbmlIssueOrderForFPSRow.FPSId != 0 && objdbmlIssueOrderForFPSRow.SchemeId != null 
                    && objdbmlIssueOrderForFPSRow.SchemeId != 0 && objdbmlIssueOrderIndent != null && objdbmlIssueOrderIndent.Count > 0))
                {
                    // Business process 1113 prints the welfare-scheme indent report; every other
                    // process prints the general indent report, both keyed by IssueOrderId.
                    if (intBusinessProcessId == 1113)
                    {
                        objucReportViewerView.ReportSetting("rptCommodityGeneratedIndentForWelfareSchme", Convert.ToInt32(objdbmlIssueOrderForFPSRow.IssueOrderId));
                        objucReportViewerView.ShowHandlerDialog();
                    }
                    else { objucReportViewerView.ReportSetting("rptCommodityGeneratedIndent", Convert.ToInt32(objdbmlIssueOrderForFPSRow.IssueOrderId));
                    objucReportViewerView.ShowHandlerDialog(); }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }     

        public ICommand cmdPrintIssueOrder
        {
            get { return _cmdPrintIssueOrder; }
            private set { _cmdPrintIssueOrder = value; }
        }
        /// <summary>
        /// An IssueOrderId of 0 means the issue order has not been saved, so there is nothing to
        /// print yet.
        /// </summary>
        void oncmdPrintIssueOrder(object obj)
        {
            try
            {
                if (objdbmlIssueOrderForFPSRow == null || objdbmlIssueOrderIndent == null)
                {
                    return;
                }

                if (objdbmlIssueOrderForFPSRow.IssueOrderId != 0)
                {
                    objucReportViewerView.ReportSetting("rptCmmodityIssueOrder", objdbmlIssueOrderForFPSRow.IssueOrderId);
                    objucReportViewerView.ShowHandlerDialog();
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }     

        #region OpBroughtOverOpbalance
        /// <summary>
        /// Wraps the service call that returns quota, opening stock, earlier issues, rate, rebate
        /// and FPS margin for one commodity, category and allocation type of the current FPS and
        /// scheme.
        /// </summary>
        private returndbmlFPSQuotaOpStockEarIssue FPSQuotaOpStockEarlierIssueGetBySchemeIdCategoryId(DateTime dtMonth, int intCommodityId, int intCategoryId, int intAllocationTypeId)
        {
            // Starts as an empty result, which is what the caller gets back if the service call
            // throws.
            returndbmlFPSQuotaOpStockEarIssue list = new returndbmlFPSQuotaOpStockEarIssue();

            try
            {
                int intDay = Convert.ToDateTime(dtMonth).Day;
                // Subtracting the day number moves back to the last day of the previous month; for
                // day 15 of a month, 15 days are removed and the result is the last day of the
                // month before, so the range covers the whole current month up to dtMonth.
                DateTime dtmonthFromdate = Convert.ToDateTime(dtMonth).AddDays(-intDay); //Month wise Opstock show

                // The current IssueOrderId is passed along with the FPS and scheme from the header
                // row, so the service can relate the figures to this order.
                list = AgentCommodity.FPSQuotaOpStockEarlierIssueGetBySchemeIdCategoryId(objdbmlIssueOrderForFPSRow.FPSId, intCommodityId,
               intAllocationTypeId, Convert.ToInt32(objdbmlIssueOrderForFPSRow.SchemeId), intCategoryId, dtmonthFromdate, Convert.ToDateTime(dtMonth), objdbmlIssueOrderForFPSRow.IssueOrderId);
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }

            return list;
        }

        #endregion

        #region Command
        /// <summary>
        /// Builds the indent rows for the selected FPS and indent date. The workflow status decides
        /// whether generation may go on; then each requirement line is priced and its quantities
        /// are worked out, and only rows with a positive quota are kept.
        /// </summary>
        private void oncmdGenerateIndentRow(object obj)
        {
            try
            {                
                // The FPS and scheme must both be chosen and non-zero; otherwise the user is asked
                // to select an FPS.
                if (objdbmlIssueOrderForFPSRow != null && objdbmlIssueOrderForFPSRow.FPSId != 0
                    && objdbmlIssueOrderForFPSRow.SchemeId != null && objdbmlIssueOrderForFPSRow.SchemeId != 0)
                {                   /** Scheme wise check indent for fps**/
                    // The indent date drives the workflow check, the requirement calculation and
                    // the month used below, so generation stops without it.
                    if (!objdbmlIssueOrderForFPSRow.IndentDate.HasValue)
                    {
                        commonStatic.MessageBoxInformation("Please select Indent date");
                        return;
                    }
                    // The wait indicator is closed before each message box and again in the
                    // finally block, so every exit path hides it.
                    WaitClass.showPleaseWait(2);
                    returndbmlIssurOrderForFPSWorkFlowStatusView objdbmlIssurOrderForFPSWorkFlowStatusView = AgentCommodity.IssurOrderForFPSWorkFlowStatusGetbyBPIdFPSIdIndentDate(intBusinessProcessId, objdbmlIssueOrderForFPSRow.FPSId, objdbmlIssueOrderForFPSRow.IndentDate.Value);
                    if (objdbmlIssurOrderForFPSWorkFlowStatusView != null)
                    {
                        // Status 5 with at least one matching record means an indent is already in
                        // progress for this FPS and month; its details are shown and generation
                        // stops.
                        if ((objdbmlIssurOrderForFPSWorkFlowStatusView.listdbmlIssurOrderForFPSWorkFlowStatusView.Count > 0) && (objdbmlIssurOrderForFPSWorkFlowStatusView.Status.StatusId == 5))
                        {
                            // The first matching workflow record is kept in rowCheckIndent, and
                            // its fields are read into locals to build the message.
                            rowCheckIndent = objdbmlIssurOrderForFPSWorkFlowStatusView.listdbmlIssurOrderForFPSWorkFlowStatusView.FirstOrDefault();
                            int IntFPSId = rowCheckIndent.FPSId;
                            int IntAcknowledgementId = rowCheckIndent.AcknowledgementId;
                            string strZZStatus = rowCheckIndent.ZZStatus;
                            string strZZUserName = rowCheckIndent.ZZUserName;
                            string strZZWorkFlowName = rowCheckIndent.ZZWorkFlowName;                            
                            DateTime StrIndentDate = rowCheckIndent.IndentDate;

                            WaitClass.closePleaseWait();
                            commonStatic.MessageBoxInformation("Indent Already under process for the Month of FPS \n Acknowledgment No. : " + IntAcknowledgementId + "\n Indent Date :" + StrIndentDate + " \n User Name : " + strZZUserName + "\n Workflow Name : " + strZZWorkFlowName + "\n WorkFlow status :" + strZZStatus);
                            return;
                        }

                        else if (objdbmlIssurOrderForFPSWorkFlowStatusView.Status.StatusId == 2)
                        {
                            WaitClass.closePleaseWait();
                            commonStatic.MessageBoxConfirmation("This is Last Indent for the Month of FPS");
                        }
                        else if (objdbmlIssurOrderForFPSWorkFlowStatusView.Status.StatusId == 3)
                        {
                            WaitClass.closePleaseWait();
                            commonStatic.MessageBoxInformation("Indent not generate.\n Already Three times indent generated for the Month of FPS..");
                            return;
                        }                      
                    }
                    else
                    {
                        WaitClass.closePleaseWait();
                        commonStatic.MessageBoxError(objdbmlIssurOrderForFPSWorkFlowStatusView.Status.Status);
                        return;
                    }
                    /** Scheme wise check indent for fps**/
                    returndbmlRequirementCalculation objdbmlRequirementCalculation = Agent.RequirementCalculationGetByFPSIdForGenerateIndentRow(objdbmlIssueOrderForFPSRow.FPSId, objdbmlIssueOrderForFPSRow.IndentDate.Value);
                    // The existing collection instance is reused and cleared rather than replaced,
                    // so anything already holding this instance sees the new rows.
                    if (objdbmlIssueOrderIndent == null)
                    {
                        objdbmlIssueOrderIndent = new ObservableCollection<dbmlIssueOrderIndent>();
                    }
                    objdbmlIssueOrderIndent.Clear();

                    // SrNo advances only when a row is kept, so the kept rows are numbered 1, 2, 3
                    // with no gaps.
                    int SrNo = 1;
                    foreach (var itm in objdbmlRequirementCalculation.objdbmlRequirementCalculation)
                    {
                        dbmlIssueOrderIndent objdbmlIssueOrderIndentrow = new dbmlIssueOrderIndent();
                        objdbmlIssueOrderIndentrow.SrNo = SrNo;
                        objdbmlIssueOrderIndentrow.CommodityId = itm.CommodityId;
                        objdbmlIssueOrderIndentrow.CategoryId = itm.CategoryId;
                        objdbmlIssueOrderIndentrow.UOMId = 3;
                        objdbmlIssueOrderIndentrow.AllocationTypeId = itm.AllocationTypeId;
                        // Today's date is the fallback month when the month list has no entry for
                        // the indent date's month and year.
                        DateTime dtMonth = System.DateTime.Now.Date;
                        int intMonth = Convert.ToDateTime(objdbmlIssueOrderForFPSRow.IndentDate).Month;
                        int intYear = Convert.ToDateTime(objdbmlIssueOrderForFPSRow.IndentDate).Year;
                        // The row's Month comes from the entry in objdbmlMonthYearList with the
                        // same month and year as the indent date, if there is one.
                        if(objdbmlMonthYearList.Where(a => a.Month == intMonth && a.Year == intYear).FirstOrDefault()!=null)
                        {
                            objdbmlIssueOrderIndentrow.Month = objdbmlMonthYearList.Where(a => a.Month == intMonth && a.Year == intYear).FirstOrDefault().Date;
                        }
                        else
                        {
                            objdbmlIssueOrderIndentrow.Month = dtMonth;
                        }
                        // dtMonth is read back from the row's Month, so the quota lookup below
                        // uses the same month that was stored on the row.
                        DateTime.TryParse(Convert.ToString(objdbmlIssueOrderIndentrow.Month), out dtMonth);
                        //// CATEGORY WISE CURRENT PORTION WILL BE DIFFERENT
                        returndbmlFPSQuotaOpStockEarIssue objdbmlFPSQuotaOpStockEarlierIssue = FPSQuotaOpStockEarlierIssueGetBySchemeIdCategoryId(dtMonth, itm.CommodityId, itm.CategoryId, itm.AllocationTypeId);

                        // Status 1 is success; with an empty result list the row keeps its
                        // defaults and is then dropped unless its Quota is above zero.
                        if (objdbmlFPSQuotaOpStockEarlierIssue.objdbmlStatus.StatusId == 1)
                        {
                            if (objdbmlFPSQuotaOpStockEarlierIssue.objdbmlFPSQuotaOpStockEarIssue.Count > 0)
                            {
                                objdbmlIssueOrderIndentrow.Quota = objdbmlFPSQuotaOpStockEarlierIssue.objdbmlFPSQuotaOpStockEarIssue.FirstOrDefault().Quota;
                                objdbmlIssueOrderIndentrow.AllreadyLifted = objdbmlFPSQuotaOpStockEarlierIssue.objdbmlFPSQuotaOpStockEarIssue.FirstOrDefault().EarlierIssued;

                                // A null earlier-issued figure is treated as 0 so that the
                                // eligible-quantity sum below does not become null.
                                if (objdbmlIssueOrderIndentrow.AllreadyLifted == null)
                                {
                                    objdbmlIssueOrderIndentrow.AllreadyLifted = 0;
                                }

                                // OpeningStock is taken from the service only while it is still 0
                                // on this newly created row.
                                if (objdbmlIssueOrderIndentrow.OpeningStock == 0)
                                {
                                    objdbmlIssueOrderIndentrow.OpeningStock = Convert.ToDecimal(objdbmlFPSQuotaOpStockEarlierIssue.objdbmlFPSQuotaOpStockEarIssue.FirstOrDefault().OpStock);
                                }

                                // Eligible quantity is quota less what has already been lifted and
                                // what is in stock; for example, quota 100, lifted 20 and opening
                                // stock 15 give 65.
                                objdbmlIssueOrderIndentrow.EligibleQuantity = objdbmlIssueOrderIndentrow.Quota - (objdbmlIssueOrderIndentrow.AllreadyLifted + objdbmlIssueOrderIndentrow.OpeningStock);
                                // Indent, approved and issued quantities all start equal to the
                                // eligible quantity.
                                objdbmlIssueOrderIndentrow.IndentQuantity = Convert.ToDecimal(objdbmlIssueOrderIndentrow.EligibleQuantity);
                                objdbmlIssueOrderIndentrow.ApprovedQuantity = Convert.ToDecimal(objdbmlIssueOrderIndentrow.IndentQuantity);
                                objdbmlIssueOrderIndentrow.IssuedQuantity = objdbmlIssueOrderIndentrow.IndentQuantity;
                                objdbmlIssueOrderIndentrow.Rate = Convert.ToDecimal(objdbmlFPSQuotaOpStockEarlierIssue.objdbmlFPSQuotaOpStockEarIssue.FirstOrDefault().Rate);
                                decimal objctvalue = 0;
                                decimal.TryParse(Convert.ToString(objdbmlIssueOrderIndentrow.IssuedQuantity), out objctvalue);
                                decimal dbrebate = 0;
                                decimal.TryParse(Convert.ToString(objdbmlFPSQuotaOpStockEarlierIssue.objdbmlFPSQuotaOpStockEarIssue.FirstOrDefault().Rebate), out dbrebate);
                                // Rebate is the issued quantity divided by 100 times the rebate
                                // figure; 65 issued with a rebate of 2 gives 1.3.
                                decimal Rebate = (objctvalue / 100) * (dbrebate);
                                // The raw rebate figure from the service is kept in a field; after
                                // the loop it holds the value from the last row priced.
                                decRebateFromFunCall = dbrebate;
                                objdbmlIssueOrderIndentrow.Rebate = Rebate;
                                decimal fpsmargin = 0;
                                decimal.TryParse(Convert.ToString(objdbmlFPSQuotaOpStockEarlierIssue.objdbmlFPSQuotaOpStockEarIssue.FirstOrDefault().FPSMargin), out fpsmargin);
                                // FPS margin is worked out the same way; 65 issued with a margin
                                // of 3 gives 1.95.
                                decimal FPSmargin = (objctvalue / 100) * (fpsmargin);
                                decFPSMarginFromFunCall = fpsmargin;
                                objdbmlIssueOrderIndentrow.FPSMargin = FPSmargin;
                                decimal RebateFPSMargin = 0;
                                RebateFPSMargin = Rebate + FPSmargin;
                                // Amount is approved quantity times rate less rebate and margin;
                                // with 65 at a rate of 20 this is 1300 minus 3.25, which is
                                // 1296.75.
                                objdbmlIssueOrderIndentrow.Amount = Convert.ToDecimal(objdbmlIssueOrderIndentrow.ApprovedQuantity * objdbmlIssueOrderIndentrow.Rate - RebateFPSMargin);
                            }
                        }
                        else
                        {
                            // A failed lookup for any line shows the service message and clears
                            // every row built so far, so no partial indent is left; the empty
                            // result then clears the backup below.
                            commonStatic.MessageBoxError(objdbmlFPSQuotaOpStockEarlierIssue.objdbmlStatus.Status);
                            objdbmlIssueOrderIndent.Clear();
                            break;
                        }  
                        // End CATEGORY WISE CURRENT PORTION WILL BE DIFFERENT

                        if (objdbmlIssueOrderIndentrow.Quota > 0)
                        {
                            SrNo = SrNo + 1;
                            objdbmlIssueOrderIndent.Add(objdbmlIssueOrderIndentrow);
                        }
                    }
                    // The backup copy holds the rows exactly as generated; it is emptied when no
                    // rows were produced.
                    if (objdbmlIssueOrderIndent.Count > 0)
                    {
                        GeneralColl<dbmlIssueOrderIndent>.CopyCollection(objdbmlIssueOrderIndent, listIssueOrderIndentBkp);
                    }
                    else
                    {
                        listIssueOrderIndentBkp.Clear();
                    }
                }
                else
                {
                    commonStatic.MessageBoxInformation("Please select FPS");
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());               
            }
            finally
            {
                WaitClass.closePleaseWait();
            }
        }
        #endregion

        #region Methods
        #region CommodityCategoryGetBySchemeTypeIdsInListCompleted
        /// <summary>
        /// Handles the completion of the asynchronous category request. Depending on the business
        /// process (1111, 1113 or 1228), it keeps only the categories of the matching scheme type
        /// and turns them into objdbmlCommodityCategory entries.
        /// </summary>
        private void CommodityCategoryGetBySchemeTypeIdsInListCompleted(object sender, CommodityCategoryGetBySchemeTypeIdsInListCompletedEventArgs e)
        {
            try
            {
                returndbmlCommodityCategory objReturndbmlCommodityCategory = e.Result;
                // A non-null result with status 1 is required before any list is rebuilt;
                // otherwise the service status message is shown and the busy flag is cleared.
                if (objReturndbmlCommodityCategory != null && objReturndbmlCommodityCategory.objdbmlStatus.StatusId == 1)
                {
                    // For a business process other than the three handled below, the scheme view
                    // list stays this new empty collection and objdbmlCommodityCategory is left as
                    // it was.
                    objdbmlSchemeCategoryView = new ObservableCollection<dbmlSchemeCategoryView>();

                    if (intBusinessProcessId == 1111)
                    {
                        objdbmlSchemeCategoryView = objReturndbmlCommodityCategory.objdbmlSchemeCategoryView;
                        if (objdbmlSchemeCategoryView != null && objdbmlSchemeCategoryView.Count > 0)
                        {
                            objdbmlCommodityCategory = new ObservableCollection<dbmlCommodityCategory>();
                            // The scheme-type id for this process comes from
                            // CommonHardCodeFunctions and is compared with each entry's
                            // SchemeTypeId.
                            foreach (var itm in objdbmlSchemeCategoryView.Where(a => a.SchemeTypeId == Convert.ToInt32(CommonHardCodeFunctions.GetDistinctSchemeCategoryViewGetBySchemeTypeIdsTPDS())).ToList())
                            {
                                // This local has the same name as the field and hides it inside
                                // the loop, so the field keeps the full list while the local holds
                                // one item.
                                dbmlSchemeCategoryView objdbmlSchemeCategoryView = itm;
                                objdbmlCommodityCategory.Add(new dbmlCommodityCategory { CategoryId = objdbmlSchemeCategoryView.CategoryId.Value, Category = objdbmlSchemeCategoryView.Category });
                            }
                        }
                    }
                    else if (intBusinessProcessId == 1113)
                    {
                        objdbmlSchemeCategoryView = objReturndbmlCommodityCategory.objdbmlSchemeCategoryView;
                        if (objdbmlSchemeCategoryView != null && objdbmlSchemeCategoryView.Count > 0)
                        {
                            objdbmlCommodityCategory = new ObservableCollection<dbmlCommodityCategory>();
                            // Same filtering as above, but with the scheme type returned for the
                            // welfare-scheme process.
                            foreach (var itm in objdbmlSchemeCategoryView.Where(a => a.SchemeTypeId == Convert.ToInt32(CommonHardCodeFunctions.GetDistinctSchemeCategoryViewGetBySchemeTypeIdsForFPSWelfreScheme())).ToList())
                            {
                                dbmlSchemeCategoryView objdbmlSchemeCategoryView = itm;
                                objdbmlCommodityCategory.Add(new dbmlCommodityCategory { CategoryId = objdbmlSchemeCategoryView.CategoryId.Value, Category = objdbmlSchemeCategoryView.Category });
                            }
                        }
                    }
                    else if (intBusinessProcessId == 1228)
                    {
                        objdbmlSchemeCategoryView = objReturndbmlCommodityCategory.objdbmlSchemeCategoryView;
                        if (objdbmlSchemeCategoryView != null && objdbmlSchemeCategoryView.Count > 0)
                        {
                            objdbmlCommodityCategory = new ObservableCollection<dbmlCommodityCategory>();
                            // Same filtering again, with the scheme type returned for the
                            // Annapurna-scheme process.
                            foreach (var itm in objdbmlSchemeCategoryView.Where(a => a.SchemeTypeId == Convert.ToInt32(CommonHardCodeFunctions.GetDistinctSchemeCategoryViewGetBySchemeTypeIdsForFPSAnnapurnaScheme())).ToList())
                            {
                                dbmlSchemeCategoryView objdbmlSchemeCategoryView = itm;
                                objdbmlCommodityCategory.Add(new dbmlCommodityCategory { CategoryId = objdbmlSchemeCategoryView.CategoryId.Value, Category = objdbmlSchemeCategoryView.Category });
                            }                            
                        }
                    }
                }
                else
                {
                    isBusy = false; commonStatic.MessageBoxError(objReturndbmlCommodityCategory.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion       
        #endregion

        #region checkIndent
        /// <summary>
        /// Plain property without change notification, so the view does not see a new list assigned
        /// here.
        /// </summary>
        public ObservableCollection<dbmlIssurOrderForFPSWorkFlowStatusView> listCheckIndent
        {
            get
            {
                return _listCheckIndent;
            }
            set
            {
                _listCheckIndent = value;
            }
        }

        /// <summary>
        /// Set by the generate-indent command to the first workflow record that blocked generation;
        /// it raises no change notification.
        /// </summary>
        public dbmlIssurOrderForFPSWorkFlowStatusView rowCheckIndent
        {

            get
            {
                return _rowCheckIndent;
            }
            set
            {
                _rowCheckIndent = value;
            }
        }
        #endregion
        // This method returns true if the given work flow is the last one in sequence.
        private bool CheckLastWorkFlowStatus(dbmlWorkFlow itm)
        {
            // A null Sequence on the given item never equals the maximum, so such an item is never
            // treated as the last one.
            int? LastWorkflowSequence = itm.Sequence;
            // Max ignores null sequences; objdbmlWorkFlow must contain at least one non-null
            // Sequence, because otherwise Max returns null and reading .Value throws.
            int MaxWorkflowSequence = objdbmlWorkFlow.Max(seq => seq.Sequence).Value;
            bool IsLastWorkFlow = LastWorkflowSequence == MaxWorkflowSequence;
            return IsLastWorkFlow;
        }
    }
}
