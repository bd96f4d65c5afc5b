using DevExpress.Data.Async.Helpers;
using DevExpress.Xpf.Grid.LookUp;

namespace Common.CustomControls
{
    /// <summary>
    /// The program's look-up editor over an OData query: its selected value is the chosen row wrapped in the read-only
    /// proxy an instant-feedback source hands out, whose OriginalRow the screens read.
    /// </summary>
    public class EPSLookUpEdit : LookUpEdit
    {
        public new object SelectedValue
        {
            get
            {
                object item = SelectedItem;
                return item == null || item is ReadonlyThreadSafeProxyForObjectFromAnotherThread ? item : new ReadonlyThreadSafeProxyForObjectFromAnotherThread(item);
            }
        }
    }
}
