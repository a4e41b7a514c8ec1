/*
 * Checks where app start ends. With no stored user it ends on the login page. With a link it ends
 * on that link, even without a user. With a stored user it ends on the portal, and that start also
 * sends the push token and reports the app alive.
 */
using System.Linq;
using Plugin.FirebasePushNotification;
using Xamarin.Forms;
using Xunit;

namespace AltaRo.Tests
{
    [Collection("app")]
    public class StartTests
    {
        [Fact]
        public void WithoutStoredUserEndsOnLogin()
        {
            Screen.Start(null);
            Assert.IsType<PageLogin>(Application.Current.MainPage);
        }

        [Fact]
        public void WithLinkEndsOnThatLink()
        {
            Screen.Start(null, "https://portal.example/aviso?id=3");
            Assert.Equal("https://portal.example/aviso?id=3", Phone.Address(Screen.WaitFor<PageWebView>()));
        }

        [Fact]
        public void WithStoredUserOpensPortalSendsTokenAndReportsAlive()
        {
            var usuario = Screen.SignInElsewhere("11144477735", "senha123");
            var servidor = ApiServer.Usuarios.Single(u => u.Usuarioid == 1);
            // The server's count persists across the tests that share the fixture, so only the
            // increase is checked. Stopping and starting the activity reports once more.
            var vistos = servidor.AliveReports;
            var activity = Screen.Start(usuario);

            var portal = Screen.WaitFor<PageWebView>();
            Assert.Equal($"{Settings.APP_URL_START}?uid=1&auth={usuario.ChaveMobile}", Phone.Address(portal));
            Assert.Equal(CrossFirebasePushNotification.Current.Token, servidor.tokenPush);
            Assert.Equal(1, servidor.AliveReports - vistos);

            activity.PerformStop();
            activity.PerformStart();
            Assert.Equal(2, servidor.AliveReports - vistos);
        }
    }
}
