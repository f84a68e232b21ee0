using System;
using System.Threading;
using System.Windows.Forms;

namespace LORBEVIO
{
    /// <summary>
    /// Shows a failed SQL command with its parameters and the error, and lets the user retry it
    /// (DialogResult.Retry) or abort (DialogResult.Abort). The providers show it with Show or
    /// ShowDialog, then call Wait and read DialogResult; one form is reused for every failure of
    /// the same call.
    /// </summary>
    public partial class ErrorForm : Form
    {
        private bool wybrano = false;

        public ErrorForm(string title, string sqlText, string errorText, Command command)
        {
            InitializeComponent();
            Text = title;
            txtSql.Text = sqlText;
            if (command != null)
                foreach (KWParameter p in command.KWParameterCollection)
                    txtSql.Text += "\r\n" + p.ParameterName + " = " + p.Value;
            txtBlad.Text = errorText;
        }

        /// <summary>
        /// Returns once the user has chosen Retry or Abort, pumping messages while it waits, and then
        /// forgets the choice, so the next failure shown in this form waits for a new one. After
        /// ShowDialog the choice is already made and it returns at once.
        /// </summary>
        public void Wait()
        {
            while (!wybrano)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            wybrano = false;
        }

        private void wybor_Click(object sender, EventArgs e)
        {
            DialogResult = ((Button)sender).DialogResult;
            wybrano = true;
        }
    }
}
