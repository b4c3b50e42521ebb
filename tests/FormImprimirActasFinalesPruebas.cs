/*
 * Integration tests of the print form against the shared ServidorPruebas fixture. The servidor
 * collection keeps them from running in parallel with each other, which matters because they all
 * read the same print table. Ejecuta drives the form and swallows message boxes, Visor and
 * ReporteMostrado reach the private viewer by reflection, and TablaImpresion reads the table back
 * through its own connection. The last test calls two private conversion methods directly on a
 * form that is never shown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Windows.Forms;
using Xunit;

namespace ImprimirActasFinales_ExamenesAlumnos.Tests
{
    /// <summary>
    /// Each job runs the form as Program.Main joins it, from the folder that holds the templates,
    /// until the viewer shows or the form closes; then the print table and the viewer are read.
    /// </summary>
    [Collection("servidor")]
    public class FormImprimirActasFinalesPruebas
    {
        /// <summary>
        /// This is passed unchanged as the list argument; several items are joined with spaces, as
        /// the first test does.
        /// </summary>
        private const string Entrada1 = "1234-01-5678-000-15/10/2013-7";
        private readonly ServidorPruebas servidor;
        private readonly List<string> mensajes = new List<string>();

        public FormImprimirActasFinalesPruebas(ServidorPruebas servidor)
        {
            this.servidor = servidor;
        }

        private FormImprimirActasFinales_ExamenesAlumnos Ejecuta(decimal tipo, string dependencia, string lista)
        {
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            var form = new FormImprimirActasFinales_ExamenesAlumnos(servidor.CadenaConexion, tipo, "2013-2014", "S1", 10, dependencia, lista);

            // Message boxes are modal: a timer reads and closes them.
            var cierraMensajes = new System.Windows.Forms.Timer { Interval = 100 };
            // OpenForms is copied with ToList because Close removes forms from it during the loop.
            // Only forms that have a private msgbox_text field are read and closed, so any other
            // open window, the tested form included, is left alone.
            cierraMensajes.Tick += delegate
            {
                foreach (Form abierta in Application.OpenForms.Cast<Form>().ToList())
                {
                    FieldInfo texto = abierta.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    if (texto != null)
                    {
                        mensajes.Add((string)texto.GetValue(abierta));
                        abierta.Close();
                    }
                }
            };
            cierraMensajes.Start();

            form.Show();
            Stopwatch reloj = Stopwatch.StartNew();
            // DoEvents pumps messages on this thread so that the form's events and the timer can
            // run. The loop also stops after 60 seconds without failing, which leaves the later
            // assertions to report the problem.
            while (!form.IsDisposed && !Visor(form).Visible && reloj.Elapsed < TimeSpan.FromSeconds(60))
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            cierraMensajes.Dispose();
            return form;
        }

        private static CrystalReportViewer Visor(Form form)
        {
            // Reads the private viewer field by name; if that field is renamed, GetField returns
            // null and this line throws NullReferenceException.
            return (CrystalReportViewer)form.GetType().GetField("crystalReportViewerReporte", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        private DataTable TablaImpresion()
        {
            DataTable tabla = new DataTable();
            new SqlDataAdapter("SELECT * FROM Impresion_ActasDeCalificacionesFinales ORDER BY id", servidor.CadenaConexion).Fill(tabla);
            return tabla;
        }

        private static ReportDocument ReporteMostrado(FormImprimirActasFinales_ExamenesAlumnos form)
        {
            Assert.True(Visor(form).Visible);
            return (ReportDocument)Visor(form).ReportSource;
        }

        [Fact]
        public void ImprimeLasActasDeUnaListaDeMateriasGrupos()
        {
            // Two items give four rows numbered 1 to 4 in one sequence: three students from the
            // first item and one from the second, as the efectuado texts below show with "3
            // alumnos" and "un alumno".
            var form = Ejecuta(4, "001", Entrada1 + " 4567-02-6789-000-16/10/2013-8");

            DataRow[] filas = TablaImpresion().Select();
            Assert.Equal(new[] { 1, 2, 3, 4 }, filas.Select(f => Convert.ToInt32(f["id"])));
            Assert.Equal(new[] { "AGUILAR PÉREZ ANA", "BARRIOS LUNA BETO", "CASTRO DÍAZ CARLA", "ESTRADA SOTO ELENA" }, filas.Select(f => f["nombre_alumno"].ToString()));
            Assert.Equal(new[] { "OCHO.CINCO", "DIEZ", "NO PRESENTÓ", "CINCO.CERO" }, filas.Select(f => f["calificacion_en_letras"].ToString()));
            Assert.Equal(new[] { "Aprobado", "Aprobado", "No aprobado", "No aprobado" }, filas.Select(f => f["estatus_materia"].ToString()));

            DataRow fila = filas[0];
            Assert.Equal("AGO / DIC 2013", fila["desc_larga_ciclo"]);
            Assert.Equal("20132014", fila["desc_corta_ciclo"]);
            Assert.Equal("Correspondiente al semestre: Agosto / Diciembre del ciclo escolar: 2013-2014", fila["descripcion_ciclo_acta_final"]);
            Assert.Equal("Acta del Examen de REGULARIZACIÓN", fila["tipo_exa_acta_final"]);
            Assert.Equal("Efectuado el día martes, 15 de octubre de 2013, a 3 alumnos en la materia de", fila["descripcion_efectuado"]);
            Assert.Equal("Efectuado el día miércoles, 16 de octubre de 2013, a un alumno en la materia de", filas[3]["descripcion_efectuado"]);
            Assert.Equal("METODOS Y TECNICAS DE TRAB.UNIV. (CSA6111)", fila["descripcion_materia"]);
            Assert.Equal("GÓMEZ LARA JUAN, DR.", fila["nombre_profesor"]);
            Assert.Equal("La Jefa De Departamento", fila["el_secretario"]);
            Assert.Equal("MARTÍNEZ RÍOS SOFÍA", fila["nombre_secretario"]);
            // With the general template numero_de_acta is either empty or NULL, and ToString makes
            // both compare as "".
            Assert.Equal("", fila["numero_de_acta"].ToString());

            ReportDocument reporte = ReporteMostrado(form);
            Assert.EndsWith("Impresion_ActasFinales.rpt", reporte.FileName);
            Table tabla = reporte.Database.Tables[0];
            Assert.Equal("escolar.dbo.Impresion_ActasDeCalificacionesFinales", tabla.Location);
            Assert.Equal(servidor.Servidor, tabla.LogOnInfo.ConnectionInfo.ServerName);
            // An empty list shows that no message box appeared during the run.
            Assert.Empty(mensajes);
            form.Close();
        }

        [Fact]
        public void ImprimeConLaPlantillaDeMedicinaParaLaDependencia009()
        {
            var form = Ejecuta(4, "009", Entrada1);

            DataRow fila = TablaImpresion().Rows[0];
            Assert.Equal("La Secretaría Escolar", fila["el_secretario"]);
            Assert.Equal("PÉREZ GIL MARIO", fila["nombre_secretario"]);
            Assert.Equal("Número de Acta: 7", fila["numero_de_acta"]);
            // The parcial columns hold empty strings rather than NULL, since a DBNull value would
            // not equal "".
            for (int i = 1; i <= 6; i++)
                Assert.Equal("", fila["parcial" + i]);
            Assert.EndsWith("Impresion_ActasFinales_MEDICINA.rpt", ReporteMostrado(form).FileName);
            form.Close();
        }

        [Fact]
        public void UsaEtiquetasCortasDePeriodoParaLaDependencia019()
        {
            var form = Ejecuta(4, "019", Entrada1);

            DataRow fila = TablaImpresion().Rows[0];
            // The input is the same as in the 001 run, but dependency 019 gets the short period
            // labels and a numero_de_acta.
            Assert.Equal("AGO-DIC", fila["desc_larga_ciclo"]);
            Assert.Equal("2013-2014", fila["desc_corta_ciclo"]);
            Assert.Equal("Correspondiente al Periodo Agosto-Diciembre 2013", fila["descripcion_ciclo_acta_final"]);
            Assert.Equal("Número de Acta: 7", fila["numero_de_acta"]);
            form.Close();
        }

        [Fact]
        public void ElExamenDeTituloLlevaElHorarioDelProfesor()
        {
            var form = Ejecuta(3, "001", "3456-01-5678-000-17/10/2013-9");

            DataRow fila = TablaImpresion().Rows[0];
            Assert.Equal("LISTA DE CALIFICACIONES DE EXAMEN DE TÍTULO", fila["desc_tipo_examen"]);
            Assert.Equal("grupo 01, impartido los días Lun, Mié y Vie de 07:00-09:00 aula A1", fila["fecha_horario"]);
            form.Close();
        }

        [Fact]
        public void UnGrupoSinCalificacionesAvisaYCierra()
        {
            var form = Ejecuta(4, "001", "1234-03-5678-000-15/10/2013-7");

            // The form closes itself after the one message, so Ejecuta returns on IsDisposed, and
            // the print table is left with no rows.
            Assert.True(form.IsDisposed);
            Assert.StartsWith("No hay datos que mostrar.", Assert.Single(mensajes));
            Assert.Equal(0, TablaImpresion().Rows.Count);
        }

        [Fact]
        public void CalificacionesEnLetrasYEstatus()
        {
            // The form is built but never shown: only the constructor runs before the private
            // methods are called through reflection.
            var form = new FormImprimirActasFinales_ExamenesAlumnos(servidor.CadenaConexion, 4, "2013-2014", "S1", 10, "001", Entrada1);
            Func<string, string, string> llama = (metodo, valor) => (string)typeof(FormImprimirActasFinales_ExamenesAlumnos)
                .GetMethod(metodo, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { valor });

            // " 6 " shows that blanks are ignored and that a whole grade is spelled with .CERO; an
            // empty grade stays empty.
            Assert.Equal(new[] { "SIN DERECHO", "NO APROBÓ", "ACREDITADO", "SEIS.CERO", "" },
                         new[] { "SD", "NA", "AC", " 6 ", "" }.Select(c => llama("calificacionEnLetras", c)));
            // In these cases 6 is the lowest passing grade and 5.9 fails, while an unknown code
            // such as X gives an empty status.
            Assert.Equal(new[] { "No aprobado", "No aprobado", "Aprobado", "Aprobado", "No aprobado", "" },
                         new[] { "SD", "NA", "AC", "6", "5.9", "X" }.Select(c => llama("estatusMateria", c)));
            form.Dispose();
        }
    }
}
