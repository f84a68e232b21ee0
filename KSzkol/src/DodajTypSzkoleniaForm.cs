/*
 * Lets the user manage the list of training types in a grid, keeping every add, change and removal
 * in an in-memory DataTable until OK is pressed. The Load handler fills the combo boxes and loads
 * the table behind a BindingSource that feeds the grid. The add, edit and delete buttons work
 * through that BindingSource, and selecting a row copies its values back into the input controls.
 * OK walks the table's row states, passing added or modified rows to CTypySzkolenia.Save and
 * removed ones to CTypySzkolenia.Delete. Cancel closes the form without either call, so the
 * buffered changes are discarded.
 */
using System;
using System.Data;
using System.Windows.Forms;
using KSzkol.mod_szkol;

namespace KSzkol
{
    /// <summary>
    /// Obsluga dodawania nowych typów szkoleń.
    /// </summary>
    public partial class DodajTypSzkoleniaForm : Form
    {
        /// <summary>
        /// Replaced in Load by the table from CSzkolenia.GetTableSzkolenia. The RowState of each
        /// row decides what OK sends on.
        /// </summary>
        DataTable tab = new DataTable();
        /// <summary>
        /// Sits between the table and the grid. Its Current row is the one that edit, delete and
        /// the selection handler act on.
        /// </summary>
        BindingSource bstypy = new BindingSource();
        public DodajTypSzkoleniaForm()
        {
            InitializeComponent();
        }

        private void DodajTypSzkoleniaForm_Load(object sender, EventArgs e)
        {
            Helper.GetCountryList(cbCountries);
            CTypyNumeracji.FillComboBox(typNumeruCB);
            CTypyNumeracji.FillComboBox(typNumeracjiOsobCB);
            CSwiadectwa.FillComboBox(cbSwiadectwo1);
            tab = CSzkolenia.GetTableSzkolenia();
            bstypy.DataSource = tab;
            // Only the three designer columns (Nazwa, Dni, Lat) are shown. The other fields stay
            // in the rows but are hidden from the grid.
            typSzkoleniaDataGridView.AutoGenerateColumns = false;
            typSzkoleniaDataGridView.DataSource = bstypy;
            typSzkoleniaDataGridView.Update();
            // Called directly so the input controls show the first row as soon as the form opens.
            // The handler does not use its arguments.
            typSzkoleniaDataGridView_SelectionChanged(null, null);

        }

        private void dodajBtn_Click(object sender, EventArgs e)
        {
            // Checks only that each list has items, not which one is selected.
            if(typNumeruCB.Items.Count == 0 || typNumeracjiOsobCB.Items.Count == 0 || cbSwiadectwo1.Items.Count == 0)
            {
                MessageBox.Show("Uzupełnij wszystkie pola");
                return;
            }
            // Names must differ exactly: the comparison is case-sensitive and does not trim. Rows
            // removed with Usuń are still in the table until OK, and are passed over.
            foreach (DataRow r in tab.Rows)
            {
                if (r.RowState != DataRowState.Deleted && nazwaTextBox.Text == r["Nazwa"].ToString())
                {
                    MessageBox.Show("Rodzaj szkolenia o tej nazwie już istnieje.");
                    return;
                }
            }
            DataRowView row = (DataRowView)bstypy.AddNew();
            row["Nazwa"] = nazwaTextBox.Text;

            // A numbering type of -1 is stored as a database null instead of an ID.
            if ((int)typNumeruCB.SelectedValue != -1)
                row["TypNumeracjiID"] = (int)typNumeruCB.SelectedValue;
            else row["TypNumeracjiID"] = DBNull.Value;

            row["Dni"] = (int)dniNUD.Value;
            row["Lat"] = (int)latNUD.Value;
            row["Opis"] = opisTextBox.Text;
            if ((int)typNumeracjiOsobCB.SelectedValue != -1)
                row["TypNumOsobID"] = (int)typNumeracjiOsobCB.SelectedValue;
            else row["TypNumOsobID"] = DBNull.Value;

            if (cbSwiadectwo1.SelectedValue != null) 
                row["SwiadectwoID"] = (int)cbSwiadectwo1.SelectedValue;
            else row["SwiadectwoID"] = DBNull.Value;
 
            // Both add and edit always clear this second certificate field.
            row["SwiadectwoID2"] = DBNull.Value;
            row["country"] = cbCountries.SelectedValue.ToString();

            // Committing the new row puts it in the table with RowState Added, which is how OK
            // later finds it.
            row.EndEdit();

            typSzkoleniaDataGridView.Refresh();
        }

        private void edytujBtn_Click(object sender, EventArgs e)
        {
            if (typNumeruCB.Items.Count == 0)
            {
                MessageBox.Show("Typ numeracji musi być ustalony");
                return;
            }
            // Overwrites the selected row in place. A loaded row becomes Modified, while a row
            // added in this session stays Added, so OK saves it only once.
            DataRowView row = (DataRowView)bstypy.Current;    
            if (row != null)
            {   
                row["Nazwa"] = nazwaTextBox.Text;
                if((int)typNumeruCB.SelectedValue != -1)
                    row["TypNumeracjiID"] = (int)typNumeruCB.SelectedValue;
                else row["TypNumeracjiID"] = DBNull.Value;
                row["Dni"] = (int)dniNUD.Value;
                row["Lat"] = (int)latNUD.Value;
                row["Opis"] = opisTextBox.Text;
                if ((int)typNumeracjiOsobCB.SelectedValue != -1)
                    row["TypNumOsobID"] = (int)typNumeracjiOsobCB.SelectedValue;
                else row["TypNumOsobID"] = DBNull.Value;

                if (cbSwiadectwo1.SelectedValue != null) 
                    row["SwiadectwoID"] = (int)cbSwiadectwo1.SelectedValue;
                else row["SwiadectwoID"] = DBNull.Value;

                row["SwiadectwoID2"] = DBNull.Value;
                row["country"] = cbCountries.SelectedValue.ToString();

                bstypy.EndEdit();

               typSzkoleniaDataGridView.Refresh();
            }
        }

        private void usunBtn_Click(object sender, EventArgs e)
        {
            DataRowView row = (DataRowView)bstypy.Current;
            if (row != null)
            {
                // A row that came from the table is only marked Deleted and waits for OK. A row
                // added in this session is dropped outright, so nothing is sent for it.
                bstypy.RemoveCurrent();
                
            }
        }

        private void zastosujBtn_Click(object sender, EventArgs e)
        {
            try 
            {
                // Deleted rows can only be read through their Original version, hence the
                // versioned indexer for the ID. If a call throws, the rows handled before it have
                // already been saved or deleted, and the form stays open.
                foreach (DataRow row in tab.Rows)
                {
                    if (row.RowState == DataRowState.Added || row.RowState == DataRowState.Modified)
                        CTypySzkolenia.Save(row);
                    if (row.RowState == DataRowState.Deleted)
                        CTypySzkolenia.Delete((int)row["TypSzkoleniaID", DataRowVersion.Original]);
                }
                this.DialogResult = System.Windows.Forms.DialogResult.OK;             
                this.Dispose();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Nie udało się zapisać zmian z powodu:\n" + ex.Message,
                    "Uwaga", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }


        private void anulujBtn_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Dispose();
        }

        /// <summary>
        /// An empty string from ToString stands for a DBNull field, so such fields leave their
        /// control unchanged or set to -1. Dni and Lat are unboxed as short, so the cast expects
        /// Int16 columns.
        /// </summary>
        private void typSzkoleniaDataGridView_SelectionChanged(object sender, EventArgs e)
        {
            DataRowView row = (DataRowView)bstypy.Current;

            // Rows whose Nazwa is empty are not copied into the controls.
            if (row != null && (row["Nazwa"]).ToString() != "")
            {
                nazwaTextBox.Text = row["Nazwa"].ToString();
                if ((row["TypNumeracjiID"]).ToString() != "")
                    typNumeruCB.SelectedValue = (int)row["TypNumeracjiID"];
                    
                if ((row["Dni"]).ToString() != "")
                    dniNUD.Value = (short)row["Dni"];
                if ((row["Lat"]).ToString() != "")
                   latNUD.Value = (short)row["Lat"];
                opisTextBox.Text = row["Opis"].ToString();
                if ((row["TypNumOsobID"]).ToString() != "") 
                    typNumeracjiOsobCB.SelectedValue = (int)row["TypNumOsobID"];
                else 
                    typNumeracjiOsobCB.SelectedValue = -1;
                if ((row["SwiadectwoID"]).ToString() != "")
                    cbSwiadectwo1.SelectedValue = (int)row["SwiadectwoID"];
                else
                    cbSwiadectwo1.SelectedValue = -1;

                bstypy.EndEdit();
                cbCountries.SelectedValue = row["country"].ToString();
                cbSwiadectwo1.Update();

            }               
        }

        /// <summary>
        /// The designer wires both "+" buttons to this handler. When TypNumeracjiForm closes with
        /// OK, both numbering combos are refilled so that newly created types can be chosen.
        /// </summary>
        private void btnTyp_Click(object sender, EventArgs e)
        {
            TypNumeracjiForm f = new TypNumeracjiForm();
            if (f.ShowDialog() == DialogResult.OK)
            {
                CTypyNumeracji.FillComboBox(typNumeruCB);
                CTypyNumeracji.FillComboBox(typNumeracjiOsobCB);
            }
        }
    }
}
