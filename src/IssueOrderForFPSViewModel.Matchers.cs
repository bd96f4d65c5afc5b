/*
 * Nested helper classes of the view model, each holding values in public fields and exposing a
 * predicate that tests one list item against them, for filtering indent rows, month-year lists,
 * workflow steps, opening stock and business processes. Callers must assign the fields before the
 * predicate runs, since a reference field left null makes the comparison throw. One class instead
 * forwards a Prism confirmation result to a stored callback.
 */
namespace CommodityModule.ViewModels
{
    using Common;
    using Common.SmartePDSService;
    using Microsoft.Practices.Prism;
    using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
    using Microsoft.Practices.Prism.Regions;
    using System;
    using System.Collections.Generic;
    using System.Data.Services.Client;
    using System.Linq;
    using System.Net.NetworkInformation;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Media.Animation;

    public partial class IssueOrderForFPSViewModel : VMbase, IConfirmNavigationRequest, INavigationAware
    {
        private sealed partial class ProductRowMatcher
        {
            /// <summary>
            /// True only when commodity, category, allocation type and month all equal those of the
            /// held row.
            /// </summary>
            public bool Matches(dbmlIssueOrderIndent item)
            {
                if (item.CommodityId == this.row.CommodityId && item.CategoryId == this.row.CategoryId)
                {
                    int? allocationTypeId = item.AllocationTypeId;
                    int? rowAllocationTypeId = this.row.AllocationTypeId;
                    // Equal only when both allocation types are null or both hold the same value:
                    // 3 against null gives 3 versus 0 and fails, and 0 against null passes the
                    // value test but fails the HasValue test.
                    if ((allocationTypeId.GetValueOrDefault() == rowAllocationTypeId.GetValueOrDefault()) && (allocationTypeId.HasValue == rowAllocationTypeId.HasValue))
                    {
                        return item.Month == this.row.Month;
                    }
                }
                return false;
            }
        }

        private sealed class CategoryRowMatcher
        {
            public dbmlIssueOrderIndent objdbmlIssueOrderIndenLocalRow;

            /// <summary>
            /// Applies the same four-part test as ProductRowMatcher, against the row assigned to
            /// the public field.
            /// </summary>
            public bool Matches(dbmlIssueOrderIndent item)
            {
                if (item.CommodityId == this.objdbmlIssueOrderIndenLocalRow.CommodityId && item.CategoryId == this.objdbmlIssueOrderIndenLocalRow.CategoryId)
                {
                    int? allocationTypeId = item.AllocationTypeId;
                    int? rowAllocationTypeId = this.objdbmlIssueOrderIndenLocalRow.AllocationTypeId;
                    if ((allocationTypeId.GetValueOrDefault() == rowAllocationTypeId.GetValueOrDefault()) && (allocationTypeId.HasValue == rowAllocationTypeId.HasValue))
                    {
                        return item.Month == this.objdbmlIssueOrderIndenLocalRow.Month;
                    }
                }
                return false;
            }
        }

        private sealed class YearMonthMatcher
        {
            public int intMonth;
            public int intYear;

            public bool Matches(dbmlMonthYear item)
            {
                return ((item.Month == this.intMonth) && (item.Year == this.intYear));
            }

            /// <summary>
            /// Applies the same month-and-year test as Matches.
            /// </summary>
            public bool MatchesSelected(dbmlMonthYear item)
            {
                return ((item.Month == this.intMonth) && (item.Year == this.intYear));
            }
        }

        private sealed class IndentErrorMatcher
        {
            public dbmlIssueOrderIndent IssueOrderIndent;

            public bool Matches(dbmlIssueOrderIndent item)
            {
                // Identifies a row by commodity, category, month and serial number; allocation
                // type is not compared here.
                return ((((item.CommodityId == this.IssueOrderIndent.CommodityId) && (item.CategoryId == this.IssueOrderIndent.CategoryId)) && (item.Month == this.IssueOrderIndent.Month)) && (item.SrNo == this.IssueOrderIndent.SrNo));
            }
        }

        private sealed class FirstWorkFlowMatcher
        {
            public returndbmlWorkFlow objreturndbmlWorkFlow;

            public bool IsFirstSequence(Common.SmartePDSService.dbmlWorkFlow lstRow)
            {
                int? sequence = lstRow.Sequence;
                // The minimum over the whole workflow list is recomputed on every call; Min skips
                // null sequences, so for 2, 5 and null it gives 2 and only a row with sequence 2
                // passes.
                int? minSequence = Enumerable.Min<Common.SmartePDSService.dbmlWorkFlow>(this.objreturndbmlWorkFlow.objdbmlWorkFlow, itm => itm.Sequence);
                // When the list is empty or every sequence is null, Min returns null and reading
                // Value throws InvalidOperationException.
                int num = minSequence.Value;
                // A row whose own sequence is null never counts as first.
                return ((sequence.GetValueOrDefault() == num) && sequence.HasValue);
            }
        }

        private sealed class OpeningStockMatcher
        {
            public dbmlIssueOrderIndent item;

            public bool Matches(dbmlFPSQuotaOpStockEarIssue a)
            {
                // Matches on commodity and issue month only, so stock rows of any category for
                // that commodity pass.
                return (a.CommodityId == this.item.CommodityId) && (a.IssueMonth == this.item.Month);
            }
        }

        private sealed class NavigationConfirmation
        {
            public Action<bool> continuationCallback;

            public void OnConfirmed(Confirmation c)
            {
                // Hands the dialog's Confirmed flag to the stored continuation, which must be set
                // before the dialog closes.
                this.continuationCallback(c.Confirmed);
            }
        }

        private sealed class BusinessProcessMatcher
        {
            public string id;

            public bool Matches(dbmlBusinessProcessView item)
            {
                // The string id is converted on each call; a null id becomes 0, and non-numeric
                // text throws FormatException.
                return (item.BusinessProcessId == Convert.ToInt32(this.id));
            }
        }

        private sealed class ValidationMonthMatcher
        {
            public int intMonth;
            public int intYear;

            public bool Matches(dbmlMonthYear item)
            {
                return ((item.Month == this.intMonth) && (item.Year == this.intYear));
            }

            public bool MatchesSelected(dbmlMonthYear item)
            {
                return ((item.Month == this.intMonth) && (item.Year == this.intYear));
            }
        }
    }
}
