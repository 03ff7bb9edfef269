/*
 * Carries display fields for one piece and expo pair; PieceId and ExpoId are strings here, while
 * TanTagView holds them as long values.
 */
#region using...

using System.Collections.Generic;

#endregion

namespace ZenleTia.To.Models.Response
{
	public class TanTagResp
	{
		public string Image { get; set; }
		public string ExpoId { get; set; }
		public string PieceId { get; set; }
		public string FullName { get; set; }
		public string PieceTitle { get; set; }
		public string PieceYear { get; set; }
		public List<DimensionView> Dimensions { get; set; }
		public string Technique { get; set; }
	}
}
