/*
 * Request body that attaches a piece to an individual identified by a string id.
 */
namespace ZenleTia.To.Models.Request
{
    public class AddPieceToIndividualReq
    {
        public string IndividualId { get; set; }
        public PieceReq Piece { get; set; }
    }
}
