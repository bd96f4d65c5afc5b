/*
 * Holds the state of a payment process screen: the current payment process header row, its detail
 * rows, its order references, a GOI allocation view, lookup lists for commodities, units, scheme
 * categories and properties, and several workflow collections. Printing depends on load order:
 * oncmdReportViewerLoad first captures the report viewer control, and oncmdPrint then sends the
 * current header's id to that viewer. Some setters raise property-change notifications so bound
 * controls refresh, while others, such as the global copies and the workflow collections, only
 * store the value. Errors while printing are reported through the shared message-box exception
 * handler instead of being rethrown.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using Common;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using DevExpress.Xpf.Grid;
using System.Data.Services.Client;
using Common.SmartePDSService;
using CommodityModule.ViewModels;
using DevExpress.Xpf.Bars;
using System.Reflection;
using GalaSoft.MvvmLight.Command;

using Common.CustomControls;
using CommodityModule.ChildWindow;
using DevExpress.Xpf.Editors;



namespace CommodityModule.ViewModels
{
    /// <summary>
    /// Contains PaymentProcess Data
    /// </summary>
    public partial class PaymentProcessViewModel : VMbase, IConfirmNavigationRequest,INavigationAware
    {

        /// <summary>
        /// Readonly, so only a constructor can assign this Prism Confirmation request.
        /// </summary>
        private readonly InteractionRequest<Confirmation> navigationInteractionRequest;
        /// <summary>
        /// Left at DateTime.MinValue until assigned.
        /// </summary>
        DateTime objDateTime;

        #region Dialog Box Declaration
        /// <summary>
        /// Each of these dialog references starts as null and stays null until something assigns
        /// it.
        /// </summary>
        ucButtonControl objucButtonControl = null;
        ucWorkFlow objucWorkFlow = null;
        PaymentProcessSearchView objPaymentProcessSearchView = null;
        ucAttachment objucAttachment = null;
        ucTrack objucTrack = null;
        ucSubmitWindow objucSubmitWindow = null;
        ucChangeStatusWindow objucChangeStatusWindow = null;
        PaymentProcessGOIPopUpWindowView objPaymentProcessGOIPopUpWindowView = null;
        #endregion

       /// <summary>
       /// Starts at zero, as does intWFTypeId below.
       /// </summary>
       int intWFSequence = 0;
       Common.SmartePDSService.returndbmlPaymentProcess objreturndbmlPaymentProcess;
       int intWFTypeId = 0;

        #region Print
        /// <summary>
        /// Raising the notification lets any control bound to this flag enable or disable itself as
        /// soon as the value changes.
        /// </summary>
        public bool IsEnabledPrint
        {
            get { return _IsEnabledPrint; }
            set { _IsEnabledPrint = value; RaisePropertyChanged("IsEnabledPrint"); }
        }

        /// <summary>
        /// Stays null until oncmdReportViewerLoad stores the first report viewer that raises its
        /// load event.
        /// </summary>
        Common.CustomControls.ucReportViewerView objucReportViewerView = null;
        /// <summary>
        /// Prints only when a header row is selected and its id is positive, so a null row or an id
        /// of 0 or less does nothing.
        /// </summary>
        private void oncmdPrint(object obj)
        {
            try
            {
                if (rowPaymentProcess != null)
                {
                    if (rowPaymentProcess.PaymentProcessId > 0)
                    {
                        // Convert.ToInt32 throws OverflowException for an id outside the int
                        // range, and the catch below reports that error too. The viewer must
                        // already have been captured by oncmdReportViewerLoad, or this call throws
                        // and is handled the same way.
                        objucReportViewerView.ReportSetting("rptCommodityPaymentProcess", System.Convert.ToInt32(rowPaymentProcess.PaymentProcessId));
                        objucReportViewerView.ShowHandlerDialog();
                    }
                }
            }
            catch (Exception ex)
            {
                // Sends the handler the executing assembly name, the declaring type name, the
                // method name and the exception message.
                Common.ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }


        /// <summary>
        /// Returns a command that loads the report viewer.
        /// </summary>
        public RelayCommand<RoutedEventArgs> cmdReportViewerLoad { get; private set; }
        public ICommand cmdPrint { get; private set; }



        /// <summary>
        /// Keeps only the first viewer it receives, so later load events and sources of any other
        /// type are ignored, and a null argument does nothing.
        /// </summary>
        private void oncmdReportViewerLoad(RoutedEventArgs obj)
        {
            if (obj != null)
            {
                // The null check means a second load event cannot replace the viewer that was
                // stored first.
                if (objucReportViewerView == null && obj.OriginalSource is Common.CustomControls.ucReportViewerView)
                {
                    objucReportViewerView = (Common.CustomControls.ucReportViewerView)obj.OriginalSource;
                }
            }
        }





        #endregion



        #region............. Work Flow ........................
        public ObservableCollection<Common.SmartePDSService.dbmlWorkFlow> dbmlLstWorkFlow
        {
            get { return _dbmlLstWorkFlow; }
            // Notifies on every assignment, even when the same collection instance is assigned
            // again.
            set
            {
                _dbmlLstWorkFlow = value;
                RaisePropertyChanged("dbmlLstWorkFlow");
            }
        }


        public List<ActivityStatus> lstActivityStatus
        {
            get { return _lstActivityStatus; }
            set { _lstActivityStatus = value; RaisePropertyChanged("lstActivityStatus"); }
        }

        private ObservableCollection<dbmlBPWFElementLinkView> _objdbmlBPWFElementLinkViewForAdd;

        /// <summary>
        /// This setter and the other workflow collection setters below raise no notification, so
        /// replacing the whole collection does not refresh bindings. Adding or removing items still
        /// notifies, because ObservableCollection raises its own change events.
        /// </summary>
        public ObservableCollection<dbmlBPWFElementLinkView> objdbmlBPWFElementLinkViewForAdd
        {
            get { return _objdbmlBPWFElementLinkViewForAdd; }
            set { _objdbmlBPWFElementLinkViewForAdd = value; }
        }

        private ObservableCollection<dbmlBPWFElementLinkView> _objdbmlBPWFElementLinkView;

        public ObservableCollection<dbmlBPWFElementLinkView> objdbmlBPWFElementLinkView
        {
            get { return _objdbmlBPWFElementLinkView; }
            set { _objdbmlBPWFElementLinkView = value; }
        }

        private ObservableCollection<dbmlWorkFlowActivityView> _objdbmlWorkFlowActivityView;

        public ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityView
        {
            get { return _objdbmlWorkFlowActivityView; }
            set { _objdbmlWorkFlowActivityView = value; }
        }

        private ObservableCollection<dbmlWorkFlow> _objdbmlWorkFlow;

        public ObservableCollection<dbmlWorkFlow> objdbmlWorkFlow
        {
            get { return _objdbmlWorkFlow; }
            set { _objdbmlWorkFlow = value; }
        }
        #endregion........................................
        #region Property Declaration

        private dbmlPaymentProcess _objdbmlPaymentProcessRow;
        private ObservableCollection<dbmlPaymentProcessDetail> _objdbmlPaymentProcessDetail;
        private dbmlPaymentProcessDetail _objdbmlPaymentProcessDetailRow;
        private ObservableCollection<dbmlCommodity> _objdbmlCommodityList;
        private ObservableCollection<dbmlUOM> _objdbmlUOMList;
        private ObservableCollection<dbmlSchemeCategoryView> _objdbmlSchemeCategoryView;
        private ObservableCollection<dbmlSchemeCategory> _objdbmlDistinctSchemeCategory;
        private ObservableCollection<dbmlCommodityCategory> _objdbmlCommodityCategory;

        /// <summary>
        /// Starts at zero.
        /// </summary>
        int intBusinessProcessId;

        #region Server Date And Workflow Actions
        /// <summary>
        /// The server date and the workflow action ids are plain fields; the nullable ones start as
        /// null.
        /// </summary>
        private System.DateTime _dtServerDate;
        private Nullable<int> _ActionId;
        private Nullable<int> _WorkFlowId;
        private Nullable<int> _HoldActionId;
        #endregion

        #endregion

        /// <summary>
        /// Starts as null, like each DataServiceQuery field in the region below.
        /// </summary>
        DataServiceContext _DSClient = null;
        #region................. Private DataService Declaration ......................
        DataServiceQuery _DSQuerySchmeCategory = null;
        DataServiceQuery _DSQueryPaymentType = null;
        DataServiceQuery _DSQueryPaymentMode = null;
        DataServiceQuery _DSQueryGOIAllocation = null;
        DataServiceQuery _DSQueryAllocationType = null;
        DataServiceQuery _DSQueryVendorRegistration = null;

        #endregion ..............................................................


        /// <summary>
        /// Contains Current PaymentProcess Row
        /// </summary>
        public dbmlPaymentProcess rowPaymentProcess
        {
            get { return _objdbmlPaymentProcessRow; }
            // oncmdPrint reads this row, so the selection in place when the print command runs
            // decides which payment process is printed.
            set
            {
                _objdbmlPaymentProcessRow = value;
                RaisePropertyChanged("rowPaymentProcess");
            }
        }

        /// <summary>
        /// Contains Current PaymentProcess Row
        /// </summary>
        public dbmlPaymentProcess rowGlobalPaymentProcess
        {
            // Backed by a different field than rowPaymentProcess, so setting one leaves the other
            // unchanged. The setter raises no notification.
            get { return _objGlobaldbmlPaymentProcessRow; }
            set
            {
                _objGlobaldbmlPaymentProcessRow = value;
                
            }
        }

        /// <summary>
        /// The global detail list and the global cancel detail list are plain stores with no change
        /// notification.
        /// </summary>
        public ObservableCollection<dbmlPaymentProcessDetail> listGlobalPaymentProcessDetail
        {
            get { return _objGlobaldbmlPaymentProcessDetail; }
            set { _objGlobaldbmlPaymentProcessDetail = value; }
        }

        public ObservableCollection<dbmlPaymentProcessDetail> listGlobalCancelPaymentProcessDetail
        {
            get { return _objGlobalCanceldbmlPaymentProcessDetail; }
            set { _objGlobalCanceldbmlPaymentProcessDetail = value; }
        }

        /// <summary>
        /// Contains List of PaymentProcessDetail for a Current PaymentProcess
        /// </summary>
        public ObservableCollection<dbmlPaymentProcessDetail> listPaymentProcessDetail
        {
            get { return _objdbmlPaymentProcessDetail; }
            // Notifies with the property's exact name; the string must match the property name, or
            // bindings will not see the change.
            set
            {
                _objdbmlPaymentProcessDetail = value;
                RaisePropertyChanged("listPaymentProcessDetail");
            }
        }

        /// <summary>
        /// Contains Current PaymentProcessDetail Row
        /// </summary>
        public dbmlPaymentProcessDetail rowPaymentProcessDetail
        {
            get { return _objdbmlPaymentProcessDetailRow; }
            set
            {
                _objdbmlPaymentProcessDetailRow = value;
                RaisePropertyChanged("rowPaymentProcessDetail");
            }
        }

        #region PaymentProcessOrderReference
        /// <summary>
        /// Contains List of PaymentProcessOrderReference for a Current PaymentProcess
        /// </summary>
        public ObservableCollection<dbmlPaymentProcessOrderReference> listPaymentProcessOrderReference
        {
            // Used together with rowPaymentProcessOrderReference for the selected reference row;
            // both setters raise notifications.
            get { return _objdbmlPaymentProcessOrderReference; }
            set
            {
                _objdbmlPaymentProcessOrderReference = value;
                RaisePropertyChanged("listPaymentProcessOrderReference");
            }
        }
        /// <summary>
        /// Contains Current PaymentProcessOrderReference Row
        /// </summary>
        public dbmlPaymentProcessOrderReference rowPaymentProcessOrderReference
        {
            get { return _objdbmlPaymentProcessOrderReferenceRow; }
            set
            {
                _objdbmlPaymentProcessOrderReferenceRow = value;
                RaisePropertyChanged("rowPaymentProcessOrderReference");
            }
        }

        /// <summary>
        /// Contains List of PaymentProcessOrderReferenceView for a Current PaymentProcess
        /// </summary>
        public ObservableCollection<dbmlPaymentProcessOrderReferenceView> listPaymentProcessOrderReferenceView
        {
            // The view list notifies when it is replaced, while the global view list below does
            // not.
            get { return _objdbmlPaymentProcessOrderReferenceView; }
            set
            {
                _objdbmlPaymentProcessOrderReferenceView = value;
                RaisePropertyChanged("listPaymentProcessOrderReferenceView");
            }
        }


        public ObservableCollection<dbmlPaymentProcessOrderReferenceView> listGlobalPaymentProcessOrderReferenceView
        {
            // Assigning a new list here leaves listPaymentProcessOrderReferenceView unchanged,
            // because each property has its own backing field.
            get { return _objdbmlGlobalPaymentProcessOrderReferenceView; }
            set { _objdbmlGlobalPaymentProcessOrderReferenceView = value; }
        }

        /// <summary>
        /// Contains Current PaymentProcessOrderReferenceView Row
        /// </summary>
        public dbmlPaymentProcessOrderReferenceView rowPaymentProcessOrderReferenceView
        {
            // Holds the selected view row and raises a notification on every assignment.
            get { return _objdbmlPaymentProcessOrderReferenceViewRow; }
            set
            {
                _objdbmlPaymentProcessOrderReferenceViewRow = value;
                RaisePropertyChanged("rowPaymentProcessOrderReferenceView");
            }
        }
        #endregion

        /// <summary>
        /// Contains List of  dbmlGOIAllocationPaymentProcessView
        /// </summary>
        public ObservableCollection<dbmlGOIAllocationPaymentProcessView> listGOIAllocationPaymentProcessView
        {
            // Replacing this list raises a notification so the allocation view bound to it
            // refreshes.
            get { return _objdbmlGOIAllocationPaymentProcessView; }
            set
            {
                _objdbmlGOIAllocationPaymentProcessView = value;
                RaisePropertyChanged("listGOIAllocationPaymentProcessView");
            }
        }

        /// <summary>
        /// Contains List of  dbmlCommodity
        /// </summary>
        public ObservableCollection<dbmlCommodity> objdbmlCommodityList
        {
            // The commodity and unit lists both raise notifications, so a newly loaded list
            // appears in bound controls.
            get { return _objdbmlCommodityList; }
            set { _objdbmlCommodityList = value; RaisePropertyChanged("objdbmlCommodityList"); }
        }
        /// <summary>
        /// Contains List of  dbmlUOM
        /// </summary>
        public ObservableCollection<dbmlUOM> objdbmlUOMList
        {
            get { return _objdbmlUOMList; }
            set { _objdbmlUOMList = value; RaisePropertyChanged("objdbmlUOMList"); }
        }

        /// <summary>
        /// Contains List of  dbmlSchemeCategoryView
        /// </summary>
        public ObservableCollection<dbmlSchemeCategoryView> objdbmlSchemeCategoryView
        {
            // Raises no notification, so a new collection assigned here is not shown until
            // something else refreshes the binding.
            get { return _objdbmlSchemeCategoryView; }
            set { _objdbmlSchemeCategoryView = value; }
        }

        /// <summary>
        /// Contains List of  dbmlSchemeCategory
        /// </summary>
        public ObservableCollection<dbmlSchemeCategory> objdbmlSchemeCategory
        {
            // The backing field is named _objdbmlDistinctSchemeCategory, but the notification
            // string is the property name, and bindings depend on that string.
            get { return _objdbmlDistinctSchemeCategory; }
            set { _objdbmlDistinctSchemeCategory = value; RaisePropertyChanged("objdbmlSchemeCategory"); }
        }

        public ObservableCollection<dbmlProperties> listProperty
        {
            // Raises a notification with the property's name each time the list is replaced.
            get { return _listProperty; }
            set { _listProperty = value; RaisePropertyChanged("listProperty"); }
        }



        /// <summary>
        /// Contains List of Authority Order objects.
        /// </summary>
        public ObservableCollection<dbmlAuthorityOrder> listdbmlAuthorityOrder
        {
            // Raises a notification each time the authority order list is replaced.
            get { return _listdbmlAuthorityOrder; }
            set { _listdbmlAuthorityOrder = value; RaisePropertyChanged("listdbmlAuthorityOrder"); }
        }
        #region Methods

        /// <summary>
        /// Defaults to false.
        /// </summary>
        bool _confirmNavigation;
        #endregion
    }


}
