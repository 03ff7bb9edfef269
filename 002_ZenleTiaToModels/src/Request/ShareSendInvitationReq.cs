namespace ZenleTia.To.Models.Request
{
    /// <summary>
    /// An invitation sent to a person who is not a user yet; nothing in this library reads its fields.
    /// </summary>
    public class ShareSendInvitationReq
    {
    }
}
