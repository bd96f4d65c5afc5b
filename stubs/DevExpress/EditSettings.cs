// Stand-in for DevExpress.Xpf.Editors.Settings: the settings a grid column's cells are shown with.
using System.Windows;

namespace DevExpress.Xpf.Editors.Settings
{
    /// <summary>Cell settings; DisplayFormat is a .NET format string ("{0:N2}" or "N2").</summary>
    public partial class BaseEditSettings : Freezable
    {
        public string DisplayFormat { get; set; }
        protected override Freezable CreateInstanceCore() { return new BaseEditSettings(); }
    }

    /// <summary>Cells chosen from a list: the column shows the item whose ValueMember equals the field, by its DisplayMember.</summary>
    public partial class ComboBoxEditSettings : BaseEditSettings
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource", typeof(object), typeof(ComboBoxEditSettings));
        public object ItemsSource { get { return GetValue(ItemsSourceProperty); } set { SetValue(ItemsSourceProperty, value); } }
        public string DisplayMember { get; set; }
        public string ValueMember { get; set; }
        protected override Freezable CreateInstanceCore() { return new ComboBoxEditSettings(); }
    }
}
