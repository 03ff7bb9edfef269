/*
 * Flat snapshot of an individual's cell fields, built from any document that implements
 * IIndividualCellDenormalized. The generic parameter only limits what the implicit conversion
 * accepts, and no member stores a T.
 */
using System.Collections.Generic;

namespace ZenleTia.To.Models.Response.Denormalized
{
    public class IndividualCellDenormalized<T> where T : IIndividualCellDenormalized
    {
        public IndividualCellDenormalized()
        {
            Images = new List<string>();
        }

        public string DocumentId { get; set; }
        public string Id { get; set; }
        public string LastName { get; set; }
        public string Name { get; set; }
        public string ProfilePhoto { get; set; }
        public int TotalPieces { get; set; }
        public List<string> Images { get; set; }

        /// <summary>
        /// Copies each field from doc. Images is assigned by reference, so the snapshot and doc
        /// share one list and the constructor's empty list is discarded. A null doc of reference
        /// type throws NullReferenceException on the first field read.
        /// </summary>
        public static implicit operator IndividualCellDenormalized<T>(T doc)
        {
            return new IndividualCellDenormalized<T>
            {
                Id = doc.Id,
                DocumentId = doc.DocumentId,
                LastName = doc.LastName,
                Name = doc.Name,
                ProfilePhoto = doc.ProfilePhoto,
                TotalPieces = doc.TotalPieces,
                Images = doc.Images
            };
        }
    }
}
