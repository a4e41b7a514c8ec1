/*
 * Splash page that replaces itself as main page once, after Settings.SPLASHS seconds. A launch
 * link opens straight in the web view page; otherwise a stored user goes to the web view with
 * their key and id, and anyone else goes to the login page.
 */
using System;
using Xamarin.Forms;

namespace AltaRo
{
    public partial class Splash : ContentPage
    {
        public Splash() : this(null)
        {
        }

        public Splash(string link)
        {
            InitializeComponent();
            Device.StartTimer(TimeSpan.FromSeconds(Settings.SPLASHS), () =>
            {
                if (link != null)
                {
                    Application.Current.MainPage = new PageWebView(link);
                    return false;
                }
                var chave = App.Database.GetChave();
                if (chave.Count > 0)
                {
                    Application.Current.MainPage = new PageWebView(chave[0].ChaveMobile, chave[0].Usuarioid);
                }
                else
                {
                    Application.Current.MainPage = new PageLogin();
                }
                return false;
            });
        }
    }
}
