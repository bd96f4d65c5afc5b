namespace Common
{
    /// <summary>Statuses of a service answer as the indent without planner compares objdbmlStatus.StatusId with them.</summary>
    public static class CommonConstants
    {
        public enum QueryStatus
        {
            /// <summary>The operation ran (StatusId 1).</summary>
            Execute = 1
        }
    }

    public static class clsEnumCommon
    {
        public enum ServiceStatus
        {
            /// <summary>The operation succeeded (StatusId 1).</summary>
            Succeeded = 1
        }
    }
}
