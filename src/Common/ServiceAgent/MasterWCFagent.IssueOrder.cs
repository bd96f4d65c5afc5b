/*
 * Gives the godowns linked to one FPS as an OData query, and the service's requirement calculation
 * for generating an indent row.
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
        public DataServiceQuery<edmxFPSGodownLinkView> DSFPSGodownLinkViewGetbyFPSId(int fpsId)
        {
            // There is no OrderBy, so rows come in whatever order the service returns them.
            return (DataServiceQuery<edmxFPSGodownLinkView>)Query<edmxFPSGodownLinkView>().Where(g => g.FPSId == fpsId);
        }

        public returndbmlRequirementCalculation RequirementCalculationGetByFPSIdForGenerateIndentRow(int fpsId, DateTime indentDate)
        {
            return Call(() => PDSService.RequirementCalculationGetByFPSIdForGenerateIndentRow(fpsId, indentDate));
        }
    }
}
