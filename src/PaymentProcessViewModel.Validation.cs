/*
 * Loads a searched payment-process document into the view model, validates its sections before
 * saving or submitting, and inserts a new header. SetSearchedDocument first calls ClearAll, then
 * copies the returned header, detail and order-reference data into the working fields and into the
 * matching Global fields. It then sets up the workflow, attachment and track controls and decides
 * which tab and edit buttons to enable from the first workflow activity row. Each CheckValidate
 * method gathers every failed rule into one message, shows it in a single information box and
 * returns false. InsertHeader sends the header with its details and order references to
 * AgentCommodity and, on success, reloads the document by its new key.
 */
namespace CommodityModule.ViewModels
{
    #region USING

    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Data;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;

    using CommodityModule.ChildWindow;

    using Common;
    using Common.CustomControls;
    using Common.ServiceAgent.CommodityWCFAgent;
    using Common.SmartePDSService;
    using Microsoft.Practices.Prism.Regions;

    using Microsoft.Practices.Prism;

    using DevExpress.Xpf.Grid;

    #endregion

    public partial class PaymentProcessViewModel : VMbase, IConfirmNavigationRequest, INavigationAware
    {
        #region Methods

        /// <summary>
        /// Expects objreturndbmlPaymentProcess to hold at least one header row and one workflow
        /// activity row, because only the first of each is read. Any exception is rethrown to the
        /// caller with no message shown here, unlike ClearAll, which reports and swallows its own.
        /// </summary>
        private void SetSearchedDocument()
        {
            try
            {
                // Puts new empty collections in place before the copies below, so no rows from a
                // previously shown document stay in the working fields.
                ClearAll();
                if (IsLoadPreData)
                {
                    IsLoadPreData = false;
                }
                // Starts on tab 0 with header editing off; the open-status branch below may move
                // the view to tab 1 or tab 2.
                TabControlMainIndex = 0;

                IsAddHeader = false;
                IsEditHeader = false;

                AllowEditingPaymentDetail = false;

                EnableControl = false;

                // Turns off every payment order and payment reference edit control, so the
                // workflow branch below only has to switch on the Edit button of the section the
                // user may work on.
                DisablePaymentOrderReference();
                IsPaymentOrderWF = false;
                IsPaymentReferenceWF = false;

                EnabledbtnGOIAllocation = false;

                // The key of the first header row is reused as the document id for the workflow
                // control and the attachment control.
                intPkPaymentProcessId = objreturndbmlPaymentProcess.objdbmlPaymentProcess.FirstOrDefault().PaymentProcessId; ;

                // Fills the working header, detail list and order-reference view list that the
                // screen edits.
                GeneralColl<dbmlPaymentProcess>.CopyObject(objreturndbmlPaymentProcess.objdbmlPaymentProcess.FirstOrDefault(), rowPaymentProcess);
                GeneralColl<dbmlPaymentProcessDetail>.CopyCollection(objreturndbmlPaymentProcess.objdbmlPaymentProcessDetail, listPaymentProcessDetail);
                GeneralColl<dbmlPaymentProcessOrderReferenceView>.CopyCollection(objreturndbmlPaymentProcess.objdbmlPaymentProcessOrderReferenceView, listPaymentProcessOrderReferenceView);


                // Also copies the loaded header and lists into the Global fields. The detail list
                // goes into two of them, listGlobalPaymentProcessDetail and
                // listGlobalCancelPaymentProcessDetail.
                GeneralColl<dbmlPaymentProcess>.CopyObject(rowPaymentProcess, rowGlobalPaymentProcess);
                GeneralColl<dbmlPaymentProcessDetail>.CopyCollection(listPaymentProcessDetail, listGlobalPaymentProcessDetail);
                GeneralColl<dbmlPaymentProcessDetail>.CopyCollection(listPaymentProcessDetail, listGlobalCancelPaymentProcessDetail);
                GeneralColl<dbmlPaymentProcessOrderReferenceView>.CopyCollection(listPaymentProcessOrderReferenceView, listGlobalPaymentProcessOrderReferenceView);

                objdbmlWorkFlowActivityView = objreturndbmlPaymentProcess.objdbmlWorkFlowActivityView;

                // The workflow control is set from this business process, this document and the
                // workflow id, status and user of the first activity row.
                objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(
                                                                    intBusinessProcessId,
                                                                    intPkPaymentProcessId,
                                                                objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId,
                                                                objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId,
                                                                objdbmlWorkFlowActivityView.FirstOrDefault().UserId);

                // The attachment control gets the document id and then loads the attachments for
                // this business process and document.
                objucAttachment.DocId = intPkPaymentProcessId;
                objucAttachment.GetDocumentsByBPIdDocId(intBusinessProcessId, intPkPaymentProcessId);

                objucTrack.DSQueryTrack = null;



                dbmlWorkFlow rowWorkFlow = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault();

                // The first activity row decides which action key reaches objucButtonControl. If
                // it belongs to the logged-in user, its status picks Acceptsearch,
                // holdchangestatus or submitsearch. A row with UserId 0 gives Pendingsearch, and a
                // row owned by any other user gives Othersearch.
                if (objdbmlWorkFlowActivityView.FirstOrDefault().UserId == SecurityInfoClient.UserId)
                {
                    // Only an open activity owned by the current user can unlock sections, and
                    // only for business process 1093 or 1224. Those two run the same three
                    // element-link checks with different element ids. Any other id skips the
                    // checks and only sends Acceptsearch.
                    if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetOpenStatus())
                    {
                        if (intBusinessProcessId == 1093)
                        {
                            // A linked header element enables the attachment control. The payment
                            // order and payment reference checks run in that order, so if both are
                            // linked, TabControlMainIndex ends at 2 while IsPaymentOrderWF and
                            // IsPaymentReferenceWF are both true.
                            if (objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetPayMentProcessHeaderElementId()).ToList().Count > 0)
                            {
                                objucAttachment.EnabledControl = true;
                            }

                            if (objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetPaymentOrderElementId()).ToList().Count > 0)
                            {
                                TabControlMainIndex = 1;
                                IsPaymentOrderWF = true;
                                IsEnabledBtnEditPO = true;
                            }

                            if (objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetPaymentReferenceElementId()).ToList().Count > 0)
                            {
                                TabControlMainIndex = 2;
                                IsPaymentReferenceWF = true;
                                IsEnabledBtnEditPayRef = true;
                            }

                        }
                        else if (intBusinessProcessId == 1224)
                        {
                            // Same three checks as the 1093 branch, using that business process's
                            // own header, payment order and payment reference element ids.
                            if (objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetPayMentProcessAnnapurnaWelfareHeaderElementId()).ToList().Count > 0)
                            {
                                objucAttachment.EnabledControl = true;
                            }

                            if (objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetPayMentProcessAnnapurnaWelfarePaymentOrderElementId()).ToList().Count > 0)
                            {
                                TabControlMainIndex = 1;
                                IsPaymentOrderWF = true;
                                IsEnabledBtnEditPO = true;
                            }

                            if (objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetPayMentProcessAnnapurnaWelfarePaymentRefElementId()).ToList().Count > 0)
                            {
                                TabControlMainIndex = 2;
                                IsPaymentReferenceWF = true;
                                IsEnabledBtnEditPayRef = true;
                            }


                        }
                        
                        
                        // Sent after the element checks, whichever of them matched.
                        objucButtonControl.EnableDisableActions("Acceptsearch");
                    }
                    else if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetHoldStatus())
                    {
                        // A held activity owned by the current user gets the holdchangestatus key,
                        // and none of the sections are unlocked.
                        objucButtonControl.EnableDisableActions("holdchangestatus");
                    }
                    else
                    {
                        // Any status other than open or hold on the user's own activity falls
                        // here.
                        objucButtonControl.EnableDisableActions("submitsearch");
                    }

                }
                else if (objdbmlWorkFlowActivityView.FirstOrDefault().UserId == 0)
                {
                    objucButtonControl.EnableDisableActions("Pendingsearch");
                }
                else
                {
                    objucButtonControl.EnableDisableActions("Othersearch");
                }
            }
            catch (Exception)
            {

                throw;
            }
        }

        /// <summary>
        /// Resets the five edit flags of both the payment order section and the payment reference
        /// section to false. SetSearchedDocument calls it before deciding which Edit button to
        /// switch back on.
        /// </summary>
        private void DisablePaymentOrderReference()
        {
            AllowEditingPO = false;
            IsEnabledBtnEditPO = false;
            IsEnabledBtnSavePO = false;
            IsEnabledBtnCancelPO = false;
            EnableControlPO = false;

           AllowEditingPayRef = false;
            IsEnabledBtnEditPayRef = false;
            IsEnabledBtnSavePayRef = false;
            IsEnabledBtnCancelPayRef = false;
            EnableControlPRef = false;
        }

        /// <summary>
        /// Replaces the working header, the detail lists, the Global header and detail list, the
        /// current detail row and both order-reference lists with new empty instances. It then
        /// clears the attachment and track controls.
        /// </summary>
        private void ClearAll()
        {
            try
            {
                #region rowPaymentProcess

                rowPaymentProcess = new dbmlPaymentProcess();
               
                #endregion

                #region PaymentProcessDetail

                listPaymentProcessDetail = new ObservableCollection<dbmlPaymentProcessDetail>();

                #endregion

                #region listpaymentProcessDetailGlobal

                rowGlobalPaymentProcess = new dbmlPaymentProcess();
                listGlobalPaymentProcessDetail = new ObservableCollection<dbmlPaymentProcessDetail>();

                #endregion

                #region PaymentProcessDetail

                rowPaymentProcessDetail = new dbmlPaymentProcessDetail();

                #endregion

                #region PaymentProcessOrderReference

                listPaymentProcessOrderReference = new ObservableCollection<dbmlPaymentProcessOrderReference>();
               
                listPaymentProcessOrderReferenceView = new ObservableCollection<dbmlPaymentProcessOrderReferenceView>();
                              

                #endregion


                objucAttachment.ClearDocuments();
                objucTrack.DSQueryTrack = null;
            }
            catch (Exception ex)
            {
                // Reports the failure with the assembly, class and method names and the exception
                // text, then continues, so callers such as SetSearchedDocument go on running.
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name.ToString(), ex.Message.ToString());
            }
        }

        /// <summary>
        /// blnSave selects the full proposal checks, and blnGetGOIAllocation selects only the
        /// scheme category and GOI allocation type checks. If both are true and SchemeCategotyId is
        /// 0, the scheme category line appears twice in the message. If both are false, it returns
        /// true at once.
        /// </summary>
        private bool CheckValidate(bool blnSave, bool blnGetGOIAllocation)
        {
            bool blnResult = true;
            string strMessage = string.Empty;

            try
            {
                if (blnSave)
                {

                    // Only a null FileNo fails this check; an empty string passes.
                    if (rowPaymentProcess.FileNo == null)
                    {
                        strMessage = strMessage + "Proposal -> Please Enter File No. \n";
                    }
                    // For these id fields, 0 counts as nothing selected. For example,
                    // SchemeCategotyId 0 and PaymentTypePropId 0 add two lines, and the method
                    // returns false.
                    if (rowPaymentProcess.SchemeCategotyId == 0)
                    {
                        strMessage = strMessage + "Proposal -> Please Select Scheme Category \n";
                    }
                    if (rowPaymentProcess.PaymentTypePropId == 0)
                    {
                        strMessage = strMessage + "Proposal -> Please Select Payment Type \n";
                    }
                    if (rowPaymentProcess.VendorRegistrationId == 0)
                    {
                        strMessage = strMessage + "Proposal -> Please Select Vender \n";
                    }

                    if (rowPaymentProcess.GOIAllocationTypeId == 0)
                    {
                        strMessage = strMessage + "Proposal -> Please Select GOI Allocation Type\n";
                    }

                    // A null detail list passes this check, and only an existing list with no rows
                    // adds the message.
                    if (listPaymentProcessDetail != null && listPaymentProcessDetail.Count == 0)
                    {
                        strMessage = strMessage + "Proposal -> Payment Process Detail Data not available \n";
                    }

                }


                if (blnGetGOIAllocation)
                {
                    if (rowPaymentProcess.SchemeCategotyId == 0)
                    {
                        strMessage = strMessage + "Proposal -> Please Select Scheme Category \n";
                    }

                    if (rowPaymentProcess.GOIAllocationTypeId == 0)
                    {
                        strMessage = strMessage + "Proposal -> Please Select GOI Allocation Type\n";
                    }
                }

                // Any accumulated text makes the result false and is shown in one box. An
                // exception also gives false, with its message shown instead.
                if (strMessage != null && strMessage != "")
                {
                    blnResult = false;
                    commonStatic.MessageBoxInformation(strMessage);
                }
            }
            catch (Exception ex)
            {
                blnResult = false;
                commonStatic.MessageBoxInformation(ex.Message);
            }
            return blnResult;
        }

        /// <summary>
        /// Checks the payment order section: the IFD number must be neither null nor empty, the IFD
        /// date must be set, and no order-reference row of this process may lack an order number.
        /// </summary>
        private bool CheckValidatePaymentOrder()
        {
            bool blnResult = true;
            string strMessage = string.Empty;
            int intCount = 0;

            try
            {
                if (rowPaymentProcess.IFDNo == null || rowPaymentProcess.IFDNo == string.Empty)
                {
                    strMessage = strMessage + "Payment Order -> Please Enter IFD No. \n";
                }

                if (!rowPaymentProcess.IFDDate.HasValue)
                {
                    strMessage = strMessage + "Payment Order -> Please Enter IFD Date. \n";
                }

                if (listPaymentProcessOrderReferenceView != null && listPaymentProcessOrderReferenceView.Count > 0)
                {
                    // Counts only rows whose PaymentProcessId equals the header's and whose
                    // OrderNo is null. Any count above zero adds one line, so three such rows
                    // still give one message.
                    intCount = listPaymentProcessOrderReferenceView.Where(a => a.PaymentProcessId == rowPaymentProcess.PaymentProcessId && a.OrderNo == null).ToList().Count;
                    if (intCount != 0)
                    {
                        strMessage = strMessage + "Payment Order Detail -> Payment Order Detail in Payment Order No. not available \n";
                    }
                }


                if (strMessage != null && strMessage != "")
                {
                    blnResult = false;
                    commonStatic.MessageBoxInformation(strMessage);
                }
            }
            catch (Exception ex)
            {
                blnResult = false;
                commonStatic.MessageBoxInformation(ex.Message);
            }
            return blnResult;
        }

        /// <summary>
        /// Runs the payment reference checks only when the order-reference view list has rows; an
        /// empty list returns true with no message. Each of the five checks looks only at rows of
        /// the current process and adds one line when any of them lacks that field.
        /// </summary>
        private bool CheckValidatePaymentReference()
        {
            bool blnResult = true;
            string strMessage = string.Empty;
            int intCount = 0;

            try
            {
                if (listPaymentProcessOrderReferenceView.Count > 0)
                {
                    if (listPaymentProcessOrderReferenceView != null && listPaymentProcessOrderReferenceView.Count > 0)
                    {
                        // Rows without a PaymentDate value add the Payment Date message.
                        intCount = listPaymentProcessOrderReferenceView.Where(a => a.PaymentProcessId == rowPaymentProcess.PaymentProcessId && a.PaymentDate.HasValue == false).ToList().Count;

                        if (intCount != 0)
                        {
                            strMessage = strMessage + "Payment Reference -> Payment Date not available \n";
                        }
                    }

                    if (listPaymentProcessOrderReferenceView != null && listPaymentProcessOrderReferenceView.Count > 0)
                    {
                        // A PaymentModePropId of either 0 or null counts as no payment mode.
                        intCount = listPaymentProcessOrderReferenceView.Where(a => a.PaymentProcessId == rowPaymentProcess.PaymentProcessId && (a.PaymentModePropId == 0 || a.PaymentModePropId == null)).ToList().Count;

                        if (intCount != 0)
                        {
                            strMessage = strMessage + "Payment Reference -> Payment Mode not available \n";
                        }
                    }

                    if (listPaymentProcessOrderReferenceView != null && listPaymentProcessOrderReferenceView.Count > 0)
                    {
                        // PaymentRefNo is shown to the user as the bank transaction number, and
                        // only null fails.
                        intCount = listPaymentProcessOrderReferenceView.Where(a => a.PaymentProcessId == rowPaymentProcess.PaymentProcessId && a.PaymentRefNo == null).ToList().Count;

                        if (intCount != 0)
                        {
                            strMessage = strMessage + "Payment Reference -> Bank Transaction No. not available \n";
                        }
                    }

                    if (listPaymentProcessOrderReferenceView != null && listPaymentProcessOrderReferenceView.Count > 0)
                    {
                        // AccountName is shown as the paid-to name, and only null fails; AccountNo
                        // below is checked the same way.
                        intCount = listPaymentProcessOrderReferenceView.Where(a => a.PaymentProcessId == rowPaymentProcess.PaymentProcessId && a.AccountName == null).ToList().Count;

                        if (intCount != 0)
                        {
                            strMessage = strMessage + "Payment Reference -> Paid To Name not available \n";
                        }
                    }


                    if (listPaymentProcessOrderReferenceView != null && listPaymentProcessOrderReferenceView.Count > 0)
                    {
                        intCount = listPaymentProcessOrderReferenceView.Where(a => a.PaymentProcessId == rowPaymentProcess.PaymentProcessId && a.AccountNo == null).ToList().Count;

                        if (intCount != 0)
                        {
                            strMessage = strMessage + "Payment Reference -> AccountNo not available \n";
                        }
                    }

                    // All failed checks are shown together in one box. For example, missing dates
                    // and account numbers give two lines.
                    if (strMessage != null && strMessage != "")
                    {
                        blnResult = false;
                        commonStatic.MessageBoxInformation(strMessage);
                    }
                }
            }
            catch (Exception ex)
            {
                blnResult = false;
                commonStatic.MessageBoxInformation(ex.Message);
            }
            return blnResult;
        }

        /// <summary>
        /// Validates no field values. It finds the type of the current activity's workflow in
        /// objdbmlWorkFlow and sets the Edit buttons from it. The result is false only when an
        /// exception occurs, for example when no workflow matches or PropertyId has no value, since
        /// .Value then throws.
        /// </summary>
        private bool CheckValidateSubmitDoc()
        {
            bool blnResult = true;
            string strMessage = string.Empty;

            try
            {
                intWFTypeId = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().PropertyId.Value;

                // The payment order flags change only when ActionId is the forward or open status.
                // A payment-order workflow enables just the Edit button, and any other workflow
                // type disables all five flags. Any other ActionId leaves the payment order flags
                // as they were.
                if (ActionId != null && (ActionId == CommonHardCodeFunctions.GetForwardStatus() || ActionId == CommonHardCodeFunctions.GetOpenStatus()))
                {
                    if (intWFTypeId == CommonHardCodeFunctions.GetPaymentOrderWorkFlowTypeId())
                    {
                        AllowEditingPO = false;
                        IsEnabledBtnEditPO = true;
                        IsEnabledBtnSavePO = false;
                        IsEnabledBtnCancelPO = false;
                        EnableControlPO = false;
                    }
                    else
                    {
                        AllowEditingPO = false;
                        IsEnabledBtnEditPO = false;
                        IsEnabledBtnSavePO = false;
                        IsEnabledBtnCancelPO = false;
                        EnableControlPO = false;
                    }

                }

                // The payment reference flags are set whatever the ActionId is. Only a payment
                // workflow type enables the Edit button, and Save, Cancel, editing and control
                // enabling stay off in both branches.
                if (intWFTypeId == CommonHardCodeFunctions.GetPaymentWorkFlowTypeId())
                {
                    AllowEditingPayRef = false;
                    IsEnabledBtnEditPayRef = true;
                    IsEnabledBtnSavePayRef = false;
                    IsEnabledBtnCancelPayRef = false;
                    EnableControlPRef = false;
                }
                else
                {
                    AllowEditingPayRef = false;
                    IsEnabledBtnEditPayRef = false;
                    IsEnabledBtnSavePayRef = false;
                    IsEnabledBtnCancelPayRef = false;
                    EnableControlPRef = false;
                }
            }
            catch (Exception ex)
            {
                blnResult = false;
                commonStatic.MessageBoxInformation(ex.Message);
            }
            return blnResult;
        }

        /// <summary>
        /// Builds the insert request from the working header, detail list and order-reference list.
        /// Any exception resets isBusy and is reported and swallowed.
        /// </summary>
        private void InsertHeader()
        {
            try
            {
                #region Header

                ObservableCollection<dbmlPaymentProcess> dbmlPaymentProcessRow = new ObservableCollection<dbmlPaymentProcess>();

                returndbmlPaymentProcess objreturn = new returndbmlPaymentProcess();


                // PaymentProcessId and DocumentNo are sent as 0. DBId and OfficeId come from the
                // session, BPId comes from this view model, and the create and update fields take
                // the current user and the current time.
                rowPaymentProcess.PaymentProcessId = 0;

                rowPaymentProcess.DBId = SecurityInfoClient.DBId;
                rowPaymentProcess.BPId = intBusinessProcessId;
                rowPaymentProcess.OfficeId = SecurityInfoClient.OfficeId;
                rowPaymentProcess.DocumentNo = 0;
                rowPaymentProcess.UpdateId = SecurityInfoClient.UserId;
                rowPaymentProcess.UpdateDate = DateTime.Now;
                rowPaymentProcess.CreateId = SecurityInfoClient.UserId;
                rowPaymentProcess.CreateDate = DateTime.Now;

                // The header goes into the request as a collection of exactly one row.
                dbmlPaymentProcessRow.Add(rowPaymentProcess);

                #endregion

                #region PaymentProcessDetail

                objreturn.objdbmlPaymentProcess = dbmlPaymentProcessRow;

                // PreparePOSummary runs over the detail list before that list is put into the
                // request.
                PreparePOSummary(listPaymentProcessDetail);

                objreturn.objdbmlPaymentProcessDetail = listPaymentProcessDetail;

                objreturn.objdbmlPaymentProcessOrderReference = listPaymentProcessOrderReference;


                // isBusy is set before the synchronous agent call. It is reset only on the failure
                // paths below; on success the reload is started with
                // PaymentProcessGetByPaymentProcessIdCompleted as its callback.
                isBusy = true;

                returndbmlPaymentProcess objreturnLocal = AgentCommodity.PaymentProcessInsert(objreturn);

                #endregion

                // StatusId 1 is the success path. The header edit flags are cleared, the save
                // action key is sent, and the new key is read from objdbmlPKTable before it is
                // used to reload the document.
                if (objreturnLocal.objdbmlStatus.StatusId == 1)
                {
                    IsAddHeader = IsEditHeader = false;

                    objucButtonControl.EnableDisableActions("save");

                    intPkPaymentProcessId = objreturnLocal.objdbmlPKTable.PKTableId;

                    AgentCommodity.PaymentProcessGetByPaymentProcessId(intPkPaymentProcessId, PaymentProcessGetByPaymentProcessIdCompleted);

                    // Refreshes the search view's list for this business process before the
                    // success message is shown.
                    objPaymentProcessSearchView.PaymentProcessViewGetByBPId();

                    commonStatic.MessageBoxInformation("Data Saved Successfully!");
                }
                else
                {
                    // On any other status, the service's Status text is shown as an error, and the
                    // entered data stays in the working fields.
                    isBusy = false;
                    commonStatic.MessageBoxError(objreturnLocal.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                isBusy = false;
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name.ToString(), ex.Message.ToString());
            }
        }

        #endregion
    }
}
