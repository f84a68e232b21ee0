/*
 * Stores class-register Word documents in the Dziennik table. Save uploads a file and returns the
 * row's ID, Export writes the stored bytes back to a file, GetDziennikName reads the stored name,
 * and Delete removes the row. Errors in Save and Export are shown in a message box; Delete and
 * GetDziennikName let them propagate.
 */
using System;
using System.IO;
using LORBEVIO;
using Microsoft.Office.Interop.Word;
using System.Data;
using System.Windows.Forms;

namespace KSzkol.mod_szkol
{
    class CDziennik
    {
        /// <summary>
        /// Same file path as the certificate module's docFile, so both modules write to the same
        /// temp.doc.
        /// </summary>
        public static string docFile = System.Windows.Forms.Application.StartupPath + @"\temp.doc";

        /// <summary>
        /// Inserts when DziennikID is null or 0 and updates otherwise. Returns the row ID; returns
        /// null when the file is missing or on any exception.
        /// </summary>
        public static int? Save(string pathFile, int? DziennikID)
        {
            try
            {
                int? retID;
                if (!File.Exists(pathFile)) 
                    return null;

                FileStream fs = new FileStream(pathFile, System.IO.FileMode.Open, FileAccess.Read);
                byte[] doc = new byte[fs.Length];
                fs.Read(doc, 0, doc.Length);
                fs.Close();

                // Null is treated like 0, meaning a new row.
                if (DziennikID == null) DziennikID = 0;

                string sSql;
                if (DziennikID == 0)
                {
                    sSql = @"INSERT INTO Dziennik (Nazwa, DocFile, Active) 
                    VALUES (@Nazwa, @DocFile, 1)";
                }
                else
                {
                    sSql = @"UPDATE [Dziennik] SET Nazwa = @Nazwa, DocFile = @DocFile
WHERE DziennikID = @DziennikID";
                }
                Command cmd = new Command(sSql);

                cmd.AddParameter("@DziennikID", System.Data.SqlDbType.Int, DziennikID);
                // The stored name is the full file path.
                cmd.AddParameter("Nazwa", 255, pathFile);


                if (DataBase.Basic is CMsSQL)
                    cmd.AddParameter("DocFile", System.Data.SqlDbType.VarBinary, doc);
                else
                    cmd.AddParameter("DocFile", System.Data.SqlDbType.Image, doc);

                // After an insert, the new ID is taken as the highest DziennikID in the table. If
                // the statement did not affect exactly one row, the incoming ID is returned, which
                // is 0 for a failed insert.
                if (DataBase.Basic.ExecuteNonQuery(cmd) == 1)
                {
                    if (DziennikID == 0)
                        retID = (int)DataBase.Basic.ExecuteScalar("Select max(DziennikID) from Dziennik");
                    else
                        retID = DziennikID;
                }
                else
                    retID = DziennikID;
                return retID;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// Hard delete with no confirmation and no fallback; a database error propagates to the
        /// caller.
        /// </summary>
        public static void Delete(int DziennikID)
        {
            //Czyszczenie bazy  
            Command cmd = new Command("Delete from Dziennik WHERE DziennikID = @DziennikID");
            cmd.AddParameter("@DziennikID", System.Data.SqlDbType.Int, DziennikID);
            DataBase.Basic.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Returns an empty string when no row matches.
        /// </summary>
        public static string GetDziennikName(int DziennikID)
        {
            string name = "";
            Command cmd = new Command("SELECT Nazwa FROM Dziennik WHERE DziennikID = @DziennikID");
            cmd.AddParameter("@DziennikID", System.Data.SqlDbType.Int, DziennikID);
            object obj = DataBase.Basic.ExecuteScalar(cmd);
            if (obj != null) name = obj.ToString();
            return name;
        }

        /// <summary>
        /// Same steps as the certificate Export, reading DocFile from Dziennik instead.
        /// </summary>
        public static bool Export(int DziennikID, string pathFile)
        {
            if (File.Exists(pathFile))
            {
                try
                {
                    File.Delete(pathFile);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Nie można usunąć pliku tymczasowego:\r\n" + pathFile +
                        "\r\nNajprawdopodobniej jest on używany przez inny program.\r\nSzczegóły błędu:\r\n\r\n:" + ex.ToString());
                    return false;
                }
            }

            try
            {
                Command cmd = new Command("select DocFile from Dziennik WHERE DziennikID = @DziennikID");
                cmd.AddParameter("@DziennikID", System.Data.SqlDbType.Int, DziennikID);

                byte[] doc = (byte[])DataBase.Basic.ExecuteScalar(cmd);
                using (FileStream fs = new FileStream(pathFile, System.IO.FileMode.Create))
                    fs.Write(doc, 0, doc.Length);

                // With the "XDoc" setting, a second copy is written to the path with "x" appended;
                // otherwise pathFile is written twice with the same bytes.
                if (Settings.Main.Drukuj == "XDoc")
                    pathFile += "x";

                using (FileStream fs = new FileStream(pathFile, System.IO.FileMode.Create))
                    fs.Write(doc, 0, doc.Length);

                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                return false;
            }
        }
    }
}
