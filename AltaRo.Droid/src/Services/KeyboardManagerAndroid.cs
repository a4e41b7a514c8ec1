/*
 * Sets the current activity's window to resize its content when the soft keyboard opens, so inputs
 * stay visible above it.
 */
using AltaRo.Droid.Services;
using AltaRo.Interfaces;
using Android.Views;
using Xamarin.Forms;

[assembly: Dependency(typeof(KeyboardManagerAndroid))]
namespace AltaRo.Droid.Services
{
    public class KeyboardManagerAndroid : IKeyboardManager
    {
        public void KeyboardManager()
        {
            Xamarin.Essentials.Platform.CurrentActivity.Window.SetSoftInputMode(SoftInput.AdjustResize);
        }
    }
}
