// Stands in for the Plugin.Permissions package, which no registry here serves: the phone's
// permission store. A permission is Unknown until the app asks for it; the phone's user then
// answers, granting it unless the phone stand-in was told that the user denies it (UserDenies).
using System.Collections.Generic;
using System.Threading.Tasks;
using Plugin.Permissions.Abstractions;

namespace Plugin.Permissions.Abstractions
{
    public enum Permission
    {
        Camera,
        Storage
    }

    public enum PermissionStatus
    {
        Unknown,
        Granted,
        Denied
    }
}

namespace Plugin.Permissions
{
    public static class CrossPermissions
    {
        public static Permissions Current { get; } = new Permissions();
    }

    public class Permissions
    {
        readonly Dictionary<Permission, PermissionStatus> _answers = new Dictionary<Permission, PermissionStatus>();

        /// <summary>
        /// The permissions that the phone's user refuses when asked.
        /// </summary>
        public HashSet<Permission> UserDenies { get; } = new HashSet<Permission>();

        public Task<PermissionStatus> CheckPermissionStatusAsync(Permission permission)
        {
            lock (_answers)
                return Task.FromResult(_answers.TryGetValue(permission, out var status) ? status : PermissionStatus.Unknown);
        }

        /// <summary>
        /// As on Android: an explanation is due once the user has refused the permission.
        /// </summary>
        public async Task<bool> ShouldShowRequestPermissionRationaleAsync(Permission permission)
        {
            return await CheckPermissionStatusAsync(permission) == PermissionStatus.Denied;
        }

        public Task<Dictionary<Permission, PermissionStatus>> RequestPermissionsAsync(params Permission[] permissions)
        {
            var results = new Dictionary<Permission, PermissionStatus>();
            lock (_answers)
            {
                foreach (var permission in permissions)
                    results[permission] = _answers[permission] = UserDenies.Contains(permission) ? PermissionStatus.Denied : PermissionStatus.Granted;
            }
            return Task.FromResult(results);
        }
    }
}
