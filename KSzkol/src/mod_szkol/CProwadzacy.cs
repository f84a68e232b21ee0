/*
 * Loads all instructors from Prowadzacy and binds them to a ComboBox that shows Nazwa and has
 * ProwadzacyID as its value. The first instructor is selected when the list is not empty.
 */
using System.Data;
using System.Windows.Forms;
using LORBEVIO;
using static KSzkol.DataBase;


namespace KSzkol.mod_szkol
{
    class CProwadzacy
    {
        public static DataTable GetTable()
        {
            string sql = "SELECT ProwadzacyID, Nazwa FROM Prowadzacy";
            Command c = new Command(sql);
            DataTable dt2 = Basic.ExecuteDataTable2(c);
            return dt2;

        }

        public static void FillComboBox(ComboBox cb)
        {
            DataTable dt2 = GetTable();

            cb.DataSource = dt2;
            cb.ValueMember = "ProwadzacyID";
            cb.DisplayMember = "Nazwa";
            if (cb.Items.Count > 0)
                cb.SelectedItem = cb.Items[0];            
        }
    }
}
