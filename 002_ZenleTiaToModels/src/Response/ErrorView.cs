/*
 * Carries an error's name and message as two plain strings.
 */
#region using...


#endregion

namespace ZenleTia.To.Models.Response
{
    public class ErrorView
    {
        public string Name { get; set; }
        public string ErrorMessage { get; set; }
    }
}
