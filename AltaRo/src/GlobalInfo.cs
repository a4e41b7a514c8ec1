/*
 * Process-wide static state; TokenPush sets the token fields when no user is stored yet.
 */
namespace AltaRo
{
    public static class GlobalInfo
    {
        public static bool Logado { get; set; }
        public static bool NovoToken { get; set; }
        public static string Plataforma { get; set; }
        public static string Token { get; set; }
    }
}
