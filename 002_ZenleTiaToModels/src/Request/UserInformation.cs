namespace ZenleTia.To.Models.Request
{
    /// <summary>
    /// The profile a sign-in provider gave for the user; Id is the provider's own user id.
    /// </summary>
    public class UserInformation
    {
        public string Id { get; set; }
        public string Email { get; set; }
        public string Name { get; set; }
        public string Locale { get; set; }
        public GenderType Gender { get; set; }
    }
}
