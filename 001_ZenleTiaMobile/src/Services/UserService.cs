/*
 * A singleton, created on first use, builds a Refit IUserService over the base client for the user
 * segment. Its GetCurrent passes straight through to that client and does not use ManagedCall.
 */
using System.Threading.Tasks;
using Refit;
using ZenleTia.Mobile.Helpers;
using ZenleTia.Mobile.Services.RestServices;
using ZenleTia.To.Models.Response;

namespace ZenleTia.Mobile.Services
{
    public class UserService : BaseService
    {
        static UserService _instance;

        readonly IUserService _userService;

        UserService()
            : base(ZenleTiaKeys.UserSegment)
        {
            _userService = RestService.For<IUserService>(Client);
        }

        public static UserService Instance
        {
            get { return _instance ?? (_instance = new UserService()); }
        }

        public Task<UserIdentityView> GetCurrent()
        {
            return _userService.GetCurrent();
        }
    }
}
