/*
 * Edits, tests and saves the SQL Server connection kept in the preferences. The constructor fills
 * the fields from the saved values. ConnectionString builds a string from the current fields, and
 * TestConnexion opens it through GenericSql. SaveConfiguration writes the fields back only after
 * that test succeeds. LoadConfiguration and IsConfigurationChanged share one rule: Windows
 * authentication is on only when the saved flag parses as true and no login is saved. Because of
 * this, the comparison matches what was loaded. The host may call IsConfigurationChanged,
 * ClearControls and SaveConfiguration directly, or the user may press the test and save buttons.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using GenericSql;
using OPI;

namespace DRADEZA.Controls
{
    /// <summary>
    /// The connection to the central lists database when the preferences choose "SQL Server"
    /// (013 uctPreference puts it in its panel). Save tests the connection through the provider the
    /// lists use (GenericSql's "Talvotix.Default.SqlServer", which the exe .config may point at
    /// another served provider) and, when it opens, stores the server, database, login and the
    /// encrypted password, and the connection string LISTDB reads
    /// (CENTRALIZED_DATABASE_CONNECTION_STRING).
    /// </summary>
    public class UctServerConnexion : UserControl
    {
        private TableLayoutPanel tableLayoutPanel1;
        private Label lblServer;
        private Label lblDatabase;
        private Label lblLogin;
        private Label lblPwd;
        public TextBox txtServer;
        public TextBox txtDatabase;
        public CheckBox chkWindowsAuthentication;
        public TextBox txtLogin;
        public TextBox txtPwd;
        public Button btnTest;
        public Button btnSave;

        /// <summary>
        /// InitializeComponent attaches the CheckedChanged handler, so when LoadConfiguration
        /// checks Windows authentication, login and password become disabled.
        /// </summary>
        public UctServerConnexion()
        {
            InitializeComponent();
            Traduction();
            LoadConfiguration();
        }

        /// <summary>
        /// Six 30 px rows in a 190 px control. The Windows check box has no label and sits in
        /// column 1 of row 2. The test and save buttons share row 5 in a flow panel. The
        /// CheckedChanged lambda disables login and password while Windows authentication is
        /// checked.
        /// </summary>
        private void InitializeComponent()
        {
            tableLayoutPanel1 = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 6 };
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 160F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            for (int i = 0; i < 6; i++)
            {
                tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            }
            lblServer = new Label { Anchor = AnchorStyles.Left, AutoSize = true };
            lblDatabase = new Label { Anchor = AnchorStyles.Left, AutoSize = true };
            lblLogin = new Label { Anchor = AnchorStyles.Left, AutoSize = true };
            lblPwd = new Label { Anchor = AnchorStyles.Left, AutoSize = true };
            txtServer = new TextBox { Name = "txtServer", Dock = DockStyle.Fill };
            txtDatabase = new TextBox { Name = "txtDatabase", Dock = DockStyle.Fill };
            chkWindowsAuthentication = new CheckBox { Name = "chkWindowsAuthentication", Dock = DockStyle.Fill, Text = "Windows" };
            txtLogin = new TextBox { Name = "txtLogin", Dock = DockStyle.Fill };
            txtPwd = new TextBox { Name = "txtPwd", Dock = DockStyle.Fill, UseSystemPasswordChar = true };
            btnTest = new Button { Name = "btnTest", Size = new Size(130, 26) };
            btnSave = new Button { Name = "btnSave", Size = new Size(130, 26) };
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Fill, Margin = new Padding(0) };
            buttons.Controls.Add(btnTest);
            buttons.Controls.Add(btnSave);

            tableLayoutPanel1.Controls.Add(lblServer, 0, 0);
            tableLayoutPanel1.Controls.Add(txtServer, 1, 0);
            tableLayoutPanel1.Controls.Add(lblDatabase, 0, 1);
            tableLayoutPanel1.Controls.Add(txtDatabase, 1, 1);
            tableLayoutPanel1.Controls.Add(chkWindowsAuthentication, 1, 2);
            tableLayoutPanel1.Controls.Add(lblLogin, 0, 3);
            tableLayoutPanel1.Controls.Add(txtLogin, 1, 3);
            tableLayoutPanel1.Controls.Add(lblPwd, 0, 4);
            tableLayoutPanel1.Controls.Add(txtPwd, 1, 4);
            tableLayoutPanel1.Controls.Add(buttons, 1, 5);
            Controls.Add(tableLayoutPanel1);
            Size = new Size(480, 190);

            chkWindowsAuthentication.CheckedChanged += (sender, e) => txtLogin.Enabled = txtPwd.Enabled = !chkWindowsAuthentication.Checked;
            btnTest.Click += btnTest_Click;
            btnSave.Click += btnSave_Click;
        }

        private void Traduction()
        {
            lblServer.Text = I18n._("LabelServeur.Text");
            lblDatabase.Text = I18n._("LabelDatabase.Text");
            lblLogin.Text = I18n._("LabelLogin.Text");
            lblPwd.Text = I18n._("LabelPwd.Text");
            btnTest.Text = I18n._("buttonExec.Text");
            btnSave.Text = I18n._("save");
        }

        /// <summary>Fills the fields from the saved preferences (the database defaults to OBSListe).</summary>
        private void LoadConfiguration()
        {
            // If a preference read fails, the error is logged and the fields not yet filled keep
            // their current values.
            try
            {
                txtServer.Text = PreferencesManager.GetValueOfAttribute(OBSConst.PREF_SQL_SERVER_INSTANCE) ?? string.Empty;
                string database = PreferencesManager.GetValueOfAttribute(OBSConst.PREF_SQL_SERVER_DB);
                // A missing or empty saved database falls back to
                // OBSConst.PREF_SQL_SERVER_DB_DEFAULT.
                txtDatabase.Text = string.IsNullOrEmpty(database) ? OBSConst.PREF_SQL_SERVER_DB_DEFAULT : database;
                bool windowsAuthentication;
                // For example, flag "true" with an empty login gives checked. Flag "true" with
                // login "user" gives unchecked, and so does an unparseable flag.
                chkWindowsAuthentication.Checked = bool.TryParse(PreferencesManager.GetValueOfAttribute(OBSConst.PREF_SQL_SERVER_USE_WINDOWS_AUTH), out windowsAuthentication) && windowsAuthentication
                    && string.IsNullOrEmpty(PreferencesManager.GetValueOfAttribute(OBSConst.PREF_SQL_SERVER_USER_LOGIN));
                txtLogin.Text = PreferencesManager.GetValueOfAttribute(OBSConst.PREF_SQL_SERVER_USER_LOGIN) ?? string.Empty;
                // SavedPassword decrypts the stored value when it is encrypted.
                txtPwd.Text = SavedPassword;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// Read from the preferences on every access. A value that Utility.IsPwdCrypted does not
        /// recognise is returned as stored.
        /// </summary>
        private static string SavedPassword
        {
            get
            {
                string pwd = PreferencesManager.GetValueOfAttribute(OBSConst.PREF_SQL_SERVER_USER_PWD) ?? string.Empty;
                return Utility.IsPwdCrypted(pwd) ? Utility.DecryptString(pwd) : pwd;
            }
        }

        /// <summary>The connection string of the fields, in the form the lists use for a SQL Server.</summary>
        public string ConnectionString
        {
            get
            {
                // The Windows form leaves out login and password. Server " srv " and database "db"
                // give "Server=srv;database=db;Integrated Security=true".
                if (chkWindowsAuthentication.Checked)
                {
                    return string.Format("Server={0};database={1};Integrated Security=true", txtServer.Text.Trim(), txtDatabase.Text.Trim());
                }
                // The password is inserted untrimmed, while server, login and database are
                // trimmed.
                return string.Format("Server={0};User ID={1};Password={2};database={3};Persist Security Info=true", txtServer.Text.Trim(), txtLogin.Text.Trim(), txtPwd.Text, txtDatabase.Text.Trim());
            }
        }

        /// <summary>True when the fields differ from what was saved last.</summary>
        public bool IsConfigurationChanged()
        {
            bool windowsAuthentication;
            // Derived exactly as in LoadConfiguration, so an unedited Windows check box compares
            // equal.
            bool savedWindowsAuthentication = bool.TryParse(PreferencesManager.GetValueOfAttribute(OBSConst.PREF_SQL_SERVER_USE_WINDOWS_AUTH), out windowsAuthentication) && windowsAuthentication
                && string.IsNullOrEmpty(PreferencesManager.GetValueOfAttribute(OBSConst.PREF_SQL_SERVER_USER_LOGIN));
            string savedDatabase = PreferencesManager.GetValueOfAttribute(OBSConst.PREF_SQL_SERVER_DB);
            // Login and password count only while Windows authentication is off. The password is
            // compared untrimmed, against the decrypted saved value.
            return txtServer.Text.Trim() != (PreferencesManager.GetValueOfAttribute(OBSConst.PREF_SQL_SERVER_INSTANCE) ?? string.Empty)
                || txtDatabase.Text.Trim() != (string.IsNullOrEmpty(savedDatabase) ? OBSConst.PREF_SQL_SERVER_DB_DEFAULT : savedDatabase)
                || chkWindowsAuthentication.Checked != savedWindowsAuthentication
                || (!chkWindowsAuthentication.Checked && (txtLogin.Text.Trim() != (PreferencesManager.GetValueOfAttribute(OBSConst.PREF_SQL_SERVER_USER_LOGIN) ?? string.Empty)
                    || txtPwd.Text != SavedPassword));
        }

        /// <summary>Empties the fields (centralised lists turned off).</summary>
        public void ClearControls()
        {
            txtServer.Text = string.Empty;
            // The database returns to the default name rather than empty text, matching the
            // fallback in LoadConfiguration.
            txtDatabase.Text = OBSConst.PREF_SQL_SERVER_DB_DEFAULT;
            txtLogin.Text = string.Empty;
            txtPwd.Text = string.Empty;
            // Unchecking fires CheckedChanged when the box was checked, which enables login and
            // password again.
            chkWindowsAuthentication.Checked = false;
        }

        /// <summary>Opens and closes a connection with the fields, through the lists' provider.</summary>
        public bool TestConnexion()
        {
            try
            {
                // The provider is looked up by the constant DEFAULTPROVIDER_SqlServer. If it is
                // not loaded yet, DataAccessConfig is initialised and the lookup is retried once.
                Provider provider = DataAccessConfig.Providers[DataAccessConfig.DEFAULTPROVIDER_SqlServer];
                if (provider == null)
                {
                    DataAccessConfig.Initialize();
                    provider = DataAccessConfig.Providers[DataAccessConfig.DEFAULTPROVIDER_SqlServer];
                }
                // The using block disposes the connection right after Open, so success only means
                // that Open did not throw.
                using (IDbConnection connection = ConnectionFactory.CreateConnection(provider, ConnectionString))
                {
                    connection.Open();
                }
                return true;
            }
            catch (Exception ex)
            {
                // Any failure, including a missing provider, is logged and reported as false.
                LogFileManager.Error("", GetType(), ex);
                return false;
            }
        }

        /// <summary>
        /// Saves the fields once the connection opens. Returns false, saving nothing, when a field
        /// is missing or the connection fails.
        /// </summary>
        public bool SaveConfiguration()
        {
            // Server and database are required, and so is a login unless Windows authentication is
            // checked. An empty password is accepted.
            if (string.IsNullOrEmpty(txtServer.Text.Trim()) || string.IsNullOrEmpty(txtDatabase.Text.Trim())
                || (!chkWindowsAuthentication.Checked && string.IsNullOrEmpty(txtLogin.Text.Trim())))
            {
                MessageBox.Show(I18n._("frmServers.msg.Fillallparameters"), I18n._("Information"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            // The test runs before any write, so a failing connection leaves every preference
            // untouched.
            if (!TestConnexion())
            {
                MessageBox.Show(I18n._("frmMain.msg.ConnexionListValidation"), I18n._("frmServers.msg.Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            PreferencesManager.SetAttributeValue(OBSConst.PREF_SQL_SERVER_INSTANCE, txtServer.Text.Trim());
            PreferencesManager.SetAttributeValue(OBSConst.PREF_SQL_SERVER_DB, txtDatabase.Text.Trim());
            // Stored as lowercase "true" or "false", which bool.TryParse reads back.
            PreferencesManager.SetAttributeValue(OBSConst.PREF_SQL_SERVER_USE_WINDOWS_AUTH, chkWindowsAuthentication.Checked.ToString().ToLower());
            // Saving an empty login under Windows authentication is what lets the load rule
            // restore the check box.
            PreferencesManager.SetAttributeValue(OBSConst.PREF_SQL_SERVER_USER_LOGIN, chkWindowsAuthentication.Checked ? string.Empty : txtLogin.Text.Trim());
            // The password is encrypted before storage. It is stored empty under Windows
            // authentication or when the field is empty.
            PreferencesManager.SetAttributeValue(OBSConst.PREF_SQL_SERVER_USER_PWD, chkWindowsAuthentication.Checked || string.IsNullOrEmpty(txtPwd.Text) ? string.Empty : Utility.EncryptString(txtPwd.Text));
            // Built by ConnectionString from the same fields just validated.
            PreferencesManager.SetAttributeValue(OBSConst.PREF_DB_LISTS_CONNECTION_STRING, ConnectionString);
            return true;
        }

        private void btnTest_Click(object sender, EventArgs e)
        {
            // TestConnexion blocks the UI thread, so the wait cursor is all the feedback while it
            // runs.
            Cursor = Cursors.WaitCursor;
            bool ok = TestConnexion();
            Cursor = Cursors.Default;
            MessageBox.Show(ok ? I18n._("UctServerConnexion.msg.ConnexionOk") : I18n._("frmMain.msg.ConnexionListValidation"),
                I18n._("Information"), MessageBoxButtons.OK, ok ? MessageBoxIcon.Information : MessageBoxIcon.Error);
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            bool saved = SaveConfiguration();
            Cursor = Cursors.Default;
            // SaveConfiguration already showed its failure messages, so only success is announced
            // here.
            if (saved)
            {
                MessageBox.Show(I18n._("OBSPluginOutputWindowsFolder.Msg.SaveConfiguration"), I18n._("Information"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
    }
}
