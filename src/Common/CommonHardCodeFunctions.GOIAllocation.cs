namespace Common
{
    /// <summary>The GOI allocation screen's element ids (they match the element-rights seed rows of 1092, 1118 and 1223).</summary>
    public static partial class CommonHardCodeFunctions
    {
        public static int GetGOIAllocationHeaderElementId() { return 109201; }
        public static int GetGOIAllocationAttachmentElementId() { return 109202; }
        public static int GetGOIAllocationAnnapurnaWelfareElementId() { return 122301; }
        public static int GetGOIAllocationMDMICDSElementId() { return 111801; }
    }
}
