/*
 * Gathers the data for an artist profile: the individual, two expo timelines, similar artists with
 * their total, pieces, favorite and collection flags and a list of DrawerView. IndividualTab
 * inherits all of it.
 */
#region using...

using System.Collections.Generic;
using ZenleTia.Model.Denormalized;
using ZenleTia.To.Models.Response.Denormalized;

#endregion

namespace ZenleTia.To.Models.Response
{
	public class ArtistProfileView
	{
		public IndividualView Individual { get; set; }
		public List<ExpoDenormalized<ExpoView>> Timeline { get; set; }
		public List<ExpoDenormalized<ExpoView>> CuratedTimeline { get; set; }
        public List<IndividualDenormalized<IndividualView>> SimilarArtists { get; set; }
        public List<PieceCellDenormalized<PieceView>> Pieces { get; set; }
		/// <summary>
		/// Stored apart from SimilarArtists, so it can differ from SimilarArtists.Count.
		/// </summary>
		public int SimilarArtistsTotal { get; set; }
		public bool IsFavorite { get; set; }
        public bool IsInMyCollection { get; set; }
        public List<DrawerView> WithInUserDrawers { get; set; } = new List<DrawerView>();

        /// <summary>
        /// These four lists start empty here, and WithInUserDrawers starts empty through its
        /// initializer, so only Individual stays null until a caller sets it.
        /// </summary>
        public ArtistProfileView()
		{
			Timeline = new List<ExpoDenormalized<ExpoView>>();
            CuratedTimeline = new List<ExpoDenormalized<ExpoView>> ();
			SimilarArtists = new List<IndividualDenormalized<IndividualView>> ();
			Pieces = new List<PieceCellDenormalized<PieceView>> ();
		}
	}
}
