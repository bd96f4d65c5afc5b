/*
 * Gives callers the service's GOI allocation operations (insert, edit, delete and get by id), each
 * in a synchronous form that returns the service's result and a callback form. Each synchronous
 * form hands one PDSService call to Call, and insert and edit pass the record through Copy before
 * it is sent. Each callback form passes Raise three things: the callback, a thunk that runs the
 * matching synchronous form, and a factory that turns a result r and value e into the event args
 * the callback receives. Both forms therefore reach the service by the same path.
 */
using System;
using Common.SmartePDSService;

namespace Common.ServiceAgent.CommodityWCFAgent
{
    public partial class CommodityWCFAgent
    {
        public returndbmlGOIAllocation GOIAllocationInsert(returndbmlGOIAllocation objreturndbmlGOIAllocation)
        {
            return Call(() => PDSService.GOIAllocationInsert(Copy(objreturndbmlGOIAllocation)));
        }

        /// <summary>
        /// Copy runs inside the thunk, so the record is copied when Raise invokes it, not when this
        /// overload is called.
        /// </summary>
        public void GOIAllocationInsert(returndbmlGOIAllocation objreturndbmlGOIAllocation, EventHandler<GOIAllocationInsertCompletedEventArgs> callback)
        {
            Raise(callback, () => GOIAllocationInsert(objreturndbmlGOIAllocation), (r, e) => new GOIAllocationInsertCompletedEventArgs(r, e));
        }

        public returndbmlGOIAllocation GOIAllocationEdit(returndbmlGOIAllocation objreturndbmlGOIAllocation)
        {
            return Call(() => PDSService.GOIAllocationEdit(Copy(objreturndbmlGOIAllocation)));
        }

        public void GOIAllocationEdit(returndbmlGOIAllocation objreturndbmlGOIAllocation, EventHandler<GOIAllocationEditCompletedEventArgs> callback)
        {
            Raise(callback, () => GOIAllocationEdit(objreturndbmlGOIAllocation), (r, e) => new GOIAllocationEditCompletedEventArgs(r, e));
        }

        public returndbmlStatus GOIAllocationDelete(int GOIAllocationId)
        {
            return Call(() => PDSService.GOIAllocationDelete(GOIAllocationId));
        }

        public void GOIAllocationDelete(int GOIAllocationId, EventHandler<GOIAllocationDeleteCompletedEventArgs> callback)
        {
            Raise(callback, () => GOIAllocationDelete(GOIAllocationId), (r, e) => new GOIAllocationDeleteCompletedEventArgs(r, e));
        }

        public returndbmlGOIAllocation GOIAllocationGetByGOIAllocationId(int GOIAllocationId)
        {
            return Call(() => PDSService.GOIAllocationGetByGOIAllocationId(GOIAllocationId));
        }

        public void GOIAllocationGetByGOIAllocationId(int GOIAllocationId, EventHandler<GOIAllocationGetByGOIAllocationIdCompletedEventArgs> callback)
        {
            Raise(callback, () => GOIAllocationGetByGOIAllocationId(GOIAllocationId), (r, e) => new GOIAllocationGetByGOIAllocationIdCompletedEventArgs(r, e));
        }
    }
}
