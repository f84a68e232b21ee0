/*
 * Shows the course of the row it was opened on and fills the company list. On OK it checks the
 * demo limit and the required fields, then copies the inputs into a new CSzkolKlient and saves it.
 * It closes with OK only when the save succeeds.
 */
using System;
using System.Data;
using System.Windows.Forms;
using KSzkol.mod_szkol;

namespace KSzkol
{
    /// <summary>
    /// Assigns a new person to the course of the history row it was opened on: the person's data,
    /// the participant number and the price are saved through CSzkolKlient.Zapisz(true).
    /// </summary>
    public partial class DodajPrzydzialForm : Form
    {
        DataRowView row;

        public DodajPrzydzialForm(DataRowView row)
        {
            InitializeComponent();
            this.row = row;
            lblSzkolenie.Text = "Szkolenie: " + row["SzkolenieNr"] + "  " + row["Rodzaj"];
            CFirma.FillComboBox(cbFirma);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (!Helper.KursantowDemo())
            {
                MessageBox.Show("Wersja demo nie pozwala wprowadzić więcej kursantów.");
                return;
            }
            // Only surname and participant number are required; first name and birthplace may stay
            // empty.
            if (tbNazwisko.Text == "" || tbKursantNr.Text == "")
            {
                MessageBox.Show("Uzupełnij wszystkie pola");
                return;
            }
            CSzkolKlient przydzial = new CSzkolKlient("");
            przydzial.KursantNr = tbKursantNr.Text;
            przydzial.SzkolenieNr = row["SzkolenieNr"].ToString();
            przydzial.Cena = nudCena.Value;
            przydzial.cKlient.Nazwisko = tbNazwisko.Text;
            przydzial.cKlient.Imie = tbImie.Text;
            przydzial.cKlient.Firma = cbFirma.Text;
            // FindStringExact gives -1 for a typed name not in the list, so FirmaID stays unset
            // and only the Firma text is stored.
            int firma = cbFirma.FindStringExact(cbFirma.Text);
            if (firma >= 0) przydzial.cKlient.FirmaID = (int)((DataRowView)cbFirma.Items[firma])["FirmaID"];
            // Date drops the picker's time of day.
            przydzial.cKlient.DataUr = dtpDataUr.Value.Date;
            przydzial.cKlient.MiejsceUr = tbMiejsceUr.Text;
            try
            {
                przydzial.Zapisz(true);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Nie udało się zapisać zmian z powodu:\n" + ex.Message,
                    "Uwaga", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // On a failed save the dialog stays open with its inputs, so the user can retry.
                return;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
