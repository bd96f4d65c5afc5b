/*
 * Fetches all authority orders through PDSService, either synchronously via Call or, with a
 * callback, via Raise given the synchronous overload and a completed-event-args factory.
 */
using System;
using Common.SmartePDSService;

namespace Common.ServiceAgent.MasterWCFAgent
{
    public partial class MasterWCFagent
    {
        public returndbmlAuthorityOrder AuthorityOrderGetAll()
        {
            return Call(() => PDSService.AuthorityOrderGetAll());
        }

        public void AuthorityOrderGetAll(EventHandler<AuthorityOrderGetAllCompletedEventArgs> callback)
        {
            Raise(callback, AuthorityOrderGetAll, (r, e) => new AuthorityOrderGetAllCompletedEventArgs(r, e));
        }
    }
}
