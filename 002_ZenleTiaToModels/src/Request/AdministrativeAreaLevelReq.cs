/*
 * One administrative area entry: a numeric level together with its short and long names.
 */
namespace ZenleTia.To.Models.Request
{
    public class AdministrativeAreaLevelReq
    {
        public int Level { get; set; }

        public string ShortName { get; set; }

        public string LongName { get; set; }
    }
}
