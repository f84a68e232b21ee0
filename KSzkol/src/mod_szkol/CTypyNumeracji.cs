/*
 * Reads all numbering types from TypNumeracji. It fills either a RibbonComboBox, with each
 * button's Text and Value both set to Nazwa, or a ComboBox bound to TypID that shows Nazwa.
 */
using System.Data;
using System.Windows.Forms;
using LORBEVIO;
using static KSzkol.DataBase;


namespace KSzkol.mod_szkol
{
    class CTypyNumeracji
    {
        public static DataTable GetTable()
        {
            string sql = "SELECT TypID, Nazwa, Rodzaj FROM TypNumeracji";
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
                b.Value = row2["Nazwa"].ToString();
                cb.DropDownItems.Add(b);
            }

            if (dt2.Rows.Count >= 1)
            {
                cb.SelectedItem = cb.DropDownItems[0];
            }
        }

        public static void FillComboBox(ComboBox cb)
        {

            DataTable dt2 = GetTable();

            cb.DataSource = dt2;
            cb.DisplayMember = "Nazwa";
            cb.ValueMember = "TypID";
            // Unlike the Ribbon overload, this has no row-count check, so an empty table makes
            // Rows[0] throw.
            cb.SelectedValue = dt2.Rows[0]["TypID"];
        }

      
    }
}
