namespace Constants
{
    /// <summary>Names of the navigation parameters the shell passes to a screen (see Shell.MainWindow).</summary>
    public static class AppConstants
    {
        public const string BusinessProcessId = "BusinessProcessId";
        public const string KeyDocId = "DocId";
        public const string ViewTitleHin = "ViewTitleHin";
        public const string ViewTitleEng = "ViewTitleEng";
        /// <summary>Joins a screen's Hindi and English titles.</summary>
        public const string HindiEnglishSpliter = " / ";
    }
}
