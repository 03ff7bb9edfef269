/*
 * Request body that saves an individual's full profile to an expo, with independent artist and
 * curator flags.
 */
namespace ZenleTia.To.Models.Request
{
    public class SaveIndividualToExpoReq
    {
        public string ExpoId { get; set; }

        public IndividualReq Individual { get; set; }

        public bool IsArtist { get; set; }

        public bool IsCurator { get; set; }
    }
}
