/*
 * Fetches scheme categories, with a callback form, and adds a callback form for
 * CommodityCategoryGetAll.
 */
using System;
using Common.SmartePDSService;

namespace Common.ServiceAgent.MasterWCFAgent
{
    public partial class MasterWCFagent
    {
        public returndbmlSchemeCategory SchemeCategoryGetAll()
        {
            return Call(() => PDSService.SchemeCategoryGetAll());
        }

        public void SchemeCategoryGetAll(EventHandler<SchemeCategoryGetAllCompletedEventArgs> callback)
        {
            Raise(callback, SchemeCategoryGetAll, (r, e) => new SchemeCategoryGetAllCompletedEventArgs(r, e));
        }

        /// <summary>
        /// The method group binds to the parameterless CommodityCategoryGetAll declared with the
        /// release-order operations of this partial class.
        /// </summary>
        public void CommodityCategoryGetAll(EventHandler<CommodityCategoryGetAllCompletedEventArgs> callback)
        {
            Raise(callback, CommodityCategoryGetAll, (r, e) => new CommodityCategoryGetAllCompletedEventArgs(r, e));
        }
    }
}
