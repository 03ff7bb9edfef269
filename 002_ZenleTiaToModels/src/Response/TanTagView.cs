/*
 * Holds a piece id and an expo id, both as long values.
 */
#region using...


#endregion

namespace ZenleTia.To.Models.Response
{
	public class TanTagView
	{
		public long PieceId { get; set; }
		public long ExpoId { get; set; }
	}
}
