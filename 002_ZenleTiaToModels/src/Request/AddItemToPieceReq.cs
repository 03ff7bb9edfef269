/*
 * Request body linking an item to a piece. It holds a free-form Action string, a principal-photo
 * flag and an IsFromPiece flag.
 */
namespace ZenleTia.To.Models.Request
{
    public class AddItemToPieceReq
    {
        public string PieceId { get; set; }
        public string ItemId { get; set; }
        public string Action { get; set; }
        public bool IsPrincipalPhoto { get; set; }
        public bool IsFromPiece { get; set; }
    }
}
