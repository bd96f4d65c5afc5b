using DevExpress.Data.Async.Helpers;
using DevExpress.Xpf.Grid.LookUp;

namespace Common.CustomControls
{
    /// <summary>
    /// The program's look-up editor over a server query (the OData queries of the shop, godown and similar lookups):
    /// it hands out the chosen row as an asynchronous source does, as a read-only proxy whose OriginalRow is the row.
    /// </summary>
    public class EPSLookUpEdit : LookUpEdit
    {
        /// <summary>The chosen row in its proxy (null when nothing is chosen).</summary>
        public new object SelectedValue
        {
            get
            {
                object item = SelectedItem;
                if (item == null || item is ReadonlyThreadSafeProxyForObjectFromAnotherThread)
                    return item;
                return new ReadonlyThreadSafeProxyForObjectFromAnotherThread(item);
            }
        }
    }
}
