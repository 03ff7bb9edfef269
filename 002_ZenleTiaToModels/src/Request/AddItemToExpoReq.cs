/*
 * Request body linking an item to an expo. It holds a free-form Action string, a principal-photo
 * flag and an IsFromExpo flag.
 */
namespace ZenleTia.To.Models.Request
{
    public class AddItemToExpoReq
    {
        public string ExpoId { get; set; }
        public string ItemId { get; set; }
        public string Action { get; set; }
        public bool IsPrincipalPhoto { get; set; }
        public bool IsFromExpo { get; set; }
    }
}
