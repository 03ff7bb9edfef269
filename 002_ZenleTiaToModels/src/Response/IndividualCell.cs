/*
 * Extends the individual cell base, with IndividualView as its type argument, and adds an
 * IndividualTotalPieces count.
 */
#region using...

using ZenleTia.To.Models.Response.Denormalized;

#endregion

namespace ZenleTia.To.Models.Response
{
    public class IndividualCell : IndividualCellDenormalized <IndividualView>
    {
        #region Public Properties

        public int IndividualTotalPieces { get; set; }

        #endregion
    }
}
