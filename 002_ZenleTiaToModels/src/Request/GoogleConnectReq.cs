/*
 * Request body linking an institution id with a Google page id and that page's URL.
 */
namespace ZenleTia.To.Models.Request
{
    public class GoogleConnectReq {
        public string InstitutionId { get; set; }
        public string GooglePageId { get; set; }
        public string GooglePageUrl { get; set; }
    }
}
