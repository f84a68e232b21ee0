/*
 * Binds the active certificates from Swiadectwa to a ComboBox that shows Nazwa and has
 * SwiadectwoID as its value. Columns are bound by name, so the order in the SELECT does not
 * matter.
 */
using System.Data;
using System.Windows.Forms;
using LORBEVIO;
using static KSzkol.DataBase;


namespace KSzkol.mod_szkol
{
    class CSwiadectwa
    {
        public static DataTable GetTable()
        {
            string sql = "SELECT Nazwa, SwiadectwoID FROM Swiadectwa where Active = 1";
            Command c = new Command(sql);
            DataTable dt2 = Basic.ExecuteDataTable2(c);
            return dt2;

        }

        public static void FillComboBox(ComboBox cb)
        {
            DataTable dt2 = GetTable();

            cb.DataSource = dt2;
            cb.DisplayMember = "Nazwa";
            cb.ValueMember = "SwiadectwoID";

            // Selects the first certificate by its id; an empty table leaves the selection
            // untouched.
            if (dt2.Rows.Count > 0)
                cb.SelectedValue = dt2.Rows[0]["SwiadectwoID"];

        }
    }
}
