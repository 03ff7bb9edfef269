/*
 * Contracts for flat expo fields. The base interface holds ids, a title, a numeric year, a
 * thumbnail, the venue as a string, piece and individual counts, and images. IExpoTimeDenormalized
 * adds date-added and last-view timestamps to that same set.
 */
using System.Collections.Generic;
using System;

namespace ZenleTia.Model.Denormalized
{

    public interface IExpoDenormalized
    {

        string DocumentId { get; set; }
        string Id { get; set; }
        string Title { get; set; }
        int Year { get; set; }
        string Thumbnail { get; set; }
        string Venue { get; set; }
        int TotalPieces { get; set; }
        int TotalIndividuals { get; set; }
        List<string> Images { get; set; }
    }

    public interface IExpoTimeDenormalized : IExpoDenormalized
    {
        DateTime DateAdded { get; set; }
        DateTime LastView { get; set; }
    }
}
