/*
 * Holds, for one piece, an expo timeline, a list of other pieces by the same artist and a favorite
 * flag.
 */
#region using...

using System.Collections.Generic;
using ZenleTia.Model.Denormalized;

#endregion

namespace ZenleTia.To.Models.Response
{
	public class PieceTab {
		public List<ExpoDenormalized<ExpoView>> ExpoTimeline { get; set; }
		public List<PieceDenormalized<PieceView>> AlsoByThisArtist { get; set; }
		public bool IsFavorite { get; set; }

		/// <summary>
		/// Both lists start empty, so callers can fill them without null checks.
		/// </summary>
		public PieceTab()
		{
			ExpoTimeline = new List<ExpoDenormalized<ExpoView>>();
			AlsoByThisArtist = new List<PieceDenormalized<PieceView>>();
		}
	}
}
