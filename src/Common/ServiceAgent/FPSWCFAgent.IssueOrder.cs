/*
 * Looks up an FPS header through PDSService, either by shop number alone or together with
 * SecurityInfoClient.OfficeId, which App.OnStartup sets from configuration before the window
 * opens.
 */
using Common.SmartePDSService;

namespace Common.ServiceAgent.FPSWCFAgent
{
    public partial class FPSWCFAgent
    {
        public returndbmlFPSDetail FPSHeaderGetByShopNo(string shopNo)
        {
            return Call(() => PDSService.FPSHeaderGetByShopNo(shopNo));
        }

        /// <summary>The shop of that number in the signed-in user's office.</summary>
        public returndbmlFPSDetail FPSHeaderGetByShopNoOfficeId(string shopNo)
        {
            return Call(() => PDSService.FPSHeaderGetByShopNoOfficeId(shopNo, SecurityInfoClient.OfficeId));
        }
    }
}
