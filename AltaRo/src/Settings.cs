namespace AltaRo
{
    public class Settings
    {
        /// <summary>
        /// API_URL serves the JSON login endpoint, APP_URL serves the QR handler, and APP_URL_START
        /// is the login entry page. ALTARO_API_URL, where the environment sets it, points API_URL at
        /// another server.
        /// </summary>
        public static readonly string API_URL = System.Environment.GetEnvironmentVariable("ALTARO_API_URL") ?? "https://app.salescrm.example/demoapi";
        public const string APP_URL = "https://app.salescrm.example/demov1";
        public const string APP_URL_START = "https://demo.salescrm.example/ws/AppV1/";
        public const string EMPRESA_NAME = "Empresa Exemplo";
        public const int EMPRESA_ID = 1;
        public const string AUDIO_NAME = "obsara";
        public const int SPLASHS = 5;
        public const string CHANNEL_ID = "Channel_BBRJappLocal";
        public const string CHANNEL_NAME = "Channel_BBRJappLocal";
        public const string CHANNEL_DESCRIPTION = "Local and push notifications messages appear in this channel";
    }
}
