using System;
using System.Data;
using System.Windows.Forms;
using LORBEVIO;

namespace KSzkol
{
    /// <summary>
    /// Editor of a certificate stored as HTML, one window in the main window. A text box is the editor.
    /// </summary>
    public partial class MDIChildHtmlEdit : Form
    {
        /// <summary>
        /// Single shared instance, as SDIHistoriaKli's; Dispose sets it back to null.
        /// </summary>
        public static MDIChildHtmlEdit aForm = null;
        static public MDIChildHtmlEdit Instance()
        {
            if (aForm == null) aForm = new MDIChildHtmlEdit();
            return aForm;
        }

        public MDIChildHtmlEdit()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Loads the certificate's HTML into the editor; false when the certificate has none.
        /// </summary>
        public bool WczytajSwiadectwoZBazy(int SwiadectwoID)
        {
            Command cmd = new Command("SELECT HTML FROM Swiadectwa WHERE SwiadectwoID = @SwiadectwoID");
            cmd.AddParameter("@SwiadectwoID", SqlDbType.Int, SwiadectwoID);
            object html = DataBase.Basic.ExecuteScalar(cmd);
            if (html == null || html.ToString() == "")
                return false;
            txtHtml.Text = html.ToString();
            return true;
        }
    }
}
