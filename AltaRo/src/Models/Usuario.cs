/*
 * Stored SQLite user record, keyed by Usuarioid without auto-increment; TokenPush fills tokenPush
 * and plataformaToken before posting it.
 */
using SQLite;

namespace AltaRo.Models
{
    public class Usuario
    {
        [PrimaryKey]
        public int Usuarioid { get; set; }
        public string ChaveMobile { get; set; }
        public string Cpf { get; set; }
        public string Senha { get; set; }
        public string tokenPush { get; set; }
        public string plataformaToken { get; set; }
    }
}
