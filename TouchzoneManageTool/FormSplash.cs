using System;
using System.Threading;
using System.Windows.Forms;

namespace TouchzoneManageTool
{
    /// <summary>
    /// Splash screen shown while the program starts. It runs its own message loop on its own
    /// thread, so the start can go on while it is drawn.
    /// </summary>
    public partial class FormSplash : Form
    {
        private volatile bool IsReady = false;

        public FormSplash(int steps)
        {
            InitializeComponent();
            progressBar.Maximum = steps;
        }

        public void ShowSplashScreen(int steps)
        {
            progressBar.Maximum = steps;
            this.Shown += (sender, e) => IsReady = true;
            Thread SplashThread = new Thread(() => Application.Run(this))
            {
                IsBackground = true
            };
            SplashThread.SetApartmentState(ApartmentState.STA);
            SplashThread.Start();
        }

        /// <summary>
        /// True once the splash screen is shown.
        /// </summary>
        public bool Ready()
        {
            return IsReady;
        }

        private delegate void DelegateUpdateProgress(string text);
        /// <summary>
        /// Shows the step and advances the bar by one.
        /// </summary>
        public void UpdateProgress(string text)
        {
            if (this.InvokeRequired)
            {
                DelegateUpdateProgress d = new DelegateUpdateProgress(UpdateProgress);
                this.Invoke(d, new object[] { text });
            }
            else
            {
                lblProgress.Text = text;
                progressBar.PerformStep();
            }
        }
    }
}
