/*
 * Exercises the local store on a fresh database file, and the CPF check, outside the app
 * collection and its server.
 */
using System;
using System.IO;
using System.Linq;
using AltaRo.Data;
using AltaRo.Models;
using Xunit;

namespace AltaRo.Tests
{
    public class StoreTests
    {
        [Fact]
        public void DatabaseAppKeepsUserKeyAndPositions()
        {
            var db = new DatabaseApp(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db3"));
            Assert.Empty(db.GetChave());
            // An empty store gives an empty key list, but null rather than an empty list for
            // positions.
            Assert.Null(db.GetAllUsuarioLocalizas());

            db.SaveChave(new Usuario { Usuarioid = 7, ChaveMobile = "chave" });
            db.SalvePosition(new UsuarioLocaliza { Latitude = -23.5, Longitude = -46.6 });
            Assert.Equal(7, db.GetUsuarioID());
            Assert.Equal(-46.6, db.GetAllUsuarioLocalizas().Single().Longitude);

            db.DropUsuarioLocaliza();
            Assert.Null(db.GetAllUsuarioLocalizas());
            Assert.Equal("chave", db.GetChave().Single().ChaveMobile);

            // DeleteChave leaves GetUsuarios empty too. DestruirDB afterwards clears both the key
            // and the positions.
            db.DeleteChave();
            Assert.Empty(db.GetUsuarios());

            db.SaveChave(new Usuario { Usuarioid = 8 });
            db.SalvePosition(new UsuarioLocaliza());
            db.DestruirDB();
            Assert.Empty(db.GetChave());
            Assert.Null(db.GetAllUsuarioLocalizas());
        }

        [Fact]
        public void IsCpfChecksBothDigitsRepeatsAndLength()
        {
            // By the CPF rule, 111444777 weighted 10 down to 2 sums to 162, and 162 mod 11 = 8, so
            // the first digit is 11 - 8 = 3. Adding that 3 and weighting 11 down to 2 sums to 204,
            // remainder 6, so the second digit is 5.
            Assert.True(PageLogin.IsCpf("111.444.777-35"));
            Assert.True(PageLogin.IsCpf("11144477735"));
            // Both sums here, 330 and 375, leave remainders below 2, so both check digits are 0.
            Assert.True(PageLogin.IsCpf("987.654.321-00"));
            Assert.False(PageLogin.IsCpf("111.444.777-45"));
            Assert.False(PageLogin.IsCpf("987.654.321-10"));
            Assert.False(PageLogin.IsCpf("111.444.777-36"));
            Assert.False(PageLogin.IsCpf("987.654.321-01"));
            // These digits pass both check sums, yet the CPF is refused because every digit
            // repeats.
            Assert.False(PageLogin.IsCpf("222.222.222-22"));
            Assert.False(PageLogin.IsCpf("123.456.789-09"));
            Assert.False(PageLogin.IsCpf("111.444.777-3"));
            Assert.False(PageLogin.IsCpf(""));
        }
    }
}
