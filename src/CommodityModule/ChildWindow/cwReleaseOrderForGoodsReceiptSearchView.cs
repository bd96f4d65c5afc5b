namespace CommodityModule.ChildWindow
{
    /// <summary>
    /// The type of a field the goods receipt view model declares (GoodsReceiptViewModel.cs) and never takes nor opens;
    /// the release-order lines are chosen in cwPendingReleaseOrderForGoodsReceiptSearchView.
    /// </summary>
    public class cwReleaseOrderForGoodsReceiptSearchView
    {
    }
}
