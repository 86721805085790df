using System;
using System.Windows.Forms;

namespace OPI
{
    /// <summary>
    /// Settings of the e-mail notifications (EmailNotificationManager) and the test mail. Each
    /// value is written to the preferences as soon as it is changed.
    /// </summary>
    public class EmailNotificationUct : UserControl
    {
        public GroupBox gbxMail;
        public Button btnVerify;
        private CheckBox chkUseEmail;
        private CheckBox chkSmtpAuth;
        private CheckBox chkSsl;
        private TextBox txtServer;
        private TextBox txtPort;
        private TextBox txtUser;
        private TextBox txtPassword;
        private TextBox txtFrom;
        private TextBox txtTo;
        private TableLayoutPanel layout;

        public EmailNotificationUct()
        {
            InitializeComponent();
            Traduction();
        }

        private TextBox AddField(string id, int row)
        {
            TextBox textBox = new TextBox { Dock = DockStyle.Fill };
            layout.Controls.Add(new Label { Text = I18n._(id), AutoSize = true, Anchor = AnchorStyles.Left }, 0, row);
            layout.Controls.Add(textBox, 1, row);
            return textBox;
        }

        private void InitializeComponent()
        {
            gbxMail = new GroupBox { Dock = DockStyle.Fill };
            layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 35F));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 65F));
            chkUseEmail = new CheckBox { AutoSize = true };
            layout.Controls.Add(chkUseEmail, 0, 0);
            layout.SetColumnSpan(chkUseEmail, 2);
            txtServer = AddField("OPI.EmailNotificationUct.lblServer", 1);
            txtPort = AddField("OPI.EmailNotificationUct.lblPort", 2);
            chkSmtpAuth = new CheckBox { AutoSize = true };
            chkSsl = new CheckBox { AutoSize = true };
            layout.Controls.Add(chkSmtpAuth, 0, 3);
            layout.Controls.Add(chkSsl, 1, 3);
            txtUser = AddField("OPI.EmailNotificationUct.lblUser", 4);
            txtPassword = AddField("OPI.EmailNotificationUct.lblPassword", 5);
            txtPassword.UseSystemPasswordChar = true;
            txtFrom = AddField("OPI.EmailNotificationUct.lblFrom", 6);
            txtTo = AddField("OPI.EmailNotificationUct.lblTo", 7);
            btnVerify = new Button { Width = 130, Height = 30, FlatStyle = FlatStyle.Flat, BackgroundImageLayout = ImageLayout.Stretch };
            layout.Controls.Add(btnVerify, 1, 8);
            gbxMail.Controls.Add(layout);
            Controls.Add(gbxMail);
            Size = new System.Drawing.Size(460, 330);

            chkUseEmail.Checked = IsTrue(EmailNotificationManager.EMAIL_NOTIFICATION_IS_USED_EMAIL);
            chkSmtpAuth.Checked = IsTrue(EmailNotificationManager.EMAIL_NOTIFICATION_IS_SMTP_AUTH);
            chkSsl.Checked = IsTrue(EmailNotificationManager.EMAIL_NOTIFICATION_ENABLE_SSL);
            txtServer.Text = EmailNotificationManager.EMAIL_NOTIFICATION_SMTP_SERVER;
            txtPort.Text = EmailNotificationManager.EMAIL_NOTIFICATION_SMTP_PORT;
            txtUser.Text = EmailNotificationManager.EMAIL_NOTIFICATION_SMTP_USER;
            txtPassword.Text = EmailNotificationManager.EMAIL_NOTIFICATION_SMTP_PWD;
            txtFrom.Text = EmailNotificationManager.EMAIL_NOTIFICATION_FROM;
            txtTo.Text = EmailNotificationManager.EMAIL_NOTIFICATION_TO;

            chkUseEmail.CheckedChanged += (s, e) => EmailNotificationManager.EMAIL_NOTIFICATION_IS_USED_EMAIL = chkUseEmail.Checked.ToString();
            chkSmtpAuth.CheckedChanged += (s, e) => EmailNotificationManager.EMAIL_NOTIFICATION_IS_SMTP_AUTH = chkSmtpAuth.Checked.ToString();
            chkSsl.CheckedChanged += (s, e) => EmailNotificationManager.EMAIL_NOTIFICATION_ENABLE_SSL = chkSsl.Checked.ToString();
            txtServer.Leave += (s, e) => EmailNotificationManager.EMAIL_NOTIFICATION_SMTP_SERVER = txtServer.Text.Trim();
            txtPort.Leave += (s, e) => EmailNotificationManager.EMAIL_NOTIFICATION_SMTP_PORT = txtPort.Text.Trim();
            txtUser.Leave += (s, e) => EmailNotificationManager.EMAIL_NOTIFICATION_SMTP_USER = txtUser.Text.Trim();
            txtPassword.Leave += (s, e) => EmailNotificationManager.EMAIL_NOTIFICATION_SMTP_PWD = txtPassword.Text;
            txtFrom.Leave += (s, e) => EmailNotificationManager.EMAIL_NOTIFICATION_FROM = txtFrom.Text.Trim();
            txtTo.Leave += (s, e) => EmailNotificationManager.EMAIL_NOTIFICATION_TO = txtTo.Text.Trim();
            btnVerify.Click += btnVerify_Click;
        }

        private static bool IsTrue(string value)
        {
            bool result;
            return bool.TryParse(value, out result) && result;
        }

        public void Traduction()
        {
            gbxMail.Text = I18n._("OPI.EmailNotificationUct.gbxMail");
            chkUseEmail.Text = I18n._("OPI.EmailNotificationUct.chkUseEmail");
            chkSmtpAuth.Text = I18n._("OPI.EmailNotificationUct.chkSmtpAuth");
            chkSsl.Text = I18n._("OPI.EmailNotificationUct.chkSsl");
            btnVerify.Text = I18n._("OPI.EmailNotificationUct.btnVerify");
        }

        /// <summary>
        /// Checks the settings, then sends the test mail.
        /// </summary>
        private void btnVerify_Click(object sender, EventArgs e)
        {
            Validate();
            string error = EmailNotificationManager.Validate();
            if (error.Length == 0)
            {
                Exception sendError = null;
                if (EmailNotificationManager.SendTestMail(ref sendError))
                {
                    MessageBox.Show(I18n._("OPI.EmailNotificationUct.msg.TestMailSent"), gbxMail.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                error = sendError == null ? I18n._("OPI.EmailNotificationUct.msg.NotUsed") : sendError.Message;
            }
            MessageBox.Show(error, gbxMail.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }
}
