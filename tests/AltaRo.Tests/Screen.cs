using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using AltaRo.Data;
using AltaRo.Droid;
using AltaRo.Droid.Services;
using AltaRo.Models;
using Microsoft.AspNetCore.Builder;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xunit;

namespace AltaRo.Tests
{
    [CollectionDefinition("app")]
    public class AppCollection : ICollectionFixture<ServerFixture>
    {
    }

    // The API stand-in on a free localhost port, where the app's setting points.
    public class ServerFixture : IDisposable
    {
        readonly WebApplication server;

        public ServerFixture()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Url = $"https://localhost:{((IPEndPoint)listener.LocalEndpoint).Port}";
            listener.Stop();
            server = ApiServer.Start(Url);
            Environment.SetEnvironmentVariable("ALTARO_API_URL", Url + "/demoapi");
        }

        public string Url { get; }

        public void Dispose() => server.StopAsync().Wait();
    }

    static class Screen
    {
        // A fresh device whose store holds the given user, or none; the app is started as the
        // launcher starts it and the splash has moved on.
        public static MainActivity Start(Usuario stored, string link = null)
        {
            Phone.Reset();
            var db = new DatabaseApp(new GetPathAndroid().getAppPathDb());
            db.DestruirDB();
            if (stored != null)
                db.SaveChave(stored);
            var activity = Phone.Launch(link);
            Phone.WaitFor(() => Application.Current.MainPage, p => !(p is Splash));
            return activity;
        }

        public static T WaitFor<T>() where T : Page => (T)Phone.WaitFor(() => Application.Current.MainPage, p => p is T);

        // Presses a button on the next alert on the screen.
        public static AlertArguments Answer(MainActivity activity, bool accept)
        {
            var alert = Phone.WaitFor(() => { lock (activity.Alerts) return activity.Alerts.FirstOrDefault(); }, a => a != null, 5);
            lock (activity.Alerts)
                activity.Alerts.Remove(alert);
            alert.SetResult(accept);
            return alert;
        }

        public static void SignIn(PageLogin page, string cpf, string senha)
        {
            page.FindByName<Entry>("Usuario").Text = cpf;
            page.FindByName<Entry>("Senha").Text = senha;
            ((IButtonController)page.FindByName<Button>("Login")).SendClicked();
        }

        // A sign-in on another device: the server gives the user a new key.
        public static Usuario SignInElsewhere(string cpf, string senha)
        {
            var json = JsonConvert.SerializeObject(new Usuario { Cpf = cpf, Senha = senha });
            var answer = new HttpClient().PostAsync(Settings.API_URL + "/Login", new StringContent(json, Encoding.UTF8, "application/json")).Result;
            return JsonConvert.DeserializeObject<Usuario>(answer.EnsureSuccessStatusCode().Content.ReadAsStringAsync().Result);
        }
    }
}
