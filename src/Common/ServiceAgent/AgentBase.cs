using System;
using System.Windows.Threading;
using Common.SmartePDSService;

namespace Common.ServiceAgent
{
    /// <summary>
    /// Base of the service agents. Each operation has a synchronous form that returns the answer, and a form with a
    /// callback that is raised through the UI dispatcher after the caller returns, as a WCF asynchronous call is.
    /// </summary>
    public abstract class AgentBase
    {
        private readonly Dispatcher dispatcher = Dispatcher.CurrentDispatcher;

        protected void Raise<T, TArgs>(EventHandler<TArgs> callback, Func<T> operation, Func<T, Exception, TArgs> makeArgs)
            where TArgs : CompletedEventArgs<T>
        {
            dispatcher.BeginInvoke(new Action(() =>
            {
                T result = default(T);
                Exception error = null;
                try { result = operation(); }
                catch (Exception ex) { error = ex; }
                if (callback != null) callback(this, makeArgs(result, error));
            }), DispatcherPriority.Background);
        }
    }
}
