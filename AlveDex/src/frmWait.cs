/*
 * Shows a borderless, topmost wait box with a spinner and a status label, and runs its own message
 * loop on a dedicated STA thread. The three static methods share one instance guarded by Sync.
 * ShowWaitScreen creates the box and waits until it is shown. SetStatus and CloseForm marshal onto
 * the box's thread with BeginInvoke. The expected order is show, then any status updates, then
 * close. A second show while a box is open does nothing.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using OPI;

namespace AlveDex
{
    /// <summary>
    /// The "please wait" window shown while the model's sample document is read: it runs on its
    /// own thread, so it can be opened from a background worker and closed from the screen's
    /// thread.
    /// </summary>
    public class frmWait : Form
    {
        private static frmWait _instance;
        private static readonly object Sync = new object();
        private readonly Label _lblStatus;

        private frmWait()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            TopMost = true;
            BackColor = Color.White;
            ClientSize = new Size(320, 90);
            PictureBox loading = new PictureBox { Location = new Point(12, 25), Size = new Size(40, 40), SizeMode = PictureBoxSizeMode.Zoom };
            // If the spinner image cannot be loaded, the error is logged and the box still opens
            // without it.
            try
            {
                loading.Image = Properties.Resources.ajax_loading;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
            _lblStatus = new Label { Location = new Point(65, 35), AutoSize = true };
            Controls.Add(loading);
            Controls.Add(_lblStatus);
        }

        /// <summary>Opens the window (once) on its own thread and returns when it is shown.</summary>
        public static void ShowWaitScreen()
        {
            lock (Sync)
            {
                if (_instance != null)
                    return;
                // This event is set by Shown, or by finally if the thread fails, so the caller is
                // not left waiting on a failed start.
                ManualResetEvent shown = new ManualResetEvent(false);
                Thread thread = new Thread(() =>
                {
                    try
                    {
                        frmWait form = new frmWait();
                        form.Shown += (s, e) => shown.Set();
                        // _instance is assigned while the caller still holds Sync inside WaitOne,
                        // so CloseForm cannot clear it in between.
                        _instance = form;
                        Application.Run(form);
                    }
                    catch (Exception ex)
                    {
                        LogFileManager.Error("", typeof(frmWait), ex);
                    }
                    finally
                    {
                        shown.Set();
                    }
                });
                // As a background thread it does not keep the process alive if the box is never
                // closed.
                thread.IsBackground = true;
                // Windows Forms needs a single-threaded apartment for the message loop.
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
                // Waits at most 10 seconds and then returns even if the box has not appeared.
                shown.WaitOne(10000);
            }
        }

        public static void SetStatus(string status)
        {
            // The local copy keeps the check and the call on one instance even if CloseForm clears
            // _instance concurrently.
            frmWait form = _instance;
            // BeginInvoke needs a window handle, so updates made before the handle exists are
            // dropped.
            if (form != null && form.IsHandleCreated)
                form.BeginInvoke(new Action(() => form._lblStatus.Text = status));
        }

        public static void CloseForm()
        {
            frmWait form;
            lock (Sync)
            {
                form = _instance;
                // Clearing the field under the lock lets the next ShowWaitScreen open a new box.
                _instance = null;
            }
            if (form != null && form.IsHandleCreated)
                form.BeginInvoke(new Action(form.Close));
        }
    }
}
