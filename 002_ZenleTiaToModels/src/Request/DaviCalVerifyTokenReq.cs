/*
 * Request body that pairs an id with the token to verify.
 */
namespace ZenleTia.To.Models.Request
{
    public class DaviCalVerifyTokenReq
    {
        public string Id { get; set; }
        public string Token { get; set; }
    }
}
