/*
 * Holds a slim copy of an individual. It is built implicitly from any T implementing
 * IIndividualDenormalized, such as IndividualView, by copying nine fields, and FullName is derived
 * from Name and LastName.
 */
using System.Collections.Generic;
using ZenleTia.To.Models;

namespace ZenleTia.Model.Denormalized
{
    public class IndividualDenormalized <T> where T : IIndividualDenormalized
    {
        public string DocumentId { get; set; }
        public string Id { get; set; }
        public string Name { get; set; }
        public string LastName { get; set; }
        /// <summary>
        /// Read-only and recomputed on each read; string.Format turns null into empty, so Name "A"
        /// with a null LastName gives "A " with a trailing space.
        /// </summary>
        public string FullName { get { return string.Format("{0} {1}", Name, LastName); } }
        public string ProfilePhoto { get; set; }
        public int TotalPieces { get; set; }
        public int TotalExpos { get; set; }
        public List<string> Images { get; set; }
        public List<Kvpair> Urls { get; set; }

        public IndividualDenormalized()
        {
            Images = new List<string>();
            Urls = new List<Kvpair>();
        }

        /// <summary>
        /// A null doc throws NullReferenceException; Images and Urls are taken from doc as they
        /// are, so null lists there replace the empty ones the constructor made.
        /// </summary>
        public static implicit operator IndividualDenormalized<T>(T doc)
        {
            return new IndividualDenormalized<T>()
            {
                Id = doc.Id,
                DocumentId = doc.DocumentId,
                Name = doc.Name,
                LastName = doc.LastName,
                ProfilePhoto = doc.ProfilePhoto,
                TotalExpos = doc.TotalExpos,
                TotalPieces = doc.TotalPieces,
                Images = doc.Images,
                Urls = doc.Urls
            };
        }
    }
}
