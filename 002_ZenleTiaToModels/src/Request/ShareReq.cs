/*
 * Request body for sharing with existing individuals by id and through invitation entries, plus a
 * comment.
 */
using System.Collections.Generic;

namespace ZenleTia.To.Models.Request
{
    public class ShareReq
    {
        public List<string> IndividualIds { get; set; }
        public List<ShareSendInvitationReq> ShareSendInvitations { get; set; }
        public string Comment { get; set; }
    }
}
