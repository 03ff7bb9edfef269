/*
 * Holds an expo, its artist and piece cells and a favorite flag; with no constructor, both lists
 * start null.
 */
#region using...

using System.Collections.Generic;

#endregion

namespace ZenleTia.To.Models.Response
{
    public class ExpoPageView
    {
        public ExpoView Expo { get; set; }
        public List <IndividualCell> Artists { get; set; }
        public List <PieceCell> Pieces { get; set; }
        public bool IsFavorite { get; set; }
    }
}
