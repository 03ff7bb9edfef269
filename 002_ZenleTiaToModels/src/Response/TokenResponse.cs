/*
 * Response carrying a single token string.
 */
namespace ZenleTia.To.Models.Response
{
    public class TokenResponse
    {
        public string Token { get; set; }
    }
}
