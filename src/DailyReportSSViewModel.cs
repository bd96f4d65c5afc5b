/*
 * Sets up a goods-issue screen when it is navigated to, and adds a column-level quantity check for
 * DevExpress grids. On navigation, the business-process id and document id are read from the
 * navigation parameters. For one process id, two lookup lists are requested, with their completion
 * handlers passed along. The view title is built, commands are initialised, and an existing
 * document's detail is loaded when one is referenced. Grid columns opt in to validation through an
 * attached property; the shared handler then picks its quantity check from the column name and the
 * focused row's type. A separate rule rejects empty text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using Common;
using Common.ServiceAgent;
using Common.CustomControls;
using Common.SmartePDSService;

namespace CommodityModule.ViewModels
{
    public partial class GoodsIssueViewModel : VMbase, INavigationAware, IConfirmNavigationRequest
    {
        #region Interface Operation
        #region LoadingInterface

        /// <summary>
        /// Called when the implementer has been navigated to.
        /// </summary>
        /// <param name="navigationContext">The navigation context.</param>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            int intId;
            string id = navigationContext.Parameters["BusinessProcessId"];
            //1. Load the viewmodels acc to the Business process
            if (!string.IsNullOrEmpty(id))
            {
                // A non-numeric id leaves intId at 0, so intBusinessProcessId becomes 0 and no
                // lookup lists are requested.
                Int32.TryParse(id, out intId);
                intBusinessProcessId = intId;

                // Both lookup requests use the same set of scheme-type ids, and their results
                // arrive through the named completion handlers, not as return values.
                if (intBusinessProcessId == 1122)
                {
                    //To Get The List Of DistinctSchemeCategoryViewGetBySchemeTypeIdsInList
                    AgentCommodity.DistinctSchemeCategoryViewGetBySchemeTypeIdsInList(CommonHardCodeFunctions.GetDistinctSchemeCategoryViewGetBySchemeTypeIdsAll(), DistinctSchemeCategoryViewGetBySchemeTypeIdsInListCompleted);

                    //To Get The List Of CommodityCategoryGetBySchemeTypeIdsInList
                    AgentCommodity.CommodityCategoryGetBySchemeTypeIdsInList(CommonHardCodeFunctions.GetDistinctSchemeCategoryViewGetBySchemeTypeIdsAll(), CommodityCategoryGetBySchemeTypeIdsInListCompleted);
                }

                // A missing or empty DocId gives 0, which means no existing document; the detail
                // load further down runs only for a positive id.
                intNavGoodsIssueHeaderId = string.IsNullOrEmpty(navigationContext.Parameters["DocId"]) ? 0 : System.Convert.ToInt32(navigationContext.Parameters["DocId"]);
                // FirstOrDefault returns null when no process matches the id, and the title logic
                // below allows for that.
                this.CurrentItem = commonStatic.dbmlBusinessProcessList.FirstOrDefault(item => item.BusinessProcessId == System.Convert.ToInt32(id));
                RaisePropertyChanged("CurrentItem");

                //Set the Header Title
                ViewTitle = System.Convert.ToString(navigationContext.Parameters["ViewTitleHin"])
                    + "  " +
                    System.Convert.ToString(navigationContext.Parameters["ViewTitleEng"]);
                // Title order: with both Hindi and English titles set, the result is "Hindi /
                // English". With only one set, that one is used. With neither, BusinessProcessName
                // is used. With no matching CurrentItem, the two navigation parameters joined by
                // two spaces are kept. For example, ViewTitleHindi "X" with an empty ViewTitle
                // gives "X".
                if (this.CurrentItem != null && !string.IsNullOrEmpty(this.CurrentItem.ViewTitleHindi) && !string.IsNullOrEmpty(this.CurrentItem.ViewTitle))
                    ViewTitle = System.Convert.ToString(this.CurrentItem.ViewTitleHindi)
                        + " / " +
                        System.Convert.ToString(this.CurrentItem.ViewTitle);
                else if (this.CurrentItem != null)
                    ViewTitle = !string.IsNullOrEmpty(this.CurrentItem.ViewTitleHindi)
                        ? System.Convert.ToString(this.CurrentItem.ViewTitleHindi)
                        : !string.IsNullOrEmpty(this.CurrentItem.ViewTitle)
                            ? System.Convert.ToString(this.CurrentItem.ViewTitle)
                            : this.CurrentItem.BusinessProcessName;

                // Commands are created before the detail load, so they exist by the time the
                // loaded document is shown.
                InitializeCommands();
                // The detail is fetched only when the track control is present and DocId named a
                // real document.
                if (objucTrack != null && intNavGoodsIssueHeaderId > 0)
                {
                    GetGoodsIssueDeatilByAckId();
                }

                // The busy flag is cleared only on this branch; navigating with an empty
                // BusinessProcessId leaves every field untouched.
                isBusy = false;
            }
        }

        #endregion
        #endregion
    }

    /// <summary>
    /// A concrete list type, so that a set of rules can be declared in markup and assigned as the
    /// attached property's value.
    /// </summary>
    public class ValidationRulesCollection : System.Collections.Generic.List<ValidationRule>
    {
        public ValidationRulesCollection() { }
    }

    public static class GridColumnValidationHelper
    {
        /// <summary>
        /// Defaults to null. Only whether the value is null matters here: a non-null value switches
        /// column validation on, and the handler chooses its check by column name without reading
        /// the rules.
        /// </summary>
        public static readonly DependencyProperty ValidationRulesProperty =
            DependencyProperty.RegisterAttached("ValidationRules",
                typeof(ValidationRulesCollection), typeof(GridColumnValidationHelper),
                new PropertyMetadata(null, OnValidationRulesChanged));
        public static ValidationRulesCollection GetValidationRules(DevExpress.Xpf.Grid.GridColumn obj)
        {
            return (ValidationRulesCollection)obj.GetValue(ValidationRulesProperty);
        }
        public static void SetValidationRules(DevExpress.Xpf.Grid.GridColumn obj, ValidationRulesCollection value)
        {
            obj.SetValue(ValidationRulesProperty, value);
        }
        /// <summary>
        /// Targets that are not GridColumn are ignored.
        /// </summary>
        static void OnValidationRulesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DevExpress.Xpf.Grid.GridColumn column = d as DevExpress.Xpf.Grid.GridColumn;
            if (column == null) return;
            // Detaching first keeps a repeated assignment from subscribing the handler twice;
            // assigning null leaves it detached.
            column.Validate -= OnColumnValidate;
            if (e.NewValue != null) column.Validate += OnColumnValidate;
        }
        /// <summary>
        /// Each case first confirms that the focused row's runtime class name matches the expected
        /// row type, then casts it. It works out the remaining balance and compares the entered
        /// value with it. Blank or whitespace input leaves e unchanged, a non-numeric value is
        /// marked invalid, and a value above the balance is rejected with the balance in the
        /// message.
        /// </summary>
        static void OnColumnValidate(object sender, DevExpress.Xpf.Grid.GridCellValidationEventArgs e)
        {
            try
            {
                DevExpress.Xpf.Grid.GridColumn column = (DevExpress.Xpf.Grid.GridColumn)sender;

                // The grid is taken to be the column's Parent; a different parent type throws and
                // ends in the catch block.
                DevExpress.Xpf.Grid.GridControl _GridControl = (DevExpress.Xpf.Grid.GridControl)column.Parent;
                switch (column.Name)
                {
                    case "colPlanForThisToken":
                        // A focused row of another type falls through to break with e unchanged.
                        if (_GridControl.View.FocusedRow.GetType().Name == "dbmlGoodsIssueLoadingSummary")
                        {
                            dbmlGoodsIssueLoadingSummary item = (dbmlGoodsIssueLoadingSummary)_GridControl.View.FocusedRow;
                            if (column.Name == "colPlanForThisToken")
                            {
                                object val1 = _GridControl.GetFocusedRowCellValue("PlanForThisToken");
                                object val2 = _GridControl.GetFocusedRowCellValue("OrderQuantity");
                                object val3 = _GridControl.GetFocusedRowCellValue("IssuedInOtherToken");

                                if (item != null)
                                {
                                    if (!string.IsNullOrWhiteSpace(Convert.ToString(e.Value)))
                                    {
                                        decimal dec = 0;
                                        // A null IssuedInOtherToken counts as 0. For example,
                                        // OrderQuantity 100 with 30 issued in other tokens gives a
                                        // balance of 70: entering 80 is rejected with the message
                                        // "…greater than  70", while 70 passes.
                                        decimal balance = Convert.ToDecimal(item.OrderQuantity - (item.IssuedInOtherToken ?? 0));

                                        // Parsing uses the current culture, so the accepted
                                        // decimal separator follows the user's locale.
                                        if (decimal.TryParse(Convert.ToString(e.Value), out dec))
                                        {
                                            // The comparison is strict, so a value equal to the
                                            // balance is valid.
                                            if (balance < dec)
                                            {
                                                e.IsValid = false;
                                                e.ErrorContent = "Plan Quantity must not be greater than  " + balance;
                                            }
                                            else
                                            {
                                                e.IsValid = true;
                                                e.ErrorContent = "";
                                            }
                                        }
                                        else
                                        {
                                            e.IsValid = false;
                                            e.ErrorContent = "Invalid value";
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    case "colIndentQuantity":
                        if (_GridControl.View.FocusedRow.GetType().Name == "dbmlIssueOrderIndent")
                        {
                            dbmlIssueOrderIndent item = (dbmlIssueOrderIndent)_GridControl.View.FocusedRow;
                            if (column.Name == "colIndentQuantity")
                            {
                                object val1 = _GridControl.GetFocusedRowCellValue("IndentQuantity");
                                object val2 = _GridControl.GetFocusedRowCellValue("AllreadyLifted");
                                object val3 = _GridControl.GetFocusedRowCellValue("Quota");

                                if (item != null)
                                {
                                    if (!string.IsNullOrWhiteSpace(Convert.ToString(e.Value)))
                                    {
                                        decimal dec = 0;
                                        // The balance is the quota minus what has already been
                                        // lifted. For example, Quota 50 and AllreadyLifted 20 give
                                        // 30, so 31 is rejected and 30 is accepted.
                                        decimal balance = Convert.ToDecimal(item.Quota - item.AllreadyLifted);

                                        if (decimal.TryParse(Convert.ToString(e.Value), out dec))
                                        {
                                            if (balance < dec)
                                            {
                                                e.IsValid = false;
                                                e.ErrorContent = "Plan Quantity must not be greater than  " + balance;
                                            }
                                            else
                                            {
                                                e.IsValid = true;
                                                e.ErrorContent = "";
                                            }
                                        }
                                        else
                                        {
                                            e.IsValid = false;
                                            e.ErrorContent = "Invalid value";
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    case "colReceivedQuantity":
                        if (_GridControl.View.FocusedRow.GetType().Name == "dbmlGoodsReceiptIndentWiseView")
                        {
                            dbmlGoodsReceiptIndentWiseView item = (dbmlGoodsReceiptIndentWiseView)_GridControl.View.FocusedRow;
                            if (column.Name == "colReceivedQuantity")
                            {
                                object val1 = _GridControl.GetFocusedRowCellValue("ZZBalanceQuantity");

                                if (item != null)
                                {
                                    if (!string.IsNullOrWhiteSpace(Convert.ToString(e.Value)))
                                    {
                                        decimal dec = 0;
                                        // Here the row already carries its balance, and that value
                                        // is used directly as the upper limit.
                                        decimal balance = Convert.ToDecimal(item.ZZBalanceQuantity);

                                        if (decimal.TryParse(Convert.ToString(e.Value), out dec))
                                        {
                                            if (balance < dec)
                                            {
                                                e.IsValid = false;
                                                // The message differs from the other cases only in
                                                // naming the received quantity.
                                                e.ErrorContent = "Received Quantity must not be greater than  " + balance;
                                            }
                                            else
                                            {
                                                e.IsValid = true;
                                                e.ErrorContent = "";
                                            }
                                        }
                                        else
                                        {
                                            e.IsValid = false;
                                            e.ErrorContent = "Invalid value";
                                        }
                                    }
                                }
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                // Any exception during the check is reported in a message box with the assembly,
                // class and method names. The validation result stays as it was before the
                // exception.
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name.ToString(), ex.Message.ToString());
            }
        }
    }

    public class LengthValidationRule : ValidationRule
    {
        /// <summary>
        /// A null value, or one that is not a string, becomes null through the as-cast and fails
        /// like empty text. Whitespace-only text passes.
        /// </summary>
        public override ValidationResult Validate(object value,
            System.Globalization.CultureInfo cultureInfo)
        {
            string strValue = value as string;
            if (string.IsNullOrEmpty(strValue))
            {
                return new ValidationResult(false,
                    "Value shouldn't be empty");
            }

            return ValidationResult.ValidResult;
        }
    }
}
