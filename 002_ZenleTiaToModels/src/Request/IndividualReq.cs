/*
 * Request model for an individual's profile. It holds names, places, the born date as a string,
 * disciplines, counts of pieces and expos, a role, URLs, images, administrative areas, a
 * description and an IsDirty flag.
 */
using System.Collections.Generic;

namespace ZenleTia.To.Models.Request
{
    public class IndividualReq
    {
        /// <summary>
        /// Only Images and AdministrativeAreaLevel are created empty here. Disciplines and Urls
        /// stay null until they are assigned.
        /// </summary>
        public IndividualReq()
        {
            Images = new List<string>();
            AdministrativeAreaLevel = new List<AdministrativeAreaLevelReq>();
        }

        public string Id { get; set; }
        public string Name { get; set; }
        public string LastName { get; set; }
        public string CurrentCity { get; set; }
        public string BornDate { get; set; }
        public string BornCity { get; set; }
        public string Residence { get; set; }
        public List<DisciplineReq> Disciplines { get; set; }
        public string ProfilePhoto { get; set; }
        public int TotalPieces { get; set; }
        public int TotalExpos { get; set; }
        public string Role { get; set; }
        public bool IsArtist { get; set; }
        /// <summary>
        /// Url holds a single string, while Urls holds key-value pairs; the two fields are set
        /// independently.
        /// </summary>
        public string Url { get; set; }

        public List<Kvpair> Urls { get; set; }
        public List<string> Images { get; set; }
        public List<AdministrativeAreaLevelReq> AdministrativeAreaLevel { get; set; }
        public bool IsDirty { get; set; }
        public string Description { get; set; }
    }
}
