/*
 * Contract for flat individual fields, close to IIndividualCellDenormalized but adding an expo
 * count and a Kvpair URL list. Neither interface inherits from the other.
 */
using ZenleTia.To.Models;
using System.Collections.Generic;

namespace ZenleTia.Model.Denormalized
{
    public interface IIndividualDenormalized
    {
        string DocumentId { get; set; }
        string Id { get; set; }
        string Name { get; set; }
        string LastName { get; set; }
        string ProfilePhoto { get; set; }
        int TotalPieces { get; set; }
        int TotalExpos { get; set; }
        List<string> Images { get; set; }
        List<Kvpair> Urls { get; set; }
    }
}
