// Stand-in for the OData feed's views of the common master data (properties, scheme categories, approved
// vendors), read from the same tables as the service's operations, and the vendor registration table.
using System.Data.Services.Common;
using System.Linq;
using Common.SmartePDSService;

namespace Common.SmartePDSService
{
    /// <summary>A registered vendor (FCI, mills, corporations); StatusPropertyId is its registration status.</summary>
    public partial class dbmlVendorRegistrationView
    {
        public int VendorId { get; set; }
        public string VendorName { get; set; }
        public string VendorCode { get; set; }
        public int StatusPropertyId { get; set; }
    }
}

namespace Common.WCFDataServiceRefrence
{
    [DataServiceKey("PropertyId")]
    public partial class edmxPropertyView
    {
        public int PropertyId { get; set; }
        public int PropertyTypeId { get; set; }
        public string PropertyName { get; set; }
    }

    [DataServiceKey("SchemeTypeId")]
    public partial class edmxSchemeCategoryView
    {
        public int SchemeTypeId { get; set; }
        public string SchemeTypeName { get; set; }
        public int SchemePropertyId { get; set; }
    }

    [DataServiceKey("VendorId")]
    public partial class edmxVendorRegistrationView
    {
        public int VendorId { get; set; }
        public string VendorName { get; set; }
        public int StatusPropertyId { get; set; }
    }

    public partial class PDSDataContext
    {
        /// <summary>
        /// Rows are copied when read and filtered in memory, unlike a generated WCF Data Services
        /// context, which queries the service when enumerated.
        /// </summary>
        public IQueryable<edmxPropertyView> edmxPropertyView
        {
            get
            {
                return Store.Table<dbmlProperties>().Select(p => new edmxPropertyView { PropertyId = p.PropertyId, PropertyTypeId = p.PropertyTypeId, PropertyName = p.PropertyName }).ToList().AsQueryable();
            }
        }

        public IQueryable<edmxSchemeCategoryView> edmxSchemeCategoryView
        {
            get
            {
                return Store.Table<dbmlSchemeCategory>().Select(s => new edmxSchemeCategoryView { SchemeTypeId = s.SchemeTypeId, SchemeTypeName = s.SchemeTypeName, SchemePropertyId = s.SchemePropertyId }).ToList().AsQueryable();
            }
        }

        public IQueryable<edmxVendorRegistrationView> edmxVendorRegistrationView
        {
            get
            {
                return Store.Table<dbmlVendorRegistrationView>().Select(v => new edmxVendorRegistrationView { VendorId = v.VendorId, VendorName = v.VendorName, StatusPropertyId = v.StatusPropertyId }).ToList().AsQueryable();
            }
        }
    }
}
