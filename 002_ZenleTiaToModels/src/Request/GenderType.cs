/*
 * Gender values with Unknown listed first, so Unknown is the default value 0.
 */
namespace ZenleTia.To.Models.Request
{
    public enum GenderType
    {
        Unknown,
        Male,
        Female
    }
}
