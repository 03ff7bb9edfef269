/*
 * Extends PieceView with an IsInExpo flag and nothing else.
 */
#region using...


#endregion

namespace ZenleTia.To.Models.Response
{
    public class PieceInExpoView : PieceView
    {
        public bool IsInExpo { get; set; }
    }
}
