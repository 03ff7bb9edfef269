/*
 * Defines slim copies of expo data that are built from any T implementing IExpoDenormalized
 * through an implicit conversion, so a full view object can be assigned where the slim form is
 * expected. ExpoTimeDenormalized adds DateAdded and LastView, with its own conversion for T
 * implementing IExpoTimeDenormalized.
 */
using System;
using System.Collections.Generic;
using ZenleTia.To.Models.Response;

namespace ZenleTia.Model.Denormalized
{
    public class ExpoDenormalized <T> where T : IExpoDenormalized
    {
        public string DocumentId { get; set; }
        public string Id { get; set; }
        public string Title { get; set; }
        public int Year { get; set; }
        public string Thumbnail { get; set; }
        public string Venue { get; set; }
        public int TotalPieces { get; set; }
        public int TotalIndividuals { get; set; }
        public List<string> Images { get; set; }

        public ExpoDenormalized()
        {
            Images = new List<string>();
        }

        /// <summary>
        /// Copies nine fields from doc into a new instance; a null reference throws
        /// NullReferenceException because doc's members are read without a check. Images is taken
        /// as doc.Images and replaces the constructor's empty list, so a null there stays null.
        /// </summary>
        public static implicit operator ExpoDenormalized<T>(T doc)
        {
            return new ExpoDenormalized<T>()
            {
                Id = doc.Id,
                DocumentId = doc.DocumentId,
                Title = doc.Title,
                Year = doc.Year,
                Thumbnail = doc.Thumbnail,
                Venue = doc.Venue,
                TotalPieces = doc.TotalPieces,
                TotalIndividuals = doc.TotalIndividuals,
                Images = doc.Images
            };
        }
    }

    /// <summary>
    /// For this constraint to compile against the base class's constraint, IExpoTimeDenormalized
    /// must extend IExpoDenormalized.
    /// </summary>
    public class ExpoTimeDenormalized <T> : ExpoDenormalized <T> where T : IExpoTimeDenormalized
    {
        public DateTime DateAdded { get; set; }
        public DateTime LastView { get; set; }

        /// <summary>
        /// Copies the same nine fields as the base conversion plus DateAdded and LastView, eleven
        /// in all; the null rules for doc and Images are the same.
        /// </summary>
        public static implicit operator ExpoTimeDenormalized<T>(T doc)
        {
            return new ExpoTimeDenormalized<T>()
            {
                DocumentId = doc.DocumentId,
                Title = doc.Title,
                Year = doc.Year,
                Thumbnail = doc.Thumbnail,
                Venue = doc.Venue,
                TotalPieces = doc.TotalPieces,
                TotalIndividuals = doc.TotalIndividuals,
                DateAdded = doc.DateAdded,
                LastView = doc.LastView,
                Id = doc.Id,
                Images = doc.Images
            };
        }
    }
}
