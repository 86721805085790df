/*
 * Edits a set of spool print types, each saved as an XML ".setting" file in
 * OBSConst.SPOOLPRINT_FOLDER and holding a type name, a separator and up to ten index names. On
 * load, every file in the folder is read into spoolTypes, and the list box shows those names
 * followed by placeholder entries up to the licence limit. Selecting an entry copies the matching
 * type into CurrentSpool and the edit fields. Saving validates the fields, removes the old file of
 * an existing type, writes a file named after the type, then rebuilds the list and reselects the
 * saved name. Deleting removes the selected type's file and rebuilds the list the same way.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using DRADEZA;
using OPI;
using TalraZo;

namespace OBSPluginProcessingSpoolPrint
{
    public partial class FrmSettingSpoolPrint : Form
    {        
        /// <summary>
        /// In-memory copy of the folder's ".setting" files, refilled by LoadSpoolTypes after each
        /// delete or save; the name lookups read only this list, not the disk.
        /// </summary>
        private List<SpoolType> spoolTypes;
        /// <summary>
        /// Copy of the type shown in the fields; null when the selected slot is a placeholder or
        /// its name matched no loaded type, which SaveSpoolType reads as a new entry.
        /// </summary>
        private SpoolType CurrentSpool = new SpoolType();

        public FrmSettingSpoolPrint()
        {
            InitializeComponent();

            // Must follow InitializeComponent, because it replaces the text and separator items
            // that the designer loaded from resources.
            Traduction();

            CustomUI();
        }

        /// <summary>
        /// Replaces the designer's button images with files named in OBSConst; Image.FromFile keeps
        /// each of those files open while its image is in use.
        /// </summary>
        private void CustomUI()
        {
            gbxIndexNames.ForeColor = OBSConst.gbxForeColor;
            gbxSpoolType.ForeColor = OBSConst.gbxForeColor;
            cmdValider.BackgroundImage = Image.FromFile(OBSConst.btnOKBackgroundImage);
            cmdAnnuler.BackgroundImage = Image.FromFile(OBSConst.btnCancelBackgroundImage);
            cmdDelete.BackgroundImage = Image.FromFile(OBSConst.btnDelete130BackgroundImage);
        }

        /// <summary>
        /// The separator items are added in the order Items2, Items3, Items1, Items, unlike the
        /// designer order; items are later matched by text, so only the displayed order changes.
        /// </summary>
        private void Traduction()
        {
            lblNomIndex7.Text = OPI.I18n._("lblNomIndex7.Text");
            gbxIndexNames.Text = OPI.I18n._("gbxIndexNames.Text");
            cbxIndexSeperater.Items.Clear();
            cbxIndexSeperater.Items.Add(OPI.I18n._("cbxIndexSeperater.Items2"));
            lblNomIndex4.Text = OPI.I18n._("lblNomIndex4.Text");
            this.Text = OPI.I18n._("FrmSettingSpoolPrint.Text");
            indexSeparater.Text = OPI.I18n._("indexSeparater.Text");
            lblNomIndex5.Text = OPI.I18n._("lblNomIndex5.Text");
            cbxIndexSeperater.Items.Add(OPI.I18n._("cbxIndexSeperater.Items3"));
            lblNomIndex6.Text = OPI.I18n._("lblNomIndex6.Text");
            gbxSpoolType.Text = OPI.I18n._("gbxSpoolType.Text");
            cmdDelete.Text = OPI.I18n._("btnDelete.Text");
            cmdAnnuler.Text = OPI.I18n._("Fermer");
            lblNomIndex3.Text = OPI.I18n._("lblNomIndex3.Text");
            cmdValider.Text = OPI.I18n._("Valider");
            lblSpoolType.Text = OPI.I18n._("lblSpoolType.Text");
            cbxIndexSeperater.Items.Add(OPI.I18n._("cbxIndexSeperater.Items1"));
            cbxIndexSeperater.Items.Add(OPI.I18n._("cbxIndexSeperater.Items"));
            lblNomIndex9.Text = OPI.I18n._("lblNomIndex9.Text");
            lblNomIndex10.Text = OPI.I18n._("lblNomIndex10.Text");
            lblNomIndex8.Text = OPI.I18n._("lblNomIndex8.Text");
            lblNomIndex1.Text = OPI.I18n._("lblNomIndex1.Text");
            lblNomIndex2.Text = OPI.I18n._("lblNomIndex2.Text");
        }

        /// <summary>
        /// Runs on form load: makes sure the folder exists, fills the list and selects its first
        /// entry, which raises SelectedIndexChanged and fills the fields from that entry.
        /// </summary>
        private void FrmSettingSpoolPrint_Load(object sender, EventArgs e)
        {
            try
            {
                if (!Directory.Exists(OBSConst.SPOOLPRINT_FOLDER))
                {
                    Directory.CreateDirectory(OBSConst.SPOOLPRINT_FOLDER);
                }
                // Start with no current type; the selection below sets it again through
                // listBxSpoolTypes_SelectedIndexChanged.
                CurrentSpool = null;
                spoolTypes = new List<SpoolType>();
                LoadSpoolTypesInListBox();

                // If the list is empty, this assignment throws, and the catch below only logs the
                // error.
                listBxSpoolTypes.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        /// <summary>
        /// Rebuilds the list box from disk: loaded type names first, in the order GetFiles returns
        /// them, then placeholder entries.
        /// </summary>
        private void LoadSpoolTypesInListBox()
        {
            try
            {
                listBxSpoolTypes.Items.Clear();

                LoadSpoolTypes();

                foreach (SpoolType profile in spoolTypes)
                {
                    listBxSpoolTypes.Items.Add(profile.Type);
                }

                // Pads to the licence count, e.g. 2 files and a limit of 5 give 2 names plus 3
                // placeholders; with more files than the limit, all names appear and no
                // placeholder is added.
                if (listBxSpoolTypes.Items.Count < LicenceManager.OBS_Nbr_SPOOL)
                {
                    for (int i = listBxSpoolTypes.Items.Count; i < LicenceManager.OBS_Nbr_SPOOL; i++)
                    {
                        listBxSpoolTypes.Items.Add(OPI.I18n._("FrmSetting.msg.New"));
                    }
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        /// <summary>
        /// Reloads spoolTypes from every ".setting" file in the folder; the list is reset first, so
        /// a missing folder leaves it empty.
        /// </summary>
        private void LoadSpoolTypes()
        {
            try
            {
                spoolTypes = new List<SpoolType>();

                if (!Directory.Exists(OBSConst.SPOOLPRINT_FOLDER))
                {
                    return;
                }

                var dir = new DirectoryInfo(OBSConst.SPOOLPRINT_FOLDER);
                foreach (FileInfo fileInfo in dir.GetFiles("*.setting").ToList())
                {
                    try
                    {
                        // A file that fails to deserialize is logged and skipped, so one bad file
                        // does not stop the others from loading.
                        spoolTypes.Add(ObjectXMLSerializer<SpoolType>.Load(fileInfo.FullName));
                    }
                    catch (Exception ex)
                    {
                        LogFileManager.Error("", this.GetType(), ex);
                        continue;
                    }
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        /// <summary>
        /// Deletes the selected type after a Yes/No confirmation; clicks with no selection or on a
        /// placeholder entry do nothing.
        /// </summary>
        private void cmdDelete_Click(object sender, EventArgs e)
        {
            try
            {
                if (listBxSpoolTypes.SelectedItem == null)
                {
                    return;
                }

                // Placeholders are spotted by comparing the trimmed entry text with the trimmed
                // translated placeholder text.
                if (listBxSpoolTypes.SelectedItem.ToString().Trim() == OPI.I18n._("FrmSetting.msg.New").Trim())
                {
                    return;
                }

                if (MessageBox.Show(String.Format(OPI.I18n._("FrmSettingSpoolPrint.msg.Delete"), listBxSpoolTypes.SelectedItem), OPI.I18n._("frmMain.msg.Information"),
                                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    DeleteSelectedSpoolType();

                    LoadSpoolTypesInListBox();

                    CurrentSpool = null;

                    // Selects an entry whose text is empty if one exists; otherwise
                    // FindStringExact returns -1 and the list is left with no selection.
                    listBxSpoolTypes.SelectedIndex = listBxSpoolTypes.FindStringExact("");

                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        /// <summary>
        /// The file name comes from CurrentSpool.Type, not from the list text; the two match
        /// because selecting an entry loads CurrentSpool by that name.
        /// </summary>
        private void DeleteSelectedSpoolType()
        {
            try
            {
                Utility.DeleteFile(OBSConst.SPOOLPRINT_FOLDER + "\\" + CurrentSpool.Type + ".setting");

                ClearFields();
            }
            catch (Exception ex)
            {
                // On any failure, such as CurrentSpool being null, the list is rebuilt from disk
                // so it shows what is still in the folder.
                LoadSpoolTypesInListBox();

                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        /// <summary>
        /// Empties every edit field.
        /// </summary>
        private void ClearFields()
        {
            try
            {
                txtSpoolType.Text = "";
                // Index -1 clears the separator choice, so CheckSpoolData rejects the form until a
                // separator is picked again.
                cbxIndexSeperater.SelectedIndex = -1;
                txtNomIndex1.Text = "";
                txtNomIndex2.Text = "";
                txtNomIndex3.Text = "";
                txtNomIndex4.Text = "";
                txtNomIndex5.Text = "";
                txtNomIndex6.Text = "";
                txtNomIndex7.Text = "";
                txtNomIndex8.Text = "";
                txtNomIndex9.Text = "";
                txtNomIndex10.Text = "";
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        private void cmdAnnuler_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void cmdValider_Click(object sender, EventArgs e)
        {
            SaveSpoolType();
        }

        private void SaveSpoolType()
        {
            try
            {
                // A slot that isn't the "new" placeholder and has a loaded type is an existing
                // type. A renamed type must not take the name of another existing type.
                bool isExisting = CurrentSpool != null && listBxSpoolTypes.Text.Trim() != OPI.I18n._("FrmSetting.msg.New").Trim();
                if (isExisting)
                {
                    if (txtSpoolType.Text != CurrentSpool.Type && IsExistSpoolByName(txtSpoolType.Text))
                    {
                        MessageBox.Show(OPI.I18n._("FrmSettingSpoolPrint.msg.AlreadyExist"), OPI.I18n._("frmMain.msg.Information"),
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
                else
                {
                    // New entries are checked against the names loaded from disk. The match
                    // is exact and case-sensitive, so "Invoice" and "invoice" count as different
                    // names here.
                    if (IsExistSpoolByName(txtSpoolType.Text))
                    {
                        MessageBox.Show(OPI.I18n._("FrmSettingSpoolPrint.msg.AlreadyExist"), OPI.I18n._("frmMain.msg.Information"),
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }

                if (!CheckSpoolData())
                {                   
                    MessageBox.Show(OPI.I18n._("FrmSettingSpoolPrint.msg.Impression"), OPI.I18n._("frmMain.msg.Information"),
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // An existing type's old file is removed before saving; a renamed type then leaves
                // no stale file under its old name. If DeleteFile returns false nothing is saved,
                // and spoolTypes is reloaded so later lookups see the folder without that file.
                if (isExisting)
                {
                    if (!Utility.DeleteFile(OBSConst.SPOOLPRINT_FOLDER + "\\" + CurrentSpool.Type + ".setting"))
                    {
                        return;
                    }

                    LoadSpoolTypes();
                }

                // A fresh object is built from the fields, so the entries in spoolTypes are never
                // changed in place.
                CurrentSpool = new SpoolType();

                CurrentSpool.Type = txtSpoolType.Text;
                CurrentSpool.Separator = cbxIndexSeperater.Text;
                CurrentSpool.Index1 = txtNomIndex1.Text;
                CurrentSpool.Index2 = txtNomIndex2.Text;
                CurrentSpool.Index3 = txtNomIndex3.Text;
                CurrentSpool.Index4 = txtNomIndex4.Text;
                CurrentSpool.Index5 = txtNomIndex5.Text;
                CurrentSpool.Index6 = txtNomIndex6.Text;
                CurrentSpool.Index7 = txtNomIndex7.Text;
                CurrentSpool.Index8 = txtNomIndex8.Text;
                CurrentSpool.Index9 = txtNomIndex9.Text;
                CurrentSpool.Index10 = txtNomIndex10.Text;

                // The file name is the raw type text plus ".setting"; saving under an existing
                // name writes to that same path.
                ObjectXMLSerializer<SpoolType>.Save(CurrentSpool, OBSConst.SPOOLPRINT_FOLDER + "\\" + CurrentSpool.Type + ".setting");

                LoadSpoolTypesInListBox();

                // Reselecting the saved name raises SelectedIndexChanged, which fills the fields
                // again from the reloaded list; the saved entry replaces one placeholder, e.g. 3
                // names plus 2 placeholders with a limit of 5.
                listBxSpoolTypes.SelectedIndex = listBxSpoolTypes.FindStringExact(CurrentSpool.Type);
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        /// <summary>
        /// Returns true only when the fields form a savable type; any exception counts as invalid.
        /// </summary>
        private bool CheckSpoolData()
        {
            try
            {
                if (txtSpoolType.Text.Trim() == "")
                {
                    return false;
                }

                // A true result from Utility.IsValidateString rejects the type name.
                if (Utility.IsValidateString(txtSpoolType.Text))
                {
                    return false;
                }

                if (cbxIndexSeperater.Text == "")
                {
                    return false;
                }

                // This test uses the untrimmed text, so a field holding only spaces counts as
                // filled here, though it is left out of indexNames below.
                if (txtNomIndex1.Text == "" && txtNomIndex2.Text == "" && txtNomIndex3.Text == ""
                    && txtNomIndex4.Text == "" && txtNomIndex5.Text == "" && txtNomIndex6.Text == ""
                    && txtNomIndex7.Text == "" && txtNomIndex8.Text == "" && txtNomIndex9.Text == ""
                    && txtNomIndex10.Text == "")
                {
                    return false;
                }

                // Collects only the non-blank index names, so several empty fields never count as
                // duplicates.
                List<string> indexNames = new List<string>();

                if (txtNomIndex1.Text.Trim() != "")
                {
                    indexNames.Add(txtNomIndex1.Text.Trim());
                }

                if (txtNomIndex2.Text.Trim() != "")
                {
                    indexNames.Add(txtNomIndex2.Text.Trim());
                }

                if (txtNomIndex3.Text.Trim() != "")
                {
                    indexNames.Add(txtNomIndex3.Text.Trim());
                }

                if (txtNomIndex4.Text.Trim() != "")
                {
                    indexNames.Add(txtNomIndex4.Text.Trim());
                }

                if (txtNomIndex5.Text.Trim() != "")
                {
                    indexNames.Add(txtNomIndex5.Text.Trim());
                }

                if (txtNomIndex6.Text.Trim() != "")
                {
                    indexNames.Add(txtNomIndex6.Text.Trim());
                }

                if (txtNomIndex7.Text.Trim() != "")
                {
                    indexNames.Add(txtNomIndex7.Text.Trim());
                }

                if (txtNomIndex8.Text.Trim() != "")
                {
                    indexNames.Add(txtNomIndex8.Text.Trim());
                }

                if (txtNomIndex9.Text.Trim() != "")
                {
                    indexNames.Add(txtNomIndex9.Text.Trim());
                }

                if (txtNomIndex10.Text.Trim() != "")
                {
                    indexNames.Add(txtNomIndex10.Text.Trim());
                }

                // Duplicates are compared after trimming and lowercasing, e.g. "Date" and " date"
                // both become "date" and the form is rejected.
                var duplicatedValues = indexNames.Select(x => x.Trim().ToLower())
                  .GroupBy(x => x)
                  .Where(group => group.Count() > 1)
                  .Select(group => group.Key)
                  .ToList();

                if (duplicatedValues.Count != 0)
                {
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
                return false;
            }
        }

        /// <summary>
        /// Exact, case-sensitive match of the raw text against the loaded names; an exception is
        /// logged and reported as no match.
        /// </summary>
        private bool IsExistSpoolByName(string spoolType)
        {
            try
            {
                foreach (SpoolType spool in spoolTypes)
                {
                    if (spool.Type == spoolType)
                    {
                        return true;
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
                return false;
            }
        }

        /// <summary>
        /// Fields are cleared first, so an entry whose name is not found leaves them empty.
        /// </summary>
        private void listBxSpoolTypes_SelectedIndexChanged(object sender, EventArgs e)
        {
            ClearFields();

            // Compared with the fixed text "<<New>>", not the translated placeholder; a
            // placeholder with other text goes through LoadUniqueSpoolType, finds no matching name
            // and leaves CurrentSpool null.
            if (listBxSpoolTypes.Text != "<<New>>")
            {
                LoadUniqueSpoolType(listBxSpoolTypes.Text);
            }
        }

        /// <summary>
        /// Sets CurrentSpool to a copy of the named type and shows its values; when no type
        /// matches, CurrentSpool stays null and the fields stay empty.
        /// </summary>
        private void LoadUniqueSpoolType(string type)
        {
            try
            {
                CurrentSpool = new SpoolType();
                ClearFields();

                CurrentSpool = GetSpoolTypeByName(type);

                if (CurrentSpool != null)
                {
                    txtSpoolType.Text = CurrentSpool.Type;
                    // The separator is found by its exact stored text; if no item matches, the
                    // index is -1 and no separator is selected.
                    cbxIndexSeperater.SelectedIndex = cbxIndexSeperater.FindStringExact(CurrentSpool.Separator);
                    txtNomIndex1.Text = CurrentSpool.Index1;
                    txtNomIndex2.Text = CurrentSpool.Index2;
                    txtNomIndex3.Text = CurrentSpool.Index3;
                    txtNomIndex4.Text = CurrentSpool.Index4;
                    txtNomIndex5.Text = CurrentSpool.Index5;
                    txtNomIndex6.Text = CurrentSpool.Index6;
                    txtNomIndex7.Text = CurrentSpool.Index7;
                    txtNomIndex8.Text = CurrentSpool.Index8;
                    txtNomIndex9.Text = CurrentSpool.Index9;
                    txtNomIndex10.Text = CurrentSpool.Index10;
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        /// <summary>
        /// Returns a new SpoolType built from the first entry with that exact name, so edits to
        /// CurrentSpool leave spoolTypes unchanged; returns null when no entry matches or on error.
        /// </summary>
        private SpoolType GetSpoolTypeByName(string type)
        {
            try
            {
                foreach (SpoolType spool in spoolTypes)
                {
                    if (spool.Type == type)
                    {
                        return new SpoolType(spool.Type, spool.Separator, spool.Index1, spool.Index2, spool.Index3, spool.Index4, spool.Index5, spool.Index6,
                                             spool.Index7, spool.Index8, spool.Index9, spool.Index10);
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
                return null;
            }
        }

        /// <summary>
        /// The hover and leave handlers below swap each button's image by loading the matching file
        /// again on every event.
        /// </summary>
        private void cmdAnnuler_MouseHover(object sender, EventArgs e)
        {
            cmdAnnuler.BackgroundImage = Image.FromFile(OBSConst.btnCancelBackgroundImageMouseHover);
        }

        private void cmdAnnuler_MouseLeave(object sender, EventArgs e)
        {
            cmdAnnuler.BackgroundImage = Image.FromFile(OBSConst.btnCancelBackgroundImage);
        }

        private void cmdDelete_MouseHover(object sender, EventArgs e)
        {
            cmdDelete.BackgroundImage = Image.FromFile(OBSConst.btnDelete130BackgroundImageMouseHover);
        }

        private void cmdDelete_MouseLeave(object sender, EventArgs e)
        {
            cmdDelete.BackgroundImage = Image.FromFile(OBSConst.btnDelete130BackgroundImage);
        }

        private void cmdValider_MouseHover(object sender, EventArgs e)
        {
            cmdValider.BackgroundImage = Image.FromFile(OBSConst.btnOKBackgroundImageMouseHover);
        }

        private void cmdValider_MouseLeave(object sender, EventArgs e)
        {
            cmdValider.BackgroundImage = Image.FromFile(OBSConst.btnOKBackgroundImage);
        }
    }
}
