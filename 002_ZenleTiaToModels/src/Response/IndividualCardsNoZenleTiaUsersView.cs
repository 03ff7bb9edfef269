namespace ZenleTia.To.Models.Response
{
    /// <summary>
    /// A person a card was shared with who is not a user; nothing in this library reads its fields.
    /// </summary>
    public class IndividualCardsNoZenleTiaUsersView
    {
    }
}
