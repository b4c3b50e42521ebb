/*
 * Loads a Crystal Reports file from a folder, choosing one of two .rpt files by the dependency id,
 * and points every table of the report and its subreports at the server and database parsed from a
 * SQL Server connection string. CargarReporte checks its inputs, loads the file, then calls
 * AplicarConexionReporte, which updates the main tables and each subreport found in the sections
 * through AplicarConexionTablas. If anything fails, the partly built document is closed and
 * disposed before the exception is rethrown. On success the caller owns the document and should
 * release it with LiberarReporte.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;

namespace ImprimirActasFinales_ExamenesAlumnos
{
    public static class CrystalHelper
    {
        public static ReportDocument CargarReporte(
            string carpetaReportes,
            string idDependencia,
            string cadenaConexion)
        {
            if (string.IsNullOrEmpty(carpetaReportes))
                throw new ArgumentException("La carpeta de reportes es inválida.", "carpetaReportes");

            if (string.IsNullOrEmpty(cadenaConexion))
                throw new ArgumentException("La cadena de conexión es inválida.", "cadenaConexion");

            // Exact, case-sensitive match: only "009" picks the alternate file, and any other
            // value, including null, gets the default report.
            string archivoReporte = idDependencia == "009"
                ? "Impresion_ActasFinales_MEDICINA.rpt"
                : "Impresion_ActasFinales.rpt";

            string rutaCompletaReporte = Path.Combine(carpetaReportes, archivoReporte);

            if (!File.Exists(rutaCompletaReporte))
                throw new FileNotFoundException("No se encontró el archivo del reporte.", rutaCompletaReporte);

            // The connection string is parsed before the ReportDocument exists, so a malformed
            // string throws with nothing to clean up.
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(cadenaConexion);

            ReportDocument reporte = new ReportDocument();

            try
            {
                reporte.Load(rutaCompletaReporte);

                AplicarConexionReporte(
                    reporte,
                    builder.DataSource,
                    builder.InitialCatalog,
                    ObtenerUsuario(builder),
                    ObtenerPassword(builder),
                    EsSeguridadIntegrada(builder));

                return reporte;
            }
            catch
            {
                // Cleanup errors are swallowed here so the bare throw below rethrows the original
                // exception with its stack trace intact.
                try
                {
                    reporte.Close();
                    reporte.Dispose();
                }
                catch
                {
                    // No ocultar la excepción original.
                }

                throw;
            }
        }

        private static void AplicarConexionReporte(
            ReportDocument reporte,
            string servidor,
            string baseDatos,
            string usuario,
            string password,
            bool seguridadIntegrada)
        {
            if (reporte == null)
                throw new ArgumentNullException("reporte");

            AplicarConexionTablas(
                reporte.Database.Tables,
                servidor,
                baseDatos,
                usuario,
                password,
                seguridadIntegrada);

            // Subreports hold their own table connections, so each one is opened from its section
            // object and updated separately. Without this, subreport tables keep the connection
            // stored in the .rpt file.
            foreach (Section seccion in reporte.ReportDefinition.Sections)
            {
                foreach (ReportObject objetoReporte in seccion.ReportObjects)
                {
                    SubreportObject subreporte = objetoReporte as SubreportObject;

                    if (subreporte != null)
                    {
                        ReportDocument reporteSub = subreporte.OpenSubreport(subreporte.SubreportName);

                        AplicarConexionTablas(
                            reporteSub.Database.Tables,
                            servidor,
                            baseDatos,
                            usuario,
                            password,
                            seguridadIntegrada);
                    }
                }
            }
        }

        private static void AplicarConexionTablas(
            Tables tablas,
            string servidor,
            string baseDatos,
            string usuario,
            string password,
            bool seguridadIntegrada)
        {
            foreach (Table tabla in tablas)
            {
                // The server, database and credential changes only reach the table when
                // ApplyLogOnInfo is called below.
                TableLogOnInfo logonInfo = tabla.LogOnInfo;

                logonInfo.ConnectionInfo.ServerName = servidor;
                logonInfo.ConnectionInfo.DatabaseName = baseDatos;
                logonInfo.ConnectionInfo.UserID = usuario;
                logonInfo.ConnectionInfo.Password = password;
                logonInfo.ConnectionInfo.IntegratedSecurity = seguridadIntegrada;

                tabla.ApplyLogOnInfo(logonInfo);

                // The location's qualifier is replaced with the target database. For example,
                // "Prueba.dbo.Alumnos" becomes "Alumnos", then baseDatos + ".dbo.Alumnos".
                if (!string.IsNullOrEmpty(tabla.Location))
                {
                    string ubicacion = tabla.Location;

                    int indicePunto = ubicacion.LastIndexOf(".");

                    // A location without a dot, or one ending in a dot, is kept whole and only
                    // gets the prefix. For example, "Alumnos" becomes baseDatos + ".dbo.Alumnos".
                    if (indicePunto >= 0 && indicePunto < ubicacion.Length - 1)
                        ubicacion = ubicacion.Substring(indicePunto + 1);

                    tabla.Location = baseDatos + ".dbo." + ubicacion;
                }
            }
        }

        private static string ObtenerUsuario(SqlConnectionStringBuilder builder)
        {
            // Under integrated security the user is blanked so the Windows identity is used
            // instead of any UserID left in the string.
            return builder.IntegratedSecurity ? string.Empty : builder.UserID;
        }

        private static string ObtenerPassword(SqlConnectionStringBuilder builder)
        {
            // Follows the same rule as ObtenerUsuario: the password is blanked under integrated
            // security.
            return builder.IntegratedSecurity ? string.Empty : builder.Password;
        }

        private static bool EsSeguridadIntegrada(SqlConnectionStringBuilder builder)
        {
            return builder.IntegratedSecurity;
        }

        /// <summary>
        /// Null is ignored. Close and Dispose each sit in their own try, so a failing Close still
        /// lets Dispose run, and no error reaches the caller.
        /// </summary>
        public static void LiberarReporte(ReportDocument reporte)
        {
            if (reporte != null)
            {
                try
                {
                    reporte.Close();
                }
                catch
                {
                }

                try
                {
                    reporte.Dispose();
                }
                catch
                {
                }
            }
        }
    }
}
