/*
 * Loads a release order returned by a search into the view model, checks header fields and
 * quantities, and saves new or edited release orders through AgentCommodity. SetSearchedDocument
 * first calls ClearAll so the working row and lists are new instances, fills them from
 * objreturndbmlReleaseOrder, then fills the global and temp copies from those working fields.
 * InsertHeader and EditHeader both wrap rowReleaseOrder and the detail lists in a
 * returndbmlReleaseOrder and send it only when CheckQty passes on the per-indent totals. On a
 * status of 1 they request the order again by id. SetSearchedDocument and
 * SetRightsAfterChangeStatus pick the button action set from the first workflow activity row.
 */
#region using directives

using System;
using System.Data.Services.Client;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Resources;
using GalaSoft.MvvmLight;
using System.Windows.Controls;

using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using Microsoft.Practices.Prism.Regions;

using Common;
using Common.SmartePDSService;
using CommodityModule.ChildWindow;
using Common.CustomControls;
using Common.ServiceAgent.CommodityWCFAgent;

#endregion

namespace CommodityModule.ViewModels {
    #region NewReleaseOrderViewModel Class

    public partial class NewReleaseOrderViewModel : Common.VMbase, IConfirmNavigationRequest, INavigationAware {

        #region Procedure

        #region SetSearchedDocument

        /// <summary>
        /// set all view /datasource via searched document to selected document
        /// </summary>
        private void SetSearchedDocument()
        {

            // Errors here are not shown to the user; the catch rethrows them to the caller, unlike
            // ClearAll, InsertHeader and EditHeader, which report them in a message box.
            try
            {
                // clear everything
                ClearAll();

                // The pre-load flag is only switched off here, never on, so a searched document
                // always leaves it false.
                if (IsLoadPreData)
                {
                    IsLoadPreData = false;
                }

                // Both header modes are cleared so a loaded document opens read-only; detail
                // editing, indent selection and the general controls are disabled below as well.
                IsAddHeader = false;
                IsEditHeader = false;

                AllowEditingReleaseOrderDetail = false;
                EnablebtnSelectIndent = false;

                EnableControl = false;

                // The first header row supplies the key, which is then used for the workflow
                // control, the attachment lookup and later by EditHeader to request the saved
                // order again. An empty objdbmlROList makes FirstOrDefault return null and this
                // line throws, which the catch passes on.
                intPkReleaseOrderId = objreturndbmlReleaseOrder.objdbmlROList.FirstOrDefault().ReleaseOrderId;
                // ClearAll has just replaced these targets with new instances, so they start empty
                // before the search result is copied into them.
                GeneralColl<dbmlReleaseOrder>.CopyObject(objreturndbmlReleaseOrder.objdbmlROList.FirstOrDefault(), rowReleaseOrder);
                GeneralColl<dbmlReleaseOrderDetail>.CopyCollection(objreturndbmlReleaseOrder.objdbmlRODetailList, listReleaseOrderDetail);
                GeneralColl<dbmlReleaseOrderMonthlyDetail>.CopyCollection(objreturndbmlReleaseOrder.objdbmlROMonDetailList, listReleaseOrderMonthlyDetail);
                // The global copies are taken from the working fields rather than from the search
                // result, so they start out matching what the view shows.
                GeneralColl<dbmlReleaseOrder>.CopyObject(rowReleaseOrder, rowGlobalReleaseOrder);
                GeneralColl<dbmlReleaseOrderDetail>.CopyCollection(listReleaseOrderDetail, listGlobalReleaseOrderDetail);
                GeneralColl<dbmlReleaseOrderMonthlyDetail>.CopyCollection(listReleaseOrderMonthlyDetail, listGlobalReleaseOrderMonthlyDetail);

                // listTempReleaseOrderMonthlyDetail is not replaced by ClearAll, so it gets the
                // monthly rows without a new instance being created first.
                GeneralColl<dbmlReleaseOrderMonthlyDetail>.CopyCollection(listReleaseOrderMonthlyDetail, listTempReleaseOrderMonthlyDetail);

                // The activity list is shared by reference with the search result; EditHeader
                // later changes its first row in place.
                objdbmlWorkFlowActivityView = objreturndbmlReleaseOrder.objdbmlWorkFlowActivityView;

                // The workflow control is keyed by business process and document id and given the
                // workflow, status and user of the first activity row, the same row that decides
                // the button rights below.
                objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId, intPkReleaseOrderId, objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId, objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId, objdbmlWorkFlowActivityView.FirstOrDefault().UserId);

                objucAttachment.DocId = intPkReleaseOrderId;
                // Attachments are looked up by the same business process and document id pair the
                // workflow control uses.
                objucAttachment.GetDocumentsByBPIdDocId(intBusinessProcessId, intPkReleaseOrderId);

                objucTrack.DSQueryTrack = null;

                //view details need to be filled here
                dbmlWorkFlow rowWorkflow = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault();
                // Three cases: the activity belongs to the logged-in user, a UserId of 0 gives
                // "Pendingsearch", and any other user gives "Othersearch". Only the owner branch
                // looks at the status.
                if (objdbmlWorkFlowActivityView.FirstOrDefault().UserId == SecurityInfoClient.UserId)
                {
                    if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetOpenStatus())
                    {
                        // Each business process id here is matched with its own header element id
                        // in objdbmlBPWFElementLinkView; the attachment control is switched on
                        // only when that element is linked, and it is never switched off in this
                        // method, so an earlier true value stays.
                        if (intBusinessProcessId == 1097)
                        {
                            if (objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetReleaseOrderManifestoHeaderElementId()).ToList().Count > 0)
                            {
                                objucAttachment.EnabledControl = true;
                            }
                        }

                        if (intBusinessProcessId == 1226)
                        {
                            if (objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetReleaseOrderAnnapurnaWelfareHeaderElementId()).ToList().Count > 0)
                            {
                                objucAttachment.EnabledControl = true;
                            }
                        }

                        if (intBusinessProcessId == 1100)
                        {
                            if (objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetReleaseOrderMDMICDSHeaderElementId()).ToList().Count > 0)
                            {
                                objucAttachment.EnabledControl = true;
                            }
                        }

                        // Open status uses "Acceptsearch", hold status "holdchangestatus", and
                        // every other status "submitsearch".
                        objucButtonControl.EnableDisableActions("Acceptsearch");
                    }
                    else if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetHoldStatus())
                    {
                        objucButtonControl.EnableDisableActions("holdchangestatus");
                    }
                    else
                    {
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

        #endregion

        #region ClearAll
        
        /// <summary>
        /// clear all
        /// </summary>
        private void ClearAll()
        {

            try
            {
                // Every working and global field gets a new instance, so the previous document's
                // header, details and monthly details are dropped rather than cleared in place.
                rowReleaseOrder = new dbmlReleaseOrder();
                listReleaseOrderDetail = new ObservableCollection<dbmlReleaseOrderDetail>();

                rowGlobalReleaseOrder = new dbmlReleaseOrder();
                listGlobalReleaseOrderDetail = new ObservableCollection<dbmlReleaseOrderDetail>();

                // The selected detail row is reset too, so no row from the previous document stays
                // selected.
                rowReleaseOrderDetail = new dbmlReleaseOrderDetail();

                listReleaseOrderMonthlyDetail = new ObservableCollection<dbmlReleaseOrderMonthlyDetail>();
                listGlobalReleaseOrderMonthlyDetail = new ObservableCollection<dbmlReleaseOrderMonthlyDetail>();
                

                // Of the other views, only the attachment list and the track data source are reset
                // here.
                objucAttachment.ClearDocuments();
                objucTrack.DSQueryTrack = null;

            }
            catch (Exception ex)
            {
                // Failures are reported in a message box with assembly, type and method names and
                // are not rethrown, so SetSearchedDocument continues after a failed clear.
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        #endregion       
        
        /// <summary>
        /// Exact decimal equality with no tolerance: 100 and 100.00 match, 100 and 99.999 do not.
        /// </summary>
        private bool CheckQty(decimal IndentQty, decimal ROQty)
        {
            bool blnReturn = true;

            if (IndentQty != ROQty)
            {
                blnReturn = false;
            }

            return blnReturn;
        }


        #region CheckValidate

        /// <summary>
        /// To Check Validation
        /// </summary>
        /// <returns></returns>
        private bool CheckValidate()
        {
            // Each missing field adds its own line to strPop so the user sees all problems in one
            // message box; the result is false when at least one line was added.
            bool bit = true;
            string strPop = string.Empty;
            try
            {
                // FileNo and RefReleaseOrderNo are tested only for null, while VendorId and
                // SchemeId also fail on 0.
                if (rowReleaseOrder.FileNo == null)
                {
                    strPop += "Please Enter File No. \n";
                }
                if (rowReleaseOrder.VendorId == null || rowReleaseOrder.VendorId == 0)
                {
                    strPop += "Please Select Vender \n";
                }
                if (rowReleaseOrder.SchemeId == null || rowReleaseOrder.SchemeId == 0)
                {
                    strPop += "Please Select Scheme \n";
                }
                if (rowReleaseOrder.FromMonth == null)
                {
                    strPop += "Please Select From Month \n";
                }
                if (rowReleaseOrder.ToMonth == null)
                {
                    strPop += "Please Select To Month \n";
                }
                if (rowReleaseOrder.RefReleaseOrderNo == null)
                {
                    strPop += "Please Enter Reference RO No. \n";
                }               

                // A null detail list adds no message; only an existing list with no rows does.
                if (listReleaseOrderDetail != null && listReleaseOrderDetail.Count == 0)
                {
                    strPop += "Fill Release Order detail. \n";
                }
                if (strPop != null && strPop != "")
                {
                    bit = false;
                    commonStatic.MessageBoxInformation(strPop);
                }
            }
            catch (Exception Ex)
            {
                // Any exception during the checks counts as failed validation and shows its
                // message.
                bit = false;
                commonStatic.MessageBoxInformation(Ex.Message);
            }

            return bit;
        }

        /// <summary>
        /// Checks only vendor, scheme and both months, the subset of CheckValidate without file
        /// number, reference number or detail rows, with the same single-message and exception
        /// handling.
        /// </summary>
        private bool CheckValidateFromToDate()
        {
            bool bit = true;
            string strPop = string.Empty;
            try
            {
                if (rowReleaseOrder.VendorId == null || rowReleaseOrder.VendorId ==0 )
                {
                    strPop += "Please Select Vender \n";
                }
                if (rowReleaseOrder.SchemeId == null || rowReleaseOrder.SchemeId ==0 )
                {
                    strPop += "Please Select Scheme \n";
                }
                if (rowReleaseOrder.FromMonth == null)
                {
                    strPop += "Please Select From Month \n";
                }
                if (rowReleaseOrder.ToMonth == null)
                {
                    strPop += "Please Select To Month \n";
                }
                if (strPop != null && strPop != "")
                {
                    bit = false;
                    commonStatic.MessageBoxInformation(strPop);
                }
            }
            catch (Exception Ex)
            {
                bit = false;
                commonStatic.MessageBoxInformation(Ex.Message);
            }

            return bit;
        }
        #endregion

        /// <summary>
        /// Saves rowReleaseOrder as a new order together with the current detail and monthly lists,
        /// after checking that net weight equals indent quantity.
        /// </summary>
        private void InsertHeader()
        {
            try
            {
                ObservableCollection<dbmlReleaseOrder> objdbmlReleaseOrder = new ObservableCollection<dbmlReleaseOrder>();
                // This local hides the field of the same name that SetSearchedDocument reads, so
                // an insert leaves that field unchanged.
                returndbmlReleaseOrder objreturndbmlReleaseOrder = new returndbmlReleaseOrder();

                // Id 0 and document number 0 are sent for a new order; on success the id returned
                // in objdbmlPKTable becomes intPkReleaseOrderId.
                rowReleaseOrder.ReleaseOrderId = 0;                
                rowReleaseOrder.BPId = intBusinessProcessId;
                rowReleaseOrder.OfficeId = SecurityInfoClient.OfficeId;
                rowReleaseOrder.DocumentNo = 0;
                // logged in user id 
                rowReleaseOrder.UpdateId = SecurityInfoClient.UserId;
                rowReleaseOrder.UpdateDate = DateTime.Now;
                rowReleaseOrder.CreateId = SecurityInfoClient.UserId;
                rowReleaseOrder.CreateDate = DateTime.Now;

                // The bound rowReleaseOrder itself is added, so the id, office and audit values
                // set above remain on it even if the insert fails.
                objdbmlReleaseOrder.Add(rowReleaseOrder);

                objreturndbmlReleaseOrder.objdbmlROList = objdbmlReleaseOrder;

                objreturndbmlReleaseOrder.objdbmlRODetailList = listReleaseOrderDetail;

                objreturndbmlReleaseOrder.objdbmlROMonDetailList = listReleaseOrderMonthlyDetail;

                // Every failure branch and the catch reset isBusy; the success branch leaves it
                // set in this method.
                isBusy = true;

                // With no detail rows the loop does not run, and indentQty and RONetWeightQty keep
                // whatever values these fields held from an earlier save.
                if (listReleaseOrderDetail != null && listReleaseOrderDetail.Count > 0)
                {
                    // Each pass overwrites both totals. After the loop they hold the sums for the
                    // last row's IndentId only: its Total Qty and its Net Weight. For example, rows
                    // for indent 7 of 40 and 60 with net weights 40 and 55 give 100 and 95.
                    foreach (var item in listReleaseOrderDetail)
                    {
                        indentQty = listReleaseOrderDetail.Where(b => b.IndentId == item.IndentId).Sum(b => Convert.ToDecimal(b.TotalQty));
                        RONetWeightQty = Convert.ToDecimal(listReleaseOrderDetail.Where(b => b.IndentId == item.IndentId).Sum(b => b.NetWeight));
                    }
                }

                // On a mismatch nothing is sent and the button set returns to "add" so the user
                // can correct the details.
                if (CheckQty(indentQty, RONetWeightQty))
                {
                    //call insert wcf
                    returndbmlReleaseOrder objretDbmlReleaseOrder = AgentCommodity.ReleaseOrderInsert(objreturndbmlReleaseOrder);
                    // StatusId 1 is taken as success; any other value shows the returned Status
                    // text as an error.
                    if (objretDbmlReleaseOrder.objdbmlStatus.StatusId == 1)
                    {
                        // Leaving both header modes marks the order as saved before the "save"
                        // action set is applied.
                        IsAddHeader = false;
                        IsEditHeader = false;

                        objucButtonControl.EnableDisableActions("save");

                        // return intPkReleaseOrderId
                        intPkReleaseOrderId = objretDbmlReleaseOrder.objdbmlPKTable.PKTableId;
                        // calling get by id function                
                        AgentCommodity.ReleaseOrderGetByReleaseOrderId(intPkReleaseOrderId, ReleaseOrderGetByReleaseOrderIdCompleted);

                        // After the request for the saved order is started, the date-range search
                        // view is refreshed so the new order appears in its list.
                        objReleaseOrderManifestoSearchView.ReleaseOrderViewGetByFromDateToDate();
                        commonStatic.MessageBoxInformation("Data Saved Successfully!");

                    }
                    else
                    {
                        isBusy = false;
                        commonStatic.MessageBoxError(objretDbmlReleaseOrder.objdbmlStatus.Status);
                    }
                }
                else
                {
                    isBusy = false;
                    commonStatic.MessageBoxInformation("Difference in Release Order Net Weight  and Indent Quantity!");
                    objucButtonControl.EnableDisableActions("add");
                }

            }
            catch (Exception Ex)
            {
                isBusy = false;
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, Ex.Message.ToString());
            }
        }

        /// <summary>
        /// Sends the edited rowReleaseOrder with its detail lists and an edit activity, after the
        /// same per-indent quantity check as InsertHeader.
        /// </summary>
        private void EditHeader()
        {
            try
            {

                ObservableCollection<dbmlReleaseOrder> objdbmlReleaseOrder = new ObservableCollection<dbmlReleaseOrder>();
                // This new instance is replaced by rowReleaseOrder itself, so the update id and
                // date are written to the bound row.
                dbmlReleaseOrder objdbmlReleaseOrder1 = new dbmlReleaseOrder();

                returndbmlReleaseOrder objreturndbmlReleaseOrder = new returndbmlReleaseOrder();

                ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityView1 = new ObservableCollection<dbmlWorkFlowActivityView>();

                objdbmlReleaseOrder1 = rowReleaseOrder;
                objdbmlReleaseOrder1.UpdateId = SecurityInfoClient.UserId;
                objdbmlReleaseOrder1.UpdateDate = DateTime.Now;

                //adding Activity
                objdbmlWorkFlowActivityView1 = objdbmlWorkFlowActivityView;
                // objdbmlWorkFlowActivityView1 is the same collection as the field, so these
                // assignments change the shared first activity row in place; after an edit its
                // UserId is the current user, which is what SetRightsAfterChangeStatus reads. An
                // empty activity list makes FirstOrDefault return null and the catch reports the
                // error.
                objdbmlWorkFlowActivityView1.FirstOrDefault().WorkFlowActivityId = 0;
                objdbmlWorkFlowActivityView1.FirstOrDefault().AuditId = 0;
                objdbmlWorkFlowActivityView1.FirstOrDefault().OfficeId = SecurityInfoClient.OfficeId;
                objdbmlWorkFlowActivityView1.FirstOrDefault().ActivityPropId = CommonHardCodeFunctions.GetEditActivityId();
                objdbmlWorkFlowActivityView1.FirstOrDefault().Active = true;
                objdbmlWorkFlowActivityView1.FirstOrDefault().UserId = SecurityInfoClient.UserId;


                objdbmlReleaseOrder.Add(objdbmlReleaseOrder1);
                objreturndbmlReleaseOrder.objdbmlROList = objdbmlReleaseOrder;

                objreturndbmlReleaseOrder.objdbmlRODetailList = listReleaseOrderDetail;

                objreturndbmlReleaseOrder.objdbmlROMonDetailList = listReleaseOrderMonthlyDetail;

                objreturndbmlReleaseOrder.objdbmlWorkFlowActivityView = objdbmlWorkFlowActivityView1;

                isBusy = true;

                // Same per-indent totals as InsertHeader, with the same carry-over of earlier
                // values when the list is empty or null.
                if (listReleaseOrderDetail != null && listReleaseOrderDetail.Count > 0)
                {
                    foreach (var item in listReleaseOrderDetail)
                    {
                        indentQty = listReleaseOrderDetail.Where(b => b.IndentId == item.IndentId).Sum(b => Convert.ToDecimal(b.TotalQty));
                        RONetWeightQty = Convert.ToDecimal(listReleaseOrderDetail.Where(b => b.IndentId == item.IndentId).Sum(b => b.NetWeight));
                    }
                }

                //Check indentQty and Net weight Qty
                if (CheckQty(indentQty, RONetWeightQty))
                {
                    // The edit is sent only when CheckQty passes; a mismatch restores the "edit"
                    // action set instead.
                    returndbmlReleaseOrder objretDbmlReleaseOrder = AgentCommodity.ReleaseOrderEdit(objreturndbmlReleaseOrder);
                    if (objretDbmlReleaseOrder.objdbmlStatus.StatusId == 1)
                    {
                        // Unlike InsertHeader, the header mode flags are not changed on success
                        // here.
                        objucButtonControl.EnableDisableActions("save");
                        // Requests the order by the key already held, since no key is read from
                        // the edit result.
                        AgentCommodity.ReleaseOrderGetByReleaseOrderId(intPkReleaseOrderId, ReleaseOrderGetByReleaseOrderIdCompleted);

                        commonStatic.MessageBoxInformation("Data Saved Successfully!");
                    }
                    else
                    {
                        isBusy = false;
                        commonStatic.MessageBoxError(objretDbmlReleaseOrder.objdbmlStatus.Status);
                    }
                }
                else
                {
                    isBusy = false;
                    commonStatic.MessageBoxInformation("Difference in Release Order Net Weight and Indent Quantity!");
                    objucButtonControl.EnableDisableActions("edit");
                }
            }
            catch (Exception Ex)
            {
                isBusy = false;
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, Ex.Message.ToString());
            }
        }        

        #region Set Rights After Choose Status
        /// <summary>
        /// Set rights after choose 'Choosestatus'
        /// </summary>
        private void SetRightsAfterChangeStatus()
        {
            // Repeats the rights decision at the end of SetSearchedDocument without loading
            // anything, so it reflects whatever objdbmlWorkFlowActivityView holds now; keep the
            // two in step when the rules change.
            try
            {
                dbmlWorkFlow rowWorkflow = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault();
                if (objdbmlWorkFlowActivityView.FirstOrDefault().UserId == SecurityInfoClient.UserId)
                {
                    if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetOpenStatus())
                    {
                        if (intBusinessProcessId == 1097)
                        {
                            if (objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetReleaseOrderManifestoHeaderElementId()).ToList().Count > 0)
                            {
                                objucAttachment.EnabledControl = true;
                            }
                        }

                        if (intBusinessProcessId == 1226)
                        {
                            if (objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetReleaseOrderAnnapurnaWelfareHeaderElementId()).ToList().Count > 0)
                            {
                                objucAttachment.EnabledControl = true;
                            }
                        }

                        if (intBusinessProcessId == 1100)
                        {
                            if (objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetReleaseOrderMDMICDSHeaderElementId()).ToList().Count > 0)
                            {
                                objucAttachment.EnabledControl = true;
                            }
                        }

                        objucButtonControl.EnableDisableActions("Acceptsearch");
                    }
                    else if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetHoldStatus())
                    {
                        objucButtonControl.EnableDisableActions("holdchangestatus");
                    }
                    else
                    {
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
                // As in SetSearchedDocument, failures here reach the caller instead of a message
                // box.
                throw;
            }
        }       
        #endregion

        #endregion
    }

    #endregion

}
