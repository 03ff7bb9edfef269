/*
 * Request body that updates an individual by id with a full profile, artist and curator flags, and
 * a list of property strings.
 */
using System.Collections.Generic;

namespace ZenleTia.To.Models.Request
{
    public class UpdateIndividualReq
    {
        public string Id { get; set; }
        public IndividualReq Individual { get; set; }
        public bool IsArtist { get; set; }
        public bool IsCurator { get; set; }
        public List<string> Properties { get; set; }
    }
}
