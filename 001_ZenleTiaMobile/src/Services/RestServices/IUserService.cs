/*
 * Refit client contract that fetches the current user's identity view over HTTP as JSON.
 */
using System;
using System.Threading.Tasks;
using Refit;
using ZenleTia.To.Models.Response;

namespace ZenleTia.Mobile.Services.RestServices
{
    [Headers ("User-Agent-: ZenleTiaApp", "Accept: application/json", "Content-Type: application/json")]
    public interface IUserService
    {
        /// <summary>
        /// Refit sends GET relative to the client's base address, deserializing the response.
        /// </summary>
        [Get ("/current")]
        Task<UserIdentityView> GetCurrent ();
    }
}
