using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Common.ServiceAgent.CommodityWCFAgent;
using DevExpress.Data.Async.Helpers;

namespace CommodityModule.ChildWindow
{
    /// <summary>
    /// Pop-up listing the goods receipts of a business process (BPId) from the OData feed. ShowHandlerDialog returns
    /// when the view model hides it again, after a receipt is chosen or the pop-up is closed.
    /// </summary>
    public partial class GoodReceiptSearchView : UserControl
    {
        private readonly CommodityWCFAgent AgentCommodity = new CommodityWCFAgent();
        private DispatcherFrame frame;
        private int intBPId;

        public GoodReceiptSearchView()
        {
            InitializeComponent();
        }

        /// <summary>The business process whose receipts are listed; setting it reads them afresh.</summary>
        public int BPId
        {
            get { return intBPId; }
            set
            {
                intBPId = value;
                AgentCommodity.GetDataServiceClient();
                // The rows come as an asynchronous source hands them out: read-only proxies of the feed's rows.
                grdGoodReceiptSearch.ItemsSource = AgentCommodity.DSGoodsReceiptViewGetByBPId(value)
                    .AsEnumerable().Select(r => new ProxyRow(r)).ToList();
            }
        }

        public void ShowHandlerDialog()
        {
            if (frame != null)
                return;
            Visibility = Visibility.Visible;
            frame = new DispatcherFrame();
            Dispatcher.PushFrame(frame);
        }

        public void HideHandlerDialog()
        {
            Visibility = Visibility.Collapsed;
            if (frame != null)
            {
                frame.Continue = false;
                frame = null;
            }
        }

        /// <summary>A read-only proxy whose cells show the properties of the row it stands for.</summary>
        private sealed class ProxyRow : ReadonlyThreadSafeProxyForObjectFromAnotherThread, ICustomTypeDescriptor
        {
            public ProxyRow(object row) : base(row) { }

            public PropertyDescriptorCollection GetProperties()
            {
                return new PropertyDescriptorCollection(TypeDescriptor.GetProperties(OriginalRow).Cast<PropertyDescriptor>()
                    .Select(p => (PropertyDescriptor)new ProxyProperty(p)).ToArray(), true);
            }

            public PropertyDescriptorCollection GetProperties(Attribute[] attributes) { return GetProperties(); }
            public AttributeCollection GetAttributes() { return TypeDescriptor.GetAttributes(OriginalRow); }
            public string GetClassName() { return TypeDescriptor.GetClassName(OriginalRow); }
            public string GetComponentName() { return TypeDescriptor.GetComponentName(OriginalRow); }
            public TypeConverter GetConverter() { return TypeDescriptor.GetConverter(OriginalRow); }
            public EventDescriptor GetDefaultEvent() { return null; }
            public PropertyDescriptor GetDefaultProperty() { return null; }
            public object GetEditor(Type editorBaseType) { return null; }
            public EventDescriptorCollection GetEvents() { return EventDescriptorCollection.Empty; }
            public EventDescriptorCollection GetEvents(Attribute[] attributes) { return EventDescriptorCollection.Empty; }
            public object GetPropertyOwner(PropertyDescriptor pd) { return this; }
        }

        private sealed class ProxyProperty : PropertyDescriptor
        {
            private readonly PropertyDescriptor inner;

            public ProxyProperty(PropertyDescriptor inner) : base(inner) { this.inner = inner; }

            public override Type ComponentType { get { return typeof(ProxyRow); } }
            public override bool IsReadOnly { get { return true; } }
            public override Type PropertyType { get { return inner.PropertyType; } }
            public override bool CanResetValue(object component) { return false; }
            public override object GetValue(object component) { return inner.GetValue(((ProxyRow)component).OriginalRow); }
            public override void ResetValue(object component) { }
            public override void SetValue(object component, object value) { }
            public override bool ShouldSerializeValue(object component) { return false; }
        }
    }
}
