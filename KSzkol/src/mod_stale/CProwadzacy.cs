/*
 * Holds one row of the Prowadzacy table in public fields and moves it between the object and the
 * database. GetTable reads every row of the table into a DataTable, and Save writes the fields
 * back, inserting a new row when ProwadzacyID is 0 and otherwise updating the row with that ID.
 */
using LORBEVIO;
using System.Data.SqlClient;

namespace KSzkol.mod_stale
{
    class CProwadzacy
    {
        /// <summary>
        /// Zero marks an entry not yet stored; Save does not read back the new key after an insert.
        /// </summary>
        public int ProwadzacyID = 0;
        public string Nazwa = "";
        public string Uwagi = "";
        public bool Active = true;
        public static System.Data.DataTable GetTable()
        {
            string sql = "SELECT * from Prowadzacy";
            Command cmd = new Command(sql);
            System.Data.DataTable dt = DataBase.Basic.ExecuteDataTable2(cmd);
            return dt;
        }
        public void Save()
        {
            string sql;
            if (ProwadzacyID == 0)
            {
                sql = "INSERT INTO Prowadzacy (Nazwa,Uwagi,Active) Values(@Nazwa,@Uwagi,@Active)";
            }
            else
            {
                sql = "UPDATE Prowadzacy SET Nazwa=@Nazwa,Uwagi=@Uwagi,Active=@Active\r\n" +
                    "where ProwadzacyID=@ProwadzacyID";
            }
            Command cmd = new Command(sql);
            cmd.AddParameter("@Nazwa", System.Data.SqlDbType.NVarChar, Nazwa);
            cmd.AddParameter("@Uwagi", System.Data.SqlDbType.NVarChar, Uwagi);
            cmd.AddParameter("@Active", System.Data.SqlDbType.Bit, Active);
            cmd.AddParameter("@ProwadzacyID", System.Data.SqlDbType.Int, ProwadzacyID);
            DataBase.Basic.ExecuteNonQuery(cmd);
        }
    }
}
