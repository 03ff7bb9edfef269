/*
 * Request body with an action type string, a UID string and an integer user number.
 */
namespace ZenleTia.To.Models.Request
{
    public class DaviCalTriggerReq 
    {
        public string ActionType { get; set; }

        public string UID { get; set; }

        public int UserNumber { get; set; }
    }
}
