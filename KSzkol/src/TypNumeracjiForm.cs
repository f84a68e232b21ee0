/*
 * Inserts the texts of the name and kind boxes as a new TypNumeracji row, each bound as a
 * parameter of at most 50 characters.
 */
using System;
using System.Windows.Forms;
using LORBEVIO;

namespace KSzkol
{
    /// <summary>
    /// Adds one numbering type (TypNumeracji) and answers OK; Anuluj adds nothing.
    /// </summary>
    public partial class TypNumeracjiForm : Form
    {
        public TypNumeracjiForm()
        {
            InitializeComponent();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Command c = new Command("INSERT INTO [TypNumeracji] ([Nazwa], [Rodzaj]) VALUES (@Nazwa, @Rodzaj)");
            c.AddParameter("@Nazwa", 50, tbNazwa.Text);
            c.AddParameter("@Rodzaj", 50, tbRodzaj.Text);
            DataBase.Basic.ExecuteNonQuery(c);
            // This runs only after ExecuteNonQuery returns, so an insert that throws leaves the
            // dialog open and without OK.
            DialogResult = DialogResult.OK;
        }
    }
}
