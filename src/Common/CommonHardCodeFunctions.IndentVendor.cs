namespace Common
{
    /// <summary>The indent to vendor screens' element ids (they match the element-rights seed rows of 1095, 1099 and
    /// 1225) and the property types of their payment look-ups (they match the property seed rows).</summary>
    public static partial class CommonHardCodeFunctions
    {
        public static int GetIndentToVendorElementId() { return 109501; }
        public static int GetIndentToVendorMDMICDSElementId() { return 109901; }
        public static int GetIndentToVendorAnnapurnaElementId() { return 122501; }

        public static int GetPaymentTypePropertyId() { return 16; }
        public static int GetPaymentStatusPropertyId() { return 17; }
    }
}
