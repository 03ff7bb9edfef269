/*
 * Holds one Property and Content string pair, with no other logic.
 */
#region using...


#endregion

namespace ZenleTia.To.Models.Response
{
    public class HtmlMetasView
    {
        public string Property { get; set; }
        public string Content { get; set; }
    }
}
