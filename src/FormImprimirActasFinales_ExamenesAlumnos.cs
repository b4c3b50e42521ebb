/*
 * Builds final exam records (actas) for one or more subject groups and shows them in a Crystal
 * Reports viewer. The constructor receives the connection string, exam type, school cycle, period,
 * month, dependency code and a space-separated list of groups. On load, a one-shot timer fills a
 * print table, and a second one-shot timer loads the report into the viewer. For each listed
 * group, the students come from FormAutorizacionDeExamenes_SIAA, and calculaInfo fills the form's
 * shared text fields from the first student and the cycle data.
 * insertaRegistroEnTablaParaActaFinal then writes one row per graded student carrying those
 * fields.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;


namespace ImprimirActasFinales_ExamenesAlumnos
{
    public class FormImprimirActasFinales_ExamenesAlumnos : Form
    {
        #region declaracions

        /// <summary>
        /// One student of a group as copied from the authorization form's Materia entries. The
        /// first five fields vary per student. The rest are the same for every student of a group,
        /// and calculaInfo reads them from the first element.
        /// </summary>
        struct AlumnosPorGrupo
        {
            public string clave_unica;
            public string nombre_alumno;
            public string calificacion;
            /// <summary>
            /// Filled through convierteFecha, so an empty source date becomes DateTime(0).
            /// </summary>
            public DateTime fecha_acta;
            public string no_recibo;

            public string clave_habitat;
            public decimal rpe_profesor;
            public string abreviatura;
            public string nombre_profesor;
            public string nombre_materia;
            public decimal clave_materia;
            public string clave_grupo;
        };

        /// <summary>
        /// The first seven of these fields are set once by the constructor. Most of the others are
        /// report texts that obtenInfoFijaReporte sets once per run, or that calculaInfo rewrites
        /// for each group before its rows are inserted.
        /// </summary>
        string CADENA_CONEXION = "";
        string LISTA = "";
        string CLAVE_CICLO_ESCOLAR = "";
        string PERIODO = "";
        decimal MES = 0;
        decimal CLAVE_TIPO_EXAMEN = 0;
        string DESC_TIPO_EXAMEN = "";
        string TIPO_EXA_ACTA_FINAL = "";
        string DESC_LARGA_CICLO = "";
        string DESC_CORTA_CICLO = "";
        string NOMBRE_SECRETARIO = "";
        string EL_SECRETARIO = "";
        string DESCRIPCION_CICLO_ACTA_FINAL = "";
        /// <summary>
        /// Only calculaInfo assigns this, and only for exam type 3. Since the exam type never
        /// changes after construction, it stays empty for every other type.
        /// </summary>
        string FECHA_HORARIO = "";
        string ID_DEPENDENCIA = "";
        /// <summary>
        /// Reset from the list entry for each group, then given its printed prefix (or emptied) by
        /// calculaInfo.
        /// </summary>
        string NUMERO_DE_ACTA = "";
        string FECHA_ACTA = "";
        string DESCRIPCION_EFECTUADO = "";
        string DESCRIPCION_MATERIA = "";

        string NOMBRE_PROFESOR = "";

        private System.ComponentModel.IContainer components = null;

        #endregion

        /// <summary>
        /// Stores the parameters before InitializeComponent. cambiaCadenaConexion must run after
        /// it, because the table adapters it points at the given connection string are only created
        /// there.
        /// </summary>
        public FormImprimirActasFinales_ExamenesAlumnos(string cadena_conexion,decimal clave_tipo_examen, string clave_ciclo_escolar, string periodo, decimal mes, string id_dependencia, string lista)
        {
            CADENA_CONEXION = cadena_conexion;
            CLAVE_TIPO_EXAMEN = clave_tipo_examen;
            CLAVE_CICLO_ESCOLAR = clave_ciclo_escolar;
            PERIODO = periodo;
            MES = mes;
            ID_DEPENDENCIA = id_dependencia;
            LISTA = lista;
 
            InitializeComponent();
            cambiaCadenaConexion(CADENA_CONEXION);
        }

        /// <summary>
        /// Every database read and write in this form goes through one of these three adapters,
        /// except consultaDatos, which uses CADENA_CONEXION directly.
        /// </summary>
        private void cambiaCadenaConexion(string cadena_conexion)
        {
            //ASIGNA CADENA CONEXION A ADAPTADORES
            Impresion_ActasDeCalificacionesFinalesTableAdapter.Connection.ConnectionString = cadena_conexion;
            horariosTableAdapter.Connection.ConnectionString = cadena_conexion;
            autoridadesTableAdapter.Connection.ConnectionString = cadena_conexion;
        }

        /// <summary>
        /// Gives the hidden viewer the same location and size as pictureBoxEspera, so it takes the
        /// wait picture's place once shown. The heavy work runs in a timer tick rather than here,
        /// so Load can return and the form can be displayed first.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            crystalReportViewerReporte.Visible = false;
            crystalReportViewerReporte.Location = new Point(12, 61);
            crystalReportViewerReporte.Size = new Size(890, 691);

            timerCargaInforme.Start();
        }

        /// <summary>
        /// Stopping first makes this handler run only once.
        /// </summary>
        private void timerCargaInforme_Tick(object sender, EventArgs e)
        {
            timerCargaInforme.Stop();

            //SACA INFORMACION DE LISTA DE ALUMNOS Y LA PONE EN TABLA PARA IMPRESION
            llenaTablaParaReporteActasFinales();

            ///// INICIA PROCEDIMIENTO NORMAL.
            if (Impresion_ActasDeCalificacionesFinalesTableAdapter.GetData().Rows.Count > 0)
            {
                // Reached only when the print table, read back with GetData after the inserts, has
                // rows. Fill then loads those rows into escolarDataSet, and the second timer shows
                // the report.
                Impresion_ActasDeCalificacionesFinalesTableAdapter.Fill(this.escolarDataSet.Impresion_ActasDeCalificacionesFinales);

                timerMuestraReporte.Start();
            }
            else
            {
                // Shown when no student in any listed group had a grade, since only graded
                // students are inserted.
                MessageBox.Show("No hay datos que mostrar.\r\nLos alumnos de este grupo no tienen calificaciones capturadas.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Close();
            }
        }

        /// <summary>
        /// Also one-shot. The wait picture is hidden whether or not loading succeeds. On an
        /// exception, only the message appears and the viewer stays hidden.
        /// </summary>
        private void timerMuestraReporte_Tick(object sender, EventArgs e)
        {
            timerMuestraReporte.Stop();

            crystalReportViewerReporte.Visible = false;
            crystalReportViewerReporte.Zoom(75);

            ReportDocument cryRpt = null;

            try
            {
                // Loads the report through CrystalHelper from the current working directory,
                // choosing it by dependency code and passing the connection string.
                cryRpt = CrystalHelper.CargarReporte(System.IO.Directory.GetCurrentDirectory(), ID_DEPENDENCIA, CADENA_CONEXION);


                crystalReportViewerReporte.ReportSource = cryRpt;
                crystalReportViewerReporte.Refresh();

                crystalReportViewerReporte.Visible = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error al cargar el reporte:\r\n" + ex.Message);
            }


            pictureBoxEspera.Visible = false;

        }

        /// <summary>
        /// Entry point of the data step. It runs LimpiaTabla once, sets the fixed report texts,
        /// then handles each space-separated list entry in order. For each entry it loads the
        /// students, computes the group texts and inserts the graded students. An entry such as
        /// "5-01-100-000--12" gives subject 5, group "01", teacher 100, schedule group "000"
        /// (turned into "%"), an empty date and acta "12". A non-numeric subject or teacher field
        /// makes Convert.ToInt32 throw FormatException.
        /// </summary>
        private void llenaTablaParaReporteActasFinales()
        {
            // Row counter shared by all groups through ref, so ids keep increasing across the
            // whole list.
            int id = 1;
            Impresion_ActasDeCalificacionesFinalesTableAdapter.LimpiaTabla();

            //      clave_materia[0]    clave_grupo[1]    clave_profesor[2]    grupo_horario[3]    fecha_acta[4]    numero_acta[5]
            string[] clave_materias_grupos = LISTA.Split(' ');


            // Runs before the loop because its texts (exam type, cycle, signing authority) are the
            // same for every group.
            obtenInfoFijaReporte();

            for(int i=0; i<clave_materias_grupos.Length; i++)
            {
                string[] materia_grupo_a_imprimir = clave_materias_grupos[i].Split('-');

                decimal clave_materia = Convert.ToInt32(materia_grupo_a_imprimir[0]);
                string clave_grupo = materia_grupo_a_imprimir[1];
                decimal clave_profesor = Convert.ToInt32(materia_grupo_a_imprimir[2]);
                string grupo_horario = materia_grupo_a_imprimir[3];
                string fecha_acta = materia_grupo_a_imprimir[4];
                string numero_acta = materia_grupo_a_imprimir[5];

                // An empty or "000" schedule group is replaced by "%". That value is what
                // calculaInfo hands to obtenHorario as the group for the horarios query.
                if (grupo_horario == "" || grupo_horario == "000")
                    grupo_horario = "%";

                ArrayList alus_gpo = new ArrayList();
                creaListaDeAlumnosPorGrupo(ref alus_gpo, clave_materia, clave_grupo, clave_profesor);

                // Both must be set before calculaInfo, which reads them to build
                // DESCRIPCION_EFECTUADO and the prefixed acta number.
                NUMERO_DE_ACTA = numero_acta;
                FECHA_ACTA = fecha_acta;

                calculaInfo(alus_gpo, grupo_horario);

                // Must follow calculaInfo, since each inserted row carries the shared fields it
                // just set.
                insertaRegistroEnTablaParaActaFinal(ref id, alus_gpo);
            }
        }

        /// <summary>
        /// The second parameter receives the schedule group from the list, not the group key. With
        /// an empty student list nothing is assigned, so the fields keep the previous group's
        /// values; no rows are inserted for that group either.
        /// </summary>
        private void calculaInfo(ArrayList alus_gpo, string clave_grupo)
        {
            if (alus_gpo.Count > 0)
            {
                // Counts only students with a non-empty grade, matching the rows that get
                // inserted.
                int cuantos = revisaCuantosTienenCalificacion(alus_gpo);

                // The first student supplies the teacher name, subject name, habitat key and
                // teacher key for the whole group. A non-empty abbreviation is appended after a
                // comma.
                AlumnosPorGrupo primer_alumno = (AlumnosPorGrupo)alus_gpo[0];
                NOMBRE_PROFESOR = primer_alumno.abreviatura != ""
                                        ? primer_alumno.nombre_profesor + ", " + primer_alumno.abreviatura
                                        : primer_alumno.nombre_profesor;

                // Same mapping as DESC_LARGA_CICLO. S1, IV and AN use the cycle's first year, and
                // S2 and VE its second. For example, "2013-2014" with S1 gives "AGO / DIC 2013",
                // and with S2 gives "ENE / JUN 2014". Dependencies 019 and 020 get short forms
                // without a year, and an unknown period gives "". The cycle key must contain a '-'
                // or the [1] index throws.
                string desc_larga_ciclo = (PERIODO == "S1")
                                    ? (ID_DEPENDENCIA != "020" && ID_DEPENDENCIA != "019") ? "AGO / DIC " + CLAVE_CICLO_ESCOLAR.Split('-')[0] : "AGO-DIC"
                                    : (PERIODO == "IV")
                                                ? (ID_DEPENDENCIA != "020" && ID_DEPENDENCIA != "019") ? "INVIERNO " + CLAVE_CICLO_ESCOLAR.Split('-')[0]     : "INV"
                                                : (PERIODO == "AN")
                                                        ? (ID_DEPENDENCIA != "020" && ID_DEPENDENCIA != "019") ? "AÑO " + CLAVE_CICLO_ESCOLAR.Split('-')[0] : "AÑO"
                                                        : (PERIODO == "S2")
                                                                        ? (ID_DEPENDENCIA != "020" && ID_DEPENDENCIA != "019") ? "ENE / JUN " + CLAVE_CICLO_ESCOLAR.Split('-')[1] : "ENE-JUN"
                                                                        : (PERIODO == "VE")
                                                                                    ? (ID_DEPENDENCIA != "020" && ID_DEPENDENCIA != "019") ? "VERANO " + CLAVE_CICLO_ESCOLAR.Split('-')[1] : "VER"
                                                                                                                                                            : "";

                ///- DESCRIPCION CICLO ACTA FINAL
                string desc_semestre;

                if (ID_DEPENDENCIA == "019" || ID_DEPENDENCIA == "020")//si dsistemas usamos la siguiente medida
                {
                    // Picks the year the same way as above: the first year for S1, IV and AN,
                    // otherwise the second.
                    string ciclo_ = (PERIODO == "S1" || PERIODO == "IV" || PERIODO == "AN") 
                                                            ? CLAVE_CICLO_ESCOLAR.Split('-')[0]
                                                            : CLAVE_CICLO_ESCOLAR.Split('-')[1];
                    // With the short forms, the first word is the whole label. For example,
                    // "AGO-DIC" becomes "Agosto-Diciembre", and the year is then appended after a
                    // space.
                    desc_semestre = "Correspondiente al Periodo " + desc_larga_ciclo.Split(' ')[0]
                                                                            .Replace("AGO", "Agosto")
                                                                            .Replace("DIC", "Diciembre")
                                                                            .Replace("ENE", "Enero")
                                                                            .Replace("JUN", "Junio")
                                                                            .Replace("VERANO","Verano")
                                                                            .Replace("INVIERNO","Invierno")
                                                                            .Replace("AÑO", "Año")
                                                                            + " " + ciclo_;
                }
                else
                {
                    // Long forms split on spaces. "AGO / DIC 2013" gives "AGO" as word 0 and "DIC"
                    // as word 2. The result reads "Correspondiente al semestre: Agosto / Diciembre
                    // del ciclo escolar: 2013-2014". Labels without '/' use only the first word.
                    string desc_semestre2 =  desc_larga_ciclo.Contains("/") ? " / " + desc_larga_ciclo.Split(' ')[2].Replace("DIC", "Diciembre").Replace("JUN","Junio") : "";
                    desc_semestre = "Correspondiente al semestre: " + desc_larga_ciclo.Split(' ')[0]
                                                                            .Replace("AGO", "Agosto")
                                                                            .Replace("DIC", "Diciembre")
                                                                            .Replace("ENE", "Enero")
                                                                            .Replace("JUN", "Junio")
                                                                            .Replace("VERANO", "Verano")
                                                                            .Replace("INVIERNO", "Invierno")
                                                                            .Replace("AÑO", "Año")
                                                                            + desc_semestre2
                                                                            + " del ciclo escolar: " + CLAVE_CICLO_ESCOLAR;
                }

                DESCRIPCION_CICLO_ACTA_FINAL = desc_semestre;

                // One graded student reads "un alumno"; any other count reads like "16 alumnos",
                // including "0 alumnos".
                string algunos = ( cuantos == 1 ) ? "un alumno" : cuantos.ToString() + " alumnos";
                //Efectuado el día 15 de octubre de 2013, a 16 alumnos en la materia de METODOS Y TECNICAS DE TRAB.UNIV. (CSA6111)
                DESCRIPCION_EFECTUADO = (FECHA_ACTA != "") ? "Efectuado el día " + DateTime.Parse(FECHA_ACTA).ToLongDateString() + ", a " + algunos + " en la materia de" : "Efectuado a " + algunos + " en la materia de";
                DESCRIPCION_MATERIA = primer_alumno.nombre_materia + " (" + primer_alumno.clave_habitat + ")";


                if (CLAVE_TIPO_EXAMEN == 3)//exaen de titulo
                {
                    // clave_grupo goes in by ref. When schedule rows exist, obtenHorario replaces
                    // it with the group key of the first row, which is the key printed in the next
                    // line.
                    FECHA_HORARIO = obtenHorario(primer_alumno.rpe_profesor, primer_alumno.clave_materia, ref clave_grupo).Trim();

                    if (FECHA_HORARIO != "")
                        FECHA_HORARIO = "grupo " + clave_grupo + ", impartido " + FECHA_HORARIO;
                }

                // Safe to prefix here, because the loop resets NUMERO_DE_ACTA from the list before
                // each call, so the prefix is never doubled. Dependencies other than 019 and 009
                // get an empty value.
                NUMERO_DE_ACTA = (ID_DEPENDENCIA == "019" || ID_DEPENDENCIA == "009") ? "Número de Acta: " + NUMERO_DE_ACTA : "";
            }

        }

        #region alumnos

        /// <summary>
        /// Runs the authorization form's revisaGrupo for this exam type, cycle, period, month,
        /// subject, group and teacher, then copies each entry of its MATERIAS list into an
        /// AlumnosPorGrupo. The subject and group keys come from the parameters, not from the
        /// entries. The helper form is disposed once copying is done.
        /// </summary>
        private void creaListaDeAlumnosPorGrupo(ref ArrayList alus_gpo, decimal clave_materia, string clave_grupo, decimal rpe_profesor)
        {
            AutorizacionDeExamenes_SIAA.FormAutorizacionDeExamenes_SIAA aut = new AutorizacionDeExamenes_SIAA.FormAutorizacionDeExamenes_SIAA(CADENA_CONEXION);
            aut.revisaGrupo(CLAVE_TIPO_EXAMEN, CLAVE_CICLO_ESCOLAR, PERIODO, MES, clave_materia, clave_grupo, rpe_profesor);

            for (int i = 0; i < aut.MATERIAS.Count; i++)
            {
                AutorizacionDeExamenes_SIAA.FormAutorizacionDeExamenes_SIAA.Materia mat = (AutorizacionDeExamenes_SIAA.FormAutorizacionDeExamenes_SIAA.Materia)aut.MATERIAS[i];

                AlumnosPorGrupo alu;
                alu.clave_unica = mat.clave_unica;
                alu.nombre_alumno = mat.nombre_alumno;
                alu.calificacion = mat.calificacion;
                alu.fecha_acta = convierteFecha(mat.fecha_acta);
                alu.no_recibo = mat.no_recibo;
                alu.clave_habitat = mat.clave_habitat;
                alu.rpe_profesor = mat.rpe_profesor;
                alu.abreviatura = mat.abreviatura;
                alu.nombre_profesor = mat.nombre_profesor;
                alu.nombre_materia = mat.nombre;
                alu.clave_materia = clave_materia;
                alu.clave_grupo = clave_grupo;
                alus_gpo.Add(alu);
            }

            aut.Dispose();
            aut = null;
        }

        /// <summary>
        /// Builds students from a DataTable with clave_unica, nombre_alumno, calificacion and
        /// fecha_acta columns. Only those four fields are set, and a null table adds nothing.
        /// </summary>
        private void cargaCalificacionAlumnos(DataTable lista_alus, ref ArrayList alus_gpo)
        {
            if (lista_alus != null)
            {
                for (int i = 0; i < lista_alus.Rows.Count; i++)
                {
                    AlumnosPorGrupo alu = new AlumnosPorGrupo();
                    alu.clave_unica = lista_alus.Rows[i]["clave_unica"].ToString();
                    alu.nombre_alumno = lista_alus.Rows[i]["nombre_alumno"].ToString();
                    alu.calificacion = lista_alus.Rows[i]["calificacion"].ToString();
                    alu.fecha_acta = convierteFecha(lista_alus.Rows[i]["fecha_acta"].ToString());
                    alus_gpo.Add(alu);
                }
            }
        }

        /// <summary>
        /// Expects day, month and year as the first three parts when split on ' ' and '/', so a
        /// trailing time part is ignored. An empty string gives DateTime(0), the minimum date, and
        /// fewer than three parts throws.
        /// </summary>
        private DateTime convierteFecha(string fecha)
        {
            if (fecha == "")
                return new DateTime(0);

            string[] d_f = fecha.Split(' ', '/');
            int dia = Convert.ToInt32(d_f[0]);
            int mes = Convert.ToInt32(d_f[1]);
            int anyo = Convert.ToInt32(d_f[2]);

            return new DateTime(anyo, mes, dia);
        }

        /// <summary>
        /// Returns "" for a blank date; otherwise "El " plus the long date in the current culture,
        /// followed by three spaces.
        /// </summary>
        private string obtenFecha(string fecha_acta)
        {
            if (fecha_acta.Trim() == "")
                return "";
            else
                return "El " + DateTime.Parse(fecha_acta).ToLongDateString() + "   ";
        }

        #endregion

        #region horarios
        /// <summary>
        /// SqlDataAdapter.Fill opens and closes the connection itself, appending the query results
        /// to the given table.
        /// </summary>
        private void consultaDatos(ref DataTable consulta, string txt_consulta)
        {
            SqlDataAdapter da = new SqlDataAdapter(txt_consulta, CADENA_CONEXION);
            da.Fill(consulta);
        }

        /// <summary>
        /// Expects the six per-day block lists from armaHorarioGpos. Each non-empty block is merged
        /// with identical blocks on later days, which are blanked so they are not reported twice;
        /// this alters the lists passed in. Blocks "07~09~B2" on days 0 and 2 give "los días Lun y
        /// Mié de 07:00-09:00 aula B2". Segments are joined with '*' and then turned into a list
        /// ending in " y ".
        /// </summary>
        private string armaDescripcion(ArrayList ldiasGpos)
        {
            string resultado = "";

            for (int i = 0; i < 6; i++)
            {
                ArrayList diasGpos = (ArrayList)ldiasGpos[i];

                for (int ii = 0; ii < diasGpos.Count; ii++)
                {
                    if (diasGpos[ii].ToString() != "")
                    {
                        // Day indexes are collected as digits, so dias "02" means the first and
                        // third day slots.
                        string dias = i.ToString();

                        for (int j = i + 1; j < 6; j++)
                        {
                            ArrayList comparaDiasGpos = (ArrayList)ldiasGpos[j];

                            for (int jj = 0; jj < comparaDiasGpos.Count; jj++)
                            {
                                if (diasGpos[ii].ToString() == comparaDiasGpos[jj].ToString())
                                {
                                    dias += j.ToString();
                                    comparaDiasGpos[jj] = "";
                                    ldiasGpos[j] = comparaDiasGpos;
                                }
                            }
                        }

                        string[] tmpHorario = diasGpos[ii].ToString().Split('~');
                        // Block format is start~end~room, with hours as the two-digit strings from
                        // armaHorarioGpos.
                        resultado += obtenDescDias(dias) + " de " + tmpHorario[0] + ":00-" + tmpHorario[1] + ":00 aula " + tmpHorario[2] + "*";
                    }
                }
            }

            // Example: "A*B*C*" is trimmed to "A*B*C", the last '*' becomes " y " and the others
            // ", ", giving "A, B y C". A single segment has no '*' and is returned as is.
            resultado = resultado.TrimEnd('*');
            int index = resultado.LastIndexOf('*');

            if (index >= 0)
            {
                return resultado.Substring(0,index).Replace("*", ", ") + " y " + resultado.Substring(index+1);


            }
            else
                return resultado;
        }

        /// <summary>
        /// Turns a string of day digits 0–5 into Spanish day abbreviations. "0" gives "el día Lun",
        /// "02" gives "los días Lun y Mié", and "024" gives "los días Lun, Mié y Vie". Each
        /// separator depends on how many digits remain after the current one.
        /// </summary>
        private string obtenDescDias(string dias)
        {
            string tmpDescDias = "";

            string s_tmp_txt_ = (dias.Length == 1) ? "el día" : "los días";

            for (int i = 0; i < dias.Length; i++)
            {
                string s_tmp_coma_ = (i + 2 < dias.Length) ? ", " : (i + 2 == dias.Length) ? " y " : "";

                tmpDescDias += dias[i].ToString().Replace("0", "Lun")
                                                .Replace("1", "Mar")
                                                .Replace("2", "Mié")
                                                .Replace("3", "Jue")
                                                .Replace("4", "Vie")
                                                .Replace("5", "Sáb") 
                                                + s_tmp_coma_;
            }

            return s_tmp_txt_ + " " +  tmpDescDias;
        }

        /// <summary>
        /// For each day, turns the sorted single-hour entries "HH~room" into blocks
        /// "start~end~room". Consecutive hours in the same room are merged, and the end is the last
        /// hour plus one. For example, "07~B2", "08~B2", "10~B2" give "07~09~B2" and "10~11~B2".
        /// </summary>
        private void armaHorarioGpos(ArrayList ldias, ref ArrayList ldiasGpos)
        {
            ArrayList huecosGpos = new ArrayList();

            for (int i = 0; i < 6; i++)
            {
                ArrayList horario = (ArrayList)ldias[i];

                if (horario.Count > 0)
                {
                    // String sorting orders hours correctly only because armaHorario pads them to
                    // two digits.
                    horario.Sort();

                    string hora_inicio = "";
                    string salon = "";
                    int hora_act = 0;

                    for (int j = 0; j < horario.Count; j++)
                    {
                        string[] tmp_horas_gpos = horario[j].ToString().Split('~');

                        if (hora_inicio == "")
                        {
                            hora_inicio = tmp_horas_gpos[0];
                            salon = tmp_horas_gpos[1];
                            hora_act = Convert.ToInt32(tmp_horas_gpos[0]);
                        }
                        else
                        {
                            // A block continues only when the room matches and the hour is exactly
                            // one more than the last one seen. A gap or a room change closes the
                            // current block.
                            if (salon == tmp_horas_gpos[1] && hora_act + 1 == Convert.ToInt32(tmp_horas_gpos[0]))
                                hora_act = Convert.ToInt32(tmp_horas_gpos[0]);
                            else
                            {
                                huecosGpos = (ArrayList)ldiasGpos[i];
                                huecosGpos.Add(hora_inicio + "~" + (hora_act + 1).ToString().PadLeft(2, '0') + "~" + salon);
                                ldiasGpos[i] = huecosGpos;

                                hora_inicio = tmp_horas_gpos[0];
                                salon = tmp_horas_gpos[1];
                                hora_act = Convert.ToInt32(tmp_horas_gpos[0]);
                            }
                        }
                    }

                    // Closes the block still open after the last entry of the day.
                    huecosGpos = (ArrayList)ldiasGpos[i];
                    huecosGpos.Add(hora_inicio + "~" + (hora_act + 1).ToString().PadLeft(2, '0') + "~" + salon);
                    ldiasGpos[i] = huecosGpos;
                }
            }
        }

        /// <summary>
        /// Adds one "HH~room" entry per hour from inicio up to termino - 1, for every day digit in
        /// dias. Digit 1 maps to slot 0, so only digits 1–6 fit the six slots. For example, "13"
        /// with 7 to 9 in "B2" adds "07~B2" and "08~B2" to slots 0 and 2.
        /// </summary>
        private void armaHorario(ref ArrayList ldias, string dias, int inicio, int termino, string salon)
        {
            dias = dias.Trim();

            for (int i = 0; i < dias.Length; i++)
            {
                int dia = Convert.ToInt32(dias[i].ToString()) - 1;

                for (int j = inicio; j < termino; j++)
                {
                    ArrayList diaH = (ArrayList)ldias[dia];
                    diaH.Add(j.ToString().PadLeft(2, '0') + "~" + salon);
                    ldias[dia] = diaH;
                }
            }
        }

        /// <summary>
        /// Both lists must hold exactly six slots, since the schedule methods index them directly
        /// and loop from 0 to 5.
        /// </summary>
        private void creaListasHorario(ref ArrayList ldias, ref ArrayList ldiasGpos)
        {
            for (int i = 0; i < 6; i++)
            {
                ArrayList dia = new ArrayList();
                ldias.Add(dia);

                ArrayList diaGpos = new ArrayList();
                ldiasGpos.Add(diaGpos);
            }
        }

        /// <summary>
        /// Builds the schedule sentence for one teacher, subject and group in the current cycle and
        /// period, or returns "" when the query finds no rows. Only the leading rows sharing the
        /// first row's group key are used, because the loop stops at the first row with a different
        /// key. The hours pass through decimal to int, so a fractional hour such as 7.5 is
        /// truncated to 7.
        /// </summary>
        private string obtenHorario(decimal rpe_profesor, decimal clave_materia, ref string clave_grupo)
        {
            DataTable consultaGrupos = new DataTable();

            ArrayList ldias = new ArrayList();
            ArrayList ldiasGpos = new ArrayList();
            creaListasHorario(ref ldias, ref ldiasGpos);

            consultaGrupos = horariosTableAdapter.GetData(rpe_profesor, clave_materia, clave_grupo, CLAVE_CICLO_ESCOLAR, PERIODO);


            if (consultaGrupos.Rows.Count > 0)
            {
                clave_grupo = consultaGrupos.Rows[0]["clave_grupo"].ToString();

                for (int j = 0; j < consultaGrupos.Rows.Count; j++)
                {
                    if (clave_grupo != consultaGrupos.Rows[j]["clave_grupo"].ToString())
                    {
                        break;
                    }

                    armaHorario(ref ldias, consultaGrupos.Rows[j]["dias"].ToString(),
                       (int)Convert.ToDecimal(consultaGrupos.Rows[j]["hora_inicio"].ToString()),
                       (int)Convert.ToDecimal(consultaGrupos.Rows[j]["hora_final"].ToString()),
                       consultaGrupos.Rows[j]["clave_salon"].ToString());
                }

                armaHorarioGpos(ldias, ref ldiasGpos);

               return armaDescripcion(ldiasGpos);
            }
            else
                return "";
        }

        /// <summary>
        /// SD, NP, NA and AC are spelled out. Numbers are written as integer part "." decimal part, so
        /// "8.5" gives "OCHO.CINCO" and "8" gives "OCHO.CERO". "10" gives "DIEZ" with no decimal
        /// part.
        /// </summary>
        private string calificacionEnLetras(string numero)
        {
            if (numero != null)
            {
                numero = numero.Trim();
                if (numero != "")
                {
                    if (numero == "SD")
                        return "SIN DERECHO";

                    if (numero == "NP")
                        return "NO PRESENTÓ";

                    if (numero == "NA")
                        return "NO APROBÓ";

                    if (numero == "AC")
                        return "ACREDITADO";

                    string enteros = numero.Split('.')[0];
                    string decimales = (numero.Contains(".")) ? numero.Split('.')[1] : "0";

                    // Any grade text other than the four codes must be numeric with at most one
                    // '.'. Otherwise Convert.ToInt32 throws FormatException.
                    string calif_enteros = numeroEnLetra(Convert.ToInt32(enteros));
                    string calif_decimal = calif_enteros == "DIEZ" ? "" : "." + numeroEnLetra(Convert.ToInt32(decimales));

                    return calif_enteros + calif_decimal;
                }
            }

            return "";
        }

        /// <summary>
        /// Covers only 0 to 10; any other value gives "".
        /// </summary>
        private string numeroEnLetra(int numero)
        {
            if (numero == 0)
                return "CERO";
            else if (numero == 1)
                return "UNO";
            else if (numero == 2)
                return "DOS";
            else if (numero == 3)
                return "TRES";
            else if (numero == 4)
                return "CUATRO";
            else if (numero == 5)
                return "CINCO";
            else if (numero == 6)
                return "SEIS";
            else if (numero == 7)
                return "SIETE";
            else if (numero == 8)
                return "OCHO";
            else if (numero == 9)
                return "NUEVE";
            else if (numero == 10)
                return "DIEZ";
            else
                return "";
        }

        /// <summary>
        /// Maps a grade to the printed status. SD, NP and NA are not approved, and AC is approved.
        /// A number of 6 or more is approved and a number below 6 is not. A negative number, or
        /// text that Convert.ToDecimal cannot parse, gives "".
        /// </summary>
        private string estatusMateria(string calif)
        {
            calif = calif.Trim();

            if (calif == "SD" || calif == "NP" || calif == "NA")
            {
                return "No aprobado";
            }
            else if (calif == "AC")
            {
                return "Aprobado";
            }
            else
            {
                decimal num = -1;

                try
                {
                    num = Convert.ToDecimal(calif);
                }
                catch
                {
                    num = -1;
                }

                if (num < 0)
                    return "";
                else if (num >= 6)
                    return "Aprobado";
                else
                {
                    return "No aprobado";
                }
            }
        }

        #endregion

        #region añadido

        private void obtenInfoFijaReporte()
        {
            // Exam types other than 3 to 7 leave both exam texts empty, since they are assigned
            // nowhere else.
            if (CLAVE_TIPO_EXAMEN == 3)
                DESC_TIPO_EXAMEN = "LISTA DE CALIFICACIONES DE EXAMEN DE TÍTULO";
            else if (CLAVE_TIPO_EXAMEN == 4)
                DESC_TIPO_EXAMEN = "LISTA DE CALIFICACIONES DE EXAMEN DE REGULARIZACIÓN";
            else if (CLAVE_TIPO_EXAMEN == 5)
                DESC_TIPO_EXAMEN = "LISTA DE CALIFICACIONES DE EXAMEN DE DERECHO DE PASANTÍA";
            else if (CLAVE_TIPO_EXAMEN == 6)
                DESC_TIPO_EXAMEN = "LISTA DE CALIFICACIONES DE EXAMEN PROFESIONAL";
            else if (CLAVE_TIPO_EXAMEN == 7)
                DESC_TIPO_EXAMEN = "LISTA DE CALIFICACIONES DE EXAMEN DE GRADO";


            if (CLAVE_TIPO_EXAMEN == 3)
                TIPO_EXA_ACTA_FINAL = "de TÍTULO";
            else if (CLAVE_TIPO_EXAMEN == 4)
                TIPO_EXA_ACTA_FINAL = "de REGULARIZACIÓN";
            else if (CLAVE_TIPO_EXAMEN == 5)
                TIPO_EXA_ACTA_FINAL = "de DERECHO DE PASANTIA";
            else if (CLAVE_TIPO_EXAMEN == 6)
                TIPO_EXA_ACTA_FINAL = "de EXAMEN PROFESIONAL";
            else if (CLAVE_TIPO_EXAMEN == 7)
                TIPO_EXA_ACTA_FINAL = "de EXAMEN DE GRADO";



            DESC_LARGA_CICLO = (PERIODO == "S1") ? (ID_DEPENDENCIA != "020" && ID_DEPENDENCIA != "019") ? "AGO / DIC " + CLAVE_CICLO_ESCOLAR.Split('-')[0] : "AGO-DIC"
                                    : (PERIODO == "IV") ? (ID_DEPENDENCIA != "020" && ID_DEPENDENCIA != "019") ? "INVIERNO " + CLAVE_CICLO_ESCOLAR.Split('-')[0] : "INV"
                                    : (PERIODO == "AN") ? (ID_DEPENDENCIA != "020" && ID_DEPENDENCIA != "019") ? "AÑO " + CLAVE_CICLO_ESCOLAR.Split('-')[0] : "AÑO"
                                    : (PERIODO == "S2") ? (ID_DEPENDENCIA != "020" && ID_DEPENDENCIA != "019") ? "ENE / JUN " + CLAVE_CICLO_ESCOLAR.Split('-')[1] : "ENE-JUN"
                                    : (PERIODO == "VE") ? (ID_DEPENDENCIA != "020" && ID_DEPENDENCIA != "019") ? "VERANO " + CLAVE_CICLO_ESCOLAR.Split('-')[1] : "VER"
                                    : "";

            // For dependencies other than 019 and 020, "2013-2014" becomes "20132014"; those two
            // dependencies keep the key as is.
            DESC_CORTA_CICLO = (ID_DEPENDENCIA != "020" && ID_DEPENDENCIA != "019") ? CLAVE_CICLO_ESCOLAR.Replace("-", "") : CLAVE_CICLO_ESCOLAR;

            // Cleared first so that, when no authority row is found, both stay empty instead of
            // holding an earlier value.
            NOMBRE_SECRETARIO = "";
            EL_SECRETARIO = "";

            // Dependency 009 looks up authority role 9 and every other dependency role 7, always
            // for the current date. Only the first returned row is used.
            long rol = (ID_DEPENDENCIA == "009") ? 9 : 7;

            DataTable auto = autoridadesTableAdapter.GetData(DateTime.Now, rol);

            if (auto.Rows.Count > 0)
            {
                // Cargo "9" gets a fixed title and skips the prefix, gender and capitalization
                // steps below.
                if (auto.Rows[0]["id_autoridad_cargo"].ToString() == "9")
                {
                    EL_SECRETARIO = "La Secretaría Escolar";
                }
                else
                {
                    EL_SECRETARIO = auto.Rows[0]["nombre_autoridad_cargo"].ToString().ToUpper();
                    // Titles not already starting with one of the four known forms get "EL " in
                    // front. For example, "SECRETARIO" becomes "EL SECRETARIO".
                    if (EL_SECRETARIO.Contains("EL SECRETARIO") == false && EL_SECRETARIO.Contains("EL JEFE") == false &&
                                                EL_SECRETARIO.Contains("EL DIRECTOR") == false && EL_SECRETARIO.Contains("EL COORDINADOR") == false)
                        EL_SECRETARIO = "EL " + EL_SECRETARIO;
                    // For a row with sexo "F", the known masculine forms are swapped. For example,
                    // "EL SECRETARIO" becomes "LA SECRETARIA", which capitalizarTexto then turns
                    // into "La Secretaria".
                    if (auto.Rows[0]["sexo"].ToString() == "F")
                        EL_SECRETARIO = EL_SECRETARIO.Replace("EL SECRETARIO", "LA SECRETARIA")
                                                    .Replace("EL JEFE", "LA JEFA")
                                                    .Replace("EL DIRECTOR", "LA DIRECTORA")
                                                    .Replace("EL COORDINADOR", "LA COORDINADORA");

                    EL_SECRETARIO = capitalizarTexto(EL_SECRETARIO);
                }
                

                // Leading and trailing spaces and commas are stripped from the authority's name.
                NOMBRE_SECRETARIO = auto.Rows[0]["nombre"].ToString().Trim(new char[] { ' ', ',' });
            }
        }

        /// <summary>
        /// Words of two or more letters get an upper-case first letter and a lower-case rest;
        /// shorter words are lower-cased. "EL JEFE DE AREA" becomes "El Jefe De Area". Empty words
        /// from repeated spaces are kept as extra spaces, and only the trailing space is trimmed.
        /// </summary>
        private string capitalizarTexto(string texto)
        {
            string[] arreglo = texto.Split(' ');
            texto = "";

            for (int i = 0; i < arreglo.Length; i++)
            {
                if (arreglo[i].Length >= 2)
                    texto += arreglo[i].Substring(0, 1).ToUpper() + arreglo[i].Substring(1).ToLower() + " ";
                else
                    texto += arreglo[i].ToLower() + " ";
            }

            return texto.TrimEnd();
        }

        private int revisaCuantosTienenCalificacion(ArrayList alus_gpo)
        {
            int cuantos = 0;
            for (int j = 0; j < alus_gpo.Count; j++)
            {
                if (((AlumnosPorGrupo)alus_gpo[j]).calificacion != "")
                    cuantos++;
            }

            return cuantos;
        }

        /// <summary>
        /// Inserts one print row per student with a non-empty grade. Each row carries the group's
        /// shared fields plus the grade, the grade in words and the grade status. The id advances
        /// only on inserted rows.
        /// </summary>
        private void insertaRegistroEnTablaParaActaFinal(ref int id, ArrayList alus_gpo)
        {
            if (alus_gpo != null)
            {
                if (alus_gpo.Count > 0)
                {
                    for (int j = 0; j < alus_gpo.Count; j++)
                    {
                        AlumnosPorGrupo al_gpo = (AlumnosPorGrupo)alus_gpo[j];

                        if (al_gpo.calificacion != "")
                        {
                            // id++ passes the current value and then increments it, so the row id
                            // and id_tmp are equal. With id 5, the row gets id 5 and "5", and the
                            // next row gets 6.
                            int id_tmp = id;

                            // Dependencies 020, 019 and 009 use InsertaConParciales, which also
                            // takes six blank text fields and NUMERO_DE_ACTA. The others use
                            // Inserta, which has no acta number.
                            if (ID_DEPENDENCIA == "020" || ID_DEPENDENCIA == "019" || ID_DEPENDENCIA=="009")
                            {
                                Impresion_ActasDeCalificacionesFinalesTableAdapter.InsertaConParciales(id++, al_gpo.clave_materia.ToString(), al_gpo.clave_grupo, al_gpo.clave_habitat, al_gpo.rpe_profesor.ToString(),
                                                NOMBRE_PROFESOR, al_gpo.nombre_materia, DESC_CORTA_CICLO, DESC_LARGA_CICLO, id_tmp.ToString(), al_gpo.clave_unica, al_gpo.nombre_alumno, al_gpo.calificacion, calificacionEnLetras(al_gpo.calificacion), DESC_TIPO_EXAMEN, estatusMateria(al_gpo.calificacion), "", "Acta del Examen " + TIPO_EXA_ACTA_FINAL, FECHA_HORARIO, DESCRIPCION_CICLO_ACTA_FINAL, NOMBRE_SECRETARIO, EL_SECRETARIO, "", "", "", "", "", "", (short)CLAVE_TIPO_EXAMEN, NUMERO_DE_ACTA, DESCRIPCION_EFECTUADO, DESCRIPCION_MATERIA);
                            }
                            else
                            {
                                Impresion_ActasDeCalificacionesFinalesTableAdapter.Inserta(id++, al_gpo.clave_materia.ToString(), al_gpo.clave_grupo, al_gpo.clave_habitat, al_gpo.rpe_profesor.ToString(),
                                        NOMBRE_PROFESOR, al_gpo.nombre_materia, DESC_CORTA_CICLO, DESC_LARGA_CICLO, id_tmp.ToString(), al_gpo.clave_unica, al_gpo.nombre_alumno, 
                                        al_gpo.calificacion, calificacionEnLetras(al_gpo.calificacion), 
                                        DESC_TIPO_EXAMEN, estatusMateria(al_gpo.calificacion), "", 
                                        "Acta del Examen " + TIPO_EXA_ACTA_FINAL, 
                                        FECHA_HORARIO, 
                                        DESCRIPCION_CICLO_ACTA_FINAL, 
                                        NOMBRE_SECRETARIO, 
                                        EL_SECRETARIO, 
                                        (short)CLAVE_TIPO_EXAMEN, 
                                        DESCRIPCION_EFECTUADO, 
                                        DESCRIPCION_MATERIA);
                            }
                           
                        }
                    }
                }
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            // The report shown in the viewer is released with the form.
            if (disposing)
                CrystalHelper.LiberarReporte(crystalReportViewerReporte.ReportSource as ReportDocument);

            // components holds the two timers and the binding sources, so they are disposed with
            // it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

           /// <summary>
           /// The viewer's location and size set here are overridden in Form1_Load.
           /// pictureBoxEspera is added to Controls first, which puts it in front of the viewer in
           /// the z-order until it is hidden. The first timer ticks after 20 ms, and the second
           /// after the Timer default interval.
           /// </summary>
           private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.crystalReportViewerReporte = new CrystalDecisions.Windows.Forms.CrystalReportViewer();
            this.label1 = new System.Windows.Forms.Label();
            this.timerCargaInforme = new System.Windows.Forms.Timer(this.components);
            this.timerMuestraReporte = new System.Windows.Forms.Timer(this.components);
            this.label2 = new System.Windows.Forms.Label();
            this.pictureBoxEspera = new System.Windows.Forms.PictureBox();
            this.Impresion_ActasDeCalificacionesFinalesBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.escolarDataSet = new ImprimirActasFinales_ExamenesAlumnos.escolarDataSet();
            this.Impresion_ActasDeCalificacionesFinalesTableAdapter = new ImprimirActasFinales_ExamenesAlumnos.escolarDataSetTableAdapters.Impresion_ActasDeCalificacionesFinalesTableAdapter();
            this.autoridadesBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.autoridadesTableAdapter = new ImprimirActasFinales_ExamenesAlumnos.escolarDataSetTableAdapters.AutoridadesTableAdapter();
            this.escolarDataSet1 = new ImprimirActasFinales_ExamenesAlumnos.escolarDataSet();
            this.horariosBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.horariosTableAdapter = new ImprimirActasFinales_ExamenesAlumnos.escolarDataSetTableAdapters.HorariosTableAdapter();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxEspera)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Impresion_ActasDeCalificacionesFinalesBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.escolarDataSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.autoridadesBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.escolarDataSet1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.horariosBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // crystalReportViewerReporte
            // 
            this.crystalReportViewerReporte.ActiveViewIndex = -1;
            this.crystalReportViewerReporte.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.crystalReportViewerReporte.Cursor = System.Windows.Forms.Cursors.Default;
            this.crystalReportViewerReporte.Location = new System.Drawing.Point(100, 100);
            this.crystalReportViewerReporte.Name = "crystalReportViewerReporte";
            this.crystalReportViewerReporte.SelectionFormula = "";
            this.crystalReportViewerReporte.ShowCloseButton = false;
            this.crystalReportViewerReporte.ShowGroupTreeButton = false;
            this.crystalReportViewerReporte.ShowParameterPanelButton = false;
            this.crystalReportViewerReporte.ShowTextSearchButton = false;
            this.crystalReportViewerReporte.Size = new System.Drawing.Size(200, 200);
            this.crystalReportViewerReporte.TabIndex = 0;
            this.crystalReportViewerReporte.TabStop = false;
            this.crystalReportViewerReporte.ToolPanelView = CrystalDecisions.Windows.Forms.ToolPanelViewType.None;
            this.crystalReportViewerReporte.ViewTimeSelectionFormula = "";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(258, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(370, 27);
            this.label1.TabIndex = 1;
            this.label1.Text = "IMPRESIÓN DE ACTAS FINALES";
            // 
            // timerCargaInforme
            // 
            this.timerCargaInforme.Interval = 20;
            this.timerCargaInforme.Tick += new System.EventHandler(this.timerCargaInforme_Tick);
            // 
            // timerMuestraReporte
            // 
            this.timerMuestraReporte.Tick += new System.EventHandler(this.timerMuestraReporte_Tick);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Arial", 13F);
            this.label2.Location = new System.Drawing.Point(252, 37);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(385, 21);
            this.label2.TabIndex = 4;
            this.label2.Text = "(sólo se muestran los alumnos con calificación)";
            // 
            // pictureBoxEspera
            // 
            this.pictureBoxEspera.BackColor = System.Drawing.Color.White;
            this.pictureBoxEspera.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxEspera.Image = global::ImprimirActasFinales_ExamenesAlumnos.Properties.Resources.RELOJ;
            this.pictureBoxEspera.Location = new System.Drawing.Point(12, 61);
            this.pictureBoxEspera.Name = "pictureBoxEspera";
            this.pictureBoxEspera.Size = new System.Drawing.Size(890, 691);
            this.pictureBoxEspera.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxEspera.TabIndex = 2;
            this.pictureBoxEspera.TabStop = false;
            // 
            // Impresion_ActasDeCalificacionesFinalesBindingSource
            // 
            this.Impresion_ActasDeCalificacionesFinalesBindingSource.DataMember = "Impresion_ActasDeCalificacionesFinales";
            this.Impresion_ActasDeCalificacionesFinalesBindingSource.DataSource = this.escolarDataSet;
            // 
            // escolarDataSet
            // 
            this.escolarDataSet.DataSetName = "escolarDataSet";
            this.escolarDataSet.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // Impresion_ActasDeCalificacionesFinalesTableAdapter
            // 
            this.Impresion_ActasDeCalificacionesFinalesTableAdapter.ClearBeforeFill = true;
            // 
            // autoridadesBindingSource
            // 
            this.autoridadesBindingSource.DataMember = "Autoridades";
            this.autoridadesBindingSource.DataSource = this.escolarDataSet;
            // 
            // autoridadesTableAdapter
            // 
            this.autoridadesTableAdapter.ClearBeforeFill = true;
            // 
            // escolarDataSet1
            // 
            this.escolarDataSet1.DataSetName = "escolarDataSet";
            this.escolarDataSet1.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // horariosBindingSource
            // 
            this.horariosBindingSource.DataMember = "Horarios";
            this.horariosBindingSource.DataSource = this.escolarDataSet;
            // 
            // horariosTableAdapter
            // 
            this.horariosTableAdapter.ClearBeforeFill = true;
            // 
            // FormImprimirActasFinales_ExamenesAlumnos
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(198)))), ((int)(((byte)(213)))), ((int)(((byte)(232)))));
            this.ClientSize = new System.Drawing.Size(914, 764);
            this.Controls.Add(this.pictureBoxEspera);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.crystalReportViewerReporte);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FormImprimirActasFinales_ExamenesAlumnos";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = ":.";
            this.Load += new System.EventHandler(this.Form1_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxEspera)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Impresion_ActasDeCalificacionesFinalesBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.escolarDataSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.autoridadesBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.escolarDataSet1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.horariosBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.BindingSource Impresion_ActasDeCalificacionesFinalesBindingSource;
        private escolarDataSet escolarDataSet;
        private escolarDataSetTableAdapters.Impresion_ActasDeCalificacionesFinalesTableAdapter Impresion_ActasDeCalificacionesFinalesTableAdapter;
        private System.Windows.Forms.BindingSource autoridadesBindingSource;
        private escolarDataSetTableAdapters.AutoridadesTableAdapter autoridadesTableAdapter;
        private escolarDataSet escolarDataSet1;
        private System.Windows.Forms.BindingSource horariosBindingSource;
        private escolarDataSetTableAdapters.HorariosTableAdapter horariosTableAdapter;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox pictureBoxEspera;
        /// <summary>
        /// The two timers split the work into a data step and a display step, each running once per
        /// form.
        /// </summary>
        private System.Windows.Forms.Timer timerCargaInforme;
        private System.Windows.Forms.Timer timerMuestraReporte;
        private System.Windows.Forms.Label label2;
        private CrystalDecisions.Windows.Forms.CrystalReportViewer crystalReportViewerReporte;
    }
}
