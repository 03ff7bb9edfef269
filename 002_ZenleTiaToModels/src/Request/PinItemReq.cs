/*
 * Request body naming an item id and a pin type string.
 */
namespace ZenleTia.To.Models.Request
{
    public class PinItemReq
    {
        public string PinType { get; set; }
        public string ItemId { get; set; }
    }
}
