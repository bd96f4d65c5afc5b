/*
 * Two commodity service operations, each in a synchronous form that returns a serialized copy of
 * the service's answer through Call and a callback form that runs that synchronous form later on
 * the UI dispatcher through Raise.
 */
using System;
using Common.SmartePDSService;

namespace Common.ServiceAgent.CommodityWCFAgent
{
    public partial class CommodityWCFAgent
    {
        public returndbmlCommodityCategory CommodityCategoryGetBySchemeTypeIdsInList(string SchemeTypeIds)
        {
            return Call(() => PDSService.CommodityCategoryGetBySchemeTypeIdsInList(SchemeTypeIds));
        }

        public void CommodityCategoryGetBySchemeTypeIdsInList(string SchemeTypeIds, EventHandler<CommodityCategoryGetBySchemeTypeIdsInListCompletedEventArgs> callback)
        {
            // Returns at once; the callback later receives the answer, or the exception thrown by
            // the synchronous form with a default answer.
            Raise(callback, () => CommodityCategoryGetBySchemeTypeIdsInList(SchemeTypeIds), (r, e) => new CommodityCategoryGetBySchemeTypeIdsInListCompletedEventArgs(r, e));
        }

        public returndbmlDistinctSchemeCategory DistinctSchemeCategoryViewGetBySchemeTypeIdsInList(string SchemeTypeIds)
        {
            return Call(() => PDSService.DistinctSchemeCategoryViewGetBySchemeTypeIdsInList(SchemeTypeIds));
        }

        public void DistinctSchemeCategoryViewGetBySchemeTypeIdsInList(string SchemeTypeIds, EventHandler<DistinctSchemeCategoryViewGetBySchemeTypeIdsInListCompletedEventArgs> callback)
        {
            // Same pattern as the category call: errors reach the callback through the event args
            // instead of being thrown to the caller.
            Raise(callback, () => DistinctSchemeCategoryViewGetBySchemeTypeIdsInList(SchemeTypeIds), (r, e) => new DistinctSchemeCategoryViewGetBySchemeTypeIdsInListCompletedEventArgs(r, e));
        }
    }
}
