/*
 * Request body carrying a username and password for the DaviCal login.
 */
namespace ZenleTia.To.Models.Request
{
    public class DaviCalLoginReq
    {
        public string Username { get; set; }

        public string Password { get; set; }
    }
}
