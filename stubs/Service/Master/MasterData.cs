// Stand-in for the service's common master data: the server date, units of measure, godowns, properties by
// property type, scheme types (scheme categories) and the commodity (ration-card) categories of each scheme type.
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Common.SmartePDSService
{
    public class GetServerDateCompletedEventArgs : CompletedEventArgs<DateTime>
    {
        public GetServerDateCompletedEventArgs(DateTime result, Exception error) : base(result, error) { }
    }

    public partial class dbmlUOM
    {
        public int UOMId { get; set; }
        public string UOMName { get; set; }
    }

    public partial class returndbmlUOM : ReturnBase
    {
        public ObservableCollection<dbmlUOM> objdbmlUOM { get; set; }
    }

    public class UOMGetAllCompletedEventArgs : CompletedEventArgs<returndbmlUOM>
    {
        public UOMGetAllCompletedEventArgs(returndbmlUOM result, Exception error) : base(result, error) { }
    }

    public partial class dbmlGodown
    {
        public int GodownId { get; set; }
        public string GodownName { get; set; }
        public int OfficeId { get; set; }
        public decimal? Capacity { get; set; }
        public decimal? AvailableCapicity { get; set; }
    }

    public partial class returndbmlGodown : ReturnBase
    {
        public ObservableCollection<dbmlGodown> objdbmlGodown { get; set; }
    }

    public class GodownGetAllCompletedEventArgs : CompletedEventArgs<returndbmlGodown>
    {
        public GodownGetAllCompletedEventArgs(returndbmlGodown result, Exception error) : base(result, error) { }
    }

    /// <summary>A value of one of the department's lists (document statuses, activities, workflow types, payment modes ...).</summary>
    public partial class dbmlProperties
    {
        public int PropertyId { get; set; }
        public int PropertyTypeId { get; set; }
        public string PropertyName { get; set; }
        public string PropertyNameHindi { get; set; }
    }

    public partial class returndbmlProperties : ReturnBase
    {
        public ObservableCollection<dbmlProperties> objdbmlProperties { get; set; }
    }

    public class PropertiesGetByPropertyTypeIdCompletedEventArgs : CompletedEventArgs<returndbmlProperties>
    {
        public PropertiesGetByPropertyTypeIdCompletedEventArgs(returndbmlProperties result, Exception error) : base(result, error) { }
    }

    /// <summary>A scheme type (TPDS, Annapurna, welfare institutions, MDM, ICDS); SchemePropertyId is its scheme category (self ...).</summary>
    public partial class dbmlSchemeCategory
    {
        public int SchemeTypeId { get; set; }
        public string SchemeTypeName { get; set; }
        public string SchemeTypeNameHindi { get; set; }
        public int SchemePropertyId { get; set; }
    }

    public partial class returndbmlDistinctSchemeCategory : ReturnBase
    {
        public ObservableCollection<dbmlSchemeCategory> objdbmlSchemeCategory { get; set; }
    }

    public class DistinctSchemeCategoryViewGetBySchemeTypeIdsInListCompletedEventArgs : CompletedEventArgs<returndbmlDistinctSchemeCategory>
    {
        public DistinctSchemeCategoryViewGetBySchemeTypeIdsInListCompletedEventArgs(returndbmlDistinctSchemeCategory result, Exception error) : base(result, error) { }
    }

    public class DistinctSchemeCategoryGetBySchemePropertyIdCompletedEventArgs : CompletedEventArgs<returndbmlDistinctSchemeCategory>
    {
        public DistinctSchemeCategoryGetBySchemePropertyIdCompletedEventArgs(returndbmlDistinctSchemeCategory result, Exception error) : base(result, error) { }
    }

    /// <summary>A commodity (ration-card) category of a scheme type.</summary>
    public partial class dbmlSchemeCategoryView
    {
        public int SchemeTypeId { get; set; }
        public int? CategoryId { get; set; }
        public string Category { get; set; }
        public int? Sequence { get; set; }
    }

    public partial class dbmlCommodityCategory
    {
        public int CategoryId { get; set; }
        public string Category { get; set; }
    }

    public partial class returndbmlCommodityCategory : ReturnBase
    {
        public ObservableCollection<dbmlSchemeCategoryView> objdbmlSchemeCategoryView { get; set; }
        public ObservableCollection<dbmlCommodityCategory> objdbmlCommodityCategory { get; set; }
    }

    public class CommodityCategoryGetBySchemeTypeIdsInListCompletedEventArgs : CompletedEventArgs<returndbmlCommodityCategory>
    {
        public CommodityCategoryGetBySchemeTypeIdsInListCompletedEventArgs(returndbmlCommodityCategory result, Exception error) : base(result, error) { }
    }

    public static partial class PDSService
    {
        /// <summary>
        /// In this stub the date comes from the clock of the process that calls it, not from the
        /// service's server.
        /// </summary>
        public static DateTime GetServerDate()
        {
            return DateTime.Now;
        }

        public static returndbmlUOM UOMGetAll()
        {
            return new returndbmlUOM { objdbmlUOM = new ObservableCollection<dbmlUOM>(Store.Table<dbmlUOM>().OrderBy(u => u.UOMId)) };
        }

        public static returndbmlGodown GodownGetAll()
        {
            return new returndbmlGodown { objdbmlGodown = new ObservableCollection<dbmlGodown>(Store.Table<dbmlGodown>().OrderBy(g => g.GodownId)) };
        }

        public static returndbmlProperties PropertiesGetByPropertyTypeId(int PropertyTypeId)
        {
            return new returndbmlProperties { objdbmlProperties = new ObservableCollection<dbmlProperties>(Store.Table<dbmlProperties>().Where(p => p.PropertyTypeId == PropertyTypeId).OrderBy(p => p.PropertyId)) };
        }

        /// <summary>The ids of a comma-separated list such as "2,3".</summary>
        public static int[] IdsInList(string ids)
        {
            return (ids ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(s => int.Parse(s.Trim())).ToArray();
        }

        public static returndbmlDistinctSchemeCategory DistinctSchemeCategoryViewGetBySchemeTypeIdsInList(string SchemeTypeIds)
        {
            int[] ids = IdsInList(SchemeTypeIds);
            return new returndbmlDistinctSchemeCategory { objdbmlSchemeCategory = new ObservableCollection<dbmlSchemeCategory>(Store.Table<dbmlSchemeCategory>().Where(s => ids.Contains(s.SchemeTypeId)).OrderBy(s => s.SchemeTypeId)) };
        }

        public static returndbmlDistinctSchemeCategory DistinctSchemeCategoryGetBySchemePropertyId(int SchemePropertyId)
        {
            return new returndbmlDistinctSchemeCategory { objdbmlSchemeCategory = new ObservableCollection<dbmlSchemeCategory>(Store.Table<dbmlSchemeCategory>().Where(s => s.SchemePropertyId == SchemePropertyId).OrderBy(s => s.SchemeTypeId)) };
        }

        /// <summary>The commodity categories of the scheme types in the list, by scheme type and sequence, and the distinct categories among them.</summary>
        public static returndbmlCommodityCategory CommodityCategoryGetBySchemeTypeIdsInList(string SchemeTypeIds)
        {
            int[] ids = IdsInList(SchemeTypeIds);
            var rows = Store.Table<dbmlSchemeCategoryView>().Where(c => ids.Contains(c.SchemeTypeId)).OrderBy(c => c.SchemeTypeId).ThenBy(c => c.Sequence).ToList();
            return new returndbmlCommodityCategory
            {
                objdbmlSchemeCategoryView = new ObservableCollection<dbmlSchemeCategoryView>(rows),
                objdbmlCommodityCategory = new ObservableCollection<dbmlCommodityCategory>(rows.GroupBy(c => c.CategoryId)
                    .Select(g => new dbmlCommodityCategory { CategoryId = g.Key.Value, Category = g.First().Category }))
            };
        }
    }
}
