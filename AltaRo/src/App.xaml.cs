/*
 * Sets up the application: the first read of Database builds one shared database from a path
 * supplied by the platform, and each constructor chooses a Splash start page. Only the
 * parameterless constructor turns on push notifications, subscribing to the "all" topic and
 * hooking token-refresh and message handlers. Token checks and liveness calls run on start, on
 * resume, and whenever the push token changes.
 */
using AltaRo.Data;
using AltaRo.Interfaces;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AltaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class App : Application
    {
      public static string token { get; set; }

        private static DatabaseApp database;
        public static DatabaseApp Database
        {



            get
            {
                // Built once on first access and reused by every later caller; the path comes from
                // the platform's IGetPath implementation.
                if (database == null)
                {
                    database = new DatabaseApp(DependencyService.Get<IGetPath>().getAppPathDb());
                }
                return database;
            }
        }


        public void enabelPushNotification()
        {

            Plugin.FirebasePushNotification.CrossFirebasePushNotification.Current.Subscribe("all");

            // Explicit registration is requested only on Android; the topic subscription and the
            // handlers apply on all platforms.
            if (Device.RuntimePlatform == Device.Android)
            {
                Plugin.FirebasePushNotification.CrossFirebasePushNotification.Current.RegisterForPushNotifications();
            }


            Plugin.FirebasePushNotification.CrossFirebasePushNotification.Current.OnTokenRefresh += Current_OnTokenRefresh;
            Plugin.FirebasePushNotification.CrossFirebasePushNotification.Current.OnNotificationReceived += Current_OnNotificationReceived;

        }
        void Current_OnNotificationAction(object source, Plugin.FirebasePushNotification.FirebasePushNotificationResponseEventArgs e)
        {
        }

        private void Current_OnNotificationReceived(object source, Plugin.FirebasePushNotification.FirebasePushNotificationDataEventArgs e)
        {
            if (Device.RuntimePlatform == Device.Android)
            {
                // Expects title and body keys in the payload; the full payload is copied with each
                // value turned to a string, and null values stay null.
                DependencyService.Get<ILocalNotificationsService>().ShowNotification(e.Data["title"].ToString(), e.Data["body"].ToString(), e.Data.ToDictionary(d => d.Key, d => d.Value?.ToString()));
            }

        }
        public void Current_OnTokenRefresh(object source, Plugin.FirebasePushNotification.FirebasePushNotificationTokenEventArgs e)
        {
            Services.TokenPush.ValidarToken();
        }

        public App() : base()
        {
            System.Diagnostics.Debug.WriteLine(" INICIO DE APP PRINCIPAL ");
            InitializeComponent();
            enabelPushNotification();
            MainPage = new Splash();
        }

        public App(string link) : base()
        {
            System.Diagnostics.Debug.WriteLine(" INICIO DE APP String");
            InitializeComponent();
            // This constructor passes the link to Splash and does not enable push notifications.
            MainPage = new Splash(link); 
        }
        public App(string token, string plataform)
        {
            System.Diagnostics.Debug.WriteLine(" INICIO DE APP TOKEN ");
            InitializeComponent();

            MainPage = new Splash();

        }
        protected override void OnStart()
        {
            
            Services.TokenPush.ValidarToken();
            Services.Alive.IsAlive();
        }
        protected override void OnSleep()
        {
        }
        protected override void OnResume()
        {
            // Resuming repeats only the liveness call, not the token check.
            Services.Alive.IsAlive();
        }

    }
}
