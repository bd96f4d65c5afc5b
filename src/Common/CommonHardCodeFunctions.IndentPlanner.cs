namespace Common
{
    public static partial class CommonHardCodeFunctions
    {
        /// <summary>A summary row's colour when the indent fits (available space or allocation left over).</summary>
        public static string GetZZColorGreaterThan()
        {
            return "LightGreen";
        }

        /// <summary>A summary row's colour when the indent exceeds the available space or allocation.</summary>
        public static string GetZZColorLessThan()
        {
            return "LightPink";
        }
    }
}
