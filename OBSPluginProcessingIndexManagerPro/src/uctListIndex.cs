/*
 * Shows one list-type index as a row: a name label, a combo bound to the database lists, and
 * buttons to delete it, move it up or down and edit its format. Its settings (IncludeAllItem,
 * IncludeAllPathIndex, Separator, FixedDepth) are passed into frmChoiceTypeOfIndex and
 * frmNamingLevels, and frmNamingLevels' results are written back to them. Sub-indexes live in the
 * static ListOfSubcontrols shared by every instance, and each is tied to a parent by a
 * PARENT_LIST_NAME property equal to the parent's indexName text. Before either dialog opens,
 * FillListOfSubcontrols copies that parent's sub-indexes from the workflow configuration into the
 * shared list. Each button click first stores Indice in uctIndex.indiceControlIndexFormat, and the
 * uctIndex handlers added in the constructor run after that.
 */
using DRADEZA;
using static DRADEZA.WorkflowAPI;
using OBSPluginProcessingIndexManagerPro.Forms;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using OPI;
using System.Resources;

namespace OBSPluginProcessingIndexManagerPro
{
    /// <summary>
    /// Classe représentant le controle des index de type liste
    /// </summary>
    public partial class uctListIndex : UserControl
    {
        private bool _mandatoryField = false;
        private bool _includeAllItem = false;
        private bool _includeAllPathIndex = false;
        private string _separator = "";
        private bool _fixedDepth = false;
        /// <summary>
        /// Position of this row, copied into uctIndex.indiceControlIndexFormat by the button and
        /// edit handlers before the uctIndex handlers react to the click.
        /// </summary>
        public int Indice;
        /// <summary>
        /// Static, so one list holds the sub-indexes of every list index on screen. An entry
        /// belongs to the parent whose indexName text equals its PARENT_LIST_NAME property. The
        /// list stays null until FillListOfSubcontrols or the fixed-list branch creates it.
        /// </summary>
        public static List<Index> ListOfSubcontrols = null;
        public List<Index> SublistIndex = null;

        /// <summary>
        /// Pour marquer un champ obligatoire en ajoutant un * rouge à la fin de son nom
        /// </summary>
        public bool MandatoryField
        {
            get => _mandatoryField;
            set
            {
                // The chained assignment keeps the field and the asterisk label's visibility
                // equal.
                _mandatoryField = labelMandatory.Visible = value;
                if (_mandatoryField)
                {
                    // Puts the asterisk 5 pixels right of the name label's right edge and keeps
                    // its Y; a name at X 10 with width 80 gives X 95. This only happens when the
                    // asterisk is shown, so a hidden asterisk keeps its last position.
                    labelMandatory.Location = new System.Drawing.Point(indexName.Location.X + indexName.Width + 5, labelMandatory.Location.Y);
                }
            }
        }

        public bool IncludeAllPathIndex
        {
            get { return _includeAllPathIndex; }
            set { _includeAllPathIndex = value; }
        }

        public bool IncludeAllItem
        {
            get { return _includeAllItem; }
            set { _includeAllItem = value; }
        }

        public string Separator
        {
            get { return _separator; }
            set { _separator = value; }
        }

        public bool FixedDepth
        {
            get { return _fixedDepth; }
            set { _fixedDepth = value; }
        }

        public Button ButtonDelete { get => btnDelete; set => btnDelete = value; }
        public Button ButtonUp { get => btnUp; set => btnUp = value; }
        public Button ButtonDown { get => btnDown; set => btnDown = value; }


        /// <summary>
        /// Constructeur
        /// </summary>
        public uctListIndex()
        {
            // InitializeComponent must come first because it creates the buttons and subscribes
            // the designer click handlers. The uctIndex handlers below are therefore added after
            // them, and since multicast delegates run in subscription order, they run after Indice
            // has been stored.
            InitializeComponent();
            btnDelete.Click += uctIndex.RemoveControl;
            btnUp.Click += uctIndex.IndexUp;
            btnDown.Click += uctIndex.IndexDown;
            LoadLists();
            Traduction();

            // CustomUI
            CustomUI();
        }

        private void LoadLists()
        {
            try
            {
                // Runs while no DataSource is bound, which drops the eight resource strings the
                // designer added, so only the bound DBLIST objects remain. On failure the error is
                // logged and the combo keeps whatever it held.
                listIndex.Items.Clear();
                listIndex.DataSource = LISTDB.GetLists();
                // The bound items are DBLIST objects, which listIndex_SelectedIndexChanged and
                // linkLabelPrdFixe_LinkClicked cast back. NAME is shown and ID is the value.
                listIndex.ValueMember = "ID";
                listIndex.DisplayMember = "NAME";
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        /// <summary>
        /// Permet de S'occuper du CustomUI.
        /// </summary>
        private void CustomUI()
        {
            // Image.FromFile throws when a path from OBSConst does not exist. No try surrounds
            // these four calls, so construction fails in that case.
            editIndexButton.BackgroundImage = System.Drawing.Image.FromFile(OBSConst.labelSelectBackgroundImage);
            btnDelete.BackgroundImage = System.Drawing.Image.FromFile(OBSConst.labelDeleteWFBackgroundImage);
            btnUp.BackgroundImage = System.Drawing.Image.FromFile(OBSConst.btnUpBackgroundImageMouseLeave);
            btnDown.BackgroundImage = System.Drawing.Image.FromFile(OBSConst.btnDownBackgroundImageMouseLeave);
        }

        /// <summary>
        /// Permet de traduire les différents controle dans la langue souhaitée par l'utilisateur.
        /// </summary>
        private void Traduction()
        {
            try
            {
                // An exception from I18n is logged and leaves the designer text in place.
                listIndexLabel.Text = I18n._("listIndexLabel.Text");
                linkLabelConfigure.Text = I18n._("linkLabelConfigure.Text");
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        /// <summary>
        /// Pour actualiser la Listbox des listes si une liste a été ajoutée ou supprimé du workflow
        /// </summary>
        /// <param name="list">Liste des iDLIST dans le Workflow (ajouté au AutoCode)</param>
        public void UpdateItems(List<DBLIST> list)
        {
            try
            {
                this.listIndex.DataSource = list;
                this.listIndex.DisplayMember = "NAME";
                this.listIndex.ValueMember = "ID";
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        /// <summary>
        /// Permet de supprimer les sous-index rattachés à l'index lors de la suppression du control
        /// </summary>
        private void btnDelete1_Click(object sender, EventArgs e)
        {
            try
            {
                // Runs before uctIndex.RemoveControl, which was subscribed later in the
                // constructor, so the shared index already points at this row when it runs.
                uctIndex.indiceControlIndexFormat = Indice;
                // Drops every sub-index whose PARENT_LIST_NAME equals this index's name, e.g. all
                // children of "Client". If ListOfSubcontrols is still null, RemoveAll throws and
                // the error is logged.
                ListOfSubcontrols.RemoveAll(idx => idx.Properties["PARENT_LIST_NAME"].Equals(indexName.Text));
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }


        /// <summary>
        /// L'index de type JavascriptContainer est configuré par le bonton "Select Format" qui fait
        /// apparaître des radiobuton permettant d'indiquer le type de format (Variable, Fixe ou Complexe)
        /// </summary>
        private void EditIndexButton_Click(object sender, EventArgs e)
        {
            try
            {
                // The dialog starts from this row's current settings; after it closes, only its
                // nomIndex is read back here.
                frmChoiceTypeOfIndex frmChoiceTypeOfIndex = new frmChoiceTypeOfIndex(IncludeAllItem, IncludeAllPathIndex, Separator, FixedDepth);
                frmChoiceTypeOfIndex.nomIndex = indexName.Text;
                uctIndex.indiceControlIndexFormat = Indice;
                frmChoiceTypeOfIndex.mandatory = MandatoryField;

                //FIGU100.74-001 : Ouvrir la fenêtre avec le choix Dynamique
                frmChoiceTypeOfIndex.list.Checked = true;
                // FillListOfSubcontrols() method works on WorkflowConfiguration object who create datas for the
                // first time when the method is called
                FillListOfSubcontrols(indexName.Text);
                // ShowDialog blocks until the dialog closes, so the sub-indexes are loaded before
                // it opens and renamed only after it closes.
                frmChoiceTypeOfIndex.ShowDialog();

                // Reads indexName.Text after the dialog and collects the sub-indexes still tied to
                // that name.
                var idx = ListOfSubcontrols.FindAll(index => (index.Properties["PARENT_LIST_NAME"].Equals(indexName.Text)));
                // Report du nom de l'index sur ses sous-index
                if (idx != null && idx.Count > 0)
                    foreach (var subIndex in idx)
                    {
                        // Each match is replaced by a clone whose PARENT_LIST_NAME is the dialog's
                        // nomIndex, so renaming "Client" to "Customer" moves its children to
                        // "Customer". The loop walks the separate list returned by FindAll, so
                        // removing from and adding to ListOfSubcontrols here is allowed. The
                        // clones end up at the tail of the shared list.
                        var cloned = subIndex.Clone();
                        cloned.Properties["PARENT_LIST_NAME"] = frmChoiceTypeOfIndex.nomIndex;
                        ListOfSubcontrols.Remove(subIndex);
                        ListOfSubcontrols.Add(cloned);
                    }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        private void EditIndexButton_MouseHover(object sender, EventArgs e)
        {
            try
            {
                // Hover and leave swap between the hover and normal images of the edit button. A
                // file error is logged and the old image stays.
                editIndexButton.BackgroundImage = System.Drawing.Image.FromFile(OBSConst.labelSelectBackgroundImageMouseHover);
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        private void EditIndexButton_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                editIndexButton.BackgroundImage = System.Drawing.Image.FromFile(OBSConst.labelSelectBackgroundImage);
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        private void BtnDelete_MouseHover(object sender, EventArgs e)
        {
            try
            {
                btnDelete.BackgroundImage = System.Drawing.Image.FromFile(OBSConst.labelDeleteWFBackgroundImageMouseHover);
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        private void BtnDelete_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                btnDelete.BackgroundImage = System.Drawing.Image.FromFile(OBSConst.labelDeleteWFBackgroundImage);
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        private void listIndex_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // The cast holds because the combo is bound to DBLIST objects. With nothing
                // selected, the link keeps its current visibility.
                DBLIST selectedIndexList = (DBLIST)listIndex.SelectedItem;
                if (selectedIndexList != null)
                {
                    // Automatic lists hide the configure link and manual ones show it, so
                    // frmNamingLevels can only be opened from here for manual lists.
                    if (selectedIndexList.AUTO) // Liste Automatique
                    {
                        linkLabelConfigure.Visible = false;
                    }
                    else // Liste Manuelle
                    {
                        linkLabelConfigure.Visible = true;
                    }
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        private void linkLabelPrdFixe_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Loads this index's sub-indexes first, so the dialog receives them in the shared
                // list it is handed.
                FillListOfSubcontrols(indexName.Text);
                // The as-cast yields null when nothing is selected, which makes .ID throw. The
                // outer catch logs it and no dialog opens.
                frmNamingLevels frmNmLvl = new frmNamingLevels(indexName.Text, (listIndex.SelectedItem as DRADEZA.DBLIST).ID, IncludeAllItem, FixedDepth, IncludeAllPathIndex, Separator, ListOfSubcontrols);
                frmNmLvl.ShowDialog();

                // Settings change only when the dialog reports a validated configuration;
                // cancelling leaves them as they were.
                if (frmNmLvl.configValidated == true)
                {
                    if (frmNmLvl.radioButtonPrdDynamique.Checked == true)//radio button liste dynamique cochée
                    {
                        // chemin ( niveau par niveau ) tous les items de l'index
                        IncludeAllItem = frmNmLvl.radioButtonPrdDynamique.Checked;

                        // chemin d'affichage de chaque item
                        IncludeAllPathIndex = frmNmLvl.checkBoxIncludeAllPath.Checked;
                        // Without the full path, the separator falls back to "-".
                        if (IncludeAllPathIndex == true)
                        {
                            Separator = frmNmLvl.comboBoxSeparator.SelectedItem.ToString();
                        }
                        else
                        {
                            Separator = "-";
                        }
                        FixedDepth = false;
                    }
                    else //radio button liste dynamique non cochée, => liste fixe
                    {
                        // The fixed-list branch keeps IncludeAllPathIndex and Separator as they
                        // were and only sets both flags to true.
                        IncludeAllItem = true;
                        FixedDepth = true;

                        try
                        {
                            //Suppresion de tous les index selectListContain enfant de l'index
                            ListOfSubcontrols.RemoveAll(idx => ((idx as Index).Type == "SubListIndex") && (idx.Properties["PARENT_LIST_NAME"].Equals(indexName.Text)));

                        }
                        catch (Exception)
                        {

                        }
                        if (ListOfSubcontrols == null)
                            ListOfSubcontrols = new List<Index>();
                        ListOfSubcontrols.AddRange(frmNmLvl.ListControlnames);


                    }
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// Static, so the shared list can be filled for a parent name without an instance.
        /// </summary>
        public static void FillListOfSubcontrols(string indexText)
        {
            try
            {

                if (ListOfSubcontrols == null)
                    ListOfSubcontrols = new List<Index>();
                // Loads from the workflow configuration only when the shared list has no
                // SubListIndex for this parent. Repeated calls therefore add no duplicates, and
                // entries already edited here are not replaced by the stored ones. Example: a
                // first call for "Client" copies its two configured sub-indexes; a second call
                // finds them and adds nothing.
                if (!ListOfSubcontrols.Exists(idx => ((idx as Index).Type == "SubListIndex") && (idx.Properties["PARENT_LIST_NAME"].Equals(indexText))))
                {
                    ListOfSubcontrols.AddRange(WorkflowAPI.Workflow.WorkflowConfiguration.ListIndex.FindAll(idx => ((idx as Index).Type == "SubListIndex") && (idx.Properties["PARENT_LIST_NAME"].Equals(indexText))));
                }
            }
            catch (Exception e)
            {
                LogFileManager.Error(" ", typeof(uctListIndex), e);
            }
        }


        private void btnDown_Click(object sender, EventArgs e)
        {
            // Only records the row position. The rest is left to uctIndex.IndexDown, which runs
            // after this handler because it was subscribed later.
            uctIndex.indiceControlIndexFormat = Indice;
        }

        private void btnDown_MouseHover(object sender, EventArgs e)
        {
            // Unlike the edit and delete buttons, these image swaps have no try, so an exception
            // from Image.FromFile escapes the event handler.
            btnDown.BackgroundImage = System.Drawing.Image.FromFile(OBSConst.btnDownBackgroundImageMouseHover);
        }

        private void btnDown_MouseLeave(object sender, EventArgs e)
        {
            btnDown.BackgroundImage = System.Drawing.Image.FromFile(OBSConst.btnDownBackgroundImageMouseLeave);
        }

        private void btnUp_Click(object sender, EventArgs e)
        {
            // Same as btnDown_Click, ahead of uctIndex.IndexUp.
            uctIndex.indiceControlIndexFormat = Indice;
        }

        private void btnUp_MouseHover(object sender, EventArgs e)
        {
            btnUp.BackgroundImage = System.Drawing.Image.FromFile(OBSConst.btnUpBackgroundImageMouseHover);
        }

        private void btnUp_MouseLeave(object sender, EventArgs e)
        {
            btnUp.BackgroundImage = System.Drawing.Image.FromFile(OBSConst.btnUpBackgroundImageMouseLeave);
        }
    }
}
