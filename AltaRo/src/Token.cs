/*
 * Push token plus its platform name, passed from IGetToken to TokenPush.
 */
namespace AltaRo
{
    public class Token
    {
        public string plataforma { get; set; }
        public string token { get; set; }
    }
}
