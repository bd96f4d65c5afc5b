/*
 * Builds three indent rows for the current issue order from the selected row and its indent date,
 * and fetches each row's rate from the commodity service agent. Business process 1436 varies the
 * category from 1 to 3 with commodity fixed at 1. Business process 1437 varies the commodity from
 * 1 to 3 with category fixed at 1. Any other id leaves the list empty. The finished rows are
 * copied into listIssueOrderIndentBkp. A separate filter keeps only workflow entries at the
 * highest sequence.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Prism.Modularity;

using Common;
using Common.ServiceAgent.CommodityWCFAgent;
using Common.SmartePDSService;
using DevExpress.Xpf.Core;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;


namespace CommodityModule.ViewModels
{
    public partial class IssueOrderForMillerViewModel : VMbase, IConfirmNavigationRequest
    {
        /// <summary>
        /// Regenerates objdbmlIssueOrderIndent from scratch each time it runs, then syncs the
        /// backup list so the two match after generation.
        /// </summary>
        private void oncmdGenerateIndentRow(object obj)
        {
            try
            {
                // A null row, an FPSId of 0, or a null or 0 SchemeId all stop here with the same
                // vendor prompt. The indent date is checked only after these pass.
                if (objdbmlIssueOrderForFPSRow == null || objdbmlIssueOrderForFPSRow.FPSId == 0 || objdbmlIssueOrderForFPSRow.SchemeId==null || objdbmlIssueOrderForFPSRow.SchemeId == 0)
                {
                    commonStatic.MessageBoxInformation("Please select Vendor");
                    return;
                }
                else if (!objdbmlIssueOrderForFPSRow.IndentDate.HasValue)
                {
                    commonStatic.MessageBoxInformation("Please select Indent date");
                    return;
                }

                // Clearing the existing collection keeps the same instance, so anything already
                // holding a reference to it sees the regenerated rows instead of a new empty
                // object.
                if (objdbmlIssueOrderIndent == null)
                {
                    objdbmlIssueOrderIndent = new ObservableCollection<dbmlIssueOrderIndent>();
                }
                objdbmlIssueOrderIndent.Clear();

                // i serves as the serial number and, depending on the branch, as the category or
                // commodity id. Starting at 1 gives 1, 2, 3 over the three passes.
                int i = 1;
                // In this branch, the first pass gives SrNo 1 and CategoryId 1, and the third
                // gives SrNo 3 and CategoryId 3. CommodityId stays 1 and UOMId stays 3 throughout.
                if (intBusinessProcessId == 1436)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        dbmlIssueOrderIndent objdbmlIssueOrderIndentRow = new dbmlIssueOrderIndent();
                        objdbmlIssueOrderIndentRow.SrNo = i;
                        objdbmlIssueOrderIndentRow.CommodityId = 1;
                        objdbmlIssueOrderIndentRow.CategoryId = i;
                        objdbmlIssueOrderIndentRow.UOMId = 3;

                        // Today's date is the fallback month, used only when objdbmlMonthYearList
                        // has no entry with the same month and year as the indent date.
                        var Month = DateTime.Now.Date;
                        var baseDate = Convert.ToDateTime(objdbmlIssueOrderForFPSRow.IndentDate);
                        var int_Month = baseDate.Month;
                        var int_Year = baseDate.Year;

                        // FirstOrDefault yields null when nothing matches. When an entry does
                        // match, for example Month 3 with the indent date's year, that entry's
                        // Date becomes the row's month.
                        if (objdbmlMonthYearList.Where(item => item.Month == int_Month && item.Year == int_Year).FirstOrDefault() != null)
                        {
                            objdbmlIssueOrderIndentRow.Month =
                            objdbmlMonthYearList.Where(item => item.Month == int_Month && item.Year == int_Year).FirstOrDefault().Date;
                        }
                        else
                        {
                            objdbmlIssueOrderIndentRow.Month = Month;
                        }

                        DateTime.TryParse(Convert.ToString(objdbmlIssueOrderIndentRow.Month), out Month);

                        // The row's month is passed as both the from and the to date, so the quota
                        // lookup covers that single month for this FPS, scheme, category,
                        // commodity and issue order.
                        returndbmlFPSQuotaOpStockEarIssue objreturndbmlFPSQuotaOpStockEarIssue =
                           AgentCommodity.FPSQuotaOpStockEarlierIssueGetBySchemeIdCategoryId(objdbmlIssueOrderForFPSRow.FPSId, objdbmlIssueOrderIndentRow.CommodityId, CommonHardCodeFunctions.GetGOIAllocationTypeId(), Convert.ToInt32(objdbmlIssueOrderForFPSRow.SchemeId), objdbmlIssueOrderIndentRow.CategoryId, Convert.ToDateTime(objdbmlIssueOrderIndentRow.Month), Convert.ToDateTime(objdbmlIssueOrderIndentRow.Month), objdbmlIssueOrderForFPSRow.IssueOrderId);

                        // A StatusId of 1 means success, and the rate comes from the first
                        // returned record. An empty result leaves Rate at its default. On any
                        // other status the error text is shown, but the row is still added.
                        if (objreturndbmlFPSQuotaOpStockEarIssue.objdbmlStatus.StatusId == 1)
                        {
                            if (objreturndbmlFPSQuotaOpStockEarIssue.objdbmlFPSQuotaOpStockEarIssue.Count > 0)
                            {
                                objdbmlIssueOrderIndentRow.Rate = Convert.ToDecimal(objreturndbmlFPSQuotaOpStockEarIssue.objdbmlFPSQuotaOpStockEarIssue.FirstOrDefault().Rate);
                            }
                        }
                        else
                        {
                            commonStatic.MessageBoxError(objreturndbmlFPSQuotaOpStockEarIssue.objdbmlStatus.Status);
                        }
                        // i advances before the row is added; the row already holds the value it
                        // used.
                        i++;
                        objdbmlIssueOrderIndent.Add(objdbmlIssueOrderIndentRow);
                    }
                }
                else if (intBusinessProcessId == 1437)
                {
                    // Mirrors the 1436 branch with the roles swapped: CommodityId takes 1, 2, 3
                    // while CategoryId stays 1.
                    for (int j = 0; j < 3; j++)
                    {
                        dbmlIssueOrderIndent objdbmlIssueOrderIndentRow = new dbmlIssueOrderIndent();

                        objdbmlIssueOrderIndentRow.SrNo = i;
                        objdbmlIssueOrderIndentRow.CommodityId = i;
                        objdbmlIssueOrderIndentRow.CategoryId = 1;
                        objdbmlIssueOrderIndentRow.UOMId = 3;

                        var Month = DateTime.Now.Date;
                        var baseDate = Convert.ToDateTime(objdbmlIssueOrderForFPSRow.IndentDate);
                        var int_Month = baseDate.Month;
                        var int_Year = baseDate.Year;

                        if (objdbmlMonthYearList.Where(item => item.Month == int_Month && item.Year == int_Year).FirstOrDefault() != null)
                        {
                            objdbmlIssueOrderIndentRow.Month =
                            objdbmlMonthYearList.Where(item => item.Month == int_Month && item.Year == int_Year).FirstOrDefault().Date;
                        }
                        else
                        {
                            objdbmlIssueOrderIndentRow.Month = Month;
                        }

                        DateTime.TryParse(Convert.ToString(objdbmlIssueOrderIndentRow.Month), out Month);
                        returndbmlFPSQuotaOpStockEarIssue objreturndbmlFPSQuotaOpStockEarIssue =
                           AgentCommodity.FPSQuotaOpStockEarlierIssueGetBySchemeIdCategoryId(objdbmlIssueOrderForFPSRow.FPSId, objdbmlIssueOrderIndentRow.CommodityId, CommonHardCodeFunctions.GetGOIAllocationTypeId(), Convert.ToInt32(objdbmlIssueOrderForFPSRow.SchemeId), objdbmlIssueOrderIndentRow.CategoryId, Convert.ToDateTime(objdbmlIssueOrderIndentRow.Month), Convert.ToDateTime(objdbmlIssueOrderIndentRow.Month), objdbmlIssueOrderForFPSRow.IssueOrderId);

                        if (objreturndbmlFPSQuotaOpStockEarIssue.objdbmlStatus.StatusId == 1)
                        {
                            if (objreturndbmlFPSQuotaOpStockEarIssue.objdbmlFPSQuotaOpStockEarIssue.Count > 0)
                            {
                                objdbmlIssueOrderIndentRow.Rate = Convert.ToDecimal(objreturndbmlFPSQuotaOpStockEarIssue.objdbmlFPSQuotaOpStockEarIssue.FirstOrDefault().Rate);
                            }
                        }
                        else
                        {
                            commonStatic.MessageBoxError(objreturndbmlFPSQuotaOpStockEarIssue.objdbmlStatus.Status);
                        }
                        i++;
                        objdbmlIssueOrderIndent.Add(objdbmlIssueOrderIndentRow);
                    }
                }

                // The backup receives a copy of the generated rows, or is emptied when neither
                // branch produced any, so it never keeps rows from an earlier generation.
                if (objdbmlIssueOrderIndent.Count > 0)
                {
                    GeneralColl<dbmlIssueOrderIndent>.CopyCollection(objdbmlIssueOrderIndent, listIssueOrderIndentBkp);
                }
                else
                {
                    listIssueOrderIndentBkp.Clear();
                }
            }
            catch (Exception ex)
            {
                // Any exception is reported with the assembly, class and method names. Rows added
                // before the failure stay in the collection, and the backup is not updated.
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Returns true only for entries whose Sequence equals the largest Sequence in
        /// objdbmlWorkFlow, so several entries tied at the top all pass. The maximum is recomputed
        /// for every item tested. If every Sequence is null, Max returns null and .Value throws.
        /// </summary>
        private bool OnFilterWorkFlow(dbmlWorkFlow itm)
        {
            return itm.Sequence == objdbmlWorkFlow.Max(seq => seq.Sequence).Value;
        }
    }
}
