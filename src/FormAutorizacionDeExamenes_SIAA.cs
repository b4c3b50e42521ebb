/*
 * Reads, for one exam of one subject, group and professor, the students who have an exam record
 * into the public MATERIAS list. The constructor only keeps the connection string. revisaGrupo
 * runs one parameterized query that joins exam records with students, subjects and professors,
 * filters by seven keys and orders by student name, then turns each row into a Materia. MATERIAS
 * is emptied at the start of every call, so callers read it after revisaGrupo returns, and a
 * second call replaces the first group's rows.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace AutorizacionDeExamenes_SIAA
{
    /// <summary>
    /// Forma de autorización de exámenes del sistema, aquí sólo con lo que usa la impresión de actas
    /// finales: la revisión de un grupo.
    /// </summary>
    public class FormAutorizacionDeExamenes_SIAA : Form
    {
        /// <summary>
        /// A value type stored boxed in the ArrayList, so readers must cast each item back to
        /// Materia, and changing that cast copy leaves the stored item unchanged.
        /// </summary>
        public struct Materia
        {
            public string clave_unica;
            public string nombre_alumno;
            public string calificacion;
            public string fecha_acta;
            public string no_recibo;
            public string clave_habitat;
            public string nombre;
            public decimal rpe_profesor;
            public string abreviatura;
            public string nombre_profesor;
        };

        public ArrayList MATERIAS = new ArrayList();

        string CADENA_CONEXION = "";

        public FormAutorizacionDeExamenes_SIAA(string cadena_conexion)
        {
            CADENA_CONEXION = cadena_conexion;
        }

        /// <summary>
        /// Llena MATERIAS con los alumnos inscritos al examen de la materia, grupo y profesor, por
        /// nombre. La calificación y la fecha del acta (día/mes/año) quedan en "" cuando no hay.
        /// </summary>
        public void revisaGrupo(decimal clave_tipo_examen, string clave_ciclo_escolar, string periodo, decimal mes, decimal clave_materia, string clave_grupo, decimal rpe_profesor)
        {
            // The list is cleared before the query, so if Fill throws it is left empty rather than
            // holding the previous group.
            MATERIAS.Clear();

            SqlDataAdapter da = new SqlDataAdapter(
                "SELECT a.clave_unica, a.nombre AS nombre_alumno, e.calificacion, e.fecha_acta, e.no_recibo, m.clave_habitat, m.nombre AS nombre_materia, " +
                "p.rpe, p.abreviatura, p.nombre AS nombre_profesor " +
                "FROM ExamenesAlumnos e " +
                "INNER JOIN Alumnos a ON a.clave_unica = e.clave_unica " +
                "INNER JOIN Materias m ON m.clave_materia = e.clave_materia " +
                "INNER JOIN Profesores p ON p.rpe = e.rpe_profesor " +
                "WHERE e.clave_tipo_examen = @clave_tipo_examen AND e.clave_ciclo_escolar = @clave_ciclo_escolar AND e.periodo = @periodo " +
                "AND e.mes = @mes AND e.clave_materia = @clave_materia AND e.clave_grupo = @clave_grupo AND e.rpe_profesor = @rpe_profesor " +
                "ORDER BY a.nombre", CADENA_CONEXION);
            da.SelectCommand.Parameters.Add("@clave_tipo_examen", SqlDbType.Decimal).Value = clave_tipo_examen;
            da.SelectCommand.Parameters.Add("@clave_ciclo_escolar", SqlDbType.NVarChar).Value = clave_ciclo_escolar;
            da.SelectCommand.Parameters.Add("@periodo", SqlDbType.NVarChar).Value = periodo;
            da.SelectCommand.Parameters.Add("@mes", SqlDbType.Decimal).Value = mes;
            da.SelectCommand.Parameters.Add("@clave_materia", SqlDbType.Decimal).Value = clave_materia;
            da.SelectCommand.Parameters.Add("@clave_grupo", SqlDbType.NVarChar).Value = clave_grupo;
            da.SelectCommand.Parameters.Add("@rpe_profesor", SqlDbType.Decimal).Value = rpe_profesor;

            DataTable alumnos = new DataTable();
            // The adapter was given a connection string, so it makes its own connection, and Fill
            // opens and closes it.
            da.Fill(alumnos);

            foreach (DataRow r in alumnos.Rows)
            {
                Materia mat;
                mat.clave_unica = r["clave_unica"].ToString();
                mat.nombre_alumno = r["nombre_alumno"].ToString();
                // A NULL grade becomes "" because DBNull prints as empty, and Trim drops
                // surrounding blanks, so " 8 " is stored as "8".
                mat.calificacion = r["calificacion"].ToString().Trim();
                // In the format, "/" stands for the culture's date separator, so 15 October 2013
                // gives "15/10/2013" only under a culture whose separator is "/".
                mat.fecha_acta = (r["fecha_acta"] == DBNull.Value) ? "" : ((DateTime)r["fecha_acta"]).ToString("dd/MM/yyyy");
                mat.no_recibo = r["no_recibo"].ToString();
                mat.clave_habitat = r["clave_habitat"].ToString();
                mat.nombre = r["nombre_materia"].ToString();
                // The inner join on p.rpe = e.rpe_profesor keeps this column from being NULL,
                // which matters because Convert.ToDecimal throws on DBNull.
                mat.rpe_profesor = Convert.ToDecimal(r["rpe"]);
                mat.abreviatura = r["abreviatura"].ToString();
                mat.nombre_profesor = r["nombre_profesor"].ToString();
                MATERIAS.Add(mat);
            }
        }
    }
}
