using System;
using System.Windows.Forms;
using KSzkol.mod_szkol;

namespace KSzkol
{
    /// <summary>
    /// The main window: holds SDIHistoriaKli as its child, and the year, filter and edit controls whose
    /// handlers SDIHistoriaKli exposes.
    /// </summary>
    public partial class MDIMain : Form
    {
        SDIHistoriaKli historia;

        public MDIMain()
        {
            InitializeComponent();
            Text = Helper.FileTitle();
            nudRok.Value = DateTime.Today.Year;
        }

        private void MDIMain_Load(object sender, EventArgs e)
        {
            historia = SDIHistoriaKli.Instance();
            historia.MdiParent = this;
            historia.Show();
            CTypySzkolenia.FillComboBoxAll(cbRodzaj);
        }

        private void nudRok_ValueChanged(object sender, EventArgs e)
        {
            if (historia != null) historia.nudRok_ValueChanged((int)nudRok.Value);
        }

        /// <summary>
        /// Also runs on the month picker's MouseUp: Mono raises no ValueChanged when its check box is
        /// ticked.
        /// </summary>
        private void filtr_TextChanged(object sender, EventArgs e)
        {
            if (historia != null)
                historia.filtr_TextChanged(dtpWaznosc, (int)nudRok.Value, tbNazwisko.Text, tbFirma.Text, cbRodzaj.Text);
        }

        private void btnCzysc_Click(object sender, EventArgs e)
        {
            tbNazwisko.Text = "";
            tbFirma.Text = "";
            dtpWaznosc.Checked = false;
            cbRodzaj.SelectedIndex = 0;
            historia.btnCzysc_Click(sender, e);
        }

        private void llEdytujKlienta_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            historia.llEdytujKlienta_LinkClicked_1(sender, e);
        }

        private void rodzajSzkoleniaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new DodajTypSzkoleniaForm().ShowDialog();
        }
    }
}
