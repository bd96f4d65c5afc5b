/*
 * A Prism view model for a grid of opening-stock rows, each keyed by a month and a shop. The
 * constructor runs OnLoad, which starts two asynchronous service loads (active shop headers and
 * commodities), fetches categories synchronously and builds the commands. cmdGetAll turns the
 * typed shop number into a shop id and loads that month's rows. cmdEdit stores the grid and the
 * focused row handle and turns on edit mode. cmdHiddenEditor recomputes derived quantities as
 * cells close, and cmdValidateRow checks a row, asks for confirmation and sends an asynchronous
 * update whose callback replaces the list. cmdGetAll must run before cmdEdit, and cmdEdit before
 * the grid handlers, because they share intFPSId, propGrd, intRowHandle and AllowGridEdit.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using Common.SmartePDSService;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Common;
using CommodityModule.Services;
using System.Windows.Input;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Command;
using DevExpress.Xpf.Grid;

namespace CommodityModule.ViewModels
{
    /// <summary>
    /// Implementing IConfirmNavigationRequest and INavigationAware lets Prism region navigation ask
    /// this view model before leaving the view and tell it when the view is shown.
    /// </summary>
    public class AataKoilOpeningStockViewModel : VMbase, IConfirmNavigationRequest, INavigationAware
    {

        #region Object
        /// <summary>
        /// Agent makes both blocking calls (shop lookup, stock lookup, row generation) and
        /// asynchronous calls that report through completion callbacks. OnLoad replaces it with a
        /// new instance before its first use.
        /// </summary>
        private Common.ServiceAgent.MasterWCFAgent.MasterWCFagent Agent = new Common.ServiceAgent.MasterWCFAgent.MasterWCFagent();
        private Common.ServiceAgent.FPSWCFAgent.FPSWCFAgent AgentFPS = new Common.ServiceAgent.FPSWCFAgent.FPSWCFAgent();
        /// <summary>
        /// Holds the shop id resolved by oncmdGetAll, where 0 means no shop is resolved. oncmdEdit
        /// refuses to edit while it is 0, and oncmdValidateRow copies it into each row it saves.
        /// </summary>
        int intFPSId = 0;
        
        #endregion

        #region Properties
        /// <summary>
        /// Raised by ConfirmNavigationRequest so the view can show its confirmation dialog and
        /// report back the user's answer.
        /// </summary>
        private readonly InteractionRequest<Confirmation> navigationInteractionRequest;

        /// <summary>
        /// Filled by CategoryGetAll only when the service reports success, so it stays null if that
        /// lookup fails.
        /// </summary>
        private ObservableCollection<dbmlSchemeCategoryView> _objdbmlSchemeCategoryView;
        public ObservableCollection<dbmlSchemeCategoryView> objdbmlSchemeCategoryView
        {
            get { return _objdbmlSchemeCategoryView; }
            set
            {
                _objdbmlSchemeCategoryView = value;
                RaisePropertyChanged("objdbmlSchemeCategoryView");
            }
        }

        /// <summary>
        /// The grid's rows. Loads, update results and cancel reloads replace the whole collection
        /// rather than editing it, so the setter's change notification is what refreshes the grid.
        /// </summary>
        private ObservableCollection<dbmlAataKoilOpeningStock> _objListdbmlAataKoilOpeningStock = new ObservableCollection<dbmlAataKoilOpeningStock>();
        public ObservableCollection<dbmlAataKoilOpeningStock> objListdbmlAataKoilOpeningStock
        {
            get { return _objListdbmlAataKoilOpeningStock; }
            set
            {
                _objListdbmlAataKoilOpeningStock = value;
                RaisePropertyChanged("objListdbmlAataKoilOpeningStock");
            }
        }

        /// <summary>
        /// The row being edited. oncmdValidateRow sets it from the row the grid validates,
        /// oncmdEdit does nothing while it is null, and oncmdHiddenEditor writes its computed
        /// totals into it.
        /// </summary>
        private dbmlAataKoilOpeningStock _objrowdbmlAataKoilOpeningStock;
        public dbmlAataKoilOpeningStock objrowdbmlAataKoilOpeningStock
        {
            get { return _objrowdbmlAataKoilOpeningStock; }
            set
            {
                _objrowdbmlAataKoilOpeningStock = value;
                RaisePropertyChanged("objrowdbmlAataKoilOpeningStock");
            }
        }

        private ObservableCollection<dbmlCommodity> _objdbmlCommodityList = new ObservableCollection<dbmlCommodity>();
        public ObservableCollection<dbmlCommodity> objdbmlCommodityList
        {
            get { return _objdbmlCommodityList; }
            set
            {
                _objdbmlCommodityList = value;
                RaisePropertyChanged("objdbmlCommodityList");
            }
        }

        private ObservableCollection<dbmlActiveHeaderView> _objdbmlActiveHeaderViewList = new ObservableCollection<dbmlActiveHeaderView>();
        public ObservableCollection<dbmlActiveHeaderView> objdbmlActiveHeaderViewList
        {
            get { return _objdbmlActiveHeaderViewList; }
            set
            {
                _objdbmlActiveHeaderViewList = value;
                RaisePropertyChanged("objdbmlActiveHeaderViewList");
            }
        }

        /// <summary>
        /// Set to true when rows load or editing starts. No code in this class sets it back to
        /// false.
        /// </summary>
        private bool _IsEnabledCommodityRebate = false;
        public bool IsEnabledCommodityRebate
        {
            get { return _IsEnabledCommodityRebate; }
            set
            {
                _IsEnabledCommodityRebate = value;
                RaisePropertyChanged("IsEnabledCommodityRebate");
            }
        }

        /// <summary>
        /// The chosen month. Loading, generating and reloading rows all do nothing while it is
        /// null.
        /// </summary>
        private DateTime? _dtMonth = null;
        public DateTime? dtMonth
        {
            get { return _dtMonth; }
            set
            {
                _dtMonth = value;
                RaisePropertyChanged("dtMonth");
            }
        }

        /// <summary>
        /// Read once from SecurityInfoClient when the view model is created.
        /// </summary>
        private string _dateFormat = SecurityInfoClient.DateFormat;
        public string dateFormat
        {
            get { return _dateFormat; }
            set
            {
                _dateFormat = value;
                RaisePropertyChanged("dateFormat");
            }
        }

        /// <summary>
        /// Set from the BusinessProcessId navigation parameter, and 0 when that text is not a
        /// number.
        /// </summary>
        private int _intbusinessProcessId;
        public int intBusinessProcessId
        {
            get { return _intbusinessProcessId; }
            set
            {
                _intbusinessProcessId = value;
                this.RaisePropertyChanged(() => this.intBusinessProcessId);
            }
        }

        private string _ViewTitle = "";
        public string ViewTitle
        {
            get { return _ViewTitle; }
            set
            {
                _ViewTitle = value;
                RaisePropertyChanged("ViewTitle");
            }
        }

        /// <summary>
        /// In this class only oncmdEdit sets this to true, and any row validation that passes its
        /// checks sets it back to false. While it is false, oncmdValidateRow skips both its checks
        /// and the save.
        /// </summary>
        private bool _AllowGridEdit = false;
        public bool AllowGridEdit
        {
            get { return _AllowGridEdit; }
            set
            {
                _AllowGridEdit = value;
                RaisePropertyChanged("AllowGridEdit");
            }
        }

        private bool _AllowGridReadOnly = false;
        public bool AllowGridReadOnly
        {
            get { return _AllowGridReadOnly; }
            set
            {
                _AllowGridReadOnly = value;
                RaisePropertyChanged("AllowGridReadOnly");
            }
        }

        /// <summary>
        /// oncmdEdit sets this to true, and nothing in this class clears it.
        /// </summary>
        private bool _bbtnEdit = false;
        public bool bbtnEdit
        {
            get { return _bbtnEdit; }
            set
            {
                _bbtnEdit = value;
                RaisePropertyChanged("bbtnEdit");
            }
        }

        /// <summary>
        /// The focused grid row handle captured by oncmdEdit, used after an update to refocus the
        /// row once the list is replaced. Its setter raises no change notification, since only this
        /// class reads it.
        /// </summary>
        private int _intRowHandle = 0;
        public int intRowHandle
        {
            get { return _intRowHandle; }
            set
            {
                _intRowHandle = value;
            }
        }

        private bool _isBusy = false;
        public bool isBusy
        {
            get { return _isBusy; }
            set
            {
                _isBusy = value;
                RaisePropertyChanged("isBusy");
            }
        }

        private string _txtHeader;
        public string txtHeader
        {
            get { return _txtHeader; }
            set
            {
                _txtHeader = value;
                base.RaisePropertyChanged("txtHeader");
            }
        }

        private string _strMessage;
        public string strMessage
        {
            get { return _strMessage; }
            set
            {
                _strMessage = value;
                base.RaisePropertyChanged("strMessage");
            }
        }

        /// <summary>
        /// The shop number the user types. While it is empty, oncmdGetAll does nothing.
        /// </summary>
        private string _strShopNo = "";
        public string strShopNo
        {
            get { return _strShopNo; }
            set
            {
                _strShopNo = value;
                RaisePropertyChanged("strShopNo");
            }
        }

        private string _strShopName = "";
        public string strShopName
        {
            get { return _strShopName; }
            set
            {
                _strShopName = value;
                RaisePropertyChanged("strShopName");
            }
        }

        /// <summary>
        /// The grid passed to cmdEdit, kept for later refocusing. It is null until the first edit,
        /// which is why oncmdHiddenEditor returns early until then.
        /// </summary>
        private GridControl _Propgrd;
        private GridControl propGrd
        {
            get { return _Propgrd; }
            set { _Propgrd = value; }
        }

        #endregion Properties


        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public AataKoilOpeningStockViewModel(IDataService dataService, IEventAggregator eventAggregator, IRegionManager regionManager)
            : base()
        {
            // OnLoad creates the commands only after its service calls, so if one of those calls
            // throws, the error is caught and shown here and the commands stay null.
            try
            {
                this.navigationInteractionRequest = new InteractionRequest<Confirmation>();
                this.OnLoad();
                // strShopNo starts empty and OnLoad does not set it, so at construction this check
                // passes and the message goes out on the MVVM Light default messenger under the
                // "CommodityRebateViewModel" token.
                if (strShopNo == "")
                {
                    Messenger.Default.Send<string>("txtShopNo", "CommodityRebateViewModel");
                }


            }
            catch (Exception ee)
            {
                string MethodName = MethodBase.GetCurrentMethod().Name;
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodName, ee.Message.ToString());
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Makes the given field the grid's current column and opens its editor so the user can
        /// correct a rejected value at once. It uses propGrd, which only oncmdEdit assigns.
        /// </summary>
        private void SetFocusedGridColumn(string strColumnFieldName)
        {
            propGrd.CurrentColumn = propGrd.Columns[strColumnFieldName];
            propGrd.View.ShowEditor();
        }

        private void CategoryGetAll()
        {
            // A blocking call that passes the scheme type ids from CommonHardCodeFunctions. A
            // StatusId of 1 means success, the same convention used by every service result in
            // this class.
            returndbmlCommodityCategory objCat = Agent.CommodityCategoryGetBySchemeTypeIdsInList(CommonHardCodeFunctions.GetTPDSSchemeType());
            if (objCat != null && objCat.objdbmlStatus.StatusId == 1)
            {
                objdbmlSchemeCategoryView = objCat.objdbmlSchemeCategoryView;
            }
            else if (objCat != null)
            {
                // Any other status shows the service's status text. A null result changes nothing
                // and shows no message.
                commonStatic.MessageBoxError(objCat.objdbmlStatus.Status);
            }
        }
        #endregion

        #region Navigation
        /// <summary>
        /// The view binds its interaction trigger to this so it can answer the confirmation raised
        /// during navigation.
        /// </summary>
        public IInteractionRequest NavigationInteractionRequest
        {
            get
            {
                return this.navigationInteractionRequest;
            }
        }

        private bool _confirmNavigation;

        /// <summary>
        /// When true, leaving the view asks the user first. It defaults to false, and nothing in
        /// this class sets it, so navigation normally proceeds without a prompt.
        /// </summary>
        public bool ConfirmNavigation
        {
            get { return _confirmNavigation; }
            set
            {
                _confirmNavigation = value;
                RaisePropertyChanged(() => this.ConfirmNavigation);
            }
        }

        /// <summary>
        /// Prism holds navigation until continuationCallback runs. Passing the user's Confirmed
        /// answer lets the navigation go ahead or cancels it, and with no confirmation required the
        /// callback allows it at once.
        /// </summary>
        public void ConfirmNavigationRequest(Microsoft.Practices.Prism.Regions.NavigationContext navigationContext, Action<bool> continuationCallback)
        {
            if (this.ConfirmNavigation)
            {
                this.navigationInteractionRequest.Raise(new Confirmation { Content = "Proceed with navigation?", Title = "Confirm Navigation" }, c => continuationCallback(c.Confirmed));
            }
            else
            {
                continuationCallback(true);
            }
        }

        /// <summary>
        /// Always returning true makes Prism reuse this instance for every navigation to the view
        /// instead of creating a new one.
        /// </summary>
        public bool IsNavigationTarget(Microsoft.Practices.Prism.Regions.NavigationContext navigationContext)
        {
            return true;
        }


        public void OnNavigatedFrom(Microsoft.Practices.Prism.Regions.NavigationContext navigationContext)
        {
        }

        public void OnNavigatedTo(Microsoft.Practices.Prism.Regions.NavigationContext navigationContext)
        {
            // If the BusinessProcessId parameter is missing or empty, the business process id,
            // CurrentItem and title all keep their previous values.
            var id = navigationContext.Parameters["BusinessProcessId"];
            if (!string.IsNullOrEmpty(id))
            {
                // TryParse leaves intId at 0 when the text is not a number.
                int intId = 0; int.TryParse(id, out intId);
                intBusinessProcessId = intId;
                // CurrentItem is a VMbase member, looked up here from the shared business process
                // list in commonStatic. If nothing matches, it becomes null and the title stays as
                // it was.
                this.CurrentItem = commonStatic.dbmlBusinessProcessList.FirstOrDefault(item => item.BusinessProcessId == Convert.ToInt32(id));
                if (CurrentItem != null && !string.IsNullOrEmpty(CurrentItem.ViewTitleHindi) && !string.IsNullOrEmpty(CurrentItem.ViewTitle))
                {
                    // When both titles are present they are joined with a slash, so "A" and "B"
                    // become "A / B".
                    ViewTitle = Convert.ToString(CurrentItem.ViewTitleHindi) + " / " + Convert.ToString(CurrentItem.ViewTitle);
                }
                else if (CurrentItem != null)
                {
                    // The fallback order is ViewTitleHindi, then ViewTitle, then
                    // BusinessProcessName.
                    ViewTitle = !string.IsNullOrEmpty(CurrentItem.ViewTitleHindi) ? Convert.ToString(CurrentItem.ViewTitleHindi) :
                                !string.IsNullOrEmpty(CurrentItem.ViewTitle) ? Convert.ToString(CurrentItem.ViewTitle) : CurrentItem.BusinessProcessName;
                }
                // Raised here explicitly so bindings to CurrentItem refresh after the lookup.
                RaisePropertyChanged("CurrentItem");
            }
        }

        #endregion

       
        #region ICommand

        private void OnLoad()
        {
            // The busy flag covers only the blocking work. The two asynchronous loads finish later
            // in their callbacks, after isBusy is already false again.
            isBusy = true;
            Agent = new Common.ServiceAgent.MasterWCFAgent.MasterWCFagent();
            // Its callback fills objdbmlActiveHeaderViewList, and the next call's callback fills
            // objdbmlCommodityList.
            AgentFPS.ActiveFPSGetAll(ActiveFPSGetAllCompleted);
            Agent.CommodityGetAll(CommodityGetAllCompleted);
            CategoryGetAll();
            isBusy = false;
            // The toolbar actions take a plain object parameter, while the grid events arrive as
            // typed DevExpress event args through RelayCommand.
            cmdGetAll = new DelegateCommand<object>(oncmdGetAll);
            cmdGenerateRow = new DelegateCommand<object>(oncmdGenerateRow);
            cmdEdit = new DelegateCommand<object>(oncmdEdit);
            cmdValidateRow = new RelayCommand<GridRowValidationEventArgs>(oncmdValidateRow);
            cmdHiddenEditor = new RelayCommand<EditorEventArgs>(oncmdHiddenEditor);
        }

        private ICommand _cmdGetAll;
        public ICommand cmdGetAll
        {
            get { return _cmdGetAll; }
            private set { _cmdGetAll = value; }
        }

        /// <summary>
        /// Needs both a shop number and a month, and does nothing without either. It looks up the
        /// shop by number, takes the first header's FPSUniqueId and ShopName, then loads that
        /// shop's rows for the month. For example, shop "123" found with FPSUniqueId 45 sets
        /// intFPSId to 45 and loads month rows for id 45.
        /// </summary>
        private void oncmdGetAll(object obj)
        {

            try
            {

               
                returndbmlActiveFPS objFps;
                if (strShopNo != null && strShopNo != "")
                {
                    if (dtMonth != null)
                    {
                        objFps = Agent.ActiveFPSDetailsGetByShopNo(strShopNo);
                        if (objFps != null && objFps.objdbmlStatus.StatusId == 1)
                        {
                            // Both values are cleared before the new lookup so a failed search
                            // does not leave the previous shop's id for oncmdEdit and the save.
                            strShopName = ""; intFPSId = 0;
                            if (objFps.objdbmlActiveHeaderView != null && objFps.objdbmlActiveHeaderView.Count > 0)
                            {
                                intFPSId = Convert.ToInt32(objFps.objdbmlActiveHeaderView.FirstOrDefault().FPSUniqueId);
                                strShopName = objFps.objdbmlActiveHeaderView.FirstOrDefault().ShopName;
                                // If the converted id is 0, the stock lookup is skipped and no
                                // message is shown.
                                if(intFPSId > 0)
                                {
                                    var objAO = Agent.AataKoilOpeningStockGetbyMonthFPSId(dtMonth.Value, intFPSId);
                                    // A non-empty result replaces the grid rows. An empty result
                                    // clears both the rows and the selected row, so a later
                                    // cmdEdit returns without doing anything.
                                    if (objAO != null && objAO.objdbmlAataKoilOpeningStock.Count > 0)
                                    {
                                        objListdbmlAataKoilOpeningStock = objAO.objdbmlAataKoilOpeningStock;
                                        IsEnabledCommodityRebate = true;
                                    }
                                    else
                                    {
                                        objListdbmlAataKoilOpeningStock = new ObservableCollection<dbmlAataKoilOpeningStock>();
                                        objrowdbmlAataKoilOpeningStock = null;
                                        commonStatic.MessageBoxInformation("Record not found");
                                    }
                                }

                            }
                            else
                            {
                                // The grid is cleared when the shop is not found, as it is when
                                // the stock lookup finds no rows.
                                objListdbmlAataKoilOpeningStock = new ObservableCollection<dbmlAataKoilOpeningStock>();
                                commonStatic.MessageBoxInformation("FPS not found !");
                            }
                        }
                        else
                        {
                            // A non-success status shows the service's text and leaves the grid
                            // with its previous rows.
                            commonStatic.MessageBoxError(objFps.objdbmlStatus.Status);
                        }
                    }
                }
            }
            catch (Exception ee)
            {
                string MethodName = MethodBase.GetCurrentMethod().Name;
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodName, ee.Message.ToString());
            }
        }

        private ICommand _cmdGenerateRow;
        public ICommand cmdGenerateRow
        {
            get { return _cmdGenerateRow; }
            private set { _cmdGenerateRow = value; }
        }

        /// <summary>
        /// Asks the service to generate the month's rows. Status 1 means rows were generated, 2
        /// means they already existed, and anything else shows the status text. The grid is not
        /// reloaded, so the user runs the get command to see the rows.
        /// </summary>
        private void oncmdGenerateRow(object obj)
        {
            try
            {
                if (dtMonth != null)
                {
                    returndbmlStatus objRow;
                    isBusy = true;
                    objRow = Agent.AataKoilGenerateRowGetByDate(dtMonth.Value);
                    if (objRow != null && objRow.objdbmlStatus.StatusId == 1)
                    {
                        commonStatic.MessageBoxInformation("Requirment Generated !");
                    }
                    else if (objRow != null && objRow.objdbmlStatus.StatusId == 2)
                    {
                        commonStatic.MessageBoxInformation("Requirment Already Generated !");
                    }
                    else
                    {
                        commonStatic.MessageBoxError(objRow.objdbmlStatus.Status);
                    }
                    
                }
            }
            catch (Exception ee)
            {
                string MethodName = MethodBase.GetCurrentMethod().Name;
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodName, ee.Message.ToString());
            }
            finally { isBusy = false; }
        }

        private ICommand _cmdEdit;
        public ICommand cmdEdit
        {
            get { return _cmdEdit; }
            private set { _cmdEdit = value; }
        }

        /// <summary>
        /// The command parameter must be the GridControl, since the cast throws for anything else
        /// and that exception is caught and shown. Editing needs a selected row and a resolved
        /// shop. The grid and its focused row handle are stored for the update callback and the
        /// validation handlers.
        /// </summary>
        private void oncmdEdit(object obj)
        {
            try
            {
                GridControl objgrid = (GridControl)obj;
                if (objrowdbmlAataKoilOpeningStock == null)
                {
                    return;
                }
                if (intFPSId == 0)
                {
                    commonStatic.MessageBoxInformation("This Shop No. " + strShopNo + " is not Actived.");
                    return;
                }
                propGrd = (GridControl)obj;
                intRowHandle = propGrd.View.FocusedRowHandle;
                // Moves the cursor to the receive-quantity column, the first value checked on
                // validation, and opens its editor.
                objgrid.CurrentColumn = objgrid.Columns["LastMonthReceiveQty"];
                AllowGridEdit = true;
                IsEnabledCommodityRebate = true;
                bbtnEdit = true;
                objgrid.View.ShowEditor();
            }
            catch (Exception ee)
            {
                string MethodName = MethodBase.GetCurrentMethod().Name;
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodName, ee.Message.ToString());
            }
        }

        private RelayCommand<GridRowValidationEventArgs> _cmdValidateRow;
        public RelayCommand<GridRowValidationEventArgs> cmdValidateRow
        {
            get { return _cmdValidateRow; }
            private set { _cmdValidateRow = value; }
        }

        /// <summary>
        /// Runs when the grid validates a row, and the validated row becomes the selected row.
        /// Checks run only in edit mode: receive must not exceed eligibility, and sale must not
        /// exceed receive, with equal values allowed. With eligibility 50 and receive 60, the
        /// receive column is rejected. With receive 40 and sale 45, the sale column is rejected.
        /// Receive 40 with sale 30 passes.
        /// </summary>
        private void oncmdValidateRow(GridRowValidationEventArgs obj)
        {
            try
            {
                if (obj != null)
                {
                    objrowdbmlAataKoilOpeningStock = (dbmlAataKoilOpeningStock)obj.Row;

                    if (objrowdbmlAataKoilOpeningStock != null && AllowGridEdit)
                    {
                            returndbmlAataKoilOpeningStock objGet;
                            if (objrowdbmlAataKoilOpeningStock.LastMonthReceiveQty > objrowdbmlAataKoilOpeningStock.Eligibility)
                            {
                                commonStatic.MessageBoxInformation("Receive Quantity should be less than Eligibility  \" Last Month Receive Qty \".");
                                SetFocusedGridColumn("LastMonthReceiveQty");
                                // Marking the row invalid keeps the grid on it. The return skips
                                // the edit-mode reset, so the user stays in edit mode until the
                                // row passes.
                                obj.IsValid = false;
                                return;
                            }
                            else if (objrowdbmlAataKoilOpeningStock.LastMonthSaleQty > objrowdbmlAataKoilOpeningStock.LastMonthReceiveQty)
                            {
                                commonStatic.MessageBoxInformation("Sale Quantity should be less than Receive Quantity  \" Last Month Receive Qty \".");
                                SetFocusedGridColumn("LastMonthSaleQty");
                                obj.IsValid = false;
                                return;
                            }
                            // Stamps the shop id and both the create and update fields with the
                            // current user and time on every save, so the earlier create values
                            // are replaced too.
                            objrowdbmlAataKoilOpeningStock.FPSId = intFPSId;
                            objrowdbmlAataKoilOpeningStock.CreateId = SecurityInfoClient.UserId;
                            objrowdbmlAataKoilOpeningStock.UpdateId = SecurityInfoClient.UserId;
                            objrowdbmlAataKoilOpeningStock.CreateDate = DateTime.Now;
                            objrowdbmlAataKoilOpeningStock.UpdateDate = DateTime.Now;
                            if (commonStatic.MessageBoxConfirmation("Do you want to Update") == System.Windows.MessageBoxResult.Yes)
                            {
                                // The result arrives in AataKoilOpeningStockUpdateEditCompleted,
                                // which replaces the list and restores focus.
                                Agent.AataKoilOpeningStockUpdateEdit(objrowdbmlAataKoilOpeningStock,
                                                               AataKoilOpeningStockUpdateEditCompleted);

                            }
                            else
                            {
                                // If the user declines, the rows are reloaded from the service to
                                // drop the unsaved edits. An empty reload keeps the edited list as
                                // it is.
                                if (intFPSId > 0)
                                {
                                    if (dtMonth != null)
                                    {
                                        objGet = Agent.AataKoilOpeningStockGetbyMonthFPSId(dtMonth.Value, intFPSId);
                                        if (objGet != null && objGet.objdbmlAataKoilOpeningStock.Count > 0)
                                        {
                                            objListdbmlAataKoilOpeningStock = objGet.objdbmlAataKoilOpeningStock;
                                        }
                                    }
                                }
                                propGrd.View.FocusedRowHandle = obj.RowHandle;
                            }
                        
                    }

                    // Reached after a save, after a decline, or when edit mode was already off. It
                    // ends edit mode so later validations skip the checks until cmdEdit runs
                    // again.
                    AllowGridEdit = false;
                }
            }
            catch (Exception ee)
            {
                string MethodName = MethodBase.GetCurrentMethod().Name;
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodName, ee.Message.ToString());
            }
        }

        private RelayCommand<EditorEventArgs> _cmdHiddenEditor;
        public RelayCommand<EditorEventArgs> cmdHiddenEditor
        {
            get { return _cmdHiddenEditor; }
            private set { _cmdHiddenEditor = value; }
        }

        /// <summary>
        /// Runs when a cell editor closes and recomputes the derived quantities. It returns early
        /// unless there is a grid from cmdEdit, an event, a selected row, a row list, and a row
        /// with a commodity, a category and a calculation date set.
        /// </summary>
        private void oncmdHiddenEditor(EditorEventArgs obj)
        {
            try
            {
                if (propGrd == null)
                {
                    return;
                }
                if (obj == null)
                {
                    return;
                }
                if (propGrd != null)
                {
                    // The new instance is immediately replaced by the event's row.
                    dbmlAataKoilOpeningStock row = new dbmlAataKoilOpeningStock();
                    row = (dbmlAataKoilOpeningStock)obj.Row;
                    if (objrowdbmlAataKoilOpeningStock == null)
                    {
                        return;
                    }
                    if (objListdbmlAataKoilOpeningStock == null)
                    {
                        return;
                    }
                    if (row.CommodityId == 0 || row.CategoryId == 0 || commonStatic.IsDateNull(row.CalculationDate))
                    {
                        return;
                    }

                    // Only the three quantity columns trigger the recomputation.
                    if (obj.Column.FieldName == "LastMonthReceiveQty" || obj.Column.FieldName == "LastMonthSaleQty" || obj.Column.FieldName=="Eligibility")
                    {
                        decimal intEligibility = 0;
                        // Each value goes through Convert.ToString and then decimal.TryParse, so a
                        // null or unparsable value counts as 0.
                        decimal.TryParse(Convert.ToString(row.Eligibility), out intEligibility);
                        decimal issueQty = 0;
                        decimal.TryParse(Convert.ToString(row.IssueQty), out issueQty);
                        decimal intLastMonthReceiveQty = 0;
                        decimal.TryParse(Convert.ToString(row.LastMonthReceiveQty), out intLastMonthReceiveQty);
                        decimal intLastMonthSaleQty = 0;
                        decimal.TryParse(Convert.ToString(row.LastMonthSaleQty), out intLastMonthSaleQty);
                        decimal intBalanceQty = 0;
                        decimal.TryParse(Convert.ToString(row.BalanceQty), out intBalanceQty);
                        // Balance is receive minus sale, and issue is eligibility minus balance.
                        // The stored IssueQty and BalanceQty read above are overwritten, so only
                        // eligibility, receive and sale affect the result. With eligibility 50,
                        // receive 40 and sale 30, balance is 10 and issue is 40.
                        intBalanceQty = intLastMonthReceiveQty - intLastMonthSaleQty;
                        issueQty = intEligibility - intBalanceQty;
                        // The inputs come from the event's row, but the results are written to
                        // objrowdbmlAataKoilOpeningStock.
                        objrowdbmlAataKoilOpeningStock.BalanceQty =intBalanceQty;
                        objrowdbmlAataKoilOpeningStock.IssueQty = issueQty;
                    }
                }

            }
            catch (Exception ee)
            {
                string MethodName = MethodBase.GetCurrentMethod().Name;
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodName, ee.Message.ToString());
            }
        }
        #endregion

        #region WCF

        /// <summary>
        /// Callback for the asynchronous commodity load started in OnLoad. Reading e.Result on
        /// generated WCF event args throws when the call failed, and that exception is caught and
        /// shown here.
        /// </summary>
        private void CommodityGetAllCompleted(object sender, CommodityGetAllCompletedEventArgs e)
        {
            try
            {
                returndbmlCommodity objreturn = e.Result;
                if (objreturn.objdbmlStatus.StatusId == 1)
                {
                    objdbmlCommodityList = objreturn.objdbmlCommodity;
                }
                else
                {
                    commonStatic.MessageBoxError(objreturn.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                string MethodName = MethodBase.GetCurrentMethod().Name;
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodName, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Callback for the active-shop load started in OnLoad, which fills the header list on
        /// success. oncmdGetAll does not use this list and looks up the shop by number itself.
        /// </summary>
        private void ActiveFPSGetAllCompleted(object sender, ActiveFPSGetAllCompletedEventArgs e)
        {
            try
            {
                returndbmlActiveFPS objreturn = e.Result;
                if (objreturn.objdbmlStatus.StatusId == 1)
                {
                    objdbmlActiveHeaderViewList = objreturn.objdbmlActiveHeaderView;

                }
                else
                {
                    commonStatic.MessageBoxError(objreturn.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                string MethodName = MethodBase.GetCurrentMethod().Name;
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodName, ex.Message.ToString());
            }
        }


        /// <summary>
        /// Callback for the update sent from oncmdValidateRow. On success it replaces the grid rows
        /// with the list returned by the server and refocuses the row handle captured in oncmdEdit,
        /// which relies on propGrd having been set by that command.
        /// </summary>
        public void AataKoilOpeningStockUpdateEditCompleted(object sender, AataKoilOpeningStockUpdateEditCompletedEventArgs e)
        {
            try
            {
                returndbmlAataKoilOpeningStock objreturn = e.Result;
                if (objreturn.objdbmlStatus.StatusId == 1)
                {
                    
                    objListdbmlAataKoilOpeningStock = objreturn.objdbmlAataKoilOpeningStock;
                    propGrd.View.FocusedRowHandle = intRowHandle;
                }
                else
                {
                    commonStatic.MessageBoxError(objreturn.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                string MethodName = MethodBase.GetCurrentMethod().Name;
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodName, ex.Message.ToString());
            }
        }


        #endregion
    }
}
