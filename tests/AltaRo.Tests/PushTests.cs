/*
 * Checks the push path for a user already stored on the device. A newly issued token reaches the
 * API for user 2 with platform Android. A pushed message is shown as a notification on the app's
 * channel with its title and body, and it keeps its pagina value among the extras.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Plugin.FirebasePushNotification;
using Xunit;

namespace AltaRo.Tests
{
    [Collection("app")]
    public class PushTests
    {
        [Fact]
        public void NewTokenReachesApiAndPushShowsNotification()
        {
            Screen.Start(Screen.SignInElsewhere("52998224725", "alta2026"));
            var push = CrossFirebasePushNotification.Current;

            push.IssueToken();
            var servidor = ApiServer.Usuarios.Single(u => u.Usuarioid == 2);
            Assert.Equal((push.Token, "Android"), (servidor.tokenPush, servidor.plataformaToken));

            push.Send("all", new Dictionary<string, object> { ["title"] = "Aviso", ["body"] = "Reunião às 10h", ["pagina"] = "agenda" });
            var notificacao = NotificationManager.FromContext(Application.Context).Shown.Values.Last();
            Assert.Equal((Settings.CHANNEL_ID, "Aviso", "Reunião às 10h"), (notificacao.ChannelId, notificacao.Title, notificacao.Text));
            Assert.Equal("agenda", notificacao.Extras["pagina"]);
        }
    }
}
