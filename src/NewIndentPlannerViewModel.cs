/*
 * Holds the state of an indent planner screen as bindable properties, most of which raise a change
 * notification through RaisePropertyChanged so the view refreshes when a whole collection or row
 * is replaced. The planner header row and its detail, godown-summary and commodity-summary
 * collections each have a "Global" counterpart whose setter raises no notification. Drop-down
 * sources, search filters and workflow values sit alongside, and assigning ActionId also re-runs
 * BindWorkFlow. Command fields are declared with the argument types they receive from the view.
 * CreateCalander fills objdbmlMonthYearList with one entry per month across a year range derived
 * from the server date and helper offsets.
 */
#region Namespace
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows;
using System.Windows.Input;
using Microsoft.Practices.Prism;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using GalaSoft.MvvmLight.Command;
using System.Windows.Controls.Primitives;
using DevExpress.Xpf.Editors;
using DevExpress.Data;
using DevExpress.Xpf.Grid;
using Common;
using Common.CustomControls;
using CommodityModule;
using CommodityModule.ChildWindow;
using Common.ServiceAgent.MasterWCFAgent;
using Common.SmartePDSService;
using System.Data.Services.Client;
using Common.WCFDataServiceRefrence;
using System.Reflection;

#endregion

namespace CommodityModule.ViewModels
{
    public partial class NewIndentPlannerViewModel : VMbase, IConfirmNavigationRequest, INavigationAware
    {
        #region Declarations
        /// <summary>
        /// Prism interaction request carrying a Confirmation; being readonly, it can only be
        /// assigned in a field initializer or a constructor.
        /// </summary>
        readonly InteractionRequest<Confirmation> navigationInteractionRequest;

        //User Control Declartion
        private ucButtonControl objucButtonControl;
        /// <summary>
        /// References to the screen's user controls and child windows, held as fields so other
        /// members of the view model can reach the same instances.
        /// </summary>
        private ucWorkFlow objucWorkFlow;
        private cwIndentPlannerSearchView objcwIndentPlannerSearchView;
        private edmxIndentPlannerView objedmxIndentPlannerView = null;
        private ucAttachment objucAttachment;
        private ucTrack objucTrack;
        private ucSubmitWindow objucSubmitWindow;
        private ucChangeStatusWindow objucChangeStatusWindow;
        private int intWFSequence;
        /// <summary>
        /// Two fields of the same returndbmlIndentPlanner type, one named with an Old suffix, so
        /// each can hold a separate instance.
        /// </summary>
        private returndbmlIndentPlanner objreturndbmlIndentPlanner;
        private returndbmlIndentPlanner objreturndbmlIndentPlannerOld;
        /// <summary>
        /// This property and the workflow collections down to objdbmlWorkFlow have plain setters
        /// with no change notification. Assigning a new collection does not refresh bindings; only
        /// adds and removes inside the existing ObservableCollection reach the view.
        /// </summary>
        public ObservableCollection<dbmlBPWFElementLinkView> objdbmlBPWFElementLinkViewForAdd
        {
            get { return _objdbmlBPWFElementLinkViewForAdd; }
            set { _objdbmlBPWFElementLinkViewForAdd = value; }
        }
        private ObservableCollection<dbmlBPWFElementLinkView> _objdbmlBPWFElementLinkViewForAdd;
        public ObservableCollection<dbmlBPWFElementLinkView> objdbmlBPWFElementLinkView
        {
            get { return _objdbmlBPWFElementLinkView; }
            set { _objdbmlBPWFElementLinkView = value; }
        }
        private ObservableCollection<dbmlBPWFElementLinkView> _objdbmlBPWFElementLinkView;
        public ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityView
        {
            get { return _objdbmlWorkFlowActivityView; }
            set { _objdbmlWorkFlowActivityView = value; }
        }
        private ObservableCollection<dbmlWorkFlowActivityView> _objdbmlWorkFlowActivityView;
        public ObservableCollection<dbmlWorkFlow> objdbmlWorkFlow
        {
            get { return _objdbmlWorkFlow; }
            set { _objdbmlWorkFlow = value; }
        }
        private ObservableCollection<dbmlWorkFlow> _objdbmlWorkFlow;
        /// <summary>
        /// Same element type as objdbmlWorkFlow, but this setter notifies, so replacing the whole
        /// list does update bound controls.
        /// </summary>
        public ObservableCollection<dbmlWorkFlow> dbmlLstWorkFlow
        {
            get { return _dbmlLstWorkFlow; }
            set
            {
                _dbmlLstWorkFlow = value;
                RaisePropertyChanged("dbmlLstWorkFlow");
            }
        }

        public List<ActivityStatus> lstActivityStatus
        {
            get { return _lstActivityStatus; }
            set
            {
                _lstActivityStatus = value;
                RaisePropertyChanged("lstActivityStatus");
            }
        }

        //Drop Down DataSource
        private ObservableCollection<dbmlUOM> _objdbmlUOMList;
        /// <summary>
        /// Backing fields for the drop-down sources. Each public setter raises the notification
        /// with its own property name as a string, and that string must match the property name
        /// exactly or bound combos will not refresh.
        /// </summary>
        private ObservableCollection<dbmlGodown> _objdbmlGodownList;
        private ObservableCollection<dbmlSchemeCategory> _objdbmlSchemeTypeList;
        private ObservableCollection<dbmlProperties> _objdbmlPropertyList;
        private ObservableCollection<dbmlCommodity> _objdbmlCommodityList;

        public ObservableCollection<dbmlUOM> objdbmlUOMList
        {
            get { return _objdbmlUOMList; }
            set
            {
                _objdbmlUOMList = value;
                RaisePropertyChanged("objdbmlUOMList");
            }
        }
        public ObservableCollection<dbmlGodown> objdbmlGodownList
        {
            get { return _objdbmlGodownList; }
            set
            {
                _objdbmlGodownList = value;
                RaisePropertyChanged("objdbmlGodownList");
            }
        }
        public ObservableCollection<dbmlSchemeCategory> objdbmlSchemeTypeList
        {
            get { return _objdbmlSchemeTypeList; }
            set
            {
                _objdbmlSchemeTypeList = value;
                RaisePropertyChanged("objdbmlSchemeTypeList");
            }
        }
        public ObservableCollection<dbmlProperties> objdbmlPropertyList
        {
            get { return _objdbmlPropertyList; }
            set
            {
                _objdbmlPropertyList = value;
                RaisePropertyChanged("objdbmlPropertyList");
            }
        }
        public ObservableCollection<dbmlCommodity> objdbmlCommodityList
        {
            get { return _objdbmlCommodityList; }
            set
            {
                _objdbmlCommodityList = value;
                RaisePropertyChanged("objdbmlCommodityList");
            }
        }
        /// <summary>
        /// Setter without notification: a replaced godown requirement list is not pushed to the
        /// view.
        /// </summary>
        public ObservableCollection<dbmlGodownRequirement> objdbmlGodownRequirementList
        {
            get { return _objdbmlGodownRequirementList; }
            set { _objdbmlGodownRequirementList = value; }
        }
        //Main Table
        private dbmlIndentPlanner _objdbmlIndentPlannerRow;
        /// <summary>
        /// The Global row has a non-notifying setter, so it can be reassigned without disturbing
        /// whatever is bound to objdbmlIndentPlannerRow.
        /// </summary>
        private dbmlIndentPlanner _objGlobaldbmlIndentPlannerRow;

        public ObservableCollection<dbmlIndentPlanner> objdbmlIndentPlannerList
        {
            get { return _objdbmlIndentPlannerList; }
            set
            {
                _objdbmlIndentPlannerList = value;
                RaisePropertyChanged("objdbmlIndentPlannerList");
            }
        }
        public dbmlIndentPlanner objdbmlIndentPlannerRow
        {
            get { return _objdbmlIndentPlannerRow; }
            set
            {
                _objdbmlIndentPlannerRow = value;
                RaisePropertyChanged("objdbmlIndentPlannerRow");
            }
        }
        public dbmlIndentPlanner objGlobaldbmlIndentPlannerRow
        {
            get { return _objGlobaldbmlIndentPlannerRow; }
            set { _objGlobaldbmlIndentPlannerRow = value; }
        }

        //Childs Entity
        private dbmlIndentPlannerDetail _objdbmlIndentPlannerDetailRow;

        private dbmlIndentPlannerCommoditySummary _objdbmlIndentPlannerCommoditySummaryRow;
        /// <summary>
        /// A second commodity-summary row field with a doubled prefix. It backs
        /// objdbmldbmlIndentPlannerCommoditySummaryRow separately from
        /// objdbmlIndentPlannerCommoditySummaryRow, so the two properties can point at different
        /// rows.
        /// </summary>
        private dbmlIndentPlannerCommoditySummary _objdbmldbmlIndentPlannerCommoditySummaryRow;

        public ObservableCollection<dbmlIndentPlannerDetail> objdbmlIndentPlannerDetailList
        {
            get { return _objdbmlIndentPlannerDetailList; }
            set
            {
                _objdbmlIndentPlannerDetailList = value;
                RaisePropertyChanged("objdbmlIndentPlannerDetailList");
            }
        }
        /// <summary>
        /// Global detail list: replacing it raises no notification, unlike
        /// objdbmlIndentPlannerDetailList above.
        /// </summary>
        public ObservableCollection<dbmlIndentPlannerDetail> objGlobaldbmlIndentPlannerDetailList
        {
            get { return _objGlobaldbmlIndentPlannerDetailList; }
            set { _objGlobaldbmlIndentPlannerDetailList = value; }
        }
        public dbmlIndentPlannerDetail objdbmlIndentPlannerDetailRow
        {
            get { return _objdbmlIndentPlannerDetailRow; }
            set
            {
                _objdbmlIndentPlannerDetailRow = value;
                RaisePropertyChanged("objdbmlIndentPlannerDetailRow");
            }
        }
        public ObservableCollection<dbmlIndentPlannerGodownSummary> objdbmlIndentPlannerGodownSummaryList
        {
            get { return _objdbmlIndentPlannerGodownSummaryList; }
            set
            {
                _objdbmlIndentPlannerGodownSummaryList = value;
                RaisePropertyChanged("objdbmlIndentPlannerGodownSummaryList");
            }
        }
        /// <summary>
        /// Global godown summary list, again without notification on assignment.
        /// </summary>
        public ObservableCollection<dbmlIndentPlannerGodownSummary> objGLobaldbmlIndentPlannerGodownSummaryList
        {
            get { return _objGLobaldbmlIndentPlannerGodownSummaryList; }
            set { _objGLobaldbmlIndentPlannerGodownSummaryList = value; }
        }


        public dbmlIndentPlannerCommoditySummary objdbmlIndentPlannerCommoditySummaryRow
        {
            get { return _objdbmlIndentPlannerCommoditySummaryRow; }
            set
            {
                _objdbmlIndentPlannerCommoditySummaryRow = value;
                RaisePropertyChanged("objdbmlIndentPlannerCommoditySummaryRow");
            }
        }
        public ObservableCollection<dbmlIndentPlannerCommoditySummary> objdbmlIndentPlannerCommoditySummaryList
        {
            get { return _objdbmlIndentPlannerCommoditySummaryList; }
            set
            {
                _objdbmlIndentPlannerCommoditySummaryList = value;
                RaisePropertyChanged("objdbmlIndentPlannerCommoditySummaryList");
            }
        }

        /// <summary>
        /// Global commodity summary list with a plain setter; only the non-Global list notifies the
        /// view.
        /// </summary>
        public ObservableCollection<dbmlIndentPlannerCommoditySummary> objGlobaldbmlIndentPlannerCommoditySummaryList
        {
            get { return _objGlobaldbmlIndentPlannerCommoditySummaryList; }
            set { _objGlobaldbmlIndentPlannerCommoditySummaryList = value; }
        }

        public dbmlIndentPlannerCommoditySummary objdbmldbmlIndentPlannerCommoditySummaryRow
        {
            get { return _objdbmldbmlIndentPlannerCommoditySummaryRow; }
            set
            {
                _objdbmldbmlIndentPlannerCommoditySummaryRow = value;
                RaisePropertyChanged("objdbmldbmlIndentPlannerCommoditySummaryRow");
            }
        }

        private ObservableCollection<dbmlSchemeCategoryView> _objdbmlSchemeCategoryView;
        public ObservableCollection<dbmlSchemeCategoryView> objdbmlSchemeCategoryView
        {
            get { return _objdbmlSchemeCategoryView; }
            set { _objdbmlSchemeCategoryView = value; }
        }

        private ObservableCollection<dbmlSchemeCategory> _objdbmlDistinctSchemeCategory;
        /// <summary>
        /// The public name objdbmlSchemeCategory is backed by _objdbmlDistinctSchemeCategory. The
        /// notification uses the public name, which is the name bindings listen for.
        /// </summary>
        public ObservableCollection<dbmlSchemeCategory> objdbmlSchemeCategory
        {
            get { return _objdbmlDistinctSchemeCategory; }
            set
            {
                _objdbmlDistinctSchemeCategory = value;
                RaisePropertyChanged("objdbmlSchemeCategory");
            }
        }
        /// <summary>
        /// Bindable flag raised on every assignment, including assignments of the same value, since
        /// the setter does no equality check.
        /// </summary>
        public bool IsEnabledbtnGetRequirment
        {
            get { return _IsEnabledbtnGetRequirment; }
            set
            {
                _IsEnabledbtnGetRequirment = value;
                RaisePropertyChanged("IsEnabledbtnGetRequirment");
            }
        }

        //Declartion For Searching Screen
        public string txtHeaderSearch
        {
            get { return _txtHeaderSearch; }
            set
            {
                _txtHeaderSearch = value;
                RaisePropertyChanged("txtHeaderSearch");
            }
        }
        /// <summary>
        /// Nullable so an empty date editor maps to null rather than to DateTime.MinValue.
        /// </summary>
        public DateTime? FromDate
        {
            get { return _dtFromDate; }
            set
            {
                _dtFromDate = value;
                RaisePropertyChanged("FromDate");
            }
        }
        public DateTime? ToDate
        {
            get { return _dtToDate; }
            set
            {
                _dtToDate = value;
                RaisePropertyChanged("ToDate");
            }
        }
        private DateTime? _dtFromDate;
        private DateTime? _dtToDate;

        /// <summary>
        /// Private, so the view cannot bind to it; the grid reference is for use inside the view
        /// model only.
        /// </summary>
        private GridControl propGrd
        {
            get { return _Propgrd; }
            set { _Propgrd = value; }
        }

        /// <summary>
        /// Notifying flag that bound grid editing settings can follow.
        /// </summary>
        public bool AllowGridEdit
        {
            get { return _AllowGridEdit; }
            set
            {
                _AllowGridEdit = value;
                RaisePropertyChanged("AllowGridEdit");
            }
        }

        public bool blnIsVisibleEdit
        {
            get { return _blnIsVisibleEdit; }
            set
            {
                _blnIsVisibleEdit = value;
                RaisePropertyChanged("blnIsVisibleEdit");
            }
        }

        //Declartion for LoadingData
        public bool EnableControl
        {
            get { return _EnableControl; }
            set
            {
                _EnableControl = value;
                RaisePropertyChanged("EnableControl");
            }
        }
        /// <summary>
        /// No change notification here: the row handle is read and written by code, not watched by
        /// the view.
        /// </summary>
        public int intRowHandle
        {
            get
            {
                return _intRowHandle;
            }
            set
            {
                _intRowHandle = value;
            }
        }

        /// <summary>
        /// Notifying busy flag; a bound busy indicator updates each time it is set.
        /// </summary>
        public bool isBusy
        {
            get { return _isBusy; }
            set
            {
                _isBusy = value;
                RaisePropertyChanged("isBusy");
            }
        }

        //Declartion WorkFlow
        private bool _confirmNavigation = false;
        /// <summary>
        /// Plain int, so it reads 0 until something assigns it.
        /// </summary>
        private int intBusinessProcessId;
        public string ViewTitle
        {
            get { return _ViewTitle; }
            set
            {
                _ViewTitle = value;
                RaisePropertyChanged("ViewTitle");
            }
        }
        public string dateFormat
        {
            get { return _dateFormat; }
            set
            {
                _dateFormat = value;
                RaisePropertyChanged("dateFormat");
            }
        }

        private int? _ActionId = null;
        /// <summary>
        /// The setter has no equality check, so every assignment, including null or an unchanged
        /// value, raises the notification and then calls BindWorkFlow.
        /// </summary>
        public int? ActionId
        {
            get { return _ActionId; }
            set
            {
                _ActionId = value;
                RaisePropertyChanged("ActionId");
                // BindWorkFlow runs after the notification, so handlers of the change see the new
                // ActionId before the workflow is rebound.
                BindWorkFlow();
            }
        }

        private int? _WorkFlowId = null;
        public int? WorkFlowId
        {
            get { return _WorkFlowId; }
            set
            {
                _WorkFlowId = value;
                RaisePropertyChanged("WorkFlowId");
            }
        }
        /// <summary>
        /// Nullable and null by default; it is not exposed as a property.
        /// </summary>
        private int? _HoldActionId = null;

        public string Remark
        {
            get { return _Remark; }
            set
            {
                _Remark = value;
                RaisePropertyChanged("Remark");
            }
        }
        public bool EnabledWF
        {
            get { return _EnabledWF; }
            set
            {
                _EnabledWF = value;
                RaisePropertyChanged("EnabledWF");
            }
        }
        private ObservableCollection<dbmlCommodityCategory> _objdbmlCommodityCategory;
        #endregion

        #region Commands
        /// <summary>
        /// RelayCommand&lt;T&gt; fields receive the bound event's arguments as their parameter, for
        /// example the grid row validation or new-row arguments. Plain ICommand fields leave the
        /// parameter type open.
        /// </summary>
        ICommand CommandButtonGotFocus;
        RelayCommand<RoutedEventArgs> CommandLayoutLoaded;
        RelayCommand<RoutedEventArgs> CommandSearchButtonClick;
        RelayCommand<RoutedEventArgs> CommandSelectedCard;
        RelayCommand<object> CommandDeleteIndent;

        RelayCommand<object> CommandSaveIndentPlanner;

        ICommand CommandExit;
        ICommand CommandBtnNew;
        ICommand CommandBtnSave;
        ICommand CommandBtnDelete;
        ICommand CommandBtnSearch;
        ICommand CommandBtnrefresh;
        ICommand CommandBtnPrint;
        ICommand CommandBtnAbout;
        ICommand CommandBtnaddressbook;
        ICommand CommandBtnsendBook;
        ICommand CommandDefaultButton;
        RelayCommand<RoutedEventArgs> CommandLinkAttachment;
        ICommand CommandWorkFlowStatus;
        ICommand CommandSubmitWorkFlowStatus;

        RelayCommand<EditValueChangedEventArgs> CommandPropertyValueChanged;
        ICommand CommandAllowEditing;
        RelayCommand<EditValueChangedEventArgs> CommandCalcDateSelectValueChanged;
        ICommand CommandAdjustGridEditing;
        RelayCommand<object> CommandItemTemplateSelect;
        RelayCommand<GridRowValidationEventArgs> CommandCustomRowValidation;
        RelayCommand<InitNewRowEventArgs> CommandInitNew;
        RelayCommand<System.Windows.Input.KeyEventArgs> CommandCancelRowEditing;
        RelayCommand<EditorEventArgs> CommandEnterToMoveFromSpecified;
        #endregion

        /// <summary>
        /// Filled by CreateCalander, which assigns a new collection, so this setter's notification
        /// rebinds the month/year drop-down.
        /// </summary>
        public ObservableCollection<dbmlMonthYear> objdbmlMonthYearList
        {
            get { return _objdbmlMonthYearList; }
            set
            {
                _objdbmlMonthYearList = value;
                RaisePropertyChanged("objdbmlMonthYearList");
            }
        }




        /// <summary>
        /// Builds the month/year list as Id, Month, Year and a display label, one entry per month
        /// from the start month of the start year to the current month of the end year. The whole
        /// run is wrapped in a try block, so a failure is reported rather than thrown to the
        /// caller.
        /// </summary>
        private void CreateCalander()
        {
            try
            {
                // The start year and start month come from the server date, while the end year and
                // the stopping month come from the local clock via DateTime.Now.
                DateTime dtServer = Agent.GetServerDate();
                // A DateTimeFormatInfo built with new is culture-independent, so GetMonthName
                // returns invariant month names whatever the user's culture.
                DateTimeFormatInfo format = new DateTimeFormatInfo();
                objdbmlMonthYearList = new ObservableCollection<dbmlMonthYear>();
                dbmlMonthYear objdbmlMonthYear = new dbmlMonthYear();
                int startYear, startMonth, endYear, cnt, flg1, flg2;
                // Adds the configured year offset to the server date and keeps only the year. For
                // example, an offset of -1 gives the year before the server year.
                startYear = Convert.ToDateTime(dtServer).AddYears(CommonHardCodeFunctions.GetStartYear()).Year;
                // Only the month part survives the month offset. With server month 2 and an offset
                // of -3 the result is 11; the year that the wrap crosses into is discarded, and
                // the year comes from startYear instead.
                startMonth = Convert.ToDateTime(dtServer).AddMonths(CommonHardCodeFunctions.GetStartMonth()).Month;
                endYear = System.DateTime.Now.Date.AddYears(CommonHardCodeFunctions.GetEndYear()).Year;
                cnt = 0;
                flg1 = startYear;
                // If startYear is greater than endYear, the loop body never runs and the list
                // stays empty but is still assigned.
                for (int num = startYear; num <= endYear; num++)
                {
                    flg2 = startMonth;
                    int j;
                    // Only the first year begins at startMonth; later years begin at 1 because of
                    // the reset below.
                    for (j = startMonth; j <= 12; j++)
                    {
                        objdbmlMonthYear = new dbmlMonthYear();
                        // cnt is never reset between years, so Ids run 1, 2, 3 and so on in
                        // insertion order across the whole range.
                        cnt = cnt + 1;
                        objdbmlMonthYear.Id = cnt;
                        objdbmlMonthYear.Month = j;
                        objdbmlMonthYear.Year = num;
                        // Substring(0, 4) keeps the first four characters of the year text, which
                        // is the full year for four-digit years. The label is the month name, " /
                        // ", then the year.
                        objdbmlMonthYear.MonthYear = format.GetMonthName(j) + " / " + num.ToString().Substring(0, 4);
                        objdbmlMonthYearList.Add(objdbmlMonthYear);

                        // Stops in the final year at the current local month. For example, with
                        // start year Y, startMonth 4, end year Y+1 and current month 6, Ids 1 to 9
                        // cover April to December of Y and Ids 10 to 15 cover January to June of
                        // Y+1.
                        if (endYear == num && j == DateTime.Now.Month)
                        {
                            break;
                        }
                    }
                    // j reaches 13 only when the inner loop ran through December without breaking.
                    // The reset makes the next year start in January. After a break in the final
                    // year, j stays at the current month, and the outer loop ends anyway.
                    if (j == 13)
                    {
                        startMonth = 1;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception is passed to ExceptionHandleClass with the assembly name, class
                // name, method name and message, and is not rethrown. Because the list was
                // assigned before the loop, entries added before the failure remain bound.
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
    }
}
