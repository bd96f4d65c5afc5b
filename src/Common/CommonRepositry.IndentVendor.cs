using System.Collections.ObjectModel;
using Common.ServiceAgent.MasterWCFAgent;
using Common.SmartePDSService;

namespace Common
{
    /// <summary>Master lists the screens read synchronously (off the UI thread) through the service agents.</summary>
    public static partial class CommonRepositry
    {
        /// <summary>The commodity (ration-card) categories of every scheme type; a failed answer raises its message.</summary>
        public static ObservableCollection<dbmlCommodityCategory> CommodityCategoryGetAll()
        {
            returndbmlCommodityCategory result = new MasterWCFagent().CommodityCategoryGetBySchemeTypeIdsInList(CommonHardCodeFunctions.GetDistinctSchemeCategoryViewGetBySchemeTypeIdsAll());
            if (result.objdbmlStatus.StatusId != 1)
                throw new System.InvalidOperationException(result.objdbmlStatus.Status);
            return result.objdbmlCommodityCategory;
        }
    }
}
