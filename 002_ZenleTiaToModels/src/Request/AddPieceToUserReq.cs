/*
 * Request body that attaches a piece to a user identified by a string id.
 */
namespace ZenleTia.To.Models.Request
{
    public class AddPieceToUserReq
    {
        public string UserId { get; set; }
        public PieceReq Piece { get; set; }
    }
}
