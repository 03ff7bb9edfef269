/*
 * Request body carrying curator text for an expo, with the curator and the expo each given by a
 * string id.
 */
namespace ZenleTia.To.Models.Request
{
    public class AddExpoCuratorTextReq
    {
        public string CuratorId { get; set; }
        public string ExpoId { get; set; }
        public string Text { get; set; }
    }
}
