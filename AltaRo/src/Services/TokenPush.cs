/*
 * Sends the device's push token to the API /Token endpoint for the stored user, or parks it in
 * GlobalInfo when no user is stored yet. ValidarToken fetches the token through the platform
 * IGetToken service and picks one of these two paths; AtualizarToken does the posting and blocks
 * until the response arrives.
 */
using AltaRo.Interfaces;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Text;
using Xamarin.Forms;

namespace AltaRo.Services
{
    /// <summary>
    /// Runs at start-up and from push callbacks, so errors are swallowed rather than shown.
    /// </summary>
    public static class TokenPush
    {
        public static void ValidarToken()
        {
            try
            {
                Token token = DependencyService.Get<IGetToken>().UpdateToken();
                if (token == null || string.IsNullOrEmpty(token.token))
                {
                    return;
                }
                if (App.Database.GetChave().Count > 0)
                {
                    AtualizarToken(token);
                }
                else
                {
                    // Kept until the next sign-in, which sends it once.
                    GlobalInfo.Token = token.token;
                    GlobalInfo.Plataforma = token.plataforma;
                    GlobalInfo.NovoToken = true;
                }
            }
            catch (Exception)
            {
            }
        }

        public static void AtualizarToken(Token token)
        {
            try
            {
                // Only the first stored user gets the token; with no stored user the indexing
                // throws, and the catch absorbs it.
                var usuario = App.Database.GetChave()[0];
                usuario.tokenPush = token.token;
                usuario.plataformaToken = token.plataforma;

                var json = JsonConvert.SerializeObject(usuario);
                // The response is disposed without its status being checked.
                new HttpClient().PostAsync(Settings.API_URL + "/Token", new StringContent(json, Encoding.UTF8, "application/json")).Result.Dispose();
            }
            catch (Exception)
            {
            }
        }
    }
}
