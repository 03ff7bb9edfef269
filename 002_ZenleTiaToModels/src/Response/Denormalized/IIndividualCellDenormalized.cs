/*
 * Contract for the flat individual fields that IndividualCellDenormalized copies in its implicit
 * conversion; any type implementing it can be converted that way.
 */
using System.Collections.Generic;

namespace ZenleTia.To.Models.Response.Denormalized
{
    public interface IIndividualCellDenormalized
    {
        string DocumentId { get; set; }
        string Id { get; set; }
        string LastName { get; set; }
        string Name { get; set; }
        string ProfilePhoto { get; set; }
        int TotalPieces { get; set; }
        List<string> Images { get; set; }
    }
}
