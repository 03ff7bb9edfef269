/*
 * View of a user account with a string id, a Guid, an identity, a name and user name, an email, a
 * provider name, the count of invitations left, and claims.
 */
using System;
using System.Collections.Generic;

namespace ZenleTia.To.Models.Response
{
    public class UserView
    {
        /// <summary>
        /// Claims starts as an empty list, so a view with no claims enumerates nothing instead of
        /// holding null.
        /// </summary>
        public UserView()
        {
            Claims = new List<string>();
        }

        public string Id { get; set; }
        public Guid Guid { get; set; }
        public string Identity { get; set; }
        public string Name { get; set; }
        public string UserName { get; set; }
        public string Email { get; set; }
        public string ProviderName { get; set; }
        public int InvitationsLeft { get; set; }
        public IEnumerable<string> Claims { get; set; }
    }
}
