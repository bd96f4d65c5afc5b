// Stand-in additions used by the GOI allocation screen: a grid column's look-up cells (ComboBoxEditSettings: the
// cell shows the DisplayMember of the ItemsSource entry whose ValueMember is the field's value, and edits pick from
// that list), and the row properties of the asynchronous source's read-only proxy, so that a grid shows and reads
// the fields of the row a proxy stands for.
using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using DevExpress.Xpf.Grid;

namespace DevExpress.Xpf.Editors.Settings
{
    public partial class ComboBoxEditSettings : BaseEditSettings
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(ComboBoxEditSettings),
            new PropertyMetadata(null, (d, e) => ((ComboBoxEditSettings)d).Items = e.NewValue == null || e.NewValue is IList ? (IEnumerable)e.NewValue : ((IEnumerable)e.NewValue).Cast<object>().ToList()));
        /// <summary>The entries; a query given as ItemsSource is read once, not once per cell.</summary>
        public IEnumerable ItemsSource { get { return (IEnumerable)GetValue(ItemsSourceProperty); } set { SetValue(ItemsSourceProperty, value); } }

        static readonly DependencyProperty ItemsProperty = DependencyProperty.Register("Items", typeof(IEnumerable), typeof(ComboBoxEditSettings));
        IEnumerable Items { get { return (IEnumerable)GetValue(ItemsProperty); } set { SetValue(ItemsProperty, value); } }

        public string ValueMember { get; set; }
        public string DisplayMember { get; set; }

        protected override Freezable CreateInstanceCore() { return new ComboBoxEditSettings(); }

        /// <summary>The column of look-up cells for a grid column; its list follows ItemsSource.</summary>
        internal DataGridColumn BuildColumn(GridColumn column)
        {
            var col = new DataGridComboBoxColumn
            {
                SelectedValueBinding = new Binding(column.FieldName ?? "") { Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged },
                SelectedValuePath = ValueMember,
                DisplayMemberPath = DisplayMember,
                Header = column.Header ?? column.FieldName,
                SortMemberPath = column.FieldName,
                IsReadOnly = column.ReadOnly || column.AllowEditing == false,
            };
            if (column.AllowResizing == false) col.CanUserResize = false;
            if (!double.IsNaN(column.Width)) col.Width = new DataGridLength(column.Width);
            BindingOperations.SetBinding(col, DataGridComboBoxColumn.ItemsSourceProperty, new Binding { Path = new PropertyPath(ItemsProperty), Source = this });
            return col;
        }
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
