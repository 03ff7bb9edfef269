using System.Collections.Generic;

namespace ZenleTia.To.Models.Response
{
    /// <summary>
    /// The person the signed-in user acts as; ProfilePhoto is an image key or an absolute URL,
    /// and Images holds the URLs of its sizes.
    /// </summary>
    public class ImpersonateView
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string ProfilePhoto { get; set; }
        public List<string> Images { get; set; }
    }
}
