/*
 * Clears all WebView cookies and all web storage data, such as localStorage, for the app's
 * WebViews.
 */
using AltaRo.Droid.Services;
using AltaRo.Interfaces;
using Android.Webkit;
using Xamarin.Forms;

[assembly: Dependency(typeof(WebviewManagerAndroid))]
namespace AltaRo.Droid.Services
{
    public class WebviewManagerAndroid : IWebviewManager
    {
        public void Clear()
        {
            CookieManager.Instance.RemoveAllCookies(null);
            WebStorage.Instance.DeleteAllData();
        }
    }
}
