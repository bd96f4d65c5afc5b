/*
 * Builds payment detail lines from the GOI allocation rows a user ticks, and handles the edit,
 * validation and key events of the payment detail, payment order and payment reference grids.
 * oncmdOK merges the ticked rows into listGlobalPaymentProcessDetail, hands it to
 * GeneralColl.CopyCollection with listPaymentProcessDetail, and numbers the lines. The handlers
 * share state: the Loaded handlers store each grid in propGrd, propGrdPayOrder or propGrdPayRef,
 * and the other handlers return early while their grid is null. oncmdInitNewRow sets
 * blnGridStatus, which gates detail-row validation. Validation stores the row it checked in
 * rowPaymentProcessDetail, and a failed check sets blnEscap, which lets Escape discard that row.
 * Every handler except the three Loaded ones catches exceptions and reports them through
 * ExceptionHandleClass.MessageBoxExceptionHandle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Reflection;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.ViewModel;
using Microsoft.Practices.Prism;
using Common.SmartePDSService;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using DevExpress.Xpf.Grid;
using Common;
using System.Windows.Controls;
using System.Windows;
using Common.ServiceAgent.MasterWCFAgent;
using DevExpress.Xpf.Core;
using System.Windows.Threading;
using System.Data;
using CommodityModule.Views;


namespace CommodityModule.ViewModels
{
    public partial class PaymentProcessViewModel : VMbase,IConfirmNavigationRequest
    {

        /// <summary>
        /// Merges the ticked rows of listGOIAllocationPaymentProcessView into
        /// listGlobalPaymentProcessDetail, first dropping any existing lines for the same
        /// GOIAllocationId, so confirming an allocation again replaces its lines instead of
        /// duplicating them. Example: the global list holds two lines for allocation 7 and the view
        /// shows allocation 7 with one ticked row; both old lines go and one new line is added.
        /// </summary>
        void oncmdOK(object obj)
        {
            try
            {


                // Created on first use so that the Add calls below always have a collection to add
                // to.
                if (listGlobalPaymentProcessDetail == null)
                {
                    listGlobalPaymentProcessDetail = new ObservableCollection<dbmlPaymentProcessDetail>();
                }




                // If the view has no allocation rows, nothing is merged and ShowPopUpWindow is
                // called with true instead of false.
                if (listGOIAllocationPaymentProcessView != null && listGOIAllocationPaymentProcessView.Count > 0)
                {
                    List<dbmlPaymentProcessDetail> varRemove;
                    if (listGlobalPaymentProcessDetail != null && listGlobalPaymentProcessDetail.Count > 0)
                    {
                        // Removal runs for every row in the view, ticked or not, so an allocation
                        // whose rows are all unticked loses its earlier lines and gains none.
                        foreach (var varRemove1 in listGOIAllocationPaymentProcessView)
                        {
                            // ToList takes a snapshot first, because removing items from the
                            // collection while the live Where query enumerates it would throw an
                            // InvalidOperationException.
                            varRemove = listGlobalPaymentProcessDetail.Where(item => item.GOIAllocationId == varRemove1.GOIAllocationId).ToList();

                            foreach (dbmlPaymentProcessDetail r in varRemove)
                            {
                                listGlobalPaymentProcessDetail.Remove(r);
                            }
                        }
                    }


                    // Only rows with ZZSelect set to true become detail lines. DocumentNo becomes
                    // GOIAllocationNo, StartDate becomes Month and PaymentDueQty becomes
                    // PaymentQty.
                    foreach (var item in listGOIAllocationPaymentProcessView.Where(item => item.ZZSelect == true))
                    {
                        // PraposalAmount is computed as a nullable decimal, so a missing quantity
                        // or rate gives null, which Convert.ToDecimal turns into 0. With values
                        // present, a due quantity of 120 at rate 15.5 gives 1860.
                        listGlobalPaymentProcessDetail.Add(
                            new dbmlPaymentProcessDetail()
                            {
                                GOIAllocationId = item.GOIAllocationId,
                                GOIAllocationNo = item.DocumentNo,
                                GoIAllocationDetailId = Convert.ToInt32(item.GOILinkCommodityLinkMonthyAllocationId),
                                CommodityId = (Int32)item.CommodityId,
                                CategoryMCId = (Int32)item.CategoryId,
                                Month = Convert.ToDateTime(item.StartDate),
                                UOMId = item.UOMId,

                                AllocatedQty = item.AllocationQty,
                                PaymentQty = Convert.ToDecimal(item.PaymentDueQty),

                                Rate=Convert.ToDecimal(item.Rate),

                                PraposalAmount = Convert.ToDecimal(item.PaymentDueQty * (decimal?)item.Rate)

                            });
                    }

                    // The merged global list is passed first and listPaymentProcessDetail second.
                    // The Escape and Delete handlers pass the two lists in the opposite order.
                    GeneralColl<dbmlPaymentProcessDetail>.CopyCollection(listGlobalPaymentProcessDetail, listPaymentProcessDetail);



                    if (listPaymentProcessDetail != null && listPaymentProcessDetail.Count > 0)
                    {
                        // SrNo is renumbered from 1 in list order, so lines left after removals
                        // get consecutive numbers, for example 1, 2, 3.
                        int i = 1;
                        foreach (var item in listPaymentProcessDetail)
                        {
                            item.SrNo = i;
                            i++;

                            // PaymentAmount is reset to PraposalAmount on every line, which
                            // replaces any amount typed earlier. GroupId takes CommodityId, so
                            // lines with the same commodity share one group value.
                            item.PaymentAmount = item.PraposalAmount;
                            
                            item.GroupId = item.CommodityId;

                        }
                        // Editing is switched on only when at least one line results.
                        AllowEditingPaymentDetail = true;
                    }
                    ShowPopUpWindow(false);
                }
                else
                {
                    ShowPopUpWindow(true);
                }

            }
            catch (Exception ex)
            {

                // The exception is reported with the assembly, type and method names and its
                // message, and the method then returns normally. Any removals or additions made
                // before the failure stay in place.
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
              MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
              MethodBase.GetCurrentMethod().Name, ex.Message.ToString());



            }
        }


        #region"Master Grd Command "


        #region"Payment Detail "


        /// <summary>
        /// Gets the command fired when a new row is initialized in the grid.
        /// </summary>
        public RelayCommand<InitNewRowEventArgs> cmdInitNewRow
        {
            get;
            private set;
        }

        /// <summary>
        ///  Gets the command called when the grid is Loaded.
        /// </summary>
        public RelayCommand<object> cmdGrdLoaded
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the command fired when a grid row is validated.
        /// </summary>
        public RelayCommand<GridRowValidationEventArgs> cmdValidateRow
        {
            get;
            private set;
        }


        /// <summary>
        /// Gets or Sets the command dedicated PreviewKeyDown
        /// </summary>
        public RelayCommand<KeyEventArgs> cmdPreviewKeyDown
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or Sets the command dedicated KeyDown.
        /// </summary>
        public RelayCommand<KeyEventArgs> cmdKeyDown
        {
            get;
            private set;
        }
        #endregion


        #region"Payment reference"

        /// <summary>
        ///  Gets the command called when the grid is Loaded.
        /// </summary>
        public RelayCommand<object> cmdGrdLoadedPayRefe
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the command fired when a grid row is validated.
        /// </summary>
        public RelayCommand<GridRowValidationEventArgs> cmdValidateRowPayRef
        {
            get;
            private set;
        }


        /// <summary>
        /// Gets or Sets the command dedicated PreviewKeyDown
        /// </summary>
        public RelayCommand<KeyEventArgs> cmdPreviewKeyDownPayRefe
        {
            get;
            private set;
        }

        #endregion


        #region"Payment Order"

        /// <summary>
        ///  Gets the command called when the grid is Loaded.
        /// </summary>
        public RelayCommand<object> cmdGrdLoadedPayOrder
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the command fired when a grid row is validated.
        /// </summary>
        public RelayCommand<GridRowValidationEventArgs> cmdValidateRowPayOder
        {
            get;
            private set;
        }
        #endregion

        /// <summary>
        /// Called when the grid is Loaded.
        /// </summary>
        /// <param name="obj">Provide the loaded grid</param>
        void oncmdGrdLoaded(object obj)
        {
            // The as cast leaves propGrd null for any argument that is not a GridControl. A null
            // propGrd makes the init, validate, delete and escape handlers do nothing.
            propGrd = obj as GridControl;

        }


        /// <summary>
        /// This command is fired when the grid is InitNewRow.
        /// </summary> 
        /// <param name="obj">Provide the InitNewRowEventArgs Args</param>
        void oncmdInitNewRow(InitNewRowEventArgs obj)
        {

            try
            {
                // Only the grid named grdPaymentDetail is handled here.
                if (propGrd != null && propGrd.Name == "grdPaymentDetail")
                {
                    // A new row is refused until the header has both a GOI allocation type and a
                    // scheme category. The detail list is then replaced by an empty collection,
                    // while listGlobalPaymentProcessDetail is left as it is.
                    if (rowPaymentProcess == null || rowPaymentProcess.GOIAllocationTypeId == 0 || rowPaymentProcess.SchemeCategotyId == 0 )
                    {
                        commonStatic.MessageBoxInformation("Please Select Scheme and  GOI Allocation");
                        listPaymentProcessDetail = new ObservableCollection<dbmlPaymentProcessDetail>();
                        return;
                    }
                    // Turning blnGridStatus on enables the checks in oncmdValidateRow. Escape and
                    // Delete turn it off again, and it stays off until the next new row.
                    blnGridStatus = true;
                    // Existing lines are renumbered from 1 before the new row is edited.
                    int i = 1;
                    foreach (var item in listPaymentProcessDetail)
                    {
                        item.SrNo = i;

                        i++;
                    }
                }



            }
            catch (Exception ex)
            {

                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
              MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
              MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }



        }

        /// <summary>
        /// This command is fired when a payment detail row is validated.
        /// </summary> 
        /// <param name="obj">Provide the GridRowValidationEventArgs Args</param>
        void oncmdValidateRow(GridRowValidationEventArgs obj)
        {

            try
            {


                // While blnGridStatus is false, every row passes without any of the checks below.
                if (blnGridStatus == true)
                {

                    if (propGrd == null)
                    {
                        return;
                    }

                    if (obj != null)
                    {
                        // The grid that raised the event replaces propGrd, so the focused row
                        // handle is read from that grid.
                        propGrd = (GridControl)obj.OriginalSource;
                    }
                    intRowHandle = propGrd.View.FocusedRowHandle;

                    var row = (dbmlPaymentProcessDetail)obj.Row;
                    // The validated row is kept in rowPaymentProcessDetail, and that row is the
                    // one the Escape and Delete keys remove.
                    rowPaymentProcessDetail = (dbmlPaymentProcessDetail)obj.Row;


                    if (row != null)
                    {


                        // The checks run in order and stop at the first failure. Each failure
                        // marks the row invalid, sets blnEscap so Escape may discard the row, and
                        // passes the failing column name to SetFocusedGridColumn.
                        if (row.SrNo == null || row.SrNo == 0)
                        {
                            commonStatic.MessageBoxInformation("Please enter sr. no.");
                            obj.IsValid = false;
                            blnEscap = true;
                            SetFocusedGridColumn("SrNo");
                            return;
                        }





                        if (row.CommodityId == 0)
                        {
                            commonStatic.MessageBoxInformation("Please Select Commodity");
                            obj.IsValid = false;
                            blnEscap = true;
                            SetFocusedGridColumn("CommodityId");
                            return;
                        }

                        if (row.CategoryMCId == 0)
                        {
                            commonStatic.MessageBoxInformation("Please Select Category ");
                            obj.IsValid = false;
                            blnEscap = true;
                            SetFocusedGridColumn("CategoryMCId");
                            return;
                        }

                        if (commonStatic.IsDateNull(row.Month))
                        {
                            commonStatic.MessageBoxInformation("Please Select Month ");
                            obj.IsValid = false;
                            blnEscap = true;
                            SetFocusedGridColumn("Month");
                            return;
                        }


                        // Only a null AllocatedQty fails this check. An allocation of 0 passes.
                        if (row.AllocatedQty == null )
                        {
                            commonStatic.MessageBoxInformation("No Allocation  for selected Commodity and Category for this Month. ");
                            obj.IsValid = false;
                            blnEscap = true;
                            SetFocusedGridColumn("AllocatedQty");
                            return;

                        }
                        if (row.PaymentQty == null || row.PaymentQty == 0)
                        {
                            commonStatic.MessageBoxInformation("Please enter Payment Qty. ");
                            obj.IsValid = false;
                            blnEscap = true;
                            SetFocusedGridColumn("PaymentQty");
                            return;

                        }
                        if (row.Rate == null || row.Rate == 0)
                        {
                            commonStatic.MessageBoxInformation("Rate not defined for selected Commodity and Category .");
                            obj.IsValid = false;
                            blnEscap = true;
                            SetFocusedGridColumn("Rate");
                            return;

                        }
                        // This check fails without a message, unlike the others. For rows built in
                        // oncmdOK, a non-zero PaymentQty and Rate already give a non-zero amount.
                        if (row.PraposalAmount == null || row.PraposalAmount == 0)
                        {
                            obj.IsValid = false;
                            blnEscap = true;
                            SetFocusedGridColumn("PraposalAmount");
                            return;
                        }

                    }
                    else
                    {
                        // A null row clears blnEscap, so a later Escape removes nothing.
                        blnEscap = false;
                    }
                }


            }
            catch (Exception ex)
            {

                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
              MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
              MethodBase.GetCurrentMethod().Name, ex.Message.ToString());


            }

        }


        /// <summary>
        /// This command is fired when a key is pressed in the payment detail grid.
        /// </summary> 
        /// <param name="obj">Provide the KeyEventArgs Args</param>
        void oncmdPreviewKeyDown(KeyEventArgs obj)
        {
            try
            {

                if (obj == null)
                {
                    return;

                }
                // Escape discards a row only in add or edit mode, and only when a failed
                // validation has left blnEscap set. Both flags are then cleared, so the next
                // failure is needed before Escape acts again.
                if (obj.Key == Key.Escape)
                {
                    if (propGrd != null && propGrd.Name == "grdPaymentDetail")
                    {
                        if (IsAddHeader == true || IsEditHeader == true)
                        {

                            if (blnEscap == true)
                            {
                                if (rowPaymentProcessDetail != null)
                                {
                                    blnEscap = false;
                                    blnGridStatus = false;
                                    // The row removed is rowPaymentProcessDetail, the row stored
                                    // by the last validation, not one read from the grid's focus.
                                    listPaymentProcessDetail.Remove(rowPaymentProcessDetail);

                                    // Here the detail list is passed first and the global list
                                    // second, the reverse of oncmdOK.
                                    GeneralColl<dbmlPaymentProcessDetail>.CopyCollection(listPaymentProcessDetail, listGlobalPaymentProcessDetail);

                                    // A new collection instance is assigned instead of the old one
                                    // being edited in place. It is passed to CopyCollection with
                                    // the global list first, and the loop then numbers whatever it
                                    // holds from 1.
                                    listPaymentProcessDetail = new ObservableCollection<dbmlPaymentProcessDetail>();
                                    GeneralColl<dbmlPaymentProcessDetail>.CopyCollection(listGlobalPaymentProcessDetail, listPaymentProcessDetail);
                                    int i = 1;
                                    foreach (var item in listPaymentProcessDetail)
                                    {
                                        item.SrNo = i;

                                        i++;
                                    }

                                }

                            }
                        }
                    }
                }
                else if (obj.Key == Key.F5)
                {


                    // F5 reloads a lookup for the current column. The CommodityId column starts
                    // Agent.CommodityGetAll with CommodityGetAllCompleted as its callback, the
                    // CategoryMCId column calls BindCategory, and other columns do nothing.
                    if (propGrd != null && propGrd.View != null && propGrd.Name == "grdPaymentDetail")
                    {
                        if (propGrd.CurrentColumn == propGrd.Columns["CommodityId"])
                        {
                            Agent.CommodityGetAll(CommodityGetAllCompleted);

                        }
                        else if (propGrd.CurrentColumn == propGrd.Columns["CategoryMCId"])
                        {

                            BindCategory();

                        }

                    }
                }
                // Enter commits editing only in the Rate column of the last visible row. Enter in
                // any other cell is left to the grid.
                if (obj.Key == Key.Return)
                {



                    if (propGrd != null && propGrd.Name == "grdPaymentDetail" && propGrd.View != null)
                    {

                        if (propGrd.CurrentColumn == propGrd.Columns["Rate"])
                        {

                            // The last visible row has handle VisibleRowCount - 1; for example,
                            // with 4 visible rows the focused handle must be 3.
                            if (propGrd.View.FocusedRowHandle == propGrd.VisibleRowCount - 1)
                            {
                                // CommitEditing(true, true) is called here, which raises row
                                // validation for this row.
                                propGrd.View.CommitEditing(true, true);
                            }
                        }


                    }




                }






            }
            catch (Exception ex)
            {

                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
              MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
              MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Recalculates the payment amount when the editor is hidden.
        /// </summary>
        /// <param name="obj">Provide the EditorEventArgs Args</param>
        void oncmdHiddenEditor(EditorEventArgs obj)
        {
            // After an edit, the payment amount is recomputed as PraposalAmount minus
            // AdjustmentAmount, the same way for order-reference rows and detail rows. Example:
            // 1000 proposed with 150 adjusted gives 850.
            try
            {


                // Events without a row are ignored.
                if (obj == null || obj.Row == null)
                {
                    return;
                }



                if (obj.Row is dbmlPaymentProcessOrderReferenceView)
                {
                    var row = (dbmlPaymentProcessOrderReferenceView)obj.Row;

                    if (row == null)
                    {
                        return;
                    }




                    // The amount is recomputed only when both operands are non-negative. Otherwise
                    // PaymentAmount keeps its previous value.
                    if (row.PraposalAmount >= 0 && row.AdjustmentAmount >= 0)
                    {
                        row.PaymentAmount = row.PraposalAmount - row.AdjustmentAmount;
                    }


                }
                else if (obj.Row is dbmlPaymentProcessDetail)
                {
                    var row = (dbmlPaymentProcessDetail)obj.Row;
                    if (row == null)
                    {
                        return;
                    }




                    if (row.PraposalAmount >= 0 && row.AdjustmentAmount >= 0)
                    {
                        row.PaymentAmount = row.PraposalAmount - row.AdjustmentAmount;
                    }

                }

            }
            catch (Exception ex)
            {

                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
              MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
              MethodBase.GetCurrentMethod().Name, ex.Message.ToString());



            }
        }
        /// <summary>
        /// This command is fired when a key is pressed; Delete removes the selected payment detail row.
        /// </summary> 
        /// <param name="e">Provide the KeyEventArgs Args</param>
        void oncmdKeyDown(KeyEventArgs e)
        {

            // Delete asks for confirmation and then removes rowPaymentProcessDetail, the row
            // stored by the last validation, but only in add or edit mode.
            try
            {


                if (e != null)
                {
                    if (propGrd != null && propGrd.Name == "grdPaymentDetail")
                    {
                        if (e.Key == Key.Delete && rowPaymentProcessDetail != null)
                        {
                            if (IsAddHeader == true || IsEditHeader == true)
                            {
                                if (commonStatic.MessageBoxConfirmation("Do You Want to Delete") == MessageBoxResult.Yes)
                                {


                                    listPaymentProcessDetail.Remove(rowPaymentProcessDetail);

                                    // Validation is switched off until the next new row. Unlike
                                    // Escape, blnEscap is left unchanged.
                                    blnGridStatus = false;
                                    // The same sequence as Escape follows: the detail list and the
                                    // global list go to CopyCollection, a new detail list is
                                    // passed back from the global list, and the lines are
                                    // renumbered from 1.
                                    GeneralColl<dbmlPaymentProcessDetail>.CopyCollection(listPaymentProcessDetail, listGlobalPaymentProcessDetail);

                                    listPaymentProcessDetail = new ObservableCollection<dbmlPaymentProcessDetail>();
                                    GeneralColl<dbmlPaymentProcessDetail>.CopyCollection(listGlobalPaymentProcessDetail, listPaymentProcessDetail);
                                    int i = 1;
                                    foreach (var item in listPaymentProcessDetail)
                                    {
                                        item.SrNo = i;

                                        i++;
                                    }

                                }
                            }
                        }

                    }
                }
            }
            catch (Exception ex)
            {

                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
              MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
              MethodBase.GetCurrentMethod().Name, ex.Message.ToString());

            }

        }


        #endregion

        #region"Payment Order Grid Method"
        /// <summary>
        /// Called when the grid is Loaded.
        /// </summary> 
        /// <param name="obj">Provide the loaded grid</param>
        void oncmdGrdLoadedPayOrder(object obj)
        {
            // The as cast leaves propGrdPayOrder null for any other argument, and the payment
            // order validation then returns at once.
            propGrdPayOrder = obj as GridControl;

        }


        /// <summary>
        /// This command is fired when a payment order row is validated.
        /// </summary> 
        /// <param name="obj">Provide the GridRowValidationEventArgs Args</param>
        void oncmdValidateRowPayOder(GridRowValidationEventArgs obj)
        {
            // Checks a payment order row: the amount must be non-zero and must not exceed the
            // total proposed by the detail lines with the same CommodityId.
            try
            {
                if (propGrdPayOrder == null)
                {
                    return;
                }

                if (obj != null)
                {
                    // The grid that raised the event replaces the stored payment order grid.
                    propGrdPayOrder = (GridControl)obj.OriginalSource;
                }

                intRowHandle = propGrd.View.FocusedRowHandle;

                // Payment order rows are cast to dbmlPaymentProcessDetail, and the row is kept in
                // rowPaymentProcessDetail for the Delete and Escape handlers.
                var row = (dbmlPaymentProcessDetail)obj.Row;
                rowPaymentProcessDetail = (dbmlPaymentProcessDetail)obj.Row;


                if (row != null)
                {

                    // A missing or zero order amount is rejected. SetFocusedGridColumnPayOrder is
                    // given the PraposalAmount column.
                    if (row.PraposalAmount == null || row.PraposalAmount == 0)
                    {
                        commonStatic.MessageBoxInformation("Please enter Payment Order Amount.");
                        obj.IsValid = false;
                        blnEscap = true;
                        SetFocusedGridColumnPayOrder("PraposalAmount");
                        return;
                    }
                    // The order amount is held against what the commodity's detail lines propose.
                    if (row.PraposalAmount > listPaymentProcessDetail.Where(p => p.CommodityId == row.CommodityId).Sum(p => p.PraposalAmount))
                    {
                        // Example: detail lines for commodity 4 propose 600 and 400, so an order
                        // of 1000 passes and an order of 1200 is rejected.
                        commonStatic.MessageBoxInformation("Payment Order Amount does not be greater than Praposal Amount .");
                        obj.IsValid = false;
                        blnEscap = true;
                        SetFocusedGridColumnPayOrder("PraposalAmount");
                        return;
                    }



                    // Only a row that passes both checks reaches this call, with the detail list
                    // first and the global list second.
                    GeneralColl<dbmlPaymentProcessDetail>.CopyCollection(listPaymentProcessDetail, listGlobalPaymentProcessDetail);

                }
                else
                {
                    // A null row clears blnEscap.
                    blnEscap = false;
                }

            }
            catch (Exception ex)
            {

                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
              MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
              MethodBase.GetCurrentMethod().Name, ex.Message.ToString());


            }
        }
        #endregion

        #region"Payment Reference Grid Method"
        /// <summary>
        /// Called when the grid is Loaded.
        /// </summary> 
        /// <param name="obj">Provide the loaded grid</param>
        void oncmdGrdLoadedPayRefe(object obj)
        {

            // The as cast leaves propGrdPayRef null for any other argument, which makes both
            // payment reference handlers return at once.
            propGrdPayRef = obj as GridControl;


        }

        /// <summary>
        /// Recalculates the adjustment amount when the payment reference editor is hidden.
        /// </summary>
        /// <param name="obj">Provide the EditorEventArgs Args</param>
        void oncmdHiddenEditorPayReference(EditorEventArgs obj)
        {

            try
            {


                // Nothing happens until the payment reference grid has loaded and an event is
                // supplied.
                if (propGrdPayRef == null || obj == null)
                {
                    return;
                }
                // Only the grid named grdPaymentReference is handled.
                if (propGrdPayRef != null && propGrdPayRef.Name == "grdPaymentReference")
                {
                    dbmlPaymentProcessDetail row = new dbmlPaymentProcessDetail();
                    row = (dbmlPaymentProcessDetail)obj.Row;
                    if (row != null && rowPaymentProcess != null)
                    {



                        // A row without a month is left unchanged.
                        if (commonStatic.IsDateNull(row.Month))
                        {
                            return;
                        }


                        // The adjustment is recomputed only when the header has a GOI allocation
                        // type and a scheme category, and the row has a commodity and a category.
                        if (rowPaymentProcess.GOIAllocationTypeId != 0 && rowPaymentProcess.SchemeCategotyId != 0 && row.CommodityId != 0 && row.CategoryMCId != 0 && row.Month != null)
                        {


                            // This is the inverse of oncmdHiddenEditor: 1000 proposed with 850
                            // paid gives an adjustment of 150.
                            row.AdjustmentAmount = row.PraposalAmount - row.PaymentAmount;
                            decimal totalWeight = 0;
                            if (listPaymentProcessDetail != null && listPaymentProcessDetail.Count > 0)
                            {

                                foreach (var item in listPaymentProcessDetail.Where(a => a.PaymentProcessId == rowPaymentProcess.PaymentProcessId))
                                {
                                    totalWeight = item.PaymentAmount;
                                    if (totalWeight > 0)
                                    {
                                    }

                                }




                            }
                        }
                    }




                }
            }
            catch (Exception ex)
            {

                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
              MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
              MethodBase.GetCurrentMethod().Name, ex.Message.ToString());

            }
        }


        /// <summary>
        /// Validates a payment reference row.
        /// </summary>
        /// <param name="obj">Provide the GridRowValidationEventArgs Args</param>
        void oncmdValidateRowPayRef(GridRowValidationEventArgs obj)
        {
            // Checks a payment reference row: the payment amount must be non-zero and must not
            // exceed PraposalAmount, which the message calls the payment order amount.
            try
            {


                if (propGrdPayRef == null)
                {
                    return;
                }

                if (obj != null)
                {
                    // The grid that raised the event replaces the stored payment reference grid.
                    propGrdPayRef = (GridControl)obj.OriginalSource;
                }
                intRowHandle = propGrd.View.FocusedRowHandle;

                // The row is kept in rowPaymentProcessDetail, the row the Delete and Escape
                // handlers act on.
                var row = (dbmlPaymentProcessDetail)obj.Row;
                rowPaymentProcessDetail = (dbmlPaymentProcessDetail)obj.Row;


                if (row != null)
                {

                    if (row.PaymentAmount == null || row.PaymentAmount == 0)
                    {
                        commonStatic.MessageBoxInformation("Please enter Payment Amount.");
                        obj.IsValid = false;
                        blnEscap = true;
                        SetFocusedGridColumnPayRef("PaymentAmount");
                        return;
                    }
                    // The comparison is strict. With 1000 proposed, a payment of 1000 passes and
                    // 1200 is rejected.
                    if (row.PraposalAmount < row.PaymentAmount)
                    {
                        commonStatic.MessageBoxInformation("Payment Amount does not be greater than Payment Order amount.");
                        obj.IsValid = false;
                        blnEscap = true;
                        SetFocusedGridColumnPayRef("PaymentAmount");
                        return;
                    }

                    // Only a row that passes both checks reaches this call, with the detail list
                    // first and the global list second.
                    GeneralColl<dbmlPaymentProcessDetail>.CopyCollection(listPaymentProcessDetail, listGlobalPaymentProcessDetail);






                    if (listPaymentProcessDetail != null && listPaymentProcessDetail.Count > 0)
                    {
                        decimal totalWeight = 0;
                        foreach (var item in listPaymentProcessDetail.Where(a => a.PaymentProcessId == rowPaymentProcess.PaymentProcessId))
                        {
                            totalWeight = item.PaymentAmount;
                            if (totalWeight > 0)
                            {
                            }

                        }

                    }





                }
                else
                {
                    // A null row clears blnEscap, so Escape has nothing to discard.
                    blnEscap = false;
                }

            }
            catch (Exception ex)
            {

                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
              MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
              MethodBase.GetCurrentMethod().Name, ex.Message.ToString());


            }



        }
        #endregion
    }
}
