using DevExpress.Data.Async.Helpers;
using DevExpress.Xpf.Grid.LookUp;

namespace Common.CustomControls
{
    /// <summary>
    /// The program's look-up editor over an OData query: a LookUpEdit whose SelectedValue is the chosen row as an
    /// asynchronous source hands it out (a read-only proxy whose OriginalRow is the row), which the view models unwrap.
    /// </summary>
    public class EPSLookUpEdit : LookUpEdit
    {
        public new object SelectedValue
        {
            get { return SelectedItem == null ? null : new ReadonlyThreadSafeProxyForObjectFromAnotherThread(SelectedItem); }
        }
    }
}
