// Stand-in for the service's ration-card categories (the stock categories an allocation row is given for).
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Common.SmartePDSService
{
    public partial class dbmlStockCategoryView
    {
        public int CategoryId { get; set; }
        public string Category { get; set; }
    }

    public partial class returndbmlStockCategoryView : ReturnBase
    {
        public ObservableCollection<dbmlStockCategoryView> objdbmlStockCategoryView { get; set; }
    }

    public class RationCardCategoryGetAllCompletedEventArgs : CompletedEventArgs<returndbmlStockCategoryView>
    {
        public RationCardCategoryGetAllCompletedEventArgs(returndbmlStockCategoryView result, Exception error) : base(result, error) { }
    }

    public static partial class PDSService
    {
        public static returndbmlStockCategoryView RationCardCategoryGetAll()
        {
            return new returndbmlStockCategoryView { objdbmlStockCategoryView = new ObservableCollection<dbmlStockCategoryView>(Store.Table<dbmlStockCategoryView>().OrderBy(c => c.CategoryId)) };
        }
    }
}
