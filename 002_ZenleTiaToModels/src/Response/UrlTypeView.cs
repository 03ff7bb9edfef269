/*
 * View of a URL type, holding an id and its name.
 */
namespace ZenleTia.To.Models.Response
{
    public class UrlTypeView
    {
        public string Id { get; set; }
        public string Name { get; set; }
    }
}
