/*
 * Holds an id and a name, both strings, with no logic.
 */
#region using...


#endregion

namespace ZenleTia.To.Models.Response
{
    public class PhoneTypeView
    {
        public string Id { get; set; }

        public string Name { get; set; }
    }
}
