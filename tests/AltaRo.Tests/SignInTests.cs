/*
 * Covers the login page and the key check. A valid sign-in stores the server's key, sends a token
 * issued before it and opens the portal for that user. Bad input, no network and a wrong password
 * each end in an alert, with nothing stored. ValidarChave reports whether the stored key is still
 * the one the server holds.
 */
using System.Linq;
using System.Threading.Tasks;
using Plugin.FirebasePushNotification;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace AltaRo.Tests
{
    [Collection("app")]
    public class SignInTests
    {
        [Fact]
        public void StoresUserSendsPendingTokenAndOpensPortal()
        {
            Screen.Start(null);
            var login = Screen.WaitFor<PageLogin>();
            // A token issued before any sign-in waits for it.
            CrossFirebasePushNotification.Current.IssueToken();
            Assert.True(GlobalInfo.NovoToken);

            Screen.SignIn(login, "111.444.777-35", "senha123");

            var portal = Screen.WaitFor<PageWebView>();
            var guardado = App.Database.GetChave().Single();
            var servidor = ApiServer.Usuarios.Single(u => u.Usuarioid == 1);
            Assert.Equal(servidor.ChaveMobile, guardado.ChaveMobile);
            Assert.Equal((CrossFirebasePushNotification.Current.Token, "Android"), (servidor.tokenPush, servidor.plataformaToken));
            Assert.False(GlobalInfo.NovoToken);
            Assert.Equal($"{Settings.APP_URL_START}?uid=1&auth={guardado.ChaveMobile}", Phone.Address(portal));
        }

        [Fact]
        public void RefusesBadInputNoNetworkAndWrongPassword()
        {
            var activity = Screen.Start(null);
            var login = Screen.WaitFor<PageLogin>();
            // This is the API log size before the attempts. It must not grow while the input or
            // the network is refused, so those checks must happen on the device.
            var pedidos = ApiServer.Log.Count;

            Screen.SignIn(login, "111.444.777-3x", "senha123");
            Screen.Answer(activity, true);
            // After the alert the Login button is enabled again, so another attempt can be made.
            Assert.True(login.FindByName<Button>("Login").IsEnabled);
            // A well-formed CPF with a wrong check digit, an empty password and then a missing
            // network all give the same message.
            Screen.SignIn(login, "111.444.777-36", "senha123");
            Assert.Equal("Dados Inválidos", Screen.Answer(activity, true).Message);
            Screen.SignIn(login, "111.444.777-35", "");
            Assert.Equal("Dados Inválidos", Screen.Answer(activity, true).Message);
            Connectivity.NetworkAccess = NetworkAccess.None;
            Screen.SignIn(login, "111.444.777-35", "senha123");
            Assert.Equal("Dados Inválidos", Screen.Answer(activity, true).Message);
            Assert.Equal(pedidos, ApiServer.Log.Count);

            Connectivity.NetworkAccess = NetworkAccess.Internet;
            Screen.SignIn(login, "111.444.777-35", "errada");
            // Only this attempt reaches the server, and its refusal gets a message of its own.
            Assert.Equal("CPF ou senha incorretos", Screen.Answer(activity, true).Message);
            Assert.Empty(App.Database.GetChave());
            Assert.IsType<PageLogin>(Application.Current.MainPage);
        }

        [Fact]
        public async Task ValidarChaveAnswersWhetherServerKnowsStoredKey()
        {
            Screen.Start(Screen.SignInElsewhere("52998224725", "alta2026"));
            var portal = Screen.WaitFor<PageWebView>();
            Assert.True(await portal.ValidarChave(null));

            // Signing in elsewhere gives the user a new key, so the key stored on this device no
            // longer matches.
            Screen.SignInElsewhere("52998224725", "alta2026");
            Assert.False(await portal.ValidarChave(null));
        }
    }
}
