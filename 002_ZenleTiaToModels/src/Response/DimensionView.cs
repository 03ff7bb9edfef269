namespace ZenleTia.To.Models.Response
{
    /// <summary>
    /// One dimension of an artwork; nothing in this library reads its fields.
    /// </summary>
    public class DimensionView
    {
    }
}
