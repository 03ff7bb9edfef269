/*
 * Request model for a piece. Title, year and technique are all strings, and it also carries a
 * description, dimensions, a thumbnail, a piece type, images, a note and an IsDirty flag.
 */
using System.Collections.Generic;

namespace ZenleTia.To.Models.Request
{
    public class PieceReq
    {
        /// <summary>
        /// Only Images is initialised, so Dimensions stays null until it is set.
        /// </summary>
        public PieceReq()
        {
            Images = new List<string>();
        }

        public string Id { get; set; }
        public string Title { get; set; }
        public string Year { get; set; }
        public string Technique { get; set; }
        public string Description { get; set; }
        public List<DimensionReq> Dimensions { get; set; }
        /// <summary>
        /// DimensionValue is a separate string kept alongside the Dimensions list.
        /// </summary>
        public string DimensionValue { get; set; }
        public string Thumbnail { get; set; }
        public string PieceType { get; set; }
        public List<string> Images { get; set; }
        public bool IsDirty { get; set; }
        public string Note { get; set; }
    }
}
