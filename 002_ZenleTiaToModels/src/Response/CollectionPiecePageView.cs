/*
 * Extends PieceView, keeping the lists its constructor makes, and adds expos whose entries carry
 * DateAdded and LastView, a slim artist, and its own DateAdded and LastView; Expos and Artist
 * start null.
 */
#region using...

using System;
using ZenleTia.Model.Denormalized;
using ZenleTia.To.Models.Response.Denormalized;

#endregion

namespace ZenleTia.To.Models.Response
{
    public class CollectionPiecePageView : PieceView
    {
        public System.Collections.Generic.List<ExpoTimeDenormalized<ExpoView>> Expos { get; set; }
        public IndividualDenormalized<IndividualView> Artist { get; set; }
        public DateTime DateAdded { get; set; }
        public DateTime LastView { get; set; }
    }
}
