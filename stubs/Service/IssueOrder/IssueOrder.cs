// Stand-in for the service's issue-order operations: the issue order document (insert, edit, delete, get, search),
// the shop lookups, and what the real server works out in its database for generating an indent: the shop's
// requirement rows, its quota with the quantity already issued in the month, and the welfare institutions'
// monthly allocations.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Common.SmartePDSService
{
    public static partial class PDSService
    {
        #region Issue order document

        public static returndbmlIssueOrderForFPS IssueOrderForFPSInsert(returndbmlIssueOrderForFPS document)
        {
            var header = document == null || document.objdbmlIssueOrderForFPSList == null ? null : document.objdbmlIssueOrderForFPSList.FirstOrDefault();
            if (header == null)
                return Answer.Fail<returndbmlIssueOrderForFPS>("Issue order details not available");
            header.IssueOrderId = Store.NextId<dbmlIssueOrderForFPS>(r => r.IssueOrderId);
            SetShop(header);
            Store.Table<dbmlIssueOrderForFPS>().Add(header);
            SaveIssueOrderChildren(header.IssueOrderId, document);
            // The new order opens on the first step of its business process's workflow, held open by the user who made it.
            WorkFlowActivityStartDocument(header.BPId, header.IssueOrderId, document.objdbmlWorkFlowActivityView, header.OfficeId, header.CreateId, OpenStatus, AcceptActivity);
            return new returndbmlIssueOrderForFPS { objdbmlPKTable = new dbmlPKTable { PKTableId = header.IssueOrderId } };
        }

        public static returndbmlIssueOrderForFPS IssueOrderForFPSEdit(returndbmlIssueOrderForFPS document)
        {
            var header = document == null || document.objdbmlIssueOrderForFPSList == null ? null : document.objdbmlIssueOrderForFPSList.FirstOrDefault();
            if (header == null)
                return Answer.Fail<returndbmlIssueOrderForFPS>("Issue order details not available");
            if (!Store.Table<dbmlIssueOrderForFPS>().Any(r => r.IssueOrderId == header.IssueOrderId))
                return Answer.Fail<returndbmlIssueOrderForFPS>("Issue order not found");
            SetShop(header);
            Store.Save(header, r => r.IssueOrderId);
            SaveIssueOrderChildren(header.IssueOrderId, document);
            // The edit is recorded as the activity rows the screen sent (a copy of the current step's row by the editor).
            var activities = (document.objdbmlWorkFlowActivityView ?? new ObservableCollection<dbmlWorkFlowActivityView>()).Where(a => a != null).ToList();
            foreach (var activity in activities)
            {
                activity.BusinessProcessId = header.BPId;
                activity.DocId = header.IssueOrderId;
            }
            if (activities.Count > 0)
                WorkFlowActivityInsert(new ObservableCollection<dbmlWorkFlowActivityView>(activities));
            return new returndbmlIssueOrderForFPS { objdbmlPKTable = new dbmlPKTable { PKTableId = header.IssueOrderId } };
        }

        /// <summary>Removes the issue order with its indent rows, challans and workflow rows.</summary>
        public static returndbmlStatus IssueOrderForFPSDelete(int issueOrderId)
        {
            var header = Store.Table<dbmlIssueOrderForFPS>().FirstOrDefault(r => r.IssueOrderId == issueOrderId);
            if (header == null)
                return Answer.Fail<returndbmlStatus>("Issue order not found");
            Store.Table<dbmlIssueOrderForFPS>().Remove(header);
            Store.Table<dbmlIssueOrderIndent>().RemoveAll(r => r.IssueOrderId == issueOrderId);
            Store.Table<dbmlIssueOrderChallan>().RemoveAll(r => r.IssueOrderId == issueOrderId);
            Store.Table<dbmlWorkFlowActivityView>().RemoveAll(a => a.BusinessProcessId == header.BPId && a.DocId == issueOrderId);
            return new returndbmlStatus();
        }

        public static returndbmlIssueOrderForFPS IssueOrderForFPSGetByIssueOrderId(int issueOrderId)
        {
            var header = Store.Table<dbmlIssueOrderForFPS>().FirstOrDefault(r => r.IssueOrderId == issueOrderId);
            if (header == null)
                return Answer.Fail<returndbmlIssueOrderForFPS>("Issue order not found");
            return new returndbmlIssueOrderForFPS
            {
                objdbmlIssueOrderForFPSList = new ObservableCollection<dbmlIssueOrderForFPS> { header },
                objdbmlIssueOrderIndentList = new ObservableCollection<dbmlIssueOrderIndent>(Store.Table<dbmlIssueOrderIndent>().Where(r => r.IssueOrderId == issueOrderId).OrderBy(r => r.SrNo)),
                objdbmlIssueOrderChallanList = new ObservableCollection<dbmlIssueOrderChallan>(Store.Table<dbmlIssueOrderChallan>().Where(r => r.IssueOrderId == issueOrderId)),
                objdbmlWorkFlowActivityView = WorkFlowActivitiesOfDocument(header.BPId, issueOrderId),
                objdbmlPKTable = new dbmlPKTable { PKTableId = issueOrderId }
            };
        }

        /// <summary>
        /// The issue orders of a business process: "All" of them, those of a shop ("FPSNo": the shop's number, or the
        /// shop's or miller's id, which the miller screen searches by), or those whose indent falls in a "Month".
        /// </summary>
        public static returndbmlIssueOrderForFPSView IssueOrderForFPSViewGetBySearchType(string searchType, string fpsNo, DateTime? month, int bpId)
        {
            IEnumerable<dbmlIssueOrderForFPS> orders = Store.Table<dbmlIssueOrderForFPS>().Where(r => r.BPId == bpId);
            string number = (fpsNo ?? "").Trim();
            switch (searchType)
            {
                case "All":
                    break;
                case "FPSNo":
                    orders = orders.Where(r => string.Equals(r.ZZShopNo, number, StringComparison.OrdinalIgnoreCase) || r.FPSId.ToString() == number);
                    break;
                case "Month":
                    if (month == null)
                        return Answer.Fail<returndbmlIssueOrderForFPSView>("Document month not given");
                    orders = orders.Where(r => SameMonth(r.IndentDate, month.Value));
                    break;
                default:
                    return Answer.Fail<returndbmlIssueOrderForFPSView>("Unknown search type " + searchType);
            }
            return new returndbmlIssueOrderForFPSView
            {
                listIssueOrderForFPSView = new ObservableCollection<dbmlIssueOrderForFPSView>(orders.OrderByDescending(r => r.IssueOrderId).Select(r => new dbmlIssueOrderForFPSView
                {
                    IssueOrderId = r.IssueOrderId,
                    BPId = r.BPId,
                    OfficeId = r.OfficeId,
                    FPSId = r.FPSId,
                    ZZShopNo = r.ZZShopNo,
                    ZZShopName = r.ZZShopName,
                    SchemeId = r.SchemeId,
                    IndentDate = r.IndentDate,
                    IssueOrderNo = r.IssueOrderNo,
                    IssueOrderDate = r.IssueOrderDate,
                    GodownId = r.GodownId
                }))
            };
        }

        /// <summary>The same search limited to the issue orders of one office.</summary>
        public static returndbmlIssueOrderForFPSView IssueOrderForFPSViewGetBySearchTypeOfficeId(string searchType, string fpsNo, DateTime? month, int bpId, int officeId)
        {
            var answer = IssueOrderForFPSViewGetBySearchType(searchType, fpsNo, month, bpId);
            if (answer.listIssueOrderForFPSView != null)
                answer.listIssueOrderForFPSView = new ObservableCollection<dbmlIssueOrderForFPSView>(answer.listIssueOrderForFPSView.Where(r => r.OfficeId == officeId));
            return answer;
        }

        /// <summary>Replaces the stored indent rows and challans of an issue order by the document's, with new ids.</summary>
        private static void SaveIssueOrderChildren(int issueOrderId, returndbmlIssueOrderForFPS document)
        {
            var indents = Store.Table<dbmlIssueOrderIndent>();
            indents.RemoveAll(r => r.IssueOrderId == issueOrderId);
            foreach (var row in (document.objdbmlIssueOrderIndentList ?? new ObservableCollection<dbmlIssueOrderIndent>()).Where(r => r != null))
            {
                row.IndentId = Store.NextId<dbmlIssueOrderIndent>(r => r.IndentId);
                row.IssueOrderId = issueOrderId;
                indents.Add(row);
            }
            var challans = Store.Table<dbmlIssueOrderChallan>();
            challans.RemoveAll(r => r.IssueOrderId == issueOrderId);
            foreach (var row in (document.objdbmlIssueOrderChallanList ?? new ObservableCollection<dbmlIssueOrderChallan>()).Where(r => r != null))
            {
                row.IssueOrderChallanId = Store.NextId<dbmlIssueOrderChallan>(r => r.IssueOrderChallanId);
                row.IssueOrderId = issueOrderId;
                challans.Add(row);
            }
        }

        /// <summary>The shop's number and name as the shop master has them, when the order's FPSId is a shop.</summary>
        private static void SetShop(dbmlIssueOrderForFPS header)
        {
            var shop = Store.Table<dbmlFPSHeader>().FirstOrDefault(s => s.FPSUniqueId == header.FPSId);
            if (shop == null)
                return;
            header.ZZShopNo = shop.ShopNo;
            header.ZZShopName = shop.ShopName;
        }

        #endregion

        #region Shops

        public static returndbmlFPSDetail FPSHeaderGetByShopNo(string shopNo)
        {
            return new returndbmlFPSDetail
            {
                objdbmlHeader = new ObservableCollection<dbmlFPSHeader>(Store.Table<dbmlFPSHeader>().Where(s => string.Equals(s.ShopNo, (shopNo ?? "").Trim(), StringComparison.OrdinalIgnoreCase)))
            };
        }

        public static returndbmlFPSDetail FPSHeaderGetByShopNoOfficeId(string shopNo, int officeId)
        {
            var answer = FPSHeaderGetByShopNo(shopNo);
            answer.objdbmlHeader = new ObservableCollection<dbmlFPSHeader>(answer.objdbmlHeader.Where(s => s.OfficeId == officeId));
            return answer;
        }

        #endregion

        #region Indent generation

        /// <summary>
        /// The commodities, categories and allocation types the shop's indent is generated for: the rows of the shop's
        /// latest requirement calculation made on or before the indent date.
        /// </summary>
        public static returndbmlRequirementCalculation RequirementCalculationGetByFPSIdForGenerateIndentRow(int fpsId, DateTime indentDate)
        {
            var rows = Store.Table<dbmlRequirementCalculation>().Where(r => r.FPSId == fpsId && r.CalculationDate.HasValue && r.CalculationDate.Value.Date <= indentDate.Date).ToList();
            var latest = rows.Max(r => r.CalculationDate);
            return new returndbmlRequirementCalculation
            {
                objdbmlRequirementCalculation = new ObservableCollection<dbmlRequirementCalculation>(
                    rows.Where(r => r.CalculationDate == latest).OrderBy(r => r.CommodityId).ThenBy(r => r.CategoryId))
            };
        }

        /// <summary>
        /// The shop's quota of the commodity for the scheme, category and allocation type, with its rate, rebate,
        /// margin and stock, and as EarlierIssued the quantity the shop's other issue orders of the scheme issue for the
        /// month of toDate (the month the indent is for; fromDate is the day the opening stock stands at).
        /// </summary>
        public static returndbmlFPSQuotaOpStockEarIssue FPSQuotaOpStockEarlierIssueGetBySchemeIdCategoryId(int fpsId, int commodityId, int allocationTypeId, int schemeId, int categoryId, DateTime fromDate, DateTime toDate, int issueOrderId)
        {
            if (fromDate > toDate)
                return Answer.Fail<returndbmlFPSQuotaOpStockEarIssue>("The opening stock date is after the indent month");
            var month = new DateTime(toDate.Year, toDate.Month, 1);
            var rows = Store.Table<dbmlFPSQuotaOpStockEarIssue>()
                .Where(q => q.FPSId == fpsId && q.CommodityId == commodityId && q.AllocationTypeId == allocationTypeId && q.SchemeId == schemeId && q.CategoryId == categoryId)
                .Select(q =>
                {
                    var row = q.Clone();
                    row.IssueMonth = month;
                    row.EarlierIssued = EarlierIssued(fpsId, schemeId, commodityId, categoryId, allocationTypeId, month, issueOrderId);
                    return row;
                });
            return new returndbmlFPSQuotaOpStockEarIssue { objdbmlFPSQuotaOpStockEarIssue = new ObservableCollection<dbmlFPSQuotaOpStockEarIssue>(rows) };
        }

        /// <summary>
        /// The welfare institutions' allocations drawn through the shop, for the month, and for each commodity and
        /// category allocated the shop's rate and stock with the quantity its other issue orders issue in that month.
        /// </summary>
        public static returndbmlWelfareInstitutions WelfareInstitutionMonthalyAllocationGetByFPSIdMonth(int fpsId, DateTime month, int issueOrderId)
        {
            var first = new DateTime(month.Year, month.Month, 1);
            var allocations = Store.Table<dbmlWelfareInstitutionMonthalyAllocationView>().Where(a => a.FPSId == fpsId && SameMonth(a.Month, first)).ToList();
            var quota = new List<dbmlFPSQuotaOpStockEarIssue>();
            foreach (var key in allocations.Select(a => new { a.CommodityId, a.CategoryId }).Distinct())
            {
                var q = Store.Table<dbmlFPSQuotaOpStockEarIssue>().FirstOrDefault(r => r.FPSId == fpsId && r.CommodityId == key.CommodityId && r.CategoryId == key.CategoryId);
                if (q == null)
                    continue;
                var row = q.Clone();
                row.IssueMonth = first;
                row.EarlierIssued = EarlierIssued(fpsId, q.SchemeId, q.CommodityId, q.CategoryId, q.AllocationTypeId, first, issueOrderId);
                quota.Add(row);
            }
            return new returndbmlWelfareInstitutions
            {
                objdbmlWelfareInstitutionMonthalyAllocationView = new ObservableCollection<dbmlWelfareInstitutionMonthalyAllocationView>(allocations),
                objdbmlFPSQuotaOpStockEarIssue = new ObservableCollection<dbmlFPSQuotaOpStockEarIssue>(quota)
            };
        }

        /// <summary>
        /// What the shop's other stored issue orders of the scheme issue of the commodity, category and allocation type
        /// for the month (rows stored without an allocation type count for every allocation type).
        /// </summary>
        private static decimal EarlierIssued(int fpsId, int schemeId, int commodityId, int categoryId, int allocationTypeId, DateTime month, int issueOrderId)
        {
            var orders = Store.Table<dbmlIssueOrderForFPS>().Where(o => o.FPSId == fpsId && o.SchemeId == schemeId && o.IssueOrderId != issueOrderId)
                              .Select(o => o.IssueOrderId).ToList();
            return Store.Table<dbmlIssueOrderIndent>()
                .Where(i => orders.Contains(i.IssueOrderId) && i.CommodityId == commodityId && i.CategoryId == categoryId
                            && (i.AllocationTypeId ?? allocationTypeId) == allocationTypeId && SameMonth(i.Month, month))
                .Sum(i => i.IssuedQuantity ?? 0);
        }

        /// <summary>
        /// The shop's indents of the business process for the month of indentDate, as the indent generation checks them:
        /// status 5 with the indents still in their workflow (not approved on the last step), else 3 when the month
        /// already has three indents, 2 when it has two (the next is the last), 1 otherwise.
        /// </summary>
        public static returndbmlIssurOrderForFPSWorkFlowStatusView IssurOrderForFPSWorkFlowStatusGetbyBPIdFPSIdIndentDate(int bpId, int fpsId, DateTime indentDate)
        {
            var orders = Store.Table<dbmlIssueOrderForFPS>().Where(o => o.BPId == bpId && o.FPSId == fpsId && SameMonth(o.IndentDate, indentDate)).ToList();
            var lastStep = Store.Table<dbmlWorkFlow>().Where(w => w.BusinessProcessId == bpId).OrderByDescending(w => w.Sequence).FirstOrDefault();
            var inProcess = new List<dbmlIssurOrderForFPSWorkFlowStatusView>();
            foreach (var order in orders)
            {
                var current = WorkFlowActivitiesOfDocument(bpId, order.IssueOrderId).FirstOrDefault();
                if (current == null || (lastStep != null && current.WorkFlowId == lastStep.WorkFlowId && current.StatusPropertyId == 104))
                    continue;
                inProcess.Add(new dbmlIssurOrderForFPSWorkFlowStatusView
                {
                    IssueOrderId = order.IssueOrderId,
                    FPSId = order.FPSId,
                    AcknowledgementId = order.IssueOrderId,
                    IndentDate = order.IndentDate ?? indentDate,
                    ZZStatus = current.StatusName,
                    ZZUserName = current.UserId == 0 ? "" : "User " + current.UserId,
                    ZZWorkFlowName = current.WorkFlowName
                });
            }
            var answer = new returndbmlIssurOrderForFPSWorkFlowStatusView { listdbmlIssurOrderForFPSWorkFlowStatusView = new ObservableCollection<dbmlIssurOrderForFPSWorkFlowStatusView>(inProcess) };
            if (inProcess.Count > 0)
                answer.Status = new dbmlStatus { StatusId = 5, Status = "Indent under process" };
            else if (orders.Count >= 3)
                answer.Status = new dbmlStatus { StatusId = 3, Status = "Three indents generated for the month" };
            else if (orders.Count == 2)
                answer.Status = new dbmlStatus { StatusId = 2, Status = "Last indent for the month" };
            return answer;
        }

        #endregion

        #region Millers

        /// <summary>Every registered vendor, for the miller lookups.</summary>
        public static returndbmlVendorRegistrationView VendorRegistrationViewGetAllForLookup()
        {
            return new returndbmlVendorRegistrationView
            {
                listVendorRegistrationView = new ObservableCollection<dbmlVendorRegistrationView>(Store.Table<dbmlVendorRegistrationView>().OrderBy(v => v.VendorName))
            };
        }

        #endregion

        #region Banks of the challan

        public static returndbmlBank BankGetAll()
        {
            return new returndbmlBank { objdbmlBank = new ObservableCollection<dbmlBank>(Store.Table<dbmlBank>().OrderBy(b => b.BankName)) };
        }

        public static returndbmlBank BankBranchGetByBankId(int bankId)
        {
            return new returndbmlBank { objdbmlBankBranch = new ObservableCollection<dbmlBankBranch>(Store.Table<dbmlBankBranch>().Where(b => b.BankId == bankId).OrderBy(b => b.BranchName)) };
        }

        #endregion
    }
}
