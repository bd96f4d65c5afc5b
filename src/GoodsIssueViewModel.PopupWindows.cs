/*
 * Turns a chosen pending issue order into a new goods issue header and drives the popups, token
 * lookup and button states around it. The SetPendingIssueOrder...Add methods copy a Miller, MDM or
 * ICDS pending order into a fresh rowGoodsIssue, stamp it with dtServerDate, then call
 * SetIssueOrderSummary, which picks the service request by scheme. The load commands take popup
 * views from their load events and keep them in fields, and ShowPopUpWindow and the open-token
 * commands use those fields, so the views must have loaded first. The string-dispatched commands
 * switch on a button name and ignore any other name, and exceptions go to the shared message box
 * handler.
 */
#region Using Directives

#region Using Directives
using System;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System.Windows.Input;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using Microsoft.Practices.Prism.Regions;
using System.Reflection;
using System.Data.Services.Client;
using Common.SmartePDSService;
using Common;
using Common.WCFDataServiceRefrence;
using CommodityModule.ChildWindow;
using Common.CustomControls;
using Common.ServiceAgent.CommodityWCFAgent;
#endregion


#endregion

namespace CommodityModule.ViewModels
{
    public partial class GoodsIssueViewModel : VMbase, IConfirmNavigationRequest, INavigationAware
    {
        /// <summary>
        /// Builds a new goods issue header from the selected Miller pending order. The order
        /// supplies an FPS but no contractor, so ContractorId is forced to 0 while FPSId, scheme
        /// and godown come from the order. A null scheme or godown on the source row is rewritten
        /// as 0 first, so the source row itself reads 0 afterwards.
        /// </summary>
        private void SetPendingIssueOrderForMillerAdd()
        {
            // A fresh object replaces any previous header, so nothing from an earlier order or
            // token stays in rowGoodsIssue.
            rowGoodsIssue = new dbmlGoodsIssue();
            if (rowPendingIssueOrderForMillerView.FPSId == 0)
            {
                rowPendingIssueOrderForMillerView.FPSId = 0;
            }
            if (rowPendingIssueOrderForMillerView.SchemeId == null || rowPendingIssueOrderForMillerView.SchemeId == 0)
            {
                rowPendingIssueOrderForMillerView.SchemeId = 0;
            }

            if (rowPendingIssueOrderForMillerView.GodownId == null || rowPendingIssueOrderForMillerView.GodownId == 0)
            {
                rowPendingIssueOrderForMillerView.GodownId = 0;
            }
            rowGoodsIssue.IssueOrderId = rowPendingIssueOrderForMillerView.IssueOrderId;
            // Convert.ToDateTime and Convert.ToInt32 coerce the order's date and number to the
            // header's types; a null date becomes DateTime.MinValue and a null number becomes 0.
            rowGoodsIssue.IssueOrderDate = Convert.ToDateTime(rowPendingIssueOrderForMillerView.IssueOrderDate);
            rowGoodsIssue.IssueOrderNo = Convert.ToInt32(rowPendingIssueOrderForMillerView.IssueOrderNo);
            rowGoodsIssue.FPSId = rowPendingIssueOrderForMillerView.FPSId;
            rowGoodsIssue.ContractorId = 0;

            rowGoodsIssue.SchemeId = Convert.ToInt32(rowPendingIssueOrderForMillerView.SchemeId);
            // Application date and loading start time both take dtServerDate, so the two start out
            // equal.
            rowGoodsIssue.ApplicationDate = dtServerDate;
            rowGoodsIssue.LoadingStartTime = dtServerDate;
            rowGoodsIssue.GodownId = Convert.ToInt32(rowPendingIssueOrderForMillerView.GodownId);
            // isBusy is raised before the summary request goes out, and this method does not clear
            // it.
            isBusy = true;
            // Called after FPSId and ContractorId are set, so it sees the new header's values.
            EnableDisableFPSandContractor();
            SetIssueOrderSummary();

        }

        /// <summary>
        /// Same flow as the Miller variant for an MDM pending order. The order supplies a
        /// contractor and no FPS, so FPSId is 0 and ContractorId comes from MDMContractorId. Scheme
        /// and godown are copied without conversion.
        /// </summary>
        private void SetPendingIssueOrderForMDMAdd()
        {
            rowGoodsIssue = new dbmlGoodsIssue();
            if (objedmxPendingIssueorderForMDM.MDMContractorId == 0)
            {
                objedmxPendingIssueorderForMDM.MDMContractorId = 0;
            }
            if (objedmxPendingIssueorderForMDM.SchemeId == 0)
            {
                objedmxPendingIssueorderForMDM.SchemeId = 0;
            }

            if (objedmxPendingIssueorderForMDM.GodownId == 0)
            {
                objedmxPendingIssueorderForMDM.GodownId = 0;
            }
            rowGoodsIssue.IssueOrderId = objedmxPendingIssueorderForMDM.IssueOrderId;
            rowGoodsIssue.IssueOrderDate = Convert.ToDateTime(objedmxPendingIssueorderForMDM.IssueOrderDate);
            rowGoodsIssue.IssueOrderNo = Convert.ToInt32(objedmxPendingIssueorderForMDM.IssueOrderNo);
            rowGoodsIssue.FPSId = 0;
            rowGoodsIssue.ContractorId = objedmxPendingIssueorderForMDM.MDMContractorId;

            rowGoodsIssue.SchemeId = objedmxPendingIssueorderForMDM.SchemeId;
            rowGoodsIssue.ApplicationDate = dtServerDate;
            rowGoodsIssue.LoadingStartTime = dtServerDate;
            rowGoodsIssue.GodownId = objedmxPendingIssueorderForMDM.GodownId;
            isBusy = true;
            EnableDisableFPSandContractor();
            SetIssueOrderSummary();


        }

        /// <summary>
        /// Same flow as the MDM variant, with the contractor taken from ICDSContractorId. GodownId
        /// here can be null, so it is set to 0 on the source row and converted with Convert.ToInt32
        /// when copied.
        /// </summary>
        private void SetPendingIssueOrderForICDSAdd()
        {
            rowGoodsIssue = new dbmlGoodsIssue();
            if (objedmxPendingIssueorderForICDS.ICDSContractorId == 0)
            {
                objedmxPendingIssueorderForICDS.ICDSContractorId = 0;
            }

            if (objedmxPendingIssueorderForICDS.SchemeId == 0)
            {
                objedmxPendingIssueorderForICDS.SchemeId = 0;
            }

            if (objedmxPendingIssueorderForICDS.GodownId == null || objedmxPendingIssueorderForICDS.GodownId == 0)
            {
                objedmxPendingIssueorderForICDS.GodownId = 0;
            }
            rowGoodsIssue.IssueOrderId = objedmxPendingIssueorderForICDS.IssueOrderId;
            rowGoodsIssue.IssueOrderDate = Convert.ToDateTime(objedmxPendingIssueorderForICDS.IssueOrderDate);
            rowGoodsIssue.IssueOrderNo = Convert.ToInt32(objedmxPendingIssueorderForICDS.IssueOrderNo);
            rowGoodsIssue.FPSId = 0;
            rowGoodsIssue.ContractorId = objedmxPendingIssueorderForICDS.ICDSContractorId;

            rowGoodsIssue.SchemeId = objedmxPendingIssueorderForICDS.SchemeId;
            rowGoodsIssue.ApplicationDate = dtServerDate;
            rowGoodsIssue.LoadingStartTime = dtServerDate;
            rowGoodsIssue.GodownId = Convert.ToInt32(objedmxPendingIssueorderForICDS.GodownId);
            isBusy = true;
            EnableDisableFPSandContractor();
            SetIssueOrderSummary();

        }

        /// <summary>
        /// Requests the order's summary data from the commodity service agent, chosen by scheme. If
        /// SchemeId matches the MDM or ICDS scheme value from CommonHardCodeFunctions, a
        /// contractor-specific summary is requested. Any other scheme gets both the indent list and
        /// the indent summary by issue order id alone. Results go to the Completed handlers passed
        /// as callbacks. A null header makes the call do nothing.
        /// </summary>
        private void SetIssueOrderSummary()
        {
            if (rowGoodsIssue != null)
            {
                // Example: if the MDM lookup yields 5 and SchemeId is 5, the MDM summary is
                // requested with IssueOrderId and ContractorId; if ContractorId holds no value,
                // Convert.ToInt32 sends it as 0.
                if (rowGoodsIssue.SchemeId == Convert.ToInt32(Common.CommonHardCodeFunctions.GetDistinctSchemeCategoryViewGetBySchemeTypeIdsMDM()))
                {
                    AgentCommodity.GetPendingIssueOrderForMDMSummaryByIssueOrderIdContractorId(rowGoodsIssue.IssueOrderId, Convert.ToInt32(rowGoodsIssue.ContractorId), GetPendingIssueOrderForMDMSummaryByIssueOrderIdContractorIdCompleted);
                }
                else if (rowGoodsIssue.SchemeId == Convert.ToInt32(Common.CommonHardCodeFunctions.GetDistinctSchemeCategoryViewGetBySchemeTypeIdsICDS()))
                {
                    AgentCommodity.GetPendingIssueOrderForICDSSummaryByIssueOrderIdContractorId(rowGoodsIssue.IssueOrderId, Convert.ToInt32(rowGoodsIssue.ContractorId), GetPendingIssueOrderForICDSSummaryByIssueOrderIdContractorIdCompleted);

                }
                else
                {
                    // Two requests are made, the indent list and its summary, and each result goes
                    // to its own callback.
                    AgentCommodity.GetPendingIssuOrderIndentByIssueOrderId(rowGoodsIssue.IssueOrderId, GetPendingIssuOrderIndentByIssueOrderIdCompleted);
                    AgentCommodity.GetPendingIssuOrderIndentSummaryByIssueOrderId(rowGoodsIssue.IssueOrderId, GetPendingIssuOrderIndentSummaryByIssueOrderIdCompleted);
                }
            }
        }

        #region Set Access Property
        /// <summary>
        /// Arguments map in order to the Add, Edit, Save and Cancel loading-detail buttons.
        /// </summary>
        private void EnableDisableLoadingDetailButtonControl(bool blnAddLoadingDetail, bool blnEditLoadingDetail, bool blnSaveLoadingDetail, bool blnCancelLoadingDetail)
        {
            IsEnabledbtnAddLoadingDetail = blnAddLoadingDetail;
            IsEnabledbtnEditLoadingDetail = blnEditLoadingDetail;
            IsEnabledbtnSaveLoadingDetail = blnSaveLoadingDetail;
            IsEnabledbtnCancelLoadingDetail = blnCancelLoadingDetail;
        }


        /// <summary>
        /// Arguments map in order to the Edit, Save and Cancel category-wise buttons.
        /// </summary>
        private void EnableDisableCategoryWiseButtonControl(bool blnEditCategoryWise, bool blnSaveCategoryWise, bool blnCancelCategoryWise)
        {
            IsEnabledBtnEditCategoryWise = blnEditCategoryWise;
            IsEnabledBtnSaveCategoryWise = blnSaveCategoryWise;
            IsEnabledBtnCancelCategoryWise = blnCancelCategoryWise;

        }

        /// <summary>
        /// Puts the screen into a read-only state. Editing flags and both button groups are turned
        /// off. The label is set to Hidden, so it keeps its layout space.
        /// </summary>
        private void DisableControls()
        {
            EnableControl = false;
            EnableControlHeader = false;
            EnableControlCommodity = false;
            AllowEditingCategoryWise = false;
            EnableDisableCategoryWiseButtonControl(false, false, false);
            EnableDisableLoadingDetailButtonControl(false, false, false, false);
            IsEditCategoryWise = false;
            IsAddLoadingDetail = false;
            IsEditLoadingDetail = false;
            IsVisibilitylbl = System.Windows.Visibility.Hidden;
        }
        #endregion

        #region Command Section
        /// <summary>
        /// Like the other command properties here, the setter is private, so only the view model
        /// assigns the command.
        /// </summary>
        public ICommand cmdClosePopUp
        {
            get { return _cmdClosePopUp; }
            private set { _cmdClosePopUp = value; }
        }
        /// <summary>
        /// Dispatches on a string parameter. btnClose leaves add and edit mode, disables the
        /// screen, resets the shared button control to its page-load state for intBusinessProcessId
        /// and hides the popup. btnRefresh reloads the lists. Null, non-string or other names do
        /// nothing.
        /// </summary>
        private void oncmdClosePopUp(object obj)
        {
            try
            {

                if (obj == null) { return; }
                Type objtype = obj.GetType();

                switch (objtype.Name)
                {
                    case "String":
                        switch (obj.ToString())
                        {
                            case "btnClose":
                                IsAddHeader = false;
                                IsEditHeader = false;
                                DisableControls();

                                objucButtonControl.EnableDisableActionsPageLoad(intBusinessProcessId, 0);
                                ShowPopUpWindow(false);

                                break;
                            case "btnRefresh":
                                // IsAddHeader picks the set to refresh: in add mode the five
                                // pending issue order lists (FPS, MDM, ICDS, Miller and
                                // AdimJanjati), otherwise the open and closed token lists.
                                if (IsAddHeader)
                                {
                                    GetPendingIssueOrderFPS();
                                    GetPendingIssueOrderMDM();
                                    GetPendingIssueOrderICDS();
                                    GetPendingIssueOrderMiller();
                                    GetPendingIssueOrderForAdimJanjatiView();
                                }
                                else
                                {
                                    GoodsIssueGetOpenToken();
                                    GoodsIssueGetClosedToken();
                                }

                                break;
                        }
                        break;

                }
            }
            catch (Exception ex)
            {
                // The error goes to the shared handler with the assembly, class and method names
                // plus the message, and is not rethrown, so the command keeps whatever state it
                // reached before the failure.
                Common.ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        public ICommand cmdClosePopUpFPS
        {
            get { return _cmdClosePopUpFPS; }
            private set { _cmdClosePopUpFPS = value; }
        }
        /// <summary>
        /// Closes the FPS flow. It clears the screen with ClearAll, drops header modes, disables
        /// everything, returns the button control to its page-load state and closes the popups. The
        /// parameter is ignored.
        /// </summary>
        private void oncmdClosePopUpFPS(object obj)
        {
            try
            {
                ClearAll();
                IsAddHeader = false;
                IsEditHeader = false;
                DisableControls();
                EnableControl = false;
                EnableControlCommodity = false;

                AllowEditingCategoryWise = false;
                EnableDisableCategoryWiseButtonControl(false, false, false);

                objucButtonControl.EnableDisableActionsPageLoad(intBusinessProcessId, 0);
                ShowPopUpWindow(false);
                ShowPopUpFPSNoWindow(false);



            }
            catch (Exception ex)
            {
                Common.ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        public RelayCommand<RoutedEventArgs> cmdGDLoadPopFPSNO
        {
            get { return _cmdGDLoadPopFPSNO; }
            private set { _cmdGDLoadPopFPSNO = value; }
        }
        /// <summary>
        /// Keeps the FPS number popup from its load event the first time only; later loads keep the
        /// first instance. The cast assumes OriginalSource is that view type.
        /// </summary>
        private void oncmdGDLoadPopFPSNO(RoutedEventArgs obj)
        {
            if (obj != null)
            {
                if (objGoodsIssueinFPSNoPopupView == null)
                {
                    objGoodsIssueinFPSNoPopupView = (GoodsIssueinFPSNoPopupView)obj.OriginalSource;
                }
            }
        }

        private void ShowPopUpFPSNoWindow(bool blnShow)
        {
            try
            {
            }
            catch (Exception ex)
            {
                Common.ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #region Load Command
        public RelayCommand<RoutedEventArgs> cmdGDLoadPop
        {
            get { return _cmdGDLoadPop; }
            private set { _cmdGDLoadPop = value; }
        }
        public RelayCommand<RoutedEventArgs> cmdReportViewerLoad
        {
            get { return _cmdReportViewerLoad; }
            private set { _cmdReportViewerLoad = value; }
        }

        public RelayCommand<RoutedEventArgs> cmdCategoryWiseCommodityLoad
        {
            get { return _cmdCategoryWiseCommodityLoad; }
            private set { _cmdCategoryWiseCommodityLoad = value; }
        }
        /// <summary>
        /// Stores the open-token popup or the search view, whichever raised the load event. The
        /// type checks keep other sources out, and the null checks keep the first instance.
        /// ShowPopUpWindow uses both fields.
        /// </summary>
        private void oncmdGDLoadPop(RoutedEventArgs obj)
        {
            if (obj != null)
            {

                if (objGoodsIssueOpenTokenNoPopupView == null && obj.OriginalSource is GoodsIssueOpenTokenNoPopupView)
                {
                    objGoodsIssueOpenTokenNoPopupView = (GoodsIssueOpenTokenNoPopupView)obj.OriginalSource;
                }

                else if (objGoodsIssueSearchView == null && obj.OriginalSource is GoodsIssueSearchView)
                {
                    objGoodsIssueSearchView = (GoodsIssueSearchView)obj.OriginalSource;
                }

            }
        }

        /// <summary>
        /// The two checks are independent. The SmartCardReadWriteView is kept in
        /// objucCategoryWiseCommodityInward, and each field is filled only once.
        /// </summary>
        private void oncmdReportViewerLoad(RoutedEventArgs obj)
        {
            if (obj != null)
            {
                if (objucReportViewerView == null && obj.OriginalSource is ucReportViewerView)
                {
                    objucReportViewerView = (ucReportViewerView)obj.OriginalSource;

                }

                if (objucCategoryWiseCommodityInward == null && obj.OriginalSource is CommodityModule.Views.SmartCardReadWriteView)
                {
                    objucCategoryWiseCommodityInward = (CommodityModule.Views.SmartCardReadWriteView)obj.OriginalSource;

                }
            }
        }



        /// <summary>
        /// Opens or closes the popup. If either view field is still null, the resulting exception
        /// is caught and shown by the handler rather than thrown to the caller.
        /// </summary>
        private void ShowPopUpWindow(bool blnShow)
        {
            try
            {
                if (blnShow)
                {

                    // Example: with intBusinessProcessId 1122 and IsSearchByFPSNo false, the first
                    // call opens the token popup and sets the flag true, so the next show call
                    // opens the search view instead. For any other process id the token popup
                    // always opens.
                    if (intBusinessProcessId == 1122 && IsSearchByFPSNo)
                    {
                        // listSearch is emptied before the search dialog opens, so results of an
                        // earlier search do not show again.
                        listSearch.Clear();
                        objGoodsIssueSearchView.ShowHandlerDialog();
                    }
                    else
                    {
                        IsSearchByFPSNo = true;
                        objGoodsIssueOpenTokenNoPopupView.ShowHandlerDialog();
                        IsVisibilitybtnClosePopUp = System.Windows.Visibility.Visible;
                    }


                }
                else
                {
                    // Hiding calls HideHandlerDialog on the open-token popup and hides the close
                    // button; the search view is not touched here.
                    objGoodsIssueOpenTokenNoPopupView.HideHandlerDialog();
                    IsVisibilitybtnClosePopUp = System.Windows.Visibility.Hidden;
                }




            }
            catch (Exception ex)
            {
                Common.ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion

        #region btnFpsNo Command
        public ICommand cmdbtnFPSNo
        {
            get { return _cmdbtnFPSNo; }
            private set { _cmdbtnFPSNo = value; }
        }
        /// <summary>
        /// btnVerify and btnAuto are accepted but do nothing. btnCreateToken builds the header from
        /// the pending FPS order and filters commodities. In add mode it then disables the screen
        /// apart from the header fields.
        /// </summary>
        private void oncmdbtnFPSNo(object obj)
        {
            try
            {
                if (obj == null) { return; }
                Type objtype = obj.GetType();

                switch (objtype.Name)
                {
                    case "String":
                        switch (obj.ToString())
                        {
                            case "btnVerify":

                                break;

                            case "btnAuto":

                                break;
                            case "btnCreateToken":
                                SetPendingIssueOrderForFPSAdd();
                                FilterCommodity();
                                if (IsAddHeader)
                                {
                                    DisableControls();
                                    EnableControlHeader = true;
                                    ShowPopUpFPSNoWindow(false);
                                }
                                break;

                        }
                        break;

                }
            }
            catch (Exception ex)
            {
                Common.ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        #endregion

        #region btnOpenToken Command
        public ICommand cmdOpenTokenNo
        {
            get { return _cmdOpenTokenNo; }
            private set { _cmdOpenTokenNo = value; }
        }
        private void oncmdOpenTokenNo(object obj)
        {
            try
            {
                if (obj == null) { return; }
                Type objtype = obj.GetType();

                switch (objtype.Name)
                {
                    case "String":
                        switch (obj.ToString())
                        {
                            case "OpenTokenNo":
                                // rowGoodsIssue must not be null here. A zero TokenNo opens the
                                // open-token search popup, a positive one reloads that token
                                // directly, and a negative one does nothing.
                                if (rowGoodsIssue.TokenNo == 0)
                                {
                                    txtTitleSearch = "Open Token";
                                    // ClearAll runs after the TokenNo check, so the check reads
                                    // the header as it was before clearing.
                                    ClearAll();
                                    GoodsIssueGetOpenToken();
                                    IsVisibilitybtnClosePopUp = System.Windows.Visibility.Visible;
                                    // MvvmLight delivers this string only to recipients registered
                                    // for string messages with the GoodsIssueViewModel token.
                                    Messenger.Default.Send<string>("dxTabOpenTokenSearch", "GoodsIssueViewModel");
                                    // Goes through ShowPopUpWindow, so with process 1122 and
                                    // IsSearchByFPSNo set the search view opens instead of the
                                    // token popup.
                                    ShowPopUpWindow(true);
                                }
                                else if (rowGoodsIssue.TokenNo > 0)
                                {
                                    TokenNo = rowGoodsIssue.TokenNo;
                                    GoodIssueGetByTokenNo();
                                }
                                break;

                            case "OpenTokenNoAdd":
                                Messenger.Default.Send<string>("dxTabPendingIssueOrderAddFPS", "GoodsIssueViewModel");
                                txtTitleSearch = "Pendding Issue Order";
                                ClearAll();
                                // The workflow control is reset for the current business process
                                // and attachments are disabled before the pending FPS orders load.
                                objucWorkFlow.SetWorkFlowByBPId(intBusinessProcessId);
                                objucAttachment.EnabledControl = false;

                                GetPendingIssueOrderFPS();

                                IsVisibilitybtnClosePopUp = System.Windows.Visibility.Visible;
                                // Shows the popup directly instead of through ShowPopUpWindow, so
                                // IsSearchByFPSNo stays as it was.
                                objGoodsIssueOpenTokenNoPopupView.ShowHandlerDialog();

                                break;
                        }
                        break;

                }
            }
            catch (Exception ex)
            {
                Common.ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        #endregion

        #region TokenNo Teztbox Event-Handling Command
        public RelayCommand<KeyEventArgs> cmdtxtTokenNoKeyDown
        {
            get { return _cmdtxtTokenNoKeyDown; }
            private set { _cmdtxtTokenNoKeyDown = value; }
        }
        /// <summary>
        /// Acts only on Enter or Tab. Other keys pass through untouched.
        /// </summary>
        private void oncmdtxtTokenNoKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Return || e.Key == Key.Tab)
            {
                int parsedTokenNo;
                // The source is cast to the DevExpress text editor to read its text. Example:
                // "125" gives TokenNo 125 and loads that token. "abc" or an empty box fails to
                // parse and gives 0, and "-5" parses to -5. Both of these take the reset branch.
                TokenNo = int.TryParse(((DevExpress.Xpf.Editors.TextEditBase)e.Source).Text, out parsedTokenNo) ? parsedTokenNo : 0;
                if (TokenNo > 0)
                {
                    ClearAll();
                    GoodIssueGetByTokenNo();

                }
                else
                {
                    // The reset branch clears the screen, returns buttons and workflow to the
                    // page-load state for intBusinessProcessId and disables every edit area.
                    ClearAll();
                    objucButtonControl.EnableDisableActionsPageLoad(intBusinessProcessId, 0);
                    objucWorkFlow.SetWorkFlowByBPId(intBusinessProcessId);
                    EnableControl = false;
                    EnableControlHeader = false;
                    EnableControlCommodity = false;

                }
            }
        }
        #endregion

        #endregion


        #region Mouse Double Click in Grid Command
        /// <summary>
        /// The setter is private, so only the view model assigns this command.
        /// </summary>
        public ICommand cmdMouseDoubleClickPopup
        {
            get { return _cmdMouseDoubleClickPopup; }
            private set { _cmdMouseDoubleClickPopup = value; }
        }

        #endregion
    }
}
