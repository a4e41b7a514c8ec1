/*
 * Reads and writes a local SQLite file holding a Usuario table and a UsuarioLocaliza table, found
 * at the path given to the constructor. Each method opens its own connection, does its work and
 * closes it, so no connection is kept between calls. The readers and inserts call CreateTable
 * first, so they also work on a new file. The drop methods remove tables, and the next CreateTable
 * call rebuilds them empty.
 */
using AltaRo.Models;
using SQLite;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace AltaRo.Data
{
    public class DatabaseApp
    {
        /// <summary>
        /// File path used by every connection; set once in the constructor.
        /// </summary>
        private readonly string path;

        public DatabaseApp(string dbPath)
        {
            path = dbPath;
        }



        public void DestruirDB()
        {

            // The true argument makes sqlite-net store DateTime values as ticks, and every method
            // here passes the same value.
            using (var conn = new SQLiteConnection(path, true))
            {
                conn.DropTable<Usuario>();
                conn.DropTable<UsuarioLocaliza>();

                conn.Close();
            }
        }

        /// <summary>
        /// Returns every Usuario row, or an empty list when there are none; GetUsuarios runs the
        /// same query.
        /// </summary>
        public List<Usuario> GetChave()
        {
            using (var conn = new SQLiteConnection(path, true))
            {
                conn.CreateTable<Usuario>();
                var tabela = conn.Table<Usuario>().ToList();
                conn.Close();
                return tabela;
            }
        }

        public int SaveChave(Usuario chave)
        {
            using (var conn = new SQLiteConnection(path, true))
            {
                conn.CreateTable<Usuario>();
                // The value from Insert is returned when it is above zero, and any other value
                // becomes 0.
                var id = conn.Insert(chave);
                conn.Close();
                if (id > 0)
                {
                    return id;
                }
                return 0;
            }
        }

        public void DeleteChave()
        {
            using (var conn = new SQLiteConnection(path, true))
            {
               
                // A predicate that is always true deletes every Usuario row but keeps the table.
                conn.Table<Usuario>().Delete(x => true);
                conn.Close();
            }
        }

        public List<Usuario> GetUsuarios()
        {
            using (var conn = new SQLiteConnection(path, true))
            {
                conn.CreateTable<Usuario>();
                var tabela = conn.Table<Usuario>().ToList();
                conn.Close();
                return tabela;
            }
        }

        public int GetUsuarioID()
        {
            using (var conn = new SQLiteConnection(path, true))
            {
                conn.CreateTable<Usuario>();
                var tabela = conn.Table<Usuario>().ToList();
                conn.Close();
                // Only the first stored row counts; on an empty table this index throws
                // ArgumentOutOfRangeException.
                return tabela[0].Usuarioid;
            }
        }

        public int SalvePosition(UsuarioLocaliza localiza)
        {
            using (var conn = new SQLiteConnection(path, true))
            {
                conn.CreateTable<UsuarioLocaliza>();
                var id = conn.Insert(localiza);
                conn.Close();
                if(id > 0)
                {
                    return id;
                }
                return 0;
            }
        }

    

        public List<UsuarioLocaliza> GetAllUsuarioLocalizas()
        {
            using (var conn = new SQLiteConnection(path, true))
            {
                conn.CreateTable<UsuarioLocaliza>();
                var tabela = conn.Table<UsuarioLocaliza>().ToList();
                conn.Close();
                // Returns null rather than an empty list when there are no rows, so callers must
                // check for null.
                if (tabela.Count > 0)
                {
                    return tabela;
                }
                return null;
            }
        }

        /// <summary>
        /// Drops only the location table; Usuario rows are kept.
        /// </summary>
        public void DropUsuarioLocaliza()
        {
            using (var conn = new SQLiteConnection(path, true))
            {
                conn.DropTable<UsuarioLocaliza>();
                conn.Close();
            }
        }
    }
}
