using System.Windows.Forms;

namespace TouchzoneManageTool
{
    /// <summary>
    /// Asks for the password of a backup or restore; empty for none.
    /// </summary>
    public partial class FormPassword : Form
    {
        public FormPassword()
        {
            InitializeComponent();
        }

        /// <summary>
        /// What was typed, "" when nothing.
        /// </summary>
        public string Password
        {
            get { return txtPassword.Text; }
        }
    }
}
