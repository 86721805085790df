/*
 * Hosts the list screen. Tab 0 shows manual lists through uctManuel1. The other tab builds lists
 * from a database query, in auto mode (uctAddListAuto) or semi-auto mode (uctAddListSemiAuto).
 * ExecuteRequestTask copies the active sub-control's engine, connection fields and query into
 * shared fields, builds a connection string, starts backgroundWorker1 and blocks on a modal
 * PopupProgressBar. The worker runs ExecuteRequest into datasetRt, and the completion handler
 * switches on Actueltask to fill the grid, add a list or update one, then closes the popup.
 * checkBoxSync stores its state as a preference and, when the user ticks it, sends all lists and
 * sub-lists through the second worker.
 */
using DRADEZA;
using DRADEZA.Forms;
using OBSListeManager;
using OBSListeManager.Controls;
using OPI;
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using GenericSql;
using System.Data.Odbc;
using System.Collections.Generic;

namespace Viewer.Control
{
    public partial class uctList : UserControl
    {
        #region champs

        /// <summary>
        /// SQL text taken from the active sub-control; when it is empty, ExecuteRequestTask shows a
        /// message and runs nothing.
        /// </summary>
        string request = string.Empty;
        /// <summary>
        /// Set only in auto mode: from textBoxNewList for a new list, or from the selected DBLIST's
        /// NAME for "UpdateList".
        /// </summary>
        string newnameList = string.Empty;
        /// <summary>
        /// Loaded on the UI thread in SynchronizeAll before the sync worker starts, then read by
        /// that worker, so they must be filled before RunWorkerAsync.
        /// </summary>
        List<DBLIST> dbAllList;
        List<DBLIST> dbAllSubList;

        // parameres database
        string sgbd = string.Empty;
        /// <summary>
        /// These connection fields are filled by ExecuteRequestTask and read again in
        /// backgroundWorker1_RunWorkerCompleted to store the list, so they must keep their values
        /// between the start and the end of a run.
        /// </summary>
        string server = string.Empty;
        string database = string.Empty;
        string port = string.Empty;
        string user = string.Empty;
        string password = string.Empty;

        /// <summary>
        /// Shared by both workers: it is created right after each RunWorkerAsync and closed by the
        /// matching completion handler, or earlier by a catch in ExecuteRequest.
        /// </summary>
        PopupProgressBar progressbar;

        /// <summary>
        /// Set on the UI thread just before backgroundWorker1 starts and read on the worker thread
        /// by backgroundWorker1_DoWork.
        /// </summary>
        string connectionString;
        GenericSql.Provider provider;

        /// <summary>
        /// Holds the result of the last query run. DoWork always overwrites it, and ExecuteRequest
        /// returns null when the query throws.
        /// </summary>
        DataSet datasetRt = null;

        /// <summary>
        /// Created on the first switch to semi-auto mode and then reused, so its typed query and
        /// fields survive later mode switches.
        /// </summary>
        uctAddListSemiAuto _uctAddListSemiAuto = null;

        #endregion champs

        #region proprietes

        public string PathStorageList
        {
            get;
            set;
        }

        /// <summary>
        /// Exposes btnSave to the hosting form.
        /// </summary>
        public Button Save
        {
            get { return btnSave; }
            set { btnSave = value; }
        }

        #endregion proprietes

        /// <summary>
        /// Grid that shows the rows for an "Execute" run; it points to the auto or the semi-auto
        /// grid depending on the mode.
        /// </summary>
        DataGridView dataGridResult = null;

        /// <summary>
        /// One of "Execute", "AddList" or "UpdateList". Any other value makes the completion
        /// handler only close the popup.
        /// </summary>
        private string Actueltask;

        /// <summary>
        /// One-shot flag. IsChekedSynchronised sets it, and the next checkBoxSync_CheckedChanged
        /// reads it to skip syncing and then clears it.
        /// </summary>
        private bool _fromBtnList ;

        /// <summary>
        /// Lets the completion handler tell a failed query, which shows an error message, from a
        /// null result without an exception, which shows nothing.
        /// </summary>
        private bool backgroundError;

        #region ContructeurEtInemitialisations

        /// <summary>
        /// InitializeComponent must run before Traduction and CustomUI, because both write to the
        /// designer controls. DataAccessConfig.Initialize must run before ExecuteRequestTask looks
        /// up DataAccessConfig.Providers.
        /// </summary>
        public uctList()
        {
            InitializeComponent();
            Traduction();
            Dock = DockStyle.Fill;
            
            PathStorageList = OBSConst.LISTS_FOLDER;
           
            FinalizeList();
            DataAccessConfig.Initialize();
            this.CustomUI();
        }

        /// <summary>
        /// permet de verifie si la synchronisation est cocher
        /// </summary>
        /// <param name="fromBtnList"></param>
        public void IsChekedSynchronised(bool fromBtnList)
        {
            try
            {
                // bool.Parse throws when the preference is missing or is not "True"/"False", so
                // that case lands in the catch block.
                bool Synchronised = bool.Parse(PreferencesManager.GetValueOfAttribute("SynchronisedAllTime"));
                 // Example: stored "True" and fromBtnList true give _fromBtnList true. If the next
                 // line then changes Checked, checkBoxSync_CheckedChanged sees the flag and does
                 // not start a sync.
                 _fromBtnList = Synchronised && fromBtnList;
                 checkBoxSync.Checked = Synchronised;
            }
            catch (Exception ex)
            {
                 // Falls back to unchecked and writes "False" back, so the next call parses
                 // cleanly.
                 checkBoxSync.Checked = false;
                 PreferencesManager.SetAttributeValue("SynchronisedAllTime", checkBoxSync.Checked.ToString(), true);
                LogFileManager.Error("", GetType(), ex);
            }
        }
        /// <summary>
        /// Traduction des libellés.
        /// </summary>
        private void Traduction()
        {
            try
            {         
                // Each text comes from I18n._ by key. buttonCopyAdd.Text is set twice below, and
                // the later "buttonCopy.Text" value is the one kept.
                this.label1.Text = I18n._("label1.Text");
                this.label3.Text = I18n._("label3.Text");
                this.gbxInformation.Text = I18n._("Information");
                this.btnSave.Text = I18n._("btnSave.Text");
                this.labelListName.Text = I18n._("labelListName.Text");
                this.boxNewList.Text = I18n._("boxNewList.Text");
                this.tabPage3.Text = I18n._("groupBoxLists.Text");
                this.tabPage2.Text = I18n._("groupBoxSQLInsert.Text");
                this.buttonCopyAdd.Text = I18n._("buttonAddList.Text");
                this.buttonExec.Text = I18n._("buttonExec.Text");
                this.radioButtonAuto.Text = I18n._("radioButtonAuto.Text");
                this.radioButtonSemiAuto.Text = I18n._("radioButtonSemiAuto.Text");
                this.buttonSaveAuto.Text = I18n._("save");
                this.buttonCopyAdd.Text = I18n._("buttonCopy.Text");
                checkBoxSync.Text = I18n._("checkBoxSync.Text");
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        private void CustomUI()
        {
            // There is no try block here, so if Image.FromFile cannot load one of these OBSConst
            // paths, the exception leaves the constructor.
            this.gbxInformation.ForeColor = OBSConst.gbxForeColor;
            this.radioButtonAuto.ForeColor = OBSConst.gbxForeColor;
            this.radioButtonSemiAuto.ForeColor = OBSConst.gbxForeColor;
            checkBoxSync.ForeColor = OBSConst.gbxForeColor;
            this.buttonExec.BackgroundImage = Image.FromFile(OBSConst.btnNewBackgroundImage);
            this.buttonSaveAuto.BackgroundImage = Image.FromFile(OBSConst.btnOKBackgroundImage);
            this.buttonCopyAdd.BackgroundImage = Image.FromFile(OBSConst.btnAdd2BackgroundImage);
            this.pictureBox1.Image = Image.FromFile(OBSConst.lblInformationBackgroundImage);
        }

        /// <summary>
        /// Permet de finaliser la liste.
        /// </summary>
        private void FinalizeList()
        {
            try
            {
                // Turns on the execute and save buttons at start-up.
                buttonExec.Enabled = true;
                btnSave.Enabled = true;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// initialize controle.
        /// </summary>
        public void InitializeControle()
        {
            try
            {
                // Setting SelectedIndex raises SelectedIndexChanged only when the index actually
                // changes, so ShowList is called directly to refresh the manual lists in every
                // case.
                tabControlListe.SelectedIndex = 0;
                this.uctManuel1.ShowList();
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// Permet d'affiche le didacticiel.
        /// </summary>
        public void showdidacticiel()
        {
            try
            {
                // The tutorial opens when the preference parses as false. If it is missing or
                // cannot be parsed, the catch block stores "false" and opens the tutorial anyway,
                // so later starts keep showing it until the preference becomes true.
                if (! bool.Parse(PreferencesManager.GetValueOfAttribute(OBSConst.PREF_OBS_LIST_Didacticiel_Show_At_Next_Start)))
                { frmDidacticiel frm = new frmDidacticiel();   frm.ShowDialog(); }
            }
            catch (Exception)
            { PreferencesManager.SetAttributeValue(OBSConst.PREF_OBS_LIST_Didacticiel_Show_At_Next_Start, "false", true); frmDidacticiel frm = new frmDidacticiel(); frm.ShowDialog(); }
        }

        /// <summary>
        /// Permet de valider un nom de liste.
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private bool IsValidateNameOfList(string str)
        {
            try
            {
                bool result = true;
                // A true answer from DRADEZA.Utility.IsValidateString counts as a rejected name:
                // the user sees the list of forbidden characters and the method returns false. An
                // exception also returns false.
                if (DRADEZA.Utility.IsValidateString(str))
                {
                    MessageBox.Show(I18n._("uctList.msg.InvalidCharacters") + "\n\\  / : * ?  \"  < > | ", I18n._("frmMain.msg.Information"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    result = false;
                }
                return result;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
                return false;
            }
        }

        #endregion ContructeurEtInemitialisations

        #region EvenementsButtons

        /// <summary>
        /// The hover and leave handlers reload the background image from disk on each event,
        /// switching between the normal and the highlighted button picture.
        /// </summary>
        private void btnSave_MouseHover(object sender, EventArgs e)
        { btnSave.BackgroundImage = Image.FromFile(OBSConst.btnOKBackgroundImageMouseHover); }

        private void btnSave_MouseLeave(object sender, EventArgs e)
        { btnSave.BackgroundImage = Image.FromFile(OBSConst.btnOKBackgroundImage); }

        #region Mode autotmatique

        private void buttonExec_Click(object sender, EventArgs e)
        {
            // Runs the query only to show its rows; nothing is stored.
            try
            { ExecuteRequestTask("Execute"); }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        private void ExecuteRequestTask(string Task)
        {
            try
            {
                // Must be set before the worker starts, because the completion handler reads it to
                // choose what to do with the result.
                this.Actueltask = Task;
                if (radioButtonAuto.Checked)
                {
                    var frminstance = uctAddListAuto;
                    // Unbinds the old result first, so a failed run does not leave earlier rows on
                    // screen.
                    frminstance.dataGridViewRtAuto.DataSource = null;

                    // When no engine is selected, SelectedItem is null and ToString throws. The
                    // outer catch logs it and nothing runs.
                    sgbd = frminstance.comboBoxSgbdAuto.SelectedItem.ToString();
                    request = frminstance.richTextBoxReqAuto.Text;
                    if (!string.IsNullOrEmpty(request))
                    {
                        if (Task != "UpdateList")
                        { newnameList = frminstance.textBoxNewList.Text; }
                        else
                        {
                            // Updating needs a list selected in listBoxAuto; with none, the cast
                            // result is null, reading NAME throws, and the outer catch logs it.
                            newnameList = ((DBLIST)frminstance.listBoxAuto.SelectedItem).NAME;
                        }

                        server = frminstance.txtBoxServerAuto.Text;
                        port = frminstance.txtBoxPortAuto.Text;
                        database = frminstance.txtBoxDBAuto.Text;
                        user = frminstance.txtBoxUserAuto.Text;
                        password = frminstance.txtBoxPwdAuto.Text;
                        dataGridResult = frminstance.dataGridViewRtAuto;
                    }
                }
                else
                {
                    // This branch runs while radioButtonAuto is unchecked, which with two radio
                    // buttons means semi-auto is selected; by then
                    // radioButtonSemiAuto_CheckedChanged has created _uctAddListSemiAuto.
                    this._uctAddListSemiAuto.dataGridViewRtSemiAuto.DataSource = null;

                    sgbd = _uctAddListSemiAuto.comboBoxSgbdSemiAuto.SelectedItem.ToString();
                    request = _uctAddListSemiAuto.richTextBoxReqSemiAuto.Text;
                    if (!string.IsNullOrEmpty(request))
                    {
                        server = _uctAddListSemiAuto.txtBoxServerSemiAuto.Text;
                        port = _uctAddListSemiAuto.txtBoxPortSemiAuto.Text;
                        database = _uctAddListSemiAuto.txtBoxDBSemiAuto.Text;
                        user = _uctAddListSemiAuto.txtBoxUserSemiAuto.Text;
                        password = _uctAddListSemiAuto.txtBoxPwdSemiAuto.Text;
                        dataGridResult = _uctAddListSemiAuto.dataGridViewRtSemiAuto;
                    }
                }

                // The connection fields are copied only when the query is non-empty, so a blank
                // query leaves the values from the previous run in place.
                if (!string.IsNullOrEmpty(request))
                {
                    // The finally block puts the cursor back only after ShowDialog returns, which
                    // is when a completion handler closes the popup.
                    Cursor = Cursors.WaitCursor;
                    // Only the exact strings "MySQL" and "SQL SERVER" start a run; any other
                    // engine name falls to default and does nothing, with no message.
                    switch (sgbd)
                    {
                        case "MySQL":
                            // Example: server "db1" and port "3306" give "DRIVER={MySQL ODBC 3.51
                            // Driver}; SERVER=db1; PORT=3306; DATABASE=…" with OPTION=0 at the
                            // end, and the query runs through the Odbc provider entry.
                            connectionString = "DRIVER={MySQL ODBC 3.51 Driver};"
                            + string.Format(" SERVER={0}; PORT={1}; DATABASE={2}; USER={3}; PASSWORD={4}; OPTION=0;", server, port, database, user, password);

                            provider = DataAccessConfig.Providers["Talvotix.Default.Odbc"];
                            // The worker starts before the popup exists, but RunWorkerCompleted is
                            // posted to the UI message loop. That loop only runs once ShowDialog
                            // starts, so progressbar is already assigned when the handler closes
                            // it.
                            backgroundWorker1.RunWorkerAsync();
                            progressbar = new PopupProgressBar();
                            progressbar.ShowDialog();
                            break;

                        case "SQL SERVER":
                            // This format has no port, so the port field is ignored for SQL
                            // Server.
                            connectionString = string.Format("Server={0};User ID={1};Password={2};database={3};Persist Security Info=true", server, user, password,
                            database);
                            provider = DataAccessConfig.Providers["Talvotix.Default.SqlServer"];
                            backgroundWorker1.RunWorkerAsync();
                            progressbar = new PopupProgressBar();
                            progressbar.ShowDialog();

                            break;

                        default:
                            break;
                    }
                }
                else
                {
                    MessageBox.Show(I18n._("SolleLor.msg.EnterRequest"), I18n._("Information"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Runs on the worker thread. It returns the filled DataSet, or null with backgroundError
        /// set when anything throws. The three catch blocks do the same thing: try to close the
        /// popup, log, and set the flag.
        /// </summary>
        private DataSet ExecuteRequest(string connectionString, GenericSql.Provider provider, string sqlRequest)
        {
            backgroundError = false;
            DataSet dataset = null;
            try
            {
                var instanceDb = new DBHelper(provider);
                // The using block closes the connection once the DataSet has been filled.
                using (var connection = ConnectionFactory.CreateConnection(provider, connectionString))
                {
                    Application.DoEvents();
                    dataset = instanceDb.ExecuteDataset(connection, CommandType.Text, sqlRequest);
                    Application.DoEvents();
                }
            }
            catch (SqlException ex)
            {
                try
                {
                    progressbar.Close();
                }
                catch (Exception exOuter)
                {
                    LogFileManager.Error("", GetType(), exOuter);
                }

                LogFileManager.Error("", GetType(), ex);
                backgroundError = true;
            }
            catch (OdbcException ex)
            {
                try
                {
                    progressbar.Close();
                }
                catch (Exception exOuter)
                {
                    LogFileManager.Error("", GetType(), exOuter);
                }
                LogFileManager.Error("", GetType(), ex);
                backgroundError = true;
            }
            catch (Exception ex)
            {
                try
                {
                    progressbar.Close();
                }
                catch (Exception exOuter)
                {
                    LogFileManager.Error("", GetType(), exOuter);
                }

                LogFileManager.Error("", GetType(), ex);
                backgroundError = true;
            }
            return dataset;
        }

        private void FillDatagridResult(DataSet datasetRt, DataGridView dataGridRt)
        {
            try
            {
                // DataMember "Table" picks the table of that name in the DataSet. If none has that
                // name, setting it throws and the error is only logged.
                dataGridRt.DataSource = datasetRt;
                dataGridRt.DataMember = "Table";
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// Ajout d'une liste au mode auto.
        /// </summary>
        private void AddNewListModeAuto(string nameList, string sgbd, string port,
            string server, string database, string user, string password, string request)
        {
            try
            {
                // A result of 1 is taken as success, which shows a message and reloads the auto
                // list box. Any other value shows nothing.
                int resultat = LISTDB.AddListModeAuto(nameList, sgbd, port, server, database, user, password, request);
                if (resultat == 1)
                {
                    MessageBox.Show(string.Format(I18n._("SolleLor.msg.SuccessAddList"), nameList), I18n._("Information"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    this.uctAddListAuto.LoadListAuto();
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        private void UpdateListModeAuto(int idList, string nameList, string sgbd, string port,
            string server, string database, string user, string password, string request)
        {
            try
            {
                // An empty name skips the update with no message.
                if (!string.IsNullOrEmpty(nameList))
                {
                    int resultat = LISTDB.UpdateListModeAuto(idList, nameList, sgbd, port, server, database, user, password, request);
                    if (resultat == 1)
                    {
                        MessageBox.Show(string.Format(I18n._("SolleLor.msg.SuccessUpdateList"), nameList), I18n._("Information"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        this.uctAddListAuto.LoadListAuto();
                    }
                    else
                    {
                        // Any result other than 1 is reported as "list exists", and the list box
                        // is reloaded in both cases.
                        MessageBox.Show(string.Format(I18n._("uctList.msg.ListExists"), nameList), I18n._("Information"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        this.uctAddListAuto.LoadListAuto();
                    }
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        #endregion Mode autotmatique

        #region Mode semi-autotmatique

        private void radioButtonSemiAuto_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // The panel is cleared whether this radio button was checked or unchecked, because
                // CheckedChanged fires on both changes and the handler does not test Checked.
                this.splitContainerMode.Panel2.Controls.Clear();
                if (_uctAddListSemiAuto == null)
                {
                    _uctAddListSemiAuto = new uctAddListSemiAuto();
                }

                _uctAddListSemiAuto.Dock = DockStyle.Fill;
                this.splitContainerMode.Panel2.Controls.Add(_uctAddListSemiAuto);

                // Semi-auto mode only copies rows into existing lists, so the save button is
                // hidden and the copy button shown.
                buttonSaveAuto.Visible = false;
                buttonCopyAdd.Visible = true;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        #endregion Mode semi-autotmatique

        private void radioButtonAuto_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (uctAddListAuto == null)
                {
                    uctAddListAuto = new uctAddListAuto();
                }

                splitContainerMode.Panel2.Controls.Clear();

                // Re-parenting moves the existing auto control back into Panel2 after a Clear, so
                // its loaded state is kept.
                uctAddListAuto.Parent = splitContainerMode.Panel2;

                buttonSaveAuto.Visible = true;
                buttonCopyAdd.Visible = false;
                uctAddListAuto.buttonNewListAuto.Click += this.buttonNewListAuto_Click;
                // Refills the saved auto lists each time this mode is selected.
                uctAddListAuto.LoadListAuto();
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        private void SaveNewliste()
        {
            try
            {
                // Name is trimmed first, so a name made only of spaces counts as empty.
                var nameList = uctAddListAuto.textBoxNewList.Text.Trim();
                // Checks run in this order: empty name, forbidden characters, an existing list
                // with the same name. Only then is "AddList" run, and the list is stored only if
                // the query returns a non-null DataSet in the completion handler.
                if (radioButtonAuto.Checked) // Mode auto
                {
                    if (!string.IsNullOrEmpty(nameList))
                    {
                        if (!IsValidateNameOfList(nameList)) { return; }
                        if (LISTDB.IsNameListExists(nameList))
                        {
                            MessageBox.Show(string.Format(I18n._("uctList.msg.ListExists"), nameList), I18n._("Information"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        else
                        {
                            ExecuteRequestTask("AddList");
                        }
                    }
                    else
                    {
                        MessageBox.Show(string.Format(I18n._("SolleLor.msg.ListNameEmpty"), I18n._("labelNewList.Text")), I18n._("Information"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        private void buttonCopyAdd_Click(object sender, EventArgs e)
        {
            try
            {
                this.CopyResultSemiAuto();
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        private void CopyResultSemiAuto()
        {
            try
            {
                // Builds one line per grid row, joining the non-null cells with "_". Example: row
                // ["A", 5] gives "A_5\n", and row [null, 5] gives "_5\n" because only column 0 is
                // written without a separator.
                string items = string.Empty;
                if (_uctAddListSemiAuto.dataGridViewRtSemiAuto.RowCount > 0)
                {
                    for (int i = 0; i < _uctAddListSemiAuto.dataGridViewRtSemiAuto.RowCount; i++)
                    {
                        for (int j = 0; j < _uctAddListSemiAuto.dataGridViewRtSemiAuto.ColumnCount; j++)
                        {
                            if (_uctAddListSemiAuto.dataGridViewRtSemiAuto[j, i].Value != null)
                            {
                                if (j == 0)
                                {
                                    items = items + _uctAddListSemiAuto.dataGridViewRtSemiAuto[j, i].Value;
                                    continue;
                                }
                                items = items + "_" + _uctAddListSemiAuto.dataGridViewRtSemiAuto[j, i].Value;
                            }
                        }
                        // A row whose cells are all null still adds "\n", so items is non-empty
                        // whenever the grid has rows.
                        items += "\n";
                    }
                }

                // Copying needs at least one manual or semi-auto list to exist as a target; this
                // check comes before the empty-items check.
                if (LISTDB.GetListsManuelAndSemiAuto().Count > 0)
                {
                    if (!string.IsNullOrEmpty(items))
                    {
                        // The popup gets the whole newline-separated text.
                        var popupFormInstance = new PopupAddItemsFromDB(items);
                        popupFormInstance.ShowDialog();
                    }
                    else
                    {
                        MessageBox.Show(I18n._("SolleLor.msg.NoItemExistsToCopy"), I18n._("Information"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
                else
                {
                    MessageBox.Show(I18n._("SolleLor.msg.NoListExistsToAddItems"), I18n._("Information"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        private void buttonCopyAdd_MouseHover(object sender, EventArgs e)
        { buttonCopyAdd.BackgroundImage = Image.FromFile(OBSConst.btnAdd2BackgroundImageMouseHover); }

        private void buttonCopyAdd_MouseLeave(object sender, EventArgs e)
        { buttonCopyAdd.BackgroundImage = Image.FromFile(OBSConst.btnAdd2BackgroundImage); }

        private void buttonSaveAuto_Click(object sender, EventArgs e)
        {
            try
            {
                // Both fields visible means the user is entering a new list; otherwise the button
                // saves changes to the selected list through "UpdateList".
                if (uctAddListAuto.txtBoxDBAuto.Visible && uctAddListAuto.textBoxNewList.Visible)
                {
                    this.SaveNewliste();
                }
                else
                {
                    ExecuteRequestTask("UpdateList");
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        private void buttonNewListAuto_Click(object sender, EventArgs e)
        {
            try
            {
                // Clears the auto form for a new list, with "SQL SERVER" as the default engine.
                uctAddListAuto.comboBoxSgbdAuto.SelectedItem = "SQL SERVER";
                uctAddListAuto.textBoxNewList.Text = string.Empty;
                uctAddListAuto.txtBoxServerAuto.Text = string.Empty;
                uctAddListAuto.txtBoxDBAuto.Text = string.Empty;
                uctAddListAuto.txtBoxPortAuto.Text = string.Empty;
                uctAddListAuto.txtBoxUserAuto.Text = string.Empty; ;
                uctAddListAuto.txtBoxPwdAuto.Text = string.Empty; ;
                uctAddListAuto.richTextBoxReqAuto.Text = string.Empty;
                buttonCopyAdd.Enabled = true;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        private void tabControlListe_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 is tabPage3, the manual tab; it shows the manual save panel. The other index
            // shows the auto buttons.
            if (tabControlListe.SelectedIndex == 0)
            {
                this.uctManuel1.ShowList();
                this.panelManuel.Visible = true;
                this.panelAutomatique.Visible = false;
            }
            else
            {
                this.panelManuel.Visible = false;
                this.panelAutomatique.Visible = true;
                this.uctAddListAuto.LoadListAuto();
                // With no saved auto lists, the form is disabled except for the new-list button,
                // so the user starts by creating a list.
                if (uctAddListAuto.listBoxAuto.Items.Count == 0)
                {
                    this.uctAddListAuto.InitUctAddListAuto(isEnabled: false);
                    this.uctAddListAuto.buttonNewListAuto.Enabled = true;
                    this.uctAddListAuto.textBoxNewList.Visible = false;
                    this.uctAddListAuto.LabelNewList.Visible = false;
                    this.uctAddListAuto.buttonAnnuler.Visible = false;
                }
            }
        }

        #endregion EvenementsButtons

        private void checkBoxSync_CheckedChanged(object sender, EventArgs e)
        {
            // The preference is saved on every change, including changes made in code.
            PreferencesManager.SetAttributeValue("SynchronisedAllTime", checkBoxSync.Checked.ToString(), true);
            // Syncs only when the box becomes checked and the change did not come from
            // IsChekedSynchronised with fromBtnList. The flag is then cleared so the next user
            // click syncs.
            if (checkBoxSync.Checked && !_fromBtnList)
            {
                this.SynchronizeAll();               
            }
            _fromBtnList = false;
        }

        private void SynchronizeAll()
        {
            dbAllList = LISTDB.GetListsManuelAndSemiAuto();
            dbAllSubList = LISTDB.GetSubLists();
            backgroundWorkerSyncListsWithDMS.RunWorkerAsync();
            // The lists are read before the worker starts. ShowDialog blocks until
            // backgroundWorkerSyncListsWithDMS_RunWorkerCompleted closes the popup.
            progressbar = new PopupProgressBar(true);
            progressbar.ShowDialog();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Runs on a worker thread. The result goes into the shared field that the completion
        /// handler reads on the UI thread.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        { datasetRt = ExecuteRequest(connectionString, provider, request); }

        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A null result with backgroundError false shows nothing and only closes the popup.
            if (datasetRt != null)
            {
                switch (this.Actueltask)
                {
                    case "Execute":
                        this.FillDatagridResult(datasetRt, dataGridResult);
                        break;

                    case "AddList":
                        this.AddNewListModeAuto(newnameList, sgbd, port, server, database, user, password, request);
                        break;

                    case "UpdateList":
                        // Update uses the list box's current text and lastSelectedIdListAuto, not
                        // newnameList.
                        this.UpdateListModeAuto(this.uctAddListAuto.lastSelectedIdListAuto, this.uctAddListAuto.listBoxAuto.Text, sgbd, port, server, database, user, password, request);
                        break;

                    default:
                        break;
                }
            }
            else if (backgroundError)
            { MessageBox.Show(I18n._("SolleLor.msg.CheckConnexionParamsAndRequest"), I18n._("Information"), MessageBoxButtons.OK, MessageBoxIcon.Error); }
            try
            {
                // Wrapped in try because ExecuteRequest's catch may already have closed the popup.
                this.progressbar.Close();
            }
            catch (Exception) { }
        }

        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        { progressbar.progressBar1.Value = e.ProgressPercentage; }

        #region Help Liste de donner

        #endregion Help Liste de donner

        private void buttonSaveAuto_MouseHover(object sender, EventArgs e)
        { buttonSaveAuto.BackgroundImage = Image.FromFile(OBSConst.btnOKBackgroundImageMouseHover); }

        private void buttonSaveAuto_MouseLeave(object sender, EventArgs e)
        { buttonSaveAuto.BackgroundImage = Image.FromFile(OBSConst.btnOKBackgroundImage); }

        private void buttonExec_MouseHover(object sender, EventArgs e)
        { buttonExec.BackgroundImage = Image.FromFile(OBSConst.btnNewBackgroundImageMouseHover); }

        private void buttonExec_MouseLeave(object sender, EventArgs e)
        { buttonExec.BackgroundImage = Image.FromFile(OBSConst.btnNewBackgroundImage); }


        private void backgroundWorkerSyncListsWithDMS_DoWork(object sender, DoWorkEventArgs e)
        {
            // An exception here is not caught, so the BackgroundWorker passes it to
            // RunWorkerCompleted as e.Error.
            OBPortalManager.AddListsToDMS(dbAllList, dbAllSubList);
        }

        private void backgroundWorkerSyncListsWithDMS_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            progressbar.progressBar1.Value = e.ProgressPercentage;  
        }

        private void backgroundWorkerSyncListsWithDMS_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The lists are marked as synchronized only if AddListsToDMS did not throw.
            if (e.Error != null)
            {
                LogFileManager.Error("", GetType(), e.Error);
                MessageBox.Show(e.Error.Message, I18n._("Information"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                OBPortalManager.ObListsSyncronized = true;
            }
            // The popup is closed on both paths, which ends the ShowDialog call in SynchronizeAll.
            progressbar.Close();
        }
    }
}
