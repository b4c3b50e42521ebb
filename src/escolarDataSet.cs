// escolarDataSet y sus TableAdapters, escritos a mano con la forma que da el diseñador de DataSet.
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace ImprimirActasFinales_ExamenesAlumnos
{
    [DesignerCategory("code")]
    [ToolboxItem(true)]
    public partial class escolarDataSet : DataSet
    {
        /// <summary>
        /// Each typed table has one instance, made in InitClass. Only the print table has a public
        /// property, so the other two are reached by name through the Tables collection.
        /// </summary>
        private Impresion_ActasDeCalificacionesFinalesDataTable tableImpresion_ActasDeCalificacionesFinales;
        private AutoridadesDataTable tableAutoridades;
        private HorariosDataTable tableHorarios;

        public escolarDataSet()
        {
            this.BeginInit();
            this.InitClass();
            this.EndInit();
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Impresion_ActasDeCalificacionesFinalesDataTable Impresion_ActasDeCalificacionesFinales
        {
            get { return this.tableImpresion_ActasDeCalificacionesFinales; }
        }

        /// <summary>
        /// The three tables are created with a name but no columns. By default SqlDataAdapter.Fill
        /// adds the columns of the result set the first time a table is filled, so each table's
        /// shape comes from the SQL of its adapter.
        /// </summary>
        private void InitClass()
        {
            this.DataSetName = "escolarDataSet";
            this.tableImpresion_ActasDeCalificacionesFinales = new Impresion_ActasDeCalificacionesFinalesDataTable();
            base.Tables.Add(this.tableImpresion_ActasDeCalificacionesFinales);
            this.tableAutoridades = new AutoridadesDataTable();
            base.Tables.Add(this.tableAutoridades);
            this.tableHorarios = new HorariosDataTable();
            base.Tables.Add(this.tableHorarios);
        }

        public partial class Impresion_ActasDeCalificacionesFinalesDataTable : DataTable
        {
            public Impresion_ActasDeCalificacionesFinalesDataTable() : base("Impresion_ActasDeCalificacionesFinales") { }
        }

        public partial class AutoridadesDataTable : DataTable
        {
            public AutoridadesDataTable() : base("Autoridades") { }
        }

        public partial class HorariosDataTable : DataTable
        {
            public HorariosDataTable() : base("Horarios") { }
        }
    }
}

namespace ImprimirActasFinales_ExamenesAlumnos.escolarDataSetTableAdapters
{
    /// <summary>
    /// Clase base (BaseClass) de los TableAdapters: conexión, ClearBeforeFill, llenado y ejecución.
    /// </summary>
    [DesignerCategory("code")]
    public abstract class TableAdapterBase : Component
    {
        /// <summary>
        /// The Connection getter makes this lazily, with an empty connection string. A connection
        /// string, or a whole connection, must be set before any command of a derived adapter runs,
        /// or opening the connection fails.
        /// </summary>
        private SqlConnection _connection;

        protected TableAdapterBase()
        {
            // With the default of true, llena empties the target table before each fill; with
            // false, the rows of successive fills pile up in the same table.
            this.ClearBeforeFill = true;
        }

        internal SqlConnection Connection
        {
            get
            {
                if (this._connection == null)
                    this._connection = new SqlConnection();
                return this._connection;
            }
            set { this._connection = value; }
        }

        public bool ClearBeforeFill { get; set; }

        /// <summary>
        /// Crea el comando con sus parámetros en el orden de los valores.
        /// </summary>
        protected SqlCommand creaComando(string texto, string[] parametros, SqlDbType[] tipos, object[] valores)
        {
            SqlCommand command = new SqlCommand(texto, this.Connection);
            // The three arrays pair up by index and the loop runs over parametros, so a shorter
            // tipos or valores throws IndexOutOfRangeException and extra entries are ignored. A
            // null value is sent as DBNull.Value because SqlClient leaves out a parameter whose
            // Value is null, and the query then fails for lack of it; for example, valores { null
            // } sends the first parameter as SQL NULL.
            for (int i = 0; i < parametros.Length; i++)
                command.Parameters.Add("@" + parametros[i], tipos[i]).Value = valores[i] ?? DBNull.Value;
            return command;
        }

        protected int llena(DataTable dataTable, SqlCommand command)
        {
            if (this.ClearBeforeFill)
                dataTable.Clear();
            // Fill opens the connection if it is closed and closes it again afterwards; the result
            // is the number of rows added.
            return new SqlDataAdapter(command).Fill(dataTable);
        }

        protected int ejecuta(SqlCommand command)
        {
            // The state is saved so that a connection the caller already opened stays open, while
            // one opened here is closed in finally even when ExecuteNonQuery throws. The result is
            // the count of affected rows.
            ConnectionState previousConnectionState = command.Connection.State;
            if ((command.Connection.State & ConnectionState.Open) != ConnectionState.Open)
                command.Connection.Open();
            try
            {
                return command.ExecuteNonQuery();
            }
            finally
            {
                if (previousConnectionState == ConnectionState.Closed)
                    command.Connection.Close();
            }
        }
    }

    public partial class Impresion_ActasDeCalificacionesFinalesTableAdapter : TableAdapterBase
    {
        // Columnas de InsertaConParciales, en el orden de sus valores. Inserta no lleva los
        // parciales ni el número de acta, que quedan en NULL.
        private static readonly string[] columnasConParciales = {
            "id", "clave_materia", "clave_grupo", "clave_habitat", "rpe_profesor", "nombre_profesor", "nombre_materia",
            "desc_corta_ciclo", "desc_larga_ciclo", "id_tmp", "clave_unica", "nombre_alumno", "calificacion",
            "calificacion_en_letras", "desc_tipo_examen", "estatus_materia", "fecha_acta", "tipo_exa_acta_final",
            "fecha_horario", "descripcion_ciclo_acta_final", "nombre_secretario", "el_secretario",
            "parcial1", "parcial2", "parcial3", "parcial4", "parcial5", "parcial6",
            "clave_tipo_examen", "numero_de_acta", "descripcion_efectuado", "descripcion_materia" };

        /// <summary>
        /// This field must stay after columnasConParciales, because static initializers run in
        /// textual order and moving it above would make the Where run on null. Removing the six
        /// parcial columns and numero_de_acta leaves 25 of the 32 names, in the same order as
        /// Inserta's 25 values.
        /// </summary>
        private static readonly string[] columnas = columnasConParciales.Where(c => !c.StartsWith("parcial") && c != "numero_de_acta").ToArray();

        private SqlCommand creaInsercion(string[] cols, object[] valores)
        {
            // Parameter names are the column names, so the SQL text is built only from these fixed
            // arrays, never from caller values. id goes as Int, clave_tipo_examen as SmallInt, and
            // every other column, rpe_profesor included, as NVarChar. For cols { "id",
            // "nombre_alumno" } the text is INSERT INTO Impresion_ActasDeCalificacionesFinales
            // (id, nombre_alumno) VALUES (@id, @nombre_alumno).
            SqlDbType[] tipos = cols.Select(c => c == "id" ? SqlDbType.Int : c == "clave_tipo_examen" ? SqlDbType.SmallInt : SqlDbType.NVarChar).ToArray();
            return creaComando("INSERT INTO Impresion_ActasDeCalificacionesFinales (" + string.Join(", ", cols) + ") VALUES (@" + string.Join(", @", cols) + ")", cols, tipos, valores);
        }

        public virtual int Fill(escolarDataSet.Impresion_ActasDeCalificacionesFinalesDataTable dataTable)
        {
            // Reads the whole table ordered by id; with ClearBeforeFill false, the rows are
            // appended to whatever dataTable already holds.
            return llena(dataTable, new SqlCommand("SELECT * FROM Impresion_ActasDeCalificacionesFinales ORDER BY id", this.Connection));
        }

        public virtual escolarDataSet.Impresion_ActasDeCalificacionesFinalesDataTable GetData()
        {
            // The table is new on each call, so ClearBeforeFill has no effect here.
            escolarDataSet.Impresion_ActasDeCalificacionesFinalesDataTable dataTable = new escolarDataSet.Impresion_ActasDeCalificacionesFinalesDataTable();
            this.Fill(dataTable);
            return dataTable;
        }

        public virtual int LimpiaTabla()
        {
            // Deletes every row, with no filter, and returns how many were removed.
            return ejecuta(new SqlCommand("DELETE FROM Impresion_ActasDeCalificacionesFinales", this.Connection));
        }

        public virtual int Inserta(int id, string clave_materia, string clave_grupo, string clave_habitat, string rpe_profesor, string nombre_profesor, string nombre_materia,
                                   string desc_corta_ciclo, string desc_larga_ciclo, string id_tmp, string clave_unica, string nombre_alumno, string calificacion,
                                   string calificacion_en_letras, string desc_tipo_examen, string estatus_materia, string fecha_acta, string tipo_exa_acta_final,
                                   string fecha_horario, string descripcion_ciclo_acta_final, string nombre_secretario, string el_secretario,
                                   short clave_tipo_examen, string descripcion_efectuado, string descripcion_materia)
        {
            // The array must keep the order of columnas, since creaComando pairs names and values
            // by position; a null string argument is stored as NULL.
            return ejecuta(creaInsercion(columnas, new object[] {
                id, clave_materia, clave_grupo, clave_habitat, rpe_profesor, nombre_profesor, nombre_materia,
                desc_corta_ciclo, desc_larga_ciclo, id_tmp, clave_unica, nombre_alumno, calificacion,
                calificacion_en_letras, desc_tipo_examen, estatus_materia, fecha_acta, tipo_exa_acta_final,
                fecha_horario, descripcion_ciclo_acta_final, nombre_secretario, el_secretario,
                clave_tipo_examen, descripcion_efectuado, descripcion_materia }));
        }

        public virtual int InsertaConParciales(int id, string clave_materia, string clave_grupo, string clave_habitat, string rpe_profesor, string nombre_profesor, string nombre_materia,
                                               string desc_corta_ciclo, string desc_larga_ciclo, string id_tmp, string clave_unica, string nombre_alumno, string calificacion,
                                               string calificacion_en_letras, string desc_tipo_examen, string estatus_materia, string fecha_acta, string tipo_exa_acta_final,
                                               string fecha_horario, string descripcion_ciclo_acta_final, string nombre_secretario, string el_secretario,
                                               string parcial1, string parcial2, string parcial3, string parcial4, string parcial5, string parcial6,
                                               short clave_tipo_examen, string numero_de_acta, string descripcion_efectuado, string descripcion_materia)
        {
            // Pairs values and names by position, as Inserta does, with 32 values for the 32 names
            // of columnasConParciales, the six parciales and numero_de_acta included.
            return ejecuta(creaInsercion(columnasConParciales, new object[] {
                id, clave_materia, clave_grupo, clave_habitat, rpe_profesor, nombre_profesor, nombre_materia,
                desc_corta_ciclo, desc_larga_ciclo, id_tmp, clave_unica, nombre_alumno, calificacion,
                calificacion_en_letras, desc_tipo_examen, estatus_materia, fecha_acta, tipo_exa_acta_final,
                fecha_horario, descripcion_ciclo_acta_final, nombre_secretario, el_secretario,
                parcial1, parcial2, parcial3, parcial4, parcial5, parcial6,
                clave_tipo_examen, numero_de_acta, descripcion_efectuado, descripcion_materia }));
        }
    }

    public partial class HorariosTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// clave_grupo se compara con LIKE: "%" da cualquier grupo.
        /// </summary>
        public virtual escolarDataSet.HorariosDataTable GetData(decimal rpe_profesor, decimal clave_materia, string clave_grupo, string clave_ciclo_escolar, string periodo)
        {
            escolarDataSet.HorariosDataTable dataTable = new escolarDataSet.HorariosDataTable();
            // A clave_grupo without % or _ matches only that exact group, and rows come back
            // sorted by clave_grupo. The clearing in llena does not matter, since the table is
            // new.
            llena(dataTable, creaComando(
                "SELECT clave_grupo, dias, hora_inicio, hora_final, clave_salon FROM Horarios " +
                "WHERE rpe_profesor = @rpe_profesor AND clave_materia = @clave_materia AND clave_grupo LIKE @clave_grupo " +
                "AND clave_ciclo_escolar = @clave_ciclo_escolar AND periodo = @periodo ORDER BY clave_grupo",
                new[] { "rpe_profesor", "clave_materia", "clave_grupo", "clave_ciclo_escolar", "periodo" },
                new[] { SqlDbType.Decimal, SqlDbType.Decimal, SqlDbType.NVarChar, SqlDbType.NVarChar, SqlDbType.NVarChar },
                new object[] { rpe_profesor, clave_materia, clave_grupo, clave_ciclo_escolar, periodo }));
            return dataTable;
        }
    }

    public partial class AutoridadesTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Autoridades del rol dado que están en el cargo en la fecha dada.
        /// </summary>
        public virtual escolarDataSet.AutoridadesDataTable GetData(DateTime fecha, long rol)
        {
            escolarDataSet.AutoridadesDataTable dataTable = new escolarDataSet.AutoridadesDataTable();
            // Both ends of the period are inclusive, and a NULL fecha_fin means the term is still
            // open. The time of day in fecha takes part in both comparisons.
            llena(dataTable, creaComando(
                "SELECT id_autoridad_cargo, nombre_autoridad_cargo, nombre, sexo FROM Autoridades " +
                "WHERE rol = @rol AND fecha_inicio <= @fecha AND (fecha_fin IS NULL OR fecha_fin >= @fecha)",
                new[] { "fecha", "rol" },
                new[] { SqlDbType.DateTime, SqlDbType.BigInt },
                new object[] { fecha, rol }));
            return dataTable;
        }
    }
}
