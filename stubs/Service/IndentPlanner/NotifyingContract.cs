// Stand-in for the change notification that the service reference's generated contracts carry (data binding
// enabled): a contract property set after a screen has bound its row shows on the screen.
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Common.SmartePDSService
{
    /// <summary>Base of the contracts whose rows a screen edits in place: each property raises PropertyChanged.</summary>
    public class NotifyingContract : INotifyPropertyChanged
    {
        // Not a public member, so it does not cross the service boundary; a copy starts without it.
        private Dictionary<string, object> values;

        public event PropertyChangedEventHandler PropertyChanged;

        protected T Get<T>([CallerMemberName] string name = null)
        {
            object value;
            return values != null && values.TryGetValue(name, out value) ? (T)value : default(T);
        }

        protected void Set<T>(T value, [CallerMemberName] string name = null)
        {
            (values ?? (values = new Dictionary<string, object>()))[name] = value;
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(name));
        }
    }
}
