/*
 * xUnit tests for CrystalHelper, each working in its own temporary folder of text templates in the
 * stub's format. They show that CargarReporte picks the general template for dependency 001 and
 * the _MEDICINA one for 009. It rewrites the database part of every table location, subreports
 * included, to the catalog in the connection string and copies server and catalog into each
 * table's logon info. Under integrated security it blanks the user and password. LiberarReporte
 * empties the report and accepts null, and a bad folder, a bad connection string or an absent
 * template file raises an exception.
 */
using System;
using System.IO;
using System.Linq;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using Xunit;

namespace ImprimirActasFinales_ExamenesAlumnos.Tests
{
    public class CrystalHelperPruebas : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets a fresh folder, which
        /// Dispose deletes with its contents.
        /// </summary>
        private readonly string carpeta = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;

        public void Dispose()
        {
            Directory.Delete(carpeta, true);
        }

        [Fact]
        public void CargaLaPlantillaDeLaDependenciaYApuntaSusTablasALaConexion()
        {
            File.WriteAllText(Path.Combine(carpeta, "Impresion_ActasFinales.rpt"), "OldDb.dbo.Alumnos\n");
            File.WriteAllText(Path.Combine(carpeta, "Impresion_ActasFinales_MEDICINA.rpt"), "OldDb.dbo.Alumnos\n[Firmas]\nOldDb.dbo.Autoridades\n");

            ReportDocument general = CrystalHelper.CargarReporte(carpeta, "001", "Data Source=srv;Initial Catalog=NewDb;User ID=u;Password=p");
            Assert.EndsWith("Impresion_ActasFinales.rpt", general.FileName);
            ConnectionInfo info = general.Database.Tables[0].LogOnInfo.ConnectionInfo;
            Assert.Equal(new[] { "srv", "NewDb", "u", "p" }, new[] { info.ServerName, info.DatabaseName, info.UserID, info.Password });
            Assert.False(info.IntegratedSecurity);

            // User ID and Password are still in this string, yet the expected user and password
            // are empty because integrated security is on.
            ReportDocument medicina = CrystalHelper.CargarReporte(carpeta, "009", "Data Source=srv;Initial Catalog=NewDb;Integrated Security=true;User ID=u;Password=p");
            SubreportObject sub = (SubreportObject)medicina.ReportDefinition.Sections.SelectMany(s => s.ReportObjects).Single();
            Table[] tablas = { medicina.Database.Tables[0], sub.OpenSubreport(sub.SubreportName).Database.Tables[0] };
            Assert.Equal(new[] { "NewDb.dbo.Alumnos", "NewDb.dbo.Autoridades" }, tablas.Select(t => t.Location));
            Assert.All(tablas, t => Assert.Equal(new[] { "srv", "NewDb", "", "" }, new[] {
                t.LogOnInfo.ConnectionInfo.ServerName, t.LogOnInfo.ConnectionInfo.DatabaseName, t.LogOnInfo.ConnectionInfo.UserID, t.LogOnInfo.ConnectionInfo.Password }));
            Assert.True(tablas[1].LogOnInfo.ConnectionInfo.IntegratedSecurity);

            CrystalHelper.LiberarReporte(medicina);
            CrystalHelper.LiberarReporte(null);
            Assert.Empty(medicina.Database.Tables);
        }

        [Fact]
        public void RechazaArgumentosInvalidos()
        {
            File.WriteAllText(Path.Combine(carpeta, "Impresion_ActasFinales.rpt"), "OldDb.dbo.Alumnos\n");
            const string conexion = "Data Source=srv;Initial Catalog=NewDb";

            Assert.Equal("carpetaReportes", Assert.Throws<ArgumentException>(() => CrystalHelper.CargarReporte("", "001", conexion)).ParamName);
            Assert.Equal("cadenaConexion", Assert.Throws<ArgumentException>(() => CrystalHelper.CargarReporte(carpeta, "001", "")).ParamName);
            // Only the general template exists in this folder, so 009 fails instead of falling
            // back to it.
            Assert.Throws<FileNotFoundException>(() => CrystalHelper.CargarReporte(carpeta, "009", conexion));
            Assert.Throws<ArgumentException>(() => CrystalHelper.CargarReporte(carpeta, "001", "no es una cadena"));
        }
    }
}
