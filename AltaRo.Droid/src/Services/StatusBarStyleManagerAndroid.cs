/*
 * Sets the status bar colour from a hex string on the main thread, where window changes must
 * happen; ParseColor throws on a string it cannot parse.
 */
using AltaRo.Droid.Services;
using AltaRo.Interfaces;
using Xamarin.Forms;

[assembly: Dependency(typeof(StatusBarStyleManagerAndroid))]
namespace AltaRo.Droid.Services
{
    public class StatusBarStyleManagerAndroid : IStatusBarStyleManager
    {
        public void SetColoredStatusBar(string hexColor)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                Xamarin.Essentials.Platform.CurrentActivity.Window.SetStatusBarColor(Android.Graphics.Color.ParseColor(hexColor));
            });
        }
    }
}
