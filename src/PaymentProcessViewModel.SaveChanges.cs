/*
 * Saves edits to a payment-process record through the commodity service agent, then works out
 * which parts of the screen the current user may edit. EditHeader, EditPaymentOrder and
 * EditPaymentReference each build the same returndbmlPaymentProcess request from shared view-model
 * state: the bound header row, the detail list, the order-reference view rows and the first
 * workflow activity. Each sends the request with PaymentProcessEdit, and when StatusId is 1 it
 * starts a reload of the record by intPkPaymentProcessId and resets its own editing flags. Only
 * EditHeader runs PreparePOSummary first and sets isBusy before the call.
 * SetRightsAfterChangeStatus sets tab, button and attachment access from the activity's owner and
 * status, the business process and the linked workflow elements. IsRightsForAdd checks the
 * header-element links used for adding.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using Common;

using System.Data;
using System.Windows;
using Common.CustomControls;
using Common.SmartePDSService;
using Common.ServiceAgent.CommodityWCFAgent;


using Microsoft.Practices.Prism.Regions;




namespace CommodityModule.ViewModels
{
    public partial class PaymentProcessViewModel : VMbase,IConfirmNavigationRequest,INavigationAware
    {
        #region "Functions"

        /// <summary>
        /// Function to save the edited Payment Process header
        /// </summary>
        private void EditHeader()
        {
            // Everything below runs inside one try, so a null activity, a null service result or a
            // failure in the service call all end in the catch, which clears isBusy and shows the
            // error.
            try
            {
                // The new header object and the new activity collection created here are replaced
                // by references to the view model's own objects just below. The stamps that follow
                // therefore change the bound row and activity in place, not copies.
                ObservableCollection<dbmlPaymentProcess> objdbmlpaymentprocess = new ObservableCollection<dbmlPaymentProcess>();
                dbmlPaymentProcess objdbmlPaymentProcessData = new dbmlPaymentProcess();
                returndbmlPaymentProcess objReturndbmlPaymentProcess = new returndbmlPaymentProcess();
                ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityViewData = new ObservableCollection<dbmlWorkFlowActivityView>();

                // objdbmlPaymentProcessData now points to the same object as rowPaymentProcess.
                // UpdateId and UpdateDate are written onto the bound header row itself and stay
                // there even if the save fails.
                objdbmlPaymentProcessData = rowPaymentProcess;
                objdbmlPaymentProcessData.UpdateId = SecurityInfoClient.UserId;
                objdbmlPaymentProcessData.UpdateDate = DateTime.Now;


                objdbmlWorkFlowActivityViewData = objdbmlWorkFlowActivityView;
                // Each FirstOrDefault call returns the first activity. If the collection is empty
                // it returns null, and the property assignment throws a NullReferenceException
                // that the catch reports. WorkFlowActivityId and AuditId are set to 0, and the
                // activity is restamped with the current office, the current user, the edit
                // activity id and Active true before it is sent.
                objdbmlWorkFlowActivityViewData.FirstOrDefault().WorkFlowActivityId = 0;
                objdbmlWorkFlowActivityViewData.FirstOrDefault().AuditId = 0;
                objdbmlWorkFlowActivityViewData.FirstOrDefault().OfficeId = SecurityInfoClient.OfficeId;
                objdbmlWorkFlowActivityViewData.FirstOrDefault().ActivityPropId = CommonHardCodeFunctions.GetEditActivityId();
                objdbmlWorkFlowActivityViewData.FirstOrDefault().Active = true;
                objdbmlWorkFlowActivityViewData.FirstOrDefault().UserId = SecurityInfoClient.UserId;

                //prepare PaymentProcessOrderReference from Detail table
                PreparePOSummary(listPaymentProcessDetail);

                // PreparePOSummary has just appended the grouped totals to
                // listPaymentProcessOrderReference. When the reference view holds any rows, that
                // field is replaced by a new collection copied from the view, so the grouped rows
                // are sent only when the view is empty. Example: with three view rows, the request
                // carries exactly those three rows and none of the totals.
                if (listPaymentProcessOrderReferenceView.Count > 0)
                {
                    listPaymentProcessOrderReference = new ObservableCollection<dbmlPaymentProcessOrderReference>();

                    // Each view row yields one entity row in the same order, copied field by
                    // field. The copy covers the amounts, the order and authority numbers, the
                    // dates, the payment mode and the account details.
                    foreach (dbmlPaymentProcessOrderReferenceView row in listPaymentProcessOrderReferenceView)
                    {
                        listPaymentProcessOrderReference.Add(new dbmlPaymentProcessOrderReference()
                        {
                            SrNo = row.SrNo,
                            GroupId = row.GroupId,
                            CommodityId = row.CommodityId,
                            CategoryMCId = row.CategoryMCId,
                            Month = row.Month,
                            PraposalAmount = row.PraposalAmount,
                            PaymentAmount = row.PaymentAmount,
                            AdjustmentAmount = row.AdjustmentAmount,
                            OrderNo = row.OrderNo,
                            OrderDate = row.OrderDate,
                            AuthorityOrderNo = row.AuthorityOrderNo,
                            PaymentDate = row.PaymentDate,
                            PaymentModePropId = row.PaymentModePropId,
                            PaymentRefNo = row.PaymentRefNo,
                            AccountName = row.AccountName,
                            AccountNo = row.AccountNo,
                            PaymentRemark = row.PaymentRemark
                        });
                    }
                }
                // The service request takes the header as a collection, so the single edited row
                // is wrapped in a one-item list.
                objdbmlpaymentprocess.Add(objdbmlPaymentProcessData);

                objReturndbmlPaymentProcess.objdbmlPaymentProcess = objdbmlpaymentprocess;
                // The detail and reference lists go into the request as the same collection
                // objects the view model holds, not as copies.
                objReturndbmlPaymentProcess.objdbmlPaymentProcessDetail = listPaymentProcessDetail;
                objReturndbmlPaymentProcess.objdbmlPaymentProcessOrderReference = listPaymentProcessOrderReference;
                objReturndbmlPaymentProcess.objdbmlWorkFlowActivityView = objdbmlWorkFlowActivityViewData;
            // isBusy is raised just before the call. In this method it is lowered only on the
            // failure and exception paths; the success branch leaves it set.
            isBusy = true;

                // The result is read straight from the call's return value. If the returned object
                // or its objdbmlStatus is null, reading StatusId throws and the catch reports it.
                returndbmlPaymentProcess returnObj = AgentCommodity.PaymentProcessEdit(objReturndbmlPaymentProcess);

                // A StatusId of 1 is treated as success. Any other value shows the service's
                // Status text as an error and leaves the screen as it is.
                if (returnObj.objdbmlStatus.StatusId == 1)
                {
                    // The button control is switched to its "save" action set first. The reload is
                    // handed PaymentProcessGetByPaymentProcessIdCompleted as its completion
                    // callback, so the success message can appear before the refreshed data
                    // arrives.
                    objucButtonControl.EnableDisableActions("save");
                    AgentCommodity.PaymentProcessGetByPaymentProcessId(intPkPaymentProcessId, PaymentProcessGetByPaymentProcessIdCompleted);
                    commonStatic.MessageBoxInformation("Data Saved Successfully!");
                }
                else
                {
                isBusy = false;

                    commonStatic.MessageBoxError(returnObj.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                isBusy = false;

                // The error report passes the assembly name, the declaring class name, the method
                // name and the exception message. The exception is not rethrown, so the caller
                // carries on.
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name,
                                                              System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                                                              System.Reflection.MethodBase.GetCurrentMethod().Name,
                                                              ex.Message.ToString());
            }
        }

        /// <summary>
        /// Groups the detail rows by GroupId and CommodityId and appends one order-reference row
        /// per group, holding the summed proposal, payment and adjustment amounts. It writes into
        /// the listPaymentProcessOrderReference field rather than returning a list, so whatever
        /// that field already held stays in front of the new rows.
        /// </summary>
        private void PreparePOSummary(ObservableCollection<dbmlPaymentProcessDetail> listPaymentProcessDetail)
        {
            try
            {
                // A null or empty detail list adds nothing and leaves the field untouched.
                if (listPaymentProcessDetail != null)
                {
                    if (listPaymentProcessDetail.Count > 0)
                    {
                        // Example: details (GroupId 3, CommodityId 7, PaymentAmount 100) and (3,
                        // 7, 50) plus (4, 7, 20) give two groups, with payment totals 150 for (3,
                        // 7) and 20 for (4, 7). Proposal and adjustment amounts are summed the
                        // same way within each group.
                        var objTest = from p in listPaymentProcessDetail
                                      group p by new { p.GroupId, p.CommodityId } into g
                                      select new
                                      {
                                          g.Key.CommodityId,
                                          g.Key.GroupId,
                                          PraposalAmount = g.Sum(p => p.PraposalAmount),
                                          PaymentAmount = g.Sum(p => p.PaymentAmount),
                                          AdjustmentAmount = g.Sum(p => p.AdjustmentAmount)
                                      };


                        foreach (var temp in objTest)
                        {
                            dbmlPaymentProcessOrderReference objPaymentProcessOrderReference = new dbmlPaymentProcessOrderReference();

                            // GroupId is read through .Value, so a group whose GroupId is null
                            // throws InvalidOperationException. Groups handled before that one
                            // stay in the list. SrNo, Month, order numbers, dates and account
                            // fields keep their default values on these summary rows.
                            objPaymentProcessOrderReference.GroupId = temp.GroupId.Value;
                            objPaymentProcessOrderReference.CommodityId = temp.CommodityId;
                            objPaymentProcessOrderReference.PraposalAmount = temp.PraposalAmount;
                            objPaymentProcessOrderReference.PaymentAmount = temp.PaymentAmount;
                            objPaymentProcessOrderReference.AdjustmentAmount = temp.AdjustmentAmount;

                            // If the field is null, this Add throws a NullReferenceException,
                            // which is caught below.
                            listPaymentProcessOrderReference.Add(objPaymentProcessOrderReference);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are shown here and swallowed, so EditHeader continues and sends whatever
                // the reference field holds at that point.
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name,
                                                               System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                                                               System.Reflection.MethodBase.GetCurrentMethod().Name,
                                                               ex.Message.ToString());
            }
        }

        /// <summary>
        /// Saves the payment-order part with the same request shape and service call as EditHeader,
        /// but without running PreparePOSummary and without raising isBusy before the call. On
        /// success it starts the reload and clears btnPOEdit.
        /// </summary>
        private void EditPaymentOrder()
        {
            try
            {
                ObservableCollection<dbmlPaymentProcess> objdbmlpaymentprocess = new ObservableCollection<dbmlPaymentProcess>();
                dbmlPaymentProcess objdbmlPaymentProcessData = new dbmlPaymentProcess();
                returndbmlPaymentProcess objReturndbmlPaymentProcess = new returndbmlPaymentProcess();
                returndbmlPaymentProcessOrderReference objReturndbmlPaymentProcessOrderReference = new returndbmlPaymentProcessOrderReference();
                ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityViewData = new ObservableCollection<dbmlWorkFlowActivityView>();

                // As in the header save, the user and time stamps go onto the bound
                // rowPaymentProcess object itself.
                objdbmlPaymentProcessData = rowPaymentProcess;
                objdbmlPaymentProcessData.UpdateId = SecurityInfoClient.UserId;
                objdbmlPaymentProcessData.UpdateDate = DateTime.Now;


                objdbmlWorkFlowActivityViewData = objdbmlWorkFlowActivityView;
                // An empty activity collection makes FirstOrDefault return null, and the first
                // assignment throws into the catch below.
                objdbmlWorkFlowActivityViewData.FirstOrDefault().WorkFlowActivityId = 0;
                objdbmlWorkFlowActivityViewData.FirstOrDefault().AuditId = 0;
                objdbmlWorkFlowActivityViewData.FirstOrDefault().OfficeId = SecurityInfoClient.OfficeId;
                objdbmlWorkFlowActivityViewData.FirstOrDefault().ActivityPropId = CommonHardCodeFunctions.GetEditActivityId();
                objdbmlWorkFlowActivityViewData.FirstOrDefault().Active = true;
                objdbmlWorkFlowActivityViewData.FirstOrDefault().UserId = SecurityInfoClient.UserId;

                // With an empty reference view, listPaymentProcessOrderReference is sent as it
                // currently stands instead of being rebuilt.
                if (listPaymentProcessOrderReferenceView.Count > 0)
                {
                    listPaymentProcessOrderReference = new ObservableCollection<dbmlPaymentProcessOrderReference>();

                    foreach (dbmlPaymentProcessOrderReferenceView row in listPaymentProcessOrderReferenceView)
                    {
                        listPaymentProcessOrderReference.Add(new dbmlPaymentProcessOrderReference()
                        {
                            SrNo = row.SrNo,
                            GroupId = row.GroupId,
                            CommodityId = row.CommodityId,
                            CategoryMCId = row.CategoryMCId,
                            Month = row.Month,
                            PraposalAmount = row.PraposalAmount,
                            PaymentAmount = row.PaymentAmount,
                            AdjustmentAmount = row.AdjustmentAmount,
                            OrderNo = row.OrderNo,
                            OrderDate = row.OrderDate,
                            AuthorityOrderNo = row.AuthorityOrderNo,
                            PaymentDate = row.PaymentDate,
                            PaymentModePropId = row.PaymentModePropId,
                            PaymentRefNo = row.PaymentRefNo,
                            AccountName = row.AccountName,
                            AccountNo = row.AccountNo,
                            PaymentRemark = row.PaymentRemark
                        });
                    }
                }

                objdbmlpaymentprocess.Add(objdbmlPaymentProcessData);

                objReturndbmlPaymentProcess.objdbmlPaymentProcess = objdbmlpaymentprocess;
                objReturndbmlPaymentProcess.objdbmlPaymentProcessDetail = listPaymentProcessDetail;
                objReturndbmlPaymentProcess.objdbmlPaymentProcessOrderReference = listPaymentProcessOrderReference;
                objReturndbmlPaymentProcess.objdbmlWorkFlowActivityView = objdbmlWorkFlowActivityViewData;


                // The same PaymentProcessEdit call as the header save, so the header, details,
                // references and activity are all submitted together.
                returndbmlPaymentProcess returnObj = AgentCommodity.PaymentProcessEdit(objReturndbmlPaymentProcess);

                if (returnObj.objdbmlStatus.StatusId == 1)
                {
                    AgentCommodity.PaymentProcessGetByPaymentProcessId(intPkPaymentProcessId, PaymentProcessGetByPaymentProcessIdCompleted);
                    // btnPOEdit is cleared only after a successful save; on failure the
                    // payment-order edit state is kept so the user can retry.
                    btnPOEdit = false;
                    commonStatic.MessageBoxInformation("Data Saved Successfully!");
                }
                else
                {
                // Lowers isBusy even though this method never raised it, which leaves the flag off
                // after a failed save.
                isBusy = false;
                    commonStatic.MessageBoxError(returnObj.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                isBusy = false;
                // Reported with the same assembly, class and method details as the other saves;
                // the exception is not rethrown.
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name,
                                                              System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                                                              System.Reflection.MethodBase.GetCurrentMethod().Name,
                                                              ex.Message.ToString());
            }
        }

        /// <summary>
        /// Saves the payment-reference part. It builds the same request as the other two saves and
        /// raises isBusy before the call. On success it turns off every payment-reference editing
        /// control and re-enables only the Edit button.
        /// </summary>
        private void EditPaymentReference()
        {
            try
            {
                ObservableCollection<dbmlPaymentProcess> objdbmlpaymentprocess = new ObservableCollection<dbmlPaymentProcess>();
                dbmlPaymentProcess objdbmlPaymentProcessData = new dbmlPaymentProcess();
                returndbmlPaymentProcess objReturndbmlPaymentProcess = new returndbmlPaymentProcess();
                ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityViewData = new ObservableCollection<dbmlWorkFlowActivityView>();

                // The stamps again land directly on the bound header row.
                objdbmlPaymentProcessData = rowPaymentProcess;
                objdbmlPaymentProcessData.UpdateId = SecurityInfoClient.UserId;
                objdbmlPaymentProcessData.UpdateDate = DateTime.Now;

                objdbmlWorkFlowActivityViewData = objdbmlWorkFlowActivityView;
                // Requires at least one activity; an empty collection throws here and is reported
                // by the catch.
                objdbmlWorkFlowActivityViewData.FirstOrDefault().WorkFlowActivityId = 0;
                objdbmlWorkFlowActivityViewData.FirstOrDefault().AuditId = 0;
                objdbmlWorkFlowActivityViewData.FirstOrDefault().OfficeId = SecurityInfoClient.OfficeId;
                objdbmlWorkFlowActivityViewData.FirstOrDefault().ActivityPropId = CommonHardCodeFunctions.GetEditActivityId();
                objdbmlWorkFlowActivityViewData.FirstOrDefault().Active = true;
                objdbmlWorkFlowActivityViewData.FirstOrDefault().UserId = SecurityInfoClient.UserId;


                // The reference rows are rebuilt from the view, which is where the
                // payment-reference grid's edits are sent from.
                if (listPaymentProcessOrderReferenceView.Count > 0)
                {
                    listPaymentProcessOrderReference = new ObservableCollection<dbmlPaymentProcessOrderReference>();

                    foreach (dbmlPaymentProcessOrderReferenceView row in listPaymentProcessOrderReferenceView)
                    {
                        listPaymentProcessOrderReference.Add(new dbmlPaymentProcessOrderReference()
                        {
                            SrNo = row.SrNo,
                            GroupId = row.GroupId,
                            CommodityId = row.CommodityId,
                            CategoryMCId = row.CategoryMCId,
                            Month = row.Month,
                            PraposalAmount = row.PraposalAmount,
                            PaymentAmount = row.PaymentAmount,
                            AdjustmentAmount = row.AdjustmentAmount,
                            OrderNo = row.OrderNo,
                            OrderDate = row.OrderDate,
                            AuthorityOrderNo = row.AuthorityOrderNo,
                            PaymentDate = row.PaymentDate,
                            PaymentModePropId = row.PaymentModePropId,
                            PaymentRefNo = row.PaymentRefNo,
                            AccountName = row.AccountName,
                            AccountNo = row.AccountNo,
                            PaymentRemark = row.PaymentRemark
                        });
                    }
                }

                objdbmlpaymentprocess.Add(objdbmlPaymentProcessData);

                objReturndbmlPaymentProcess.objdbmlPaymentProcess = objdbmlpaymentprocess;
                objReturndbmlPaymentProcess.objdbmlPaymentProcessDetail = listPaymentProcessDetail;
                objReturndbmlPaymentProcess.objdbmlPaymentProcessOrderReference = listPaymentProcessOrderReference;
                objReturndbmlPaymentProcess.objdbmlWorkFlowActivityView = objdbmlWorkFlowActivityViewData;

                // Raised just before the call and lowered in this method only on failure or
                // exception.
                isBusy = true;

                returndbmlPaymentProcess returnObj = AgentCommodity.PaymentProcessEdit(objReturndbmlPaymentProcess);

                // StatusId 1 is success; any other value shows the service's Status message.
                if (returnObj.objdbmlStatus.StatusId == 1)
                {
                    AgentCommodity.PaymentProcessGetByPaymentProcessId(intPkPaymentProcessId, PaymentProcessGetByPaymentProcessIdCompleted);

                    // Leaves edit mode for payment references: grid editing off, Edit enabled,
                    // Save and Cancel disabled, and the reference controls disabled.
                    AllowEditingPayRef = false;
                    IsEnabledBtnEditPayRef = true;
                    IsEnabledBtnSavePayRef = false;
                    IsEnabledBtnCancelPayRef = false;
                    EnableControlPRef = false;

                    btnPOREdit = false;
                    commonStatic.MessageBoxInformation("Data Saved Successfully!");

                }
                else
                {
                // On failure the reference editing controls keep their state, so the user's
                // unsaved edits stay on screen.
                isBusy = false;

                    commonStatic.MessageBoxError(returnObj.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                isBusy = false;
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name,
                                                              System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                                                              System.Reflection.MethodBase.GetCurrentMethod().Name,
                                                              ex.Message.ToString());
            }
        }

        /// <summary>
        /// Recomputes edit rights after a workflow status change. It first resets the order and
        /// reference sections to read-only, then grants access by activity owner, status, business
        /// process and element links. A final pass keyed on the workflow type and the button
        /// control's IsBaseEdit flag can grant or revoke again.
        /// </summary>
        private void SetRightsAfterChangeStatus()
        {
            try
            {
                dbmlWorkFlow objWF;

                // Finds the workflow whose WorkFlowId matches the first activity's. If none
                // matches, objWF is null and reading PropertyId further down throws.
                objWF = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault();

                // Everything starts disabled so that each branch below only has to switch on what
                // it allows.
                DisablePaymentOrderReference();
                IsPaymentOrderWF = false;
                IsPaymentReferenceWF = false;

                // Three cases by activity owner: the current user, UserId 0, or any other user.
                // Only the first can unlock the editing sections.
                if (objdbmlWorkFlowActivityView.FirstOrDefault().UserId == SecurityInfoClient.UserId)
                {
                    // An open status allows element-based editing, a hold status gets its own
                    // button set, and any other status only allows submit.
                    if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetOpenStatus())
                    {
                        // The business process decides which set of element ids is checked; both
                        // sets follow the same header, order, reference pattern.
                        if (intBusinessProcessId == (int)BusinessProcess.PaymentProcess)
                        {
                            //Condition for Payment Order Header Details
                            if (objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetPayMentProcessHeaderElementId()).ToList().Count > 0)
                            {
                                // A link to the header element only enables attachments here; the
                                // header fields themselves are not changed by this method.
                                objucAttachment.EnabledControl = true;
                            }

                            //Condition for Payment Order Details
                            if (objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetPaymentOrderElementId()).ToList().Count > 0)
                            {
                                // TabControlMainIndex selects the payment-order tab. The reference
                                // check runs after this one, so when both elements are linked the
                                // reference tab (index 2) is the one left selected.
                                TabControlMainIndex = 1;
                                IsPaymentOrderWF = true;
                                IsEnabledBtnEditPO = true;
                            }

                            //Condition for Payment Reference Details
                            if (objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetPaymentReferenceElementId()).ToList().Count > 0)
                            {
                                TabControlMainIndex = 2;
                                IsPaymentReferenceWF = true;
                                IsEnabledBtnEditPayRef = true;
                            }
                        }
                        else if (intBusinessProcessId == (int)BusinessProcess.PaymentProcessAnnapurnaWelfare)
                        {
                            //Condition for Payment Order Header Details
                            if (objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetPayMentProcessAnnapurnaWelfareHeaderElementId()).ToList().Count > 0)
                            {
                                // Same header rule as above, using the welfare process's header
                                // element id.
                                objucAttachment.EnabledControl = true;
                            }

                            //Condition for Payment Order Details
                            if (objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetPayMentProcessAnnapurnaWelfarePaymentOrderElementId()).ToList().Count > 0)
                            {
                                // Same order rule as above; a linked reference element below again
                                // overrides the tab choice.
                                TabControlMainIndex = 1;
                                IsPaymentOrderWF = true;
                                IsEnabledBtnEditPO = true;
                            }

                            //Condition for Payment Reference Details
                            if (objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetPayMentProcessAnnapurnaWelfarePaymentRefElementId()).ToList().Count > 0)
                            {
                                TabControlMainIndex = 2;
                                IsPaymentReferenceWF = true;
                                IsEnabledBtnEditPayRef = true;
                            }
                        }
                        // The "Acceptsearch" button set is applied for any open-status activity
                        // owned by the user, even when the business process matches neither branch
                        // above.
                        objucButtonControl.EnableDisableActions("Acceptsearch");
                    
                    }
                    else if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetHoldStatus())
                    {
                        // A held activity owned by the user gets the hold button set, and no
                        // editing sections are unlocked.
                        objucButtonControl.EnableDisableActions("holdchangestatus");
                    }
                    else
                    {
                        // Any other status owned by the user only gets the submit button set.
                        objucButtonControl.EnableDisableActions("submitsearch");
                    }
                }
                else if (objdbmlWorkFlowActivityView.FirstOrDefault().UserId == 0)
                {
                    //All elements are disabled as this is only a WorkFlowStatus Update
                    objucButtonControl.EnableDisableActions("Pendingsearch");
                }
                else
                {
                    //All elements are disabled as another user is trying to Edit it
                    objucButtonControl.EnableDisableActions("Othersearch");
                }

                // IsBaseEdit is read after the EnableDisableActions call above. This pass sets
                // attachments on or off unconditionally, overriding the header-element result.
                // Example: an open activity with a linked order element enables Edit PO above, but
                // if IsBaseEdit is false and the workflow is the payment-order type, Edit PO is
                // switched off again here.
                if (objucButtonControl.IsBaseEdit)
                {
                    objucAttachment.EnabledControl = true;

                    // The two workflow types are checked separately, and each touches only its own
                    // section's flags. A workflow of neither type leaves both sections as set
                    // above.
                    if (objWF.PropertyId == CommonHardCodeFunctions.GetPaymentOrderWorkFlowTypeId())
                    {
                        //Payment Order
                        IsEnabledBtnEditPO = true;
                        IsPaymentOrderWF = true;
                    }

                    if (objWF.PropertyId == CommonHardCodeFunctions.GetPaymentWorkFlowTypeId())
                    {
                        //Payment Reference
                        IsPaymentReferenceWF = true;
                        IsEnabledBtnEditPayRef = true;
                    }

                }
                else
                {
                    objucAttachment.EnabledControl = false;

                    // Revokes only the section matching the workflow type; the other section keeps
                    // whatever the element checks granted.
                    if (objWF.PropertyId == CommonHardCodeFunctions.GetPaymentOrderWorkFlowTypeId())
                    {
                        //Payment Order
                        IsPaymentOrderWF = false;
                        IsEnabledBtnEditPO = false;
                    }

                    if (objWF.PropertyId == CommonHardCodeFunctions.GetPaymentWorkFlowTypeId())
                    {
                        //Payment Reference
                        IsPaymentReferenceWF = false;
                        IsEnabledBtnEditPayRef = false;
                    }
                }
            }
            catch (Exception)
            {
                
                // The catch rethrows with a bare throw, which keeps the original stack trace.
                // Unlike the save methods, this method leaves error reporting to its caller.
                throw;
            }
        }

        /// <summary>
        /// Returns true when the add-mode element links include either the payment-process header
        /// element or the welfare header element, and false when the list is null or holds neither.
        /// </summary>
        private bool IsRightsForAdd()
        {
            bool result = false;

            // The null check comes first, so a null list short-circuits to false instead of
            // throwing.
            if (objdbmlBPWFElementLinkViewForAdd != null && objdbmlBPWFElementLinkViewForAdd.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetPayMentProcessHeaderElementId()).ToList().Count > 0)
            {
                result = true;
            }

            // This second check can only switch the result on, so one matching header element is
            // enough. No other element ids are considered for adding.
            if(objdbmlBPWFElementLinkViewForAdd != null && objdbmlBPWFElementLinkViewForAdd.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetPayMentProcessAnnapurnaWelfareHeaderElementId()).ToList().Count > 0)
            {
                result = true;
            }

            return result;
        }
        #endregion// end Functions

    }// end class
}//end namespace
