namespace Common
{
    /// <summary>Fixed ids and id lists of the department's master data (they match the service stand-in's seed rows).</summary>
    public static partial class CommonHardCodeFunctions
    {
    }
}
