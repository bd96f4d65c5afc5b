/*
 * Turns monthly release-order quantities into one summary row per godown and commodity, uppercases
 * typed file numbers, prepares the form for a new record, keeps the monthly-detail grid in step
 * with the focused detail row, and picks which workflow steps an action may move to. The
 * IsAddHeader and IsEditHeader flags, which AddSetting sets, decide whether the file-number
 * handler and Refresh_FocusedRowChange change anything. SetSavedDocument copies the workflow
 * activity of the returned release order into objdbmlWorkFlowActivityView, which BindWorkFlow then
 * compares against the workflow list to choose steps and a default WorkFlowId.
 */
namespace CommodityModule.ViewModels
{
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Reflection;
    using System.Windows.Controls;
    using System.Windows.Input;
    using Common;
    using Common.ServiceAgent.MasterWCFAgent;
    using Common.SmartePDSService;
    using DevExpress.Xpf.Editors;
    using DevExpress.Xpf.Grid;
    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;
    using Microsoft.Practices.Prism.Commands;
    using Microsoft.Practices.Prism.Regions;
    using Common.CustomControls;

    public partial class NewReleaseOrderViewModel :
        VMbase, IConfirmNavigationRequest, INavigationAware
    {
        #region METHODS

        /// <summary>
        /// Method to Prepare Summary of listReleaseOrderDetail collection
        /// </summary>
        private void PrepareReleaseOrderDetailSummary(ObservableCollection<dbmlReleaseOrderMonthlyDetail> listReleaseOrderMonthlyDetail)
        {
            try
            {
                // A null or empty input leaves listReleaseOrderDetail as it was, so an earlier
                // summary stays visible.
                if (listReleaseOrderMonthlyDetail != null && listReleaseOrderMonthlyDetail.Count > 0)
                {
                    var intSrno = 1;
                    // The summary list is replaced, not cleared, so every call rebuilds it from
                    // the monthly rows alone.
                    listReleaseOrderDetail = new ObservableCollection<dbmlReleaseOrderDetail>();
                    // Rows are grouped on the GodownId and CommodityId pair. For example, three
                    // monthly rows for godown 1 and commodity 5 with quantities 10, 20 and 5 give
                    // one group with TotalIndentQty 35.
                    var summary =
                        from p in listReleaseOrderMonthlyDetail
                        group p by new { p.GodownId, p.CommodityId } into g
                        select new
                        {
                            g.Key.GodownId,
                            g.Key.CommodityId,
                            TotalIndentQty = g.Sum(p => p.Quantity),
                        };
                    // Groups come out in the order their key first appears in the monthly list, so
                    // SrNo numbers them 1, 2, 3 in that order.
                    foreach (var item in summary)
                    {
                        // UOMId comes from the first monthly row of the group, and quantities in
                        // the group are summed whatever their units. NetWeight is set to the
                        // summed quantity while gross and tare weights start at zero.
                        listReleaseOrderDetail.Add(new dbmlReleaseOrderDetail
                        {
                            GodownId = item.GodownId,
                            CommodityId = item.CommodityId,
                            UOMId = listReleaseOrderMonthlyDetail.FirstOrDefault(p => p.GodownId == item.GodownId && p.CommodityId == item.CommodityId).UOMId,
                            TotalQty = item.TotalIndentQty,
                            GrossWeight = 0,
                            NetWeight = item.TotalIndentQty,
                            TareWeight = 0,
                            SrNo = intSrno++,
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                // Any error is reported through the message-box handler and not rethrown, so the
                // summary list may be left partly filled.
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion METHODS

        #region COMMANDS
        /// <summary>
        /// Add Command Interface
        /// </summary>
        public ICommand cmdAdd { get; private set; }

        /// <summary>
        /// Edit Command Interface
        /// </summary>
        public ICommand cmdEdit { get; private set; }

        /// <summary>
        /// Delete Command Interface
        /// </summary>
        public ICommand cmdDelete { get; private set; }

        /// <summary>
        /// Save Command Interface
        /// </summary>
        public ICommand cmdSave { get; private set; }

        /// <summary>
        /// Search Command Interface
        /// </summary>
        public ICommand cmdSearch { get; private set; }

        /// <summary>
        /// Cancel Command Interface
        /// </summary>
        public ICommand cmdCancel { get; private set; }

        /// <summary>
        /// Accept Command Interface
        /// </summary>
        public ICommand cmdAccept { get; private set; }

        /// <summary>
        /// cmdChangeStatus
        /// </summary>
        public ICommand cmdChangeStatus { get; private set; }

        /// <summary>
        /// Submit Command Interface
        /// </summary>
        public ICommand cmdSubmit { get; private set; }

        /// <summary>
        /// Close Command Interface
        /// </summary>
        public ICommand cmdClose { get; private set; }

        /// <summary>
        /// Close Page Command Interface
        /// </summary>
        public ICommand CloseCommand { get; private set; }

        /// <summary>
        /// Refresh Lookup Command
        /// </summary>
        public ICommand cmdRefreshlkp { get; private set; }

        /// <summary>
        /// Select Indent Command Interface
        /// </summary>
        public ICommand cmdSelectIndent { get; private set; }
        /// <summary>
        /// Select Indent Done Command Interface
        /// </summary>
        public ICommand cmdSelectIndentDone { get; private set; }

        /// <summary>
        /// GridControl Load Search Interface
        /// </summary>
        public RelayCommand<System.Windows.RoutedEventArgs> cmdGDLoadSearch { get; private set; }

        /// <summary>
        /// Property to implement Cell Value Change event of Editors
        /// </summary>
        public RelayCommand<EditorEventArgs> cmdHiddenEditor { get; private set; }

        /// <summary>
        /// Property to implement EditValueChanged event of Editors
        /// </summary>
        public RelayCommand<EditValueChangedEventArgs> cmdEditValueChanged { get; private set; }

        /// <summary>
        /// Property for cmdMouseDoubleClickSearch Event.
        /// </summary>
        public ICommand cmdMouseDoubleClickSearch { get; private set; }

        /// <summary>
        /// Property to implement EditValueChanged event of Editors
        /// </summary>
        public RelayCommand<EditValueChangedEventArgs> cmdEditValueChangedFileNo { get; private set; }

        /// <summary>
        /// Only acts while a record is being added or edited. A null value, a value that is not a
        /// string, or a blank string leaves FileNo unchanged.
        /// </summary>
        private void oncmdEditValueChangedFileNo(EditValueChangedEventArgs e)
        {
            try
            {
                if (this.IsAddHeader || this.IsEditHeader)
                {
                    if (e.NewValue == null)
                    {
                        return;
                    }
                    if (e.NewValue != null)
                    {
                        var value = e.NewValue as string;
                        //// converting into uppercase
                        if (!string.IsNullOrWhiteSpace(value))
                        {
                            // The typed value is stored in upper case, so "ab12" becomes "AB12" on
                            // rowReleaseOrder.
                            this.rowReleaseOrder.FileNo = value.ToUpper();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion COMMANDS

        #region CONTROL FUNCTIONS

        #region ADD RECORD
        /// <summary>
        /// Implements Add Button functionality.User can insert data when add button is clicked.
        /// </summary>
        private void AddSetting()
        {
            // ClearAll runs before the mode flags are set, so the cleared form is then put into
            // add mode with editing turned on and attachments turned off.
            ClearAll();
            this.objucButtonControl.EnableDisableActions("add");
            objucWorkFlow.SetWorkFlowByBPId(intBusinessProcessId);
            EnableControl = true;
            AllowEditingReleaseOrderDetail = true;
            this.objucAttachment.EnabledControl = false;
            IsAddHeader = true;
            IsEditHeader = false;

            //Set Grid Status
            blnGridStatus = true;

            //Enabled Indent Select Button.
            EnablebtnSelectIndent = true;

            //For Getting Default Value.
            objreturndbmlReleaseOrder = null;
            // The document date is taken from Agent.GetServerDate, not from the local clock.
            rowReleaseOrder.DocumentDate = Agent.GetServerDate();
            // The MvvmLight messenger delivers "txEditFileNo" only to recipients registered under
            // the token "NewGOIAllocationViewModel".
            Messenger.Default.Send("txEditFileNo", "NewGOIAllocationViewModel");
        }
        #endregion ADD RECORD

        /// <summary>
        /// Method to refresh the Focused Row change
        /// </summary>
        /// <param name="strdbmlListName">Name of Collection in important format.</param>
        private void Refresh_FocusedRowChange(string strdbmlListName)
        {
            // Any other collection name is ignored.
            if (strdbmlListName == "ReleaseOrderMonthlyDetail")
            {
                if (rowReleaseOrder != null && rowReleaseOrderDetail != null)
                {
                    // Picks the rows of listGlobalReleaseOrderMonthlyDetail that belong to the
                    // focused detail row, matched on ReleaseOrderDetailId, and passes them with
                    // listReleaseOrderMonthlyDetail to CopyCollection.
                    var listReleaseOrderMonthlyDetailCollection = new ObservableCollection<dbmlReleaseOrderMonthlyDetail>(listGlobalReleaseOrderMonthlyDetail.Where(t => t.ReleaseOrderDetailId == rowReleaseOrderDetail.ReleaseOrderDetailId));
                    GeneralColl<dbmlReleaseOrderMonthlyDetail>.CopyCollection(listReleaseOrderMonthlyDetailCollection, listReleaseOrderMonthlyDetail);
                    if (this.IsAddHeader || this.IsEditHeader)
                    {
                        // In add or edit mode a detail row is locked once it has monthly rows and
                        // stays editable only while it has none. Outside those modes it is always
                        // locked.
                        if (listReleaseOrderMonthlyDetail != null && listReleaseOrderMonthlyDetail.Count > 0)
                        {
                            this.AllowEditingReleaseOrderDetail = false;
                        }
                        else
                        {
                            this.AllowEditingReleaseOrderDetail = true;
                        }
                    }
                    else
                    {
                        this.AllowEditingReleaseOrderDetail = false;
                    }
                }
                else
                {
                    // With no focused row, a fresh empty list and editable details are set only in
                    // add or edit mode. Otherwise nothing changes.
                    if (this.IsAddHeader || this.IsEditHeader)
                    {
                        //// To prevent null reference exception
                        listReleaseOrderMonthlyDetail = new ObservableCollection<dbmlReleaseOrderMonthlyDetail>();
                        this.AllowEditingReleaseOrderDetail = true;
                    }
                }
            }
        }

        /// <summary>
        /// Method t Manage the FocusedColumn
        /// </summary>
        private void SetFocusedGridColumn(string strColumnFieldName)
        {
            // The column is looked up by its field name, and ShowEditor then opens the editor on
            // the current cell of that column.
            propGrd.CurrentColumn = propGrd.Columns[strColumnFieldName];
            propGrd.View.ShowEditor();
        }

        #region EDIT RECORD
        /// <summary>
        /// To make all controls enabled of release order form for accept operations
        /// </summary>
        private void SetSavedDocument()
        {
            try
            {
                // Attachments are enabled only when the business-process element links contain the
                // release-order header element id.
                if (this.objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetReleaseOrderManifestoHeaderElementId()).ToList().Count > 0)
                {
                    this.objucAttachment.EnabledControl = true;
                }

                this.objdbmlWorkFlowActivityView = objreturndbmlReleaseOrder.objdbmlWorkFlowActivityView;
                // Workflow id, status and user are all read from the first activity entry. An
                // empty activity list makes FirstOrDefault return null and the property access
                // throw.
                this.objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(this.intBusinessProcessId, this.intPkReleaseOrderId, this.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId, this.objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId, this.objdbmlWorkFlowActivityView.FirstOrDefault().UserId);
                this.objucButtonControl.EnableDisableActions("accept");
            }
            catch (Exception)
            {
                // The exception is rethrown unchanged with its stack trace, so the caller must
                // handle it.
                throw;
            }
        }
        #endregion EDIT RECORD

        #region Bind and Refresh WorkFlow
        /// <summary>
        /// Method to Bind WorkFlow
        /// </summary>
        private void BindWorkFlow()
        {
            // The step list stays disabled unless the action is a revert.
            EnabledWF = false;
            // With no action or an empty workflow list, dbmlLstWorkFlow and WorkFlowId keep their
            // earlier values.
            if (_ActionId.HasValue && objdbmlWorkFlow != null && objdbmlWorkFlow.Count > 0)
            {
                // Forward or approve while the current activity already sits on the
                // highest-sequence step offers only that same step. For example, with sequences 1,
                // 2 and 3 and the activity on step 3, the list holds only step 3. A null activity
                // view skips this branch.
                if ((_ActionId == CommonHardCodeFunctions.GetForwardStatus() ||
                    _ActionId == CommonHardCodeFunctions.GetApproveStatus()) &&
                    objdbmlWorkFlowActivityView != null &&
                    objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId == objdbmlWorkFlow.Where(itm => itm.Sequence == objdbmlWorkFlow.Max(seq => seq.Sequence).Value).FirstOrDefault().WorkFlowId)
                {

                    this.dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>(objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId));
                    WorkFlowId = objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId;
                }
                else
                {
                    if (_ActionId == CommonHardCodeFunctions.GetForwardStatus() || _ActionId == CommonHardCodeFunctions.GetApproveStatus())
                    {
                        // Otherwise forward and approve offer the step one after the current
                        // sequence, so an intWFSequence of 2 offers sequence 3. If no such step
                        // exists, WorkFlowId keeps its earlier value.
                        this.dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>(objdbmlWorkFlow.Where(itm => itm.Sequence == (intWFSequence + 1)));
                        if (this.dbmlLstWorkFlow.Count > 0)
                            WorkFlowId = this.dbmlLstWorkFlow.FirstOrDefault().WorkFlowId;
                    }
                    if (_ActionId == CommonHardCodeFunctions.GetRevertStatus())
                    {
                        // A revert offers every earlier step and leaves the choice to the user, so
                        // WorkFlowId is cleared and the list is enabled.
                        this.dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>(objdbmlWorkFlow.Where(itm => (itm.Sequence < intWFSequence)));
                        EnabledWF = true;
                        WorkFlowId = null;
                    }
                    if (_ActionId == CommonHardCodeFunctions.GetRejectStatus())
                    {
                        // A reject offers only the step at the current sequence and selects it
                        // when one exists.
                        this.dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>(objdbmlWorkFlow.Where(itm => (itm.Sequence == intWFSequence)));
                        if (this.dbmlLstWorkFlow.Count > 0)
                            WorkFlowId = this.dbmlLstWorkFlow.FirstOrDefault().WorkFlowId;
                    }
                }
            }
        }
        #endregion Bind and Refresh WorkFlow

        #endregion CONTROL FUNCTIONS
    }
}
