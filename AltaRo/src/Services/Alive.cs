using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Text;

namespace AltaRo.Services
{
    public static class Alive
    {
        /// <summary>
        /// Reports the stored user to the API; without one, or on any error, it does nothing.
        /// </summary>
        public static void IsAlive()
        {
            try
            {
                var chave = App.Database.GetChave();
                if (chave.Count == 0)
                {
                    return;
                }
                var json = JsonConvert.SerializeObject(chave[0]);
                new HttpClient().PostAsync(Settings.API_URL + "/Alive", new StringContent(json, Encoding.UTF8, "application/json")).Result.Dispose();
            }
            catch (Exception)
            {
            }
        }
    }
}
