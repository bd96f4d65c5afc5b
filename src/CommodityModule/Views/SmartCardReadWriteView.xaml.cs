/*
 * Lets an operator pick a warehouse reader and an FPS data card reader, enter a 4-character PIN
 * for each, and then write commodity inward data to the FPS data card, read the allocation matrix
 * stored on that card into a grid, or write the server's allocation matrix onto it. Every action
 * first reads the card's basic details through SMARTCARDHELPER, and proceeds only if the card
 * number matches the FPSGSmartCardNo returned by CategoryWiseCommodityInwardGetByGoodIssueId.
 * GetSmartCardReader fills intReaderContext through ref, and every later card request copies that
 * value. Both matrix actions overwrite intFPSNo with the FPS id read from the card, which changes
 * what a later inward write asks the service for. cmdConfirmPrint validates the inputs, asks for
 * confirmation and dispatches by button name; each action opens the please-wait indicator and
 * closes it before showing a result message.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Linq;
using Common;
using System.IO.Ports;
using DevExpress.Xpf.Editors;
using System.Reflection;
using Common.SmartCard;
using Common.ServiceAgent.CommodityWCFAgent;
using Common.ServiceAgent.FPSWCFAgent;

namespace CommodityModule.Views
{   
    public partial class SmartCardReadWriteView : UserControl
    {
        #region === Local Variable Declaration ===
     
        /// <summary>
        /// Service agent behind every server lookup here; all three actions call
        /// CategoryWiseCommodityInwardGetByGoodIssueId on it.
        /// </summary>
        private CommodityWCFAgent AgentCommodity = new CommodityWCFAgent();
        private FPSWCFAgent FPSAgent = new FPSWCFAgent();

        /// <summary>
        /// Starts at 0 and is set by Get_Reader_List through ref in GetSmartCardReader; each
        /// basic-details, hardware and sync-date request below copies it.
        /// </summary>
        public int intReaderContext = 0;
        public int intBPId = 0;
        
        // NEW PARA
        public int intGoodIssueId = 2;
        /// <summary>
        /// Server key for the inward write. The read and write matrix paths replace it with the
        /// FPSID read from the card, so after one of them the inward write uses the card's FPS id
        /// rather than this initial value.
        /// </summary>
        public int intFPSNo = 2;
        /// <summary>
        /// Passed as the month argument of the inward query only; the matrix paths pass the current
        /// calendar month instead.
        /// </summary>
        public int intMM = 8;
        /// <summary>
        /// Passed as the year argument of the inward query only; the matrix paths pass the current
        /// calendar year instead.
        /// </summary>
        public int intYYYY = 15;
        /// <summary>
        /// Handed to showPleaseWait every time the wait indicator opens.
        /// </summary>
        private int intImageId = 0;
        // END PARA
        
        private SMARTCARDHELPER objSMARTCARDHELPER = new SMARTCARDHELPER();
        /// <summary>
        /// Replaced by a new list on each reader refresh; the same instance is bound to both combo
        /// boxes, so both offer the same reader names.
        /// </summary>
        private List<string> lstReaders = new List<string>();  
        /// <summary>
        /// Filled by the card helper calls through ref and shown to the user when one of them
        /// returns false.
        /// </summary>
        private string strErrMsg = string.Empty;
        private string strPin = string.Empty;
        #endregion
        #region === Constructor ===
        /// <summary>
        /// The reader list is loaded before the view model becomes the DataContext.
        /// GetSmartCardReader catches its own exceptions, so a missing reader shows a message
        /// instead of failing construction.
        /// </summary>
        public SmartCardReadWriteView(CommodityModule.ViewModels.GoodsIssueViewModel viewModel)
        {
            InitializeComponent();
            GetSmartCardReader();
            this.DataContext = viewModel;
        }
        #endregion      

        #region === btnRefreshCardList_Click ===
        /// <summary>
        /// Re-runs reader discovery, replacing the combo items and the reader context, e.g. after a
        /// reader is plugged in once the view is open.
        /// </summary>
        private void btnRefreshCardList_Click(object sender, RoutedEventArgs e)
        { 
            try
            {
                GetSmartCardReader();
            }
            catch (Exception ex)
            {
                // Passes assembly name, declaring class, method name, and message plus stack trace
                // to the shared handler.
                Common.ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message + ex.StackTrace);
            }            
        }
        #endregion

        #region === cmdConfirmPrint ===
        /// <summary>
        /// Shared click handler for the inward, read-matrix and write-matrix buttons. Checks run in
        /// a fixed order (warehouse reader, FPS reader, warehouse PIN, FPS PIN), and only the first
        /// failing one is reported. Both PINs are required for every button.
        /// </summary>
        private void cmdConfirmPrint(object sender, RoutedEventArgs e)
        {
            if (sender == null) return;
            
            // Cleared before each action so the message from an earlier run starts out empty.
            strErrMsg = "";
            if (cmbWareHouseCardReader.SelectedIndex < 0)
            {
                commonStatic.MessageBoxInformation("Select Warehouse Card Reader");
            }
            else if (cmbFPSCardReader.SelectedIndex < 0)
            {
                commonStatic.MessageBoxInformation("Select FPS Data Card Reader");
            }
            else if (txtWareHousePIN.Text.Trim() == "" || txtWareHousePIN.Text.Trim().Length != 4)
            {
                commonStatic.MessageBoxInformation("Enter 4 Digit PIN To Verify Warehouse Card");
                txtWareHousePIN.Focus();
            }
            else if (txtFPSDataPIN.Text.Trim() == "" || txtFPSDataPIN.Text.Trim().Length != 4)
            {
                commonStatic.MessageBoxInformation("Enter 4 Digit PIN To Verify FPS Data Card ");
                txtFPSDataPIN.Focus();
            }
            else
            {
                // Answering No ends the click with no card or server access.
                if (commonStatic.MessageBoxConfirmation("Do You Want to Process ?") == MessageBoxResult.No)
                {
                    return;
                }
                // The clicked button's Name picks the action; a name not listed falls to default
                // and does nothing after the confirmation.
                switch ((sender as Button).Name)
                {
                    case "btnInward":
                        Write_Inward_SmartCard();
                        break;
                    case "btnReadAllocationMatrix":
                        Read_AllocationMatrix_From_SmartCard();
                        break;
                    case "btnWriteAllocationMatrix":
                        Write_AllocationMatrix_Into_SmartCard();
                        break;
                    default:
                        break;
                }
            }
        }
        #endregion


        #region === Write_Inward_SmartCard ===
        /// <summary>
        /// Fetches inward data for the current goods issue, FPS, month and year fields. It then
        /// reads the FPS data card's number and, only if it equals the server's card number, writes
        /// the category-wise inward list through cls_Update_FPSGbyWH using both readers and PINs.
        /// </summary>
        private void Write_Inward_SmartCard()
        {
            Loding.WaitClass.showPleaseWait(intImageId);

            var objdbmlReturnMessage = AgentCommodity.CategoryWiseCommodityInwardGetByGoodIssueId(
               intGoodIssueId,intFPSNo,intMM,intYYYY);
            // All of these must hold: a success status of 1 and non-empty inward,
            // distribution-matrix and FPS-card-detail lists. Otherwise the server's status text is
            // shown.
            if (objdbmlReturnMessage == null || objdbmlReturnMessage.objdbmlStatus.StatusId != 1 || objdbmlReturnMessage.objdbmlCategoryWiseCommodityInwardView.Count <= 0
                || objdbmlReturnMessage.objdbmlSmartCardFPSRCDistributionMatrixView.Count <= 0 || objdbmlReturnMessage.objdbmlFPSSmartCardDetailsView.Count <= 0)
            {
                Loding.WaitClass.closePleaseWait();
                commonStatic.MessageBoxInformation(objdbmlReturnMessage.objdbmlStatus.Status);
                return;
            }

            // Request for the FPS data card's basic details, read through the FPS reader with the
            // FPS PIN. The card number is read back from strSmartCardNo after the call.
            SMARTCARDHELPER.SC_BASICDETAILS objBasicCardDetails = new SMARTCARDHELPER.SC_BASICDETAILS();
            objBasicCardDetails.ReaderContext = this.intReaderContext;
            objBasicCardDetails.CardType = 1;
            objBasicCardDetails.ChipSrNo = "";
            objBasicCardDetails.StrReaderName = cmbFPSCardReader.SelectedText;
            objBasicCardDetails.strCardPin = txtFPSDataPIN.Text.Trim();
            objBasicCardDetails.strSmartCardNo = "";

            
            // On failure the helper's strErrMsg is shown and nothing is written.
            if (!objSMARTCARDHELPER.Get_Smart_Card_Basic_Info(ref objBasicCardDetails, ref strErrMsg))
            {
                Loding.WaitClass.closePleaseWait();
                commonStatic.MessageBoxInformation(strErrMsg);
                return;
            }

            // Only the first FPS detail row is used. Both its card number and the card's number
            // must be non-empty, or the user is asked to check the FPS data card details.
            if (objBasicCardDetails.strSmartCardNo != null && objBasicCardDetails.strSmartCardNo.Trim() != string.Empty 
                && objdbmlReturnMessage.objdbmlFPSSmartCardDetailsView.FirstOrDefault().FPSGSmartCardNo != null
                && objdbmlReturnMessage.objdbmlFPSSmartCardDetailsView.FirstOrDefault().FPSGSmartCardNo != string.Empty)
            {
                // Both sides are trimmed before an exact, case-sensitive compare, so "AB12 " on
                // the card matches "AB12" on the server.
                if (objdbmlReturnMessage.objdbmlFPSSmartCardDetailsView.FirstOrDefault().FPSGSmartCardNo.Trim()
                    == objBasicCardDetails.strSmartCardNo.Trim())
                {
                    // The hardware description carries both reader names and both PINs, which is
                    // why cmdConfirmPrint demands the warehouse reader and PIN as well.
                    Common.SmartCard.cls_Update_FPSGbyWH objFPSData = new cls_Update_FPSGbyWH();
                    cls_Update_FPSGbyWH.UPDATE_HW_DATA objUpdateHardware = new cls_Update_FPSGbyWH.UPDATE_HW_DATA();
                    objUpdateHardware.intReaderContext = this.intReaderContext;
                    objUpdateHardware.strWhReaderName = cmbWareHouseCardReader.SelectedText;
                    objUpdateHardware.strWHreaderPin = txtWareHousePIN.Text.Trim();
                    objUpdateHardware.strFPSDataReaderName = cmbFPSCardReader.SelectedText;
                    objUpdateHardware.strFPSDataPin = txtFPSDataPIN.Text.Trim();

                    // Passes only the inward list; the distribution matrix fetched with it is
                    // required to be non-empty above but is not written here.
                    if (!objFPSData.UpdateFPSDataCard_CommodityInward(objdbmlReturnMessage.objdbmlCategoryWiseCommodityInwardView,
                            objUpdateHardware, ref strErrMsg))
                    {
                        Loding.WaitClass.closePleaseWait();
                        commonStatic.MessageBoxInformation(strErrMsg);
                        return;
                    }

                    Loding.WaitClass.closePleaseWait();
                    commonStatic.MessageBoxInformation("Godown Card Inward Write Successfully");
                }
                else
                {
                    Loding.WaitClass.closePleaseWait();
                    commonStatic.MessageBoxInformation("Smart Card no. " + objBasicCardDetails.strSmartCardNo + "  not match.");
                    return;
                }

            }
            else
            {
                Loding.WaitClass.closePleaseWait();
                commonStatic.MessageBoxInformation("Please Check Details For \n FPS Data Smart Card No.");
                return;
            }
        }
        #endregion
    
        #region === Read_AllocationMatrix_From_SmartCard ===
        /// <summary>
        /// Reads the allocation month, last sync date, FPS id and allocation matrix from the FPS
        /// data card. It then looks up that FPS for the current month and year and, when the
        /// server's card number matches, shows the FPS number, name and the card's own matrix rows.
        /// </summary>
        private void Read_AllocationMatrix_From_SmartCard()
        {
            Loding.WaitClass.showPleaseWait(intImageId);
            // The FPS fields are cleared first, so a failure later in the method leaves them empty
            // instead of showing the previous card.
            txtFPSNo.Text = txtFPSName.Text = string.Empty;
            dtFPSDataSynchronizeMonth.EditValue = null;

            SMARTCARDHELPER.SC_BASICDETAILS objBasicCardDetails = new SMARTCARDHELPER.SC_BASICDETAILS();
            objBasicCardDetails.ReaderContext = this.intReaderContext;
            objBasicCardDetails.CardType = 1;
            objBasicCardDetails.ChipSrNo = "";
            objBasicCardDetails.StrReaderName = cmbFPSCardReader.SelectedText;
            objBasicCardDetails.strCardPin = txtFPSDataPIN.Text.Trim();
            objBasicCardDetails.strSmartCardNo = "";

            if (!objSMARTCARDHELPER.Get_Smart_Card_Basic_Info(ref objBasicCardDetails, ref strErrMsg))
            {
                Loding.WaitClass.closePleaseWait();
                commonStatic.MessageBoxInformation(strErrMsg);
                return;
            }

            if (objBasicCardDetails.strSmartCardNo != null && objBasicCardDetails.strSmartCardNo.Trim() != string.Empty)
            {
                Common.SmartCard.cls_Update_FPSGbyWH objFPSData = new cls_Update_FPSGbyWH();
                cls_Update_FPSGbyWH.UPDATE_HW_DATA objUpdateHardware = new cls_Update_FPSGbyWH.UPDATE_HW_DATA();
                objUpdateHardware.intReaderContext = this.intReaderContext;
                objUpdateHardware.strWhReaderName =cmbWareHouseCardReader.SelectedText;
                objUpdateHardware.strWHreaderPin = txtWareHousePIN.Text.Trim();
                objUpdateHardware.strFPSDataReaderName = cmbFPSCardReader.SelectedText;
                objUpdateHardware.strFPSDataPin = txtFPSDataPIN.Text.Trim();

                // Sync-date request for the card type "FPS_DATA"; on failure its RESPONSE_MESSAGE
                // carries the text to show.
                ALC_MONTH_N_SYNC_DATE objSyncDate = new ALC_MONTH_N_SYNC_DATE();
                objSyncDate.READERNAME =cmbFPSCardReader.SelectedText;
                objSyncDate.READERCONTEXT = this.intReaderContext;
                objSyncDate.FPSDATACARDPIN = txtFPSDataPIN.Text.Trim();
                objSyncDate.CARDTYPE = "FPS_DATA";

                // Unlike the write path, every failure here, including a card with no matrix, just
                // shows the response message.
                if (!objFPSData.GetCardAllocationMonthnSyncDate(ref objSyncDate))
                {
                    Loding.WaitClass.closePleaseWait();
                    commonStatic.MessageBoxInformation(objSyncDate.RESPONSE_MESSAGE);
                    return;
                }
                else
                {
                    // Earlier rows and columns are removed before any check, so if a later check
                    // fails the grid stays empty.
                    grdSmartCard.ItemsSource = null;
                    grdSmartCard.Columns.Clear();
                    int intSystemMonth = 0;
                    int intCardMonth = 0;
                    string strLastSyncDate = string.Empty;
                    // The card must carry at least one matrix row; otherwise "Record Not Found in
                    // Godown Card" is shown.
                    if (objSyncDate != null && objSyncDate.ALLOCATIONMATRIX_DATA != null && objSyncDate.ALLOCATIONMATRIX_DATA.Count > 0)
                    {
                        // Overwrites the shared FPS field with the id stored on the card; the
                        // server lookup below uses it.
                        this.intFPSNo = objSyncDate.FPSID;
                        // The month from the first matrix row is only a default; a valid sync date
                        // replaces it.
                        intCardMonth = objSyncDate.ALLOCATIONMATRIX_DATA.FirstOrDefault().intMonth;
                        strLastSyncDate =   objSyncDate.LAST_ALLOCATION_SYNC_DATE;
                        // The sync date must be exactly 8 characters, laid out day (0–1), month
                        // (2–3), year (4–7), i.e. "ddMMyyyy". The two month digits, such as "08",
                        // become intCardMonth 8.
                        if (strLastSyncDate.Trim() != string.Empty && strLastSyncDate.Length == 8)
                        {
                            string strDate = strLastSyncDate.Substring(0, 2);
                            string strMonth = strLastSyncDate.Substring(2, 2);
                            string strYear = strLastSyncDate.Substring(4, 4);
                            dtFPSDataSynchronizeMonth.DateTime = new DateTime(Convert.ToInt32(strYear), Convert.ToInt32(strMonth), Convert.ToInt32(strDate));
                            intCardMonth = Convert.ToInt32(strMonth);
                        }
                        else
                        {
                            dtFPSDataSynchronizeMonth.EditValue = null;
                        }
                        intSystemMonth = DateTime.Now.Date.Month;

                        // Goods issue id 0 with the card's FPS id and the current month and year;
                        // only the FPS-detail list is required non-empty on this path.
                        var objdbmlReturnMessage = AgentCommodity.CategoryWiseCommodityInwardGetByGoodIssueId(0, intFPSNo, DateTime.Now.Date.Month,
                            DateTime.Now.Date.Year);
                        if (objdbmlReturnMessage == null || objdbmlReturnMessage.objdbmlStatus.StatusId != 1 || objdbmlReturnMessage.objdbmlFPSSmartCardDetailsView.Count <= 0)
                        {
                            Loding.WaitClass.closePleaseWait();
                            // A null reply shows "Record Not Found."; otherwise the server's
                            // status text is shown.
                            commonStatic.MessageBoxError(objdbmlReturnMessage == null ? "Record Not Found." : objdbmlReturnMessage.objdbmlStatus.Status);
                            return;
                        }
                        // A null server card number counts as a mismatch.
                        if (objdbmlReturnMessage.objdbmlFPSSmartCardDetailsView.FirstOrDefault().FPSGSmartCardNo != null
                            && objdbmlReturnMessage.objdbmlFPSSmartCardDetailsView.FirstOrDefault().FPSGSmartCardNo.Trim()
                        == objBasicCardDetails.strSmartCardNo.Trim())
                        {
                            txtFPSNo.Text = objdbmlReturnMessage.objdbmlFPSSmartCardDetailsView.FirstOrDefault().ShopNo;
                            txtFPSName.Text = objdbmlReturnMessage.objdbmlFPSSmartCardDetailsView.FirstOrDefault().FPSName;
                            // The grid shows a copy of the matrix read from the card, not the
                            // server's matrix.
                            grdSmartCard.ItemsSource = objSyncDate.ALLOCATIONMATRIX_DATA.ToList();
                            grdSmartCardView.BestFitColumns();
                        }
                        else
                        {
                            Loding.WaitClass.closePleaseWait();
                            commonStatic.MessageBoxInformation("Smart Card no. " + objBasicCardDetails.strSmartCardNo + "  not match.");
                            return;
                        }
                        Loding.WaitClass.closePleaseWait();
                        commonStatic.MessageBoxInformation("Godown Card Allocation Matrix Read Successfully.");
                    }
                    else
                    {
                        Loding.WaitClass.closePleaseWait();
                        commonStatic.MessageBoxInformation("Record Not Found in Godown Card.");
                        return;
                    }
                }

            }
            else
            {
                Loding.WaitClass.closePleaseWait();
                commonStatic.MessageBoxInformation("Please Check Details For \n FPS Data Smart Card No.");
                return;
            }
        }
        #endregion

        #region === Write_AllocationMatrix_Into_SmartCard
        /// <summary>
        /// Starts like the read path, then takes one of three routes. If the card reports no
        /// allocation matrix, the current month's server matrix is written after confirmation. Any
        /// other read failure is shown to the user. If the read succeeds, the card's month and year
        /// are compared with today's to decide between writing the current month's matrix,
        /// comparing it row by row, or moving on to next month's matrix.
        /// </summary>
        private void Write_AllocationMatrix_Into_SmartCard()
        {
            Loding.WaitClass.showPleaseWait(intImageId);
            txtFPSNo.Text = txtFPSName.Text = string.Empty;
            dtFPSDataSynchronizeMonth.EditValue = null;

            SMARTCARDHELPER.SC_BASICDETAILS objBasicCardDetails = new SMARTCARDHELPER.SC_BASICDETAILS();
            objBasicCardDetails.ReaderContext = this.intReaderContext;
            objBasicCardDetails.CardType = 1;
            objBasicCardDetails.ChipSrNo = "";
            objBasicCardDetails.StrReaderName = cmbFPSCardReader.SelectedText;
            objBasicCardDetails.strCardPin = txtFPSDataPIN.Text.Trim();
            objBasicCardDetails.strSmartCardNo = "";

            if (!objSMARTCARDHELPER.Get_Smart_Card_Basic_Info(ref objBasicCardDetails, ref strErrMsg))
            {
                Loding.WaitClass.closePleaseWait();
                commonStatic.MessageBoxInformation(strErrMsg);
                return;
            }

            if (objBasicCardDetails.strSmartCardNo != null && objBasicCardDetails.strSmartCardNo.Trim() != string.Empty)
            {
                Common.SmartCard.cls_Update_FPSGbyWH objFPSData = new cls_Update_FPSGbyWH();
                cls_Update_FPSGbyWH.UPDATE_HW_DATA objUpdateHardware = new cls_Update_FPSGbyWH.UPDATE_HW_DATA();
                objUpdateHardware.intReaderContext = this.intReaderContext;
                objUpdateHardware.strWhReaderName = cmbWareHouseCardReader.SelectedText;
                objUpdateHardware.strWHreaderPin = txtWareHousePIN.Text.Trim();
                objUpdateHardware.strFPSDataReaderName = cmbFPSCardReader.SelectedText;
                objUpdateHardware.strFPSDataPin = txtFPSDataPIN.Text.Trim();

                ALC_MONTH_N_SYNC_DATE objSyncDate = new ALC_MONTH_N_SYNC_DATE();
                objSyncDate.READERNAME = cmbFPSCardReader.SelectedText;
                objSyncDate.READERCONTEXT = this.intReaderContext;
                objSyncDate.FPSDATACARDPIN = txtFPSDataPIN.Text.Trim();
                objSyncDate.CARDTYPE = "FPS_DATA";

                if (!objFPSData.GetCardAllocationMonthnSyncDate(ref objSyncDate))
                {
                    // The no-matrix route is chosen by a substring match on the response text, so
                    // the wording from cls_Update_FPSGbyWH must contain this phrase exactly.
                    if (objSyncDate.RESPONSE_MESSAGE.Contains("ALLOCATION MATRIX NOT FOUND"))
                    {
                        // The card's FPSID was not read on this route, so the query uses intFPSNo
                        // as it stands: the value from an earlier matrix action, or the initial
                        // field value.
                        var objdbmlReturnMessage = AgentCommodity.CategoryWiseCommodityInwardGetByGoodIssueId(
                            0,intFPSNo,DateTime.Now.Date.Month,DateTime.Now.Date.Year);
                        if (objdbmlReturnMessage == null || objdbmlReturnMessage.objdbmlStatus.StatusId != 1 || objdbmlReturnMessage.objdbmlFPSSmartCardDetailsView.Count <= 0)
                        {
                            Loding.WaitClass.closePleaseWait();
                            commonStatic.MessageBoxError(objdbmlReturnMessage == null ? "Record Not Found." : objdbmlReturnMessage.objdbmlStatus.Status);
                            return;
                        }
                        // Here a null server card number or a trimmed mismatch both stop the write
                        // with the not-match message.
                        if (objdbmlReturnMessage.objdbmlFPSSmartCardDetailsView.FirstOrDefault().FPSGSmartCardNo == null
                            || objdbmlReturnMessage.objdbmlFPSSmartCardDetailsView.FirstOrDefault().FPSGSmartCardNo.Trim() != objBasicCardDetails.strSmartCardNo.Trim())
                        {
                            Loding.WaitClass.closePleaseWait();
                            commonStatic.MessageBoxInformation("Smart Card no. " + objBasicCardDetails.strSmartCardNo + "  not match.");
                            return;
                        }
                        // The please-wait is closed before this prompt and reopened for the write.
                        Loding.WaitClass.closePleaseWait();
                        if (commonStatic.MessageBoxConfirmation("Do You Want Write Allocation Matrix ?") == MessageBoxResult.Yes)
                        {
                            Loding.WaitClass.showPleaseWait(intImageId);
                            // Writes the server's distribution matrix for the current month, using
                            // both readers from the hardware description.
                            if (!objFPSData.UpdateFPSDataCard_ALLOCATIONMATRIXnLastSyncDate(
                                objdbmlReturnMessage.objdbmlSmartCardFPSRCDistributionMatrixView,
                                objUpdateHardware, ref strErrMsg))
                            {
                                Loding.WaitClass.closePleaseWait();
                                commonStatic.MessageBoxInformation(strErrMsg);
                                return;
                            }
                            Loding.WaitClass.closePleaseWait();
                            commonStatic.MessageBoxInformation("Godown Card Allocation Matrix Write Successfully");

                        }
                    }
                    else
                    {
                        Loding.WaitClass.closePleaseWait();
                        commonStatic.MessageBoxInformation(objSyncDate.RESPONSE_MESSAGE);
                        return;
                    }
                }
                else
                {
                    grdSmartCard.ItemsSource = null;
                    grdSmartCard.Columns.Clear();
                    int intSystemMonth = 0;
                    int intCardMonth = 0;
                    string strLastSyncDate = string.Empty;
                    // Same card checks as the read path; from here the month comparison below
                    // decides what gets written.
                    if (objSyncDate != null && objSyncDate.ALLOCATIONMATRIX_DATA != null && objSyncDate.ALLOCATIONMATRIX_DATA.Count > 0)
                    {
                        this.intFPSNo = objSyncDate.FPSID;
                        intCardMonth = objSyncDate.ALLOCATIONMATRIX_DATA.FirstOrDefault().intMonth;
                        strLastSyncDate = objSyncDate.LAST_ALLOCATION_SYNC_DATE;
                        int intCardYear = 0;
                        // Here any length of 8 or more is accepted and only the first 8 characters
                        // are parsed. Without a sync date intCardYear stays 0, which disables the
                        // year clause of the first branch below.
                        if (strLastSyncDate.Trim() != string.Empty && strLastSyncDate.Length >= 8)
                        {
                            string strDate = strLastSyncDate.Substring(0, 2);
                            string strMonth = strLastSyncDate.Substring(2, 2);
                            string strYear = strLastSyncDate.Substring(4, 4);
                            dtFPSDataSynchronizeMonth.DateTime = new DateTime(Convert.ToInt32(strYear), Convert.ToInt32(strMonth), Convert.ToInt32(strDate));
                            intCardMonth = Convert.ToInt32(strMonth);
                            intCardYear = Convert.ToInt32(strYear);
                        }
                        else
                        {
                            dtFPSDataSynchronizeMonth.EditValue = null;
                        }
                        intSystemMonth = DateTime.Now.Date.Month;

                        // The same current-month lookup as the read path, keyed by the FPS id just
                        // read from the card.
                        var objdbmlReturnMessage = AgentCommodity.CategoryWiseCommodityInwardGetByGoodIssueId(
                            0,intFPSNo,DateTime.Now.Date.Month,DateTime.Now.Date.Year);
                        if (objdbmlReturnMessage == null || objdbmlReturnMessage.objdbmlStatus.StatusId != 1 || objdbmlReturnMessage.objdbmlFPSSmartCardDetailsView.Count <= 0)
                        {
                            Loding.WaitClass.closePleaseWait();
                            commonStatic.MessageBoxError(objdbmlReturnMessage == null ? "Record Not Found." : objdbmlReturnMessage.objdbmlStatus.Status);
                            return;
                        }
                        if (objdbmlReturnMessage.objdbmlFPSSmartCardDetailsView.FirstOrDefault().FPSGSmartCardNo != null
                            && objdbmlReturnMessage.objdbmlFPSSmartCardDetailsView.FirstOrDefault().FPSGSmartCardNo.Trim()
                            == objBasicCardDetails.strSmartCardNo.Trim())
                        {
                            txtFPSNo.Text = objdbmlReturnMessage.objdbmlFPSSmartCardDetailsView.FirstOrDefault().ShopNo;
                            txtFPSName.Text = objdbmlReturnMessage.objdbmlFPSSmartCardDetailsView.FirstOrDefault().FPSName;
                            // Unlike the read path, the grid shows the server's current-month
                            // matrix, which is what may be written.
                            grdSmartCard.ItemsSource = objdbmlReturnMessage.objdbmlSmartCardFPSRCDistributionMatrixView.ToList();
                            grdSmartCardView.BestFitColumns();

                            // Reached when the card carries no month or the current calendar month
                            // is past the card's month, e.g. card month 7 and system month 8.
                            // A card month ahead of the system month from an earlier sync year,
                            // e.g. 12 read in January, also takes this branch. The matrix shown in the grid and
                            // offered for writing is the one fetched for the current month and
                            // year.
                            if (intCardMonth == 0 || intSystemMonth > intCardMonth
                                || (intCardYear != 0 && intCardYear < DateTime.Now.Date.Year && intSystemMonth < intCardMonth))
                            {
                                Loding.WaitClass.closePleaseWait();
                                if (commonStatic.MessageBoxConfirmation("Do You Want Write Allocation Matrix ?") == MessageBoxResult.Yes)
                                {
                                    Loding.WaitClass.showPleaseWait(intImageId);
                                    if (!objFPSData.UpdateFPSDataCard_ALLOCATIONMATRIXnLastSyncDate(objdbmlReturnMessage.objdbmlSmartCardFPSRCDistributionMatrixView,
                                        objUpdateHardware, ref strErrMsg))
                                    {
                                        Loding.WaitClass.closePleaseWait();
                                        commonStatic.MessageBoxInformation(strErrMsg);
                                        return;
                                    }
                                    Loding.WaitClass.closePleaseWait();
                                    commonStatic.MessageBoxInformation("Godown Card Allocation Matrix Write Successfully");
                                }
                            }
                            // Not an else-if: when the branch above runs, the card month differs
                            // from the system month, so both prompts cannot appear in one pass.
                            // When the card month is ahead of the system month in the same year,
                            // neither branch runs and nothing is written.
                            if (intSystemMonth == intCardMonth)
                            {
                                Loding.WaitClass.closePleaseWait();
                                if (commonStatic.MessageBoxConfirmation("Do You Want Write Allocation Matrix ?") == MessageBoxResult.Yes)
                                {
                                    Loding.WaitClass.showPleaseWait(intImageId);
                                    // intMatch is the 1-based position of the server row under
                                    // test, and the inner loop finds the card row at that same
                                    // position. -99 marks the first difference and ends both
                                    // loops. Rows are matched by order, not by key. If the server
                                    // holds more rows than the card, the extra rows find no
                                    // partner in the loop, so a differing row count is marked
                                    // as a mismatch after it.
                                    int intMatch = 1;
                                    int intCardListCounter = 0;
                                    foreach (var objServerRow in objdbmlReturnMessage.objdbmlSmartCardFPSRCDistributionMatrixView)
                                    {
                                        intCardListCounter = 1;
                                        foreach (var objCardRow in objSyncDate.ALLOCATIONMATRIX_DATA)
                                        {
                                            if (intMatch == intCardListCounter)
                                            {
                                                // All eight fields must be equal. Quantity and rate
                                                // are compared as exact values with ==, so any
                                                // difference in them counts as a mismatch. Example:
                                                // rows 1 and 2 match but row 3's rate differs, so
                                                // intMatch becomes -99 at row 3, the inner loop
                                                // breaks, and the check below stops the outer loop.
                                                if (objServerRow.floatQuantity == objCardRow.floatQuantity && objServerRow.floatRate == objCardRow.floatRate
                                                    && objServerRow.intAllocationtype == objCardRow.intAllocationtype && objServerRow.intCardType == objCardRow.intCardType
                                                    && objServerRow.intCommoditycode == objCardRow.intCommoditycode && objServerRow.intDistributionType == objCardRow.intDistributionType
                                                    && objServerRow.intMonth == objCardRow.intMonth && objServerRow.intslabRange == objCardRow.intslabRange)
                                                {

                                                }
                                                else
                                                {
                                                    intMatch = -99;
                                                    break;
                                                }
                                            }
                                            intCardListCounter = intCardListCounter + 1;
                                        }
                                        if (intMatch == -99)
                                        {
                                            break;
                                        }
                                        intMatch = intMatch + 1;
                                    }
                                    // Catches card rows with no server partner as well as the
                                    // reverse: 5 server rows against 6 card rows pass the loop but
                                    // still mark a mismatch here.
                                    if (objdbmlReturnMessage.objdbmlSmartCardFPSRCDistributionMatrixView.Count != objSyncDate.ALLOCATIONMATRIX_DATA.Count)
                                    {
                                        intMatch = -99;
                                    }
                                    // Any difference means the card's current-month matrix is
                                    // replaced by the server's current-month matrix.
                                    if (intMatch == -99)
                                    {
                                        if (!objFPSData.UpdateFPSDataCard_ALLOCATIONMATRIXnLastSyncDate(
                                            objdbmlReturnMessage.objdbmlSmartCardFPSRCDistributionMatrixView,
                                            objUpdateHardware, ref strErrMsg))
                                        {
                                            Loding.WaitClass.closePleaseWait();
                                            commonStatic.MessageBoxInformation(strErrMsg);
                                            return;
                                        }
                                        Loding.WaitClass.closePleaseWait();
                                        commonStatic.MessageBoxInformation("Godown Card Allocation Matrix Write Successfully");
                                    }
                                    else
                                    {
                                        // When the card already matches this month, the next
                                        // month's matrix is fetched and written instead. The month
                                        // and year are taken from the date one month ahead, so in
                                        // December the call asks for January of the next year.
                                        objdbmlReturnMessage = AgentCommodity.CategoryWiseCommodityInwardGetByGoodIssueId(
                                            0, intFPSNo, DateTime.Now.Date.AddMonths(1).Month, DateTime.Now.Date.AddMonths(1).Year);
                                        if (objdbmlReturnMessage == null || objdbmlReturnMessage.objdbmlStatus.StatusId != 1 || objdbmlReturnMessage.objdbmlFPSSmartCardDetailsView.Count <= 0)
                                        {
                                            Loding.WaitClass.closePleaseWait();
                                            commonStatic.MessageBoxError(objdbmlReturnMessage == null ? "Record Not Found." : objdbmlReturnMessage.objdbmlStatus.Status);
                                            return;
                                        }
                                        // Only a matching card number leads to showing and writing
                                        // the next month's matrix.
                                        if (objdbmlReturnMessage.objdbmlFPSSmartCardDetailsView.FirstOrDefault().FPSGSmartCardNo.Trim()
                                        == objBasicCardDetails.strSmartCardNo.Trim())
                                        {
                                            txtFPSNo.Text = objdbmlReturnMessage.objdbmlFPSSmartCardDetailsView.FirstOrDefault().ShopNo;
                                            txtFPSName.Text = objdbmlReturnMessage.objdbmlFPSSmartCardDetailsView.FirstOrDefault().FPSName;
                                            grdSmartCard.ItemsSource = objdbmlReturnMessage.objdbmlSmartCardFPSRCDistributionMatrixView.ToList();
                                            grdSmartCardView.BestFitColumns();

                                            if (!objFPSData.UpdateFPSDataCard_ALLOCATIONMATRIXnLastSyncDate(
                                        objdbmlReturnMessage.objdbmlSmartCardFPSRCDistributionMatrixView,
                                        objUpdateHardware, ref strErrMsg))
                                            {
                                                Loding.WaitClass.closePleaseWait();
                                                commonStatic.MessageBoxInformation(strErrMsg);
                                                return;
                                            }
                                            Loding.WaitClass.closePleaseWait();
                                            commonStatic.MessageBoxInformation("Godown Card Allocation Matrix Write Successfully");
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            Loding.WaitClass.closePleaseWait();
                            commonStatic.MessageBoxInformation("Smart Card no. " + objBasicCardDetails.strSmartCardNo + "  not match.");
                            return;
                        }
                    }
                    else
                    {
                        Loding.WaitClass.closePleaseWait();
                        commonStatic.MessageBoxInformation("Record Not Found in Godown Card.");
                        return;
                    }
                }

            }
            else
            {
                Loding.WaitClass.closePleaseWait();
                commonStatic.MessageBoxInformation("Please Check Details For \n FPS Data Smart Card No.");
                return;
            }
        }
        #endregion
        
        #region === GetSmartCardReader ===
        /// <summary>
        /// Builds a fresh reader list and lets Get_Reader_List fill it and set intReaderContext. On
        /// success both combo boxes are bound to that list; on failure the user is told to connect
        /// a reader and the combos keep their old items. Both callers in this class ignore the
        /// returned value.
        /// </summary>
        private bool GetSmartCardReader()
        {
            bool blnReturn = false;
            try
            {
                lstReaders = new List<string>();
                if (objSMARTCARDHELPER.Get_Reader_List(ref lstReaders, ref this.intReaderContext, ref strErrMsg))                {
                    this.cmbWareHouseCardReader.ItemsSource = lstReaders;
                    this.cmbFPSCardReader.ItemsSource = lstReaders;
                }
                else
                {
                    commonStatic.MessageBoxInformation("Smart Card Printer / Reader Not Found! \nPlease Connect Smart Card Printer / Reader...");
                }
            }
            catch (Exception ex)
            {
                // Unlike the refresh handler, only the exception message is passed on, without the
                // stack trace.
                Common.ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
            return blnReturn;
        }
        #endregion
}
}
