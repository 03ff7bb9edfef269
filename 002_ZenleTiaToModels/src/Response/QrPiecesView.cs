/*
 * Pairs one IndividualView with one PieceView, both null until set.
 */
#region using...


#endregion

namespace ZenleTia.To.Models.Response
{
    public class QrPiecesView
    {
        public IndividualView Individual { get; set; }
        
        public PieceView Piece { get; set; }
    }
}
