/*
 * Reuses everything in ArtistProfileView and adds a PieceTitle string.
 */
#region using...

using ZenleTia.Model.Denormalized;

#endregion

namespace ZenleTia.To.Models.Response
{
    public class IndividualTab : ArtistProfileView
    {
        public string PieceTitle { get; set; }
    }
}
