namespace Common
{
    public static partial class CommonHardCodeFunctions
    {
        /// <summary>The goods issue's document type: its workflow steps carry it (the service stand-in's seed rows of 1122).</summary>
        public static int GetDocTypeId() { return 1; }
    }
}
