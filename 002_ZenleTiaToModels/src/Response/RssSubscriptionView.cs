namespace ZenleTia.To.Models.Response
{
    /// <summary>
    /// The feed a news item came from; nothing in this library reads its fields.
    /// </summary>
    public class RssSubscriptionView
    {
    }
}
