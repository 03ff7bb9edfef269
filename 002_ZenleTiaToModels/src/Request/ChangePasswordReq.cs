/*
 * Request body holding a new password entered twice; the two values are carried as given and
 * nothing here compares them.
 */
namespace ZenleTia.To.Models.Request
{
    public class ChangePasswordReq
    {
        public string Password { get; set; }
        public string RepeatPassword { get; set; }
    }
}
