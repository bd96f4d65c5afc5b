// Stand-in for the service's look-ups the goods receipt screen reads in full: every scheme type and every commodity
// category.
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Common.SmartePDSService
{
    public partial class returndbmlSchemeCategory : ReturnBase
    {
        public ObservableCollection<dbmlSchemeCategory> objdbmlSchemeCategory { get; set; }
    }

    public class SchemeCategoryGetAllCompletedEventArgs : CompletedEventArgs<returndbmlSchemeCategory>
    {
        public SchemeCategoryGetAllCompletedEventArgs(returndbmlSchemeCategory result, Exception error) : base(result, error) { }
    }

    public class CommodityCategoryGetAllCompletedEventArgs : CompletedEventArgs<returndbmlCommodityCategory>
    {
        public CommodityCategoryGetAllCompletedEventArgs(returndbmlCommodityCategory result, Exception error) : base(result, error) { }
    }

    public static partial class PDSService
    {
        public static returndbmlSchemeCategory SchemeCategoryGetAll()
        {
            return new returndbmlSchemeCategory { objdbmlSchemeCategory = new ObservableCollection<dbmlSchemeCategory>(Store.Table<dbmlSchemeCategory>().OrderBy(s => s.SchemeTypeId)) };
        }
    }
}

