// Stand-in for DevExpress.Xpf.Core: the tab control and its pages, WPF's TabControl and TabItem.
using System.Windows.Controls;

namespace DevExpress.Xpf.Core
{
    public partial class DXTabControl : TabControl
    {
    }

    public partial class DXTabItem : TabItem
    {
    }
}
