/*
 * Contract for the piece fields that PieceCellDenormalized copies in its implicit conversion. It
 * includes view and like counts as long values and a list of dimension views.
 */
using System.Collections.Generic;

namespace ZenleTia.To.Models.Response.Denormalized
{
    public interface IPieceCellDenormalized
    {
        string DocumentId { get; set; }
        string Id { get; set; }
        string Title { get; set; }
        long Views { get; set; }
        long Likes { get; set; }
        string Thumbnail { get; set; }
        string Year { get; set; }
        List<string> Images { get; set; }
        string Technique { get; set; }
        List<DimensionView> Dimensions { get; set; }
        string Note { get; set; }
    }
}
