/*
 * Derives from TailoredItemView and adds no members of its own.
 */
#region using...


#endregion

namespace ZenleTia.To.Models.Response
{
    public class TailoredEventView : TailoredItemView
    {
    }
}
