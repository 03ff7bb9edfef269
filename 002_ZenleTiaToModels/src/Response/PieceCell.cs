/*
 * Declares PieceCell and ExpoCell, two cells built on PieceCellDenormalized<PieceView> that each
 * add the same pair of properties: a slim expo and a slim artist, both null until a caller sets
 * them.
 */
using ZenleTia.Model.Denormalized;
using ZenleTia.To.Models.Response.Denormalized;

namespace ZenleTia.To.Models.Response
{
    public class PieceCell : PieceCellDenormalized<PieceView>
    {
        #region Public Properties

        public ExpoDenormalized<ExpoView> Expo { get; set; }
        public IndividualDenormalized<IndividualView> Artist { get; set; }

        #endregion
    }

    public class ExpoCell : PieceCellDenormalized<PieceView>
    {
        #region Public Properties

        public ExpoDenormalized<ExpoView> Expo { get; set; }
        public IndividualDenormalized<IndividualView> Artist { get; set; }

        #endregion
    }
}
