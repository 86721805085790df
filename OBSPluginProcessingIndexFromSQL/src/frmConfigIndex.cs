/*
 * Dialog that edits the SQL configuration used to produce index values. The user picks a database
 * engine, fills in the connection fields, writes a query that may contain <<IndexName>>
 * placeholders, tests it and saves it. Results go into public static fields, so they outlive the
 * form instance: currIndexSql holds one IndexSQL configuration per model Id, and an empty Id marks
 * the default configuration. When models are supplied, comboBoxTemplates switches between them.
 * Each switch first runs OnchangeModelSaveCurrentConfig, which compares the fields with the
 * _originalIndexSQL snapshot and offers to save, then LoadIndexSqlConfiguration refills the fields
 * for the new model. Saving always runs TestConnection before ValidateConfiguration.
 */
using DRADEZA;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace OBSPluginProcessingIndexFromSQL
{
    /// <summary>
    /// Summary description for frmConfig.
    /// </summary>
    public partial class frmConfigIndex : Form
    {
        /// <summary>
        /// Set to true by ValidateConfiguration after a successful save and reset to false by
        /// initialize. It is static, so every instance shares it and it survives the form closing.
        /// </summary>
        public static bool ConfigValidated;

        /// <summary>
        /// Last configuration built or looked up by this form. Besides saving, frmConfigIndex_Shown
        /// reads its Serveur to name a missing ODBC data source.
        /// </summary>
        public static IndexSQL indexSql;

        /// <summary>
        /// Container whose Configurations list holds one IndexSQL per model Id.
        /// ValidateConfiguration creates it lazily when it is still null at save time.
        /// </summary>
        public static Index currIndexSql;

        /// <summary>
        /// Indexes that getrequest accepts as placeholders: the common indexes, plus the current
        /// model's indexes when a real model is selected.
        /// </summary>
        private List<Index> _listIndex = new List<Index>();

        /// <summary>
        /// Copy of the constructor's index list, used to rebuild _listIndex whenever the model
        /// changes.
        /// </summary>
        private List<Index> _listCommonIndex;

        /// <summary>
        /// Copy of the selected models taken before the default entry is inserted, so it never
        /// contains that entry. It stays null when the form is opened without models, and
        /// ValidateConfiguration then closes the form after saving.
        /// </summary>
        private List<Model> _ladModels;

        /// <summary>
        /// Compared with Index.PluginProducer so that the right-click menu leaves out the indexes
        /// this plugin produces itself.
        /// </summary>
        private string FreindlyName;

        /// <summary>
        /// Cached values of the loaded configuration. InitUI(false) restores them when the user
        /// switches back to the loaded engine.
        /// </summary>
        private string _indexSqlServer;
        private string _indexSqlPort;
        private string _indexSqlLogin;
        private string _indexSqlPwd;
        private string _indexSqlRequest;
        private string _indexSqlSgbd;
        private string _indexSqlDB;
        /// <summary>
        /// Model Id of the configuration being edited. An empty string means the default
        /// configuration, and ValidateConfiguration and btnDelete_Click match on it.
        /// </summary>
        private string _idLadModel = string.Empty;
        private Model _currentModel;
        /// <summary>
        /// Baseline snapshot of the fields. OnchangeModelSaveCurrentConfig compares the current
        /// fields with it to decide whether there are unsaved edits.
        /// </summary>
        private IndexSQL _originalIndexSQL;
        /// <summary>
        /// Re-entrancy flag: set before comboBoxTemplates_SelectedIndexChanged resets the selection
        /// itself, so the nested event skips the save prompt.
        /// </summary>
        private bool _prevent;
        /// <summary>
        /// Answer to the last save prompt. A Cancel here stops the template change handler from
        /// loading another model.
        /// </summary>
        private DialogResult _result;
        /// <summary>
        /// Set when the saved ODBC data source is missing from the list. frmConfigIndex_Shown
        /// reports it once and clears it.
        /// </summary>
        private bool dsODBCnotFound = false;
        /// <summary>
        /// Mouse point of the last right-click in the query box. ItemClicked reads it to choose
        /// where to insert the placeholder.
        /// </summary>
        private Point Position;

        /// <summary>
        /// Initializes a new instance of the <see cref="frmConfigIndex"/> class.
        /// </summary>
        /// <param name="title">The title.</param>
        /// <param name="freindlyName">The name of the producing plugin.</param>
        /// <param name="ListIndex">The available indexes.</param>
        /// <param name="selectedLadModels">The selected models.</param>
        public frmConfigIndex(string title, string freindlyName, List<Index> ListIndex, List<Model> selectedLadModels)
        {
            // The order matters: initialize creates the controls before tradution and CustomUI
            // touch them. InitCbxLadModels runs last because it reads the index lists and
            // currIndexSql.
            initialize(title, selectedLadModels);
            tradution();
            CustomUI();
            FreindlyName = freindlyName;
            this._listCommonIndex = new List<Index>(ListIndex);
            _listIndex = new List<Index>(ListIndex);
            // Clears the shared static so a new configuration starts empty.
            currIndexSql = null;
            InitCbxLadModels(selectedLadModels);
        }

        /// <summary>
        /// Opens the dialog on an existing Index whose configurations are edited in place. A null
        /// argument leaves currIndexSql as it already was, unlike the other constructor, which
        /// resets it.
        /// </summary>
        public frmConfigIndex(string title, Index _indexSql, string freindlyName, List<Index> ListIndex, List<Model> selectedLadModels)
        {
            initialize(title, selectedLadModels);
            tradution();
            CustomUI();
            if (_indexSql != null)
            {
                currIndexSql = _indexSql;
            }
            FreindlyName = freindlyName;
            this._listCommonIndex = new List<Index>(ListIndex);
            _listIndex = new List<Index>(ListIndex);
            InitCbxLadModels(selectedLadModels);
        }

        /// <summary>
        /// Must run before any control is used. It binds the engine list to the IndexSQL.SGBD enum
        /// values, selects the first one and resets ConfigValidated for this session.
        /// </summary>
        public void initialize(string title, List<Model> selectedLadModels)
        {
            InitializeComponent();
            Text = title;
            comboBoxSgbdSemiAuto.DataSource = Enum.GetValues(typeof(IndexSQL.SGBD));
            comboBoxSgbdSemiAuto.SelectedIndex = 0;
            ConfigValidated = false;
            if (selectedLadModels != null)
            {
                // Copied so that the default entry, which InitCbxLadModels later inserts into the
                // caller's list, does not appear in _ladModels.
                _ladModels = new List<Model>(selectedLadModels);
            }
        }

        /// <summary>
        /// Replaces the designer texts with localized strings looked up by key.
        /// </summary>
        private void tradution()
        {
            btnValidate.Text = OPI.I18n._("btnValider.Text");
            btnClose.Text = OPI.I18n._("Fermer");
            btnfind.Text = OPI.I18n._("btnBrowse.Text");
            btnTestCnx.Text = OPI.I18n._("buttonExec.Text");

            lblSGBDSemiAuto.Text = OPI.I18n._("LabelSgbd.Text");
            lblServerSemiAuto.Text = OPI.I18n._("LabelServeur.Text");
            lblPortSemiAuto.Text = OPI.I18n._("LabelPort.Text");
            lblDatabaseAuto.Text = OPI.I18n._("LabelDatabase.Text");
            lblUserAuto.Text = OPI.I18n._("LabelLogin.Text");
            lblPasswordAuto.Text = OPI.I18n._("LabelPwd.Text");
            labelRequete.Text = OPI.I18n._("uctAddListAuto.labelRequetes");
            labelResult.Text = OPI.I18n._("uctAddListAuto.labelResult");

            labelTemplate.Text = OPI.I18n._("labelTemplate.Text");
            groupBoxConfig.Text = OPI.I18n._("groupBoxConfig.Text");
            btnDelete.Text = OPI.I18n._("Supprimer");
        }

        private void CustomUI()
        {
            // set text labels color and button background
            lblDatabaseAuto.ForeColor = OBSConst.gbxForeColor;
            lblPasswordAuto.ForeColor = OBSConst.gbxForeColor;
            lblPortSemiAuto.ForeColor = OBSConst.gbxForeColor;
            lblSGBDSemiAuto.ForeColor = OBSConst.gbxForeColor;
            lblServerSemiAuto.ForeColor = OBSConst.gbxForeColor;
            lblUserAuto.ForeColor = OBSConst.gbxForeColor;
            labelRequete.ForeColor = OBSConst.gbxForeColor;
            labelResult.ForeColor = OBSConst.gbxForeColor;
            groupBoxConfig.ForeColor = OBSConst.gbxForeColor;

            // Each call loads a fresh image from the path held in OBSConst. The hover handlers
            // below swap these images in the same way.
            btnValidate.BackgroundImage = Image.FromFile(OBSConst.btnOKBackgroundImage);
            btnClose.BackgroundImage = Image.FromFile(OBSConst.btnCancelBackgroundImage);
            btnTestCnx.BackgroundImage = Image.FromFile(OBSConst.btnTest130BackgroundImage);
            btnfind.BackgroundImage = Image.FromFile(OBSConst.btnSearch130BackgroundImage);
            btnDelete.BackgroundImage = Image.FromFile(OBSConst.btnDelete130BackgroundImage);
            btnRefreshODBC.BackgroundImage = Image.FromFile(OBSConst.btnRefreshODBCBackgroundImage);
        }

        /// <summary>
        /// Without models, the template row and the third footer column are collapsed to zero size,
        /// and the single configuration is loaded directly. With models, the combo box drives
        /// loading through comboBoxTemplates_SelectedIndexChanged.
        /// </summary>
        private void InitCbxLadModels(List<Model> selectedLadModels)
        {
            try
            {
                if (selectedLadModels == null)
                {
                    tableLayoutPanelPrincipal.RowStyles[0].Height = 0;
                    tableLayoutPanelFooterButtons.ColumnStyles[2].Width = 0;
                    LoadIndexSqlConfiguration();
                }
                else
                {
                    IndexSQL indexSqlItem = null;

                    // Placeholder entry with an empty Id that stands for the default
                    // configuration. It is inserted into the caller's own list, so that list gains
                    // it too.
                    Model model = new Model();
                    model.Id = string.Empty;
                    model.Name = OPI.I18n._("OBSPluginProcessingIndexFromSQL.frmConfigIndex.Item.Default"); ;
                    selectedLadModels.Insert(0, model);
                    comboBoxTemplates.DataSource = selectedLadModels;

                    if (currIndexSql != null)
                    {
                        // Only the first stored configuration decides which model is preselected.
                        indexSqlItem = currIndexSql.Configurations.FirstOrDefault();
                    }

                    if (indexSqlItem != null)
                    {
                        // If no model has that Id, FirstOrDefault yields null, IndexOf(null)
                        // returns -1, and the combo box is left with no selection.
                        comboBoxTemplates.SelectedIndex = selectedLadModels.IndexOf(selectedLadModels.Where(i => i.Id == indexSqlItem.IdModel).FirstOrDefault());
                    }

                    comboBoxTemplates.DisplayMember = "Name";
                    tableLayoutPanelPrincipal.RowStyles[0].Height = 40;
                }
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("", this.GetType(), ex);
            }
        }

        /// <summary>
        /// Picks the configuration whose IdModel equals the current model's Id, or the one with an
        /// empty IdModel when no model is selected. It copies that configuration into both the
        /// cache fields and the text boxes. If none is found, it falls back to
        /// ClearSQLConfiguration.
        /// </summary>
        private void LoadIndexSqlConfiguration()
        {
            try
            {
                if (currIndexSql != null && currIndexSql.Configurations != null)
                {
                    if (_currentModel != null)
                    {
                        indexSql = currIndexSql.Configurations.Where(i => i.IdModel == _currentModel.Id).FirstOrDefault();
                    }
                    else
                    {
                        indexSql = currIndexSql.Configurations.Where(i => i.IdModel == string.Empty).FirstOrDefault();
                    }

                    if (indexSql != null)
                    {
                        // Cached before the engine is selected, so that
                        // comboBoxSgbdSemiAuto_SelectedIndexChanged sees the loaded engine and
                        // does not clear the fields as if the user had switched engines.
                        _indexSqlSgbd = indexSql.sgbd;
                        comboBoxSgbdSemiAuto.SelectedItem = Enum.Parse(typeof(IndexSQL.SGBD), indexSql.sgbd);

                        if (indexSql.sgbd == IndexSQL.SGBD.ODBC.ToString())
                        {
                            // Only works if the data-source list is already filled. The engine
                            // change handler fills it from the registry when ODBC is selected.
                            if (comboBoxDataSourceODBC.Items.Contains(indexSql.Serveur))
                            {
                                comboBoxDataSourceODBC.Text = indexSql.Serveur;
                            }
                            else
                            {
                                dsODBCnotFound = true;
                            }
                        }
                        _indexSqlServer = txtBoxServerSemiAuto.Text = indexSql.Serveur;
                        _indexSqlDB = txtBoxDBSemiAuto.Text = indexSql.BD;
                        _indexSqlPort = txtBoxPortSemiAuto.Text = indexSql.Port;
                        _indexSqlLogin = txtBoxUserSemiAuto.Text = indexSql.Login;
                        // When Utility.IsPwdCrypted recognizes the password, it is decrypted, and
                        // the plain value is written back into the stored configuration object as
                        // well as into the cache and the text box.
                        _indexSqlPwd = txtBoxPwdSemiAuto.Text = indexSql.Password = Utility.IsPwdCrypted(indexSql.Password) ? Utility.DecryptString(indexSql.Password) : indexSql.Password;
                        _indexSqlRequest = richTextBoxReqSemiAuto.Text = indexSql.Requete;
                        btnDelete.Enabled = true;
                        dataGridViewRtSemiAuto.DataSource = null;
                        // Snapshot taken after the fields are filled, so an untouched form
                        // compares equal and raises no save prompt.
                        _originalIndexSQL = indexSql.Clone() as IndexSQL;
                    }
                    else
                    {
                        ClearSQLConfiguration();
                    }
                }
                else
                {
                    ClearSQLConfiguration();
                }
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("", this.GetType(), ex);
            }
        }

        /// <summary>
        /// Resets the cache and the fields for a model that has no configuration yet. The baseline
        /// is built from the empty fields and the current model Id, so a blank form counts as
        /// unmodified. Delete is disabled because there is nothing to remove.
        /// </summary>
        private void ClearSQLConfiguration()
        {
            try
            {
                _indexSqlServer = _indexSqlDB = _indexSqlPort = _indexSqlLogin = _indexSqlPwd = _indexSqlSgbd = _indexSqlRequest = string.Empty;
                dataGridViewRtSemiAuto.DataSource = null;
                comboBoxSgbdSemiAuto.SelectedIndex = 0;
                _originalIndexSQL = new IndexSQL(comboBoxSgbdSemiAuto.Text, "", "", "", "", "", "", _idLadModel);
                InitUI(true);
                btnDelete.Enabled = false;
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("", this.GetType(), ex);
            }
        }

        /// <summary>
        /// Launches SQL request testing.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Arguments</param>
        private void btnTestCnx_Click(object sender, EventArgs e)
        {
            // The wait cursor is restored after TestConnection returns. That method reports its
            // own errors with message boxes.
            Cursor = Cursors.WaitCursor;

            TestConnection();

            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Tests the connection
        /// </summary>
        private bool TestConnection()
        {
            // Clears the previous result grid and checks that a query was entered. It then builds
            // a connection string and picks a provider for the selected engine, substitutes the
            // placeholders through getrequest, and runs the query, binding the result to the grid.
            // It returns true only when the query ran, which is the condition for saving.
            dataGridViewRtSemiAuto.DataSource = null;

            //Vérification des champs saisis par l'utilisateur
            if (string.IsNullOrEmpty(richTextBoxReqSemiAuto.Text))
            {
                MessageBox.Show(OPI.I18n._("OBSPluginProcessingIndexFromSQL.frmConfigIndex.textMsg"), OPI.I18n._("SolleLor.Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            var connectionString = default(string);
            GenericSql.Provider provider = null;
            // Provider settings are loaded on first use, before the Providers dictionary is read
            // by key.
            if (!GenericSql.DataAccessConfig.Initialized) GenericSql.DataAccessConfig.Initialize(); // the providers, when nothing has read them yet
            switch (comboBoxSgbdSemiAuto.SelectedItem.ToString())
            {
                case("MySQL"):
                    if (string.IsNullOrEmpty(txtBoxServerSemiAuto.Text))
                    {
                        MessageBox.Show(OPI.I18n._("OBSPluginProcessingIndexFromSQL.frmConfigIndex.textMsg"), OPI.I18n._("SolleLor.Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                    connectionString = "DRIVER={MySQL ODBC 3.51 Driver};" +
                           string.Format(@" SERVER={0}; PORT={1}; DATABASE={2}; USER={3}; PASSWORD={4}; OPTION=0;",
                           txtBoxServerSemiAuto.Text, txtBoxPortSemiAuto.Text, txtBoxDBSemiAuto.Text, txtBoxUserSemiAuto.Text, txtBoxPwdSemiAuto.Text);
                    provider = GenericSql.DataAccessConfig.Providers["Talvotix.Default.Odbc"];
                    break;

                case ("SQLServer"):
                    if (string.IsNullOrEmpty(txtBoxServerSemiAuto.Text))
                    {
                        MessageBox.Show(OPI.I18n._("OBSPluginProcessingIndexFromSQL.frmConfigIndex.textMsg"), OPI.I18n._("SolleLor.Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                    // Example: server "srv", user "u", password "p", database "d" produce
                    // "Server=srv;User ID=u;Password=p;database=d;Persist Security Info=true". The
                    // port field is not used in this branch.
                    connectionString = string.Format("Server={0};User ID={1};Password={2};database={3};Persist Security Info=true", txtBoxServerSemiAuto.Text, txtBoxUserSemiAuto.Text, txtBoxPwdSemiAuto.Text, txtBoxDBSemiAuto.Text);
                    provider = GenericSql.DataAccessConfig.Providers["Talvotix.Default.SqlServer"];
                    break;

                case ("CompactSQL"):
                    // The server box holds the file path chosen through btnfind. No field is
                    // required here, and the password part is added only when one is typed.
                    if (string.IsNullOrEmpty(txtBoxPwdSemiAuto.Text))
                    {
                        connectionString = "Data Source=" + txtBoxServerSemiAuto.Text + ";Persist Security Info=False;";
                    }
                    else
                    {
                        connectionString = string.Format("Data Source=" + txtBoxServerSemiAuto.Text + ";Password ={0};Persist Security Info=False;", txtBoxPwdSemiAuto.Text);
                    }
                    provider = GenericSql.DataAccessConfig.Providers["Talvotix.Default.SqlCompact"];
                    break;

                case ("ODBC"):
                    // The string is built only when the data-source list has entries. Otherwise it
                    // stays null, and the check below stops the test.
                    if (comboBoxDataSourceODBC.Items.Count > 0)
                    {
                        connectionString = string.Format("Provider=MSDASQL;Pwd={0};Persist Security Info=false;Uid={1};DSN={2}", txtBoxPwdSemiAuto.Text, txtBoxUserSemiAuto.Text, comboBoxDataSourceODBC.Text);
                    }
                    if(string.IsNullOrEmpty(connectionString))
                    {
                        MessageBox.Show(OPI.I18n._("OBSPluginProcessingIndexFromSQL.frmConfigIndex.textMsg"), OPI.I18n._("SolleLor.Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                    provider = GenericSql.DataAccessConfig.Providers["Talvotix.Default.Odbc"];
                    break;

                default:
                    break;
            }

            GenericSql.DBHelper dbh = new GenericSql.DBHelper(provider);

            //Creation de la requete SQL
            using (IDbConnection cnx = GenericSql.ConnectionFactory.CreateConnection(provider, connectionString))
            {
                System.Data.DataSet ds = null;
                // A null result means getrequest has already shown its error, so no second message
                // is shown here.
                string request = getrequest();
                if (request == null)
                {
                    return false;
                }
                try
                {
                    //Execution de la requête
                    ds = dbh.ExecuteDataset(cnx, CommandType.Text, request);

                    this.dataGridViewRtSemiAuto.DataSource = ds;
                    // The grid shows the dataset member named "Table", which is the default name
                    // DbDataAdapter.Fill gives the first result table.
                    this.dataGridViewRtSemiAuto.DataMember = "Table";
                }
                catch (Exception ex)
                {
                    //Pb lors de la requête
                    OPI.LogFileManager.Error(String.Format("Une erreur est survenue lors de l'exécution de la requête: {0}", request), this.GetType(), ex);
                    MessageBox.Show(OPI.I18n._("OBSPluginProcessingIndexFromSQL.frmConfigIndex.textMsg"), OPI.I18n._("SolleLor.Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                return true;
            }
        }

        private string getrequest()
        {
            // Builds a runnable test query. Each "<<" becomes "#", and the text is split on '#'.
            // Every piece containing ">>" contributes the text before it as an index name.
            // Example: "SELECT a FROM t WHERE id=<<Num>>" becomes "...id=#Num>>" and gives the
            // pieces "SELECT a FROM t WHERE id=" and "Num>>", so the name is "Num". If Num is in
            // _listIndex, "#Num>>" is replaced by "0", giving "...id=0". Any literal '#' in the
            // query also acts as a split point.
            string req = richTextBoxReqSemiAuto.Text.Replace("<<", "#").Trim();
            string[] tabrq = req.Split('#');
            List<string> tabnrq = new List<string>();

            for (int i = 0; i < tabrq.Length; i++)
            {
                if (tabrq[i].Contains(">>"))
                {
                    tabnrq.Add(tabrq[i].Remove(tabrq[i].IndexOf(">>")));
                }
            }

            foreach (string indexName in tabnrq)
            {
                // Names are checked only against _listIndex, which depends on the selected model.
                // The first unknown name shows an error and yields null.
                if (_listIndex.Find(item => item.Name == indexName) != null)
                {
                    req = req.Replace("#" + indexName + ">>", "0");
                }
                else
                {
                    MessageBox.Show(OPI.I18n._("OBSPluginProcessingIndexFromSQL.frmConfigIndex.InvalidIndexNameOnRequest"), OPI.I18n._("SolleLor.Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    req = null;
                    break;
                }
            }

            // Only this returned copy has its placeholders replaced. The query box, which
            // ValidateConfiguration saves, keeps the <<Name>> markers.
            return req;
        }

        private void comboBoxDataSourceODBC_SelectedIndexChanged(object sender, EventArgs e)
        {
            //Le DSN a t-il été changé
            //Si oui on efface les champs d'identification
            if (!comboBoxDataSourceODBC.Text.Equals(_indexSqlServer))
            {
                txtBoxUserSemiAuto.Text = "";
                txtBoxPwdSemiAuto.Text = "";
            }
        }

        private void comboBoxSgbdSemiAuto_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (comboBoxSgbdSemiAuto != null)
                {
                    // Switching to a different engine than the loaded one clears the fields.
                    // Selecting the loaded engine again restores the cached values through
                    // InitUI(false).
                    InitUI(!comboBoxSgbdSemiAuto.SelectedValue.ToString().Equals(_indexSqlSgbd));
                    switch (((IndexSQL.SGBD)(comboBoxSgbdSemiAuto.SelectedValue)))
                    {
                        //MySQL
                        case IndexSQL.SGBD.MySQL:
                            lblDatabaseAuto.Visible = true;
                            lblPasswordAuto.Visible = true;
                            lblPortSemiAuto.Visible = true;
                            lblServerSemiAuto.Visible = true;
                            lblUserAuto.Visible = true;
                            txtBoxDBSemiAuto.Visible = true;
                            txtBoxPortSemiAuto.Visible = true;
                            txtBoxPwdSemiAuto.Visible = true;
                            txtBoxServerSemiAuto.Visible = true;
                            txtBoxUserSemiAuto.Visible = true;
                            txtBoxServerSemiAuto.ReadOnly = false;
                            btnfind.Visible = false;
                            comboBoxDataSourceODBC.Visible = false;
                            btnRefreshODBC.Visible = false;
                            txtBoxServerSemiAuto.Visible = true;
                            lblServerSemiAuto.Text = OPI.I18n._("LabelServeur.Text");
                            // The last two rows of tableLayoutPanelSGBDConfig are shown one at a
                            // time. The row before last is 40 high for this engine and for
                            // SQLServer, the last row is 40 high for CompactSQL, and both are
                            // hidden for ODBC.
                            tableLayoutPanelSGBDConfig.RowStyles[tableLayoutPanelSGBDConfig.RowCount - 2].Height = 40f;
                            tableLayoutPanelSGBDConfig.RowStyles[tableLayoutPanelSGBDConfig.RowCount - 1].Height = 0f;
                            break;
                        //SQLServer
                        case IndexSQL.SGBD.SQLServer:
                            lblPortSemiAuto.Visible = false;
                            txtBoxPortSemiAuto.Visible = false;
                            comboBoxDataSourceODBC.Visible = false;
                            btnRefreshODBC.Visible = false;
                            txtBoxServerSemiAuto.Visible = true;
                            lblDatabaseAuto.Visible = true;
                            lblPasswordAuto.Visible = true;
                            lblServerSemiAuto.Visible = true;
                            lblUserAuto.Visible = true;
                            txtBoxDBSemiAuto.Visible = true;
                            txtBoxPwdSemiAuto.Visible = true;
                            txtBoxServerSemiAuto.Visible = true;
                            txtBoxUserSemiAuto.Visible = true;
                            txtBoxServerSemiAuto.ReadOnly = false;
                            btnfind.Visible = false;
                            lblServerSemiAuto.Text = OPI.I18n._("LabelServeur.Text");
                            tableLayoutPanelSGBDConfig.RowStyles[tableLayoutPanelSGBDConfig.RowCount - 2].Height = 40f;
                            tableLayoutPanelSGBDConfig.RowStyles[tableLayoutPanelSGBDConfig.RowCount - 1].Height = 0f;
                            break;
                        //CompactSQL
                        case IndexSQL.SGBD.CompactSQL:
                            lblDatabaseAuto.Visible = false;
                            lblPasswordAuto.Visible = true;
                            lblPortSemiAuto.Visible = false;
                            lblServerSemiAuto.Visible = true;
                            lblUserAuto.Visible = false;
                            txtBoxDBSemiAuto.Visible = false;
                            txtBoxPortSemiAuto.Visible = false;
                            txtBoxPwdSemiAuto.Visible = true;
                            txtBoxServerSemiAuto.Visible = true;
                            //"Source de donnée"
                            lblServerSemiAuto.Text = OPI.I18n._("LabelServeurSDF.Text");
                            // The data-source path can only be set through btnfind's file dialog,
                            // since the box is read-only for this engine.
                            txtBoxServerSemiAuto.ReadOnly = true;
                            txtBoxUserSemiAuto.Visible = false;
                            tableLayoutPanelSGBDConfig.RowStyles[tableLayoutPanelSGBDConfig.RowCount - 2].Height = 0f;
                            tableLayoutPanelSGBDConfig.RowStyles[tableLayoutPanelSGBDConfig.RowCount - 1].Height = 40f;
                            btnfind.Dock = DockStyle.Left;
                            btnfind.Visible = true;
                            comboBoxDataSourceODBC.Visible = false;
                            btnRefreshODBC.Visible = false;
                            txtBoxServerSemiAuto.Visible = true;
                            break;

                        case IndexSQL.SGBD.ODBC:

                            lblDatabaseAuto.Visible = false;
                            lblPasswordAuto.Visible = true;
                            lblPortSemiAuto.Visible = false;
                            lblServerSemiAuto.Visible = true;
                            lblUserAuto.Visible = true;
                            txtBoxDBSemiAuto.Visible = false;
                            txtBoxPortSemiAuto.Visible = false;
                            txtBoxPwdSemiAuto.Visible = true;
                            txtBoxServerSemiAuto.Visible = false;
                            lblServerSemiAuto.Text = OPI.I18n._("LabelSourceOdbc.Text");
                            txtBoxServerSemiAuto.ReadOnly = true;
                            txtBoxUserSemiAuto.Visible = true;
                            tableLayoutPanelSGBDConfig.RowStyles[tableLayoutPanelSGBDConfig.RowCount - 2].Height = 0f;
                            tableLayoutPanelSGBDConfig.RowStyles[tableLayoutPanelSGBDConfig.RowCount - 1].Height = 0f;
                            comboBoxDataSourceODBC.Visible = true;
                            btnRefreshODBC.Visible = true;
                            txtBoxServerSemiAuto.Visible = false;
                            btnfind.Visible = false;
                            // The data-source list is re-read from the registry each time ODBC is
                            // selected.
                            comboBoxDataSourceODBC.DataSource = EnumDsn();
                            break;

                        default:
                            lblPortSemiAuto.Visible = false;
                            txtBoxPortSemiAuto.Visible = false;
                            comboBoxDataSourceODBC.Visible = false;
                            btnRefreshODBC.Visible = false;
                            txtBoxServerSemiAuto.Visible = true;
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("", this.GetType(), ex);
            }
        }

        /// <summary>
        /// When empty is true, it blanks every field and the result grid. Otherwise it refills the
        /// fields from the cached loaded configuration without touching the grid.
        /// </summary>
        private void InitUI(bool empty)
        {
            if (empty)
            {
                this.txtBoxDBSemiAuto.Text = string.Empty;
                this.txtBoxPortSemiAuto.Text = string.Empty;
                this.txtBoxPwdSemiAuto.Text = string.Empty;
                this.txtBoxServerSemiAuto.Text = string.Empty;
                this.txtBoxUserSemiAuto.Text = string.Empty;
                this.richTextBoxReqSemiAuto.Text = string.Empty;
                this.dataGridViewRtSemiAuto.DataSource = null;
            }
            else
            {
                this.txtBoxDBSemiAuto.Text = _indexSqlDB;
                this.txtBoxPortSemiAuto.Text = _indexSqlPort;
                this.txtBoxPwdSemiAuto.Text = _indexSqlPwd;
                this.txtBoxServerSemiAuto.Text = _indexSqlServer;
                this.txtBoxUserSemiAuto.Text = _indexSqlLogin;
                this.richTextBoxReqSemiAuto.Text = _indexSqlRequest;
            }
        }

        private void richTextBoxReqSemiAuto_MouseUp(object sender, MouseEventArgs e)
        {
            // A right-click builds a fresh menu of the indexes this plugin does not produce. Each
            // item's text is "<<Name>>", the same placeholder syntax getrequest parses. The click
            // point is stored in Position for ItemClicked.
            if (e.Button == MouseButtons.Right)
            {
                Position = new Point(e.X, e.Y);
                List<Index> ListIndexFr = _listIndex.FindAll(index => index.PluginProducer != FreindlyName);// on enleve les index venant de SQL

                this.ContextMenu = new ContextMenu();
                foreach (Index item in ListIndexFr)
                {
                    this.ContextMenu.MenuItems.Add(new MenuItem("<<" + item.Name + ">>", this.ItemClicked));
                }

                this.ContextMenu.Show(richTextBoxReqSemiAuto, new Point(e.X, e.Y));
            }
        }

        private void ItemClicked(object sender, EventArgs e)
        { int p = this.richTextBoxReqSemiAuto.GetCharIndexFromPosition(Position);
            if (p == (richTextBoxReqSemiAuto.Text.Length - 1))
            {
                p = p + 1;
            }
            this.richTextBoxReqSemiAuto.Text = this.richTextBoxReqSemiAuto.Text.Insert(p, ((MenuItem)sender).Text);
            // Replacing Text resets the caret, so it is placed back at the start of the inserted
            // placeholder.
            this.richTextBoxReqSemiAuto.Select(p, 0);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            DialogResult Result;
            // The form stays open when the user cancels the save prompt or when the save's test
            // query fails.
            if (OnchangeModelSaveCurrentConfig(out Result))
            {
                Close();
            }
        }

        /// <summary>
        /// Returns true when each model in _ladModels has a configuration in currIndexSql. The
        /// default entry is not in _ladModels, so it is not required. When currIndexSql or
        /// _ladModels is null, the resulting exception is logged and false is returned.
        /// </summary>
        private bool AllModelsAssociated()
        {
            try
            {
                foreach (Model model in _ladModels)
                {
                    if (currIndexSql.Configurations.FirstOrDefault(i => i.IdModel == model.Id) == null)
                    {
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("", this.GetType(), ex);
                return false;
            }
            return true;
        }

        private void btnValidate_Click(object sender, EventArgs e)
        {
            // Saving requires a query that runs. TestConnection reports any failure itself.
            if (!TestConnection())
            {
                return;
            }
            ValidateConfiguration();
        }

        /// <summary>
        /// Saves the current configuration.
        /// </summary>
        private void ValidateConfiguration()
        {
            try
            {
                // For ODBC, the chosen data source takes the server slot, and the database and
                // port are stored empty.
                if (((IndexSQL.SGBD)(comboBoxSgbdSemiAuto.SelectedValue)) == IndexSQL.SGBD.ODBC)
                {
                    indexSql = new IndexSQL(IndexSQL.SGBD.ODBC.ToString(), comboBoxDataSourceODBC.Text, string.Empty, string.Empty, txtBoxUserSemiAuto.Text, txtBoxPwdSemiAuto.Text, richTextBoxReqSemiAuto.Text, _idLadModel);
                }
                else
                {
                    indexSql = new IndexSQL(comboBoxSgbdSemiAuto.SelectedValue.ToString(), txtBoxServerSemiAuto.Text, txtBoxDBSemiAuto.Text, txtBoxPortSemiAuto.Text, txtBoxUserSemiAuto.Text, txtBoxPwdSemiAuto.Text, richTextBoxReqSemiAuto.Text, _idLadModel);
                }

                // Replaces the existing configuration for the same model Id, so each model keeps
                // at most one entry. Only the first match is removed.
                IndexSQL toRemove = currIndexSql != null && currIndexSql.Configurations != null ? currIndexSql.Configurations.FirstOrDefault(i => i.IdModel == _idLadModel) : null;
                if (toRemove != null)
                {
                    currIndexSql.Configurations.Remove(toRemove);
                }

                if (currIndexSql == null)
                {
                    currIndexSql = new Index();
                }
                if (currIndexSql.Configurations == null)
                {
                    currIndexSql.Configurations = new List<IndexSQL>();
                }
                currIndexSql.Configurations.Add(indexSql);
                // The baseline becomes a copy of what was just saved, so the form now counts as
                // unmodified.
                _originalIndexSQL = new IndexSQL(indexSql);
                // Without models there is only one configuration, so the dialog closes. With
                // models, it stays open so other models can be configured.
                if (_ladModels == null)
                {
                    ConfigValidated = true;
                    Close();
                }
                else
                {
                    if (_currentModel != null && !string.IsNullOrEmpty(_currentModel.Id))
                    {
                        MessageBox.Show(string.Format(OPI.I18n._("OBSPluginProcessingIndexFromSQL.frmConfigIndex.Message.ConfigurationForModelAdded"), _currentModel.Name), OPI.I18n._("Information"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show(OPI.I18n._("OBSPluginProcessingIndexFromSQL.frmConfigIndex.Message.DefaultConfigurationAdded"), OPI.I18n._("Information"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    ConfigValidated = true;
                    btnDelete.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("", this.GetType(), ex);
                MessageBox.Show(OPI.I18n._("OBSPluginProcessingIndexFromSQL.frmConfigIndex.Message.ErrorSavingConfiguration"), OPI.I18n._("Information"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnValidate_MouseHover(object sender, EventArgs e)
        {
            btnValidate.BackgroundImage = Image.FromFile(OBSConst.btnOKBackgroundImageMouseHover);
        }

        private void btnValidate_MouseLeave(object sender, EventArgs e)
        {
            btnValidate.BackgroundImage = Image.FromFile(OBSConst.btnOKBackgroundImage);
        }

        private void btnClose_MouseHover(object sender, EventArgs e)
        {
            btnClose.BackgroundImage = Image.FromFile(OBSConst.btnCancelBackgroundImageMouseHover);
        }

        private void btnClose_MouseLeave(object sender, EventArgs e)
        {
            btnClose.BackgroundImage = Image.FromFile(OBSConst.btnCancelBackgroundImage);
        }

        private void btnfind_Click(object sender, EventArgs e)
        {
            // Used for CompactSQL, where the path of the chosen file becomes the data source in
            // the read-only server box.
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                txtBoxServerSemiAuto.Text = openFileDialog1.FileName;
            }
        }

        private void btnfind_MouseHover(object sender, EventArgs e)
        {
            btnfind.BackgroundImage = Image.FromFile(OBSConst.btnSearch130BackgroundImageMouseHover);
        }

        private void btnfind_MouseLeave(object sender, EventArgs e)
        {
            btnfind.BackgroundImage = Image.FromFile(OBSConst.btnSearch130BackgroundImage);
        }

        private void btnTestCnx_MouseLeave(object sender, EventArgs e)
        {
            btnTestCnx.BackgroundImage = Image.FromFile(OBSConst.btnTest130BackgroundImage);
        }

        private void btnTestCnx_MouseHover(object sender, EventArgs e)
        {
            btnTestCnx.BackgroundImage = Image.FromFile(OBSConst.btnTest130BackgroundImageMouseHover);
        }

        private void comboBoxTemplates_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Normal path: offer to save unsaved edits of the outgoing model. If the user cancels
            // or the save fails, the selection is set back to the model being edited (_idLadModel
            // is still its Id). That raises this event again, and _prevent makes the nested call
            // skip the prompt.
            if (!_prevent)
            {
                if (!OnchangeModelSaveCurrentConfig(out _result))
                {
                    _prevent = true;

                    List<Model> items = (List<Model>)comboBoxTemplates.DataSource;
                    comboBoxTemplates.SelectedIndex = items.IndexOf(items.Where(i => i.Id == _idLadModel).FirstOrDefault());
                    // Rebuilding the baseline from the fields makes the current fields count as
                    // unmodified. After a Cancel the baseline is kept, so the edits stay pending.
                    if (_result != DialogResult.Cancel)
                    {
                        _originalIndexSQL = new IndexSQL(comboBoxSgbdSemiAuto.SelectedValue.ToString(), txtBoxServerSemiAuto.Text, txtBoxDBSemiAuto.Text, txtBoxPortSemiAuto.Text, txtBoxUserSemiAuto.Text, txtBoxPwdSemiAuto.Text, richTextBoxReqSemiAuto.Text, _idLadModel);
                    }
                    return;
                }
            }
            else
            {
                // Nested call raised by the reset above. It clears the flag, and a Cancel stops it
                // below, so the edited fields are not overwritten by a reload.
                _prevent = false;
            }

            if (_result == DialogResult.Cancel)
            {
                return;
            }
            _result = DialogResult.None;

            _listIndex.Clear();

            // A real model adds its own indexes to the accepted placeholders, while the default
            // entry (empty Id) allows only the common indexes. _idLadModel follows the selection
            // before the configuration is loaded.
            _currentModel = comboBoxTemplates.SelectedItem as Model;
            if (_currentModel != null && !string.IsNullOrEmpty(_currentModel.Id))
            {
                _listIndex.AddRange(_listCommonIndex);
                _listIndex.AddRange(ListIndexesLad);
                _idLadModel = _currentModel.Id;
            }
            else
            {
                _listIndex.AddRange(_listCommonIndex);
                _idLadModel = string.Empty;
            }
            // Chargement de la configuration
            LoadIndexSqlConfiguration();
        }

        public bool OnchangeModelSaveCurrentConfig(out DialogResult result)
        {
            // Builds a configuration from the fields, using the ODBC data source as server when
            // ODBC is selected, and compares it with the baseline. A null baseline counts as
            // unmodified. If the fields differ, it asks Yes/No/Cancel. Yes tests and saves, No
            // discards the edits, and Cancel aborts. It returns true when the caller may go on.
            result = DialogResult.None;
            try
            {
                bool isModified = false;
                string serveur = comboBoxSgbdSemiAuto.SelectedValue.ToString() == IndexSQL.SGBD.ODBC.ToString() ? comboBoxDataSourceODBC.Text : txtBoxServerSemiAuto.Text;
                if (_originalIndexSQL != null && (!_originalIndexSQL.Equals(new IndexSQL(comboBoxSgbdSemiAuto.SelectedValue.ToString(), serveur, txtBoxDBSemiAuto.Text, txtBoxPortSemiAuto.Text, txtBoxUserSemiAuto.Text, txtBoxPwdSemiAuto.Text, richTextBoxReqSemiAuto.Text, _idLadModel))))
                {
                    isModified = true;
                }

                if (isModified)
                {
                    if (_currentModel == null)
                    {
                        result = MessageBox.Show(OPI.I18n._("SolleLor.Message.SaveModification"), OPI.I18n._("Information"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    }
                    else
                    {
                        // The question names the model, uses a separate text for the default
                        // entry, and uses a generic text when no model is selected.
                        result = MessageBox.Show(string.IsNullOrEmpty(_currentModel.Id) ? OPI.I18n._("OBSPluginProcessingIndexFromSQL.frmConfigIndex.Message.SaveDefaultModification") : string.Format(OPI.I18n._("OBSPluginProcessingIndexFromSQL.frmConfigIndex.Message.SaveModification"), _currentModel.Name), OPI.I18n._("Information"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    }

                    if (result == DialogResult.Yes)
                    {
                        // A failed test is reported as Cancel, so the caller keeps the current
                        // model and its edits.
                        if (!TestConnection())
                        {
                            result = DialogResult.Cancel;
                            return false;
                        }
                        ValidateConfiguration();
                    }
                    else if (result == DialogResult.Cancel)
                    {
                        return false;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                // On an exception, result stays None and false is returned, so the caller does not
                // proceed.
                OPI.LogFileManager.Error("", this.GetType(), ex);
                return false;
            }
        }

        private List<string> EnumDsn()
        {
            // Data sources of the current user come first, then those of the machine. A name
            // defined in both places appears twice.
            List<string> listDs = new List<string>();
            listDs.AddRange(EnumDsn(Microsoft.Win32.Registry.CurrentUser));
            listDs.AddRange(EnumDsn(Microsoft.Win32.Registry.LocalMachine));
            return listDs;
        }

        private IEnumerable<string> EnumDsn(Microsoft.Win32.RegistryKey rootKey)
        {
            // Each value name under this registry key is a data source name. A missing key yields
            // nothing.
            Microsoft.Win32.RegistryKey regKey = rootKey.OpenSubKey(@"Software\ODBC\ODBC.INI\ODBC Data Sources");

            if (regKey != null)
            {
                foreach (string subKeyName in regKey.GetValueNames())
                {
                    string description = regKey.GetValue(subKeyName, string.Empty).ToString();

                    yield return subKeyName;
                }
            }
        }

        private List<Index> ListIndexesLad
        {
            get
            {
                // Wraps each of the current model's IndexLAD entries in an Index. On an exception,
                // for example when _currentModel is null, it logs and returns the entries
                // collected so far.
                List<Index> listIndex = new List<Index>();
                try
                {
                    foreach (IndexLAD model in _currentModel.IndexesLad)
                    {
                        listIndex.Add(new Index(model));
                    }
                }
                catch (Exception ex)
                {
                    OPI.LogFileManager.Error("", this.GetType(), ex);
                }
                return listIndex;
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(OPI.I18n._("OBSPluginProcessingIndexFromSQL.Message.DeleteConfiguration"), OPI.I18n._("Confirmation"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // Removes only the current model's configuration. The fields are cleared, and the
                // baseline is set to an empty configuration with the loaded engine, so the cleared
                // form does not prompt for saving.
                IndexSQL configItem = currIndexSql != null && currIndexSql.Configurations != null ? currIndexSql.Configurations.FirstOrDefault(i => i.IdModel == _idLadModel) : null;
                if (configItem != null)
                {
                    currIndexSql.Configurations.Remove(configItem);
                    InitUI(true);
                    _originalIndexSQL = new IndexSQL(_indexSqlSgbd, "", "", "", "", "", "", _idLadModel);
                }
            }
        }

        private void frmConfigIndex_Shown(object sender, EventArgs e)
        {
            // Reported once the form is visible rather than while loading, and the flag is cleared
            // so the message appears once per load.
            if(dsODBCnotFound)
            {
                MessageBox.Show(string.Format(OPI.I18n._("OBSPluginProcessingIndexFromSQL.Message.OdbcDataSourceNotFound"), indexSql.Serveur), OPI.I18n._("Information"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                dsODBCnotFound = false;
            }
        }

        private void btnRefreshODBC_MouseHover(object sender, EventArgs e)
        {
            this.btnRefreshODBC.BackgroundImage = Image.FromFile(OBSConst.btnRefreshODBCBackgroundImageMouseHover);
        }

        private void btnRefreshODBC_MouseLeave(object sender, EventArgs e)
        {
            this.btnRefreshODBC.BackgroundImage = Image.FromFile(OBSConst.btnRefreshODBCBackgroundImage);
        }

        private void btnRefreshODBC_Click(object sender, EventArgs e)
        {
            // Re-reads the data sources from the registry and reselects the loaded one if it is
            // still present. The cursor is restored in finally, even when the read fails.
            this.Cursor = Cursors.WaitCursor;
            try
            {
                comboBoxDataSourceODBC.DataSource = null;
                comboBoxDataSourceODBC.DataSource = EnumDsn();
                if (comboBoxDataSourceODBC.Items.Contains(_indexSqlServer))
                {
                    comboBoxDataSourceODBC.Text = _indexSqlServer;
                }
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("", this.GetType(), ex);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }
    }
}
