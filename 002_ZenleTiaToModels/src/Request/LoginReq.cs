namespace ZenleTia.To.Models.Request
{
    /// <summary>
    /// Email and password sign-in; an unknown email signs up with that password.
    /// </summary>
    public class LoginReq
    {
        public string Email { get; set; }
        public string Password { get; set; }
    }
}
