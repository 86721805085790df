/*
 * Edits the set of index definitions shown as a vertical stack of rows, where each row is either a
 * format row (uctIndexFormat) or a list row (uctListIndex). On load, entries tagged with the
 * "Index Manager Pro" producer are read from PluginAPI.ListIndex into the static IndexViewList and
 * placed in the panel. Rows are added through the type-choice and edit dialogs, and moved or
 * removed by the static IndexUp, IndexDown and RemoveControl handlers, which act on the row whose
 * position is in indiceControlIndexFormat. Accepting checks names, writes every row back to
 * PluginAPI.ListIndex (adding sub-level entries for fixed-depth lists) and closes the parent form.
 * Every paint reloads the database lists and rebuilds the panel from IndexViewList, so
 * IndexViewList, not the panel, holds the row order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DRADEZA;
using OPI;
using System.Resources;
using System.Linq;

namespace OBSPluginProcessingIndexManagerPro
{
    public partial class uctIndex : UserControl
    {
        /// <summary>
        /// Left offset shared by every row. A row at position i is placed at x = 20, y = (i + 1) *
        /// 58 - 30, so rows 0, 1 and 2 sit at y = 28, 86 and 144.
        /// </summary>
        private static int _pasHorizontal = 20;
        /// <summary>
        /// Vertical distance between the tops of two consecutive rows.
        /// </summary>
        private static int _pasVertical = 58;
        /// <summary>
        /// Subtracted from every row's y, so the first row sits at 28 instead of 58.
        /// </summary>
        private static int _premierPas = 30;

        /// <summary>
        /// Static, so every instance and the static handlers share one list. Items are
        /// uctIndexFormat or uctListIndex controls, in on-screen order, and each row's Indice is
        /// kept equal to its position. SaveModelIndex writes entries in this order.
        /// </summary>
        public static ArrayList IndexViewList = new ArrayList();

        /// <summary>
        /// Lists read from LISTDB. New list rows use this as their data source, and FillControl
        /// passes it to each list row's UpdateItems. It is replaced on every LoadAllListIndex call.
        /// </summary>
        private List<DBLIST> _listes = new List<DBLIST>();

        /// <summary>
        /// Position of the row that IndexUp, IndexDown and RemoveControl act on, so it must be set
        /// before those handlers run. -1 means no row, and RemoveControl does nothing for any
        /// negative value.
        /// </summary>
        public static int indiceControlIndexFormat = -1;

        /// <summary>
        /// Type chosen for a new index. NewIndexButton_Click clears it, opens the choice dialog,
        /// and then switches on whatever value it holds when the dialog closes.
        /// </summary>
        public static string TypeIndex;

        /// <summary>
        /// Mandatory flag copied into each row that NewIndexButton_Click creates.
        /// </summary>
        public static bool IsMandatoryFields;

        public Button Accept { get => btnAccept; set => btnAccept = value; }

        /// <summary>
        /// Creates the control, subscribes its handlers, and replaces the designer's texts and
        /// images with translated texts and images loaded from files.
        /// </summary>
        public uctIndex()
        {
            InitializeComponent();
            Dock = DockStyle.Fill;
            Load += UctIndex_Load;
            // Moves focus to the panel whenever a row control leaves it, for example when
            // RemoveControl disposes a row.
            indexDefinitionPanel.ControlRemoved += ControlIndex_ControlRemoved;
            indexDefinitionPanel.Paint += IndexDefinitionPanel_Paint;
            indexDefinitionPanel.Scroll += IndexDefinitionPanel_Scroll;
            // Runs after InitializeComponent, so the translated texts replace the ones the
            // designer set from resources.
            Traduction();
            txtBoxNbrToLoad.BackColor = Color.White;
            // Image.FromFile throws when a file is missing, and this constructor has no catch, so
            // such an exception leaves the constructor.
            CustomUI();

        }


        /// <summary>
        /// Replaces the designer's group colour and button images with those named in OBSConst, so
        /// the look follows OBSConst and not the resource file.
        /// </summary>
        private void CustomUI()
        {
            groupBox1.ForeColor = OBSConst.gbxForeColor;

            btnNewIndex.BackgroundImage = Image.FromFile(OBSConst.btnNewBackgroundImage);
            btnAccept.BackgroundImage = Image.FromFile(OBSConst.btnOKBackgroundImage);
            btnCancel.BackgroundImage = Image.FromFile(OBSConst.btnCancelBackgroundImage);
        }


        /// <summary>
        /// Sets the visible texts from I18n keys. If a lookup throws, the texts set before it keep
        /// their new values and the later ones keep the designer's values, and the error is only
        /// logged.
        /// </summary>
        private void Traduction()
        {
            try
            {
                groupBox1.Text = I18n._("uctIndex.gbx.Indexation");
                btnNewIndex.Text = "  " + I18n._("uctIndex.btnNvIndex");
                btnAccept.Text = I18n._("btnValider.Text");
                btnCancel.Text = I18n._("btnCancel.Text");
                chkbxShowIndexes.Text = I18n._("chkbxShowIndexes.Text");
                chkbxPagesToLoad.Text = I18n._("chkbxPagesToLoad.Text"); ;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// Invalidate leads to a paint, and ControlIndex_Paint then reloads the lists and rebuilds
        /// the panel. The two static controlIndex fields are pointed at this instance so both
        /// dialogs work on it.
        /// </summary>
        public void UpdateControl()
        {
            Invalidate();
            frmChoiceTypeOfIndex.controlIndex = this;
            frmEditIndex.controlIndex = this;
        }

        /// <summary>
        /// Writes the rows back to PluginAPI.ListIndex. First it removes the stored entries that
        /// the rows will re-create: every entry of the six plugin types, matched by Type alone, and
        /// every SubListIndex entry whose parent appears in ListOfSubcontrols or matches no list
        /// row on screen. Then it checks for duplicate names and, row by row, validates each name,
        /// builds an Index and appends it, adding sub-level entries for fixed-depth lists. The form
        /// closes only when every row has been written.
        /// </summary>
        public void SaveModelIndex()
        {
            try
            {
                // Makes sure the RemoveAll and Add calls below have a list to work on.
                if (DRADEZA.PluginAPI.ListIndex == null)
                {
                    DRADEZA.PluginAPI.ListIndex = new List<Index>();
                }

                //On supprime évite les doublons en premier.
                PluginAPI.ListIndex.RemoveAll(idx =>
                    idx.Type == "formated" ||
                    idx.Type == "date" ||
                    idx.Type == "list" ||
                    idx.Type == "numeric" ||
                    idx.Type == "decimal" ||
                    idx.Type == "text" ||
                    (idx.Type == "SubListIndex" && uctListIndex.ListOfSubcontrols != null && uctListIndex.ListOfSubcontrols.Exists(idx2 => idx2.Properties["PARENT_LIST_NAME"].Equals(idx.Properties["PARENT_LIST_NAME"]))));

                // Drops a SubListIndex entry whose PARENT_LIST_NAME matches no list row on
                // screen.
                PluginAPI.ListIndex.RemoveAll(idx => idx.Type == "SubListIndex" && !IndexViewList.OfType<uctListIndex>().Any(row => row.indexName.Text.Equals(idx.Properties["PARENT_LIST_NAME"])));

                bool bError = false;
                // True when two rows share a name (ignoring case) or a row name equals a sub-list
                // name. The removals above have already run by now, so with a duplicate the list
                // stays without those entries until a later save gets through.
                bool bEqualIndex = FindedEqualIndex();

                if (!bEqualIndex)
                {
                    // Entries are appended in the on-screen order, which is also the order
                    // LoadModelInUctIndex reads them back in.
                    for (int i = 0; i < IndexViewList.Count; i++)
                    {
                        // Any item that is not a format row is cast as a list row.
                        string idxName = IndexViewList[i] is uctIndexFormat ? ((uctIndexFormat)IndexViewList[i]).indexName.Text : ((uctListIndex)IndexViewList[i]).indexName.Text;
                        // The name is checked with the plugin's producer string. On failure the
                        // method returns: the entries removed above stay removed, rows before this
                        // one are already appended, and the form stays open.
                        if (!DRADEZA.Utility.IsValidIndexName(idxName, "Index Manager Pro"))
                        {
                            // message non dans les familles pour permettre la réutilisation de l'index d'une autre famille
                            MessageBox.Show(string.Format(I18n._("Index.ExistingExternalName"), idxName), I18n._("Information"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            return;
                        }

                        Index idx = new Index();

                        if (IndexViewList[i] is uctIndexFormat)
                        {
                            idx.Name = ((uctIndexFormat)IndexViewList[i]).indexName.Text;
                            // The enum value is turned into its stored type string.
                            // LoadModelInUctIndex rebuilds a format row only when that string is
                            // text, date, numeric, decimal or formated, ignoring case.
                            idx.Type = Commons.ConvertToTypeIndex(((uctIndexFormat)IndexViewList[i]).TypeIndex);

                            idx.IsMandatory = ((uctIndexFormat)IndexViewList[i]).MandatoryField;

                            // Only date and formated rows store INDEX_FORMAT, and the loader reads
                            // that key only for these two types.
                            if (idx.Type.ToLower() == "date".ToLower() || idx.Type.ToLower() == "formated".ToLower())
                            {
                                idx.Properties = new XmlSerializableDictionary<string, string>();
                                idx.Properties.Add("INDEX_FORMAT", ((uctIndexFormat)IndexViewList[i]).indexFormat.Text);
                            }

                        }
                        else if (IndexViewList[i] is uctListIndex)
                        {
                            // A list row with no list text stops the save with a message, in the
                            // same way as an invalid name.
                            if (((uctListIndex)IndexViewList[i]).listIndex.Text.Trim() == "")
                            {
                                MessageBox.Show(I18n._("uctIndex.msg.emptylist"), I18n._("Information"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                return;
                            }

                            idx.Name = ((uctListIndex)IndexViewList[i]).indexName.Text;
                            idx.Type = "list";

                            idx.IsMandatory = ((uctListIndex)IndexViewList[i]).MandatoryField;

                            idx.Properties = new XmlSerializableDictionary<string, string>();
                            // When no list is selected, LIST_NAME is not written. The loader
                            // parses that key inside a try, so a lookup failure there is logged
                            // and the row is not rebuilt.
                            DBLIST dblist = (DBLIST)((uctListIndex)IndexViewList[i]).listIndex.SelectedItem;
                            if (dblist != null)
                            {
                                // The list's numeric ID is stored as text, and the loader parses
                                // it back with int.Parse for LISTDB.GetListById.
                                idx.Properties.Add("LIST_NAME", dblist.ID.ToString());
                            }

                            // bool.ToString gives "True" or "False", which the loader reads back
                            // with bool.Parse.
                            idx.Properties.Add("INCLUDE_ALL_ITEM", ((uctListIndex)IndexViewList[i]).IncludeAllItem.ToString());
                            idx.Properties.Add("INCLUDE_ALL_PATH_INDEX", ((uctListIndex)IndexViewList[i]).IncludeAllPathIndex.ToString());

                            // The separator is stored only when it is not empty, and the loader
                            // reads it only for rows where FixedDepth is false.
                            if (!string.IsNullOrEmpty(((uctListIndex)IndexViewList[i]).Separator))
                                idx.Properties.Add("INDEX_SEPARATOR", ((uctListIndex)IndexViewList[i]).Separator);

                            // FixedDepth.ToString() is always "True" or "False", so FIXED_DEPTH is
                            // written for every list row.
                            if (!string.IsNullOrEmpty(((uctListIndex)IndexViewList[i]).FixedDepth.ToString()))
                                idx.Properties.Add("FIXED_DEPTH", ((uctListIndex)IndexViewList[i]).FixedDepth.ToString());

                            //Ces deux lignes servent à déterminer la sous-liste associé à une liste.
                            idx.Properties.Add("PARENT_LIST_NAME", idx.Name);
                        }

                        // The producer tag is the filter LoadModelInUctIndex uses, so only entries
                        // carrying it come back as rows.
                        idx.PluginProducer = "Index Manager Pro";

                        //J'actualise la liste d'index
                        DRADEZA.PluginAPI.ListIndex.Add(idx);
                        // Fixed-depth list rows also get one SubListIndex entry per sub-level,
                        // each linked to the list by PARENT_LIST_NAME.
                        if (idx.Type == "list" && ((uctListIndex)IndexViewList[i]).FixedDepth)
                        {
                            /*LISTE DES SOUS LISTES */
                            if (uctListIndex.ListOfSubcontrols == null)        //Je contrôle
                            {
                                // Fills the static ListOfSubcontrols for this list. When it now
                                // holds levels for this list, the stored SubListIndex entries for
                                // the list are removed so that fresh ones are added below instead
                                // of duplicates.
                                uctListIndex.FillListOfSubcontrols(idx.Name);//Je récupère
                                // Sub-levels just loaded replace the ones kept for this list.
                                if (uctListIndex.ListOfSubcontrols != null && uctListIndex.ListOfSubcontrols.Exists(sub => sub.Properties["PARENT_LIST_NAME"].Equals(idx.Name)))
                                    PluginAPI.ListIndex.RemoveAll(sub => sub.Type == "SubListIndex" && sub.Properties["PARENT_LIST_NAME"].Equals(idx.Name));
                            }

                            // With no sub-level data available, the stored sub-level entries of
                            // this list are kept, and only their mandatory flag is brought in line
                            // with the list row.
                            if (uctListIndex.ListOfSubcontrols == null)
                            {
                                foreach (var existingIndex in PluginAPI.ListIndex)
                                {
                                    if (existingIndex.Type == "SubListIndex" && existingIndex.Properties["PARENT_LIST_NAME"].Equals(idx.Name))
                                        existingIndex.IsMandatory = idx.IsMandatory;
                                }
                            }
                            else
                            {
                                // When ListOfSubcontrols was already filled at the start of the
                                // save, the first RemoveAll removed the stored entries for its
                                // parents, so the entries added here replace them.
                                try
                                {
                                    // Counts matching sub-levels in ListOfSubcontrols order,
                                    // giving LEVEL "1", "2", "3" for the first three entries whose
                                    // parent is this list. Entries of other lists do not advance
                                    // it.
                                    int depth = 0;
                                    foreach (var listEl in uctListIndex.ListOfSubcontrols)
                                    {
                                        // Both sides are strings, so == compares their text.
                                        if (listEl.Properties["PARENT_LIST_NAME"] == idx.Name)
                                            if (((uctListIndex)IndexViewList[i]).FixedDepth)
                                            {
                                                //instanciation objet type index de sous liste
                                                Index subcontrolIndex = new Index();
                                                subcontrolIndex.Name = listEl.Name;
                                                subcontrolIndex.PluginProducer = "Index Manager Pro";
                                                subcontrolIndex.Type = "SubListIndex";
                                                // Each sub-level takes the mandatory flag of its
                                                // list row.
                                                subcontrolIndex.IsMandatory = ((uctListIndex)IndexViewList[i]).MandatoryField;

                                                subcontrolIndex.Properties = new XmlSerializableDictionary<string, string>();
                                                subcontrolIndex.Properties.Add("PARENT_LIST_NAME", listEl.Properties["PARENT_LIST_NAME"]);
                                                subcontrolIndex.Properties.Add("LEVEL", (depth + 1).ToString());
                                                depth++;

                                                PluginAPI.ListIndex.Add(subcontrolIndex);
                                            } //End if
                                    }//End for
                                }
                                catch (Exception ex)
                                {
                                    // An exception stops the sub-levels of this list only; the
                                    // loop over rows goes on with the next row.
                                    LogFileManager.Error($"Une erreur lors de l'ajout des sous liste: ", GetType(), ex);
                                }
                            }
                        }
                    }
                    // Nothing above changes bError, so reaching this point closes the form.
                    if (bError == false)
                    {
                        // ParentForm is null when the control is not hosted in a form; the
                        // resulting exception is caught and logged by the outer catch.
                        ParentForm.Close();
                    }
                }
                else
                {
                    // LE MODELE CONTIENT 2 INDEX AYANT LE MEME NOM
                    LogFileManager.Error("Erreur : Deux index ont le même nom", GetType(), null);
                    // With a duplicate name no row is written and the form stays open.
                    MessageBox.Show(I18n._("uctIndex.msg.existname"), I18n._("Information"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            catch (Exception ex)
            {
                // Any other exception is logged and not rethrown, so the form stays open and
                // PluginAPI.ListIndex keeps whatever was removed or added before the failure.
                LogFileManager.Error("Une erreur est survenue lors de l'enregistrement du modèle", GetType(), ex);
            }
        }

        /// <summary>
        /// Removes the row at indiceControlIndexFormat and disposes the parent of the control that
        /// raised the event. It then renumbers the remaining rows, resets their up and down buttons
        /// and moves them into place. Example: removing position 1 of 3 leaves the old row 2 at
        /// position 1, and it moves from y 144 to 86.
        /// </summary>
        public static void RemoveControl(object sender, EventArgs e)
        {
            // A negative position means no row is selected, and nothing is removed.
            if (indiceControlIndexFormat >= 0)
            {
                // The list entry is removed first, so the loop below already sees the shortened
                // list.
                IndexViewList.RemoveAt(indiceControlIndexFormat);

                ((Control)sender).Parent.Dispose();

                for (var i = 0; i < IndexViewList.Count; i++)
                {
                    if (IndexViewList[i] is uctIndexFormat)
                    {
                        ((uctIndexFormat)IndexViewList[i]).Indice = i;

                        // The first row hides its up button and shows its down button only when
                        // another row remains. The last row hides its down button and keeps its up
                        // button as it was. Middle rows show both.
                        if (i == 0)
                        {
                            ((uctIndexFormat)IndexViewList[i]).ButtonUp.Visible = false;
                            ((uctIndexFormat)IndexViewList[i]).ButtonDown.Visible = IndexViewList.Count > 1;
                        }
                        else if (i == IndexViewList.Count - 1)
                        {
                            ((uctIndexFormat)IndexViewList[i]).ButtonDown.Visible = false;
                        }
                        else
                        {
                            ((uctIndexFormat)IndexViewList[i]).ButtonUp.Visible = true;
                            ((uctIndexFormat)IndexViewList[i]).ButtonDown.Visible = true;
                        }
                    }
                    else
                    {
                        ((uctListIndex)IndexViewList[i]).Indice = i;

                        // Same button rules as above, for list rows.
                        if (i == 0)
                        {
                            ((uctListIndex)IndexViewList[i]).ButtonUp.Visible = false;
                            ((uctListIndex)IndexViewList[i]).ButtonDown.Visible = IndexViewList.Count > 1;
                        }
                        else if (i == IndexViewList.Count - 1)
                        {
                            ((uctListIndex)IndexViewList[i]).ButtonDown.Visible = false;
                        }
                        else
                        {
                            ((uctListIndex)IndexViewList[i]).ButtonUp.Visible = true;
                            ((uctListIndex)IndexViewList[i]).ButtonDown.Visible = true;
                        }
                    }

                    ((UserControl)IndexViewList[i]).Location =
                        new Point(_pasHorizontal,
                        ((i + 1) * _pasVertical) - _premierPas);
                }
            }
        }

        /// <summary>
        /// Moves the row at indiceControlIndexFormat one place up by swapping it with the row
        /// above: Indice values, positions and buttons first, then the two list entries. The
        /// position must be at least 1, or reading IndexViewList[i - 1] throws. Example: i = 2
        /// moves the selected row from y 144 to 86 and the row above from 86 to 144.
        /// </summary>
        public static void IndexUp(object sender, EventArgs e)
        {
            var i = indiceControlIndexFormat;
            var nbElements = IndexViewList.Count;

            // Change index of uctIndex completing
            if (IndexViewList[i - 1] is uctIndexFormat)
            {
                ((uctIndexFormat)IndexViewList[i - 1]).Indice = i;
            }
            else
            {
                ((uctListIndex)IndexViewList[i - 1]).Indice = i;
            }
            ((UserControl)IndexViewList[i - 1]).Location =
                new Point(_pasHorizontal,
                           (((i + 1) * _pasVertical) - _premierPas));

            // Change index of selected uctIndex
            if (IndexViewList[i] is uctIndexFormat)
            {
                ((uctIndexFormat)IndexViewList[i]).Indice = i - 1;
            }
            else
            {
                ((uctListIndex)IndexViewList[i]).Indice = i - 1;
            }
            ((UserControl)IndexViewList[i]).Location =
                new Point(_pasHorizontal,
                (i * _pasVertical) - _premierPas);

            // The buttons are set before the swap at the end, so here IndexViewList[i] is still
            // the row moving up to i - 1 and IndexViewList[i - 1] is the row moving down to i.
            // With two rows, the moving row becomes first (up hidden) and the other becomes last
            // (down hidden).
            if (nbElements == 2)
            {
                if (IndexViewList[i] is uctListIndex)
                {
                    ((uctListIndex)IndexViewList[i]).ButtonDown.Visible = true;
                    ((uctListIndex)IndexViewList[i]).ButtonUp.Visible = false;
                }
                else
                {
                    ((uctIndexFormat)IndexViewList[i]).ButtonDown.Visible = true;
                    ((uctIndexFormat)IndexViewList[i]).ButtonUp.Visible = false;
                }

                if (IndexViewList[i - 1] is uctListIndex)
                {
                    ((uctListIndex)IndexViewList[i - 1]).ButtonDown.Visible = false;
                    ((uctListIndex)IndexViewList[i - 1]).ButtonUp.Visible = true;
                }
                else
                {
                    ((uctIndexFormat)IndexViewList[i - 1]).ButtonDown.Visible = false;
                    ((uctIndexFormat)IndexViewList[i - 1]).ButtonUp.Visible = true;
                }
            }
            else if (i == nbElements - 1)
            {
                // The moving row leaves the last place, so it shows both buttons, and the row
                // pushed down becomes last.
                if (IndexViewList[i] is uctListIndex)
                {
                    ((uctListIndex)IndexViewList[i]).ButtonDown.Visible = true;
                    ((uctListIndex)IndexViewList[i]).ButtonUp.Visible = true;
                }
                else
                {
                    ((uctIndexFormat)IndexViewList[i]).ButtonDown.Visible = true;
                    ((uctIndexFormat)IndexViewList[i]).ButtonUp.Visible = true;
                }


                if (IndexViewList[i - 1] is uctListIndex)
                {
                    ((uctListIndex)IndexViewList[i - 1]).ButtonDown.Visible = false;
                    ((uctListIndex)IndexViewList[i - 1]).ButtonUp.Visible = true;
                }
                else
                {
                    ((uctIndexFormat)IndexViewList[i - 1]).ButtonDown.Visible = false;
                    ((uctIndexFormat)IndexViewList[i - 1]).ButtonUp.Visible = true;
                }
            }
            else if ((i - 1) == 0)
            {
                // The moving row becomes first and loses its up button, while the row pushed down
                // to position 1 shows both.
                if (IndexViewList[i - 1] is uctListIndex)
                {
                    ((uctListIndex)IndexViewList[i - 1]).ButtonUp.Visible = true;
                    ((uctListIndex)IndexViewList[i - 1]).ButtonDown.Visible = true;
                }
                else
                {
                    ((uctIndexFormat)IndexViewList[i - 1]).ButtonUp.Visible = true;
                    ((uctIndexFormat)IndexViewList[i - 1]).ButtonDown.Visible = true;
                }


                if (IndexViewList[i] is uctListIndex)
                {
                    ((uctListIndex)IndexViewList[i]).ButtonUp.Visible = false;
                    ((uctListIndex)IndexViewList[i]).ButtonDown.Visible = true;
                }
                else
                {
                    ((uctIndexFormat)IndexViewList[i]).ButtonUp.Visible = false;
                    ((uctIndexFormat)IndexViewList[i]).ButtonDown.Visible = true;
                }

            }
            else
            {
                // Both rows stay in the middle, so both show both buttons.
                if (IndexViewList[i - 1] is uctListIndex)
                {
                    ((uctListIndex)IndexViewList[i - 1]).ButtonUp.Visible = true;
                    ((uctListIndex)IndexViewList[i - 1]).ButtonDown.Visible = true;
                }
                else
                {
                    ((uctIndexFormat)IndexViewList[i - 1]).ButtonUp.Visible = true;
                    ((uctIndexFormat)IndexViewList[i - 1]).ButtonDown.Visible = true;
                }


                if (IndexViewList[i] is uctListIndex)
                {
                    ((uctListIndex)IndexViewList[i]).ButtonUp.Visible = true;
                    ((uctListIndex)IndexViewList[i]).ButtonDown.Visible = true;
                }
                else
                {
                    ((uctIndexFormat)IndexViewList[i]).ButtonUp.Visible = true;
                    ((uctIndexFormat)IndexViewList[i]).ButtonDown.Visible = true;
                }

            }

            // Change the index in the arraylist
            object objTemp = IndexViewList[i];
            // Swapping the list entries keeps IndexViewList in the same order as the new on-screen
            // positions.
            IndexViewList[i] = IndexViewList[i - 1];
            IndexViewList[i - 1] = objTemp;
        }

        /// <summary>
        /// Moves the row at indiceControlIndexFormat one place down by swapping it with the row
        /// below, in the same steps as IndexUp. The position must be below Count - 1, or reading
        /// IndexViewList[i + 1] throws. Example: i = 0 moves the selected row from y 28 to 86 and
        /// the row below up to 28.
        /// </summary>
        public static void IndexDown(object sender, EventArgs e)
        {
            var i = indiceControlIndexFormat;
            var nbElements = IndexViewList.Count;

            // Change index of uctIndex completing
            if (IndexViewList[i + 1] is uctIndexFormat)
            {
                ((uctIndexFormat)IndexViewList[i + 1]).Indice = i;
            }
            else
            {
                ((uctListIndex)IndexViewList[i + 1]).Indice = i;
            }
            ((UserControl)IndexViewList[i + 1]).Location =
                new Point(_pasHorizontal,
                           ((i + 1) * _pasVertical) - _premierPas);


            // Change index of selected uctIndex
            if (IndexViewList[i] is uctIndexFormat)
            {
                ((uctIndexFormat)IndexViewList[i]).Indice = i + 1;
            }
            else
            {
                ((uctListIndex)IndexViewList[i]).Indice = i + 1;
            }
            ((UserControl)IndexViewList[i]).Location =
                new Point(_pasHorizontal,
                (((i + 2) * _pasVertical) - _premierPas));


            // Before the swap, IndexViewList[i] is the row moving down to i + 1 and
            // IndexViewList[i + 1] is the row moving up to i. With two rows, the moving row
            // becomes last and the other becomes first.
            if (nbElements == 2)
            {
                if (IndexViewList[i] is uctListIndex)
                {
                    ((uctListIndex)IndexViewList[i]).ButtonDown.Visible = false;
                    ((uctListIndex)IndexViewList[i]).ButtonUp.Visible = true;
                }
                else
                {
                    ((uctIndexFormat)IndexViewList[i]).ButtonDown.Visible = false;
                    ((uctIndexFormat)IndexViewList[i]).ButtonUp.Visible = true;
                }
                if (IndexViewList[i + 1] is uctListIndex)
                {
                    ((uctListIndex)IndexViewList[i + 1]).ButtonDown.Visible = true;
                    ((uctListIndex)IndexViewList[i + 1]).ButtonUp.Visible = false;
                }
                else
                {
                    ((uctIndexFormat)IndexViewList[i + 1]).ButtonDown.Visible = true;
                    ((uctIndexFormat)IndexViewList[i + 1]).ButtonUp.Visible = false;
                }
            }
            else if ((i + 1) == nbElements - 1)
            {
                // The moving row becomes last (down hidden), and the row moved up leaves the last
                // place, so it shows both.
                if (IndexViewList[i] is uctListIndex)
                {
                    ((uctListIndex)IndexViewList[i]).ButtonDown.Visible = false;
                    ((uctListIndex)IndexViewList[i]).ButtonUp.Visible = true;
                }
                else
                {
                    ((uctIndexFormat)IndexViewList[i]).ButtonDown.Visible = false;
                    ((uctIndexFormat)IndexViewList[i]).ButtonUp.Visible = true;
                }


                if (IndexViewList[i + 1] is uctListIndex)
                {
                    ((uctListIndex)IndexViewList[i + 1]).ButtonDown.Visible = true;
                    ((uctListIndex)IndexViewList[i + 1]).ButtonUp.Visible = true;
                }
                else
                {
                    ((uctIndexFormat)IndexViewList[i + 1]).ButtonDown.Visible = true;
                    ((uctIndexFormat)IndexViewList[i + 1]).ButtonUp.Visible = true;
                }
            }
            else if (i == 0)
            {
                // The row moved up becomes first and hides its up button; the moving row leaves
                // first place and shows both.
                if (IndexViewList[i + 1] is uctListIndex)
                {
                    ((uctListIndex)IndexViewList[i + 1]).ButtonUp.Visible = false;
                    ((uctListIndex)IndexViewList[i + 1]).ButtonDown.Visible = true;
                }
                else
                {
                    ((uctIndexFormat)IndexViewList[i + 1]).ButtonUp.Visible = false;
                    ((uctIndexFormat)IndexViewList[i + 1]).ButtonDown.Visible = true;
                }


                if (IndexViewList[i] is uctListIndex)
                {
                    ((uctListIndex)IndexViewList[i]).ButtonUp.Visible = true;
                    ((uctListIndex)IndexViewList[i]).ButtonDown.Visible = true;
                }
                else
                {
                    ((uctIndexFormat)IndexViewList[i]).ButtonUp.Visible = true;
                    ((uctIndexFormat)IndexViewList[i]).ButtonDown.Visible = true;
                }

            }
            else
            {
                // Both rows stay in the middle, so both show both buttons.
                if (IndexViewList[i + 1] is uctListIndex)
                {
                    ((uctListIndex)IndexViewList[i + 1]).ButtonUp.Visible = true;
                    ((uctListIndex)IndexViewList[i + 1]).ButtonDown.Visible = true;
                }
                else
                {
                    ((uctIndexFormat)IndexViewList[i + 1]).ButtonUp.Visible = true;
                    ((uctIndexFormat)IndexViewList[i + 1]).ButtonDown.Visible = true;
                }


                if (IndexViewList[i] is uctListIndex)
                {
                    ((uctListIndex)IndexViewList[i]).ButtonUp.Visible = true;
                    ((uctListIndex)IndexViewList[i]).ButtonDown.Visible = true;
                }
                else
                {
                    ((uctIndexFormat)IndexViewList[i]).ButtonUp.Visible = true;
                    ((uctIndexFormat)IndexViewList[i]).ButtonDown.Visible = true;
                }

            }



            // Change the index in the arraylist
            object objTemp = IndexViewList[i];
            // Swapping the list entries keeps IndexViewList in the same order as the new on-screen
            // positions.
            IndexViewList[i] = IndexViewList[i + 1];
            IndexViewList[i + 1] = objTemp;
        }

        /// <summary>
        /// Replaces _listes with the lists from LISTDB. Clear runs first on the old object, so if
        /// GetLists throws, _listes is left empty and the error is only logged.
        /// </summary>
        public void LoadAllListIndex()
        {
            try
            {
                _listes.Clear();
                _listes = LISTDB.GetLists();
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// Rebuilds the panel from IndexViewList. It clears the panel, adds every row again in list
        /// order, sets each row's up and down buttons from its position, rebinds list rows to
        /// _listes while keeping their selection, and places each row. It runs on every paint of
        /// this control.
        /// </summary>
        public void FillControl()
        {

            indexDefinitionPanel.Controls.Clear();

            int nbIndex = IndexViewList.Count;

            if (IndexViewList.Count > 0)
            {
                for (int i = 0; i < IndexViewList.Count; i++)
                {
                    if (IndexViewList[i] is uctIndexFormat)
                    {
                        indexDefinitionPanel.Controls.Add((uctIndexFormat)IndexViewList[i]);

                        #region display Up and Down Buttons
                        // A single row needs neither button. Otherwise the first row shows only
                        // down, the last only up, and the rest both.
                        if (nbIndex == 1)
                        {
                            ((uctIndexFormat)IndexViewList[i]).ButtonUp.Visible = false;
                            ((uctIndexFormat)IndexViewList[i]).ButtonDown.Visible = false;
                        }
                        else if (i == 0)
                        {
                            ((uctIndexFormat)IndexViewList[i]).ButtonUp.Visible = false;
                            ((uctIndexFormat)IndexViewList[i]).ButtonDown.Visible = true;
                        }
                        else if (i == nbIndex - 1)
                        {
                            ((uctIndexFormat)IndexViewList[i]).ButtonUp.Visible = true;
                            ((uctIndexFormat)IndexViewList[i]).ButtonDown.Visible = false;
                        }
                        else
                        {
                            ((uctIndexFormat)IndexViewList[i]).ButtonUp.Visible = true;
                            ((uctIndexFormat)IndexViewList[i]).ButtonDown.Visible = true;
                        }
                        #endregion
                    }
                    else
                    {
                        // Déclaration de variables
                        bool bSelected = false;
                        // Only used when bSelected is true.
                        int id = 0;

                        // On charge le nouvel objet
                        indexDefinitionPanel.Controls.Add((uctListIndex)IndexViewList[i]);


                        #region display Up and Down Buttons
                        if (nbIndex == 1)
                        {
                            ((uctListIndex)IndexViewList[i]).ButtonUp.Visible = false;
                            ((uctListIndex)IndexViewList[i]).ButtonDown.Visible = false;
                        }
                        else if (i == 0)
                        {
                            ((uctListIndex)IndexViewList[i]).ButtonUp.Visible = false;
                            ((uctListIndex)IndexViewList[i]).ButtonDown.Visible = true;
                        }
                        else if (i == nbIndex - 1)
                        {
                            ((uctListIndex)IndexViewList[i]).ButtonUp.Visible = true;
                            ((uctListIndex)IndexViewList[i]).ButtonDown.Visible = false;
                        }
                        else
                        {
                            ((uctListIndex)IndexViewList[i]).ButtonUp.Visible = true;
                            ((uctListIndex)IndexViewList[i]).ButtonDown.Visible = true;
                        }
                        #endregion


                        // The selected list is read before UpdateItems rebinds the items, and its
                        // ID is used afterwards to select the same list again.
                        DBLIST selectedList = (DBLIST)((uctListIndex)IndexViewList[i]).listIndex.SelectedItem;
                        if (selectedList != null)
                        {
                            bSelected = true;
                            id = selectedList.ID;
                        }

                        ((uctListIndex)IndexViewList[i]).UpdateItems(_listes);

                        if (bSelected)
                        {
                            ((uctListIndex)IndexViewList[i]).listIndex.SelectedValue = id;
                        }
                    }

                    // The panel was cleared at the start and one row is added per pass, so
                    // Controls[i] is the row added in this pass.
                    indexDefinitionPanel.Controls[i].Location =
                        new Point(_pasHorizontal,
                                  ((i + 1) * _pasVertical) - _premierPas);
                }
            }
        }

        /// <summary>
        /// Every paint reloads the lists from the database and rebuilds the panel, so anything that
        /// invalidates this control, such as UpdateControl, causes both.
        /// </summary>
        private void ControlIndex_Paint(object sender, PaintEventArgs e)
        {
            LoadAllListIndex();
            FillControl();
        }


        /// <summary>
        /// Returns true when a row other than the one at position indice has the same name,
        /// ignoring case. Unless indice is -2, it also returns true when the name matches a
        /// sub-level in ListOfSubcontrols or a SubListIndex entry of the workflow configuration.
        /// Passing -1 or -2 compares against every row. Example: with rows "Date" and "date",
        /// FindedIndex("Date", 0) finds row 1 and returns true.
        /// </summary>
        public static bool FindedIndex(string indexName, int indice)
        {
            bool b_FindedIndex = false;

            for (int i = 0; i < IndexViewList.Count; i++)
            {
                if (i != indice)
                {
                    if (IndexViewList[i] is uctIndexFormat)
                    {
                        if (((uctIndexFormat)IndexViewList[i]).indexName.Text.ToLower() != indexName.ToLower())
                        {
                            continue;
                        }
                        else
                        {
                            b_FindedIndex = true;
                            break;
                        }
                    }
                    else
                        if (IndexViewList[i] is uctListIndex && ((uctListIndex)IndexViewList[i]).indexName.Text.ToLower() == indexName.ToLower())
                    {
                        b_FindedIndex = true;
                        break;
                    }
                }
            }

            //On doit maintenant scanner les listes des familles "configurées" pour vérifier l'égalité
            //des nom d'index
            //Liste de sous liste indices
            if (indice != -2)
            {
                // ListOfSubcontrols may be null here, but
                // WorkflowAPI.Workflow.WorkflowConfiguration.ListIndex is read without a check, so
                // it must exist whenever indice is not -2.
                if ((uctListIndex.ListOfSubcontrols != null && uctListIndex.ListOfSubcontrols.FindAll(idx => idx.Name.ToLower().Equals(indexName.ToLower())).Count > 0) ||
                    WorkflowAPI.Workflow.WorkflowConfiguration.ListIndex.FindAll(idx => idx.Name.ToLower().Equals(indexName.ToLower()) && idx.Type == "SubListIndex").Count > 0)
                {
                    b_FindedIndex = true;
                }
            }

            // On renvoie le résultat
            return b_FindedIndex;
        }

        /// <summary>
        /// Runs FindedIndex for each row against all the others and stops at the first match. An
        /// exception is logged and gives false, so SaveModelIndex then goes on as if no names were
        /// duplicated.
        /// </summary>
        private bool FindedEqualIndex()
        {
            try
            {
                // Declaration de variables
                string _indexName = "";
                // Never changed, so when no row matches the method returns false.
                bool _findedIndex = false;
                for (int i = 0; i < IndexViewList.Count; i++)
                {
                    if (IndexViewList[i] is uctIndexFormat)
                    {
                        _indexName = ((uctIndexFormat)IndexViewList[i]).indexName.Text;
                    }
                    else if (IndexViewList[i] is uctListIndex)
                    {
                        _indexName = ((uctListIndex)IndexViewList[i]).indexName.Text;
                    }

                    if (FindedIndex(_indexName, i))
                    {
                        return true;
                    }
                }

                // On renvoie le résultat
                return _findedIndex;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("Erreur est survenue lors de la vérification des égalités des noms d'index", GetType(), ex);
                return false;
            }
        }

        /// <summary>
        /// Adds a row of the type chosen in the type-choice dialog. Formatted rows go through the
        /// edit dialog, which is expected to append the row to IndexViewList. List rows and the
        /// Text, Date, Number and Decimal types are built here. When TypeIndex is still empty after
        /// the dialog, no row is added.
        /// </summary>
        private void NewIndexButton_Click(object sender, EventArgs e)
        {
            try
            {
                LogFileManager.Info("Action de click sur le bouton Nouvel Index", GetType(), null);

                var indexName = "";
                // No row is selected while a new one is being added.
                indiceControlIndexFormat = -1;
                // Cleared so that a dialog which sets no type leaves it empty, and the default
                // branch then adds nothing.
                TypeIndex = "";

                int indice;
                uctIndexFormat idxUcl;
                uctPartOfIndex partIndex;


                frmChoiceTypeOfIndex choiceTypeOfIndex = new frmChoiceTypeOfIndex();
                choiceTypeOfIndex.ShowDialog();
                indexName = choiceTypeOfIndex.nomIndex;

                var nbIndex = IndexViewList.Count;
                switch (TypeIndex)
                {
                    case nameof(TheIndexTypes.Formated):
                        frmEditIndex editIndex = new frmEditIndex();
                        // frmEditIndex.formatIndex is created in UctIndex_Load, so the control
                        // must have loaded before this button is used.
                        frmEditIndex.formatIndex.Text = "";
                        editIndex.IndexName.Text = indexName;

                        //On récupère l'état "avant" de la liste des index.
                        indice = IndexViewList.Count;
                        // Modal. The count taken just before lets the code tell afterwards whether
                        // the dialog appended a row.
                        editIndex.ShowDialog(this);

                        //Si après la fermeture de la fenêtre de saisie, le nb d'index s'est incrémenté
                        //C'est qu'il faut en ajouter un
                        if (IndexViewList.Count > indice)
                        {
                            // The new row is taken to be the last item and a format row. indice
                            // now holds the count, not a position, so y = count * 58 - 30; with
                            // three rows that gives 144, the place of position 2.
                            indice = IndexViewList.Count;
                            indexDefinitionPanel.Controls.Add((uctIndexFormat)IndexViewList[indice - 1]);
                            ((uctIndexFormat)IndexViewList[indice - 1]).Location =
                            new Point(_pasHorizontal, ((indice * _pasVertical) - _premierPas));
                            ((uctIndexFormat)IndexViewList[indice - 1]).TypeIndex = TheIndexTypes.Formated;
                            ((uctIndexFormat)IndexViewList[indice - 1]).MandatoryField = IsMandatoryFields;
                        }
                        break;
                    // Compared with a literal string, unlike the other types, which are compared
                    // by nameof.
                    case "Liste":
                        uctListIndex nUcLI = new uctListIndex();
                        nUcLI.listIndex.DataSource = _listes;
                        nUcLI.listIndex.DisplayMember = "NAME";
                        nUcLI.listIndex.ValueMember = "ID";
                        indice = IndexViewList.Count;
                        // Appending before setting Indice makes Indice equal to the row's
                        // position.
                        IndexViewList.Add(nUcLI);
                        nUcLI.Indice = indice;
                        nUcLI.indexName.Text = indexName;
                        nUcLI.MandatoryField = IsMandatoryFields;
                        nUcLI.IncludeAllItem = false;
                        indexDefinitionPanel.Controls.Add((uctListIndex)IndexViewList[indice]);
                        ((uctListIndex)IndexViewList[indice]).Location =
                        new Point(_pasHorizontal, ((indice + 1) * _pasVertical) - _premierPas);
                        break;
                    // Handles Text, Date, Number and Decimal. Each gets a single part, and every
                    // type except Date hides the format controls, since only Date keeps a format
                    // string.
                    default:
                        // Déclaration de new UCL
                        idxUcl = new uctIndexFormat();
                        idxUcl.indexName.Text = indexName;
                        idxUcl.Indice = IndexViewList.Count;
                        idxUcl.MandatoryField = IsMandatoryFields;
                        idxUcl.pictureBoxTypeIndex.Image = OBSPluginProcessingIndexManagerPro.GetIndexImageByType(TypeIndex.ToUpper());
                        // Déclaration de new UPFL
                        partIndex = new uctPartOfIndex();

                        if (TypeIndex == nameof(TheIndexTypes.Text))
                        {
                            partIndex.partType.Text = TheIndexTypes.Text.ToString();
                            partIndex.rangOfPart = 0;
                            idxUcl.TypeIndex = TheIndexTypes.Text;
                            HideIndexFormatControls(idxUcl);

                        }
                        if (TypeIndex == nameof(TheIndexTypes.Date))
                        {
                            partIndex.partType.Text = choiceTypeOfIndex.dateForm;
                            partIndex.rangOfPart = 0;
                            // The row's format is the chosen date form wrapped in D( and ).
                            idxUcl.indexFormat.Text = "D(" + choiceTypeOfIndex.dateForm + ")";
                            idxUcl.TypeIndex = TheIndexTypes.Date;
                        }

                        if (TypeIndex == nameof(TheIndexTypes.Number))
                        {
                            partIndex.partType.Text = TheIndexTypes.Number.ToString();
                            partIndex.rangOfPart = 0;
                            idxUcl.TypeIndex = TheIndexTypes.Number;
                            HideIndexFormatControls(idxUcl);
                        }

                        if (TypeIndex == nameof(TheIndexTypes.Decimal))
                        {
                            partIndex.partType.Text = TheIndexTypes.Decimal.ToString();
                            idxUcl.TypeIndex = TheIndexTypes.Decimal;
                            HideIndexFormatControls(idxUcl);
                        }
                        // An empty type adds nothing. Any other type string not handled above
                        // still adds a row, with a part whose fields are left as created.
                        if (!TypeIndex.Equals(string.Empty))
                        {
                            // Ajout du UPFL à la liste ListofParts
                            idxUcl.ListOfParts = new ArrayList();
                            idxUcl.ListOfParts.Add(partIndex);

                            // Ajout du UCL à la liste
                            IndexViewList.Add(idxUcl);
                            // nbIndex becomes the new count, so the row goes to y = count * 58 -
                            // 30.
                            nbIndex = IndexViewList.Count;

                            indexDefinitionPanel.Controls.Add((uctIndexFormat)IndexViewList[nbIndex - 1]);
                            ((uctIndexFormat)IndexViewList[nbIndex - 1]).Location =
                                new Point(_pasHorizontal, (nbIndex * _pasVertical) - _premierPas);
                        }
                        break;
                }

                LogFileManager.Info("Ajout d'un nouvel index avec succès", GetType(), null);
            }
            catch (Exception ex)
            {
                LogFileManager.Error("Une erreur est survenue lors de l'ajout d'un nouvel index", GetType(), ex);
            }

        }

        /// <summary>
        /// Hides the format text box and its label. Text, Number and Decimal rows carry no format
        /// string, so they do not show them.
        /// </summary>
        private void HideIndexFormatControls(uctIndexFormat controlFormat)
        {
            try
            {
                controlFormat.indexFormat.Visible = false;
                controlFormat.indexFormatLabel.Visible = false;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// Chargement du modèle dans l'UCL
        /// </summary>
        public void LoadModelInUctIndex()
        {
            // Je vide les controles de la partie index definition panel
            indexDefinitionPanel.Controls.Clear();
            // Je vide la arrayList IndexViewList
            IndexViewList.Clear();

            // Entries are read in stored order, which is the order SaveModelIndex wrote them in.
            var savedIndex = PluginAPI.ListIndex.Count;

            for (int k = 0; k < PluginAPI.ListIndex.Count; k++)
            {
                //On cible les seuls index produits par le plugin.
                if (PluginAPI.ListIndex[k].PluginProducer != "Index Manager Pro")
                    continue;

                // These five types, compared ignoring case, become format rows. Everything else
                // goes to the list branch, where only "list" builds a row, so SubListIndex entries
                // are skipped.
                if (PluginAPI.ListIndex[k].Type.ToUpper() == "text".ToUpper() || PluginAPI.ListIndex[k].Type.ToUpper() == "date".ToUpper() ||
                    PluginAPI.ListIndex[k].Type.ToUpper() == "numeric".ToUpper() || PluginAPI.ListIndex[k].Type.ToUpper() == "decimal".ToUpper() ||
                    PluginAPI.ListIndex[k].Type.ToUpper() == "formated".ToUpper())
                {
                    // Déclaration de variables
                    var _indexFormat = string.Empty;

                    // Déclaration de UCL
                    var idxUCL = new uctIndexFormat
                    {
                        // Affectation du contenu
                        ListOfParts = new ArrayList(),
                        indexName = { Text = PluginAPI.ListIndex[k].Name },
                        TypeIndex = Commons.ConvertFromTypeIndex(PluginAPI.ListIndex[k].Type),
                        MandatoryField = PluginAPI.ListIndex[k].IsMandatory,
                        pictureBoxTypeIndex = { Image = OBSPluginProcessingIndexManagerPro.GetIndexImageByType(PluginAPI.ListIndex[k].Type.ToUpper()) }
                    };

                    // Declaration de l'index format
                    if (PluginAPI.ListIndex[k].Type.ToUpper() == "date".ToUpper() || PluginAPI.ListIndex[k].Type.ToUpper() == "formated".ToUpper())
                    {
                        // Date and formated entries must carry INDEX_FORMAT; if the lookup throws,
                        // the exception leaves this method, because this branch has no catch.
                        _indexFormat = PluginAPI.ListIndex[k].Properties["INDEX_FORMAT"];
                    }

                    // Chargement des parts de l'index format
                    if (PluginAPI.ListIndex[k].Type.ToUpper() == "formated".ToUpper())
                    {
                        // The format is split into parts, and each part's rank is its position
                        // among all parts, separators included. Example: parts A, "-", B give A
                        // rank 0, the separator rank 1 and B rank 2.
                        var arrayFormats = new ArrayList(Commons.FormatParts(_indexFormat));
                        for (int indicePart = 0; indicePart < arrayFormats.Count; indicePart++)
                        {
                            // A part's length text goes through int.Parse, which throws on text
                            // that is not a number, and that exception leaves this method.
                            if (Commons.TypeOfPart(arrayFormats[indicePart].ToString()) != "Separator")
                            {
                                // Déclaration de UCL
                                var objtpart = new uctPartOfIndex
                                {
                                    // Affectation du contenu
                                    partType = { Text = Commons.TypeOfPart(arrayFormats[indicePart].ToString()) },
                                    ParLength = { Value = int.Parse(Commons.PartLength(arrayFormats[indicePart].ToString())) },
                                    rangOfPart = indicePart
                                };
                                idxUCL.ListOfParts.Add(objtpart);
                            }
                            else
                            {
                                // Déclaration de UCL
                                var uctpartSep = new uctIndexSeparator();

                                // Affectation du contenu
                                uctpartSep.separator.Text = arrayFormats[indicePart].ToString();

                                // Separators are ranked on the same scale as parts, so the order
                                // of the original format is kept.
                                uctpartSep.rangOfSeparator = indicePart;
                                idxUCL.ListOfParts.Add(uctpartSep);
                            }
                        }
                    }
                    else
                    {
                        // Déclaration de la partie unique de l'index
                        var uctPart = new uctPartOfIndex();

                        // Type de format de date
                        if (PluginAPI.ListIndex[k].Type.ToUpper() == "date".ToUpper())
                        {
                            // A date row's single part takes its type from the stored format.
                            uctPart.partType.Text = Commons.TypeOfPart(_indexFormat);
                        }
                        // Types other than formated always have exactly one part, at rank 0.
                        uctPart.rangOfPart = 0;
                        idxUCL.ListOfParts.Add(uctPart);
                    }

                    // Recharge des Propriétés de l'index
                    if (PluginAPI.ListIndex[k].Type.ToUpper() == "date".ToUpper() || PluginAPI.ListIndex[k].Type.ToUpper() == "formated".ToUpper())
                    {
                        // Only date and formated rows show their format, and the other types hide
                        // the format controls.
                        idxUCL.indexFormat.Text = _indexFormat;
                    }
                    else
                    {
                        //Masquage des contrôles
                        HideIndexFormatControls(idxUCL);
                    }

                    // Ajout du UCL à la liste
                    idxUCL.Indice = IndexViewList.Count;
                    // Indice is set before the row is appended, so it equals the row's position.
                    IndexViewList.Add(idxUCL);
                    indexDefinitionPanel.Controls.Add(idxUCL);
                    // Placed from the new count: the first row loaded gets y = 1 * 58 - 30 = 28.
                    indexDefinitionPanel.Controls[indexDefinitionPanel.Controls.Count - 1].Location =
                        new Point(_pasHorizontal, (IndexViewList.Count * _pasVertical) - _premierPas);
                }

                else
                {
                    // Any failure while rebuilding a list row is logged, and that row is left out
                    // of IndexViewList and the panel.
                    try
                    {
                        if (PluginAPI.ListIndex[k].Type.ToUpper() == "list".ToUpper())
                        {
                            var idxUCL = new uctListIndex
                            {
                                indexName = { Text = PluginAPI.ListIndex[k].Name }
                            };

                            // The stored ID text is parsed back. When LISTDB has no list with that
                            // ID, nothing is selected.
                            DBLIST l = LISTDB.GetListById(int.Parse(PluginAPI.ListIndex[k].Properties["LIST_NAME"]));
                            if (l != null)
                            {
                                idxUCL.listIndex.SelectedValue = l.ID;
                            }

                            idxUCL.Indice = IndexViewList.Count;
                            idxUCL.MandatoryField = PluginAPI.ListIndex[k].IsMandatory;

                            // Flags that are missing or fail to parse fall back to false. If
                            // INCLUDE_ALL_ITEM fails, both include flags become false. If a later
                            // key fails, IncludeAllPathIndex becomes false even when it parsed,
                            // and FixedDepth and Separator keep whatever they held.
                            try
                            {
                                idxUCL.IncludeAllItem = bool.Parse(PluginAPI.ListIndex[k].Properties["INCLUDE_ALL_ITEM"]);
                                try
                                {
                                    idxUCL.IncludeAllPathIndex = bool.Parse(PluginAPI.ListIndex[k].Properties["INCLUDE_ALL_PATH_INDEX"]);
                                    idxUCL.FixedDepth = bool.Parse(PluginAPI.ListIndex[k].Properties["FIXED_DEPTH"]);
                                    // The separator is read only for rows where FixedDepth is
                                    // false, matching what SaveModelIndex writes.
                                    if (!idxUCL.FixedDepth)
                                        idxUCL.Separator = PluginAPI.ListIndex[k].Properties["INDEX_SEPARATOR"];
                                }
                                catch (Exception ex)
                                {
                                    LogFileManager.Error("", GetType(), ex);
                                    idxUCL.IncludeAllPathIndex = false;
                                }
                            }
                            catch (Exception ex)
                            {
                                LogFileManager.Error("", GetType(), ex);
                                idxUCL.IncludeAllItem = false;
                                idxUCL.IncludeAllPathIndex = false;
                            }

                            // Appended after Indice was set from the old count, so Indice equals
                            // the row's position.
                            IndexViewList.Add(idxUCL);
                            indexDefinitionPanel.Controls.Add(idxUCL);
                            indexDefinitionPanel.Controls[indexDefinitionPanel.Controls.Count - 1].Location =
                                new Point(_pasHorizontal, ((IndexViewList.Count) * _pasVertical) - _premierPas);

                        }
                    }
                    catch (Exception ex)
                    {
                        LogFileManager.Error("", GetType(), ex);
                    }
                }
            }
        }

        /// <summary>
        /// Sets the auto-scroll margin back to zero on every scroll of the panel.
        /// </summary>
        private void IndexDefinitionPanel_Scroll(object sender, ScrollEventArgs e)
        {
            indexDefinitionPanel.SetAutoScrollMargin(0, 0);
        }

        /// <summary>
        /// Runs on every paint of the panel, so only vertical scrolling stays on.
        /// </summary>
        private void IndexDefinitionPanel_Paint(object sender, PaintEventArgs e)
        {
            indexDefinitionPanel.HorizontalScroll.Enabled = false;
            indexDefinitionPanel.VerticalScroll.Enabled = true;
        }

        /// <summary>
        /// Load the Control
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UctIndex_Load(object sender, EventArgs e)
        {
            // Points both dialogs at this instance, creates the shared format box the edit dialog
            // uses, loads the database lists and then the saved model. The lists are loaded first
            // so they are available when the rows are built. Any exception is logged and the
            // control is left as far as it got.
            try
            {
                LogFileManager.Info("Chargement de ControlIndex", GetType(), null);

                frmChoiceTypeOfIndex.controlIndex = this;
                frmEditIndex.controlIndex = this;
                // NewIndexButton_Click clears this box before opening the edit dialog, so it must
                // exist first.
                frmEditIndex.formatIndex = new TextBox();

                // Initialisation de mon panel
                indexDefinitionPanel.Visible = true;

                LoadAllListIndex();

                // Chargement du model
                LoadModelInUctIndex();

                groupBox1.Font = new Font("Segoe UI", 9F, FontStyle.Bold);

                // Re-adds the rows in IndexViewList order so that Controls[indice] is the row at
                // position indice, and places each at y = (indice + 1) * 58 - 30.
                if (IndexViewList.Count > 0)
                {
                    indexDefinitionPanel.Controls.Clear();

                    for (int indice = 0; indice < IndexViewList.Count; indice++)
                    {
                        if (IndexViewList[indice] is uctIndexFormat)
                        {
                            indexDefinitionPanel.Controls.Add((uctIndexFormat)IndexViewList[indice]);
                        }
                        else
                        {
                            indexDefinitionPanel.Controls.Add((uctListIndex)IndexViewList[indice]);
                        }
                        indexDefinitionPanel.Controls[indice].Location =
                        new Point(_pasHorizontal, ((indice + 1) * _pasVertical) - _premierPas);
                    }
                }


                LogFileManager.Info("Chargement du ControlIndex avec succès", GetType(), null);
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }


        private void ControlIndex_ControlRemoved(object sender, ControlEventArgs e)
        {
            indexDefinitionPanel.Focus();
        }


        /// <summary>
        /// SaveModelIndex catches its own exceptions, so this catch only logs what escapes it.
        /// </summary>
        private void BtnAccept_Click(object sender, EventArgs e)
        {
            try
            {
                SaveModelIndex();
            }
            catch (Exception ex)
            {
                LogFileManager.Error("btnAccept_Click", GetType(), ex);
            }
        }

        /// <summary>
        /// The hover and leave handlers swap each button's image between its normal and hover
        /// files, loading a new Image from disk every time.
        /// </summary>
        private void BtnCancel_MouseHover(object sender, EventArgs e)
        {
            btnCancel.BackgroundImage = Image.FromFile(OBSConst.btnCancelBackgroundImageMouseHover);
        }

        private void BtnCancel_MouseLeave(object sender, EventArgs e)
        {
            btnCancel.BackgroundImage = Image.FromFile(OBSConst.btnCancelBackgroundImage);
        }

        private void BtnAccept_MouseHover(object sender, EventArgs e)
        {
            btnAccept.BackgroundImage = Image.FromFile(OBSConst.btnOKBackgroundImageMouseHover);
        }

        private void BtnAccept_MouseLeave(object sender, EventArgs e)
        {
            btnAccept.BackgroundImage = Image.FromFile(OBSConst.btnOKBackgroundImage);
        }

        private void NewIndexButton_MouseHover(object sender, EventArgs e)
        {
            btnNewIndex.BackgroundImage = Image.FromFile(OBSConst.btnNewBackgroundImageMouseHover);
        }

        private void BtnNewIndex_MouseLeave(object sender, EventArgs e)
        {
            btnNewIndex.BackgroundImage = Image.FromFile(OBSConst.btnNewBackgroundImage);
        }

        /// <summary>
        /// The visibility combo box is shown only while the checkbox is checked.
        /// </summary>
        private void chkbxShowIndexes_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                cbxIndexVisibility.Visible = chkbxShowIndexes.Checked;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        public MaskedTextBox TxtBoxNbrToLoad { get => txtBoxNbrToLoad; set => txtBoxNbrToLoad = value; }

        public ComboBox CbxIndexVisibility { get => cbxIndexVisibility; set => cbxIndexVisibility = value; }

        /// <summary>
        /// Reads and writes go straight to the checkbox, so setting a different value raises
        /// CheckedChanged and shows or hides the visibility combo box.
        /// </summary>
        public bool ChkbxShowIndexesChecked { get => chkbxShowIndexes.Checked; set => chkbxShowIndexes.Checked = value; }

        public bool ChkbxPagesToLoadChecked { get => chkbxPagesToLoad.Checked; set => chkbxPagesToLoad.Checked = value; }

        /// <summary>
        /// The count box can be edited only while the checkbox is checked. Unchecking moves the
        /// caret back within the text and resets the box to white, and checking puts focus in the
        /// box.
        /// </summary>
        private void chkbxPagesToLoad_CheckedChanged(object sender, EventArgs e)
        {
            txtBoxNbrToLoad.Enabled = chkbxPagesToLoad.Checked;

            if (chkbxPagesToLoad.Checked == false)
            {
                PositionCursorInMaskedTextBox(txtBoxNbrToLoad);
                txtBoxNbrToLoad.BackColor = Color.White;
            }
            else
            {
                txtBoxNbrToLoad.Focus();
            }
        }

        public Button BtnCancel { get => btnCancel; set => btnCancel = value; }

        /// <summary>
        /// A click puts the caret back within the text that is there.
        /// </summary>
        private void txtBoxNbrToLoad_Click(object sender, EventArgs e)
        {
            MaskedTextBox txtBox = sender as MaskedTextBox;
            PositionCursorInMaskedTextBox(txtBox);
        }

        /// <summary>
        /// Limits the caret to the end of the text and leaves nothing selected. Example: a
        /// selection start of 5 in a 3-character text puts the caret at 3.
        /// </summary>
        private void PositionCursorInMaskedTextBox(MaskedTextBox textBox)
        {
            int selectionStart = textBox.SelectionStart;
            if (selectionStart > textBox.Text.Length)
            {
                selectionStart = textBox.Text.Length;
            }
            textBox.Select(selectionStart, 0);
        }

        /// <summary>
        /// Clearing the static sub-level list makes the next save fetch it again through
        /// FillListOfSubcontrols.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            uctListIndex.ListOfSubcontrols = null;
        }

        /// <summary>
        /// Besides disposing the components, clears the static sub-level list so no later instance
        /// starts with the levels this one loaded.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            uctListIndex.ListOfSubcontrols = null;
            base.Dispose(disposing);
        }
    }
}
