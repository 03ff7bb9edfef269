/*
 * Holds one discipline's string id and name; IndividualView keeps a list of these.
 */
#region using...


#endregion

namespace ZenleTia.To.Models.Response
{
    public class DisciplineView
    {
        public string Id { get; set; }

        public string Name { get; set; }
    }
}
