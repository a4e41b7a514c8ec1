/*
 * Wraps the Firebase plugin's current push token in a Token tagged "Android"; TokenPush ignores it
 * while it is null or empty.
 */
using AltaRo.Droid.Services;
using AltaRo.Interfaces;
using Plugin.FirebasePushNotification;
using Xamarin.Forms;

[assembly: Dependency(typeof(GetTokenAndroid))]
namespace AltaRo.Droid.Services
{
    public class GetTokenAndroid : IGetToken
    {
        public Token UpdateToken()
        {
            return new Token() { plataforma = "Android", token = CrossFirebasePushNotification.Current.Token };
        }
    }
}
