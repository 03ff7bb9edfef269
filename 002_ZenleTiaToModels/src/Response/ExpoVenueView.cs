namespace ZenleTia.To.Models.Response
{
    /// <summary>
    /// A venue of an exhibition; nothing in this library reads its fields.
    /// </summary>
    public class ExpoVenueView
    {
    }
}
