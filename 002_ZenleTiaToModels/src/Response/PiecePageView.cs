/*
 * Groups a piece, its type and its piece, expo and individual tabs; the empty constructor leaves
 * all five null.
 */
#region using...


#endregion

namespace ZenleTia.To.Models.Response
{
	public class PiecePageView
	{
		public PieceView Piece { get; set; }
		public PieceTypeView PieceType { get; set; }
		public PieceTab PieceTab { get; set; }
		public ExpoTab ExpoTab { get; set; }
		public IndividualTab IndividualTab { get; set; }

        public PiecePageView ()
		{
		}
	}
}
