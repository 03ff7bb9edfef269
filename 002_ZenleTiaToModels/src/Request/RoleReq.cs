/*
 * Request body that assigns a role string to an individual given by id.
 */
namespace ZenleTia.To.Models.Request
{
    public class RoleReq
    {
        public string IndividualId { get; set; }
        public string Role { get; set; }
    }
}
