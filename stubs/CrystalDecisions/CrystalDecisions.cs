// Stand-in for SAP's Crystal Reports runtime, which only runs on Windows and no registry serves.
// It holds only the types and members that CrystalHelper and the form use. A template is a text
// file with one table location per line (for example escolar.dbo.Impresion_ActasDeCalificacionesFinales);
// a line [Name] starts a subreport whose table locations follow; lines starting with # are comments.
// The viewer shows in a grid the rows of the report's tables, read with SqlClient.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Windows.Forms;

namespace CrystalDecisions.Shared
{
    public class ConnectionInfo
    {
        public string ServerName { get; set; }
        public string DatabaseName { get; set; }
        public string UserID { get; set; }
        public string Password { get; set; }
        public bool IntegratedSecurity { get; set; }
    }

    public class TableLogOnInfo
    {
        public ConnectionInfo ConnectionInfo { get; } = new ConnectionInfo();
    }
}

namespace CrystalDecisions.CrystalReports.Engine
{
    using CrystalDecisions.Shared;

    public class Table
    {
        private TableLogOnInfo logOnInfo = new TableLogOnInfo();

        public string Location { get; set; }

        public TableLogOnInfo LogOnInfo { get { return logOnInfo; } }

        public void ApplyLogOnInfo(TableLogOnInfo logonInfo)
        {
            logOnInfo = logonInfo;
        }
    }

    public class Tables : List<Table> { }

    public class Database
    {
        public Tables Tables { get; } = new Tables();
    }

    public class ReportObject { }

    public class ReportObjects : List<ReportObject> { }

    public class SubreportObject : ReportObject
    {
        private readonly ReportDocument reporte;

        internal SubreportObject(ReportDocument reporte, string nombre)
        {
            this.reporte = reporte;
            SubreportName = nombre;
        }

        public string SubreportName { get; }

        public ReportDocument OpenSubreport(string nombre)
        {
            return reporte.subreportes[nombre];
        }
    }

    public class Section
    {
        public ReportObjects ReportObjects { get; } = new ReportObjects();
    }

    public class Sections : List<Section> { }

    public class ReportDefinition
    {
        public Sections Sections { get; } = new Sections();
    }

    public class ReportDocument : IDisposable
    {
        internal readonly Dictionary<string, ReportDocument> subreportes = new Dictionary<string, ReportDocument>();

        public string FileName { get; private set; }
        public Database Database { get; private set; } = new Database();
        public ReportDefinition ReportDefinition { get; private set; } = new ReportDefinition();

        public void Load(string ruta)
        {
            Section seccion = new Section();
            ReportDocument actual = this;

            foreach (string texto in File.ReadAllLines(ruta))
            {
                string linea = texto.Trim();

                if (linea == "" || linea.StartsWith("#"))
                    continue;

                if (linea.StartsWith("[") && linea.EndsWith("]"))
                {
                    string nombre = linea.Substring(1, linea.Length - 2);
                    actual = new ReportDocument();
                    subreportes[nombre] = actual;
                    seccion.ReportObjects.Add(new SubreportObject(this, nombre));
                }
                else
                    actual.Database.Tables.Add(new Table { Location = linea });
            }

            ReportDefinition.Sections.Add(seccion);
            FileName = ruta;
        }

        public void Close()
        {
            Database = new Database();
            ReportDefinition = new ReportDefinition();
            subreportes.Clear();
        }

        public void Dispose()
        {
            Close();
        }
    }
}

namespace CrystalDecisions.Windows.Forms
{
    using CrystalDecisions.CrystalReports.Engine;

    public enum ToolPanelViewType { None }

    public class CrystalReportViewer : UserControl
    {
        private readonly DataGridView grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false };

        public CrystalReportViewer()
        {
            Controls.Add(grid);
        }

        public int ActiveViewIndex { get; set; }
        /// <summary>
        /// Both formulas are only stored: Refresh ignores them and shows every row, whereas the
        /// Crystal viewer filters records with them.
        /// </summary>
        public string SelectionFormula { get; set; }
        public string ViewTimeSelectionFormula { get; set; }
        public bool ShowCloseButton { get; set; }
        public bool ShowGroupTreeButton { get; set; }
        public bool ShowParameterPanelButton { get; set; }
        public bool ShowTextSearchButton { get; set; }
        public ToolPanelViewType ToolPanelView { get; set; }
        public object ReportSource { get; set; }

        public void Zoom(int porcentaje)
        {
            // Only scales the grid's cell font by the percentage, whereas the Crystal viewer zooms
            // the displayed report page.
            grid.DefaultCellStyle.Font = new System.Drawing.Font(Font.FontFamily, Font.Size * porcentaje / 100);
        }

        /// <summary>
        /// Reads the rows of every table of the report through the logon info applied to it.
        /// </summary>
        public override void Refresh()
        {
            ReportDocument reporte = ReportSource as ReportDocument;

            if (reporte != null)
            {
                DataTable datos = new DataTable();

                foreach (Table tabla in reporte.Database.Tables)
                {
                    Shared.ConnectionInfo info = tabla.LogOnInfo.ConnectionInfo;
                    SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
                    builder.DataSource = info.ServerName;
                    builder.InitialCatalog = info.DatabaseName;
                    builder.IntegratedSecurity = info.IntegratedSecurity;
                    if (!info.IntegratedSecurity)
                    {
                        builder.UserID = info.UserID;
                        builder.Password = info.Password;
                    }

                    // All tables are appended into one grid table, and only the main report's
                    // tables are read, so subreport tables never show, unlike the Crystal viewer,
                    // which renders subreports.
                    new SqlDataAdapter("SELECT * FROM " + tabla.Location, builder.ConnectionString).Fill(datos);
                }

                grid.DataSource = datos;
            }

            base.Refresh();
        }
    }
}
