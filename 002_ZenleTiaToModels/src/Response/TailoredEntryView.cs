/*
 * Derives from TailoredItemView and adds no members of its own.
 */
namespace ZenleTia.To.Models.Response
{
    public class TailoredEntryView : TailoredItemView
    {
    }
}
