/*
 * Keeps the app's signed-in state (token, user identity and tutorial flag) in one lazily created
 * shared instance, which restores that state from persisted settings the first time it is
 * accessed. Email/password and provider sign-ins each post to an auth endpoint and return a token,
 * or null. The provider flows first build a UserInformation from the provider's JSON profile and
 * exchange it for a token. RedirectWithTokenAsync then persists the token with an expiry, fetches
 * and saves the current user, and the main UI is shown. Logout clears the token, its settings keys
 * and the cache in the background before handing off to the app.
 */
using System;
using System.Threading.Tasks;
using ZenleTia.Mobile.Helpers;
using ZenleTia.To.Models.Request;
using ZenleTia.To.Models.Response;
using Plugin.Settings;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Reactive;
using System.Reactive.Linq;

namespace ZenleTia.Mobile.Services
{
    public class AccountService
    {
        /// <summary>
        /// Created on the first read of Instance; the constructor is private, so Instance is the
        /// only way to obtain one.
        /// </summary>
        static AccountService instance;

        public static AccountService Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new AccountService();
                }

                return instance;
            }
        }

        public string AuthenticationToken { get; set; }
        public UserIdentityView UserIdentity { get; set; }
        public bool HasReadTutorial { get; internal set; }

        /// <summary>
        /// True once a token has been restored or set by RedirectWithTokenAsync; Logout sets it to
        /// an empty string, which also reads as false.
        /// </summary>
        public bool ReadyToSignIn 
        { 
            get 
            {
                return !string.IsNullOrEmpty(AuthenticationToken);
            }
        }

        private AccountService()
        {
            FetchAuthenticationToken();
        }

        void FetchAuthenticationToken()
        {
            // When no expiration was saved, default(DateTime) is returned, which is never later
            // than now, so nothing is restored.
            var expire = CrossSettings.Current.GetValueOrDefault<DateTime>(ZenleTiaKeys.TokenExpirationKey, default(DateTime));

            HasReadTutorial = CrossSettings.Current.GetValueOrDefault<bool>(ZenleTiaKeys.HasReadTutorial, false);

            // A sign-in whose user was never fetched and saved is not restored.
            var data = CrossSettings.Current.GetValueOrDefault<string>(ZenleTiaKeys.UserIdentity, null);
            // Both conditions must hold: for example, an expiry saved 30 days ahead and read 10
            // days later still compares greater than now, and a saved user must also exist.
            if (DateTime.Compare(expire, DateTime.Now) > 0 && data != null) {
                AuthenticationToken = CrossSettings.Current.GetValueOrDefault<string>(ZenleTiaKeys.AuthenticationKey, null);
                UserIdentity = JsonConvert.DeserializeObject<UserIdentityView>(data);     
            }
        }
      
        /// <summary>
        /// Posts to "{host}/{segment}/login" and returns null when the post yields no response
        /// object.
        /// </summary>
        public async Task<string> GetLoginTokenAsync(string login, string password) {
            var urlPath = string.Format("{0}/{1}/login", AppSettingsService.Instance.EndpointHost, ZenleTiaKeys.AuthSegment);

            var req = new LoginReq()
            {
                Email = login,
                Password = password
            };
                
            var tokenResult = await HttpUtility.PostAsync<TokenResponse>(urlPath, req);

            return tokenResult == null ? null : tokenResult.Token;           
        }
                      
        public async Task<string> GetProviderLoginTokenAsync(UserInformation userInformation, string provider) {

            // The provider name becomes the last path segment, for example ".../login/google".
            var urlPath = string.Format("{0}/{1}/login/{2}", AppSettingsService.Instance.EndpointHost, ZenleTiaKeys.AuthSegment, provider);

            var tokenResult = await HttpUtility.PostAsync<TokenResponse>(urlPath, userInformation);

            return tokenResult == null ? null : tokenResult.Token;
        }

        public async Task LoginWithFacebookAsync(JObject obj) {

            GenderType gender = GenderType.Unknown;

            // Any gender value other than exactly "male" or "female", including a missing one,
            // leaves Unknown.
            if (((string)obj["gender"]) == "male") {
                gender = GenderType.Male;
            }

            if (((string)obj["gender"]) == "female") {
                gender = GenderType.Female;
            }

            var userInformation = new UserInformation() 
            {
                Email = (string)obj["email"],
                Id = (string)obj["id"],
                Name = (string)obj["name"],
                Locale = (string)obj["locale"],
                Gender = gender
            };

            await GetTokenFromServerAsync(userInformation, "facebook");
        }

        public async Task LoginWithGoogleAsync(JObject obj) {
            GenderType gender = GenderType.Unknown;

            if (((string)obj["gender"]) == "male") {
                gender = GenderType.Male;
            }

            if (((string)obj["gender"]) == "female") {
                gender = GenderType.Female;
            }

            var userInformation = new UserInformation() {
                Email = (string)obj["email"],
                Id = (string)obj["id"],
                Name = (string)obj["name"],
                Locale = (string)obj["locale"],
                Gender = gender
            };

            await GetTokenFromServerAsync(userInformation, "google");
        }

        async Task GetTokenFromServerAsync(UserInformation userInformation, string provider) {
            
            string token = await GetProviderLoginTokenAsync(userInformation, provider);

            // A null token means the exchange failed; nothing is stored and the main UI is not
            // set.
            if (token != null) {
                await RedirectWithTokenAsync(token);
                App.SetMainUI();
            }
        }

        public async Task RedirectWithTokenAsync(string token) {
            try {
            // Shows the login error instead of throwing, so a null from GetLoginTokenAsync passed
            // straight in reports a failed login.
            if (token == null){ 
                    UserDialogHelper.ShowError(ZenleTiaResources.LoginError);
                    return; 
                }
                 
                CrossSettings.Current.AddOrUpdateValue(ZenleTiaKeys.AuthenticationKey, token);
                // The expiry is computed locally as 30 days from now rather than taken from the
                // server response.
                CrossSettings.Current.AddOrUpdateValue(ZenleTiaKeys.TokenExpirationKey, DateTime.Now.AddDays(30d));

                AuthenticationToken = token;
                HasReadTutorial = CrossSettings.Current.GetValueOrDefault<bool>(ZenleTiaKeys.HasReadTutorial, false);

                // The user is fetched only after the token is stored, then serialized into
                // settings so FetchAuthenticationToken can restore it on the next start.
                UserIdentity = await UserService.Instance.GetCurrent();

                CrossSettings.Current.AddOrUpdateValue(ZenleTiaKeys.UserIdentity, JsonConvert.SerializeObject(UserIdentity));      
            } catch (Exception exc) {
                throw exc;
            }
                     
        }
            
        public void Logout() {
            // Runs on a thread-pool task, so Logout returns before the cache is cleared or
            // App.Instance.Logout runs.
            Task.Run(async () => {
               
                AccountService.Instance.AuthenticationToken = string.Empty;

                // Only the token and its expiry are removed; the saved user and tutorial flag
                // stay, but with no expiry key the constructor restores nothing.
                CrossSettings.Current.Remove(ZenleTiaKeys.AuthenticationKey);
                CrossSettings.Current.Remove(ZenleTiaKeys.TokenExpirationKey);

                await CacheService.BlobCache.InvalidateAll();
                App.Instance.Logout(); 
            });
        }
    }
}
