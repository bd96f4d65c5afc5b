namespace Common
{
    public static class CommonEnumClass
    {
        /// <summary>The kinds of message box commonStatic shows.</summary>
        public enum MessageBoxOptions
        {
            Information,
            Error,
            Confirmation
        }
    }
}
