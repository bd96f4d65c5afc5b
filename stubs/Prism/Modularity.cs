// Stand-in for Prism 4's module contract (Microsoft.Practices.Prism.Modularity) and event aggregator
// (Microsoft.Practices.Prism.Events).
using System;
using System.Collections.Generic;

namespace Microsoft.Practices.Prism.Modularity
{
    public interface IModule
    {
        void Initialize();
    }
}

namespace Microsoft.Practices.Prism.Events
{
    public interface IEventAggregator
    {
        TEventType GetEvent<TEventType>() where TEventType : new();
    }

    /// <summary>Keeps one instance of each event type, as Prism's aggregator does.</summary>
    public class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, object> events = new Dictionary<Type, object>();

        public TEventType GetEvent<TEventType>() where TEventType : new()
        {
            object instance;
            if (!events.TryGetValue(typeof(TEventType), out instance))
                events[typeof(TEventType)] = instance = new TEventType();
            return (TEventType)instance;
        }
    }
}
