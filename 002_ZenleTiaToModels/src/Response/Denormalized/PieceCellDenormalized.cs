/*
 * Flat snapshot of a piece's cell fields, produced from any IPieceCellDenormalized document
 * through an implicit conversion. T only limits the conversion's source, and nothing stores it.
 */
using System.Collections.Generic;

namespace ZenleTia.To.Models.Response.Denormalized
{
    public class PieceCellDenormalized<T> where T : IPieceCellDenormalized
    {
        /// <summary>
        /// Images and Dimensions start empty for instances built directly; the conversion
        /// overwrites both of them.
        /// </summary>
        public PieceCellDenormalized()
        {
            Images = new List<string>();
            Dimensions = new List<DimensionView>();
        }

        public string DocumentId { get; set; }
        public string Id { get; set; }
        public string Title { get; set; }
        public long Views { get; set; }
        public long Likes { get; set; }
        public string Thumbnail { get; set; }
        public string Year { get; set; }
        public List<string> Images { get; set; }
        public string Technique { get; set; }
        public List<DimensionView> Dimensions { get; set; }
        public string Note { get; set; }

        /// <summary>
        /// Copies all eleven fields. Images and Dimensions are taken by reference, so a change to
        /// either list shows in both objects, and a null source of reference type throws on the
        /// first read.
        /// </summary>
        public static implicit operator PieceCellDenormalized<T>(T doc)
        {
            return new PieceCellDenormalized<T>
            {
                Id = doc.Id,
                DocumentId = doc.DocumentId,
                Title = doc.Title,
                Views = doc.Views,
                Likes = doc.Likes,
                Thumbnail = doc.Thumbnail,
                Year = doc.Year,
                Images = doc.Images,
                Technique = doc.Technique,
                Dimensions = doc.Dimensions,
                Note = doc.Note
            };
        }
    }
}
