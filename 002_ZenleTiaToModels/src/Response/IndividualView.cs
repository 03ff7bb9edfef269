/*
 * Carries an individual's profile fields, counts, role flags and related lists. Because it
 * implements IIndividualDenormalized, it converts implicitly to
 * IndividualDenormalized<IndividualView>, which keeps only part of these fields. IndividualCell,
 * ArtistProfileView and other views use it as their type argument. IndividualHasUserView extends
 * it with a single HasUser flag.
 */
#region using...

using System.Collections.Generic;
using ZenleTia.Model.Denormalized;
using ZenleTia.To.Models.Response.Denormalized;

#endregion

namespace ZenleTia.To.Models.Response
{
    public class IndividualView : IIndividualDenormalized, IIndividualCellDenormalized
    {
        #region Public Properties

        public string DocumentId { get; set; }

        public string Id { get; set; }
        public string Name { get; set; }
		public string LastName { get; set; }
        public string BornDate { get; set; }
        public string BornCity { get; set; }
        public string CurrentCity { get; set; }
        public List<DisciplineView> Disciplines { get; set; }
		public string ProfilePhoto { get; set; }
        public int TotalPieces { get; set; }
        public int TotalExpos { get; set; }
        public int TotalExposCurated { get; set; }
        public List<MediaView> Media { get; set; }
        /// <summary>
        /// Computed on each read and never stored; a null LastName formats as empty, so Name "A"
        /// alone yields "A " with a trailing space.
        /// </summary>
        public string FullName { get { return string.Format("{0} {1}", Name, LastName); }}
        public int Likes { get; set; }
        public string Description { get; set; }
        public string Role { get; set; }
        public List<string> Images { get; set; }
        public bool IsArtist { get; set; }
        public bool IsCurator { get; set; }
        public bool IsEnthusiast { get; set; }
        public bool IsCollector { get; set; }
        public string BornCityFormatted { get; set; }
        public string CurrentCityFormatted { get; set; }
        public List<Kvpair> Urls { get; set; }
        public int TotalExpoPieces { get; set; }
        public List <PieceView> Pieces { get; set; }
        public List<DrawerView> Drawers { get; set; }
        public List<string> InExpos { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Only Images, Media, Disciplines, Pieces and Urls start empty; Drawers and InExpos stay
        /// null until a caller sets them.
        /// </summary>
        public IndividualView()
        {
            Images = new List<string>();
            Media = new List<MediaView>();
            Disciplines = new List<DisciplineView>();
            Pieces = new List<PieceView>();
            Urls = new List<Kvpair>();
        }

        #endregion
    }

    public class IndividualHasUserView : IndividualView
    {
        public bool HasUser { get; set; }        
    }
}
