/*
 * Requests storage-write permission from the user and returns the resulting status.
 */
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace SellaRa.util
{
    public static class Utils
    {
        public static Task<PermissionStatus> CheckPermissions() => Permissions.RequestAsync<Permissions.StorageWrite>();
    }
}
