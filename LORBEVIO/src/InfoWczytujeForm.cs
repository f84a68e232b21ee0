using System.Windows.Forms;

namespace LORBEVIO
{
    /// <summary>
    /// Small "please wait" window that shows one line of text while a long operation runs.
    /// </summary>
    public partial class InfoWczytujeForm : Form
    {
        public InfoWczytujeForm(string text)
        {
            InitializeComponent();
            lblInfo.Text = text;
        }
    }
}
