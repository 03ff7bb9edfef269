/*
 * Carries a piece's details, counters and media lists. It implements IPieceDenormalized, so it
 * converts implicitly to PieceDenormalized<PieceView>, which keeps only Id, DocumentId, Title,
 * Thumbnail and Images.
 */
#region using...

using System.Collections.Generic;
using ZenleTia.Model.Denormalized;
using ZenleTia.To.Models.Response.Denormalized;

#endregion

namespace ZenleTia.To.Models.Response
{
    public class PieceView : IPieceDenormalized , IPieceCellDenormalized
    {
        #region Public Properties

        public string DocumentId { get; set; }

        public string Id { get; set; }
        public string Title { get; set; }
        public string Year { get; set; }
        public string Technique { get; set; }
        public string Description { get; set; }
        public List<DimensionView> Dimensions { get; set; }
        public string Thumbnail { get; set; }
        public string PieceType { get; set; }
        /// <summary>
        /// Views and Likes are long here, whereas IndividualView.Likes is an int.
        /// </summary>
        public long Views { get; set; }
        public long Likes { get; set; }
        public List<MediaView> Media { get; set; }
        public List<string> Images { get; set; }
        public string Note { get; set; }
        public List<DrawerItemView> Items { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Media, Images and Dimensions start empty, but Items is left null until a caller sets it.
        /// </summary>
        public PieceView()
        {
            Media = new List<MediaView>();
            Images = new List<string>();
            Dimensions = new List<DimensionView>();
        }

        #endregion
    }
}
