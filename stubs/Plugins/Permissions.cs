// Stand-in for Plugin.Permissions, which no registry here serves: each permission starts not
// granted, and a request asks the device's user, who allows unless UserDenies is set.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Plugin.Permissions.Abstractions;

namespace Plugin.Permissions.Abstractions
{
    public enum PermissionStatus { Denied, Granted }
}

namespace Plugin.Permissions
{
    public class BasePermission { }
    public class CalendarPermission : BasePermission { }
    public class CameraPermission : BasePermission { }

    public static class CrossPermissions
    {
        public static PermissionsImplementation Current { get; set; } = new PermissionsImplementation();
    }

    public class PermissionsImplementation
    {
        readonly HashSet<Type> granted = new HashSet<Type>();

        public bool UserDenies { get; set; }

        public Task<PermissionStatus> CheckPermissionStatusAsync<T>() where T : BasePermission, new()
        {
            return Task.FromResult(granted.Contains(typeof(T)) ? PermissionStatus.Granted : PermissionStatus.Denied);
        }

        public Task<PermissionStatus> RequestPermissionAsync<T>() where T : BasePermission, new()
        {
            if (!UserDenies)
                granted.Add(typeof(T));
            return CheckPermissionStatusAsync<T>();
        }
    }
}
