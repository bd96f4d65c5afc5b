/*
 * Fetches the active FPS list from PDSService, either synchronously through Call or, given a
 * callback, through Raise with the synchronous overload and an event-args factory.
 */
using System;
using Common.SmartePDSService;

namespace Common.ServiceAgent.FPSWCFAgent
{
    public partial class FPSWCFAgent
    {
        public returndbmlActiveFPS ActiveFPSGetAll()
        {
            return Call(() => PDSService.ActiveFPSGetAll());
        }

        public void ActiveFPSGetAll(EventHandler<ActiveFPSGetAllCompletedEventArgs> callback)
        {
            Raise(callback, ActiveFPSGetAll, (r, e) => new ActiveFPSGetAllCompletedEventArgs(r, e));
        }
    }
}
