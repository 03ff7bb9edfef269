/*
 * Holds an exhibition's fields as settable properties and has no logic of its own; it is declared
 * to implement IExpoTimeDenormalized.
 */
#region using...

using System;
using System.Collections.Generic;
using ZenleTia.Model.Denormalized;

#endregion

namespace ZenleTia.To.Models.Response
{
    /// <summary>
    /// An exhibition; it converts implicitly to ExpoDenormalized and ExpoTimeDenormalized.
    /// </summary>
    public class ExpoView : IExpoTimeDenormalized
    {
        public string DocumentId { get; set; }
        public string Id { get; set; }
        public string Title { get; set; }
        public int Year { get; set; }
        public string Thumbnail { get; set; }
        public string Venue { get; set; }
        public int TotalPieces { get; set; }
        public int TotalIndividuals { get; set; }
        /// <summary>
        /// Images has no initializer, so it is null until it is set.
        /// </summary>
        public List<string> Images { get; set; }
        public DateTime DateAdded { get; set; }
        public DateTime LastView { get; set; }
    }
}
