namespace ZenleTia.To.Models.Request
{
    /// <summary>
    /// A venue sent along with an exhibition; nothing in this library reads its fields.
    /// </summary>
    public class VenueReq
    {
    }
}
