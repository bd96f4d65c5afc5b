// Stand-in additions used by the GOI allocation screen: text cells with a display format (TextEditSettings), and the
// row properties of the asynchronous source's read-only proxy, so that a grid shows and reads the fields of the row a
// proxy stands for.
using System;
using System.ComponentModel;
using System.Linq;

namespace DevExpress.Xpf.Editors.Settings
{
    /// <summary>Text cells shown with the DisplayFormat.</summary>
    public partial class TextEditSettings : BaseEditSettings
    {
        protected override System.Windows.Freezable CreateInstanceCore() { return new TextEditSettings(); }
    }
}

namespace DevExpress.Data.Async.Helpers
{
    /// <summary>The proxy describes itself with the properties of the row it stands for.</summary>
    public partial class ReadonlyThreadSafeProxyForObjectFromAnotherThread : ICustomTypeDescriptor
    {
        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
        {
            return ((ICustomTypeDescriptor)this).GetProperties(null);
        }

        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attributes)
        {
            if (OriginalRow == null) return PropertyDescriptorCollection.Empty;
            var rowProperties = attributes == null ? TypeDescriptor.GetProperties(OriginalRow) : TypeDescriptor.GetProperties(OriginalRow, attributes);
            return new PropertyDescriptorCollection(rowProperties.Cast<PropertyDescriptor>().Select(p => (PropertyDescriptor)new RowProperty(p)).ToArray(), true);
        }

        object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd) { return pd is RowProperty ? OriginalRow : this; }
        AttributeCollection ICustomTypeDescriptor.GetAttributes() { return AttributeCollection.Empty; }
        string ICustomTypeDescriptor.GetClassName() { return GetType().FullName; }
        string ICustomTypeDescriptor.GetComponentName() { return null; }
        TypeConverter ICustomTypeDescriptor.GetConverter() { return null; }
        EventDescriptor ICustomTypeDescriptor.GetDefaultEvent() { return null; }
        PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty() { return null; }
        object ICustomTypeDescriptor.GetEditor(Type editorBaseType) { return null; }
        EventDescriptorCollection ICustomTypeDescriptor.GetEvents() { return EventDescriptorCollection.Empty; }
        EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes) { return EventDescriptorCollection.Empty; }

        /// <summary>A read-only property of the proxied row, read through the proxy.</summary>
        sealed class RowProperty : PropertyDescriptor
        {
            readonly PropertyDescriptor inner;
            public RowProperty(PropertyDescriptor inner) : base(inner) { this.inner = inner; }
            static object Row(object component)
            {
                var proxy = component as ReadonlyThreadSafeProxyForObjectFromAnotherThread;
                return proxy != null ? proxy.OriginalRow : component;
            }
            public override Type ComponentType { get { return typeof(ReadonlyThreadSafeProxyForObjectFromAnotherThread); } }
            public override bool IsReadOnly { get { return true; } }
            public override Type PropertyType { get { return inner.PropertyType; } }
            public override bool CanResetValue(object component) { return false; }
            public override object GetValue(object component) { return inner.GetValue(Row(component)); }
            public override void ResetValue(object component) { }
            public override void SetValue(object component, object value) { throw new NotSupportedException("The row is read-only."); }
            public override bool ShouldSerializeValue(object component) { return false; }
        }
    }
}
