/*
 * Request model for a discipline, holding its id and name.
 */
namespace ZenleTia.To.Models.Request
{
    public class DisciplineReq
    {
        public string Id { get; set; }
        public string Name { get; set; }
    }
}
