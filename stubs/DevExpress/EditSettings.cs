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
}
