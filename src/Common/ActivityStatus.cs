namespace Common
{
    /// <summary>An action the submit and change-status windows offer: the document status it sets, and its title.</summary>
    public class ActivityStatus
    {
        public int StatusId { get; set; }
        public string StatusName { get; set; }

        public static ActivityStatus Of(int statusId, string statusName)
        {
            return new ActivityStatus { StatusId = statusId, StatusName = statusName };
        }
    }
}
