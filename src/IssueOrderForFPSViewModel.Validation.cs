/*
 * Saves, cancels and validates the edits of an issue order for an FPS within a partial view model,
 * and also reloads its lookups and builds a month/year list. AddSetting and EditSetting switch
 * between add and edit mode by setting the IsAddHeader and IsEditHeader flags, which the lookup
 * change handler checks, and by messaging the FPS lookup. AddSetting also creates new rows stamped
 * with one server timestamp. Saving runs CheckValidateIssueOrder and asks for confirmation. It
 * then packs the header, the indent list, the challan and the first workflow activity into one
 * returndbmlIssueOrderForFPS and sends it asynchronously through AgentCommodity. CheckValidate and
 * CheckValidateChallanIssueOrderSubmitDoc gather every failed check into one message box and
 * return false so that callers can stop.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Collections.ObjectModel;
using System.Reflection;
using Microsoft.Practices.Prism.Regions;

using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;

using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Editors;

using Common.SmartePDSService;
using Common;
using CommodityModule.ChildWindow;
using Common.ServiceAgent.MasterWCFAgent;
using Common.ServiceAgent.CommodityWCFAgent;

using System.ComponentModel.DataAnnotations;

namespace CommodityModule.ViewModels
{
    public partial class IssueOrderForFPSViewModel : VMbase, IConfirmNavigationRequest, INavigationAware
    {
        #region Properties

        /// <summary>
        /// Bound list of month/year entries. The setter raises change notification under the
        /// property name, so a view bound to it picks up a replaced collection. CreateCalander
        /// assigns a fresh collection here before filling it.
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

        #endregion

        #region Command Bindings

        #region Issue Order

        /// <summary>
        /// Saves the edits of the current issue order. Validation runs before the confirmation
        /// prompt, so the user is asked only after the input passes. Any answer other than Yes
        /// leaves the rows untouched and sends nothing.
        /// </summary>
        private void oncmdSaveIssueOrder(object obj)
        {
            try
            {
                if (CheckValidateIssueOrder() == false) return;

                returndbmlIssueOrderForFPS objreturndbmlIssueOrderForFPS = new returndbmlIssueOrderForFPS();
                ObservableCollection<dbmlIssueOrderForFPS> objdbmlIssueOrderForFPSList = new ObservableCollection<dbmlIssueOrderForFPS>();
                ObservableCollection<dbmlIssueOrderChallan> objdbmlIssueOrderChallan = new ObservableCollection<dbmlIssueOrderChallan>();
                ObservableCollection<dbmlIssueOrderIndent> objdbmlIssueOrderIndentDetail = new ObservableCollection<dbmlIssueOrderIndent>();
                ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityViewlist = new ObservableCollection<dbmlWorkFlowActivityView>();

                if (commonStatic.MessageBoxConfirmation("Do You Want to Save?") == MessageBoxResult.Yes)
                {

                    // The update stamp uses objDateTime, which AddSetting takes from the server
                    // clock, together with the signed-in user id. Both values are written onto the
                    // header row object held in the field.
                    objdbmlIssueOrderForFPSRow.UpdateDate = objDateTime;
                    objdbmlIssueOrderForFPSRow.UpdateId = SecurityInfoClient.UserId;
                    objdbmlIssueOrderIndentDetail.Add(objdbmlIssueOrderIndentRow);
                    // The header and challan rows each go into a one-item list to fit the
                    // list-typed members of the package.
                    objdbmlIssueOrderForFPSList.Add(objdbmlIssueOrderForFPSRow);
                    objdbmlIssueOrderChallan.Add(objdbmlIssueOrderChallanrow);

                    objreturndbmlIssueOrderForFPS.objdbmlIssueOrderForFPSList = objdbmlIssueOrderForFPSList;
                    // The indent entries sent are the whole objdbmlIssueOrderIndent collection.
                    objreturndbmlIssueOrderForFPS.objdbmlIssueOrderIndentList = objdbmlIssueOrderIndent;
                    objreturndbmlIssueOrderForFPS.objdbmlIssueOrderChallanList = objdbmlIssueOrderChallan;

                    // This assignment shares the field's collection instead of copying it, so the
                    // changes below also alter the first entry of objdbmlWorkFlowActivityView. If
                    // that collection is empty, FirstOrDefault returns null and the next line
                    // throws into the catch block.
                    objdbmlWorkFlowActivityViewlist = objdbmlWorkFlowActivityView;

                    // Both ids are cleared, and the first activity is marked active with the edit
                    // activity id, this office and this user.
                    objdbmlWorkFlowActivityViewlist.FirstOrDefault().WorkFlowActivityId  = 0;
                    objdbmlWorkFlowActivityViewlist.FirstOrDefault().AuditId = 0;
                    objdbmlWorkFlowActivityViewlist.FirstOrDefault().OfficeId = SecurityInfoClient.OfficeId;
                    objdbmlWorkFlowActivityViewlist.FirstOrDefault().ActivityPropId = CommonHardCodeFunctions.GetEditActivityId();
                    objdbmlWorkFlowActivityViewlist.FirstOrDefault().Active = true;
                    objdbmlWorkFlowActivityViewlist.FirstOrDefault().UserId = SecurityInfoClient.UserId;
                    
                    objreturndbmlIssueOrderForFPS.objdbmlWorkFlowActivityView = objdbmlWorkFlowActivityViewlist;
                    // The package is kept in the field before the asynchronous call.
                    // IssueOrderForFPSEditCompleted is passed as the callback for the result.
                    this.objreturndbmlIssueOrderForFPS = objreturndbmlIssueOrderForFPS;

                    AgentCommodity.IssueOrderForFPSEdit(objreturndbmlIssueOrderForFPS, IssueOrderForFPSEditCompleted);
                }
            }
            catch (Exception ex)
            {
                // Reports the failure with the assembly name, the class name, the method name and
                // the exception message. Every command handler here except oncmdLostFocus reports
                // errors in this way.
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Leaves edit mode by disabling the issue order controls. It then calls CopyObject with
        /// objGlobaldbmlIssueOrderForFPSRow and the current header row. Each later
        /// EnableDisableIssueOrderButtonControl call replaces the button state set by the one
        /// before, so the last branch that matches decides the final state.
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
                // When the row has no issue order number, objdbmlIssueOrderList is emptied and the
                // buttons end with the same flags as the first call.
                if (objdbmlIssueOrderForFPSRow.IssueOrderNo == null)
                {
                    objdbmlIssueOrderList.Clear();
                    EnableDisableIssueOrderButtonControl(true, false, false, false);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion

        #region ComboBox Events
        public RelayCommand<EditValueChangedEventArgs> cmdEditValueChanged { get; private set; }
        /// <summary>
        /// Acts only in add or edit mode, and only when the editor reports a changed value.
        /// </summary>
        private void oncmdEditValueChanged(EditValueChangedEventArgs e)
        {
            try
            {
                if (IsAddHeader == true || IsEditHeader == true)
                {
                    if (e.NewValue != e.OldValue)
                    {
                        object oRC = e.OriginalSource;

                        Common.WCFDataServiceRefrence.edmxActiveFPSHeaderView objSelectedRow = new Common.WCFDataServiceRefrence.edmxActiveFPSHeaderView();
                        // A cleared selection leaves txtShopName as it was.
                        if ((oRC as Common.CustomControls.EPSLookUpEdit).SelectedValue != null)
                        {
                            // The selected value of the EPSLookUpEdit is a DevExpress thread-safe
                            // proxy for a row loaded on another thread. The
                            // edmxActiveFPSHeaderView is read from the proxy's OriginalRow before
                            // its ShopName is copied into txtShopName.
                            objSelectedRow = ((DevExpress.Data.Async.Helpers.ReadonlyThreadSafeProxyForObjectFromAnotherThread)(oRC as Common.CustomControls.EPSLookUpEdit).SelectedValue).OriginalRow as Common.WCFDataServiceRefrence.edmxActiveFPSHeaderView;
                            txtShopName = objSelectedRow.ShopName;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }

        }
        #endregion

        #region Lost focuse
        public RelayCommand<RoutedEventArgs> cmdLostFocus { get; private set; }
        /// <summary>
        /// When the header row already has an issue order number, CopyCollection is called with
        /// objdbmlIssueOrderIndent and objdbmlIssueOrderList. Without a number nothing is copied.
        /// This handler has no try block, so any exception leaves the method uncaught.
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
        #endregion

        #region Refresh Commands
        public ICommand cmdRefreshMonth
        {
            get;
            private set;
        }
        public ICommand cmdRefreshFPS
        {
            get;
            private set;
        }
        public ICommand cmdRefreshGodown
        {
            get;
            private set;
        }
        public ICommand cmdRefreshlkp
        {
            get;
            private set;
        }

        /// <summary>
        /// Rebuilds the month/year list from the server date. A failure is shown through
        /// ExceptionHandleClass and does not reach the command.
        /// </summary>
        private void oncmdRefreshMonth(object obj)
        {
            try
            {
                CreateCalander();
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Reloads the FPS lookup through FPSGetAll, with errors handled as in the other refresh
        /// handlers.
        /// </summary>
        private void oncmdRefreshFPS(object obj)
        {
            try
            {
                FPSGetAll();
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Reloads the godown lookup through GodownGetAll.
        /// </summary>
        private void oncmdRefreshGodown(object obj)
        {
            try
            {
                GodownGetAll();
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        public ICommand cmdRefreshScheme
        {
            get;
            private set;
        }

        private void oncmdRefreshScheme(object obj)
        {
            try
            {
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion

        #region View Button Commands
        public ICommand cmdAdd
        {
            get;
            private set;
        }
        public ICommand cmdEdit
        {
            get;
            private set;
        }
        public ICommand cmdDelete
        {
            get;
            private set;
        }
        public ICommand cmdSave
        {
            get;
            private set;
        }
        public ICommand cmdSearch
        {
            get;
            private set;
        }
        public ICommand cmdCancel
        {
            get;
            private set;
        }
        public ICommand cmdAccept
        {
            get;
            private set;
        }
        public ICommand cmdChangeStatus
        {
            get;
            private set;
        }
        public ICommand cmdSubmit
        {
            get;
            private set;
        }
        public ICommand cmdClose
        {
            get;
            private set;
        }
        public ICommand CloseCommand
        {
            get;
            private set;
        }
        public ICommand cmdGenerateIndentRow
        {
            get;
            private set;
        }

        #endregion

        #endregion

        #region General Functions
        /// <summary>
        /// Builds the month/year choices. The first year is the server year shifted by
        /// GetStartYear. The first month is the server month shifted by GetStartMonth, and only the
        /// month part of that shift is kept, so any change of year it causes is ignored. The last
        /// year is the local clock's year shifted by GetEndYear. Entries run month by month up to
        /// the current local month of the last year, each with an Id counting up from 1.
        /// </summary>
        private void CreateCalander()
        {
            try
            {
                DateTime ServerDateTime = Agent.GetServerDate();

                // A newly constructed DateTimeFormatInfo is culture-independent, so the month
                // names come from the invariant culture whatever the user's culture is.
                System.Globalization.DateTimeFormatInfo mfi = new System.Globalization.DateTimeFormatInfo();
                objdbmlMonthYearList = new ObservableCollection<dbmlMonthYear>();
                dbmlMonthYear objDBMonthYearList = new dbmlMonthYear();

                int year1, day2;
                int year2;
                int day1, day3;
                int Ident = 0;
                int yr = 0;

                day2 = Convert.ToDateTime(ServerDateTime).AddYears(CommonHardCodeFunctions.GetStartYear()).Year;
                day3 = Convert.ToDateTime(ServerDateTime).AddMonths(CommonHardCodeFunctions.GetStartMonth()).Month;
                year1 = day2;
                day1 = day3;
                year2 = Convert.ToDateTime(DateTime.Now.Date).AddYears(CommonHardCodeFunctions.GetEndYear()).Year;
                yr = day3;

                // Example: start month 11 in year Y, last year Y+1, current month 2. Year Y adds
                // November and December with Ids 1 and 2. Year Y+1 adds January and February with
                // Ids 3 and 4 and stops at month 2. If the start year is already past the last
                // year, the list stays empty.
                for (; year1 <= year2; year1++)
                {
                    int i = day1;

                    for (; day1 <= 12; day1++)
                    {
                        objDBMonthYearList = new dbmlMonthYear();
                        Ident += 1;
                        objDBMonthYearList.Id = Ident;
                        objDBMonthYearList.Month = day1;
                        objDBMonthYearList.Year = year1;
                        // The display text is the month name, a slash and the first four
                        // characters of the year. A year with fewer than four digits makes
                        // Substring throw into the catch block.
                        objDBMonthYearList.MonthYear = mfi.GetMonthName(day1) + " / " + year1.ToString().Substring(0, 4);
                        objdbmlMonthYearList.Add(objDBMonthYearList);
                        // The stop applies only in the last year. If the starting month in that
                        // year is already later than the current month, months run on to December.
                        if (year2 == year1)
                        {
                            if (day1 == DateTime.Now.Month)
                            {
                                break;
                            }
                        }
                    }
                    // After a full year day1 is 13 and restarts at 1. After the break it keeps the
                    // current month, but year1 then passes year2, so the outer loop ends.
                    if (day1 == 13)
                    {
                        day1 = 1;
                    }

                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        /// <summary>
        /// Loads element rights for the business process and for the workflow of the first activity
        /// entry. The result is stored only when the call returns status id 1. Otherwise the busy
        /// flag is cleared and the service's status text is shown, or a fixed message when the
        /// result is null. Button states are refreshed for the same workflow in both cases.
        /// </summary>
        private void RefreshWorkFlowElementLink()
        {
            int WorkFlowId = objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId;

            returndbmlBPWFElementLinkView Returndbmlbpwfelementlinkview = Agent.ElementsRightsViewGetByBPIdWorkFlowIdOfficeIdUserId(intBusinessProcessId, WorkFlowId);
            if (Returndbmlbpwfelementlinkview != null && Returndbmlbpwfelementlinkview.objdbmlStatus.StatusId == 1)
            {
                objdbmlBPWFElementLinkView = Returndbmlbpwfelementlinkview.objdbmlBPWFElementLinkView;
            }
            else
            {
                isBusy = false;
                commonStatic.MessageBoxError(Returndbmlbpwfelementlinkview != null ? Returndbmlbpwfelementlinkview.objdbmlStatus.Status : "Unable to load element rights.");
            }

            objucButtonControl.EnableDisableActionsPageLoad(intBusinessProcessId, objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId);
        }
        /// <summary>
        /// Puts the view into add mode. It runs ClearAll, sets the add flags and the button,
        /// workflow and attachment controls, and then creates new header, indent and challan
        /// objects.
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

            // One server time stamps the challan date, the application date and the indent date.
            // It is also kept in objDateTime for the update stamp in oncmdSaveIssueOrder.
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
            // Sends the string lkpFps with the token IssueOrderForFPSViewModel through the default
            // MVVM Light messenger. Only recipients registered for that token receive it.
            Messenger.Default.Send<string>("lkpFps", "IssueOrderForFPSViewModel");
        }
        /// <summary>
        /// Switches to edit mode on the rows already loaded. Unlike AddSetting, it creates no new
        /// objects, leaves objDateTime unchanged and enables the attachment control. The challan
        /// control stays disabled and IsEnableIssueOrderMain stays false.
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
            
            Messenger.Default.Send<string>("lkpFps", "IssueOrderForFPSViewModel");

            IsEnabledBtnEditIssueOrder = true;
        }
        /// <summary>
        /// Checks the header for saving (blnSave), for fetching data (blnGetData) or for both.
        /// Every failed check adds a line to one message shown in a single box. Returns false when
        /// any line was added, or when a check throws, in which case the exception text is shown
        /// instead. With both flags set, a missing FPS is reported twice. With neither flag set,
        /// the method returns true.
        /// </summary>
        private bool CheckValidate(bool blnSave,bool blnGetData)
        {
            bool hasValue = true;
            string strMessage = string.Empty;

            try
            {
                if (blnSave)
                {
                    if (objdbmlIssueOrderForFPSRow.FPSId == 0)
                    {
                        strMessage += "Please Select FPS Name \n";
                    }

                    // SchemeId is tested for null and for 0, so either state counts as not
                    // selected.
                    if (objdbmlIssueOrderForFPSRow.SchemeId == null || objdbmlIssueOrderForFPSRow.SchemeId == 0)
                    {
                        strMessage += "Please Select FPS Scheme \n";
                    }

                    if (objdbmlIssueOrderForFPSRow.IndentDate == null)
                    {
                        strMessage += "Please enter Indent Date\n";
                    }

                    // A challan date counts as missing when it is null or when
                    // commonStatic.IsDateNull reports it as empty.
                    if (objdbmlIssueOrderChallanrow.ChallanDate == null || commonStatic.IsDateNull(objdbmlIssueOrderChallanrow.ChallanDate))
                    {
                        strMessage += "Please enter Challan  Date\n";
                    }

                    if (objdbmlIssueOrderIndent == null || objdbmlIssueOrderIndent.Count == 0)
                    {
                        strMessage += "Issue Order Indent Detail not Available\n";
                    }
                    // Each indent row is judged by the first row with the same CommodityId, so
                    // duplicate commodity rows all use the first row's quantities. However many
                    // rows fail, the message is added once.
                    if (objdbmlIssueOrderIndent != null && objdbmlIssueOrderIndent.Count > 0)
                    {
                        int Item = 0;
                        foreach (var itm in objdbmlIssueOrderIndent)
                        {
                            // When the quantities carry fractions, Convert.ToInt32 rounds them
                            // half to even before the comparison. For example, an indent of 10.4
                            // against an eligible 10.2 both become 10, so the row passes.
                            decimal IndentQty = Convert .ToInt32(objdbmlIssueOrderIndent.Where(qty => qty.CommodityId == itm.CommodityId).FirstOrDefault().IndentQuantity);
                            decimal EligibleQty = Convert.ToInt32(objdbmlIssueOrderIndent.Where(qty => qty.CommodityId == itm.CommodityId).FirstOrDefault().EligibleQuantity);
                            if (EligibleQty < IndentQty)
                            {
                                Item += 1;
                            }
                        }
                        if (Item > 0)
                        {
                            strMessage += "Indent Qunatity must not be greater than Eligible Quantity\n";
                        }
                    }
                }
                // Fetching data needs both an FPS and a month, and commonStatic.IsDateNull decides
                // whether dtMonth counts as empty.
                if (blnGetData)
                {
                    if (objdbmlIssueOrderForFPSRow.FPSId == 0)
                    {
                        strMessage += "Please Select FPS Name \n";
                    }
                    if (commonStatic.IsDateNull(dtMonth))
                    {
                        strMessage += "Please Select Month \n";
                    }
                }
                if (strMessage != null && strMessage != "")
                {
                    hasValue = false;
                    commonStatic.MessageBoxInformation(strMessage);
                }
            }
            catch (Exception ex)
            {
                hasValue = false;
                commonStatic.MessageBoxInformation(ex.Message.ToString());
            }
            return hasValue;
        }
        /// <summary>
        /// Checks that the workflow step being submitted has the details it needs. Only forward and
        /// approve actions are checked, and any other action returns true.
        /// </summary>
        private bool CheckValidateChallanIssueOrderSubmitDoc()
        {
            bool hasValue = true;
            string strMessage = string.Empty;
            try
            {
                // The workflow type comes from the objdbmlWorkFlow entry whose WorkFlowId matches
                // the first activity. It is stored in intWFTypeId before the action check. If no
                // entry matches, or its PropertyId has no value, this line throws and the catch
                // returns false with the exception text.
                intWFTypeId = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().PropertyId.Value;
                if (ActionId != null && (ActionId == CommonHardCodeFunctions.GetForwardStatus() || ActionId == CommonHardCodeFunctions.GetApproveStatus()))
                {
                    // The bank detail step needs every challan field on the challan control's row.
                    // When that row is missing, the only message is "Set Challan Details".
                    // Collected lines get a heading and are shown once.
                    if (intWFTypeId == CommonHardCodeFunctions.GetBankDetailWorkFlowTypeId())
                    {
                        if (objucChallan.objdbmlIssueOrderChallanRow != null)
                        {
                            if (commonStatic.IsDateNull(objucChallan.objdbmlIssueOrderChallanRow.ChallanDate))
                            {
                                strMessage += "Please enter Challan Date \n";
                            }
                            if (objucChallan.objdbmlIssueOrderChallanRow.PaymentModeId == 0)
                            {
                                strMessage += "Please select Payment Mode \n";
                            }
                            if (objucChallan.objdbmlIssueOrderChallanRow.BankId == 0)
                            {
                                strMessage += "Please select Bank Name \n";
                            }
                            if (objucChallan.objdbmlIssueOrderChallanRow.BranchId == null || objucChallan.objdbmlIssueOrderChallanRow.BranchId == 0)
                            {
                                strMessage += "Please select Bank Branch \n";
                            }
                            if (objucChallan.objdbmlIssueOrderChallanRow.InstrumentNo == null || objucChallan.objdbmlIssueOrderChallanRow.InstrumentNo == string.Empty)
                            {
                                strMessage += "Please enter Instrument No. \n";
                            }
                            if (commonStatic.IsDateNull(objucChallan.objdbmlIssueOrderChallanRow.InstrumentDate))
                            {
                                strMessage += "Please enter Instrument Date \n";
                            }
                            // Amount counts as missing when it is null or 0.
                            if (objucChallan.objdbmlIssueOrderChallanRow.Amount == null || objucChallan.objdbmlIssueOrderChallanRow.Amount == 0)
                            {
                                strMessage += "Please enter Amount.\n";
                            }
                            if (commonStatic.IsDateNull(objucChallan.objdbmlIssueOrderChallanRow.DepositeDate))
                            {
                                strMessage += "Please enter Deposite Date \n";
                            }

                        }
                        else
                        {
                            strMessage += "Set Challan Details. \n";
                        }

                        if (strMessage != null && strMessage != "")
                        {
                            hasValue = false;
                            strMessage = "Challan details not complete : \n" + strMessage;
                            commonStatic.MessageBoxInformation(strMessage);
                        }
                    }
                    // The final step needs an issue order number, an issue order date and a godown
                    // on the header row. Missing items are shown under their own heading.
                    if (intWFTypeId == CommonHardCodeFunctions.GetFinalWorkFlowTypeId())
                    {
                        if (objdbmlIssueOrderForFPSRow != null)
                        {
                            if (objdbmlIssueOrderForFPSRow.IssueOrderNo == null || objdbmlIssueOrderForFPSRow.IssueOrderNo == string.Empty)
                            {
                                strMessage += "Please enter Issue Order No. \n";
                            }

                            if (objdbmlIssueOrderForFPSRow.IssueOrderDate == null)
                            {
                                strMessage += "Please enter Issue Order Date \n";
                            }
                            
                            // GodownId is tested for null and for 0, so either state counts as no
                            // godown selected.
                            if (objdbmlIssueOrderForFPSRow.GodownId == null || objdbmlIssueOrderForFPSRow.GodownId == 0)
                            {
                                strMessage += "Please select  Godown \n";
                            }
                        }
                        else
                        {
                            strMessage += "Set Issue Order Details. \n";
                        }
                        
                        if (strMessage != null && strMessage != "")
                        {
                            hasValue = false;
                            strMessage = "Issue Order not complete : \n" + strMessage;
                            commonStatic.MessageBoxInformation(strMessage);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                hasValue = false;
                commonStatic.MessageBoxInformation(ex.Message.ToString());
            }
            return hasValue;
        }
        #endregion

    }
}
