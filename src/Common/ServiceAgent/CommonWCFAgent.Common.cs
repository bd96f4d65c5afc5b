/*
 * Sends workflow activity rows to the service for insert or edit, in synchronous and callback
 * forms. The synchronous forms pass the whole collection through Copy inside Call. The callback
 * forms hand Raise a thunk over the synchronous form plus an event args factory, so the collection
 * is copied only when that thunk runs.
 */
using System;
using System.Collections.ObjectModel;
using Common.SmartePDSService;

namespace Common.ServiceAgent.CommonWCFAgent
{
    public partial class CommonWCFAgent
    {
        public returndbmlWorkFlowActivity WorkFlowActivityInsert(ObservableCollection<dbmlWorkFlowActivityView> rows)
        {
            return Call(() => PDSService.WorkFlowActivityInsert(Copy(rows)));
        }

        public void WorkFlowActivityInsert(ObservableCollection<dbmlWorkFlowActivityView> rows, EventHandler<WorkFlowActivityInsertCompletedEventArgs> callback)
        {
            Raise(callback, () => WorkFlowActivityInsert(rows), (r, e) => new WorkFlowActivityInsertCompletedEventArgs(r, e));
        }

        public returndbmlWorkFlowActivity WorkFlowActivityEdit(ObservableCollection<dbmlWorkFlowActivityView> rows)
        {
            return Call(() => PDSService.WorkFlowActivityEdit(Copy(rows)));
        }

        public void WorkFlowActivityEdit(ObservableCollection<dbmlWorkFlowActivityView> rows, EventHandler<WorkFlowActivityEditCompletedEventArgs> callback)
        {
            Raise(callback, () => WorkFlowActivityEdit(rows), (r, e) => new WorkFlowActivityEditCompletedEventArgs(r, e));
        }
    }
}
