// Stand-in for Android's part in starting the app: a fresh device launches MainActivity, with an
// optional link as its intent's data, as the launcher would. Run, it waits for the splash to move
// on, prints the page on screen (with a web view's address) and exits.
using System;
using System.IO;
using System.Threading;
using AltaRo;
using AltaRo.Droid;
using Android.Content;
using Plugin.FirebasePushNotification;
using Plugin.Permissions;
using Xamarin.Essentials;
using Xamarin.Forms;

public static class Phone
{
    public static void Main(string[] args)
    {
        Reset();
        Launch(args.Length > 0 ? args[0] : null);
        var page = WaitFor(() => Application.Current.MainPage, p => !(p is Splash));
        var address = Address(page);
        Console.WriteLine(address == null ? page.GetType().Name : $"{page.GetType().Name} {address}");
    }

    // A fresh device: its storage (where the app's database and downloads go), push service,
    // permissions and network.
    public static void Reset()
    {
        Environment.SetEnvironmentVariable("HOME", Path.Combine(Path.GetTempPath(), "altaro-device"));
        Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.Create);
        CrossFirebasePushNotification.Current = new FirebasePushNotificationManager();
        CrossPermissions.Current = new PermissionsImplementation();
        Connectivity.NetworkAccess = NetworkAccess.Internet;
    }

    public static MainActivity Launch(string link = null)
    {
        var activity = new MainActivity();
        if (link != null)
            activity.Intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(link));
        activity.PerformCreate(null);
        activity.PerformStart();
        return activity;
    }

    // The address of the page's web view, if it has one.
    public static string Address(Page page) => (page.FindByName<WebView>("WebPage")?.Source as UrlWebViewSource)?.Url;

    public static T WaitFor<T>(Func<T> read, Func<T, bool> done, int seconds = Settings.SPLASHS + 10)
    {
        for (var end = DateTime.Now.AddSeconds(seconds); DateTime.Now < end; Thread.Sleep(50))
        {
            var value = read();
            if (done(value))
                return value;
        }
        throw new TimeoutException("the device's screen did not change");
    }
}
