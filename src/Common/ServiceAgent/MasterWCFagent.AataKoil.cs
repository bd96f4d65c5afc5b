/*
 * Wraps the service's active-FPS lookup and the monthly AataKoil opening-stock operations: fetch
 * by month and FPS, row generation for a month, and the edit update, which also has a callback
 * form through Raise.
 */
using System;
using Common.SmartePDSService;

namespace Common.ServiceAgent.MasterWCFAgent
{
    public partial class MasterWCFagent
    {
        public returndbmlActiveFPS ActiveFPSDetailsGetByShopNo(string shopNo)
        {
            return Call(() => PDSService.ActiveFPSDetailsGetByShopNo(shopNo));
        }

        public returndbmlAataKoilOpeningStock AataKoilOpeningStockGetbyMonthFPSId(DateTime month, int fpsId)
        {
            return Call(() => PDSService.AataKoilOpeningStockGetbyMonthFPSId(month, fpsId));
        }

        public returndbmlStatus AataKoilGenerateRowGetByDate(DateTime month)
        {
            return Call(() => PDSService.AataKoilGenerateRowGetByDate(month));
        }

        public returndbmlAataKoilOpeningStock AataKoilOpeningStockUpdateEdit(dbmlAataKoilOpeningStock row)
        {
            // The service is given Copy(row), not row itself.
            return Call(() => PDSService.AataKoilOpeningStockUpdateEdit(Copy(row)));
        }

        public void AataKoilOpeningStockUpdateEdit(dbmlAataKoilOpeningStock row, EventHandler<AataKoilOpeningStockUpdateEditCompletedEventArgs> callback)
        {
            // The lambda binds row, so Raise gets a parameterless call to the synchronous
            // overload.
            Raise(callback, () => AataKoilOpeningStockUpdateEdit(row), (r, e) => new AataKoilOpeningStockUpdateEditCompletedEventArgs(r, e));
        }
    }
}
