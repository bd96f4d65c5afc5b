// Stand-in addition used by the indent planner's search pop-up: the text cell settings (DisplayFormat of the base).
using System.Windows;

namespace DevExpress.Xpf.Editors.Settings
{
    public partial class TextEditSettings : BaseEditSettings
    {
        protected override Freezable CreateInstanceCore() { return new TextEditSettings(); }
    }
}
