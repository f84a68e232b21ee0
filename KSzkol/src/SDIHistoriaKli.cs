/*
 * Shows training records for one year in a read-only, maximized grid and lets the caller narrow
 * them by surname, company, month of DataWaznosci and training type. CSzkolenia.GetTable supplies
 * the table, a BindingSource sits between it and the grid, and the filter string is applied to
 * that BindingSource. The single instance comes from Instance and is cleared in Dispose. The _edit
 * flag is true while data is reloaded or the filter cleared, and filtr_TextChanged returns early
 * during those steps. Double-clicking a row opens DodajPrzydzialForm for the current row.
 */
using System;
using System.Data;
using System.Windows.Forms;
using KSzkol.mod_klient;
using KSzkol.mod_szkol;

namespace KSzkol
{
    public partial class SDIHistoriaKli : Form
    {
        /// <summary>
        /// Shared instance handed out by Instance; Dispose sets it back to null, so the next call
        /// builds a fresh form.
        /// </summary>
        public static SDIHistoriaKli aForm = null;
        static public SDIHistoriaKli Instance()
        {
            if (aForm == null) aForm = new SDIHistoriaKli();
            return aForm;
        }

        /// <summary>
        /// Starts true, so filter requests that arrive before Load has bound the data are ignored.
        /// </summary>
        bool _edit = true;
        
        BindingSource klienciBindingSource = new BindingSource();

        public SDIHistoriaKli()
        {
            InitializeComponent();
            this.WindowState = FormWindowState.Maximized;
        }

        DataTable tabKlienci, tabTypSzkol;

        private void SDIHistoriaKli_Load(object sender, EventArgs e)
        {
            CSzkolenia.MakeDataGreadView2(dgvKlienci);

            // Load shows the current year; nudRok_ValueChanged reloads the grid for any other year
            // in the same way.
            tabKlienci = CSzkolenia.GetTable(DateTime.Today.Year, null);
            klienciBindingSource.DataSource = tabKlienci;
            dgvKlienci.DataSource = klienciBindingSource;

            _edit = false;
        }

        public void nudRok_ValueChanged(int value)
        {
            _edit = true;
            CSzkolenia.MakeDataGreadView2(dgvKlienci);

            tabKlienci = CSzkolenia.GetTable(value, null);
            klienciBindingSource.DataSource = tabKlienci;
            dgvKlienci.DataSource = klienciBindingSource;

            _edit = false;
        }

        /// <summary>
        /// Doubles single quotes so that O'Brien becomes O''Brien and stays inside the quoted
        /// literal of the filter expression; null is passed through unchanged.
        /// </summary>
        private static string EscapeFilter(string value)
        {
            if (value == null) return value;
            return value.Replace("'", "''");
        }

        /// <summary>
        /// Each non-empty value adds one condition, joined by AND; for example surname "Kow" and
        /// company "Abc" give "Nazwisko like '%Kow%' AND Firma like '%Abc%'".
        /// </summary>
        public void filtr_TextChanged(DateTimePicker dtp,int value, string nazwisko ,string firma, string szkolenie)
        {
            if (_edit) return;
            string filter = "";
            if (nazwisko!="")
            {
                filter = string.Format("Nazwisko like '%{0}%'", EscapeFilter(nazwisko));   
            }
            if (firma != "")
            {
                if (filter != "") filter += " AND ";
                filter += string.Format("Firma like '%{0}%'", EscapeFilter(firma));
            }
            if (dtp.Checked)
            {
                if (filter != "") filter += " AND ";
                // Covers the whole chosen month: a picker date of 15 March gives 1 March inclusive
                // to 1 April exclusive, written in the current culture's short date format.
                DateTime date = new DateTime(dtp.Value.Year, dtp.Value.Month, 1);
                DateTime date2 = date.AddMonths(1);
                filter += string.Format("DataWaznosci >= '{0}' AND DataWaznosci < '{1}'", date.ToShortDateString(),date2.ToShortDateString());
            }
            // "(Wszystkie)" is the all-types entry added by CTypySzkolenia.FillComboBoxAll, so it
            // adds no condition, just like an empty value.
            if (szkolenie!="" && szkolenie!="(Wszystkie)")
            {
                if (filter != "") filter += " AND ";
                filter += string.Format("Rodzaj = '{0}'", EscapeFilter(szkolenie));
            }

            klienciBindingSource.Filter = filter;
            // Renumbers the Lp column 1, 2, 3… over the rows left visible by the filter.
            int lp = 0;
            foreach (DataGridViewRow row in dgvKlienci.Rows)
            {
                row.Cells["Lp"].Value = ++lp;
            }

            dgvKlienci.Refresh();

        }

        public void btnCzysc_Click(object sender, EventArgs e)
        {
            _edit = true;
            if (klienciBindingSource.Filter != null || klienciBindingSource.Filter != "")
            {
                klienciBindingSource.RemoveFilter();
            }

            int l = 0;
            foreach (DataGridViewRow row in dgvKlienci.Rows)
            {
                row.Cells["Lp"].Value = ++l;
            }

            dgvKlienci.Refresh();

            _edit = false;
        }

        public void llEdytujKlienta_LinkClicked_1(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Current is null when the grid has no rows, and nothing opens.
            DataRowView row = (DataRowView)klienciBindingSource.Current;
            if (row == null) return;

            DodajPrzydzialForm dodajPrzydzialForm = new DodajPrzydzialForm(row);
            dodajPrzydzialForm.Text = "Przydziel nowego osobę do szkolenia";
            dodajPrzydzialForm.ShowDialog();
            dodajPrzydzialForm.Dispose();

        }

        private void dgvKlienci_DoubleClick(object sender, EventArgs e)
        {
            // Passes null sender and arguments, which the link handler does not read.
            llEdytujKlienta_LinkClicked_1(null, null);
        }
    }
}
