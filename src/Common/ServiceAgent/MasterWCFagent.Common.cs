/*
 * Exposes the shared lookups the screens need: server date, workflow steps, rights, units,
 * godowns, scheme and commodity categories, and properties. Each synchronous method runs one
 * PDSService operation inside Call. Each callback overload hands Raise the synchronous form plus a
 * factory that wraps its outcome in the matching completed-event arguments. The two DS methods
 * instead return deferred OData queries built from Query, which reach the server only when
 * executed. The rights lookup reads office and user from SecurityInfoClient, so App.OnStartup must
 * have set them first.
 */
using System;
using System.Data.Services.Client;
using System.Linq;
using Common.SmartePDSService;
using Common.WCFDataServiceRefrence;

namespace Common.ServiceAgent.MasterWCFAgent
{
    public partial class MasterWCFagent
    {
        public DateTime GetServerDate()
        {
            // Returns the service's date as a plain DateTime rather than reading the local clock.
            return Call(() => PDSService.GetServerDate());
        }

        public void GetServerDate(EventHandler<GetServerDateCompletedEventArgs> callback)
        {
            // GetServerDate, passed as a method group, stands for the parameterless synchronous
            // overload.
            Raise(callback, GetServerDate, (r, e) => new GetServerDateCompletedEventArgs(r, e));
        }

        public returndbmlWorkFlow WorkFlowGetByBPId(int BusinessProcessId)
        {
            return Call(() => PDSService.WorkFlowGetByBPId(BusinessProcessId));
        }

        public void WorkFlowGetByBPId(int BusinessProcessId, EventHandler<WorkFlowGetByBPIdCompletedEventArgs> callback)
        {
            // A lambda is needed here because the operation takes an argument, which the lambda
            // captures.
            Raise(callback, () => WorkFlowGetByBPId(BusinessProcessId), (r, e) => new WorkFlowGetByBPIdCompletedEventArgs(r, e));
        }

        /// <summary>The signed-in user's rights in the signed-in office on one step of a business process.</summary>
        public returndbmlBPWFElementLinkView ElementsRightsViewGetByBPIdWorkFlowIdOfficeIdUserId(int BusinessProcessId, int WorkFlowId)
        {
            // Office and user are not parameters: both are read from SecurityInfoClient inside the
            // lambda, so callers can only ask about the signed-in user and office.
            return Call(() => PDSService.ElementsRightsViewGetByBPIdWorkFlowIdOfficeIdUserId(BusinessProcessId, WorkFlowId, SecurityInfoClient.OfficeId, SecurityInfoClient.UserId));
        }

        public returndbmlUOM UOMGetAll()
        {
            return Call(() => PDSService.UOMGetAll());
        }

        public void UOMGetAll(EventHandler<UOMGetAllCompletedEventArgs> callback)
        {
            Raise(callback, UOMGetAll, (r, e) => new UOMGetAllCompletedEventArgs(r, e));
        }

        public returndbmlGodown GodownGetAll()
        {
            return Call(() => PDSService.GodownGetAll());
        }

        public void GodownGetAll(EventHandler<GodownGetAllCompletedEventArgs> callback)
        {
            Raise(callback, GodownGetAll, (r, e) => new GodownGetAllCompletedEventArgs(r, e));
        }

        public returndbmlCommodityCategory CommodityCategoryGetBySchemeTypeIdsInList(string SchemeTypeIds)
        {
            // SchemeTypeIds is passed through unchanged as one string; this method neither parses
            // nor checks it.
            return Call(() => PDSService.CommodityCategoryGetBySchemeTypeIdsInList(SchemeTypeIds));
        }

        public returndbmlDistinctSchemeCategory DistinctSchemeCategoryGetBySchemePropertyId(int SchemePropertyId)
        {
            return Call(() => PDSService.DistinctSchemeCategoryGetBySchemePropertyId(SchemePropertyId));
        }

        public void DistinctSchemeCategoryGetBySchemePropertyId(int SchemePropertyId, EventHandler<DistinctSchemeCategoryGetBySchemePropertyIdCompletedEventArgs> callback)
        {
            Raise(callback, () => DistinctSchemeCategoryGetBySchemePropertyId(SchemePropertyId), (r, e) => new DistinctSchemeCategoryGetBySchemePropertyIdCompletedEventArgs(r, e));
        }

        public returndbmlProperties PropertiesGetByPropertyTypeId(int PropertyTypeId)
        {
            return Call(() => PDSService.PropertiesGetByPropertyTypeId(PropertyTypeId));
        }

        public void PropertiesGetByPropertyTypeId(int PropertyTypeId, EventHandler<PropertiesGetByPropertyTypeIdCompletedEventArgs> callback)
        {
            Raise(callback, () => PropertiesGetByPropertyTypeId(PropertyTypeId), (r, e) => new PropertiesGetByPropertyTypeIdCompletedEventArgs(r, e));
        }

        /// <summary>The OData query for the properties of one property type.</summary>
        public DataServiceQuery<edmxPropertyView> DSPropertyGetByPropertyTypeId(int PropertyTypeId)
        {
            // Applies the same filter as PropertiesGetByPropertyTypeId, but as an OData query
            // ordered by PropertyId ascending.
            return (DataServiceQuery<edmxPropertyView>)Query<edmxPropertyView>().Where(p => p.PropertyTypeId == PropertyTypeId).OrderBy(p => p.PropertyId);
        }

        /// <summary>The OData query for the scheme types of one scheme category.</summary>
        public DataServiceQuery<edmxSchemeCategoryView> DSDistinctSchemeCategoryGetBySchemePropertyId(int SchemePropertyId)
        {
            // Returns rows with the given SchemePropertyId, ordered by SchemeTypeId ascending; the
            // cast relies on Query's result staying a DataServiceQuery.
            return (DataServiceQuery<edmxSchemeCategoryView>)Query<edmxSchemeCategoryView>().Where(s => s.SchemePropertyId == SchemePropertyId).OrderBy(s => s.SchemeTypeId);
        }
    }
}
