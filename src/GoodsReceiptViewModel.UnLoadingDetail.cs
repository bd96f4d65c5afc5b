/*
 * Records the unloading of a goods receipt. Weights come from editors or from weighbridge text and
 * become a net weight. The commodity's total unloaded net weight is then spread over its
 * release-order rows to set their received and shortage quantities. The string-driven
 * cmdUnLoadingDetail command runs the add, edit, delete, save and cancel flow, using the
 * IsAdd/IsEdit flags to decide which edits are allowed. It shares rowGoodsReceiptUnloading,
 * listGoodsReceiptUnloading and listGoodsReceiptIndentWiseView, and restores them from the
 * listGlobal snapshots on rollback. A Prism navigation hook can also ask the user before leaving
 * the view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Common;
using System.Windows.Input;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using DevExpress.Xpf.Editors;
using System.Reflection;
using Common.SmartePDSService;
using Microsoft.Practices.Prism.Regions;

namespace CommodityModule.ViewModels
{
    public partial class GoodsReceiptViewModel : VMbase, IConfirmNavigationRequest
    {
        #region GoodsReceipt Function

        /// <summary>
        /// Spreads the net weight of the current row's commodity over that commodity's order rows,
        /// in list order. Each row is filled up to its ZZIndentQuantity before the next one is
        /// used. For example, orders of 100 and 50 with 120 unloaded give the first row 100
        /// received and 0 shortage, and the second 20 received and 30 shortage. Weight beyond the
        /// last row's quantity is not placed on any row.
        /// </summary>
        private void SetGoodReceiptIndentWise()
        {
            // With no order rows there is nothing to spread, and the method returns without
            // changes.
            if (listGoodsReceiptIndentWiseView != null && listGoodsReceiptIndentWiseView.Count > 0)
            {
                decimal decIndent;
                decimal decRemaingQuantity;
                List<dbmlGoodsReceiptIndentWiseView> SelectedItemrows;


                // This is the total net weight already saved in the unloading list for this
                // commodity.
                decIndent = listGoodsReceiptUnloading.Where(r => r.CommodityId == rowGoodsReceiptUnloading.CommodityId).Sum(r => r.NetWeight);
                // On Add the row being entered is not yet in listGoodsReceiptUnloading, so its
                // weight is added here. On Edit the row is already counted in the sum above and
                // must not be added twice.
                if (IsAddUnLoadingDetail)
                {
                    decimal decInstead = rowGoodsReceiptUnloading.NetWeight;
                    decIndent = decIndent + decInstead;
                }
                decRemaingQuantity = 0;
                // ToList takes a snapshot of the rows, but they are the same objects as in the
                // view list, so setting quantities below changes the bound rows directly.
                SelectedItemrows = listGoodsReceiptIndentWiseView.Where(item1 => item1.CommodityId == rowGoodsReceiptUnloading.CommodityId).ToList();
                // For Indent Wise View ShortageQuantity = ZZIndentQuantity
                foreach (var row in SelectedItemrows)
                {
                    // Resetting every matching row first makes the result depend only on the
                    // current total, not on an earlier distribution, so this method can run again
                    // without counting anything twice.
                    row.ReceivedQuantity = 0;
                    row.ShortageQuantity = row.ZZIndentQuantity;
                }
                foreach (var row in SelectedItemrows)
                {
                    decRemaingQuantity = Convert.ToDecimal(row.ZZIndentQuantity);


                    // This order can take all that is left, so it gets the remainder and the loop
                    // stops. Later rows keep their full quantity as shortage. A total of 0 stops
                    // here at once and leaves every shortage equal to its order quantity.
                    if (decRemaingQuantity >= decIndent)
                    {
                        row.ReceivedQuantity = row.ReceivedQuantity + decIndent;
                        // ShortageQuantity was just set to ZZIndentQuantity, so subtracting gives
                        // the order quantity minus what this row received.
                        if (row.ShortageQuantity != null)
                        {
                            row.ShortageQuantity = row.ShortageQuantity - decIndent;
                        }

                        break;
                    }
                    else
                    {

                        // This order is filled completely. Its quantity is taken off the running
                        // total, and the loop moves to the next row.
                        row.ReceivedQuantity = row.ReceivedQuantity + decRemaingQuantity;
                        decIndent = decIndent - decRemaingQuantity;
                        if (row.ShortageQuantity != null)
                        {
                            // ReceivedQuantity now equals ZZIndentQuantity, so this shortage works
                            // out to 0.
                            row.ShortageQuantity = row.ZZIndentQuantity - row.ReceivedQuantity;
                        }

                    }

                }

            }
        }
        /// <summary>
        /// Does the same spread as SetGoodReceiptIndentWise, for use after a row is removed. It
        /// matches rows on the intCommodityId field instead of the current row and adds no pending
        /// weight, so intCommodityId must hold the affected commodity when this runs.
        /// </summary>
        private void SetGoodReceiptIndentWiseAfterDelete()
        {
            if (listGoodsReceiptIndentWiseView != null && listGoodsReceiptIndentWiseView.Count > 0)
            {
                decimal decIndent;
                decimal decRemaingQuantity;
                List<dbmlGoodsReceiptIndentWiseView> SelectedItemrows;


                // Only rows still in the unloading list are summed. The removed row's weight
                // therefore drops out of every order's received quantity.
                decIndent = listGoodsReceiptUnloading.Where(r => r.CommodityId == intCommodityId).Sum(r => r.NetWeight);

                decRemaingQuantity = 0;
                SelectedItemrows = listGoodsReceiptIndentWiseView.Where(item1 => item1.CommodityId == intCommodityId).ToList();
                // For Indent Wise View ShortageQuantity = ZZIndentQuantity
                foreach (var row in SelectedItemrows)
                {
                    row.ReceivedQuantity = 0;
                    row.ShortageQuantity = row.ZZIndentQuantity;
                }
                foreach (var row in SelectedItemrows)
                {
                    decRemaingQuantity = Convert.ToDecimal(row.ZZIndentQuantity);


                    // Unlike the add path, shortage here is always recomputed as order quantity
                    // minus received, with no null check on the old shortage.
                    if (decRemaingQuantity >= decIndent)
                    {
                        row.ReceivedQuantity = row.ReceivedQuantity + decIndent;
                        row.ShortageQuantity = row.ZZIndentQuantity - row.ReceivedQuantity;
                        break;
                    }
                    else
                    {

                        row.ReceivedQuantity = row.ReceivedQuantity + decRemaingQuantity;
                        decIndent = decIndent - decRemaingQuantity;
                        row.ShortageQuantity = row.ZZIndentQuantity - row.ReceivedQuantity;

                    }

                }

            }
        }
        /// <summary>
        /// Does nothing unless the flag is true. Otherwise it asks the commodity agent for the
        /// vendor's pending release orders at the header's godown up to its application date. The
        /// result arrives later through PendingReleaseOrderViewGetByVendorIdGodownIdCompleted, not
        /// in this method.
        /// </summary>
        private void SetGoodReceiptSummary(bool ThisOperationisPerform)
        {
            if (ThisOperationisPerform == false)
            {
                return;
            }
            // Without a header row there is no vendor or godown to query, so no request is sent.
            if (rowGoodsReceipt != null)
            {
                AgentCommodity.PendingReleaseOrderViewGetByVendorIdGodownId(rowGoodsReceipt.VendorId, rowGoodsReceipt.GodownId, Convert.ToDateTime(rowGoodsReceipt.ApplicationDate), PendingReleaseOrderViewGetByVendorIdGodownIdCompleted);

            }

        }
        #endregion


        #region Command

        /// <summary>
        /// Handles value changes from the unloading editors. The changed editor is told apart by
        /// its control Name.
        /// </summary>
        public RelayCommand<EditValueChangedEventArgs> cmdEditValueChanged { get; private set; }
        private void oncmdEditValueChanged(EditValueChangedEventArgs e)
        {
            try
            {
                if (e == null)
                {
                    return;
                }

                // Editor changes are ignored unless an unloading row is being added or edited, so
                // filling or refreshing the form does not change the row.
                if (IsAddUnLoadingDetail == false && IsEditUnLoadingDetail == false)
                {
                    return;
                }
                if (e.NewValue == e.OldValue)
                {
                    return;
                }
                // Source is cast to TextEditBase. A source of another type throws here, and the
                // catch block reports the error.
                String strSelectedControlName = ((TextEditBase)(e).Source).Name;
                switch (strSelectedControlName)
                {
                    case "lkpCommodity":
                        // The commodity is stored before the list check, so when there are no
                        // order rows the commodity changes but the UOM keeps its old value.
                        rowGoodsReceiptUnloading.CommodityId = Convert.ToInt32(e.NewValue);
                        if (listGoodsReceiptIndentWiseView == null)
                        {
                            break;
                        }
                        if (rowGoodsReceiptUnloading.CommodityId == 0)
                        {
                            rowGoodsReceiptUnloading.UOMId = 0;
                        }
                        else
                        {
                            // The UOM is copied from the first order row of the chosen commodity.
                            // If no row has that commodity, FirstOrDefault returns null, and the
                            // resulting exception is reported by the catch block without setting a
                            // UOM.
                            rowGoodsReceiptUnloading.UOMId = listGoodsReceiptIndentWiseView.Where(a => a.CommodityId == rowGoodsReceiptUnloading.CommodityId).FirstOrDefault().UOMId;
                        }
                        break;

                    case "FirstWeight":
                        // A null value, such as a cleared editor, leaves the stored weight as it
                        // was and does not recalculate.
                        if (e.NewValue != null)
                        {
                            rowGoodsReceiptUnloading.FirstWeight = Convert.ToDecimal(e.NewValue);
                            CalculateNetWeight();
                        }

                        break;

                    case "SecondWeight":
                        if (e.NewValue != null)
                        {
                            rowGoodsReceiptUnloading.SecondWeight = Convert.ToDecimal(e.NewValue);
                            CalculateNetWeight();
                        }
                        break;

                    case "EmptyBagWeight":
                        if (e.NewValue != null)
                        {
                            rowGoodsReceiptUnloading.EmptyBagWeight = Convert.ToDecimal(e.NewValue);
                            CalculateNetWeight();
                        }
                        break;

                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        /// <summary>
        /// Computes NetWeight only when both weighings are above zero, so it stays unchanged until
        /// the second weight is entered. The UOM must already be set, because it chooses the
        /// formula. A UOM that matches none of the three ids leaves NetWeight untouched.
        /// </summary>
        private void CalculateNetWeight()
        {
            try
            {
                if (rowGoodsReceiptUnloading.SecondWeight > 0 && rowGoodsReceiptUnloading.FirstWeight > 0)
                {
                    decimal decNetWeight;
                    decimal decEmpty;

                    // The absolute difference gives the same gross figure whichever weighing,
                    // loaded or empty, was taken first.
                    decNetWeight = Math.Abs(rowGoodsReceiptUnloading.SecondWeight - rowGoodsReceiptUnloading.FirstWeight);
                    decEmpty = 0;

                    decEmpty = rowGoodsReceiptUnloading.EmptyBagWeight;
                    if (rowGoodsReceiptUnloading.UOMId == CommonHardCodeFunctions.GetUOMKgId())
                    {
                        // For kilograms the empty bag weight is subtracted directly. With weights
                        // 5000 and 1000 and bag weight 50, the net weight is 4000 - 50 = 3950.
                        rowGoodsReceiptUnloading.NetWeight = (decNetWeight - decEmpty);
                    }
                    if (rowGoodsReceiptUnloading.UOMId == CommonHardCodeFunctions.GetUOMQuintalId())
                    {
                        // For quintals the difference is turned into kilograms, the bag weight is
                        // taken off in kilograms, and the result is turned back. With weights 12.5
                        // and 2.5 and bag weight 50, that is (1000 - 50) / 100 = 9.5.
                        rowGoodsReceiptUnloading.NetWeight = (((decNetWeight * 100) - decEmpty) / 100);
                    }
                    if (rowGoodsReceiptUnloading.UOMId == CommonHardCodeFunctions.GetUOMTonId())
                    {
                        // For tons the same is done with a factor of 1000. With weights 3 and 1
                        // and bag weight 50, that is (2000 - 50) / 1000 = 1.95.
                        rowGoodsReceiptUnloading.NetWeight = (((decNetWeight * 1000) - decEmpty) / 1000);
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }


        /// <summary>
        /// Receives the unloading buttons' parameter and acts on it by its text.
        /// </summary>
        public ICommand cmdUnLoadingDetail { get; private set; }
        private void oncmdUnLoadingDetail(object obj)
        {
            try
            {

                if (obj == null)
                {
                    return;
                }
                Type t;
                t = obj.GetType();
                // Only string parameters are handled. A parameter of any other type passes through
                // the switch and does nothing.
                switch (t.Name)
                {
                    case "String":
                        switch (obj.ToString())
                        {
                            case "AddNewRO":
                                // The search dialog is limited to the header's godown and vendor
                                // and to orders up to the header's application date.
                                // ApplicationDate.Value throws when the date is empty, and the
                                // outer catch reports that.
                                objcwPendingReleaseOrderForGoodsReceiptSearchView.IsLodingTime = true;
                                objcwPendingReleaseOrderForGoodsReceiptSearchView.intGodownIdLodingTime = rowGoodsReceipt.GodownId;
                                objcwPendingReleaseOrderForGoodsReceiptSearchView.intVendorIdLodingTime = rowGoodsReceipt.VendorId;
                                objcwPendingReleaseOrderForGoodsReceiptSearchView.dtUpToDateLodingTime = rowGoodsReceipt.ApplicationDate.Value;
                                objcwPendingReleaseOrderForGoodsReceiptSearchView.ShowHandlerDialog();
                                if (objcwPendingReleaseOrderForGoodsReceiptSearchView.listPendingReleaseOrderView != null)
                                {
                                    if (objcwPendingReleaseOrderForGoodsReceiptSearchView.listPendingReleaseOrderView.Count > 0)
                                    {
                                        // New order rows are added, and the header put into edit
                                        // mode, only when at least one order was ticked.
                                        if (objcwPendingReleaseOrderForGoodsReceiptSearchView.listPendingReleaseOrderView.Where(i => i.Select == true).Count() > 0)
                                        {
                                            foreach (var row in objcwPendingReleaseOrderForGoodsReceiptSearchView.listPendingReleaseOrderView)
                                            {
                                                if (row.Select == false)
                                                {
                                                    continue;
                                                }

                                                else
                                                {

                                                    // Each ticked order becomes an order row whose
                                                    // shortage starts at the full order quantity, ready
                                                    // for the spread done on save.
                                                    var item = new dbmlGoodsReceiptIndentWiseView
                                                    {
                                                        IndentId = Convert.ToInt32(row.ReleaseOrderMonthlyDetailId),
                                                        CommodityId = row.CommodityId,
                                                        ZZRONo = row.DocumentNo,
                                                        ZZRefRONo = row.RefReleaseOrderNo,
                                                        ZZReceivedQuantity = row.ReceivedQuantity,
                                                        ZZIndentQuantity = row.Quantity,
                                                        ZZIndentMonth = row.IndentMonth,
                                                        ZZBalanceQuantity = row.BalanceQuantity,
                                                        ZZRODate = row.DocumentDate,
                                                        SchemeId = row.SchemeId,
                                                        CategoryId = row.CategoryId,
                                                        ExcessQuantity = row.ExcessQuantity,
                                                        ShortageQuantity = row.Quantity,
                                                        UOMId = row.UOMId,
                                                        UpdateId = SecurityInfoClient.UserId,
                                                        UpdateDate = DateTime.Now.Date

                                                    };
                                                    listGoodsReceiptIndentWiseView.Add(item);
                                                }
                                            }
                                            // EditHeader runs after all the rows are appended, so
                                            // the header's edit state covers every added order.
                                            EditHeader();

                                        }
                                    }
                                }

                                break;
                            case "UnLoadingDetailAdd":
                                // Unloading add, edit and delete are refused while the header
                                // itself is being added or edited, so only one of them is open at
                                // a time.
                                if (IsAddHeader == true || IsEditHeader == true)
                                {
                                    return;
                                }
                                // Add starts from a fresh row. Its unloading time comes from the
                                // server's date, not the local clock.
                                rowGoodsReceiptUnloading = new dbmlGoodsReceiptUnloading();
                                DisableControls();
                                IsAddUnLoadingDetail = true;
                                EnableControl = true;
                                EnableControlCommodity = true;
                                EnableDisableUnLoadingDetailButtonControl(false, false, false, true, true);
                                FilterCommodity();
                                objDateTime = Agent.GetServerDate();
                                rowGoodsReceiptUnloading.UnloadingDateTime = objDateTime;
                                IsVisibilitylbl = System.Windows.Visibility.Visible;
                                break;
                            case "UnLoadingDetailEdit":
                                if (IsAddHeader == true || IsEditHeader == true)
                                {
                                    return;
                                }

                                // Edit keeps the currently selected rowGoodsReceiptUnloading,
                                // which is already in the list. Its changes therefore go straight
                                // into the list, and cancelling has to restore the snapshots.
                                DisableControls();
                                IsEditUnLoadingDetail = true;
                                EnableControl = true;
                                EnableControlCommodity = true;
                                EnableDisableUnLoadingDetailButtonControl(false, false, false, true, true);
                                IsVisibilitylbl = System.Windows.Visibility.Visible;
                                break;
                            case "UnLoadingDetailDelete":
                                if (IsAddHeader == true || IsEditHeader == true)
                                {
                                    return;
                                }
                                // intCommodityId is cleared before DeleteUnLoadingDetail, so it
                                // does not keep a commodity from an earlier operation.
                                intCommodityId = 0;
                                DisableControls();
                                IsDeleteUnLoadingDetail = true;
                                IsVisibilitylbl = System.Windows.Visibility.Visible;
                                DeleteUnLoadingDetail();
                                break;
                            case "UnLoadingDetailSave":
                                // Validation runs before the confirmation prompt. When validation
                                // fails nothing is asked, and the add or edit stays open.
                                if (CheckValidate(false, true))
                                {
                                    if (IsAddUnLoadingDetail == true || IsEditUnLoadingDetail == true)
                                    {
                                        if (commonStatic.MessageBoxConfirmation("Do you want to Save") == MessageBoxResult.Yes)
                                        {

                                            // The spread runs before the balance check, so order
                                            // rows show the new quantities even if the user later
                                            // declines.
                                            SetGoodReceiptIndentWise();
                                            decimal decRemBalance;
                                            decimal decUnLoadingNetWeight;
                                            // The combined balance of the commodity's orders is
                                            // compared with the total net weight including the row
                                            // being saved, which on Edit is already in the list.
                                            // Receiving more than the balance needs a second
                                            // confirmation.
                                            decRemBalance = Convert.ToDecimal(listGoodsReceiptIndentWiseView.Where(r => r.CommodityId == rowGoodsReceiptUnloading.CommodityId).Sum(r => r.ZZBalanceQuantity));
                                            decUnLoadingNetWeight = listGoodsReceiptUnloading.Where(r => r.CommodityId == rowGoodsReceiptUnloading.CommodityId).Sum(r => r.NetWeight);
                                            if (IsAddUnLoadingDetail)
                                                decUnLoadingNetWeight = decUnLoadingNetWeight + rowGoodsReceiptUnloading.NetWeight;
                                            // For example, a combined balance of 100 against 80
                                            // already unloaded plus a new row of 30 gives 110, so
                                            // a second confirmation is asked.
                                            if (decRemBalance < decUnLoadingNetWeight)
                                            {
                                                if (commonStatic.MessageBoxConfirmation("Do you want to proceed") == MessageBoxResult.Yes)
                                                {
                                                    EditUnLoadingDetail();
                                                }
                                                else
                                                {
                                                    // Declining drops the pending row and copies the
                                                    // header, order rows, unloading rows and summary
                                                    // back from their snapshots. This also undoes the
                                                    // spread done above.
                                                    rowGoodsReceiptUnloading = new dbmlGoodsReceiptUnloading();

                                                    IsEnabledGoodsIssueUnLoadingDetail = true;
                                                    GeneralColl<dbmlGoodsReceipt>.CopyObject(rowGlobalGoodsReceipt, rowGoodsReceipt);
                                                    GeneralColl<dbmlGoodsReceiptIndentWiseView>.CopyCollection(listGlobalGoodsReceiptIndentWiseView, listGoodsReceiptIndentWiseView);
                                                    GeneralColl<dbmlGoodsReceiptUnloading>.CopyCollection(listGlobalGoodsReceiptUnloading, listGoodsReceiptUnloading);
                                                    GeneralColl<dbmlGoodsReceiptSummary>.CopyCollection(listGlobalGoodsReceiptSummary, listGoodsReceiptSummary);
                                                }
                                            }
                                            else
                                            {
                                                EditUnLoadingDetail();
                                            }
                                        }
                                        else
                                        {

                                            // If the first prompt is declined on Add, the new row
                                            // is dropped without restoring snapshots. Nothing was
                                            // spread yet and the list was not changed.
                                            if (IsAddUnLoadingDetail == true)
                                            {
                                                FilterCommodity();
                                                rowGoodsReceiptUnloading = new dbmlGoodsReceiptUnloading();
                                                DisableControls();
                                                IsEnabledGoodsIssueUnLoadingDetail = true;
                                                EnableDisableUnLoadingDetailButtonControl(true, false, false, false, false);
                                            }
                                            else if (IsEditUnLoadingDetail == true)
                                            {
                                                // If it is declined on Edit, the snapshots are
                                                // restored, because the edited row object belongs to
                                                // listGoodsReceiptUnloading.
                                                FilterCommodity();
                                                rowGoodsReceiptUnloading = new dbmlGoodsReceiptUnloading();
                                                GeneralColl<dbmlGoodsReceipt>.CopyObject(rowGlobalGoodsReceipt, rowGoodsReceipt);
                                                GeneralColl<dbmlGoodsReceiptIndentWiseView>.CopyCollection(listGlobalGoodsReceiptIndentWiseView, listGoodsReceiptIndentWiseView);
                                                GeneralColl<dbmlGoodsReceiptUnloading>.CopyCollection(listGlobalGoodsReceiptUnloading, listGoodsReceiptUnloading);
                                                GeneralColl<dbmlGoodsReceiptSummary>.CopyCollection(listGlobalGoodsReceiptSummary, listGoodsReceiptSummary);
                                                DisableControls();
                                                IsEnabledGoodsIssueUnLoadingDetail = true;
                                                EnableDisableUnLoadingDetailButtonControl(true, false, false, false, false);
                                            }
                                        }
                                    }
                                }
                                break;
                            // Cancel follows the same two paths as declining the save. A third
                            // case, blnCancelLoading, resets the form without restoring snapshots.
                            case "UnLoadingDetailCancel":
                                if (IsAddUnLoadingDetail == true)
                                {
                                    FilterCommodity();
                                    rowGoodsReceiptUnloading = new dbmlGoodsReceiptUnloading();
                                    DisableControls();
                                    IsEnabledGoodsIssueUnLoadingDetail = true;
                                    EnableDisableUnLoadingDetailButtonControl(true, false, false, false, false);
                                }
                                else if (IsEditUnLoadingDetail == true)
                                {
                                    FilterCommodity();
                                    rowGoodsReceiptUnloading = new dbmlGoodsReceiptUnloading();
                                    GeneralColl<dbmlGoodsReceipt>.CopyObject(rowGlobalGoodsReceipt, rowGoodsReceipt);
                                    GeneralColl<dbmlGoodsReceiptIndentWiseView>.CopyCollection(listGlobalGoodsReceiptIndentWiseView, listGoodsReceiptIndentWiseView);
                                    GeneralColl<dbmlGoodsReceiptUnloading>.CopyCollection(listGlobalGoodsReceiptUnloading, listGoodsReceiptUnloading);
                                    GeneralColl<dbmlGoodsReceiptSummary>.CopyCollection(listGlobalGoodsReceiptSummary, listGoodsReceiptSummary);
                                    DisableControls();
                                    IsEnabledGoodsIssueUnLoadingDetail = true;
                                    EnableDisableUnLoadingDetailButtonControl(true, false, false, false, false);
                                }
                                else if (blnCancelLoading==true )
                                {
                                    FilterCommodity();
                                    rowGoodsReceiptUnloading = new dbmlGoodsReceiptUnloading();
                                    DisableControls();
                                    IsEnabledGoodsIssueUnLoadingDetail = true;
                                    EnableDisableUnLoadingDetailButtonControl(true, false, false, false, false);
                                }

                                break;
                            case "GetWeightFirst":
                                try
                                {
                                    // Only the text before the first 'k' is read, with colons
                                    // turned into spaces so parsing ignores them. For example,
                                    // ":1250kg" becomes " 1250", which converts to 1250. A null
                                    // string or a number that cannot be parsed is shown in an
                                    // error box, and the row is left unchanged.
                                    if (strGetWeightFirst.Length > 0)
                                    {

                                        var words = strGetWeightFirst.Split('k');
                                        string word = words[0];
                                        string replace = word.Replace(':', ' ');
                                        decimal decWeight;
                                        decWeight = Convert.ToDecimal(replace);

                                        if (rowGoodsReceiptUnloading != null)
                                        {
                                            // The weight is first set to 0 and then to the parsed
                                            // value.
                                            rowGoodsReceiptUnloading.FirstWeight = 0;
                                            rowGoodsReceiptUnloading.FirstWeight = decWeight;
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    commonStatic.MessageBoxError(ex.Message + "\n" + ex.StackTrace);
                                }
                                break;
                            case "GetWeightSecond":
                                try
                                {
                                    // This is the same parsing as for the first weight, applied to
                                    // the second weighbridge reading.
                                    if (strGetWeightSecond.Length > 0)
                                    {


                                        var words = strGetWeightSecond.Split('k');
                                        string word = words[0];
                                        string replace = word.Replace(':', ' ');
                                        decimal decWeightSec;
                                        decWeightSec = Convert.ToDecimal(replace);

                                        if (rowGoodsReceiptUnloading != null)
                                        {

                                            rowGoodsReceiptUnloading.SecondWeight = 0;
                                            rowGoodsReceiptUnloading.SecondWeight = decWeightSec;

                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    commonStatic.MessageBoxError(ex.Message + "\n" + ex.StackTrace);
                                }
                                break;
                        }
                        break;
                }

            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion
        #region prism confirm navigation

        /// <summary>
        /// The Prism interaction request used to ask the user before leaving the view. It is
        /// exposed read-only through NavigationInteractionRequest.
        /// </summary>
        private InteractionRequest<Confirmation> navigationInteractionRequest;
        public IInteractionRequest NavigationInteractionRequest
        {
            get
            {
                return this.navigationInteractionRequest;
            }
        }


        private bool _confirmNavigation;
        /// <summary>
        /// When true, leaving the view must be confirmed by the user. The setter raises change
        /// notification on every assignment.
        /// </summary>
        public bool ConfirmNavigation
        {
            get { return _confirmNavigation; }
            set
            {
                _confirmNavigation = value;
                RaisePropertyChanged(() => ConfirmNavigation);
            }
        }


        /// <summary>
        /// Prism region navigation calls this before moving away from the view. When
        /// ConfirmNavigation is set, navigation waits until the user answers the confirmation, and
        /// continuationCallback then receives that answer. Otherwise navigation continues at once.
        /// </summary>
        public void ConfirmNavigationRequest(NavigationContext navigationContext, Action<bool> continuationCallback)
        {
            if (ConfirmNavigation)
            {
                navigationInteractionRequest.Raise(new Confirmation { Content = "Proceed with navigation?", Title = "Confirm Navigation" }, c =>
                    {
                        continuationCallback(c.Confirmed);
                    });
            }
            else
            {
                continuationCallback(true);
            }
        }

        #endregion
    }
}
