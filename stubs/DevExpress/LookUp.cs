// Stand-in for DevExpress.Xpf.Grid.LookUp: the look-up editor, a ComboBoxEdit (WPF ComboBox) over its item list.
namespace DevExpress.Xpf.Grid.LookUp
{
    public partial class LookUpEdit : DevExpress.Xpf.Editors.ComboBoxEdit
    {
    }
}
