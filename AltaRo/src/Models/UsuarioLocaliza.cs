/*
 * SQLite row for one latitude/longitude pair, with an auto-incremented key.
 */
using SQLite;

namespace AltaRo.Models
{
    public class UsuarioLocaliza
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }
}
