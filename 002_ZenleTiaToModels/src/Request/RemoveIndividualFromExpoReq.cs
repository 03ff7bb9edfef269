/*
 * Request body that removes an individual from an expo, with separate artist and curator flags.
 */
namespace ZenleTia.To.Models.Request
{
    public class RemoveIndividualFromExpoReq
    {
        public string ExpoId { get; set; }
        public string IndividualId { get; set; }
        public bool IsArtist { get; set; }
        public bool IsCurator { get; set; }
    }
}
