/*
 * Request body naming a target expo, with independent artist and curator flags, so both can be
 * true at once.
 */
namespace ZenleTia.To.Models.Request
{
    public class AddIndividualFromDrawerItemToExpoReq
    {
        public string ExpoId { get; set; }
        public bool IsArtist { get; set; }
        public bool IsCurator { get; set; }
    }
}
