/*
 * Holds the goods issue screen's weighbridge reading, gate pass printing, search and empty bag
 * weight logic. Weighbridge text arrives on a serial port in chunks and is joined until a complete
 * reading arrives. Print and search commands take a string parameter that picks the branch to run.
 * Each search mode flag, when set true, reshows the matching input panel, clears the results and
 * sets or clears the document month. The search then sends that month or a token date to the
 * commodity agent, and the returned rows replace listSearch.
 */
using System;
using System.Reflection;

using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;

using DevExpress.Xpf.Editors;

using System.Data.Services.Client;
using System.Collections.ObjectModel;


using Common;
using Common.ServiceAgent.CommodityWCFAgent;

using Common.SmartePDSService;
using Common.WCFDataServiceRefrence;
using Common.CustomControls;

using System.IO.Ports;
using System.Windows.Input;
using System.Windows;

using CommodityModule.Views;
using CommodityModule.ChildWindow;
using System.Web;
using GalaSoft.MvvmLight.Command;

namespace CommodityModule.ViewModels
{
    public partial class GoodsIssueViewModel : VMbase, IConfirmNavigationRequest, INavigationAware
    {
        #region Variable Declaration
        ucReportViewerView objucReportViewerView;
        int? _ActionId;
        int? _WorkFlowId;
        int? _HoldActionId;
        DateTime? _SearchByTokenDate;
        readonly InteractionRequest<Confirmation> navigationInteractionRequest;
        /// <summary>
        /// new DateTime() is DateTime.MinValue, so this and dtServerDate hold that value until
        /// something assigns them.
        /// </summary>
        DateTime objDateTime = new DateTime();
        DateTime dtServerDate = new DateTime();
        ucButtonControl objucButtonControl;
        ucWorkFlow objucWorkFlow;
        GoodsIssueinFPSNoPopupView objGoodsIssueinFPSNoPopupView;
        GoodsIssueOpenTokenNoPopupView objGoodsIssueOpenTokenNoPopupView;
        ucAttachment objucAttachment;
        ucTrack objucTrack;
        ucSubmitWindow objucSubmitWindow;
        ucChangeStatusWindow objucChangeStatusWindow;
        GoodsIssueSearchView objGoodsIssueSearchView;
        returndbmlGoodsIssue objreturndbmlGoodsIssue;
        edmxPendingIssueOrderForFPSView objedmxIssueOrderForFPSView;
        edmxPendingIssueorderForMDM objedmxPendingIssueorderForMDM;
        edmxPendingIssueOrderForWelfareFPSView objedmxPendingIssueOrderForWelfareFPSView;
        /// <summary>
        /// Starts at 0, as does intWFTypeId, until a value is assigned.
        /// </summary>
        int intWFSequence = 0;
        int intWFTypeId = 0;
        dbmlPendingIssueorderForICD objedmxPendingIssueorderForICDS;
        dbmlPendingIssueOrderForMillerView rowPendingIssueOrderForMillerView;
        ObservableCollection<dbmlBPWFElementLinkView> _objdbmlBPWFElementLinkViewForAdd;
        ObservableCollection<dbmlBPWFElementLinkView> _objdbmlBPWFElementLinkView;
        ObservableCollection<dbmlWorkFlowActivityView> _objdbmlWorkFlowActivityView;
        ObservableCollection<dbmlWorkFlow> _objdbmlWorkFlow;
        ObservableCollection<dbmlCommodity> _objdbmlCommodityList;
        ObservableCollection<dbmlCommodity> _listCommodityAll;
        ObservableCollection<dbmlUOM> _objdbmlUOM;
        ObservableCollection<dbmlIssueOrderForFPS> _listIssueOrderForFPS;
        ObservableCollection<dbmlMDMContractor> _listMDMContractor;
        ObservableCollection<dbmlICDSContractor> _listICDSContractor;
        dbmlGoodsIssue _objdbmlGoodsIssueRow;
        ObservableCollection<dbmlGoodsIssue> _listGlobaldbmlGoodsIssue;
        ObservableCollection<dbmlIssueOrderIndentSummary> _listIssueOrderIndentSummary;
        ObservableCollection<dbmlIssueOrderForMDMSummary> _listdbmlIssueOrderForMDMSummary;
        ObservableCollection<dbmlIssueOrderForICDSSummary> _listdbmlIssueOrderForICDSSummary;
        ObservableCollection<dbmlGoodsIssueLoadingSummary> _listdbmlGoodsIssueLoadingSummary;
        ObservableCollection<dbmlGoodsIssueLoadingSummary> _listGlobalGoodsIssueLoadingSummary;
        dbmlGoodsIssueLoadingSummary _objdbmlGoodsIssueLoadingSummary;
        dbmlGoodsIssueCommodityCategoryWise _objdbmlGoodsIssueCommodityCategoryWiseRow;
        ObservableCollection<dbmlIssueOrderIndent> _listIssueOrderIndent;
        ObservableCollection<dbmlGoodsIssueCommodityCategoryWise> _listdbmlGoodsIssueCommodityCategoryWise;
        ObservableCollection<dbmlGoodsIssueCommodityCategoryWise> _listGlobalGoodsIssueCommodityCategoryWise;
        dbmlGoodsIssueLoadingDetail _objdbmlGoodsIssueLoadingDetailRow;
        ObservableCollection<dbmlGoodsIssueLoadingDetail> _listdbmlGoodsIssueLoadingDetail;
        ObservableCollection<dbmlGoodsIssueLoadingDetail> _listGlobalGoodsIssueLoadingDetail;

        /// <summary>
        /// Null until a search mode setter runs; the FPS, All, Welfare, MDM and ICDS modes set it
        /// to DateTime.Now, and the token, open and close modes set it back to null.
        /// </summary>
        DateTime? _SearchByDocumentMonth = null;
        private bool _isBusy = false;
        int intBusinessProcessId;
        DateTime? _dtFromDate;
        DateTime? _dtToDate;

        /// <summary>
        /// Context for WCF Data Services queries; the DataServiceQuery fields below hold individual
        /// queries.
        /// </summary>
        private DataServiceContext _DSClient;
        /// <summary>
        /// Static, so one query object is shared by every instance of this view model rather than
        /// held per screen.
        /// </summary>
        static DataServiceQuery _DSQueryGodown;
        DataServiceQuery _DSQuerySchmeCategory;
        DataServiceQuery _DSQueryFPSGetAll;
        DataServiceQuery _DSQueryFPSGetAllName;
        DataServiceQuery _DSOpenTokenSearch;
        DataServiceQuery _DSCloseTokenSearch;
        DataServiceQuery _DSPendingIssueOrderWelfareFPSAdd;
        DataServiceQuery _DSPendingIssueOrderFPSAdd;
        DataServiceQuery _DSPendingIssueOrderMDMAdd;
        DataServiceQuery _DSPendingIssueOrderICDSAdd;
        ObservableCollection<dbmlCommodityCategory> _objdbmlCommodityCategory;
        ObservableCollection<dbmlSchemeCategoryView> _objdbmlSchemeCategoryView;
        ObservableCollection<dbmlSchemeCategory> _objdbmlDistinctSchemeCategory;
        SmartCardReadWriteView objucCategoryWiseCommodityInward;

        /// <summary>
        /// Defaults to false until assigned.
        /// </summary>
        bool _confirmNavigation;
        #endregion

        #region SerialPort Variable Declaration

        // The port the last connect opened, closed before the next connect opens COM1 again.
        SerialPort spWeighBridge;

        /// <summary>
        /// Runs for each DataReceived event on the port, so one weighing can call it several times.
        /// Example: the earlier buffer holds a finished "0 kg", then chunk "12" arrives, giving
        /// "12" with the port left open; chunk "34 kg" then gives "1234 kg" and closes the port.
        /// </summary>
        public void DataReceivedHandler(object sender, SerialDataReceivedEventArgs e)
        {
            try
            {
                SerialPort sp = (SerialPort)sender;
                // ReadExisting returns only the bytes buffered so far, so a reading that arrives
                // in several chunks is joined to the chunks before it until its unit ('k')
                // arrives. A reading already complete is not joined to.
                string strData = (strGetWeightFirst.Contains("k") ? "" : strGetWeightFirst) + sp.ReadExisting();
                // Both buffers are cleared and then given the same accumulated text, so after
                // every chunk the first and second weight strings are identical.
                strGetWeightFirst = null;
                strGetWeightSecond = null;
                strGetWeightFirst = strData;
                strGetWeightSecond = strData;
                // The port is closed once the reading is complete, so each weighing must reopen it
                // before the next reading can arrive.
                if (strData.Contains("k"))
                {
                    sp.Close();
                }
            }
            catch (Exception EX)
            {
                // Any failure while reading is shown with its stack trace rather than rethrown.
                MessageBox.Show(EX.Message + "\n" + EX.StackTrace);
            }
        }

        /// <summary>
        /// Each setter stores the flag and raises change notification, so bound controls update
        /// their enabled state.
        /// </summary>
        public bool IsEnabledCOMPort { get { return _IsEnabledCOMPort; } set { _IsEnabledCOMPort = value; this.RaisePropertyChanged("IsEnabledCOMPort"); } }
        public bool IsEnabledFirstWeight { get { return _IsEnabledFirstWeight; } set { _IsEnabledFirstWeight = value; this.RaisePropertyChanged("IsEnabledFirstWeight"); } }
        public bool IsEnabledSecondWeight { get { return _IsEnabledSecondWeight; } set { _IsEnabledSecondWeight = value; this.RaisePropertyChanged("IsEnabledSecondWeight"); } }
       
        #endregion

        #region Search Variable Decleration
        /// <summary>
        /// Replaced as a whole by every search and by every search mode setter, and the change
        /// notification makes the bound grid rebind to the new collection.
        /// </summary>
        public ObservableCollection<dbmlGoodsIssueSearchOptionView> listSearch
        {
            get { return _listSearch; }
            set
            {
                _listSearch = value;
                RaisePropertyChanged("listSearch");
            }
        }

        /// <summary>
        /// Private setter, so only this class assigns the command; the string command parameter is
        /// passed on to oncmdSearchOperation or oncmdPrint.
        /// </summary>
        public ICommand cmdSearchOperation { get; private set; }
        public ICommand cmdPrint { get; private set; }

        /// <summary>
        /// Does nothing for a null parameter or when no saved row is selected, meaning
        /// rowGoodsIssue is null or its GoodsIssueId is below 1.
        /// </summary>
        private void oncmdPrint(object obj)
        {
            try
            {
                if (obj == null)
                {
                    return;
                }

                if (rowGoodsIssue == null || rowGoodsIssue.GoodsIssueId < 1)
                {
                    return;
                }

                if (obj.ToString() == "PrintGatePass")
                {
                    // RefBPId chooses the report name: 1111 and 1113 both use
                    // rptCommodityGatePass, while 1227 and 1229 use
                    // rptCommodityGatePassOtherScheme. Any other RefBPId prints nothing and shows
                    // no message.
                    if (rowGoodsIssue.RefBPId == 1111)
                    {
                        objucReportViewerView.ReportSetting("rptCommodityGatePass", Convert.ToInt32(rowGoodsIssue.GoodsIssueId));
                        objucReportViewerView.ShowHandlerDialog();
                    }
                    else if (rowGoodsIssue.RefBPId == 1113)
                    {
                        objucReportViewerView.ReportSetting("rptCommodityGatePass", Convert.ToInt32(rowGoodsIssue.GoodsIssueId));
                        objucReportViewerView.ShowHandlerDialog();
                    }
                    else if ((rowGoodsIssue.RefBPId == 1227) || (rowGoodsIssue.RefBPId == 1229))
                    {
                        objucReportViewerView.ReportSetting("rptCommodityGatePassOtherScheme", Convert.ToInt32(rowGoodsIssue.GoodsIssueId));
                        objucReportViewerView.ShowHandlerDialog();
                    }
                }
                else if (obj.ToString() == "UpdateCard")
                {
                    // Passes the selected issue's id to the smart card view so it knows which
                    // goods issue the card update belongs to.
                    if (rowGoodsIssue != null && rowGoodsIssue.GoodsIssueId > 0)
                    {
                        objucCategoryWiseCommodityInward.intGoodIssueId = rowGoodsIssue.GoodsIssueId;
                    }
                }
                else if (obj.ToString() == "CloseUpdateCardWindow")
                {
                }
            }
            catch (Exception EX)
            {
                // The error is reported with the assembly, class and method names plus the
                // message, and the method then returns normally.
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name
                 , MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString()
                 , MethodInfo.GetCurrentMethod().Name, EX.Message.ToString()
                 );
            }
        }

        /// <summary>
        /// The string parameter selects the action: "GetDataSearch" runs a query and
        /// "CloseSearchWindow" hides the search dialog. Each search flag that is true runs its own
        /// query and replaces listSearch, so if more than one flag is true, the last one checked
        /// wins.
        /// </summary>
        private void oncmdSearchOperation(object obj)
        {
            try
            {
                if (obj != null)
                {
                    #region Go
                    if (obj.ToString() == "GetDataSearch")
                    {
                        // Any text that does not parse as an integer leaves this at 0. Both the
                        // raw text and this number go to the agent, and this local hides the FPSNo
                        // label property.
                        int FPSNo = 0;
                        int.TryParse(Convert.ToString(SearchByFPSNo), out FPSNo);
                        // Token No, Token Date, Open and Close searches use this date, which falls
                        // back to today when no token date is picked.
                        DateTime dt = DateTime.Now.Date;
                        if (SearchByTokenDate != null)
                        {
                            dt = (DateTime)SearchByTokenDate;
                        }

                        if (IsSearchByFPSNo == true)
                        {
                            if (SearchByFPSNo == null || SearchByFPSNo.Trim() == string.Empty)
                            {
                                commonStatic.MessageBoxInformation("Please enter FPS No.");
                                return;
                            }

                            Loding.WaitClass.showPleaseWait(2);

                            // The cast needs SearchByDocumentMonth to be non-null, and
                            // IsSearchByFPSNo's setter makes it so by setting it to DateTime.Now.
                            // The All, Welfare, MDM and ICDS branches below depend on the same
                            // rule.
                            listSearch = AgentCommodity.GoodsIssueGeyBySearchOption(SearchByFPSNo, FPSNo, intBusinessProcessId, (DateTime)SearchByDocumentMonth, "FPSNo").listGoodsIssueSearchOptionView;
                        }

                        if (IsSearchByTokenNo == true)
                        {
                            // Token No mode reads the same SearchByFPSNo text box, and only the
                            // label in FPSNo changes between the two modes.
                            if (SearchByFPSNo == null || SearchByFPSNo.Trim() == string.Empty)
                            {
                                commonStatic.MessageBoxInformation("Please enter Token No.");
                                return;
                            }
                            Loding.WaitClass.showPleaseWait(2);
                            listSearch = AgentCommodity.GoodsIssueGeyBySearchOption(SearchByFPSNo, FPSNo, intBusinessProcessId, dt, "TokenNo").listGoodsIssueSearchOptionView;
                        }


                        // For a token date search, the null check makes sure dt holds the picked
                        // date and not the today fallback.
                        if (IsSearchByTokenDate == true)
                        {
                            if (SearchByTokenDate == null)
                            {
                                commonStatic.MessageBoxInformation("Please enter Token Date.");
                                return;
                            }

                            Loding.WaitClass.showPleaseWait(2);
                            listSearch = AgentCommodity.GoodsIssueGeyBySearchOption(SearchByFPSNo, FPSNo, intBusinessProcessId, dt, "TokenDate").listGoodsIssueSearchOptionView;
                        }

                        // Open and Close searches need no input, so they have no validation step
                        // and query with dt directly.
                        if (IsSearchByOpen == true)
                        {
                            Loding.WaitClass.showPleaseWait(2);
                            listSearch = AgentCommodity.GoodsIssueGeyBySearchOption(SearchByFPSNo, FPSNo, intBusinessProcessId, dt, "Open").listGoodsIssueSearchOptionView;
                        }

                        if (IsSearchByClose == true)
                        {
                            Loding.WaitClass.showPleaseWait(2);
                            listSearch = AgentCommodity.GoodsIssueGeyBySearchOption(SearchByFPSNo, FPSNo, intBusinessProcessId, dt, "Close").listGoodsIssueSearchOptionView;
                        }

                        if (IsSearchAll == true)
                        {
                            Loding.WaitClass.showPleaseWait(2);
                            listSearch = AgentCommodity.GoodsIssueGeyBySearchOption(SearchByFPSNo, FPSNo, intBusinessProcessId, (DateTime)SearchByDocumentMonth, "All").listGoodsIssueSearchOptionView;
                        }
                        if (IsWelfareSearchAll == true)
                        {
                            Loding.WaitClass.showPleaseWait(2);
                            listSearch = AgentCommodity.GoodsIssueGeyBySearchOption(SearchByFPSNo, FPSNo, intBusinessProcessId, (DateTime)SearchByDocumentMonth, "Welfare").listGoodsIssueSearchOptionView;
                        }
                        if (IsMDMSearchAll == true)
                        {
                            Loding.WaitClass.showPleaseWait(2);
                            listSearch = AgentCommodity.GoodsIssueGeyBySearchOption(SearchByFPSNo, FPSNo, intBusinessProcessId, (DateTime)SearchByDocumentMonth, "MDM").listGoodsIssueSearchOptionView;
                        }

                        if (IsICDSSearchAll == true)
                        {
                            Loding.WaitClass.showPleaseWait(2);
                            listSearch = AgentCommodity.GoodsIssueGeyBySearchOption(SearchByFPSNo, FPSNo, intBusinessProcessId, (DateTime)SearchByDocumentMonth, "ICDS").listGoodsIssueSearchOptionView;
                        }

                        // The wait indicator is closed on both paths. A null result closes it
                        // without a message, and only an empty list reports that no record was
                        // found.
                        if (listSearch != null && listSearch.Count == 0)
                        {
                            Loding.WaitClass.closePleaseWait();
                            commonStatic.MessageBoxInformation("Record not found for this selection.");
                        }
                        else
                        {
                            Loding.WaitClass.closePleaseWait();
                        }

                    }
                    #endregion

                    #region Cancel
                    if (obj.ToString() == "CloseSearchWindow")
                    {
                        objGoodsIssueSearchView.HideHandlerDialog();
                    }
                    #endregion
                }
            }
            catch (Exception EX)
            {
                // The wait indicator is closed before the error is reported, so it does not stay
                // open after a failed agent call.
                Loding.WaitClass.closePleaseWait();
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name
                 , MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString()
                 , MethodInfo.GetCurrentMethod().Name, EX.Message.ToString()
                 );
            }
        }

        /// <summary>
        /// Holds the label text shown next to the search box: the FPS No and Token No setters write
        /// a caption into it, not a shop number.
        /// </summary>
        public string FPSNo { get { return _FPSNo; } set { _FPSNo = value; this.RaisePropertyChanged("FPSNo"); } }
        public string SearchByFPSNo { get { return _SearchByFPSNo; } set { _SearchByFPSNo = value; this.RaisePropertyChanged("SearchByFPSNo"); } }
        public DateTime? SearchByTokenDate { get { return _SearchByTokenDate; } set { _SearchByTokenDate = value; this.RaisePropertyChanged("SearchByTokenDate"); } }

        /// <summary>
        /// The label is set before the flag is stored. Setting true shows the FPS panel, hides the
        /// MDM and ICDS panels, clears old results and defaults the month to now. Setting false
        /// only stores the flag.
        /// </summary>
        public bool IsSearchByFPSNo
        {
            get { return _IsSearchByFPSNo; }
            set
            {
                if (value == true)
                {
                    FPSNo = "उचित मूल्य दुकान क्रमांक/ FPS No. ";
                }
                _IsSearchByFPSNo = value;
                this.RaisePropertyChanged("IsSearchByFPSNo");

                if (IsSearchByFPSNo == true)
                {
                    stkPanelFPS = Visibility.Visible;
                    stkPanelMDM = Visibility.Collapsed;
                    stkPanelICDS = Visibility.Collapsed;
                    listSearch = new ObservableCollection<dbmlGoodsIssueSearchOptionView>();
                    SearchByDocumentMonth = DateTime.Now;
                }
            }
        }

        /// <summary>
        /// The caption is padded with leading spaces. The month is cleared because a token number
        /// search sends dt and not the document month.
        /// </summary>
        public bool IsSearchByTokenNo
        {
            get { return _IsSearchByTokenNo; }
            set
            {
                if (value == true)
                {
                    FPSNo = "                 Token No. ";
                }

                _IsSearchByTokenNo = value;
                this.RaisePropertyChanged("IsSearchByTokenNo");

                if (IsSearchByTokenNo == true)
                {
                    stkPanelFPS = Visibility.Visible;
                    stkPanelMDM = Visibility.Collapsed;
                    stkPanelICDS = Visibility.Collapsed;
                    listSearch = new ObservableCollection<dbmlGoodsIssueSearchOptionView>();
                    SearchByDocumentMonth = null;
                }
            }
        }
        /// <summary>
        /// Clears the month and the results but leaves the label unchanged; the search itself
        /// requires SearchByTokenDate to be set.
        /// </summary>
        public bool IsSearchByTokenDate
        {
            get { return _IsSearchByTokenDate; }
            set
            {
                _IsSearchByTokenDate = value;
                this.RaisePropertyChanged("IsSearchByTokenDate");

                if (IsSearchByTokenDate == true)
                {
                    stkPanelFPS = Visibility.Visible;
                    stkPanelMDM = Visibility.Collapsed;
                    stkPanelICDS = Visibility.Collapsed;
                    listSearch = new ObservableCollection<dbmlGoodsIssueSearchOptionView>();
                    SearchByDocumentMonth = null;
                }
            }
        }
        /// <summary>
        /// Open, like Close below, shows the FPS panel and clears the month, since both searches
        /// send dt.
        /// </summary>
        public bool IsSearchByOpen
        {
            get { return _IsSearchByOpen; }
            set
            {
                _IsSearchByOpen = value;
                this.RaisePropertyChanged("IsSearchByOpen");

                if (IsSearchByOpen == true)
                {
                    stkPanelFPS = Visibility.Visible;
                    stkPanelMDM = Visibility.Collapsed;
                    stkPanelICDS = Visibility.Collapsed;
                    listSearch = new ObservableCollection<dbmlGoodsIssueSearchOptionView>();
                    SearchByDocumentMonth = null;
                }
            }
        }
        public bool IsSearchByClose
        {
            get { return _IsSearchByClose; }
            set
            {
                _IsSearchByClose = value;
                this.RaisePropertyChanged("IsSearchByClose");

                if (IsSearchByClose == true)
                {
                    stkPanelFPS = Visibility.Visible;
                    stkPanelMDM = Visibility.Collapsed;
                    stkPanelICDS = Visibility.Collapsed;
                    listSearch = new ObservableCollection<dbmlGoodsIssueSearchOptionView>();
                    SearchByDocumentMonth = null;
                }
            }
        }
        /// <summary>
        /// Sets the month to now because the All search casts SearchByDocumentMonth and would fail
        /// on null.
        /// </summary>
        public bool IsSearchAll
        {
            get { return _IsSearchAll; }
            set
            {
                _IsSearchAll = value;
                this.RaisePropertyChanged("IsSearchAll");

                if (IsSearchAll == true)
                {
                    stkPanelFPS = Visibility.Visible;
                    stkPanelMDM = Visibility.Collapsed;
                    stkPanelICDS = Visibility.Collapsed;
                    listSearch = new ObservableCollection<dbmlGoodsIssueSearchOptionView>();
                    SearchByDocumentMonth = DateTime.Now;
                }
            }
        }
        /// <summary>
        /// Uses the same FPS panel as All, with the month defaulted to now for the Welfare query.
        /// </summary>
        public bool IsWelfareSearchAll
        {
            get { return _IsWelfareSearchAll; }
            set
            {
                _IsWelfareSearchAll = value;
                this.RaisePropertyChanged("IsWelfareSearchAll");

                if (IsWelfareSearchAll == true)
                {
                    stkPanelFPS = Visibility.Visible;
                    stkPanelMDM = Visibility.Collapsed;
                    stkPanelICDS = Visibility.Collapsed;
                    listSearch = new ObservableCollection<dbmlGoodsIssueSearchOptionView>();
                    SearchByDocumentMonth = DateTime.Now;
                }
            }
        }
        /// <summary>
        /// Only this mode and the ICDS mode show a panel other than FPS. Here the MDM panel is
        /// shown and the other two are collapsed.
        /// </summary>
        public bool IsMDMSearchAll
        {
            get { return _IsMDMSearchAll; }
            set
            {
                _IsMDMSearchAll = value;
                this.RaisePropertyChanged("IsMDMSearchAll");

                if (IsMDMSearchAll == true)
                {
                    stkPanelFPS = Visibility.Collapsed;
                    stkPanelICDS = Visibility.Collapsed;
                    stkPanelMDM = Visibility.Visible;
                    listSearch = new ObservableCollection<dbmlGoodsIssueSearchOptionView>();
                    SearchByDocumentMonth = DateTime.Now;
                }
            }
        }
        /// <summary>
        /// Shows the ICDS panel and hides the other two; the month defaults to now for the ICDS
        /// query.
        /// </summary>
        public bool IsICDSSearchAll
        {
            get { return _IsICDSSearchAll; }
            set
            {
                _IsICDSSearchAll = value;
                this.RaisePropertyChanged("IsICDSSearchAll");

                if (IsICDSSearchAll == true)
                {
                    stkPanelFPS = Visibility.Collapsed;
                    stkPanelICDS = Visibility.Visible;
                    stkPanelMDM = Visibility.Collapsed;
                    listSearch = new ObservableCollection<dbmlGoodsIssueSearchOptionView>();
                    SearchByDocumentMonth = DateTime.Now;
                }
            }
        }
        /// <summary>
        /// Plain bindable visibility of the print controls, raising change notification on every
        /// set.
        /// </summary>
        public Visibility VisibilityPrint
        {
            get { return _VisibilityPrint; }
            set
            {
                _VisibilityPrint = value;
                this.RaisePropertyChanged("VisibilityPrint");
            }
        }

        #endregion

        #region Goods Issue Loading

        /// <summary>
        /// While a loading detail is being added or edited, setting a per-bag weight recomputes the
        /// row's total empty bag weight as NoOfBags times the value. Example: 50 bags at 0.6 gives
        /// 30. With a null value, no row, or NoOfBags null or 0, the row is left unchanged, but the
        /// per-bag value is still stored and notified.
        /// </summary>
        public decimal? EmptyPerBagWeight
        {
            get { return _EmptyPerBagWeight; }
            set
            {

                if (IsAddLoadingDetail == true || IsEditLoadingDetail == true)
                {
                    if (rowGoodsIssueLoadingDetail != null && NoOfBags != null && NoOfBags > 0)
                    {
                        if (value != null)
                        {
                            rowGoodsIssueLoadingDetail.EmptyBagWeight = (NoOfBags) * value;
                        }
                    }
                }

                _EmptyPerBagWeight = value;
                this.RaisePropertyChanged("EmptyPerBagWeight");
            }
        }

        #endregion
    }
}
