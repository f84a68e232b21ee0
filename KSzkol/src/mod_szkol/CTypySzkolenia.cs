/*
 * Reads and writes training types in TypSzkolenia. GetTable and the combo fillers see only rows
 * with Active=1. Delete sets Active to 0 instead of removing the row, so deleted types leave the
 * lists but stay in the table. Save inserts or updates from a DataRow, depending on whether
 * TypSzkoleniaID is empty or 0. The Get* helpers each read one column for a type id and return 0
 * when there is no row or the value is NULL.
 */
using System.Data;
using System.Windows.Forms;
using LORBEVIO;
using static KSzkol.DataBase;


namespace KSzkol.mod_szkol
{
    class CTypySzkolenia
    {

        public static DataTable GetTable()
        {
            string sql = "SELECT TypSzkoleniaID, Nazwa FROM TypSzkolenia where Active=1";
            Command c = new Command(sql);
            DataTable dt2 = Basic.ExecuteDataTable2(c);
            return dt2;

        }

        public static void FillComboBox(RibbonComboBox cb)
        {
            DataTable dt2 = GetTable();

            foreach (DataRow row2 in dt2.Rows)
            {
                RibbonButton b = new RibbonButton();
                b.Text = row2["Nazwa"].ToString();
                b.Value = row2["TypSzkoleniaID"].ToString();
                cb.DropDownItems.Add(b);
            }

            if (dt2.Rows.Count >= 1)
            {
                cb.SelectedItem = cb.DropDownItems[0];
            }
        }

        public static void Save(DataRow view)
        {
            string sql = "";
            Command c;
            // DBNull turns into "" through ToString, so both a row that was never saved and one
            // with id 0 take the INSERT path, which does not supply TypSzkoleniaID.
            if (view["TypSzkoleniaID"].ToString() == "" || view["TypSzkoleniaID"].ToString() == "0")
            {
                sql = @"insert into TypSzkolenia (TypNumeracjiID, Dni, Lat, Nazwa, Opis, Path, TypNumOsobID, SwiadectwoID, country, SwiadectwoID2) 
values (@TypNumeracjiID,@Dni,@Lat,@Nazwa,@Opis,@Path,@TypNumOsobID,@SwiadectwoID,@country,@SwiadectwoID2)";
                c = new Command(sql);
            }
            else
            {
                sql = @"update TypSzkolenia set TypNumeracjiID=@TypNumeracjiID,Dni=@Dni,Lat=@Lat,Nazwa=@Nazwa,Opis=@Opis,Path=@Path,TypNumOsobID=@TypNumOsobID,SwiadectwoID=@SwiadectwoID,country=@country,SwiadectwoID2=@SwiadectwoID2
where [TypSzkoleniaID]=@TypSzkoleniaID";
                c = new Command(sql);
                // The direct cast needs the column to hold an int.
                c.AddParameter("@TypSzkoleniaID", SqlDbType.Int, (int)view["TypSzkoleniaID"]);
            }
            c.AddParameter("@TypNumeracjiID", SqlDbType.Int, view["TypNumeracjiID"]);
            c.AddParameter("@Dni", SqlDbType.Int, view["Dni"]);
            c.AddParameter("@Lat", SqlDbType.Int, view["Lat"]);
            // Text columns go through ToString, so a DBNull there is stored as "", not NULL.
            c.AddParameter("@Nazwa", 255, view["Nazwa"].ToString());
            c.AddParameter("@Opis", 255, view["Opis"].ToString());
            c.AddParameter("@Path", 1000, view["Path"].ToString());
            c.AddParameter("@TypNumOsobID", SqlDbType.Int, view["TypNumOsobID"]);
            c.AddParameter("@SwiadectwoID", SqlDbType.Int, view["SwiadectwoID"]);
            c.AddParameter("@country", 2, view["country"].ToString());
            // An empty numbering type or certificate is stored as NULL, as is an empty SwiadectwoID2,
            // making the second certificate optional.
            if (view["SwiadectwoID2"].ToString() != "")
                c.AddParameter("@SwiadectwoID2", SqlDbType.Int, (int)view["SwiadectwoID2"]);
            else
                c.AddParameter("@SwiadectwoID2", SqlDbType.Int, System.DBNull.Value);
            Basic.ExecuteNonQuery(c);
        }

        /// <summary>
        /// Soft delete: the row stays and only drops out of the Active=1 queries.
        /// </summary>
        public static void Delete(int id)
        {
            string sql = "";

            sql = @"update TypSzkolenia set Active=0
where [TypSzkoleniaID]=@TypSzkoleniaID";
            Command c = new Command(sql);
            c.AddParameter("@TypSzkoleniaID", SqlDbType.Int, id);
            Basic.ExecuteNonQuery(c);
        }

        /// <summary>
        /// Puts "(Wszystkie)" with value "0" first; SDIHistoriaKli.filtr_TextChanged treats that
        /// text as no type condition.
        /// </summary>
        public static void FillComboBoxAll(RibbonComboBox cb)
        {
            DataTable dt2 = GetTable();

            RibbonButton c = new RibbonButton();
            c.Text = "(Wszystkie)";
            c.Value = "0";
            cb.DropDownItems.Add(c);

            foreach (DataRow row2 in dt2.Rows)
            {
                RibbonButton b = new RibbonButton();
                b.Text = row2["Nazwa"].ToString();
                b.Value = row2["TypSzkoleniaID"].ToString();
                cb.DropDownItems.Add(b);
            }

            // Index 0 is the "(Wszystkie)" entry, but it is selected only when at least one real
            // type exists.
            if (dt2.Rows.Count >= 1)
            {
                cb.SelectedItem = cb.DropDownItems[0];
            }
        }

        public static void FillComboBox(ComboBox cb)
        {
            DataTable dt2 = GetTable();

            cb.DataSource = dt2;
            cb.ValueMember = "TypSzkoleniaID";
            cb.DisplayMember = "Nazwa";
            if (cb.Items.Count > 0)
                cb.SelectedItem = cb.Items[0];            
        }


        /// <summary>
        /// The int id is joined into the SQL text. No row or a NULL Dni gives 0, because
        /// DBNull.ToString() is "".
        /// </summary>
        public static int GetDni(int TypSzkoleniaID)
        {
            string sql = "SELECT Dni FROM TypSzkolenia where TypSzkoleniaID=" + TypSzkoleniaID;
            object res = Basic.ExecuteScalar(sql);
            if (res != null && res.ToString()!="")
            {
                return System.Convert.ToInt32(res.ToString());
            }
            else return 0;
        }

        /// <summary>
        /// Same read pattern as GetDni, for the first certificate id.
        /// </summary>
        public static int GetSwiad1(int TypSzkoleniaID)
        {
            string sql = "SELECT SwiadectwoID FROM TypSzkolenia where TypSzkoleniaID=" + TypSzkoleniaID;
            object res = Basic.ExecuteScalar(sql);
            if (res != null && res.ToString() != "")
            {
                return System.Convert.ToInt32(res.ToString());
            }
            else return 0;
        }
        /// <summary>
        /// Returns 0 when SwiadectwoID2 is NULL, which is what Save writes for an empty second
        /// certificate.
        /// </summary>
        public static int GetSwiad2(int TypSzkoleniaID)
        {
            string sql = "SELECT SwiadectwoID2 FROM TypSzkolenia where TypSzkoleniaID=" + TypSzkoleniaID;
            object res = Basic.ExecuteScalar(sql);
            if (res != null && res.ToString() != "")
            {
                return System.Convert.ToInt32(res.ToString());
            }
            else return 0;
        }

        /// <summary>
        /// Same read pattern as GetDni, for the Lat column.
        /// </summary>
        public static int GetLat(int TypSzkoleniaID)
        {
            string sql = "SELECT Lat FROM TypSzkolenia where TypSzkoleniaID=" + TypSzkoleniaID;
            object res = Basic.ExecuteScalar(sql);
            if (res != null && res.ToString() != "")
            {
                return System.Convert.ToInt32(res.ToString());
            }
            else return 0;
        }

        public static int GetTypNumeracjiID(int TypSzkoleniaID)
        {
            string sql = "SELECT TypNumeracjiID FROM TypSzkolenia where TypSzkoleniaID=" + TypSzkoleniaID;
            object res = Basic.ExecuteScalar(sql);
            if (res != null && res.ToString() != "")
            {
                return System.Convert.ToInt32(res.ToString());
            }
            else return 0;
        }

        /// <summary>
        /// TypNumOsobID is the column that CSzkolKlient.GetTyp joins to TypNumeracji.TypID.
        /// </summary>
        public static int GetTypNumeracjiOsobID(int TypSzkoleniaID)
        {
            string sql = "SELECT TypNumOsobID FROM TypSzkolenia where TypSzkoleniaID=" + TypSzkoleniaID;
            object res = Basic.ExecuteScalar(sql);
            if (res != null && res.ToString() != "")
            {
                return System.Convert.ToInt32(res.ToString());
            }
            else return 0;

        }
    }
}
