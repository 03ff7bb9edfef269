namespace ZenleTia.To.Models.Response
{
    /// <summary>
    /// A media entry of a person or an artwork; nothing in this library reads its fields.
    /// </summary>
    public class MediaView
    {
    }
}
