/*
 * Backs the loading-detail part of the goods issue screen: weighing one token's load, working out
 * bag counts and net weights, and driving the workflow calls that follow a save. The string-keyed
 * command handler moves the detail row through add, edit, save and cancel, and toggles the
 * first-weight, second-weight and COM port inputs for each stage. The weighbridge readings come in
 * as text and are parsed into the shared rowGoodsIssueLoadingDetail, which the weight calculations
 * then read and update. Those calculations also share decPlanForThisToken and
 * listGoodsIssueLoadingSummary. The workflow completion handlers take service results, keep the
 * returned workflow and rights data in fields, and refresh buttons and messages.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Security.Principal;
using System.Windows.Controls;
using System.Data.Services.Client;
using System.Windows.Resources;
using System.Windows.Input;
using System.IO.Ports;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Prism.ViewModel;

using Common.SmartePDSService;
using Common;
using Loding;

namespace CommodityModule.ViewModels
{
    public partial class GoodsIssueViewModel : VMbase, IConfirmNavigationRequest, INavigationAware    
    {
        #region Function

        /// <summary>
        /// Fills LoosWeight, CommodityNetWeight and TotalWeight on the current detail row from its
        /// two weighings and empty bag weight, and does nothing when there is no row.
        /// decPlanForThisToken is the target that loose weight is measured against.
        /// </summary>
        private void CalculationLoosWeight()
        {
            if (rowGoodsIssueLoadingDetail != null)
            {
                // A plan of 0 means no target is known yet, so one is taken from the weighings.
                // Because of this, the loose weight comes out as 0 when the plan is derived here.
                // For example, second 1500, first 500 and bags 20 give a plan of 980, and then 980
                // + 500 + 20 - 1500 = 0.
                if (decPlanForThisToken == 0)
                {
                    decPlanForThisToken = (rowGoodsIssueLoadingDetail.SecondWeight) - rowGoodsIssueLoadingDetail.FirstWeight;
                    // Only the raw weight difference is floored at zero. The bag weight is taken
                    // off afterwards, so a plan can still end up negative.
                    if (decPlanForThisToken < 0)
                    {
                        decPlanForThisToken = 0;
                    }
                    if (rowGoodsIssueLoadingDetail.EmptyBagWeight != null)
                    {
                        decPlanForThisToken = decPlanForThisToken - rowGoodsIssueLoadingDetail.EmptyBagWeight.Value;
                    }
                }

                if (rowGoodsIssueLoadingDetail.EmptyBagWeight != null)
                {
                    // Loose weight is what is left after the plan, the tare and the bags are set
                    // against the second weighing. If the plan was already 1000, then with second
                    // 1500, first 500 and bags 20 this gives 1000 + 500 + 20 - 1500 = 20. Without
                    // an empty bag weight, LoosWeight keeps its old value.
                    rowGoodsIssueLoadingDetail.LoosWeight = (decPlanForThisToken + rowGoodsIssueLoadingDetail.FirstWeight) + rowGoodsIssueLoadingDetail.EmptyBagWeight - rowGoodsIssueLoadingDetail.SecondWeight;
                }

                if (rowGoodsIssueLoadingDetail.LoosWeight != null && rowGoodsIssueLoadingDetail.EmptyBagWeight != null)
                {
                    // Net is the second weighing less the first weighing and the bags, 980 in the
                    // example above. Adding the loose weight makes TotalWeight equal the plan: 980
                    // + 20 = 1000.
                    rowGoodsIssueLoadingDetail.CommodityNetWeight = (rowGoodsIssueLoadingDetail.SecondWeight - (rowGoodsIssueLoadingDetail.FirstWeight + rowGoodsIssueLoadingDetail.EmptyBagWeight.Value));
                    rowGoodsIssueLoadingDetail.TotalWeight = rowGoodsIssueLoadingDetail.CommodityNetWeight + rowGoodsIssueLoadingDetail.LoosWeight.Value;
                }
            }
        }

        /// <summary>
        /// Sets both the screen's NoOfBags and the row's NoOfBags to the number of whole bags that
        /// fit the planned quantity of the row's commodity.
        /// </summary>
        private void CalculateNoOfBags()
        {
            try
            {
                // With no row, or no commodity chosen yet, there is nothing to count, and the bag
                // counts stay as they were.
                if (rowGoodsIssueLoadingDetail == null || rowGoodsIssueLoadingDetail.CommodityId == 0)
                {
                    return;
                }

                // The planned quantity comes from the summary line with the same commodity. A
                // commodity that has no summary line ends in the catch block below.
                dbmlGoodsIssueLoadingSummary rowGoodsIssueLoadingSummary = listGoodsIssueLoadingSummary.FirstOrDefault(a => a.CommodityId == rowGoodsIssueLoadingDetail.CommodityId);

                if (rowGoodsIssueLoadingDetail.BagSize != null && Convert.ToDecimal(rowGoodsIssueLoadingDetail.BagSize) > 0)
                {
                    // Converts the plan to kilograms, the unit BagSize is divided into here.
                    // Quintal is ×100 and ton is ×1000. Any other UOM leaves the plan at 0, so 0
                    // bags are set.
                    decimal decPlanForThisTokenChange = 0;
                    if (rowGoodsIssueLoadingDetail.UOMId == CommonHardCodeFunctions.GetUOMKgId())
                        decPlanForThisTokenChange = rowGoodsIssueLoadingSummary.PlanForThisToken;
                    if (rowGoodsIssueLoadingDetail.UOMId == CommonHardCodeFunctions.GetUOMQuintalId())
                        decPlanForThisTokenChange = rowGoodsIssueLoadingSummary.PlanForThisToken * 100;
                    if (rowGoodsIssueLoadingDetail.UOMId == CommonHardCodeFunctions.GetUOMTonId())
                        decPlanForThisTokenChange = rowGoodsIssueLoadingSummary.PlanForThisToken * 1000;

                    if (rowGoodsIssueLoadingDetail.BagSize > 0)
                    {
                        // The int cast cuts off any part bag. A plan of 2.01 tons is 2010 kg, and
                        // 2010 / 50 = 40.2, which gives 40 bags.
                        NoOfBags = (int)(decPlanForThisTokenChange / rowGoodsIssueLoadingDetail.BagSize);
                        rowGoodsIssueLoadingDetail.NoOfBags = (int)(decPlanForThisTokenChange / rowGoodsIssueLoadingDetail.BagSize);
                    }
                }
            }
            catch (Exception e)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, e.Message.ToString());
            }
        }

        /// <summary>
        /// Works out the commodity net weight from the two weighings less the weight of the empty
        /// bags, in the row's unit. It then copies the row's TotalWeight into the loading quantity
        /// of the matching summary line.
        /// </summary>
        private void CalculateNetWeight()
        {
            try
            {
                // Nothing happens until both weighings are positive.
                if (rowGoodsIssueLoadingDetail.SecondWeight > 0 && rowGoodsIssueLoadingDetail.FirstWeight > 0)
                {
                    dbmlGoodsIssueLoadingSummary rowGoodsIssueLoadingSummary = listGoodsIssueLoadingSummary.FirstOrDefault(a => a.CommodityId == rowGoodsIssueLoadingDetail.CommodityId);
                    // Math.Abs gives the same difference whichever weighing is heavier.
                    decimal decCommodityNetWeight = Math.Abs(rowGoodsIssueLoadingDetail.SecondWeight - rowGoodsIssueLoadingDetail.FirstWeight);
                    // The per-bag weight is multiplied by the bag count. If either is null the
                    // product is null, and Convert.ToDecimal turns that into 0, so no bag weight
                    // is taken off.
                    decimal decEmptyBagWeight = Convert.ToDecimal(rowGoodsIssueLoadingDetail.EmptyBagWeight * rowGoodsIssueLoadingDetail.NoOfBags);

                    if (rowGoodsIssueLoadingDetail.UOMId == CommonHardCodeFunctions.GetUOMKgId())
                    {
                        rowGoodsIssueLoadingDetail.CommodityNetWeight = decCommodityNetWeight - decEmptyBagWeight;
                    }
                    if (rowGoodsIssueLoadingDetail.UOMId == CommonHardCodeFunctions.GetUOMQuintalId())
                    {
                        // Here the weighing difference is in quintals and the bag weight in
                        // kilograms. A difference of 10 quintals with 100 kg of bags gives (1000 -
                        // 100) / 100 = 9 quintals. The ton branch does the same with 1000. For any
                        // other UOM, CommodityNetWeight stays unchanged.
                        rowGoodsIssueLoadingDetail.CommodityNetWeight = ((100 * decCommodityNetWeight) - (decEmptyBagWeight)) / 100;
                    }
                    if (rowGoodsIssueLoadingDetail.UOMId == CommonHardCodeFunctions.GetUOMTonId())
                    {
                        rowGoodsIssueLoadingDetail.CommodityNetWeight = ((1000 * decCommodityNetWeight) - (decEmptyBagWeight)) / 1000;
                    }

                    // The summary line gets the row's TotalWeight, not the net weight just
                    // computed. If no summary line matches, the catch block reports it.
                    listGoodsIssueLoadingSummary.FirstOrDefault(a => a.CommodityId == rowGoodsIssueLoadingDetail.CommodityId).LoadingQuantity = rowGoodsIssueLoadingDetail.TotalWeight;
                }
            }
            catch (Exception e)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, e.Message.ToString());
            }
        }
         
        #endregion


        #region Command Events
        
        #region Header

        /// <summary>
        /// Backing field for the loading-detail command. Only this class can set it.
        /// </summary>
        ICommand _cmdLoadingDetail;
        public ICommand cmdLoadingDetail
        {
            get { return _cmdLoadingDetail; }
            private set { _cmdLoadingDetail = value; }
        }

        /// <summary>
        /// Handles the loading-detail buttons. Only a string parameter is acted on: its value picks
        /// the step, and any other type or an unknown string does nothing.
        /// </summary>
        private void oncmdLoadingDetail(object obj)
        {
            try
            {
                if (obj == null)
                {
                    return;
                }

                Type objType = obj.GetType();

                Type specificType = obj.GetType();

                switch (specificType.Name)
                {
                    case "String":

                        switch (obj.ToString())
                        {
                            case "LoadingDetailAdd":

                                // While the header is being added or edited, detail changes are
                                // refused.
                                if (IsAddHeader || IsEditHeader)
                                {
                                    return;
                                }
                                rowGoodsIssueLoadingDetail = new dbmlGoodsIssueLoadingDetail();
                                // Clearing the plan lets CalculationLoosWeight derive it again for
                                // the new row.
                                decPlanForThisToken = 0;
                                IsAddLoadingDetail = true;
                                IsEditLoadingDetail = false;

                                IsEditHeader = IsAddHeader = false;
                                EnableControlCommodity = EnableControl = true;

                                IsEnabledGoodsIssueLoadingDetail = false;

                                EnableDisableLoadingDetailButtonControl(false, false, true, true);

                                FilterCommodity();

                                IsVisibilitylbl = Visibility.Visible;

                                EmptyPerBagWeight = null;

                                // A new row starts with a bag size of 50.
                                rowGoodsIssueLoadingDetail.BagSize = Convert.ToDecimal(50);

                                // Adding begins with the first weighing, so the second-weight
                                // input stays closed until later.
                                IsEnabledFirstWeight = true;
                                IsEnabledCOMPort = true;
                                IsEnabledSecondWeight = false;
                                break;

                            case "LoadingDetailEdit":
                                if (IsAddHeader || IsEditHeader)
                                {
                                    return;
                                }

                                IsAddLoadingDetail = false;
                                IsEditLoadingDetail = true;

                                EnableControl = true;
                                // During an edit the commodity is fixed, and only the second
                                // weighing and the port are opened.
                                EnableControlCommodity = false;
                                IsEditHeader = IsAddHeader = false;

                                IsEnabledGoodsIssueLoadingDetail = false;

                                EnableDisableLoadingDetailButtonControl(false, false, true, true);

                                IsVisibilitylbl = Visibility.Visible;

                                // An older row with no bag size, or a bag size of 0, gets the
                                // default of 50. This keeps the bag-count division from using
                                // zero.
                                if (rowGoodsIssueLoadingDetail.BagSize == null || rowGoodsIssueLoadingDetail.BagSize == 0)
                                {
                                    rowGoodsIssueLoadingDetail.BagSize = Convert.ToDecimal(50);
                                }

                                IsEnabledFirstWeight = false;
                                IsEnabledCOMPort = IsEnabledSecondWeight = true;
                                break;

                            case "LoadingDetailSave":
                                // If CheckValidate fails, nothing else happens and the entry
                                // fields stay open.
                                if (CheckValidate(false, true))
                                {
                                    if (IsAddLoadingDetail || IsEditLoadingDetail)
                                    {
                                        // Null bag and loose weights are stored as 0 before the
                                        // header save in EditHeader.
                                        if (rowGoodsIssueLoadingDetail.EmptyBagWeight == null) 
                                        { 
                                            rowGoodsIssueLoadingDetail.EmptyBagWeight = 0; 
                                        }

                                        if (rowGoodsIssueLoadingDetail.LoosWeight == null) 
                                        {
                                            rowGoodsIssueLoadingDetail.LoosWeight = 0;
                                        }                                         

                                        EditHeader();
                                        IsEnabledFirstWeight = IsEnabledSecondWeight = IsEnabledCOMPort = false;
                                    }
                                }
                               
                                break;

                            case "LoadingDetailCancel":

                                // The add branch clears IsEditLoadingDetail, so the edit branch
                                // below does not also run for the same cancel.
                                if (IsAddLoadingDetail)
                                {
                                    IsAddLoadingDetail = false;
                                    IsEditLoadingDetail = false;

                                    IsEditHeader = IsAddHeader = EnableControlCommodity = EnableControl = false;

                                    IsEnabledGoodsIssueLoadingDetail = true;

                                    EnableDisableLoadingDetailButtonControl(true, false, false, false);

                                    FilterCommodity();

                                    decPlanForThisToken = 0;

                                    rowGoodsIssueLoadingDetail = new dbmlGoodsIssueLoadingDetail();

                                    IsVisibilitylbl = Visibility.Hidden;

                                    IsEnabledCOMPort = IsEnabledSecondWeight = IsEnabledFirstWeight = false;
                                }

                                // Cancelling an edit does the same reset as cancelling an add, and
                                // also copies back between each global snapshot and the object on
                                // screen.
                                if (IsEditLoadingDetail)
                                {
                                    IsAddLoadingDetail = false;
                                    IsEditLoadingDetail = false;

                                    IsEditHeader = IsAddHeader = EnableControlCommodity = EnableControl = false;

                                    IsEnabledGoodsIssueLoadingDetail = true;

                                    EnableDisableLoadingDetailButtonControl(true, false, false, false);

                                    FilterCommodity();

                                    decPlanForThisToken = 0;

                                    rowGoodsIssueLoadingDetail = new dbmlGoodsIssueLoadingDetail();

                                    IsVisibilitylbl = Visibility.Hidden;

                                    // The header, the summary list, the detail list and the
                                    // category-wise list are each paired with their global copy
                                    // through GeneralColl.
                                    GeneralColl<dbmlGoodsIssue>.CopyObject(rowGlobalGoodsIssue, rowGoodsIssue);

                                    GeneralColl<dbmlGoodsIssueLoadingSummary>.CopyCollection(listGlobalGoodsIssueLoadingSummary, listGoodsIssueLoadingSummary);

                                    GeneralColl<dbmlGoodsIssueLoadingDetail>.CopyCollection(listGlobalGoodsIssueLoadingDetail, listGoodsIssueLoadingDetail);

                                    GeneralColl<dbmlGoodsIssueCommodityCategoryWise>.CopyCollection(listGlobalGoodsIssueCommodityCategoryWise, listGoodsIssueCommodityCategoryWise);

                                    IsEnabledCOMPort = IsEnabledSecondWeight = IsEnabledFirstWeight = false;
                                }                                
                                break;

                            case "ConnetCOMPort":
                                // Fixed port settings: COM1, 9600 baud, 8 data bits, no parity,
                                // one stop bit. Incoming bytes go to DataReceivedHandler. An open
                                // failure is shown to the user and the screen stays usable. A port
                                // still open from an earlier connect is closed first.
                                if (spWeighBridge != null)
                                {
                                    spWeighBridge.Close();
                                }
                                SerialPort sptemp = new SerialPort("COM1");
                                // The field is set before Open, so a port that failed to open is
                                // still held and gets closed on the next connect.
                                spWeighBridge = sptemp;
                                try
                                {
                                    sptemp.BaudRate = Convert.ToInt32(9600);
                                    sptemp.Parity = System.IO.Ports.Parity.None;
                                    sptemp.StopBits = System.IO.Ports.StopBits.One;
                                    sptemp.DataBits = Convert.ToInt32(8);
                                    sptemp.DataReceived += new SerialDataReceivedEventHandler(DataReceivedHandler);

                                    sptemp.Open();
                                }
                                catch (Exception Ex)
                                {
                                    commonStatic.MessageBoxError(Ex.Message + "\n" + Ex.StackTrace);
                                }
                                break;

                            // Reads the last weighbridge text into FirstWeight. The number is
                            // taken from the text before the first 'k', with any ':' turned into a
                            // space. For example, ":1520kg" becomes " 1520", which is 1520.
                            case "GetWeightFirst":
                                try
                                {
                                    // A null reading, or text that is not a number, goes to the
                                    // catch block. The error is shown and the row is left as it
                                    // was.
                                    if (strGetWeightFirst.Length > 0)
                                    {
                                        var arrSplit = strGetWeightFirst.Split('k');
                                        var strValue = arrSplit[0];
                                        strValue = strValue.Replace(':', ' ');
                                        decimal decValue = Convert.ToDecimal(strValue);
                                        
                                        if (rowGoodsIssueLoadingDetail != null)
                                        {
                                            // The weight is set to 0 first and then to the parsed
                                            // value.
                                            rowGoodsIssueLoadingDetail.FirstWeight = 0;
                                            rowGoodsIssueLoadingDetail.FirstWeight = decValue;
                                        }
                                    }
                                }
                                catch (Exception Ex)
                                {
                                    commonStatic.MessageBoxError(Ex.Message + "\n" + Ex.StackTrace);
                                }
                                break;

                            // Same parsing as for the first weighing, but applied to SecondWeight
                            // from the second reading.
                            case "GetWeightSecond":
                                try
                                {
                                    if (strGetWeightSecond.Length > 0)
                                    {
                                        var arrSplit = strGetWeightSecond.Split('k');
                                        var strValue = arrSplit[0];
                                        strValue = strValue.Replace(':', ' ');
                                        decimal decValue = Convert.ToDecimal(strValue);

                                        if (rowGoodsIssueLoadingDetail != null)
                                        {
                                            rowGoodsIssueLoadingDetail.SecondWeight = 0;
                                            rowGoodsIssueLoadingDetail.SecondWeight = decValue;
                                        }
                                    }
                                }
                                catch (Exception Ex)
                                {
                                    commonStatic.MessageBoxError(Ex.Message + "\n" + Ex.StackTrace);
                                }
                                break;

                        }
                        break;
                }
            }
            catch (Exception e)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, e.Message.ToString());
            }
        }
        #endregion

        #region WorkFlow

        #region Event Completed
        
        /// <summary>
        /// Handles the workflow list for the business process. On success it picks the workflow for
        /// this screen's doc type, loads the element rights for it, sets up the action buttons, and
        /// then loads the navigated document if there is one.
        /// </summary>
        private void WorkFlowGetByBPIdCompleted(object sender, WorkFlowGetByBPIdCompletedEventArgs e)
        {
            
            try
            {
                returndbmlWorkFlow objreturndbmlWorkFlow = e.Result;
                int intWorkFlowId;
                // A status id of 1 counts as success here and in the other completion handlers.
                if (objreturndbmlWorkFlow != null
                    && objreturndbmlWorkFlow.objdbmlStatus.StatusId == 1)
                {
                    objdbmlWorkFlow = objreturndbmlWorkFlow.objdbmlWorkFlow;

                    if (objreturndbmlWorkFlow.objdbmlWorkFlow != null
                        && objreturndbmlWorkFlow.objdbmlWorkFlow.Count > 0)
                    {
                        // Takes the first workflow whose DocTypeId matches this screen's doc type.
                        // If none matches, the catch block handles it.
                        intWorkFlowId = objreturndbmlWorkFlow.objdbmlWorkFlow.Where(a => a.DocTypeId == CommonHardCodeFunctions.GetDocTypeId()).FirstOrDefault().WorkFlowId;

                        // This rights lookup runs synchronously through Agent inside the callback,
                        // so its result is used straight away.
                        returndbmlBPWFElementLinkView objreturndbmlBPWFElementLinkView = Agent.ElementsRightsViewGetByBPIdWorkFlowIdOfficeIdUserId(intBusinessProcessId, intWorkFlowId);

                        objucButtonControl.EnableDisableActionsPageLoad(intBusinessProcessId, intWorkFlowId);

                        if (objreturndbmlBPWFElementLinkView != null
                            && objreturndbmlBPWFElementLinkView.objdbmlStatus.StatusId == 1)
                        {
                            objdbmlBPWFElementLinkView = objreturndbmlBPWFElementLinkView.objdbmlBPWFElementLinkView;

                            // The same rights list is kept in two fields: one for the general view
                            // and one for use when adding.
                            objdbmlBPWFElementLinkViewForAdd = objreturndbmlBPWFElementLinkView.objdbmlBPWFElementLinkView;
                            
                        }
                        else
                        {
                            isBusy = false;
                            // When rights fail to load, the status text is shown if there is one,
                            // and a fixed message otherwise.
                            commonStatic.MessageBoxError(objreturndbmlBPWFElementLinkView != null ? objreturndbmlBPWFElementLinkView.objdbmlStatus.Status : "Unable to load element rights.");
                        }
                    }
                    // The document is loaded whenever the workflow call succeeded and a header id
                    // came with navigation. This happens even if the rights did not load or the
                    // workflow list was empty.
                    if (intNavGoodsIssueHeaderId > 0)
                    {
                        GetGoodsIssueDeatilByAckId();
                    }
                }
                else
                {
                    // Failure clears the busy flag and shows the status text from the service.
                    isBusy = false;
                    commonStatic.MessageBoxError(objreturndbmlWorkFlow.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Handles the result of inserting a workflow activity. On success it locks the screen,
        /// then updates the buttons and messages according to strSubmitOperation.
        /// </summary>
        private void WorkFlowActivityInsertCompleted(object sender, WorkFlowActivityInsertCompletedEventArgs e)
        {
            try
            {
                returndbmlWorkFlowActivity objreturndbmlWorkFlowActivity = e.Result;

                if (objreturndbmlWorkFlowActivity != null && objreturndbmlWorkFlowActivity.objdbmlStatus.StatusId == 1)
                {
                    objdbmlWorkFlowActivityView = objreturndbmlWorkFlowActivity.objdbmlWorkFlowActivity;
                    RefreshWorkFlowElementLink();

                    IsAddHeader = false;
                    IsEditHeader = false;

                    DisableControls();

                    // The operation name is compared in lower case. Any value other than submit,
                    // changestatus or release shows no message and leaves the action buttons
                    // unchanged.
                    switch (strSubmitOperation.ToLower())
                    {
                        case "submit":
                            ShowSubmitWindow(false);
                            objucButtonControl.EnableDisableActions("submit");
                            // The workflow display is set from the first activity returned.
                            objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId, objdbmlWorkFlowActivityView.FirstOrDefault().DocId, objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId, objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId, objdbmlWorkFlowActivityView.FirstOrDefault().UserId);
                            commonStatic.MessageBoxInformation("Application Submitted Successfully!");
                            SetRightsAfterChangeStatus();
                            break;

                        case "changestatus":
                            ShowChangeStatusWindow(false);
                            // Whether the hold or the active button set is used depends on whether
                            // the new status is the hold status.
                            if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetHoldStatus())
                            {
                                objucButtonControl.EnableDisableActions("holdchangestatus");
                            }
                            else
                            {
                                objucButtonControl.EnableDisableActions("activechangestatus");
                            }
                            commonStatic.MessageBoxInformation("Application Status Changed Successfully!");
                            SetRightsAfterChangeStatus();
                            break;

                        case "release":
                            objucButtonControl.EnableDisableActions("release");
                            objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId, objdbmlWorkFlowActivityView.FirstOrDefault().DocId, objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId, objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId, objdbmlWorkFlowActivityView.FirstOrDefault().UserId);
                            commonStatic.MessageBoxInformation("Application Released Successfully!");
                            SetRightsAfterChangeStatus();
                            break;

                    }
                    
                    
                }
                else
                {
                    // On failure the screen flags stay as they were. Only the busy flag is cleared
                    // and the status text shown.
                    isBusy = false;
                    commonStatic.MessageBoxError(objreturndbmlWorkFlowActivity.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Handles the result of editing a workflow activity, which this screen uses to accept a
        /// document.
        /// </summary>
        private void WorkFlowActivityEditCompleted(object sender, WorkFlowActivityEditCompletedEventArgs e)
        {
            try
            {
                returndbmlWorkFlowActivity objWorkFlowActivity = e.Result;

                if (objWorkFlowActivity != null && objWorkFlowActivity.objdbmlStatus.StatusId == 1)
                {
                    objdbmlWorkFlowActivityView = objWorkFlowActivity.objdbmlWorkFlowActivity;
                    // The accept button set is applied as soon as the call succeeds, before
                    // checking whether any activity came back.
                    objucButtonControl.EnableDisableActions("accept");
                    if (objdbmlWorkFlowActivityView != null)
                    {

                        RefreshWorkFlowElementLink();

                        objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId, objdbmlWorkFlowActivityView.FirstOrDefault().DocId, objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId, objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId, objdbmlWorkFlowActivityView.FirstOrDefault().UserId);

                        SetRightsAfterChangeStatus();
                    }
                    
                    // The accepted message is shown even when no activity was returned and the
                    // workflow display was not refreshed.
                    commonStatic.MessageBoxInformation("Application Accepted Successfully!");
                    
                }
                else
                {
                    isBusy = false;
                    commonStatic.MessageBoxError(objWorkFlowActivity.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        #endregion

        #endregion

        #region GetServerDateCompleted

        /// <summary>
        /// Keeps the server date for later use. A failed call keeps the date held before.
        /// </summary>
        private void GetServerDateCompleted(object sender, GetServerDateCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                objDateTime = e.Result;
            }
        }

        #endregion

        #endregion
    }
}
