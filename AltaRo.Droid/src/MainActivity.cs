/*
 * Android launcher activity that initialises Xamarin.Essentials and Xamarin.Forms, then starts the
 * shared App, passing the launch intent's data URI as a string when there is one.
 */
using Android.App;
using Android.OS;

namespace AltaRo.Droid
{
    [Activity(Label = "AltaRo", MainLauncher = true)]
    public class MainActivity : global::Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Both Init calls must come before LoadApplication, since the App and its pages rely
            // on Forms and Essentials services.
            Xamarin.Essentials.Platform.Init(this, savedInstanceState);
            global::Xamarin.Forms.Forms.Init(this, savedInstanceState);

            // Opened with a link, the app goes straight to that page.
            string link = Intent?.Data?.ToString();
            if (link != null)
            {
                LoadApplication(new App(link));
            }
            else
            {
                LoadApplication(new App());
            }
        }
    }
}
