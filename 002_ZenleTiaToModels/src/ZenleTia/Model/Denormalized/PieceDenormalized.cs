/*
 * Holds a slim copy of a piece with five fields, built implicitly from any T implementing
 * IPieceDenormalized, such as PieceView.
 */
using System.Collections.Generic;
using ZenleTia.To.Models.Response;

namespace ZenleTia.Model.Denormalized
{
    public class PieceDenormalized <T> where T : IPieceDenormalized
    {
        public string Id { get; set; }
        public string DocumentId { get; set; }
        public string Title { get; set; }
        public string Thumbnail { get; set; }
        public List<string> Images { get; set; }

        public PieceDenormalized()
        {
            Images = new List<string>();
        }

        /// <summary>
        /// A null doc throws NullReferenceException, and a null doc.Images replaces the empty list
        /// the constructor made.
        /// </summary>
        public static implicit operator PieceDenormalized<T>(T doc)
        {
            return new PieceDenormalized<T>()
            {
                DocumentId = doc.DocumentId,
                Id = doc.Id,
                Title = doc.Title,
                Thumbnail = doc.Thumbnail,
                Images = doc.Images
            };
        }
    }
}
