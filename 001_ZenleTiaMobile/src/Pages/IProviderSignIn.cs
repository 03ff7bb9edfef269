using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace ZenleTia.Mobile.Pages
{
    /// <summary>
    /// Implemented per platform: signs the user in with a provider (facebook, google) through its
    /// client key and returns the user's profile (id, email, name, locale, gender), or null when
    /// the user cancels.
    /// </summary>
    public interface IProviderSignIn
    {
        Task<JObject> SignInAsync(string provider, string clientKey);
    }
}
