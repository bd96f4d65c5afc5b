/*
 * Backs the goods receipt screen: it holds the current header row, the indent-wise and
 * release-order-wise detail lists, the unloading and summary rows, lookup lists and the enable
 * flags that views bind to. Text from a serial-port scale is collected by DataReceivedHandler into
 * both weight strings. AddTimeCalculation turns the pending release orders the user ticked into
 * indent-wise rows, in one of three modes. Choosing an unloading row filters the
 * release-order-wise details down to that unloading and, under a create-type workflow, resets the
 * unloading buttons. Most collections come in pairs: a notifying working list and a non-notifying
 * "Global" list that the code keeps in step with it.
 */
#region Using Derective
using System;
using System.Data;
using System.Data.Services.Client;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Microsoft.Practices.Prism.Commands;
using CommodityModule.ChildWindow;
using Microsoft.Practices.Prism.Regions;
using System.IO.Ports;
using GalaSoft.MvvmLight.Command;
using DevExpress.Xpf.Editors;
#endregion

namespace CommodityModule.ViewModels
{
    public partial class GoodsReceiptViewModel : Common.VMbase, IConfirmNavigationRequest, INavigationAware
    {
        #region Declaration
        /// <summary>
        /// Starts as default(DateTime), the minimum DateTime value, not the current time.
        /// </summary>
        DateTime objDateTime = new DateTime();
        /// <summary>
        /// AddTimeCalculation calls EnableDisableActions("add") on this in its header-add branch,
        /// so it must be assigned first; otherwise the call throws a NullReferenceException, which
        /// that method's catch reports.
        /// </summary>
        Common.CustomControls.ucButtonControl objucButtonControl;
        Common.CustomControls.ucWorkFlow objucWorkFlow;
        Common.CustomControls.ucAttachment objucAttachment;
        Common.CustomControls.ucTrack objucTrack;
        Common.CustomControls.ucSubmitWindow objucSubmitWindow;
        Common.CustomControls.ucChangeStatusWindow objucChangeStatusWindow;

        DateTime dtServerDate;
        /// <summary>
        /// Created when the view model is built, so it is never null.
        /// </summary>
        Common.SmartePDSService.returndbmlGoodsReceipt objreturndbmlGoodsReceipt = new Common.SmartePDSService.returndbmlGoodsReceipt();
        int intWFSequence = 0;
        GoodReceiptSearchView objGoodReceiptSearchView;           
        cwReleaseOrderForGoodsReceiptSearchView objcwReleaseOrderForGoodsReceiptSearchView;        
        cwPendingReleaseOrderForGoodsReceiptSearchView objcwPendingReleaseOrderForGoodsReceiptSearchView;
        

        #endregion
        #region ViewModelProperty
        #region For Main Module Details
        Common.SmartePDSService.dbmlGoodsReceipt _objdbmlGoodsReceiptRow;
        ObservableCollection<Common.SmartePDSService.dbmlGoodsReceipt> _objdbmlGoodsReceipt;
        /// <summary>
        /// Each "Global" list has no change notification. AddTimeCalculation passes the working
        /// list to CopyCollection with its Global counterpart after every rebuild, and filter draws
        /// from the Global release-order-wise list.
        /// </summary>
        ObservableCollection<Common.SmartePDSService.dbmlGoodsReceipt> _objGlobaldbmlGoodsReceipt;

        ObservableCollection<Common.SmartePDSService.dbmlGoodsReceiptIndentWiseView> _objdbmlGoodsReceiptIndentWiseView;
        ObservableCollection<Common.SmartePDSService.dbmlGoodsReceiptIndentWiseView> _objGlobaldbmlGoodsReceiptIndentWiseView;
        ObservableCollection<Common.SmartePDSService.dbmlPendingReleaseOrderView> _objdbmlPendingReleaseOrderView;

        #region Temp Database Object
        /// <summary>
        /// Row selected in the indent-wise grid; its setter raises notification so the selection
        /// can be set from code.
        /// </summary>
        Common.SmartePDSService.dbmlGoodsReceiptIndentWiseView _rowGoodsReceiptIndentWiseView;
                

        #endregion

        #endregion

        #region For Detail Module Details
        Common.SmartePDSService.dbmlGoodsReceiptUnloading _objdbmlGoodsReceiptUnloadingRow;

        Common.SmartePDSService.dbmlGoodsReceiptUnloading _objGlobaldbmlGoodsReceiptUnloadingRow;

        Common.SmartePDSService.dbmlGoodsReceiptSummary _objrowGoodsReceiptSummary;
        #endregion

        ObservableCollection<Common.SmartePDSService.dbmlSchemeCategory> _objdbmlDistinctSchemeCategory;
        ObservableCollection<Common.SmartePDSService.dbmlCommodityCategory> _objdbmlCommodityCategory;
        ObservableCollection<Common.SmartePDSService.dbmlUOM> _objdbmlUOMList;
        ObservableCollection<Common.SmartePDSService.dbmlGodown> _objdbmlGodownList;
        ObservableCollection<Common.SmartePDSService.dbmlCommodity> _objdbmlCommodityList;
        /// <summary>
        /// This is the only lookup list created empty; the others here stay null until assigned.
        /// </summary>
        ObservableCollection<Common.SmartePDSService.dbmlCommodity> _listCommodityAll = new ObservableCollection<Common.SmartePDSService.dbmlCommodity>();


        //For WorkFlowDesign
        ObservableCollection<Common.SmartePDSService.dbmlBPWFElementLinkView> _objdbmlBPWFElementLinkView;
        //For WorkFlowActivityView
        ObservableCollection<Common.SmartePDSService.dbmlWorkFlowActivityView> _objdbmlWorkFlowActivityView;
        ObservableCollection<Common.SmartePDSService.dbmlBPWFElementLinkView> _objdbmlBPWFElementLinkViewForAdd;
        /// <summary>
        /// WCF Data Services client context and query objects, used to query the data service.
        /// </summary>
        System.Data.Services.Client.DataServiceContext _DSClient;
        System.Data.Services.Client.DataServiceQuery _DSQueryVendor;
        ObservableCollection<Common.SmartePDSService.dbmlWorkFlow> _objdbmlWorkFlow;

        int _businessProcessId;
        int intBusinessProcessId;


        /// <summary>
        /// Nullable, so an unset date range is null rather than the minimum DateTime.
        /// </summary>
        DateTime? _dtUpToDate;
        DateTime? _dtFromDate;
        DateTime? _dtToDate;
        #endregion
        /// <summary>
        /// Static, so every instance of this view model shares these two queries.
        /// </summary>
        static System.Data.Services.Client.DataServiceQuery _DSQueryGodown;
        static System.Data.Services.Client.DataServiceQuery _DSQuerySchmeCategory;

        /// <summary>
        /// Null means no action or workflow has been chosen yet, which is different from an id of
        /// 0.
        /// </summary>
        int? _ActionId;
        int? _WorkFlowId;
        int? _HoldActionId;



        #region ICommand Properties
        ICommand _ReleaseOrderSelectionChangedCommand;

        #region ButtonCommand
        /// <summary>
        /// Backing fields for the toolbar and user-control buttons.
        /// </summary>
        ICommand _AddcommandClickCommand;
        ICommand _EditcommandClickCommand;
        ICommand _SavecommandClickCommand;
        ICommand _DeletecommandClickCommand;
        ICommand _PrintcommandClickCommand;
        ICommand _UCSubmitButtonCommand; ICommand _UCExecuteButtonCommand;
        ICommand _UCHoldButtonCommand; ICommand _UCFreezeButtonCommand;
        ICommand _UCImportButtonCommand; ICommand _UCUnfreezeButtonCommand;
        ICommand _UCExportButtonCommand; ICommand _UCUndoButtonCommand;
        ICommand _UCIndentWindowCommand;
        #endregion


       
        /// <summary>
        /// The MvvmLight RelayCommand&lt;T&gt; fields receive typed parameters: routed event args
        /// from view events, or the editor's EditValueChangedEventArgs for the first weight.
        /// </summary>
        RelayCommand<object> _BindPropertyCommand;
        RelayCommand<object> _SearchCommand;
        RelayCommand<RoutedEventArgs> _Loaded;
        RelayCommand<RoutedEventArgs> _UCStatusChanged;
        RelayCommand<RoutedEventArgs> _UCGoodsReceiptChanged;
        RelayCommand<RoutedEventArgs> _UCSelectGoodsReceiptChanged;

        ICommand _VendorCommand;
        
        RelayCommand<RoutedEventArgs> _vendorWindowOpen;

        /// <summary>
        /// Receives the DevExpress editor's EditValueChangedEventArgs when the first weight value
        /// changes.
        /// </summary>
        RelayCommand<EditValueChangedEventArgs> _FirstWeightChangedCommand;
        ICommand _SecondWeightChangedCommand;
        ICommand _OpenLedgerCommand;
        #endregion
        #region Commands Methods
        
        /// <summary>
        /// Handles SerialPort.DataReceived, which the port raises on a worker thread rather than
        /// the UI thread. Example: if the scale sends "12" and then "34 kg", the first event stores
        /// "12". The second event stores "1234 kg" and closes the port. The next event starts
        /// fresh, because the stored text already holds 'k'.
        /// </summary>
        public void DataReceivedHandler(
                            object sender,
                           SerialDataReceivedEventArgs e)
        {
            try
            {
                // The cast relies on this handler being attached only to a SerialPort's event.
                SerialPort sp = (SerialPort)sender;
                // ReadExisting returns only what is buffered at this moment, so a reading split
                // across several events is joined to the parts before it until its unit ('k')
                // arrives. The text is stored raw and is not parsed into a number.
                string indata = (strGetWeightFirst.Contains("k") ? "" : strGetWeightFirst) + sp.ReadExisting();
                this.strGetWeightFirst = null;
                this.strGetWeightSecond = null;
                // Both weight strings get the same accumulated text, so whichever weight field is
                // in use shows the reading.
                this.strGetWeightFirst = indata;
                this.strGetWeightSecond = indata;
                // Closing the port once the reading is complete means each weighing needs the port
                // opened again, and any later data from the scale is dropped.
                if (indata.Contains("k"))
                {
                    sp.Close();
                }
            }
            catch (Exception ex)
            {
                // The exception is shown with its stack trace and then swallowed, so the port is
                // left open or closed exactly as it was when the error happened.
                MessageBox.Show(ex.Message + "\n" + ex.StackTrace);

            }


        }

        /// <summary>
        /// Builds indent-wise goods receipt rows from pending release order rows whose Select is
        /// true. In header-add mode it starts a new list. In category-wise search it appends one
        /// row per category and commodity pair. Otherwise it appends every selected row. Each new
        /// row copies the order's ids, quantities, month, document number and dates, plus the
        /// current user and today's date. If an exception occurs mid-loop, the rows added so far
        /// stay in the working list but the Global copy is skipped.
        /// </summary>
        private void AddTimeCalculation(ObservableCollection<Common.SmartePDSService.dbmlPendingReleaseOrderView> TempdbmlPendingReleaseOrderView)
        {
            try
            {
                // A null or empty list gets the error message. A non-empty list with nothing
                // ticked passes this check and adds no rows, though header-add mode still replaces
                // the working list with an empty one.
                if (TempdbmlPendingReleaseOrderView != null && TempdbmlPendingReleaseOrderView.Count > 0)
                {
                    // Keeps the same collection instance the caller passed, not a copy, so later
                    // edits to either are shared.
                    listPendingReleaseOrderView = TempdbmlPendingReleaseOrderView;

                    // Header add is checked first. When IsAddHeader is true, the category-wise
                    // flag is ignored.
                    if (IsAddHeader)
                    {
                        // Replacing the list, rather than clearing it, discards any earlier indent
                        // rows and raises PropertyChanged so the grid rebinds to the new instance.
                        listGoodsReceiptIndentWiseView = new ObservableCollection<Common.SmartePDSService.dbmlGoodsReceiptIndentWiseView>();
                        foreach (Common.SmartePDSService.dbmlPendingReleaseOrderView item in listPendingReleaseOrderView)
                        {
                            if (item.Select == true)
                            {
                                listGoodsReceiptIndentWiseView.Add(new Common.SmartePDSService.dbmlGoodsReceiptIndentWiseView()
                                {
                                    IndentId = Convert.ToInt32(item.ReleaseOrderMonthlyDetailId),
                                    CommodityId = item.CommodityId,
                                    ZZRONo = item.DocumentNo,
                                    ZZRefRONo = item.RefReleaseOrderNo,
                                    ZZReceivedQuantity = item.ReceivedQuantity,
                                    ZZIndentQuantity = item.Quantity,
                                    ZZIndentMonth = item.IndentMonth,
                                    ZZBalanceQuantity = item.BalanceQuantity,
                                    ZZRODate = item.DocumentDate,
                                    SchemeId = item.SchemeId,
                                    CategoryId = item.CategoryId,
                                    ExcessQuantity=item.ExcessQuantity,
                                    ShortageQuantity=item.Quantity,
                                    UOMId = item.UOMId,
                                    UpdateId = Common.SecurityInfoClient.UserId,
                                    UpdateDate = DateTime.Now.Date,
                                });
                            }
                        }
                        // Only the header-add branch switches the toolbar into add mode.
                        objucButtonControl.EnableDisableActions("add");
                        Common.GeneralColl<Common.SmartePDSService.dbmlGoodsReceiptIndentWiseView>.CopyCollection(listGoodsReceiptIndentWiseView, listGlobalGoodsReceiptIndentWiseView);
                    }
                   else if (blnSearchCategorywise)
                    {
                        foreach (var item in listPendingReleaseOrderView)
                        {
                            if (item.Select == true)
                            {
                                // The lookup runs against the list as it grows, so duplicates
                                // inside the same selection are dropped too. Example: two ticked
                                // orders with CategoryId 3 and CommodityId 7 yield one row, taken
                                // from whichever comes first.
                                if (listGoodsReceiptIndentWiseView.FirstOrDefault(p => p.CategoryId == item.CategoryId && p.CommodityId == item.CommodityId) == null)
                                {
                                    
                                    Common.SmartePDSService.dbmlGoodsReceiptIndentWiseView newGoodsReceiptData = new Common.SmartePDSService.dbmlGoodsReceiptIndentWiseView();
                                    newGoodsReceiptData.IndentId = Convert.ToInt32(item.ReleaseOrderMonthlyDetailId);
                                    newGoodsReceiptData.CommodityId = item.CommodityId;
                                    newGoodsReceiptData.ZZRONo = item.DocumentNo;
                                    newGoodsReceiptData.ZZRefRONo = item.RefReleaseOrderNo;
                                    newGoodsReceiptData.ZZReceivedQuantity = item.ReceivedQuantity;
                                    newGoodsReceiptData.ZZIndentQuantity = item.Quantity;
                                    newGoodsReceiptData.ZZIndentMonth = item.IndentMonth;
                                    newGoodsReceiptData.ZZBalanceQuantity = item.BalanceQuantity;
                                    newGoodsReceiptData.ZZRODate = item.DocumentDate;
                                    newGoodsReceiptData.SchemeId = item.SchemeId;
                                    newGoodsReceiptData.CategoryId = item.CategoryId;
                                    newGoodsReceiptData.ExcessQuantity = item.ExcessQuantity;
                                    // Unlike the other branches, ShortageQuantity is copied from
                                    // Quantity only when nothing has been received. With
                                    // ReceivedQuantity 40, ShortageQuantity keeps the new object's
                                    // default value.
                                    if (item.ReceivedQuantity == 0)
                                    {
                                        newGoodsReceiptData.ShortageQuantity = item.Quantity;
                                    }
                                    
                                    newGoodsReceiptData.UOMId = item.UOMId;
                                    newGoodsReceiptData.UpdateId = Common.SecurityInfoClient.UserId;
                                    newGoodsReceiptData.UpdateDate = DateTime.Now.Date;
                                    listGoodsReceiptIndentWiseView.Add(newGoodsReceiptData);
                                }
                            }
                        }
                        Common.GeneralColl<Common.SmartePDSService.dbmlGoodsReceiptIndentWiseView>.CopyCollection(listGoodsReceiptIndentWiseView, listGlobalGoodsReceiptIndentWiseView);
                       
                    }
                    else
                    {
                        // There is no duplicate check here, so ticking an order already in the
                        // list adds it a second time.
                        foreach (Common.SmartePDSService.dbmlPendingReleaseOrderView item in listPendingReleaseOrderView)
                        {
                            if (item.Select == true)
                            {
                                    listGoodsReceiptIndentWiseView.Add(new Common.SmartePDSService.dbmlGoodsReceiptIndentWiseView()
                                    {
                                        IndentId = Convert.ToInt32(item.ReleaseOrderMonthlyDetailId),
                                        CommodityId = item.CommodityId,
                                        ZZRONo = item.DocumentNo,
                                        ZZRefRONo = item.RefReleaseOrderNo,
                                        ZZReceivedQuantity = item.ReceivedQuantity,
                                        ZZIndentQuantity = item.Quantity,
                                        ZZIndentMonth = item.IndentMonth,
                                        ZZBalanceQuantity = item.BalanceQuantity,
                                        ZZRODate = item.DocumentDate,
                                        SchemeId = item.SchemeId,
                                        CategoryId = item.CategoryId,
                                        ExcessQuantity=item.ExcessQuantity,
                                        UOMId = item.UOMId,
                                        ShortageQuantity=item.Quantity,
                                        UpdateId = Common.SecurityInfoClient.UserId,
                                        UpdateDate = DateTime.Now.Date,
                                    });
                            }
                        }
                        Common.GeneralColl<Common.SmartePDSService.dbmlGoodsReceiptIndentWiseView>.CopyCollection(listGoodsReceiptIndentWiseView, listGlobalGoodsReceiptIndentWiseView);
                    }
                      
                }
                else
                {
                    Common.commonStatic.MessageBoxError("Please Select Record.");
                }
            }
            catch (Exception sysEx)
            {
                // Reports the assembly name, class name, method name and message through the
                // shared handler instead of rethrowing.
                Common.ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, sysEx.Message.ToString());
            }
        }


        #region Main Property Details



        /// <summary>
        /// Current header row. Every RaisePropertyChanged string in this class must match its
        /// property name exactly, or bound views will not refresh.
        /// </summary>
        public Common.SmartePDSService.dbmlGoodsReceipt rowGoodsReceipt
        {
            get
            {
                return _objdbmlGoodsReceiptRow;
            }
            set
            {
                _objdbmlGoodsReceiptRow = value;
                this.RaisePropertyChanged("rowGoodsReceipt");

            }
        }
        /// <summary>
        /// Header counterpart with no change notification, so setting it does not update the view.
        /// </summary>
        public Common.SmartePDSService.dbmlGoodsReceipt rowGlobalGoodsReceipt
        {
            get
            {
                return _objdbmlGlobalGoodsReceiptRow;
            }
            set
            {
                _objdbmlGlobalGoodsReceiptRow = value;
            }
        }

        public ObservableCollection<Common.SmartePDSService.dbmlGoodsReceipt> listGoodsReceipt
        {
            get
            {
                return _objdbmlGoodsReceipt;
            }
            set
            {
                _objdbmlGoodsReceipt = value;
                this.RaisePropertyChanged("listGoodsReceipt");
            }
        }

        public ObservableCollection<Common.SmartePDSService.dbmlGoodsReceipt> listGlobalGoodsReceipt
        {
            get
            {
                return _objGlobaldbmlGoodsReceipt;
            }
            set
            {
                _objGlobaldbmlGoodsReceipt = value;
            }
        }
        /// <summary>
        /// Holds the release-order-wise details for every unloading. filter reads from this list
        /// and never changes it.
        /// </summary>
        public ObservableCollection<Common.SmartePDSService.dbmlGoodsReceiptROWiseDetail> listGlobleGoodsReceiptROWiseDetail
        {
            get
            {
                return _listGlobleGoodsReceiptROWiseDetail;
            }
            set
            {
                _listGlobleGoodsReceiptROWiseDetail = value;
            }
        }
        /// <summary>
        /// Visible subset of the release-order-wise details. filter changes its contents in place,
        /// so the grid relies on the collection's own change events rather than on this setter.
        /// </summary>
        public ObservableCollection<Common.SmartePDSService.dbmlGoodsReceiptROWiseDetail> listGoodsReceiptROWiseDetail
        {
            get
            {
                return _listGoodsReceiptROWiseDetail;
            }
            set
            {
                _listGoodsReceiptROWiseDetail = value;
                this.RaisePropertyChanged("listGoodsReceiptROWiseDetail");
            }
        }
        public ObservableCollection<Common.SmartePDSService.dbmlGoodsReceiptIndentWiseView> listGoodsReceiptIndentWiseView
        {
            get
            {
                return _objdbmlGoodsReceiptIndentWiseView;
            }
            set
            {
                _objdbmlGoodsReceiptIndentWiseView = value;
                this.RaisePropertyChanged("listGoodsReceiptIndentWiseView");
            }
        }
        public ObservableCollection<Common.SmartePDSService.dbmlGoodsReceiptIndentWiseView> listGlobalGoodsReceiptIndentWiseView
        {
            get
            {
                return _objGlobaldbmlGoodsReceiptIndentWiseView;
            }
            set
            {
                _objGlobaldbmlGoodsReceiptIndentWiseView = value;
            }
        }

        /// <summary>
        /// No notification is raised; AddTimeCalculation assigns this from its argument before
        /// reading it.
        /// </summary>
        public ObservableCollection<Common.SmartePDSService.dbmlPendingReleaseOrderView> listPendingReleaseOrderView
        {
            get
            {
                return _objdbmlPendingReleaseOrderView;
            }
            set
            {
                _objdbmlPendingReleaseOrderView = value;
            }
        }

        #region TempDatabase details

        public Common.SmartePDSService.dbmlGoodsReceiptIndentWiseView rowGoodsReceiptIndentWiseView
        {
            get
            {
                return _rowGoodsReceiptIndentWiseView;
            }
            set
            {
                _rowGoodsReceiptIndentWiseView = value;
                this.RaisePropertyChanged("rowGoodsReceiptIndentWiseView");

            }
        }

      
        #endregion
        #endregion

        /// <summary>
        /// Rebuilds the visible release-order-wise list for the selected unloading. Example: if the
        /// Global list holds two rows for UnloadingId 5 and one for UnloadingId 6, selecting
        /// unloading 5 shows two rows. A null row, or one with UnloadingId 0 or less, takes the
        /// else branch instead.
        /// </summary>
        private void filter()
        {
            if (rowGoodsReceiptUnloading != null && rowGoodsReceiptUnloading.UnloadingId > 0 )
            {
                // This branch reads the Global list without a null check, so it needs that list to
                // be loaded before an unloading with a positive id is selected.
                ObservableCollection<Common.SmartePDSService.dbmlGoodsReceiptROWiseDetail> temclist = new ObservableCollection<Common.SmartePDSService.dbmlGoodsReceiptROWiseDetail>(listGlobleGoodsReceiptROWiseDetail.Where(i => i.UnloadingId == rowGoodsReceiptUnloading.UnloadingId));
                Common.GeneralColl<Common.SmartePDSService.dbmlGoodsReceiptROWiseDetail>.CopyCollection(temclist, listGoodsReceiptROWiseDetail);
            }
            else
            {
                if (listGlobleGoodsReceiptROWiseDetail != null && listGlobleGoodsReceiptROWiseDetail.Count > 0) 
                {
                    // Clears the list only when it holds as many rows as the Global list. Example:
                    // with 3 Global rows, 3 visible rows are cleared, but 2 visible rows are left
                    // as they are.
                    if (listGoodsReceiptROWiseDetail != null && listGoodsReceiptROWiseDetail.Count > 0  && listGoodsReceiptROWiseDetail.Count==listGlobleGoodsReceiptROWiseDetail.Count)
                    {
                        listGoodsReceiptROWiseDetail.Clear();
                    }
                   
                }
            }
        }
        #region Detail Property Details





        /// <summary>
        /// Setting the selected unloading row stores it, raises notification, refilters the details
        /// and then, under a create-type workflow, sets the unloading button states. The filter
        /// runs first, so the detail grid updates even when the method returns early. A null row
        /// skips the workflow block.
        /// </summary>
        public Common.SmartePDSService.dbmlGoodsReceiptUnloading rowGoodsReceiptUnloading
        {
            get
            {
                return _objdbmlGoodsReceiptUnloadingRow;
            }
            set
            {
                _objdbmlGoodsReceiptUnloadingRow = value;
                this.RaisePropertyChanged("rowGoodsReceiptUnloading");

                filter();
                if (rowGoodsReceiptUnloading != null && objdbmlWorkFlowActivityView != null && objdbmlWorkFlow != null
                    && objdbmlWorkFlowActivityView.Count > 0 && objdbmlWorkFlow.Any(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.First().WorkFlowId))
                {
                    // The first activity's WorkFlowId matches an entry in objdbmlWorkFlow, which
                    // is expected to have a PropertyId.
                    intWFTypeId = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().PropertyId.Value;
                    // For any other workflow type, this setter leaves the buttons and controls
                    // unchanged.
                    if (intWFTypeId == Common.CommonHardCodeFunctions.GetCreateWorkFlowTypeId())
                    {
                        // A row whose CommodityId is 0 gets disabled controls and only the first
                        // button flag set. The return also leaves blnCancelLoading unchanged.
                        if (rowGoodsReceiptUnloading.CommodityId == 0)
                        {
                            DisableControls();
                            EnableDisableUnLoadingDetailButtonControl(true, false, false, false, false);
                            return;
                        }

                        // Any other row under a create-type workflow sets blnCancelLoading to true
                        // and every button flag except the fourth.
                        blnCancelLoading = true;
                        EnableDisableUnLoadingDetailButtonControl(true, true, true, false, true);

                    }
                }
                
            }
        }


        /// <summary>
        /// Unloading counterpart with no change notification.
        /// </summary>
        public Common.SmartePDSService.dbmlGoodsReceiptUnloading rowGlobalGoodsReceiptUnloading
        {
            get
            {
                return _objGlobaldbmlGoodsReceiptUnloadingRow;
            }
            set
            {
                _objGlobaldbmlGoodsReceiptUnloadingRow = value;
            }
        }


        /// <summary>
        /// Working unloading list; replacing it raises notification for the bound grid.
        /// </summary>
        public ObservableCollection<Common.SmartePDSService.dbmlGoodsReceiptUnloading> listGoodsReceiptUnloading
        {
            get
            {
                return _objdbmlGoodsReceiptUnloading;
            }
            set
            {
                _objdbmlGoodsReceiptUnloading = value;
                this.RaisePropertyChanged("listGoodsReceiptUnloading");
            }
        }
        /// <summary>
        /// Its setter raises no notification.
        /// </summary>
        public ObservableCollection<Common.SmartePDSService.dbmlGoodsReceiptUnloading> listGlobalGoodsReceiptUnloading
        {
            get
            {
                return _objGlobaldbmlGoodsReceiptUnloading;
            }
            set
            {
                _objGlobaldbmlGoodsReceiptUnloading = value;
            }
        }



        /// <summary>
        /// Working summary list; only replacing the list raises notification.
        /// </summary>
        public ObservableCollection<Common.SmartePDSService.dbmlGoodsReceiptSummary> listGoodsReceiptSummary
        {
            get
            {
                return _objdbmlGoodsReceiptSummary;
            }
            set
            {
                _objdbmlGoodsReceiptSummary = value;
                this.RaisePropertyChanged("listGoodsReceiptSummary");
            }
        }

        /// <summary>
        /// Summary counterpart with no change notification.
        /// </summary>
        public ObservableCollection<Common.SmartePDSService.dbmlGoodsReceiptSummary> listGlobalGoodsReceiptSummary
        {
            get
            {
                return _objdbmlGlobalGoodsReceiptSummary;
            }
            set
            {
                _objdbmlGlobalGoodsReceiptSummary = value;
            }
        }
        /// <summary>
        /// Selected summary row, raised so the view can show or move the selection.
        /// </summary>
        public Common.SmartePDSService.dbmlGoodsReceiptSummary rowGoodsReceiptSummary
        {
            get
            {
                return _objrowGoodsReceiptSummary;
            }
            set
            {
                _objrowGoodsReceiptSummary = value;
                this.RaisePropertyChanged("rowGoodsReceiptSummary");
            }
        }
        #endregion
        /// <summary>
        /// The property name differs from the backing field's name; bindings and the notification
        /// string both use objdbmlSchemeCategory.
        /// </summary>
        public ObservableCollection<Common.SmartePDSService.dbmlSchemeCategory> objdbmlSchemeCategory
        {
            get
            {
                return _objdbmlDistinctSchemeCategory;
            }
            set
            {
                _objdbmlDistinctSchemeCategory = value;
                this.RaisePropertyChanged("objdbmlSchemeCategory");
            }
        }
        /// <summary>
        /// Lookup list of commodity categories; replacing it notifies bound views.
        /// </summary>
        public ObservableCollection<Common.SmartePDSService.dbmlCommodityCategory> objdbmlCommodityCategory
        {
            get
            {
                return _objdbmlCommodityCategory;
            }
            set
            {
                _objdbmlCommodityCategory = value;
                this.RaisePropertyChanged("objdbmlCommodityCategory");
            }
        }





        #region TempProperty
        /// <summary>
        /// Enable flag for the COM-port control; raising the change lets a bound IsEnabled update
        /// as soon as it is set.
        /// </summary>
        public bool IsEnabledCOMPort
        {
            get
            {
                return _IsEnabledCOMPort;
            }
            set
            {
                _IsEnabledCOMPort = value;
                this.RaisePropertyChanged("IsEnabledCOMPort");
                
            }
        }

        /// <summary>
        /// Enable flag for the first weight editor; it notifies the view the same way.
        /// </summary>
        public bool IsEnabledFirstWeight
        {
            get
            {
                return _IsEnabledFirstWeight;
            }
            set
            {
                _IsEnabledFirstWeight = value;
                this.RaisePropertyChanged("IsEnabledFirstWeight");

            }
        }

        /// <summary>
        /// Enable flag for the second weight editor, which is set separately from the first one.
        /// </summary>
        public bool IsEnabledSecondWeight
        {
            get
            {
                return _IsEnabledSecondWeight;
            }
            set
            {
                _IsEnabledSecondWeight = value;
                this.RaisePropertyChanged("IsEnabledSecondWeight");

            }
        }

        #endregion
        #endregion
    }
}
