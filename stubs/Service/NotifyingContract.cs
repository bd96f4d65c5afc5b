// Stand-in for the change notification the service reference's generated data contracts carry: a contract that
// derives from this tells bindings when code sets one of its properties.
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Common.SmartePDSService
{
    public abstract class NotifyingContract : INotifyPropertyChanged
    {
        // Created on first use: a copy made by deserialization is built without running initializers.
        private Dictionary<string, object> values;

        public event PropertyChangedEventHandler PropertyChanged;

        protected T Get<T>([CallerMemberName] string name = null)
        {
            object value;
            return values != null && values.TryGetValue(name, out value) ? (T)value : default(T);
        }

        protected void Set<T>(T value, [CallerMemberName] string name = null)
        {
            if (values == null) values = new Dictionary<string, object>();
            object old;
            if (values.TryGetValue(name, out old) && Equals(old, value)) return;
            values[name] = value;
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(name));
        }
    }
}
