/*
 * Holds an expo with its other pieces and their total, piece-in-expo info, a list of other expos
 * and a favorite flag.
 */
#region using...

using System.Collections.Generic;
using ZenleTia.Model.Denormalized;

#endregion

namespace ZenleTia.To.Models.Response
{
    public class ExpoTab
    {
        public ExpoView Expo { get; set; }
        public List <PieceDenormalized <PieceView>> OtherPieces { get; set; }
        public int OtherPiecesTotal { get; set; }
        public PieceExpoInfo PieceExpoInfo { get; set; }
        public List <ExpoDenormalized <ExpoView>> PieceViewInOtherExpos { get; set; }
        public bool IsFavorite { get; set; }

        /// <summary>
        /// Only the two lists start empty; Expo and PieceExpoInfo stay null until set, and
        /// OtherPiecesTotal is stored apart from OtherPieces.Count.
        /// </summary>
        public ExpoTab()
        {
            OtherPieces = new List <PieceDenormalized <PieceView>>();
            PieceViewInOtherExpos = new List <ExpoDenormalized <ExpoView>>();
        }
    }
}
