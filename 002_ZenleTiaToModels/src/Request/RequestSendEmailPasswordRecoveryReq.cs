/*
 * Request body holding the account email and a host string for password recovery.
 */
namespace ZenleTia.To.Models.Request
{
    public class RequestSendEmailPasswordRecoveryReq
    {
        public string Email { get; set; }

        public string Host { get; set; }
    }
}
