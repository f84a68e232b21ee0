using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using LORBEVIO;

namespace KSzkol
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            if (Start())
                Application.Run(new MDIMain());
        }

        /// <summary>
        /// Opens the database that the settings name, creates its base tables from KSzkol.sql (beside the
        /// program) when it is new, and brings its schema up to the program's version; true when the
        /// program can run on it.
        /// </summary>
        internal static bool Start()
        {
            DataBase.Basic = new CMsCeSQL();
            DataBase.Basic.AbortApplication = delegate { Environment.Exit(1); };
            if (!DataBase.Basic.Connect(Helper.ConnString))
            {
                MessageBox.Show(DataBase.Basic.GetError);
                return false;
            }
            if (!DataBase.Basic.ExecuteNonQueryTry("SELECT COUNT(*) FROM [Klienci]"))
            {
                string schemat = File.ReadAllText(Path.Combine(Application.StartupPath, "KSzkol.sql"));
                DataBase.Basic.Transaction(new List<string>(schemat.Split(';')).FindAll(s => s.Trim() != ""));
            }
            return UpdataBaz.Start();
        }
    }
}
