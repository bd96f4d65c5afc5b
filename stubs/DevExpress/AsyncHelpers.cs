// Stand-in for DevExpress.Data.Async.Helpers: the read-only proxy an asynchronous look-up source hands out as the
// selected value, carrying the row it stands for.
namespace DevExpress.Data.Async.Helpers
{
    public partial class ReadonlyThreadSafeProxyForObjectFromAnotherThread
    {
        public ReadonlyThreadSafeProxyForObjectFromAnotherThread(object originalRow)
        {
            OriginalRow = originalRow;
        }
        public object OriginalRow { get; private set; }
    }
}
