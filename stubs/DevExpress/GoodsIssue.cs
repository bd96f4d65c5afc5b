// Stand-in for DevExpress' instant-feedback data source over an OData query (DevExpress.Xpf.Core.ServerMode), as the
// goods issue screen's pending-order and token grids use it: it runs the query and hands the grid its rows as
// read-only proxies, whose OriginalRow is the row and whose properties are the row's (so columns and cell values read
// through them).
using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Markup;
using DevExpress.Data.Async.Helpers;

[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/core", "DevExpress.Xpf.Core.ServerMode")]

namespace DevExpress.Xpf.Core.ServerMode
{
    /// <summary>Placed in the view (it shows nothing); Data is the rows of Query, each in a read-only proxy.</summary>
    public partial class WcfInstantFeedbackDataSource : FrameworkElement
    {
        public WcfInstantFeedbackDataSource()
        {
            Visibility = Visibility.Collapsed;
        }

        public static readonly DependencyProperty QueryProperty = DependencyProperty.Register("Query", typeof(object), typeof(WcfInstantFeedbackDataSource),
            new PropertyMetadata(null, (d, e) => ((WcfInstantFeedbackDataSource)d).Load()));
        /// <summary>The OData query whose rows the grid shows.</summary>
        public object Query { get { return GetValue(QueryProperty); } set { SetValue(QueryProperty, value); } }

        static readonly DependencyPropertyKey DataPropertyKey = DependencyProperty.RegisterReadOnly("Data", typeof(object), typeof(WcfInstantFeedbackDataSource), new PropertyMetadata(null));
        public static readonly DependencyProperty DataProperty = DataPropertyKey.DependencyProperty;
        public object Data { get { return GetValue(DataProperty); } }

        void Load()
        {
            var rows = Query as IEnumerable;
            SetValue(DataPropertyKey, rows == null ? null : rows.Cast<object>().Select(r => new ReadonlyThreadSafeProxyForObjectFromAnotherThread(r)).ToList());
        }
    }
}

namespace DevExpress.Data.Async.Helpers
{
    /// <summary>The proxy describes itself with the properties of the row it stands for, read-only.</summary>
    public partial class ReadonlyThreadSafeProxyForObjectFromAnotherThread : ICustomTypeDescriptor
    {
        PropertyDescriptorCollection RowProperties()
        {
            return new PropertyDescriptorCollection(TypeDescriptor.GetProperties(OriginalRow).Cast<PropertyDescriptor>().Select(p => (PropertyDescriptor)new RowProperty(p)).ToArray(), true);
        }

        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties() { return RowProperties(); }
        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attributes) { return RowProperties(); }
        object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd) { return this; }
        AttributeCollection ICustomTypeDescriptor.GetAttributes() { return TypeDescriptor.GetAttributes(this, true); }
        string ICustomTypeDescriptor.GetClassName() { return TypeDescriptor.GetClassName(this, true); }
        string ICustomTypeDescriptor.GetComponentName() { return TypeDescriptor.GetComponentName(this, true); }
        TypeConverter ICustomTypeDescriptor.GetConverter() { return TypeDescriptor.GetConverter(this, true); }
        EventDescriptor ICustomTypeDescriptor.GetDefaultEvent() { return null; }
        PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty() { return null; }
        object ICustomTypeDescriptor.GetEditor(Type editorBaseType) { return null; }
        EventDescriptorCollection ICustomTypeDescriptor.GetEvents() { return EventDescriptorCollection.Empty; }
        EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes) { return EventDescriptorCollection.Empty; }

        sealed class RowProperty : PropertyDescriptor
        {
            readonly PropertyDescriptor row;

            public RowProperty(PropertyDescriptor row) : base(row.Name, null) { this.row = row; }

            public override Type ComponentType { get { return typeof(ReadonlyThreadSafeProxyForObjectFromAnotherThread); } }
            public override Type PropertyType { get { return row.PropertyType; } }
            public override bool IsReadOnly { get { return true; } }
            public override bool CanResetValue(object component) { return false; }
            public override void ResetValue(object component) { }
            public override bool ShouldSerializeValue(object component) { return false; }
            public override object GetValue(object component) { return row.GetValue(((ReadonlyThreadSafeProxyForObjectFromAnotherThread)component).OriginalRow); }
            public override void SetValue(object component, object value) { throw new NotSupportedException("The row is read-only."); }
        }
    }
}

namespace DevExpress.Xpf.Editors.Settings
{
    /// <summary>Cells shown as text in the column's DisplayFormat.</summary>
    public partial class TextEditSettings : BaseEditSettings
    {
        protected override Freezable CreateInstanceCore() { return new TextEditSettings(); }
    }
}
