namespace ZenleTia.To.Models.Response
{
    /// <summary>
    /// The address of an image's thumbnail at the size asked for.
    /// </summary>
    public class ThumbnailView
    {
        public string Url { get; set; }
    }
}
