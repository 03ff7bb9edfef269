/*
 * Request body naming an expo and the piece to remove from it.
 */
namespace ZenleTia.To.Models.Request
{
    public class RemovePieceFromExpoReq
    {
        public string ExpoId { get; set; }
        public string PieceId { get; set; }
    }
}
