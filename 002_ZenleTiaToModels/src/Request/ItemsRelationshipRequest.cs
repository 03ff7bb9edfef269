/*
 * Request body describing a text-labelled link between two items within an expo, with each end
 * given as an id plus a type string.
 */
namespace ZenleTia.To.Models.Request
{
    public class ItemsRelationshipRequest
    {
        public string ExpoId { get; set; }
        public string FromId { get; set; }
        public string FromType { get; set; }
        public string Text { get; set; }
        public string ToId { get; set; }
        public string ToType { get; set; }
    }
}
