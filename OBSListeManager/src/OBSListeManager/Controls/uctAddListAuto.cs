/*
 * Shows a WinForms panel for stored lists, each defined by a database type, connection fields and
 * an SQL request, with a result grid underneath. On load, LoadListAuto binds the lists from LISTDB
 * to the list box. Each selection then fetches that list's details by ID into the form and records
 * the ID in lastSelectedIdListAuto. New and Cancel switch a "new list" mode on and off, which
 * shows the name field. Several handlers repeat the same reset: they set the SGBD back to "SQL
 * SERVER" and empty every field. Changing the SGBD shows the port only for MySQL and clears the
 * grid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DRADEZA;
using OBSListeManager.Properties;

namespace OBSListeManager.Controls
{

    /// <summary>
    /// UC for list management (MySQL, SQL Serveur) directly on a list server source
    /// </summary>
    public class uctAddListAuto : UserControl
    {
        /// <summary>
        /// Only LoadSelectedListDetails assigns this field. Clearing the selection (New, or a click
        /// below the items) does not reset it, so it keeps the ID of the last list whose details
        /// were shown.
        /// </summary>
        public int lastSelectedIdListAuto;

        /// <summary>
        /// Construction order: build controls, translate labels, then select "SQL SERVER", which
        /// raises ComboBox_SelectedIndexChanged and hides the port field, and finally apply colours
        /// and images.
        /// </summary>
        public uctAddListAuto()
        {
            // Controls are null until InitializeComponent runs, so Traduction, the SGBD default
            // and CustomUI must all come after it.
            InitializeComponent();
            Traduction();
            //set default value for sgbd
            comboBoxSgbdAuto.SelectedItem = "SQL SERVER";
            // CustomUI has no try/catch, so if an image path cannot be read, Image.FromFile throws
            // out of the constructor instead of being logged.
            CustomUI();
        }

        /// <summary>
        /// Set language of the UC
        /// </summary>
        private void Traduction()
        {
            try
            {
                // Every label text comes from the I18n lookup; if a lookup throws, the remaining
                // labels keep their designer text and the error is logged.
                LabelNewList.Text = OPI.I18n._("labelNewList.Text");
                LabelSgbd.Text = OPI.I18n._("LabelSgbd.Text");
                LabelServeur.Text = OPI.I18n._("LabelServeur.Text");
                LabelPortAuto.Text = OPI.I18n._("LabelPort.Text");
                LabelDatabase.Text = OPI.I18n._("LabelDatabase.Text");
                LabelLogin.Text = OPI.I18n._("LabelLogin.Text");
                LabelPwd.Text = OPI.I18n._("LabelPwd.Text");
                supprimerToolStripMenuItem.Text = OPI.I18n._("Supprimer");
                buttonNewListAuto.Text = OPI.I18n._("buttonNewListAuto.Text");
                buttonAnnuler.Text = OPI.I18n._("btnCancel.Text");
                labelRequetes.Text = OPI.I18n._("uctAddListAuto.labelRequetes");
                labelResult.Text = OPI.I18n._("uctAddListAuto.labelResult");
            }
            catch (Exception Ex)
            {
                // The entry is logged with an empty message and the control's type; the control
                // itself is still usable.
                OPI.LogFileManager.Error("", GetType(), Ex);
            }
        }

        //Customizes colors, images, style, ...
        private void CustomUI()
        {
            //Apparience colors
            LabelNewList.ForeColor = OBSConst.gbxForeColor;
            // The designer colours these labels Orange; these assignments replace that with
            // OBSConst.gbxForeColor so all labels share one colour.
            LabelSgbd.ForeColor = OBSConst.gbxForeColor;
            LabelServeur.ForeColor = OBSConst.gbxForeColor;
            LabelDatabase.ForeColor = OBSConst.gbxForeColor;
            LabelPortAuto.ForeColor = OBSConst.gbxForeColor;
            LabelLogin.ForeColor = OBSConst.gbxForeColor;
            LabelPwd.ForeColor = OBSConst.gbxForeColor;
            labelRequetes.ForeColor = OBSConst.gbxForeColor;
            labelResult.ForeColor = OBSConst.gbxForeColor;

            //Apparience image
            buttonNewListAuto.BackgroundImage = Image.FromFile(OBSConst.btnNewBackgroundImage);
            // The MouseLeave handlers reload these same two paths, so they must match here for a
            // button to look unchanged after hovering.
            buttonAnnuler.BackgroundImage = Image.FromFile(OBSConst.btnCancelBackgroundImage);
        }

        /// <summary>
        /// Event for load selected list
        /// </summary>
        private void ListboxAuto_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Details are loaded first, then the grid is cleared and the fields enabled, so the
            // grid ends empty whatever the combo handler did.
            LoadSelectedListDetails();
            dataGridViewRtAuto.DataSource = null;
            // This enables the fields even when the selection became null, for example when New
            // clears it, so the user can type a new list's settings.
            InitUctAddListAuto(true);
        }

        /// <summary>
        /// Event for setting port visible or not
        /// </summary>
        private void ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This handler also fires when LoadSelectedListDetails assigns a stored SGBD, so
            // loading a MySQL list shows its port field.
            try
            {
                // A null SelectedItem makes ToString throw; the catch below logs it and port
                // visibility stays as it was.
                switch (comboBoxSgbdAuto.SelectedItem.ToString())
                {
                    // Only MySQL shows a port field; every other value hides it. The grid is
                    // cleared in each case because its rows came from the previous connection
                    // settings.
                    case "MySQL":
                        //Display port for the database
                        LabelPortAuto.Visible = true;
                        txtBoxPortAuto.Visible = true;
                        dataGridViewRtAuto.DataSource = null;
                        break;
                    case "SQL SERVER":
                        LabelPortAuto.Visible = false;
                        txtBoxPortAuto.Visible = false;
                        dataGridViewRtAuto.DataSource = null;
                        break;
                    // Reached only by items other than the two designer entries, which then behave
                    // like SQL SERVER.
                    default:
                        LabelPortAuto.Visible = false;
                        txtBoxPortAuto.Visible = false;
                        dataGridViewRtAuto.DataSource = null;
                        break;
                }
            }
            catch (Exception Ex)
            {
                OPI.LogFileManager.Error("", GetType(), Ex);
            }
        }

        /// <summary>
        /// Runs from the Click of the context menu's "Supprimer" item, which the designer wires to
        /// this method.
        /// </summary>
        private void buttonDeleteListAuto_Click(object sender, EventArgs e)
        {
            try
            {
                // SelectedValue is null when nothing is selected or the list box is unbound; the
                // method then goes straight to the empty-list check.
                if (listBoxAuto.SelectedValue != null)
                {
                    // Answering No skips the deletion, but the empty-list check below still runs.
                    if (MessageBox.Show(OPI.I18n._("uctList.msg.DeleteList"), OPI.I18n._("frmMain.msg.Information"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {

                        // The cast to int relies on ValueMember being "ID", which LoadListAuto
                        // sets whenever the list box has a data source.
                        int idList = (int)listBoxAuto.SelectedValue;

                        //delete impossible if list is used in a used workflow
                        if (LISTDB.IsListUsedInWorkflow(idList) == true)
                        {
                            // Returning here leaves the list box and form unchanged, and the
                            // empty-list reset below is skipped.
                            MessageBox.Show(OPI.I18n._("SolleLor.msg.DeleteListImpossibleUsedInWf"), OPI.I18n._("Information"), MessageBoxButtons.OK, MessageBoxIcon.Error); //you can't delete this list is used in a used workflow
                            return;
                        }


                        // The workflow check must stay before this call, because its early return
                        // is the only thing that stops the deletion.
                        LISTDB.DeleteList(idList);
                        // Reloading rebinds the list box, so if the deleted list was the last one,
                        // Items.Count is 0 below.
                        LoadListAuto();
                    }
                }
                //if listBoxAuto is empty => disable buttons
                if (listBoxAuto.Items.Count == 0)
                {
                    // When no list remains, the fields are disabled and emptied so no stale
                    // connection details are shown.
                    InitUctAddListAuto(false);
                    // Setting "SQL SERVER" raises ComboBox_SelectedIndexChanged if the index
                    // changes, which hides the port and clears the grid.
                    comboBoxSgbdAuto.SelectedItem = "SQL SERVER";
                    textBoxNewList.Text = string.Empty;
                    txtBoxServerAuto.Text = string.Empty;
                    txtBoxDBAuto.Text = string.Empty;
                    txtBoxPortAuto.Text = string.Empty;
                    txtBoxUserAuto.Text = string.Empty;
                    txtBoxPwdAuto.Text = string.Empty;
                    richTextBoxReqAuto.Text = string.Empty;
                }
            }
            catch (Exception Ex)
            {
                OPI.LogFileManager.Error("", GetType(), Ex);
            }
        }

        private void uctAddListAuto_Load(object sender, EventArgs e)
        {
            try
            {
                // LoadListAuto runs here rather than in the constructor, so the database is only
                // queried once the control is created and loaded.
                LoadListAuto();
            }
            catch (Exception Ex)
            {
                OPI.LogFileManager.Error("", GetType(), Ex);
            }
        }

        /// <summary>
        /// Get all listes in the list manager
        /// </summary>
        public void LoadListAuto()
        {
            try
            {
                // If this call throws or its result has no Count, the catch logs it, and the list
                // box and new-list controls keep their previous state.
                List<DBLIST> dbListAuto = LISTDB.GetListsAuto(); //DBLIST

                if (dbListAuto.Count > 0)
                {
                    // DataSource is set before DisplayMember and ValueMember; both must stay
                    // "NAME" and "ID", because the delete handler casts SelectedValue to int.
                    listBoxAuto.DataSource = dbListAuto;
                    // Setting DataSource may already raise ListboxAuto_SelectedIndexChanged, so
                    // details can load twice. LoadSelectedListDetails reads SelectedItem as a
                    // DBLIST, not SelectedValue, so it works before ValueMember is set.
                    listBoxAuto.DisplayMember = "NAME";
                    listBoxAuto.ValueMember = "ID";
                    // Called explicitly so the form shows the details of the selected list even
                    // when binding raises no selection change.
                    LoadSelectedListDetails();
                }
                else
                {
                    // With an empty result the list box is unbound, so Items.Count is 0 and the
                    // delete and cancel handlers treat the control as empty.
                    listBoxAuto.DataSource = null;
                }

                // After any reload the control leaves "new list" mode: the name field and Cancel
                // are hidden and New is enabled again.
                LabelNewList.Visible = false;
                textBoxNewList.Visible = false;
                buttonNewListAuto.Enabled = true;
                buttonAnnuler.Visible = false;
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// Load detail of the selected list
        /// </summary>
        private void LoadSelectedListDetails()
        {
            try
            {
                //get selected list id
                DBLIST dbListAuto = (DBLIST)listBoxAuto.SelectedItem;

                // When nothing is selected the form is left untouched, so fields cleared by the
                // caller stay empty.
                if (dbListAuto != null)
                {
                    // Kept in a public field, so after any load it holds the ID of the list whose
                    // details are shown.
                    lastSelectedIdListAuto = dbListAuto.ID;
                    // Details are fetched again from LISTDB by ID rather than read from the bound
                    // item. Every field is overwritten, including the port of a SQL SERVER list
                    // where it stays hidden.
                    DBLIST dbListAutoInfos = LISTDB.GetListDetails(lastSelectedIdListAuto);

                    //fill form details
                    comboBoxSgbdAuto.SelectedItem = dbListAutoInfos.SGBD;
                    // The SGBD was assigned just above, so the combo handler has already set port
                    // visibility and cleared the grid before these texts are filled.
                    txtBoxPortAuto.Text = dbListAutoInfos.PORT;
                    txtBoxServerAuto.Text = dbListAutoInfos.SERVER;
                    txtBoxDBAuto.Text = dbListAutoInfos.DATABASE;
                    txtBoxUserAuto.Text = dbListAutoInfos.USER;
                    txtBoxPwdAuto.Text = dbListAutoInfos.PASSWORD;
                    richTextBoxReqAuto.Text = dbListAutoInfos.REQUEST;
                }
            }
            catch (Exception Ex)
            {
                OPI.LogFileManager.Error("", GetType(), Ex);

            }
        }

        /// <summary>
        /// EVENT Add a new list when clickonb on the new button
        /// </summary>
        private void buttonNewListAuto_Click(object sender, EventArgs e)
        {
            try
            {
                // Fields are enabled and emptied before the selection is cleared below.
                InitUctAddListAuto(true);
                //Set default values
                comboBoxSgbdAuto.SelectedItem = "SQL SERVER";
                // These emptied values survive the selection reset at the end of this method,
                // because with no selected item LoadSelectedListDetails writes nothing back.
                textBoxNewList.Text = string.Empty;
                txtBoxServerAuto.Text = string.Empty;
                txtBoxDBAuto.Text = string.Empty;
                txtBoxPortAuto.Text = string.Empty;
                txtBoxUserAuto.Text = string.Empty;
                txtBoxPwdAuto.Text = string.Empty;
                richTextBoxReqAuto.Text = string.Empty;

                //Visible cancel button
                buttonAnnuler.Visible = true;
                //Invisible new button
                buttonNewListAuto.Enabled = false;
                //Visible control newList
                LabelNewList.Visible = true;
                textBoxNewList.Visible = true;
                // Focus goes to the name field because a new list needs a name first.
                this.ActiveControl = textBoxNewList;
                //set null all select listbox items
                listBoxAuto.SelectedItem = null;
            }
            catch (Exception Ex)
            {
                // If an assignment throws, the steps after it are skipped, so new-list mode can be
                // left half applied; the error is logged.
                OPI.LogFileManager.Error("", GetType(), Ex);
            }
        }

        /// <summary>
        /// Update enabled control on UC (Sgbd, Server, Base, Port, User, Pwd, Request)
        /// </summary>
        public void InitUctAddListAuto(bool isEnabled)
        {
            // Only Enabled is changed here; port visibility is managed separately by the SGBD
            // selection.
            comboBoxSgbdAuto.Enabled = isEnabled;
            // The name field, list box and buttons are not touched here, so each caller manages
            // new-list mode itself.
            txtBoxServerAuto.Enabled = isEnabled;
            txtBoxDBAuto.Enabled = isEnabled;
            txtBoxPortAuto.Enabled = isEnabled;
            txtBoxUserAuto.Enabled = isEnabled;
            txtBoxPwdAuto.Enabled = isEnabled;
            richTextBoxReqAuto.Enabled = isEnabled;

        }

        /// <summary>
        /// MouseHover event for new button
        /// </summary>
        private void buttonNewListAuto_MouseHover(object sender, EventArgs e)
        {
            // MouseHover fires only after the pointer rests on the button, so the hover image
            // appears after a short delay. Each hover and leave loads a new Image from disk.
            buttonNewListAuto.BackgroundImage = Image.FromFile(OBSConst.btnNewBackgroundImageMouseHover);
        }

        /// <summary>
        /// MouseLeave event for new button
        /// </summary>
        private void buttonNewListAuto_MouseLeave(object sender, EventArgs e)
        {
            // Uses the same path as CustomUI, which restores the button's normal look.
            buttonNewListAuto.BackgroundImage = Image.FromFile(OBSConst.btnNewBackgroundImage);
        }

        /// <summary>
        /// MouseHover event for cancel button
        /// </summary>
        private void buttonAnnuler_MouseHover(object sender, EventArgs e)
        {
            // Same hover behaviour as the New button, using the cancel image paths from OBSConst.
            buttonAnnuler.BackgroundImage = Image.FromFile(OBSConst.btnCancelBackgroundImageMouseHover);
        }

        /// <summary>
        /// MouseLeave event for cancel button
        /// </summary>
        private void buttonAnnuler_MouseLeave(object sender, EventArgs e)
        {
            // Must stay the same path as the one CustomUI loads for buttonAnnuler.
            buttonAnnuler.BackgroundImage = Image.FromFile(OBSConst.btnCancelBackgroundImage);
        }

        /// <summary>
        /// Event for cancel new list when click on cancel button
        /// </summary>
        private void buttonAnnuler_Click(object sender, EventArgs e)
        {
            //if listBoxAuto is empty => disable buttons
            if (listBoxAuto.Items.Count == 0)
            {
                // When lists exist the fields stay enabled, because LoadListAuto at the end
                // refills them with a list's details.
                InitUctAddListAuto(false);
            }
            //Invisible cancel button
            buttonAnnuler.Visible = false;
            //visible new button
            buttonNewListAuto.Enabled = true;

            //Set default values
            comboBoxSgbdAuto.SelectedItem = "SQL SERVER";
            textBoxNewList.Text = string.Empty;
            txtBoxServerAuto.Text = string.Empty;
            txtBoxDBAuto.Text = string.Empty;
            txtBoxPortAuto.Text = string.Empty;
            txtBoxUserAuto.Text = string.Empty;
            txtBoxPwdAuto.Text = string.Empty;
            richTextBoxReqAuto.Text = string.Empty;

            //Invisible control newList
            LabelNewList.Visible = false;
            textBoxNewList.Visible = false;

            // Reloading reselects a list and refills its details, replacing the emptied fields
            // when lists exist.
            LoadListAuto();
        }

        /// <summary>
        /// MouseClick event for rightClick to activate or not the contexMenu Supprimer
        /// </summary>
        private void listBoxAuto_MouseClick(object sender, MouseEventArgs e)
        {
            // The designer attaches this handler to MouseDown, so the selection changes before a
            // right-click menu opens, and contextMenuStrip1_Opening sees the new SelectedIndex.
            if (e.Button == MouseButtons.Right)
            {
                try
                {
                    // IndexFromPoint returns -1 when the click lands below the last item, which
                    // clears the selection, so SelectedItem is null and the else branch resets the
                    // form.
                    listBoxAuto.SelectedIndex = listBoxAuto.IndexFromPoint(new Point(e.X, e.Y));
                    if (listBoxAuto.SelectedItem != null)
                    {
                        // Assigning SelectedIndex raises ListboxAuto_SelectedIndexChanged only
                        // when the index actually changes; that handler has then already loaded
                        // the clicked list's details.
                        InitUctAddListAuto(true);
                        // The context menu is reattached here because the else branch detaches it;
                        // without this, one right-click on empty space would disable deletion
                        // until reload.
                        listBoxAuto.ContextMenuStrip = contextMenuStrip1;
                    }
                    else
                    {
                        // With no list under the cursor, removing the menu keeps "Supprimer" from
                        // opening on empty space.
                        listBoxAuto.ContextMenuStrip = null;
                        // This reset matches buttonAnnuler_Click but without the reload; keep
                        // these copies in step when a field is added.
                        InitUctAddListAuto(false);
                        //Invisible cancel button
                        buttonAnnuler.Visible = false;
                        //visible new button
                        buttonNewListAuto.Enabled = true;

                        //Set default values
                        comboBoxSgbdAuto.SelectedItem = "SQL SERVER";
                        textBoxNewList.Text = string.Empty;
                        txtBoxServerAuto.Text = string.Empty;
                        txtBoxDBAuto.Text = string.Empty;
                        txtBoxPortAuto.Text = string.Empty;
                        txtBoxUserAuto.Text = string.Empty;
                        txtBoxPwdAuto.Text = string.Empty;
                        richTextBoxReqAuto.Text = string.Empty;
                        //Invisible control newList
                        LabelNewList.Visible = false;
                        textBoxNewList.Visible = false;
                        // The grid is cleared explicitly because the SGBD assignment above raises
                        // no event when "SQL SERVER" was already selected.
                        dataGridViewRtAuto.DataSource = null;
                    }
                }
                catch (Exception)
                {
                    // Any failure while selecting puts the control back into the same neutral
                    // state as clicking on empty space, with all fields cleared and disabled.
                    listBoxAuto.SelectedItem = null;
                    // This path leaves ContextMenuStrip as it was. contextMenuStrip1_Opening still
                    // cancels the menu, because the selection is now cleared.
                    InitUctAddListAuto(false);
                    //Invisible cancel button
                    buttonAnnuler.Visible = false;
                    //visible new button
                    buttonNewListAuto.Enabled = true;

                    //Set default values
                    comboBoxSgbdAuto.SelectedItem = "SQL SERVER";
                    textBoxNewList.Text = string.Empty;
                    txtBoxServerAuto.Text = string.Empty;
                    txtBoxDBAuto.Text = string.Empty;
                    txtBoxPortAuto.Text = string.Empty;
                    txtBoxUserAuto.Text = string.Empty;
                    txtBoxPwdAuto.Text = string.Empty;
                    richTextBoxReqAuto.Text = string.Empty;
                    //Invisible control newList
                    LabelNewList.Visible = false;
                    textBoxNewList.Visible = false;
                }
            }
            else if (e.Button == MouseButtons.Left)
            {
                try
                {
                    // Left-click also selects by position, so clicking below the last item
                    // deselects and clears the form instead of keeping the previous list
                    // displayed.
                    listBoxAuto.SelectedIndex = listBoxAuto.IndexFromPoint(new Point(e.X, e.Y));
                    // The left-click branch never touches ContextMenuStrip, so a menu detached by
                    // an earlier right-click on empty space stays detached until a right-click
                    // lands on a list.
                    if (listBoxAuto.SelectedItem == null)
                    {
                        InitUctAddListAuto(false);
                        //Invisible cancel button
                        buttonAnnuler.Visible = false;
                        //visible new button
                        buttonNewListAuto.Enabled = true;

                        //Set default values
                        comboBoxSgbdAuto.SelectedItem = "SQL SERVER";
                        textBoxNewList.Text = string.Empty;
                        txtBoxServerAuto.Text = string.Empty;
                        txtBoxDBAuto.Text = string.Empty;
                        txtBoxPortAuto.Text = string.Empty;
                        txtBoxUserAuto.Text = string.Empty;
                        txtBoxPwdAuto.Text = string.Empty;
                        richTextBoxReqAuto.Text = string.Empty;
                        //Invisible control newList
                        LabelNewList.Visible = false;
                        textBoxNewList.Visible = false;
                        dataGridViewRtAuto.DataSource = null;
                    }
                }
                catch (Exception)
                {
                    // Same neutral reset as the right-click catch, again without clearing the
                    // grid.
                    listBoxAuto.SelectedItem = null;
                    InitUctAddListAuto(false);
                    //Invisible cancel button
                    buttonAnnuler.Visible = false;
                    //visible new button
                    buttonNewListAuto.Enabled = true;

                    //Set default values
                    comboBoxSgbdAuto.SelectedItem = "SQL SERVER";
                    textBoxNewList.Text = string.Empty;
                    txtBoxServerAuto.Text = string.Empty;
                    txtBoxDBAuto.Text = string.Empty;
                    txtBoxPortAuto.Text = string.Empty;
                    txtBoxUserAuto.Text = string.Empty;
                    txtBoxPwdAuto.Text = string.Empty;
                    richTextBoxReqAuto.Text = string.Empty;
                    //Invisible control newList
                    LabelNewList.Visible = false;
                    textBoxNewList.Visible = false;
                }
            }
        }

        /// <summary>
        /// Event that silently ignores data errors on the datagrid
        /// </summary>
        private void dataGridViewRtAuto_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }

        /// <summary>
        /// Enabled right click on the items of the listBox
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            try
            {
                var inf = listBoxAuto;
                // The menu only opens when a list is selected, so the delete handler never runs
                // from the menu without a SelectedValue.
                e.Cancel = inf.SelectedIndex == -1;
            }
            catch (Exception Ex)
            {

                // If reading the index fails, e.Cancel stays false and the menu opens anyway.
                OPI.LogFileManager.Error("", GetType(), Ex);
            }

        }

        /// <summary>
        /// Start handler to colorize cell in the data grid view
        /// </summary>
        private void dataGridViewRtAuto_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Verify if Value of the cells are not Null && not empty
            if (dataGridViewRtAuto.Rows[e.RowIndex].Cells[e.ColumnIndex].Value != null
                && !String.IsNullOrEmpty(dataGridViewRtAuto.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString()))
                dataGridViewRtAuto.Rows[e.RowIndex].Cells[e.ColumnIndex].Style = new DataGridViewCellStyle { ForeColor = OBSConst.gbxForeColor };
            else
                dataGridViewRtAuto.Rows[e.RowIndex].Cells[e.ColumnIndex].Style = dataGridViewRtAuto.DefaultCellStyle;
        }

        #region DESIGNER

        // --- pour nettoyer les ressources utilisées
        // --- <param name="disposing">true si les ressources managées doivent être supprimées; sinon, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Releases components created by the designer, including the context menu.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // base.Dispose runs whether or not disposing is true, so the control's own cleanup
            // always happens.
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur de composants

        // --- <summary> 
        // --- Méthode requise pour la prise en charge du concepteur - ne modifiez pas 
        // --- le contenu de cette méthode avec l'éditeur de code.
        // --- </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            labelResult = new System.Windows.Forms.Label();
            labelRequetes = new System.Windows.Forms.Label();
            richTextBoxReqAuto = new System.Windows.Forms.RichTextBox();
            dataGridViewRtAuto = new System.Windows.Forms.DataGridView();
            tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            buttonAnnuler = new System.Windows.Forms.Button();
            txtBoxPwdAuto = new System.Windows.Forms.TextBox();
            LabelPwd = new System.Windows.Forms.Label();
            txtBoxUserAuto = new System.Windows.Forms.TextBox();
            LabelLogin = new System.Windows.Forms.Label();
            txtBoxDBAuto = new System.Windows.Forms.TextBox();
            LabelDatabase = new System.Windows.Forms.Label();
            txtBoxServerAuto = new System.Windows.Forms.TextBox();
            LabelServeur = new System.Windows.Forms.Label();
            txtBoxPortAuto = new System.Windows.Forms.TextBox();
            comboBoxSgbdAuto = new System.Windows.Forms.ComboBox();
            LabelSgbd = new System.Windows.Forms.Label();
            buttonNewListAuto = new System.Windows.Forms.Button();
            textBoxNewList = new System.Windows.Forms.TextBox();
            LabelNewList = new System.Windows.Forms.Label();
            LabelPortAuto = new System.Windows.Forms.Label();
            tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            listBoxAuto = new System.Windows.Forms.ListBox();
            contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            supprimerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dataGridViewRtAuto).BeginInit();
            tableLayoutPanel1.SuspendLayout();
            tableLayoutPanel3.SuspendLayout();
            tableLayoutPanel4.SuspendLayout();
            contextMenuStrip1.SuspendLayout();
            SuspendLayout();
            // 
            // tableLayoutPanel2
            // 
            tableLayoutPanel2.AutoSize = true;
            tableLayoutPanel2.ColumnCount = 1;
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel2.Controls.Add(labelResult, 0, 3);
            tableLayoutPanel2.Controls.Add(labelRequetes, 0, 1);
            tableLayoutPanel2.Controls.Add(richTextBoxReqAuto, 0, 2);
            tableLayoutPanel2.Controls.Add(dataGridViewRtAuto, 0, 4);
            tableLayoutPanel2.Controls.Add(tableLayoutPanel1, 0, 0);
            tableLayoutPanel2.Dock = DockStyle.Fill;
            tableLayoutPanel2.Location = new System.Drawing.Point(128, 3);
            tableLayoutPanel2.Name = "tableLayoutPanel2";
            tableLayoutPanel2.RowCount = 5;
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 134F));
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 40F));
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 60F));
            tableLayoutPanel2.Size = new System.Drawing.Size(722, 338);
            tableLayoutPanel2.TabIndex = 95;
            // 
            // labelResult
            // 
            labelResult.AutoSize = true;
            labelResult.Dock = DockStyle.Left;
            labelResult.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            labelResult.ForeColor = System.Drawing.Color.Orange;
            labelResult.ImeMode = ImeMode.NoControl;
            labelResult.Location = new System.Drawing.Point(3, 219);
            labelResult.Name = "labelResult";
            labelResult.Size = new System.Drawing.Size(64, 20);
            labelResult.TabIndex = 96;
            labelResult.Text = "Résultats :";
            labelResult.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelRequetes
            // 
            labelRequetes.AutoSize = true;
            labelRequetes.Dock = DockStyle.Left;
            labelRequetes.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            labelRequetes.ForeColor = System.Drawing.Color.Orange;
            labelRequetes.ImeMode = ImeMode.NoControl;
            labelRequetes.Location = new System.Drawing.Point(3, 134);
            labelRequetes.Name = "labelRequetes";
            labelRequetes.Size = new System.Drawing.Size(86, 20);
            labelRequetes.TabIndex = 95;
            labelRequetes.Text = "Requête SQL :";
            labelRequetes.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // richTextBoxReqAuto
            // 
            richTextBoxReqAuto.Dock = DockStyle.Fill;
            richTextBoxReqAuto.Location = new System.Drawing.Point(3, 157);
            richTextBoxReqAuto.Name = "richTextBoxReqAuto";
            richTextBoxReqAuto.Size = new System.Drawing.Size(716, 59);
            richTextBoxReqAuto.TabIndex = 9;
            richTextBoxReqAuto.Text = "";
            // 
            // dataGridViewRtAuto
            // 
            dataGridViewRtAuto.AllowUserToAddRows = false;
            dataGridViewRtAuto.AllowUserToDeleteRows = false;
            dataGridViewRtAuto.AllowUserToResizeRows = false;
            dataGridViewRtAuto.BackgroundColor = System.Drawing.Color.White;
            dataGridViewRtAuto.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewRtAuto.Dock = DockStyle.Fill;
            dataGridViewRtAuto.EditMode = DataGridViewEditMode.EditProgrammatically;
            dataGridViewRtAuto.Location = new System.Drawing.Point(3, 242);
            dataGridViewRtAuto.Name = "dataGridViewRtAuto";
            dataGridViewRtAuto.RowHeadersVisible = false;
            dataGridViewRtAuto.Size = new System.Drawing.Size(716, 93);
            dataGridViewRtAuto.TabIndex = 89;
            dataGridViewRtAuto.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataGridViewRtAuto_CellFormatting);
            dataGridViewRtAuto.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dataGridViewRtAuto_DataError);
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.AutoSize = true;
            tableLayoutPanel1.ColumnCount = 5;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 125F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 180F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 160F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 171F));
            tableLayoutPanel1.Controls.Add(buttonAnnuler, 4, 1);
            tableLayoutPanel1.Controls.Add(txtBoxPwdAuto, 3, 3);
            tableLayoutPanel1.Controls.Add(LabelPwd, 2, 3);
            tableLayoutPanel1.Controls.Add(txtBoxUserAuto, 3, 2);
            tableLayoutPanel1.Controls.Add(LabelLogin, 2, 2);
            tableLayoutPanel1.Controls.Add(txtBoxDBAuto, 1, 3);
            tableLayoutPanel1.Controls.Add(LabelDatabase, 0, 3);
            tableLayoutPanel1.Controls.Add(txtBoxServerAuto, 1, 2);
            tableLayoutPanel1.Controls.Add(LabelServeur, 0, 2);
            tableLayoutPanel1.Controls.Add(txtBoxPortAuto, 3, 1);
            tableLayoutPanel1.Controls.Add(comboBoxSgbdAuto, 1, 1);
            tableLayoutPanel1.Controls.Add(LabelSgbd, 0, 1);
            tableLayoutPanel1.Controls.Add(buttonNewListAuto, 4, 0);
            tableLayoutPanel1.Controls.Add(textBoxNewList, 1, 0);
            tableLayoutPanel1.Controls.Add(LabelNewList, 0, 0);
            tableLayoutPanel1.Controls.Add(LabelPortAuto, 2, 1);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new System.Drawing.Point(3, 3);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 4;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 32F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 32F));
            tableLayoutPanel1.Size = new System.Drawing.Size(716, 128);
            tableLayoutPanel1.TabIndex = 94;
            // 
            // buttonAnnuler
            // 
            buttonAnnuler.BackColor = System.Drawing.Color.White;
            buttonAnnuler.BackgroundImage = Resources.btn_vista_cancel_Off_130_30;
            buttonAnnuler.BackgroundImageLayout = ImageLayout.Stretch;
            buttonAnnuler.Dock = DockStyle.Fill;
            buttonAnnuler.FlatAppearance.BorderSize = 0;
            buttonAnnuler.FlatStyle = FlatStyle.Flat;
            buttonAnnuler.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            buttonAnnuler.ForeColor = System.Drawing.Color.White;
            buttonAnnuler.ImeMode = ImeMode.NoControl;
            buttonAnnuler.Location = new System.Drawing.Point(578, 33);
            buttonAnnuler.MaximumSize = new System.Drawing.Size(130, 30);
            buttonAnnuler.Name = "buttonAnnuler";
            buttonAnnuler.Size = new System.Drawing.Size(130, 24);
            buttonAnnuler.TabIndex = 93;
            buttonAnnuler.Text = "Annuler";
            buttonAnnuler.TextImageRelation = TextImageRelation.ImageBeforeText;
            buttonAnnuler.UseVisualStyleBackColor = false;
            buttonAnnuler.Visible = false;
            buttonAnnuler.MouseLeave += new System.EventHandler(buttonAnnuler_MouseLeave);
            buttonAnnuler.Click += new System.EventHandler(buttonAnnuler_Click);
            buttonAnnuler.MouseHover += new System.EventHandler(buttonAnnuler_MouseHover);
            // 
            // txtBoxPwdAuto
            // 
            txtBoxPwdAuto.Anchor = AnchorStyles.Right;
            txtBoxPwdAuto.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            txtBoxPwdAuto.Location = new System.Drawing.Point(418, 98);
            txtBoxPwdAuto.Name = "txtBoxPwdAuto";
            txtBoxPwdAuto.PasswordChar = '*';
            txtBoxPwdAuto.Size = new System.Drawing.Size(154, 23);
            txtBoxPwdAuto.TabIndex = 8;
            // 
            // LabelPwd
            // 
            LabelPwd.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            LabelPwd.AutoSize = true;
            LabelPwd.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            LabelPwd.ForeColor = System.Drawing.Color.Orange;
            LabelPwd.ImeMode = ImeMode.NoControl;
            LabelPwd.Location = new System.Drawing.Point(308, 102);
            LabelPwd.Name = "LabelPwd";
            LabelPwd.Size = new System.Drawing.Size(104, 15);
            LabelPwd.TabIndex = 82;
            LabelPwd.Text = "Mot de passe";
            LabelPwd.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtBoxUserAuto
            // 
            txtBoxUserAuto.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            txtBoxUserAuto.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            txtBoxUserAuto.Location = new System.Drawing.Point(418, 66);
            txtBoxUserAuto.Name = "txtBoxUserAuto";
            txtBoxUserAuto.Size = new System.Drawing.Size(154, 23);
            txtBoxUserAuto.TabIndex = 7;
            // 
            // LabelLogin
            // 
            LabelLogin.Anchor = AnchorStyles.Right;
            LabelLogin.AutoSize = true;
            LabelLogin.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            LabelLogin.ForeColor = System.Drawing.Color.Orange;
            LabelLogin.ImeMode = ImeMode.NoControl;
            LabelLogin.Location = new System.Drawing.Point(308, 68);
            LabelLogin.Name = "LabelLogin";
            LabelLogin.Size = new System.Drawing.Size(104, 15);
            LabelLogin.TabIndex = 81;
            LabelLogin.Text = "Nom d'utilisateur";
            LabelLogin.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtBoxDBAuto
            // 
            txtBoxDBAuto.Anchor = AnchorStyles.Right;
            txtBoxDBAuto.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            txtBoxDBAuto.Location = new System.Drawing.Point(128, 98);
            txtBoxDBAuto.Name = "txtBoxDBAuto";
            txtBoxDBAuto.Size = new System.Drawing.Size(174, 23);
            txtBoxDBAuto.TabIndex = 6;
            // 
            // LabelDatabase
            // 
            LabelDatabase.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            LabelDatabase.AutoSize = true;
            LabelDatabase.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            LabelDatabase.ForeColor = System.Drawing.Color.Orange;
            LabelDatabase.ImeMode = ImeMode.NoControl;
            LabelDatabase.Location = new System.Drawing.Point(3, 102);
            LabelDatabase.Name = "LabelDatabase";
            LabelDatabase.Size = new System.Drawing.Size(119, 15);
            LabelDatabase.TabIndex = 83;
            LabelDatabase.Text = "Base de données";
            LabelDatabase.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtBoxServerAuto
            // 
            txtBoxServerAuto.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            txtBoxServerAuto.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            txtBoxServerAuto.Location = new System.Drawing.Point(128, 66);
            txtBoxServerAuto.Name = "txtBoxServerAuto";
            txtBoxServerAuto.Size = new System.Drawing.Size(174, 23);
            txtBoxServerAuto.TabIndex = 5;
            // 
            // LabelServeur
            // 
            LabelServeur.Anchor = AnchorStyles.Right;
            LabelServeur.AutoSize = true;
            LabelServeur.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            LabelServeur.ForeColor = System.Drawing.Color.Orange;
            LabelServeur.ImeMode = ImeMode.NoControl;
            LabelServeur.Location = new System.Drawing.Point(70, 68);
            LabelServeur.Name = "LabelServeur";
            LabelServeur.Size = new System.Drawing.Size(52, 15);
            LabelServeur.TabIndex = 80;
            LabelServeur.Text = "Serveur";
            LabelServeur.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtBoxPortAuto
            // 
            txtBoxPortAuto.Anchor = AnchorStyles.Right;
            txtBoxPortAuto.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            txtBoxPortAuto.Location = new System.Drawing.Point(418, 33);
            txtBoxPortAuto.Name = "txtBoxPortAuto";
            txtBoxPortAuto.Size = new System.Drawing.Size(154, 23);
            txtBoxPortAuto.TabIndex = 4;
            txtBoxPortAuto.Visible = false;
            // 
            // comboBoxSgbdAuto
            // 
            comboBoxSgbdAuto.Dock = DockStyle.Top;
            comboBoxSgbdAuto.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxSgbdAuto.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            comboBoxSgbdAuto.FormattingEnabled = true;
            comboBoxSgbdAuto.Items.AddRange(new object[] { "MySQL", "SQL SERVER" });
            comboBoxSgbdAuto.Location = new System.Drawing.Point(128, 33);
            comboBoxSgbdAuto.Name = "comboBoxSgbdAuto";
            comboBoxSgbdAuto.Size = new System.Drawing.Size(174, 23);
            comboBoxSgbdAuto.TabIndex = 3;
            comboBoxSgbdAuto.SelectedIndexChanged += new System.EventHandler(this.ComboBox_SelectedIndexChanged);
            // 
            // LabelSgbd
            // 
            LabelSgbd.Anchor = AnchorStyles.Right;
            LabelSgbd.AutoSize = true;
            LabelSgbd.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            LabelSgbd.ForeColor = System.Drawing.Color.Orange;
            LabelSgbd.ImeMode = ImeMode.NoControl;
            LabelSgbd.Location = new System.Drawing.Point(35, 37);
            LabelSgbd.Name = "LabelSgbd";
            LabelSgbd.Size = new System.Drawing.Size(87, 15);
            LabelSgbd.TabIndex = 79;
            LabelSgbd.Text = "Type du SGBD";
            LabelSgbd.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // buttonNewListAuto
            // 
            buttonNewListAuto.BackColor = System.Drawing.Color.White;
            buttonNewListAuto.BackgroundImage = Resources.btn_vista_new_Off_130_30;
            buttonNewListAuto.BackgroundImageLayout = ImageLayout.Stretch;
            buttonNewListAuto.Dock = DockStyle.Top;
            buttonNewListAuto.FlatAppearance.BorderSize = 0;
            buttonNewListAuto.FlatStyle = FlatStyle.Flat;
            buttonNewListAuto.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            buttonNewListAuto.ForeColor = System.Drawing.Color.White;
            buttonNewListAuto.ImeMode = ImeMode.NoControl;
            buttonNewListAuto.Location = new System.Drawing.Point(578, 3);
            buttonNewListAuto.MaximumSize = new System.Drawing.Size(130, 30);
            buttonNewListAuto.Name = "buttonNewListAuto";
            buttonNewListAuto.Size = new System.Drawing.Size(130, 24);
            buttonNewListAuto.TabIndex = 92;
            buttonNewListAuto.Text = "Nouvelle";
            buttonNewListAuto.TextImageRelation = TextImageRelation.ImageBeforeText;
            buttonNewListAuto.UseVisualStyleBackColor = false;
            buttonNewListAuto.MouseLeave += new System.EventHandler(this.buttonNewListAuto_MouseLeave);
            buttonNewListAuto.Click += new System.EventHandler(this.buttonNewListAuto_Click);
            buttonNewListAuto.MouseHover += new System.EventHandler(this.buttonNewListAuto_MouseHover);
            // 
            // textBoxNewList
            // 
            textBoxNewList.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            textBoxNewList.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            textBoxNewList.Location = new System.Drawing.Point(128, 4);
            textBoxNewList.Name = "textBoxNewList";
            textBoxNewList.Size = new System.Drawing.Size(174, 23);
            textBoxNewList.TabIndex = 2;
            textBoxNewList.Visible = false;
            // 
            // LabelNewList
            // 
            LabelNewList.Anchor = AnchorStyles.Right;
            LabelNewList.AutoSize = true;
            LabelNewList.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            LabelNewList.ForeColor = System.Drawing.Color.Orange;
            LabelNewList.ImeMode = ImeMode.NoControl;
            LabelNewList.Location = new System.Drawing.Point(11, 7);
            LabelNewList.Name = "LabelNewList";
            LabelNewList.Size = new System.Drawing.Size(111, 15);
            LabelNewList.TabIndex = 87;
            LabelNewList.Text = "Nom nouvelle liste";
            LabelNewList.TextAlign = System.Drawing.ContentAlignment.TopRight;
            LabelNewList.Visible = false;
            // 
            // LabelPortAuto
            // 
            LabelPortAuto.Anchor = AnchorStyles.Right;
            LabelPortAuto.AutoSize = true;
            LabelPortAuto.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            LabelPortAuto.ForeColor = System.Drawing.Color.Orange;
            LabelPortAuto.ImeMode = ImeMode.NoControl;
            LabelPortAuto.Location = new System.Drawing.Point(381, 37);
            LabelPortAuto.Name = "LabelPortAuto";
            LabelPortAuto.Size = new System.Drawing.Size(31, 15);
            LabelPortAuto.TabIndex = 72;
            LabelPortAuto.Text = "Port";
            LabelPortAuto.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            LabelPortAuto.Visible = false;
            // 
            // tableLayoutPanel3
            // 
            tableLayoutPanel3.ColumnCount = 2;
            tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 14.7511F));
            tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 85.24889F));
            tableLayoutPanel3.Controls.Add(tableLayoutPanel2, 1, 0);
            tableLayoutPanel3.Controls.Add(tableLayoutPanel4, 0, 0);
            tableLayoutPanel3.Dock = DockStyle.Fill;
            tableLayoutPanel3.Location = new System.Drawing.Point(0, 0);
            tableLayoutPanel3.Name = "tableLayoutPanel3";
            tableLayoutPanel3.RowCount = 1;
            tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel3.Size = new System.Drawing.Size(853, 344);
            tableLayoutPanel3.TabIndex = 96;
            // 
            // tableLayoutPanel4
            // 
            tableLayoutPanel4.ColumnCount = 1;
            tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel4.Controls.Add(listBoxAuto, 0, 0);
            tableLayoutPanel4.Dock = DockStyle.Fill;
            tableLayoutPanel4.Location = new System.Drawing.Point(3, 3);
            tableLayoutPanel4.Name = "tableLayoutPanel4";
            tableLayoutPanel4.RowCount = 1;
            tableLayoutPanel4.RowStyles.Add(new RowStyle(SizeType.Percent, 90F));
            tableLayoutPanel4.Size = new System.Drawing.Size(119, 338);
            tableLayoutPanel4.TabIndex = 96;
            // 
            // listBoxAuto
            // 
            listBoxAuto.ContextMenuStrip = contextMenuStrip1;
            listBoxAuto.Dock = DockStyle.Fill;
            listBoxAuto.FormattingEnabled = true;
            listBoxAuto.Location = new System.Drawing.Point(3, 3);
            listBoxAuto.Name = "listBoxAuto";
            listBoxAuto.Size = new System.Drawing.Size(113, 329);
            listBoxAuto.TabIndex = 0;
            listBoxAuto.SelectedIndexChanged += new System.EventHandler(this.ListboxAuto_SelectedIndexChanged);
            listBoxAuto.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listBoxAuto_MouseClick);
            // 
            // contextMenuStrip1
            // 
            contextMenuStrip1.Items.AddRange(new ToolStripItem[] { supprimerToolStripMenuItem });
            contextMenuStrip1.Name = "contextMenuStrip1";
            contextMenuStrip1.Size = new System.Drawing.Size(130, 26);
            contextMenuStrip1.Opening += new CancelEventHandler(contextMenuStrip1_Opening);
            // 
            // supprimerToolStripMenuItem
            // 
            supprimerToolStripMenuItem.Name = "supprimerToolStripMenuItem";
            supprimerToolStripMenuItem.Size = new System.Drawing.Size(129, 22);
            supprimerToolStripMenuItem.Text = "Supprimer";
            supprimerToolStripMenuItem.Click += new System.EventHandler(this.buttonDeleteListAuto_Click);
            // 
            // uctAddListAuto
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoSize = true;
            BackColor = System.Drawing.Color.White;
            Controls.Add(tableLayoutPanel3);
            Name = "uctAddListAuto";
            Size = new System.Drawing.Size(853, 344);
            Load += new System.EventHandler(this.uctAddListAuto_Load);
            tableLayoutPanel2.ResumeLayout(false);
            tableLayoutPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)dataGridViewRtAuto).EndInit();
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            tableLayoutPanel3.ResumeLayout(false);
            tableLayoutPanel3.PerformLayout();
            tableLayoutPanel4.ResumeLayout(false);
            contextMenuStrip1.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion

        #endregion
        /// <summary>
        /// No code in this class gives the grid a non-null DataSource; every handler here only
        /// clears it.
        /// </summary>
        public System.Windows.Forms.DataGridView dataGridViewRtAuto;
        /// <summary>
        /// Holds the list's REQUEST text, loaded by LoadSelectedListDetails and emptied by every
        /// reset.
        /// </summary>
        public System.Windows.Forms.RichTextBox richTextBoxReqAuto;
        /// <summary>
        /// Visible only in new-list mode. This class empties the field but never reads its text.
        /// </summary>
        public System.Windows.Forms.TextBox textBoxNewList;
        public System.Windows.Forms.Label LabelNewList;
        private System.Windows.Forms.Label LabelSgbd;
        /// <summary>
        /// The designer items are exactly "MySQL" and "SQL SERVER"; the switch cases and every
        /// default assignment compare against these strings.
        /// </summary>
        public System.Windows.Forms.ComboBox comboBoxSgbdAuto;
        public System.Windows.Forms.TextBox txtBoxServerAuto;
        private System.Windows.Forms.Label LabelServeur;
        private System.Windows.Forms.Label LabelLogin;
        public System.Windows.Forms.TextBox txtBoxUserAuto;
        private System.Windows.Forms.Label LabelPwd;
        /// <summary>
        /// The designer masks this field with '*'. It receives the PASSWORD value loaded from
        /// LISTDB.
        /// </summary>
        public System.Windows.Forms.TextBox txtBoxPwdAuto;
        private System.Windows.Forms.Label LabelDatabase;
        public System.Windows.Forms.TextBox txtBoxDBAuto;
        /// <summary>
        /// The port is kept as text straight from the PORT value; this class does no numeric
        /// parsing or range check.
        /// </summary>
        public System.Windows.Forms.TextBox txtBoxPortAuto;
        private System.Windows.Forms.Label LabelPortAuto;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        /// <summary>
        /// Disabled while new-list mode is active, and enabled again by Cancel, by any reload and
        /// by the mouse resets.
        /// </summary>
        public System.Windows.Forms.Button buttonNewListAuto;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.Label labelResult;
        private System.Windows.Forms.Label labelRequetes;
        /// <summary>
        /// Bound to DBLIST items with DisplayMember "NAME" and ValueMember "ID"; it is unbound when
        /// LISTDB returns no lists.
        /// </summary>
        public System.Windows.Forms.ListBox listBoxAuto;
        /// <summary>
        /// Hidden by default and shown only by the New button; every exit from new-list mode hides
        /// it again.
        /// </summary>
        public System.Windows.Forms.Button buttonAnnuler;
        /// <summary>
        /// Owns contextMenuStrip1, which the designer creates with this container, so Dispose
        /// releases the menu through it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Attached to and detached from listBoxAuto by the mouse handler, depending on whether a
        /// right-click hits a list.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem supprimerToolStripMenuItem;
    }
}
