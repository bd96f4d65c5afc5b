/*
 * Handles the issue-order part of the FPS issue-order screen: saving an edited issue order,
 * cancelling back to a stored copy, reacting to FPS lookup and focus changes, and refreshing the
 * month, FPS, godown and vendor lookup lists. Saving first runs validation. After the user
 * confirms, it packs the current header, indent and challan rows and the first workflow activity
 * into one return object and sends it to the commodity agent with a completion callback.
 * AddSetting and EditSetting put the shared header state, the IsAddHeader and IsEditHeader flags,
 * and the button and user-control states into add or edit mode, and the lookup handler reads those
 * flags. CheckValidate and CheckValidateChallanIssueOrderSubmitDoc build one combined message from
 * every failed check, show it in a single box and return false instead of throwing.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using Common;
using Common.ServiceAgent.MasterWCFAgent;
using Common.SmartePDSService;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Regions;
using DevExpress.Data.Async.Helpers;
using DevExpress.Xpf.Editors;
using Common.CustomControls;
using Common.WCFDataServiceRefrence;
using Common.ServiceAgent.CommodityWCFAgent;
using CommodityModule.ChildWindow;


namespace CommodityModule.ViewModels
{
    public partial class IssueOrderForMillerViewModel : VMbase, IConfirmNavigationRequest, INavigationAware
    {
        #region Command

        #region cmdSaveIssueOrder
        /// <summary>
        /// Saves edits to an existing issue order. Nothing is sent unless validation passes and the
        /// user answers Yes. The request is asynchronous, so the result arrives in
        /// IssueOrderForFPSEditCompleted, not here. Any exception, including one from an empty
        /// workflow activity collection, is reported through the message handler.
        /// </summary>
        private void oncmdSaveIssueOrder(object obj)
        {
            try
            {
                if (!CheckValidateIssueOrder())
                    return;

                returndbmlIssueOrderForFPS returnRow= new returndbmlIssueOrderForFPS();

                ObservableCollection<dbmlIssueOrderForFPS> objdbmlIssueOrderForFPSList = new ObservableCollection<dbmlIssueOrderForFPS>();
                ObservableCollection<dbmlIssueOrderChallan> objdbmlIssueOrderChallanList = new ObservableCollection<dbmlIssueOrderChallan>();
                ObservableCollection<dbmlIssueOrderIndent> objdbmlIssueOrderIndentList = new ObservableCollection<dbmlIssueOrderIndent>();
                ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityViewLocal = new ObservableCollection<dbmlWorkFlowActivityView>();

             

                if (commonStatic.MessageBoxConfirmation("Do You Want to Save?") == MessageBoxResult.Yes)
                {

                    // Stamps the header with the date held in objDateTime and the current user id
                    // before it is packed.
                    objdbmlIssueOrderForFPSRow.UpdateDate = objDateTime;
                    objdbmlIssueOrderForFPSRow.UpdateId = SecurityInfoClient.UserId;
                    objdbmlIssueOrderIndentList.Add(objdbmlIssueOrderIndentRow);
                    
                    objdbmlIssueOrderForFPSList.Add(objdbmlIssueOrderForFPSRow);

                    objdbmlIssueOrderChallanList.Add(objdbmlIssueOrderChallanrow);

                    // Each list carries a single row, wrapping the current header, indent and
                    // challan data for the service call.
                    returnRow.objdbmlIssueOrderForFPSList = objdbmlIssueOrderForFPSList;
                    returnRow.objdbmlIssueOrderIndentList = objdbmlIssueOrderIndent;
                    returnRow.objdbmlIssueOrderChallanList = objdbmlIssueOrderChallanList;

                    // Assignment takes the same collection as objdbmlWorkFlowActivityView rather
                    // than a copy, so the field values below are also written onto the first
                    // activity of the shared collection.
                    objdbmlWorkFlowActivityViewLocal = objdbmlWorkFlowActivityView;
                    // FirstOrDefault returns null on an empty collection, so an empty activity
                    // list throws here and lands in the catch block. The activity and audit ids
                    // are reset to 0, and the office, edit activity id, active flag and user are
                    // taken from the session.
                    objdbmlWorkFlowActivityViewLocal.FirstOrDefault().WorkFlowActivityId = 0;
                    objdbmlWorkFlowActivityViewLocal.FirstOrDefault().AuditId = 0;
                    objdbmlWorkFlowActivityViewLocal.FirstOrDefault().OfficeId = SecurityInfoClient.OfficeId;
                    objdbmlWorkFlowActivityViewLocal.FirstOrDefault().ActivityPropId = CommonHardCodeFunctions.GetEditActivityId();
                    objdbmlWorkFlowActivityViewLocal.FirstOrDefault().Active = true;
                    objdbmlWorkFlowActivityViewLocal.FirstOrDefault().UserId = SecurityInfoClient.UserId;
                    returnRow.objdbmlWorkFlowActivityView = objdbmlWorkFlowActivityViewLocal;

                    // The request is stored in objreturndbmlIssueOrderForFPS before the call
                    // starts, so it is already set when the callback runs.
                    objreturndbmlIssueOrderForFPS = returnRow;
                    AgentCommodity.IssueOrderForFPSEdit(returnRow, IssueOrderForFPSEditCompleted);

                }
            }
            catch (System.Exception e)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, e.Message.ToString());
            }
        }
        #endregion cmdSaveIssueOrder
        #region cmdCancelIssueOrder

        /// <summary>
        /// Cancels issue-order editing. It locks the controls and copies the snapshot
        /// objGlobaldbmlIssueOrderForFPSRow together with the working row through CopyObject. When
        /// the row has no issue order number, it clears objdbmlIssueOrderList. The button state can
        /// be set up to three times, and the last call that runs decides it, so an order without a
        /// number ends with the same button pattern as the first call.
        /// </summary>
        private void oncmdCancelIssueOrder(object obj)
        {
            try
            {
                EnabledIssueOrderControl = false;
                EnableDisableIssueOrderButtonControl(true, false, false, false);
                if (objdbmlIssueOrderForFPSRow != null)
                {
                    GeneralColl<dbmlIssueOrderForFPS>.CopyObject(objGlobaldbmlIssueOrderForFPSRow, objdbmlIssueOrderForFPSRow);
                    EnableDisableIssueOrderButtonControl(true, false, false, true);
                }
                    if (objdbmlIssueOrderForFPSRow.IssueOrderNo == null)
                    {
                        objdbmlIssueOrderList.Clear();
                        EnableDisableIssueOrderButtonControl(true, false, false, false);
                    }
                
            }
            catch (System.Exception e)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, e.Message.ToString());
            }
        }
        #endregion cmdCancelIssueOrder

        #region cmdEditValueChanged
        public RelayCommand<EditValueChangedEventArgs> cmdEditValueChanged { get; private set; }
        /// <summary>
        /// Copies the shop name of the FPS chosen in a lookup into txtShopName, but only while the
        /// header is being added or edited. A cleared selection leaves txtShopName unchanged. A
        /// source that is not an EPSLookUpEdit makes the cast throw, and the catch block reports
        /// it.
        /// </summary>
        private void oncmdEditValueChanged(EditValueChangedEventArgs e)
        {
            try
            {
                if (IsAddHeader || IsEditHeader)
                {
                    // Both values are typed object, so != compares references, and two separately
                    // boxed equal values still pass this check.
                    if (e.NewValue != e.OldValue)
                    {

                        var sourcenew = e.OriginalSource;
                        edmxActiveFPSHeaderView objedmxActiveFPSHeaderView = new edmxActiveFPSHeaderView();

                        if (((EPSLookUpEdit)sourcenew).SelectedValue != null)
                        {
                            // The selected value is a DevExpress thread-safe proxy whose
                            // OriginalRow holds the actual row. If that row is not an
                            // edmxActiveFPSHeaderView, the as-cast yields null and reading
                            // ShopName throws into the catch block.
                            objedmxActiveFPSHeaderView = ((ReadonlyThreadSafeProxyForObjectFromAnotherThread)((EPSLookUpEdit)sourcenew).SelectedValue).OriginalRow as edmxActiveFPSHeaderView;
                            txtShopName = objedmxActiveFPSHeaderView.ShopName;
                        }
                        
                    }
                }
            }
            catch (System.Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion cmdEditValueChanged
        #region cmdLostFocus
        public RelayCommand<RoutedEventArgs> cmdLostFocus { get; private set; }
        /// <summary>
        /// When focus leaves and the header already has an issue order number,
        /// objdbmlIssueOrderIndent and objdbmlIssueOrderList are passed to
        /// GeneralColl.CopyCollection. A null event argument does nothing. There is no try block
        /// here, so an exception from CopyCollection or from a null objdbmlIssueOrderForFPSRow
        /// reaches the caller.
        /// </summary>
        private void oncmdLostFocus(RoutedEventArgs obj)
        {
            if (obj != null)
            {
                if (objdbmlIssueOrderForFPSRow.IssueOrderNo != null)
                {
                    GeneralColl<dbmlIssueOrderIndent>.CopyCollection(objdbmlIssueOrderIndent, objdbmlIssueOrderList);
                }
            }
        }
        #endregion cmdLostFocus

        #region cmdRefreshMonth
        public ICommand cmdRefreshMonth { get; private set; }
        /// <summary>
        /// Rebuilds the month/year list, which also reloads the vendor lookup inside
        /// CreateCalander.
        /// </summary>
        void oncmdRefreshMonth(object obj)
        {
            try
            {
                CreateCalander();
            }
            catch (Exception ee)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ee.Message.ToString());
            }
        }
        #endregion cmdRefresMonth

        #region cmdRefreshFPS
        public ICommand cmdRefreshFPS { get; private set; }
        /// <summary>
        /// Reloads the FPS list; a failure is shown in a message box instead of propagating.
        /// </summary>
        void oncmdRefreshFPS(object obj)
        {
            try
            {
                FPSGetAll();
            }
            catch (Exception ee)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ee.Message.ToString());
            }
        }
        #endregion cmdRefreshFPS

        #region cmdRefreshGodown
        public ICommand cmdRefreshGodown { get; private set; }
        /// <summary>
        /// Reloads the godown list; a failure is shown in a message box instead of propagating.
        /// </summary>
        void oncmdRefreshGodown(object obj)
        {
            try
            {
                GodownGetAll();
            }
            catch (Exception ee)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ee.Message.ToString());
            }
        }
        #endregion cmdRefreshGodown

        #region cmdRefreshlkp
        public ICommand cmdRefreshlkp { get; private set; }

        #endregion refreshlkp

        #region cmdRefreshScheme
        public ICommand cmdRefreshScheme { get; private set; }
        void oncmdRefreshScheme(object obj)
        {
            try
            {
            }
            catch (Exception ee)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ee.Message.ToString());
            }
        }
        #endregion cmdRefreshScheme

        #region cmdRefreshVendorRegistration
        public ICommand cmdRefreshVendorRegistration { get; private set; }

        #endregion cmdRefreshVendorRegistration

        #region cmdAdd
        public ICommand cmdAdd { get; private set; }

        #endregion Add


        #region cmdEdit
        public ICommand cmdEdit { get; private set; }


        #endregion Edit


        #region cmdDelete
        public ICommand cmdDelete { get; private set; }


        #endregion cmdDelete


        #region cmdSave
        public ICommand cmdSave { get; private set; }


        #endregion Save

        #region cmdSearch
        public ICommand cmdSearch { get; private set; }


        #endregion cmdSearch


        #region cmdCancel

        public ICommand cmdCancel { get; private set; }


        #endregion cmdCancel

        #region cmdAccept

        public ICommand cmdAccept { get; private set; }
      
        #endregion cmdAccept

        #region cmdChangeStatus
        public ICommand cmdChangeStatus { get; private set; }


        #endregion cmdChangeStatus

        #region cmdSubmit

        public ICommand cmdSubmit { get; private set; }


        #endregion cmdSubmit

        #region cmdClose

        public ICommand cmdClose { get; private set; }


        #endregion Close

        #region CloseCommand

        public ICommand CloseCommand { get; private set; }


        #endregion CloseCommand

        #region cmdGenerateIndentRow

        public ICommand cmdGenerateIndentRow { get; private set; }


        #endregion cmdGenerateIndentRow


        #endregion

        #region ExtraPocedure

        #region GetSetMethod

        /// <summary>
        /// Every assignment raises PropertyChanged, even for the same instance. CreateCalander
        /// assigns a new empty collection first and then adds rows, so the view gets the new list
        /// and then sees each addition through the ObservableCollection notifications.
        /// </summary>
        public ObservableCollection<dbmlMonthYear> objdbmlMonthYearList
        {
            get
            {
                return _objdbmlMonthYearList;
            }
            set
            {
                _objdbmlMonthYearList = value;

                RaisePropertyChanged("objdbmlMonthYearList");
            }
        }
        #endregion GetSetMethod

        #region MethodLevel
        /// <summary>
        /// Builds objdbmlMonthYearList with one row per month, running from a start month and year
        /// to the current month of the end year and numbered from 1. The start year and start month
        /// are derived separately from the server date, shifted by GetStartYear years and
        /// GetStartMonth months. The end year comes from the local clock shifted by GetEndYear
        /// years.
        /// </summary>
        private void CreateCalander()
        {
            try
            {
                // The handler never reads the "Vender" argument; this call only reloads
                // listVendorRegistration before the calendar is built.
                oncmdRefreshVendorRegistration("Vender");
                DateTime dtDate = Agent.GetServerDate();
                DateTimeFormatInfo mfi = new DateTimeFormatInfo();
                objdbmlMonthYearList = new ObservableCollection<dbmlMonthYear>();
                dbmlMonthYear objdbmlMonthYear = new dbmlMonthYear();

                int startYear = 0;
                int startMonth = 0;
                int endYear = 0;
                DateTime objCalDate = DateTime.Now;
                objCalDate = Convert.ToDateTime(dtDate);
                // Only the Year of this shifted date is kept. The month comes from a second,
                // separate shift of the server date below, so the two offsets do not affect each
                // other.
                objCalDate = objCalDate.AddYears(CommonHardCodeFunctions.GetStartYear());
                startYear = objCalDate.Year;
                objCalDate = Convert.ToDateTime(dtDate);
                objCalDate = objCalDate.AddMonths(CommonHardCodeFunctions.GetStartMonth());
                startMonth = objCalDate.Month;

                objCalDate = DateTime.Now;
                objCalDate = objCalDate.Date;
                objCalDate = objCalDate.AddYears(CommonHardCodeFunctions.GetEndYear());
                endYear = objCalDate.Year;

                int intRowId = 0;
                // j starts at the start month only for the first year; once it passes December it
                // is reset to 1, so each later year begins in January.
                int j = startMonth;
                // Suppose the offsets give a start of October 2022, an end year of 2023 and a
                // local month of March. Ids 1-3 are October to December 2022. Then j reaches 13
                // and is reset to 1. Ids 4-6 are January to March 2023, where the break stops the
                // inner loop and i then passes endYear. If startYear is after endYear, no rows are
                // added.
                for (int i = startYear; i <= endYear; i++)
                {
                    for (; j <= 12; j++)
                    {
                        objdbmlMonthYear = new dbmlMonthYear();
                        intRowId = intRowId + 1;
                        objdbmlMonthYear.Id = intRowId;
                        objdbmlMonthYear.Month = j;
                        objdbmlMonthYear.Year = i;
                        // A new DateTimeFormatInfo is culture-independent, so month names are
                        // English, for example "March / 2023". Substring(0, 4) needs a year string
                        // of at least four characters.
                        objdbmlMonthYear.MonthYear = mfi.GetMonthName(j) + " / " + i.ToString().Substring(0, 4);
                        objdbmlMonthYearList.Add(objdbmlMonthYear);

                     
                        // The stop month is the current local month, applied only in the end year.
                        // If the start year equals the end year and the start month is after the
                        // current month, j never matches and the loop runs to December.
                        if (endYear == i && j == DateTime.Now.Month)
                            break;
                    }

                    // After a break, j is at most 12, so no reset happens, and the outer loop ends
                    // because i has reached endYear.
                    if (j == 13)
                        j = 1;

                }
            }

            catch (Exception ee)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ee.Message.ToString());
            }
        }

        /// <summary>
        /// Replaces listVendorRegistration with the vendor list from the commodity agent's lookup
        /// call. The argument is unused. If the call throws, the assignment does not happen, the
        /// previous list stays in place and the error is shown.
        /// </summary>
        void oncmdRefreshVendorRegistration(object obj)
        {
            try
            {
                listVendorRegistration = AgentCommodity.VendorRegistrationViewGetAllForLookup().listVendorRegistrationView;
            }
            catch (Exception ee)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ee.Message.ToString());
            }
        }

        /// <summary>
        /// Loads element rights for the current business process and the workflow of the first
        /// activity. A StatusId of 1 counts as success and stores the returned link view. Otherwise
        /// isBusy is cleared and the service status text is shown, or a fixed message when nothing
        /// came back. The action buttons are set up for the same process and workflow either way,
        /// and there is no try block, so exceptions reach the caller.
        /// </summary>
        private void RefreshWorkFlowElementLink()
        {
            int intWorkFlowId = objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId;
            returndbmlBPWFElementLinkView objlist =
                Agent.ElementsRightsViewGetByBPIdWorkFlowIdOfficeIdUserId(intBusinessProcessId, intWorkFlowId);

            if (objlist != null && objlist.objdbmlStatus.StatusId == 1)
                objdbmlBPWFElementLinkView = objlist.objdbmlBPWFElementLinkView;
            else
            {
                isBusy = false;
                commonStatic.MessageBoxError(objlist != null ? objlist.objdbmlStatus.Status : "Unable to load element rights.");
            }
     
          objucButtonControl.EnableDisableActionsPageLoad(intBusinessProcessId,objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId);
        }

        /// <summary>
        /// Puts the screen into add mode. It clears existing state, switches the button bar and
        /// workflow control to add, and creates empty header, indent and challan rows. The server
        /// date is fetched once, so the challan date, application date and indent date all start
        /// equal.
        /// </summary>
        private void AddSetting()
        {
            ClearAll();
            objucButtonControl.EnableDisableActions("add");
            objucWorkFlow.SetWorkFlowByBPId(intBusinessProcessId);
            EnableControl = true;
            objucAttachment.EnabledControl = false;
            IsAddHeader = true;
            IsEditHeader = false;
            objDateTime = Agent.GetServerDate();
            objdbmlIssueOrderForFPSRow = new dbmlIssueOrderForFPS();
            objdbmlIssueOrderIndent = new ObservableCollection<dbmlIssueOrderIndent>();
            objdbmlIssueOrderIndentRow = new dbmlIssueOrderIndent();
            objdbmlIssueOrderChallanrow = new dbmlIssueOrderChallan();
            objdbmlIssueOrderChallanrow.ChallanDate = objDateTime;
            objdbmlIssueOrderForFPSRow.ApplicationDate = objDateTime;
            objdbmlIssueOrderForFPSRow.IndentDate = objDateTime;

            objucChallan.IsEnabled = false;
            IsEnableIssueOrderMain = false;
            objdbmlIssueOrderIndent.Clear();
            AllowGridEdit = true;
            // Sends the string "lkpFps" through the MVVM Light default messenger with the token
            // "IssueOrderForFPSViewModel", reaching recipients registered for string messages
            // under that token.
            Messenger.Default.Send("lkpFps", "IssueOrderForFPSViewModel");
          
        }

        /// <summary>
        /// Puts the screen into edit mode and keeps the loaded rows. Unlike add mode, it enables
        /// attachments and the edit issue order button and neither clears nor recreates any data.
        /// </summary>
        private void EditSetting()
        {
            objucButtonControl.EnableDisableActions("edit");
            IsAddHeader = false;
            IsEditHeader = true;
            EnableControl = true;
            objucAttachment.EnabledControl = true;
            AllowGridEdit = true;
            objucChallan.IsEnabled = false;
            IsEnableIssueOrderMain = false;
            Messenger.Default.Send("lkpFps", "IssueOrderForFPSViewModel");
            IsEnabledBtnEditIssueOrder = true;
        }

        /// <summary>
        /// Validates the header for saving (blnSave), for fetching data (blnGetData), or both, in
        /// which case the FPS line can appear twice. Each failed check appends one line, and any
        /// non-empty result is shown in one information box and returns false. For example, with
        /// blnSave set, FPSId 0 and an empty indent collection, the box lists the FPS name line and
        /// the indent line. An exception also returns false and shows its message.
        /// </summary>
        private bool CheckValidate(bool blnSave, bool blnGetData)
        {
            bool isCorrect = true;
            string strMsg = string.Empty;

            try
            {
                if (blnSave)
                {
                    #region Basic details

                   
                    if (objdbmlIssueOrderForFPSRow.FPSId == 0)
                    {
                        strMsg = strMsg + "Please Select FPS Name \n";
                    }
                    // SchemeId is rejected for both 0 and null, whereas FPSId is compared with 0
                    // only.
                    if (objdbmlIssueOrderForFPSRow.SchemeId == 0 || objdbmlIssueOrderForFPSRow.SchemeId == null)
                    {
                        strMsg = strMsg + "Please Select FPS Scheme \n";
                    }
                   
                    if (objdbmlIssueOrderForFPSRow.IndentDate == null)
                    {
                        strMsg = strMsg + "Please enter Indent Date\n";
                    }
                   
                   
                    // ChallanDate is rejected when it is null or when commonStatic.IsDateNull
                    // reports it as empty.
                    if (objdbmlIssueOrderChallanrow.ChallanDate == null || commonStatic.IsDateNull(objdbmlIssueOrderChallanrow.ChallanDate))
                    {
                        strMsg = strMsg + "Please enter Challan  Date\n";
                    }

                    if (objdbmlIssueOrderIndent== null || objdbmlIssueOrderIndent.Count == 0)
                    {
                        strMsg = strMsg + "Issue Order Indent Detail not Available\n";
                    }

                    #endregion Basic details

                }
                if (blnGetData)
                {
                    if (objdbmlIssueOrderForFPSRow.FPSId == 0)
                    {
                        strMsg = strMsg + "Please Select FPS Name \n";
                    }
                    if (commonStatic.IsDateNull(dtMonth))
                    {
                        strMsg = strMsg + "Please Select Month \n";
                    }
                   
                }

                if (strMsg != null && strMsg != "")
                {
                    isCorrect = false;
                    commonStatic.MessageBoxInformation(strMsg);
                }
            }
            catch (System.Exception ee)
            {
                isCorrect = false;
                commonStatic.MessageBoxInformation(ee.Message);
            }

            return isCorrect;
        }

        /// <summary>
        /// Checks completeness before a forward or approve action and picks the checks by the type
        /// of the current workflow. A bank-detail type checks the challan row held by objucChallan,
        /// and a final type checks the issue order header. Any other action or type returns true
        /// without checks. Failures are gathered under one heading and shown once.
        /// </summary>
        private bool CheckValidateChallanIssueOrderSubmitDoc()
        {
            bool IsValid = true;
            string strErrorMesg = string.Empty;

            try
            {

                // The type is the PropertyId of the workflow in objdbmlWorkFlow whose WorkFlowId
                // matches the first activity. If none matches, or PropertyId is null, this line
                // throws and the catch returns false with the exception message.
                intWFTypeId = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().PropertyId.Value;

                // A null ActionId, or any action other than forward or approve, skips every check
                // and leaves IsValid true.
                if (ActionId != null && (ActionId == CommonHardCodeFunctions.GetForwardStatus() || ActionId == CommonHardCodeFunctions.GetApproveStatus()))
                {
                    if (intWFTypeId == CommonHardCodeFunctions.GetBankDetailWorkFlowTypeId())
                    {
                        // A missing challan row adds a single "Set Challan Details" line in place
                        // of the field checks.
                        if (objucChallan.objdbmlIssueOrderChallanRow != null)
                        {
                            #region "BankDetailTab"
                            if (commonStatic.IsDateNull(objucChallan.objdbmlIssueOrderChallanRow.ChallanDate))
                            {
                                strErrorMesg = strErrorMesg + "Please enter Challan Date \n";
                            }
                            if (objucChallan.objdbmlIssueOrderChallanRow.PaymentModeId == 0)
                            {
                                strErrorMesg = strErrorMesg + "Please select Payment Mode \n";
                            }
                            if (objucChallan.objdbmlIssueOrderChallanRow.BankId == 0)
                            {
                                strErrorMesg = strErrorMesg + "Please select Bank Name \n";
                            }
                            // BranchId and Amount are rejected for both 0 and null, while
                            // PaymentModeId and BankId are compared with 0 only.
                            if (objucChallan.objdbmlIssueOrderChallanRow.BranchId == 0 || objucChallan.objdbmlIssueOrderChallanRow.BranchId == null)
                            {
                                strErrorMesg = strErrorMesg + "Please select Bank Branch \n";
                            }
                            if (objucChallan.objdbmlIssueOrderChallanRow.InstrumentNo == null || objucChallan.objdbmlIssueOrderChallanRow.InstrumentNo == string.Empty)
                            {
                                strErrorMesg = strErrorMesg + "Please enter Instrument No. \n";
                            }
                            if (commonStatic.IsDateNull(objucChallan.objdbmlIssueOrderChallanRow.InstrumentDate))
                            {
                                strErrorMesg = strErrorMesg + "Please enter Instrument Date \n";
                            }
                            if (objucChallan.objdbmlIssueOrderChallanRow.Amount == 0 || objucChallan.objdbmlIssueOrderChallanRow.Amount == null)
                            {
                                strErrorMesg = strErrorMesg + "Please enter Amount.\n";
                            }
                            if (commonStatic.IsDateNull(objucChallan.objdbmlIssueOrderChallanRow.DepositeDate))
                            {
                                strErrorMesg = strErrorMesg + "Please enter Deposite Date \n";
                            }


                            #endregion

                        }
                        else
                        {
                            #region "SetBankTab"

                            strErrorMesg = strErrorMesg + "Set Challan Details. \n";

                            #endregion
                        }
                        // The heading is prepended once, after all challan checks, so it appears
                        // above the collected lines in the box.
                        if (strErrorMesg != null && strErrorMesg != "")
                        {
                            IsValid = false;
                            strErrorMesg = "Challan details not complete : \n" + strErrorMesg;
                            commonStatic.MessageBoxInformation(strErrorMesg);
                        }
                    }

                    // This block shares strErrorMesg with the bank-detail block, and it holds text
                    // from there only when both type ids from CommonHardCodeFunctions are equal.
                    if (intWFTypeId == CommonHardCodeFunctions.GetFinalWorkFlowTypeId())
                    {
                        if (objdbmlIssueOrderForFPSRow != null)
                        {
                            #region "BankDetailTab"

                            if (objdbmlIssueOrderForFPSRow.IssueOrderNo == null || objdbmlIssueOrderForFPSRow.IssueOrderNo == string.Empty)
                            {
                                strErrorMesg = strErrorMesg + "Please enter Issue Order No. \n";
                            }
                            if (objdbmlIssueOrderForFPSRow.IssueOrderDate == null)
                            {
                                strErrorMesg = strErrorMesg + "Please enter Issue Order Date \n";
                            }
                            if (objdbmlIssueOrderForFPSRow.GodownId == 0 || objdbmlIssueOrderForFPSRow.GodownId == null)
                            {
                                strErrorMesg = strErrorMesg + "Please select  Godown \n";
                            }

                            

                            #endregion

                        }
                        else
                        {
                            #region "SetBankTab"

                            strErrorMesg = strErrorMesg + "Set Issue Order Details. \n";

                            #endregion
                        }
                        if (strErrorMesg != null && strErrorMesg != "")
                        {
                            IsValid = false;
                            strErrorMesg = "Issue Order not complete : \n" + strErrorMesg;
                            commonStatic.MessageBoxInformation(strErrorMesg);
                        }
                    }  
                }

                // Normal exit; the return after the catch block is reached only when an exception
                // was caught.
                return IsValid;

            }
            catch (Exception ee)
            {
                IsValid = false;
                commonStatic.MessageBoxInformation(ee.Message);
            }

            return IsValid;
        }


        #endregion MethodLevel

        #endregion ExtraPocedure
    }
}
