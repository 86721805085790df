using System;
using System.Drawing;
using System.Windows.Forms;
using OPI;

namespace DRADEZA.Forms
{
    /// <summary>
    /// Small modal "please wait" box shown while a background worker runs. The caller starts the
    /// worker, then calls ShowDialog; the worker's completed handler calls Close. progressBar1 is
    /// public because the workers' ProgressChanged handlers set its Value.
    /// </summary>
    public class PopupProgressBar : Form
    {
        public ProgressBar progressBar1;
        private Label lblLoading;

        public PopupProgressBar() : this(false)
        {
        }

        /// <summary>
        /// synchronisingWithPortal is true while lists are pushed to the document portal: the box
        /// then names the portal as what it waits for.
        /// </summary>
        public PopupProgressBar(bool synchronisingWithPortal)
        {
            InitializeComponent();
            try
            {
                string text = I18n._("lblLoading.Text");
                if (!string.IsNullOrEmpty(text))
                {
                    lblLoading.Text = text;
                }
                if (synchronisingWithPortal)
                {
                    Text = "Portail";
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        private void InitializeComponent()
        {
            progressBar1 = new ProgressBar();
            lblLoading = new Label();
            SuspendLayout();
            lblLoading.AutoSize = false;
            lblLoading.Location = new Point(12, 9);
            lblLoading.Size = new Size(296, 20);
            lblLoading.Text = "Chargement en cours...";
            lblLoading.TextAlign = ContentAlignment.MiddleCenter;
            progressBar1.Location = new Point(12, 34);
            progressBar1.Size = new Size(296, 20);
            progressBar1.Style = ProgressBarStyle.Marquee;
            progressBar1.MarqueeAnimationSpeed = 30;
            progressBar1.Minimum = 0;
            progressBar1.Maximum = 100;
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            ClientSize = new Size(320, 66);
            ControlBox = false;
            Controls.Add(lblLoading);
            Controls.Add(progressBar1);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "PopupProgressBar";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "";
            ResumeLayout(false);
        }
    }
}
