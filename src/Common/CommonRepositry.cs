using System.Collections.ObjectModel;
using Common.ServiceAgent.MasterWCFAgent;
using Common.SmartePDSService;

namespace Common
{
    /// <summary>Master lists the screens read synchronously (off the UI thread) through the service agents.</summary>
    public static partial class CommonRepositry
    {
        /// <summary>Every commodity (ration-card) category; on a failed answer its message is raised as an exception.</summary>
        public static ObservableCollection<dbmlCommodityCategory> CommodityCategoryGetAll()
        {
            returndbmlCommodityCategory result = new MasterWCFagent().CommodityCategoryGetAll();
            if (result.objdbmlStatus.StatusId != 1)
                throw new System.InvalidOperationException(result.objdbmlStatus.Status);
            return result.objdbmlCommodityCategory;
        }
    }
}
