/*
 * Fixed master-data ids that the screens use in place of reading them from the service, grouped by
 * property type. Nearly every getter returns a constant. The four action-list methods build
 * ActivityStatus lists from the status getters, so each status id is written in one place. Issue
 * order element ids are worked out from the business process id through IssueOrderElementBase.
 * Several getters with different names return the same value, so callers may use either name.
 */
using System.Collections.Generic;

namespace Common
{
    /// <summary>
    /// Ids of the common master data, matching the service stand-in's seed rows: property types (1 document status,
    /// 2 activity, 3 workflow type, 4 allocation type, 5 payment mode, 6 payment type, 7 payment status, 8 scheme
    /// category), their properties (101.. statuses, 201.. activities, 301.. workflow types, 401.. allocation types,
    /// 501.. payment modes, 601.. payment types, 701.. payment statuses, 801.. scheme categories), scheme types
    /// (1 TPDS, 2 Annapurna, 3 welfare institutions, 4 MDM, 5 ICDS), units of measure and the screens' elements.
    /// </summary>
    public static partial class CommonHardCodeFunctions
    {
        #region Document statuses (property type 1)
        /// <summary>
        /// The statuses run 101 to 109 in a row. The action lists below use these getters rather
        /// than repeating the numbers.
        /// </summary>
        public static int GetOpenStatus() { return 101; }
        public static int GetPendingStatus() { return 102; }
        public static int GetForwardStatus() { return 103; }
        public static int GetApproveStatus() { return 104; }
        public static int GetRejectStatus() { return 105; }
        public static int GetRevertStatus() { return 106; }
        public static int GetRevertPendingStatus() { return 107; }
        public static int GetHoldStatus() { return 108; }
        public static int GetReleaseStatus() { return 109; }
        #endregion

        #region Workflow activities (property type 2)
        public static int GetSubmitActivityId() { return 201; }
        public static int GetPendingActivityId() { return 202; }
        public static int GetEditActivityId() { return 203; }
        public static int GetChangeStatusActivityId() { return 204; }
        public static int GetReleaseActivityId() { return 205; }
        public static int GetAcceptActivityId() { return 206; }
        #endregion

        #region Workflow types (property type 3: dbmlWorkFlow.PropertyId)
        public static int GetCreateWorkFlowTypeId() { return 301; }
        public static int GetApproveWorkTypeFlowId() { return 302; }
        public static int GetFinalWorkFlowTypeId() { return 303; }
        public static int GetInspectionWorkFlowTypeId() { return 304; }
        public static int GetBankDetailWorkFlowTypeId() { return 305; }
        public static int GetPaymentWorkFlowTypeId() { return 306; }
        public static int GetPaymentOrderWorkFlowTypeId() { return 307; }
        #endregion

        #region Actions offered in the submit and change-status windows
        /// <summary>A create step sends the document forward.</summary>
        public static List<ActivityStatus> GetActivityStatusListCreate()
        {
            // Each call builds a new list of new ActivityStatus objects, so one window can bind or
            // change its list without touching another's. The create list holds only Forward
            // (103).
            return new List<ActivityStatus> { ActivityStatus.Of(GetForwardStatus(), "Forward / अग्रेषित") };
        }

        /// <summary>An approve or final step approves, rejects or reverts to an earlier step.</summary>
        public static List<ActivityStatus> GetActivityStatusListApprove()
        {
            // Approve (104) takes Forward's place here. Reject (105) and Revert (106) are offered
            // as in the general list.
            return new List<ActivityStatus>
            {
                ActivityStatus.Of(GetApproveStatus(), "Approve / स्वीकृत"),
                ActivityStatus.Of(GetRejectStatus(), "Reject / अस्वीकृत"),
                ActivityStatus.Of(GetRevertStatus(), "Revert / वापस")
            };
        }

        /// <summary>Any other step forwards, rejects or reverts.</summary>
        public static List<ActivityStatus> GetActivityStatusList()
        {
            // This is the same as the approve list, except Forward (103) comes first instead of
            // Approve.
            return new List<ActivityStatus>
            {
                ActivityStatus.Of(GetForwardStatus(), "Forward / अग्रेषित"),
                ActivityStatus.Of(GetRejectStatus(), "Reject / अस्वीकृत"),
                ActivityStatus.Of(GetRevertStatus(), "Revert / वापस")
            };
        }

        /// <summary>Change status puts a document on hold or opens it again.</summary>
        public static List<ActivityStatus> GetActivityStatusListHold()
        {
            // Hold sets 108. Open reuses 101, the first document status.
            return new List<ActivityStatus>
            {
                ActivityStatus.Of(GetHoldStatus(), "Hold / रोकें"),
                ActivityStatus.Of(GetOpenStatus(), "Open / खोलें")
            };
        }
        #endregion

        #region Property types (the lists PropertiesGetByPropertyTypeId and DSPropertyGetByPropertyTypeId read)
        /// <summary>
        /// GetPaymentModePropertyId and GetPamyMentModePropertyTypeId both return 5, and both
        /// payment type getters return 6. Either name reads the same list.
        /// </summary>
        public static int GetAllocationTypePropertyId() { return 4; }
        public static int GetPaymentModePropertyId() { return 5; }
        public static int GetPamyMentModePropertyTypeId() { return 5; }
        public static int GetPaymentTypePropertyId() { return 6; }
        public static int GetPamyMentTypePropertyTypeId() { return 6; }
        public static int GetPaymentStatusPropertyId() { return 7; }
        /// <summary>The allocation type "GOI allocation" (property of type 4).</summary>
        public static int GetGOIAllocationTypeId() { return 401; }
        /// <summary>The scheme category "self" (property of type 8) that the scheme types are filed under.</summary>
        public static int GetSelfSchemeCategoryPropertyId() { return 801; }
        #endregion

        #region Scheme types, as the comma-separated lists the ...InList operations take
        /// <summary>
        /// The strings are comma-separated ids with no spaces. GetTPDSSchemeType and the TPDS list
        /// both give "1".
        /// </summary>
        public static string GetTPDSSchemeType() { return "1"; }
        public static string GetDistinctSchemeCategoryViewGetBySchemeTypeIdsTPDS() { return "1"; }
        /// <summary>
        /// The two-id lists pair schemes a screen serves together: "2,3" is Annapurna with welfare
        /// institutions, and "4,5" is MDM with ICDS.
        /// </summary>
        public static string GetDistinctSchemeCategoryViewGetBySchemeTypeIdsAnnpurnaSocialWelfare() { return "2,3"; }
        public static string GetDistinctSchemeCategoryViewGetBySchemeTypeIdsForFPSAnnapurnaScheme() { return "2"; }
        public static string GetDistinctSchemeCategoryViewGetBySchemeTypeIdsForFPSWelfreScheme() { return "3"; }
        public static string GetDistinctSchemeCategoryViewGetBySchemeTypeIdsMDMICDS() { return "4,5"; }
        public static string GetDistinctSchemeCategoryViewGetBySchemeTypeIdsMDM() { return "4"; }
        public static string GetDistinctSchemeCategoryViewGetBySchemeTypeIdsICDS() { return "5"; }
        /// <summary>
        /// This list holds all five scheme types.
        /// </summary>
        public static string GetDistinctSchemeCategoryViewGetBySchemeTypeIdsAll() { return "1,2,3,4,5"; }
        #endregion

        #region Units of measure
        /// <summary>
        /// GetUOMId returns 2, the same as GetUOMQuintalId, so planned quantities and the quintal
        /// unit share one id.
        /// </summary>
        public static int GetUOMKgId() { return 1; }
        public static int GetUOMQuintalId() { return 2; }
        public static int GetUOMTonId() { return 3; }
        /// <summary>The unit quantities are planned in (quintal).</summary>
        public static int GetUOMId() { return 2; }
        #endregion

        #region Month lists: offsets from the server date
        /// <summary>
        /// These are offsets from the server date. A start year of -1 goes back one year, a start
        /// month of 0 keeps the server's month, and an end year of 0 stops at the server's year.
        /// </summary>
        public static int GetStartYear() { return -1; }
        public static int GetStartMonth() { return 0; }
        public static int GetEndYear() { return 0; }
        #endregion

        #region Elements of the screens (the element rights name them)
        /// <summary>
        /// Element ids name the rights each screen section checks. Ids 15 to 18 do not appear in
        /// this fixed list because IssueOrderElementBase hands them to shop issue orders. Ids 25 to
        /// 33 come from the methods at the end of the region.
        /// </summary>
        public static int GetGOIAllocationHeaderElementId() { return 1; }
        public static int GetGOIAllocationMDMICDSElementId() { return 2; }
        public static int GetGOIAllocationAnnapurnaWelfareElementId() { return 3; }
        public static int GetGOIAllocationAttachmentElementId() { return 4; }
        public static int GetIndentPlannerHeaderElementId() { return 5; }
        public static int GetIndentPlannerAttachmentElementId() { return 6; }
        public static int GetIndentToVendorElementId() { return 7; }
        public static int GetIndentToVendorAnnapurnaElementId() { return 8; }
        public static int GetIndentToVendorMDMICDSElementId() { return 9; }
        public static int GetReleaseOrderManifestoHeaderElementId() { return 10; }
        public static int GetReleaseOrderMDMICDSHeaderElementId() { return 11; }
        public static int GetReleaseOrderAnnapurnaWelfareHeaderElementId() { return 12; }
        public static int GetGoodReceiptElementId() { return 13; }
        public static int GetGoodIssueLodingDetailElementId() { return 14; }
        public static int GetPayMentProcessHeaderElementId() { return 19; }
        public static int GetPayMentProcessAnnapurnaWelfareHeaderElementId() { return 20; }
        public static int GetPaymentReferenceElementId() { return 21; }
        public static int GetPaymentOrderElementId() { return 22; }
        public static int GetPayMentProcessAnnapurnaWelfarePaymentRefElementId() { return 23; }
        public static int GetPayMentProcessAnnapurnaWelfarePaymentOrderElementId() { return 24; }

        /// <summary>Issue orders: shops (1111, 1228) 15..18, welfare institutions (1113) 26..29, millers (1436, 1437) 30..33.</summary>
        private static int IssueOrderElementBase(int BusinessProcessId)
        {
            // A welfare institution order (1113) starts at 26, so its attachment element is 26 + 3
            // = 29. Miller orders (1436, 1437) start at 30, so their bank detail element is 30 + 2
            // = 32.
            if (BusinessProcessId == 1113) return 26;
            if (BusinessProcessId == 1436 || BusinessProcessId == 1437) return 30;
            // Every other id falls back to 15, not only 1111 and 1228. An unlisted business
            // process therefore gets the shop elements 15 to 18.
            return 15;
        }
        /// <summary>
        /// The four getters add 0, 1, 2 and 3 to the base, in the order header, issue order, bank
        /// detail, attachment.
        /// </summary>
        public static int GetIssueOrderForFPSHeaderElementId(int BusinessProcessId) { return IssueOrderElementBase(BusinessProcessId); }
        public static int GetIssueOrderForFPSIssueOrderElementId(int BusinessProcessId) { return IssueOrderElementBase(BusinessProcessId) + 1; }
        public static int GetIssueOrderForFPSBankDeatilElementId(int BusinessProcessId) { return IssueOrderElementBase(BusinessProcessId) + 2; }
        public static int GetIssueOrderForFPSAttachmentElementId(int BusinessProcessId) { return IssueOrderElementBase(BusinessProcessId) + 3; }
        /// <summary>The attachment element of the payment screens (1093 and 1224 alike).</summary>
        public static int GetWelfareInstitutionAttachmentElementId(int BusinessProcessId) { return 25; }
        #endregion
    }
}
