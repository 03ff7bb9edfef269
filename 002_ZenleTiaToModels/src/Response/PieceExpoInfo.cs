/*
 * Holds three description strings, Description, DescriptionCas and DescriptionCat, plus an int
 * view count.
 */
#region using...


#endregion

namespace ZenleTia.To.Models.Response
{
    public class PieceExpoInfo
    {
        public string Description { get; set; }
        public string DescriptionCas { get; set; }
        public string DescriptionCat { get; set; }
        public int Views { get; set; }
    }
}
