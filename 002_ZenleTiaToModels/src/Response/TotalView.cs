/*
 * Response wrapping a single integer total.
 */
namespace ZenleTia.To.Models.Response
{
    public class TotalView
    {
        public int Total { get; set; }
    }
}
