namespace ZenleTia.To.Models.Response
{
    /// <summary>
    /// The base of the tailored entries, events and news; nothing in this library reads its fields.
    /// </summary>
    public class TailoredItemView
    {
    }
}
