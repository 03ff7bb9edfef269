/*
 * Holds one string Key and string Value pair; lists of these carry Urls and Phones in other views.
 */
#region using...


#endregion

namespace ZenleTia.To.Models
{
    public class Kvpair
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }
}
