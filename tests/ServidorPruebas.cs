/*
 * Runs a Python script from the stubs folder as a local database server on a free loopback port,
 * loading src/escolar.sql and tests/datos_pruebas.sql into a new temp file, and exposes its
 * address and a connection string. The constructor returns only once the port accepts a TCP
 * connection. Dispose ends the process and deletes the file. xUnit shares one instance across the
 * "servidor" collection.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace ImprimirActasFinales_ExamenesAlumnos.Tests
{
    /// <summary>
    /// Starts the SQL Server stand-in on a free port of 127.0.0.1 with a new SQLite file, the schema
    /// and datos_pruebas.sql, and stops it afterwards.
    /// </summary>
    public class ServidorPruebas : IDisposable
    {
        private readonly Process proceso;
        private readonly string archivo = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");

        public string CadenaConexion { get; }
        public string Servidor { get; }

        public ServidorPruebas()
        {
            string raiz = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the build output directory to the first folder containing stubs; the
            // script and SQL paths below are relative to it.
            while (!Directory.Exists(Path.Combine(raiz, "stubs")))
                raiz = Path.GetDirectoryName(raiz.TrimEnd(Path.DirectorySeparatorChar));

            // Port 0 makes the OS assign a free port, which is released straight away so the
            // script can bind it.
            TcpListener libre = new TcpListener(IPAddress.Loopback, 0);
            libre.Start();
            int puerto = ((IPEndPoint)libre.LocalEndpoint).Port;
            libre.Stop();

            proceso = Process.Start(new ProcessStartInfo("python3",
                string.Format("stubs/sqlserver/sqlserver.py --port {0} --db \"{1}\" --init src/escolar.sql --init tests/datos_pruebas.sql", puerto, archivo))
            { WorkingDirectory = raiz, UseShellExecute = false });

            Servidor = "127.0.0.1," + puerto;
            CadenaConexion = "Data Source=" + Servidor + ";Initial Catalog=escolar;User ID=sa;Password=clave";

            // Polls up to 100 times with 100 ms pauses, about ten seconds, before throwing.
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", puerto)) return;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            throw new InvalidOperationException("El servidor de pruebas no arrancó.");
        }

        public void Dispose()
        {
            proceso.Kill();
            // Waits for the process to end before its database file is deleted.
            proceso.WaitForExit();
            File.Delete(archivo);
        }
    }

    [CollectionDefinition("servidor")]
    public class ColeccionServidor : ICollectionFixture<ServidorPruebas> { }
}
