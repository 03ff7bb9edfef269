/*
 * Request body that attaches an event and its venue to an expo given by id.
 */
namespace ZenleTia.To.Models.Request
{
    public class AddEventToExpoReq
    {
        public string ExpoId { get; set; }
        public EventReq Event { get; set; }
        public VenueReq Venue { get; set; }
    }
}
