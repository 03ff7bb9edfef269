/*
 * Request body that adds a piece to an expo together with a list of individuals; that list has no
 * default, so it may be null.
 */
using System.Collections.Generic;

namespace ZenleTia.To.Models.Request
{
    public class AddPieceToExpoView
    {
        public string ExpoId { get; set; }
        public PieceReq Piece { get; set; }

        public List<IndividualReq> Individuals { get; set; }
    }
}
