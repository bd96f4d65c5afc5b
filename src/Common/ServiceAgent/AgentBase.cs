using System;
using System.Data.Services.Client;
using System.IO;
using System.Runtime.Serialization;
using System.Windows.Threading;
using Common.SmartePDSService;
using Common.WCFDataServiceRefrence;

namespace Common.ServiceAgent
{
    /// <summary>
    /// Base of the service agents. Each operation has the forms its callers use: a synchronous form that returns the
    /// answer, and a form with a callback that is raised through the UI dispatcher after the caller returns, as a WCF
    /// asynchronous call is.
    /// What crosses the service boundary is copied both ways, as WCF's serialization does.
    /// </summary>
    public abstract class AgentBase
    {
        private readonly Dispatcher dispatcher = Dispatcher.CurrentDispatcher;
        private DataServiceContext dataServiceContext;

        /// <summary>The client of the service's OData feed that the DS* queries are built on.</summary>
        public DataServiceContext GetDataServiceClient()
        {
            dataServiceContext = new DataServiceContext(ODataHost.Address);
            return dataServiceContext;
        }

        /// <summary>A query over one entity set of the OData feed (the set is named after its type).</summary>
        protected DataServiceQuery<T> Query<T>()
        {
            return (dataServiceContext ?? GetDataServiceClient()).CreateQuery<T>(typeof(T).Name);
        }

        /// <summary>A copy of a contract object, made by serializing it as the service boundary does.</summary>
        protected static T Copy<T>(T value)
        {
            if (value == null) return value;
            var serializer = new DataContractSerializer(value.GetType());
            using (var stream = new MemoryStream())
            {
                serializer.WriteObject(stream, value);
                stream.Position = 0;
                return (T)serializer.ReadObject(stream);
            }
        }

        /// <summary>Calls a service operation and hands back a copy of its answer.</summary>
        protected static T Call<T>(Func<T> operation)
        {
            return Copy(operation());
        }

        /// <summary>Runs an operation later on the UI dispatcher and hands its answer (or its error) to the callback.</summary>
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
