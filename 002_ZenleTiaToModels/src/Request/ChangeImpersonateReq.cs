/*
 * Request body holding only the id to switch impersonation to.
 */
namespace ZenleTia.To.Models.Request
{
    public class ChangeImpersonateReq
    {
        public string Id { get; set; }
    }
}
