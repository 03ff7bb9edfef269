namespace ZenleTia.To.Models.Request
{
    /// <summary>
    /// One dimension of an artwork request; nothing in this library reads its fields.
    /// </summary>
    public class DimensionReq
    {
    }
}
