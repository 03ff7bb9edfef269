/*
 * Request body with a name, a token and a role, all strings.
 */
namespace ZenleTia.To.Models.Request
{
    public class RegisterTokenReq
    {
        public string Name  { get; set; }

        public string Token { get; set; }

        public string Role { get; set; }
    }
}
