// Stands in for Plugin.Permissions on the Android host: a permission group's status is what the
// device has granted the app (kept in the device's settings).
using System.Linq;
using System.Threading.Tasks;
using AndroidHost;

namespace Plugin.Permissions.Abstractions
{
    public enum PermissionStatus { Denied, Granted }

    public interface IPermissions
    {
        Task<PermissionStatus> CheckPermissionStatusAsync<T>() where T : BasePermission, new();
    }

    public abstract class BasePermission
    {
        internal abstract string[] AndroidPermissions { get; }
    }
}

namespace Plugin.Permissions
{
    using Plugin.Permissions.Abstractions;

    public class StoragePermission : BasePermission
    {
        internal override string[] AndroidPermissions => new[] { Android.Manifest.Permission.ReadExternalStorage, Android.Manifest.Permission.WriteExternalStorage };
    }

    public static class CrossPermissions
    {
        public static IPermissions Current { get; } = new PermissionsImplementation();
    }

    internal sealed class PermissionsImplementation : IPermissions
    {
        public Task<PermissionStatus> CheckPermissionStatusAsync<T>() where T : BasePermission, new() =>
            Task.FromResult(new T().AndroidPermissions.All(Activities.IsGranted) ? PermissionStatus.Granted : PermissionStatus.Denied);
    }
}
