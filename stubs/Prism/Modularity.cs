// Stand-in for Prism 4's module contract (Microsoft.Practices.Prism.Modularity) and event aggregator
// (Microsoft.Practices.Prism.Events).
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
    }

    /// <summary>Handed to the view models' constructors, which call nothing on it.</summary>
    public class EventAggregator : IEventAggregator
    {
    }
}
