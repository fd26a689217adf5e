/*
 * Drives the main window in tests: Gui runs FormMain on its own STA thread against a fresh Device.
 * Click calls a private handler on that thread while the test thread polls Application.OpenForms
 * for dialogs. Each Answer pairs a predicate that recognises one dialog with an action that works
 * its controls through Invoke and returns a label. Click feeds the answers in order and fails on
 * any other dialog. Dispose closes the dialogs, then the window, then the device.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace TouchzoneManageTool.Tests
{
    /// <summary>
    /// An answer to one dialog the program opens: which dialog it takes and what the user does.
    /// </summary>
    public class Answer
    {
        /// <summary>
        /// Takes picks the dialog the answer is for; Act works it from the test thread and returns
        /// the text Click records.
        /// </summary>
        public Func<Form, bool> Takes;
        public Func<Form, string> Act;

        static bool IsMessageBox(Form form) => form.GetType().Name == "MessageBoxForm";

        static string Press(Form form, string button)
        {
            // The private text is read before the button is pressed, while the box is still open.
            string text = (string)form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            form.Invoke(new Action(() => form.Controls.OfType<Button>().First(b => b.Text == button).PerformClick()));
            return text;
        }

        public static Answer Ok => new Answer { Takes = IsMessageBox, Act = f => Press(f, "OK") };
        public static Answer Yes => new Answer { Takes = IsMessageBox, Act = f => Press(f, "Yes") };

        public static Answer Password(string password) => new Answer
        {
            Takes = f => f is FormPassword,
            Act = f =>
            {
                f.Invoke(new Action(() =>
                {
                    // Controls are found by their designer names; btnOk carries DialogResult.OK,
                    // which the click passes to the form.
                    f.Controls["txtPassword"].Text = password;
                    ((Button)f.Controls["btnOk"]).PerformClick();
                }));
                return "password";
            }
        };

        static void Type(Form dialog, string text)
        {
            // The file-name box is the combo box whose Top is nearest the label's: with the label
            // at 400 and boxes at 398 and 30, the differences 2 and 370 pick the first.
            Label label = dialog.Controls.OfType<Label>().First(l => l.Text == "File name:");
            dialog.Controls.OfType<ComboBox>().OrderBy(c => Math.Abs(c.Top - label.Top)).First().Text = text;
            dialog.Controls.OfType<Button>().First(b => b.Text == "Open").PerformClick();
        }

        /// <summary>
        /// Any form with an Open button counts, so OpenFile and TypeFile take the same dialogs.
        /// </summary>
        static bool IsOpenDialog(Form form) => form.Controls.OfType<Button>().Any(b => b.Text == "Open");

        /// <summary>
        /// Goes to the file's folder in the open dialog, picks the file from the list it shows and
        /// presses Open.
        /// </summary>
        public static Answer OpenFile(string file) => new Answer
        {
            Takes = IsOpenDialog,
            Act = f =>
            {
                f.Invoke(new Action(() => Type(f, System.IO.Path.GetDirectoryName(file))));
                ListView list = f.Controls.OfType<ListView>().Single();
                // The list is read again on each call, on the dialog's thread, as it fills only
                // after the folder changes.
                Func<ListViewItem> item = () => (ListViewItem)f.Invoke(new Func<ListViewItem>(() =>
                    list.Items.Cast<ListViewItem>().FirstOrDefault(i => i.Text == System.IO.Path.GetFileName(file))));
                // Polls every 100 ms for up to 5 seconds; a TimeoutException means the file never
                // appeared.
                Device.Wait(() => item() != null, 5000);
                f.Invoke(new Action(() =>
                {
                    item().Selected = true;
                    f.Controls.OfType<Button>().First(b => b.Text == "Open").PerformClick();
                }));
                return "open " + file;
            }
        };

        /// <summary>
        /// Types the file's name in the open dialog and presses Open.
        /// </summary>
        public static Answer TypeFile(string file) => new Answer
        {
            Takes = IsOpenDialog,
            Act = f =>
            {
                f.Invoke(new Action(() => Type(f, file)));
                return "open " + file;
            }
        };

        /// <summary>
        /// Takes the folder the dialog opens at.
        /// </summary>
        public static Answer Folder => new Answer
        {
            Takes = f => f.Controls.OfType<Button>().Any(b => b.Text == "Make New Folder"),
            Act = f =>
            {
                f.Invoke(new Action(() => f.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick()));
                return "folder";
            }
        };

        /// <summary>
        /// While the program waits for the confirmation, does what a user at the device does.
        /// </summary>
        public static Answer OnDevice(Action act) => new Answer
        {
            Takes = f => f is FormConfirmBk,
            Act = f => { act(); return "device"; }
        };
    }

    /// <summary>
    /// The main window on its own UI thread, joined to a fresh stand-in device.
    /// </summary>
    public class Gui : IDisposable
    {
        public readonly Device Device = new Device();
        public FormMain Form;
        private readonly Thread UiThread;

        public Gui()
        {
            // The saved settings are reset, and the system backup folder set to the device's
            // folder, so values from earlier runs do not reach the window.
            Properties.Settings.Default.LastIp = "";
            Properties.Settings.Default.LastBackupSystem = Device.Folder;
            Properties.Settings.Default.LastBackupApp = "";
            Properties.Settings.Default.LastFileDownload = "";
            var shown = new ManualResetEvent(false);
            UiThread = new Thread(() =>
            {
                // The window is built on the UI thread, since WinForms controls belong to the
                // thread that creates them.
                Form = new FormMain(Device.WorkFolder);
                Form.Shown += (s, e) => shown.Set();
                Application.Run(Form);
            });
            UiThread.SetApartmentState(ApartmentState.STA);
            // A background thread does not keep the test process alive.
            UiThread.IsBackground = true;
            UiThread.Start();
            Assert.True(shown.WaitOne(30000));
        }

        public T Get<T>(string name)
        {
            // Reads a private field of the window by name on its UI thread; the cast to T throws
            // if the type differs.
            return (T)Form.Invoke(new Func<object>(() => typeof(FormMain).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form)));
        }

        /// <summary>
        /// The window takes clicks again once a job is done.
        /// </summary>
        public bool Enabled => (bool)Form.Invoke(new Func<bool>(() => Form.Enabled));

        public void OnUi(Action<FormMain> act)
        {
            Form.Invoke(new Action(() => act(Form)));
        }

        /// <summary>
        /// Runs a handler of the window as a click does, answering in turn each dialog it opens;
        /// returns what each answer saw (the text of each message box).
        /// </summary>
        public List<string> Click(string handler, params Answer[] answers)
        {
            MethodInfo method = typeof(FormMain).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance);
            // BeginInvoke leaves the test thread free: a handler that opens a modal dialog does
            // not return until the dialog is answered, so Invoke would wait forever.
            IAsyncResult done = Form.BeginInvoke(new Action(() => method.Invoke(Form, new object[] { Form, EventArgs.Empty })));
            var seen = new List<string>();
            DateTime end = DateTime.Now.AddSeconds(60);
            // Goes on until the handler has returned and every answer is used, failing after 60
            // seconds.
            while (!done.IsCompleted || seen.Count < answers.Length)
            {
                Assert.True(DateTime.Now < end, handler + " did not end; answered: " + string.Join(" | ", seen));
                // The dialog the next answer takes comes first. Otherwise any dialog but
                // FormConfirmBk is picked, so it fails the checks below, while FormConfirmBk may
                // stay open unanswered.
                Form dialog = Dialogs().FirstOrDefault(f => seen.Count < answers.Length && answers[seen.Count].Takes(f))
                    ?? Dialogs().FirstOrDefault(f => !(f is FormConfirmBk));
                if (dialog != null)
                {
                    Assert.True(seen.Count < answers.Length, "Unexpected dialog " + dialog.Text + "; answered: " + string.Join(" | ", seen));
                    Assert.True(answers[seen.Count].Takes(dialog), "Unexpected dialog " + dialog.Text + "; answered: " + string.Join(" | ", seen));
                    seen.Add(answers[seen.Count].Act(dialog));
                    // Gives the answered dialog time to close before the next look, so it is not
                    // answered twice.
                    Thread.Sleep(300);
                }
                Thread.Sleep(100);
            }
            Form.EndInvoke(done);
            Assert.Equal(answers.Length, seen.Count);
            return seen;
        }

        private List<Form> Dialogs()
        {
            try
            {
                // OpenForms can change while it is enumerated, which throws
                // InvalidOperationException; the empty list just makes the caller look again.
                return Application.OpenForms.Cast<Form>().Where(f => !(f is FormMain) && f.Visible && !(f is FormSplash)).ToList();
            }
            catch (InvalidOperationException)
            {
                return new List<Form>();
            }
        }

        public void Dispose()
        {
            try
            {
                // Each dialog is closed on its own thread before the window, and the device is
                // disposed even if closing fails.
                foreach (Form dialog in Dialogs())
                    dialog.Invoke(new Action(dialog.Close));
                Form.Invoke(new Action(Form.Close));
                UiThread.Join(20000);
            }
            finally
            {
                Device.Dispose();
            }
        }
    }
}
