/*
 * View of a user identity: an id, a user name, an email and the current impersonation view.
 */
using ZenleTia.To.Models.Response;

namespace ZenleTia.To.Models.Response
{
    public class UserIdentityView
    {
        public string Id { get; set; }
        public string UserName { get; set; }
        public string Email { get; set; }
        public ImpersonateView Impersonate { get; set; }
    }
}
