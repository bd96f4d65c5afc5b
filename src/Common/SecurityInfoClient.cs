
namespace Common
{
    /// <summary>
    /// Who is signed in. Sign-in is not rebuilt: the shell fills these from its App.config (the sign-in stand-in).
    /// </summary>
    public static class SecurityInfoClient
    {
        public static int UserId { get; set; }
        public static int OfficeId { get; set; }
        public static int DBId { get; set; }
        public static string DateFormat { get; set; } = "dd/MM/yyyy";
    }
}
