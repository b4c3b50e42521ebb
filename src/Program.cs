using System;
using System.Windows.Forms;

namespace ImprimirActasFinales_ExamenesAlumnos
{
    static class Program
    {
        /// <summary>
        /// Argumentos: cadena de conexión, tipo de examen, ciclo escolar, periodo, mes, dependencia y lista.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.Run(new FormImprimirActasFinales_ExamenesAlumnos(args[0], Convert.ToDecimal(args[1]), args[2], args[3], Convert.ToDecimal(args[4]), args[5], args[6]));
        }
    }
}
