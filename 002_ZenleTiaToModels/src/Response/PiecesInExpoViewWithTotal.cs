/*
 * Pairs a list of pieces, each flagged IsInExpo, with a TotalPieces count stored apart from
 * Pieces.Count; the list starts empty.
 */
#region using...

using System.Collections.Generic;

#endregion

namespace ZenleTia.To.Models.Response
{
    public class PiecesInExpoViewWithTotal
    {
        public List<PieceInExpoView> Pieces { get; set; }

        public int TotalPieces { get; set; }

        public PiecesInExpoViewWithTotal()
        {
            Pieces = new List<PieceInExpoView>();
        }
    }
}
