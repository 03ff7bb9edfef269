namespace ZenleTia.To.Models.Response
{
    /// <summary>
    /// A member of an exhibition's staff; nothing in this library reads its fields.
    /// </summary>
    public class TeamMemberView
    {
    }
}
