/*
 * Reads companies from the Firma table and puts them into dialogs and combo boxes. The constructor
 * loads one company's fields by id. GetTable and GetTableAll return active companies, and the
 * FillComboBox variants bind Nazwa as the shown text and FirmaID as the value. The two
 * SelectComboBox overloads pick an entry by stepping SelectedIndex through the items until the id
 * or the name matches.
 */
using System.Data;
using System.Windows.Forms;
using LORBEVIO;
using static KSzkol.DataBase;


namespace KSzkol.mod_szkol
{
    class CFirma
    {
        public int FirmaID;
        public string Nazwa = "";
        public string Adres = "";
        public string Telefon = "";
        public string Email = "";
        
        public CFirma(int FirmaID)
        {
            Otworz(FirmaID);
        }

        /// <summary>
        /// Expects a matching row: for an unknown id, dt.Rows[0] throws instead of leaving the
        /// fields empty.
        /// </summary>
        private void Otworz(int FirmaID)
        {
            Command c = new Command("SELECT FirmaID, Nazwa, Adres, Telefon, Email FROM [Firma] WHERE ([FirmaID] = @FirmaID)");
            c.AddParameter("@FirmaID", SqlDbType.NVarChar, FirmaID);
            DataTable dt = Basic.ExecuteDataTable2(c);
            this.FirmaID = int.Parse(dt.Rows[0]["FirmaID"].ToString());
            Nazwa = dt.Rows[0]["Nazwa"].ToString();
            Adres = dt.Rows[0]["Adres"].ToString();
            Telefon = dt.Rows[0]["Telefon"].ToString();
            Email = dt.Rows[0]["Email"].ToString();
           
        }

        public static DataTable GetTable()
        {
            string sql = "SELECT FirmaID, Nazwa FROM Firma where Active=1";
            Command c = new Command(sql);
            DataTable dt2 = Basic.ExecuteDataTable2(c);
            return dt2;
        }
        
        public static string GetNazwa(int id)
        {
            // The int id is joined straight into the SQL text; the method returns "" when the
            // query gives no value.
            string sql = "SELECT Nazwa FROM Firma where FirmaID=" + id;
            object o =  Basic.ExecuteScalar(sql);
            if (o != null)
                return o.ToString();
            else
                return "";
        }
        
        public static DataTable GetTableAll()
        {
            string sql = "SELECT * FROM Firma where Active=1";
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
                b.Value = row2["FirmaID"].ToString();
                cb.DropDownItems.Add(b);
            }

            // The first company is selected whenever at least one was loaded.
            if (dt2.Rows.Count >= 1)
            {
                cb.SelectedItem = cb.DropDownItems[0];
            }
        }
        public static void FillComboBox3(ComboBox cb)
        {
            // Has no Active condition, so inactive companies are listed too; the second item is
            // preselected when there are at least two.
            string sql = "SELECT FirmaID, Nazwa FROM Firma";
            Command c = new Command(sql);
            DataTable dt = Basic.ExecuteDataTable2(c);
            cb.DataSource = dt;
            cb.DisplayMember = "Nazwa";
            cb.ValueMember = "FirmaID";
            if (cb.Items.Count > 1)
                cb.SelectedItem = cb.Items[1];
        }
        public static void FillComboBox2(ComboBox cb)
        {
            // Same as FillComboBox3, but lists only active companies, sorted by name.
            string sql = "SELECT FirmaID, Nazwa FROM Firma where Active=1 order by Nazwa";
            Command c = new Command(sql);
            DataTable dt = Basic.ExecuteDataTable2(c);
            cb.DataSource = dt;
            cb.DisplayMember = "Nazwa";
            cb.ValueMember = "FirmaID";
            if (cb.Items.Count > 1)
                cb.SelectedItem = cb.Items[1];
            
            
        }

        public static void FillComboBox( ComboBox cb)
        {
            DataTable dt2 = GetTable();

            cb.DataSource = dt2;
            cb.DisplayMember = "Nazwa";
            cb.ValueMember = "FirmaID";

            // Selects index 1, not the first company; with a single company no selection is set
            // here.
            if (cb.Items.Count > 1)
            {
                cb.SelectedItem = cb.Items[1];
            }
        }

        /// <summary>
        /// Sets SelectedIndex on every step, so selection-change handlers run for each item tried;
        /// when no id matches, the last item stays selected.
        /// </summary>
        public static void SelectComboBox(ComboBox cb, int id)
        {
            for (int i = 0; i < cb.Items.Count; i++)
            {
                cb.SelectedIndex = i;
                if ((int)cb.SelectedValue == id) return;
            }
        }
        /// <summary>
        /// Matches the shown text exactly and falls back to the first item when no name matches.
        /// </summary>
        public static void SelectComboBox(ComboBox cb, string nazwa)
        {
            for (int i = 0; i < cb.Items.Count; i++)
            {
                cb.SelectedIndex = i;
                if (cb.Text == nazwa) return;
            }
            cb.SelectedIndex = 0;
        }



    }
}
