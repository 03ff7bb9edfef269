/*
 * Extends ExpoView with the expo's pieces, artists, staff, venues, curators, materials and
 * relations, each kept in its own list.
 */
#region using...

using System.Collections.Generic;

#endregion

namespace ZenleTia.To.Models.Response
{
    public class AllExpoView : ExpoView
    {
        public List<PieceCell> Pieces { get; set; }
        public List<IndividualView> Artists { get; set; }
        public List<TeamMemberView> Staff { get; set; }
        public List<ExpoVenueView> Venues { get; set; }
        public List<IndividualView> Curators { get; set; }
        public List<DrawerItemView> Materials { get; set; }
        public List<RelationPairItemView> Relations { get; set; }

        /// <summary>
        /// All seven lists start empty, so callers can add to them or iterate over them without
        /// null checks.
        /// </summary>
        public AllExpoView()
        {
            Pieces = new List<PieceCell>();
            Artists = new List<IndividualView>();
            Staff = new List<TeamMemberView>();
            Venues = new List<ExpoVenueView>();
            Curators = new List<IndividualView>();
            Materials = new List<DrawerItemView>();
            Relations = new List<RelationPairItemView>();
        }
    }
}
