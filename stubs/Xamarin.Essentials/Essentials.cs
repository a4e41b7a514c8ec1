// Stand-in for the Android side of Xamarin.Essentials, which on a phone replaces the package's
// netstandard assembly at run time: the same signatures for the members that the app calls. The
// device has Internet unless a test sets NetworkAccess, and its launcher keeps what it opened.
using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using Android.App;
using Android.OS;

namespace Xamarin.Essentials
{
    public enum NetworkAccess { Unknown, None, Local, ConstrainedInternet, Internet }

    public static class Platform
    {
        public static Activity CurrentActivity { get; private set; }

        public static void Init(Activity activity, Bundle bundle) => CurrentActivity = activity;
    }

    public static class Connectivity
    {
        public static NetworkAccess NetworkAccess { get; set; } = NetworkAccess.Internet;
    }

    public class ReadOnlyFile
    {
        public ReadOnlyFile(string fullPath) => FullPath = fullPath;
        public string FullPath { get; }
    }

    public class OpenFileRequest
    {
        public ReadOnlyFile File { get; set; }
    }

    public static class Launcher
    {
        public static ConcurrentQueue<string> Opened { get; } = new ConcurrentQueue<string>();

        // The device answers later, as a phone does.
        public static async Task<bool> CanOpenAsync(Uri uri)
        {
            await Task.Yield();
            return true;
        }

        public static Task OpenAsync(Uri uri)
        {
            Opened.Enqueue(uri.ToString());
            return Task.CompletedTask;
        }

        public static Task OpenAsync(OpenFileRequest request)
        {
            Opened.Enqueue(request.File.FullPath);
            return Task.CompletedTask;
        }
    }
}
