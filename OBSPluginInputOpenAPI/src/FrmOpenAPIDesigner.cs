/*
 * Builds a scan-settings dialog whose controls come from InitializeComponent, then refills the
 * combo boxes with translated text and swaps in styling and button images. On Load it reads every
 * *.setting file in the MFP folder into listMfp and lists each alias in the checked list, unless
 * IsOnWorkflowModifing is set. Format, Resolution and Color read and write the selected text of
 * their combo boxes. Choosing COMPACT-PDF pins the resolution to 300x300 and locks that box, and
 * the two buttons swap background images on hover.
 */
using DRADEZA;
using OPI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace OBSPluginInputOpenAPI
{
    public partial class FrmOpenAPI : Form
    {

        public FrmOpenAPI()
        {
            this.InitializeComponent();

            // A single click toggles an item's check instead of first selecting it.
            this.ChListBxMFP.CheckOnClick = true;
            // Must run after InitializeComponent, because it clears and replaces the combo items
            // and captions that InitializeComponent loaded from resources.
            this.Traduction();
            this.CustomUI();
        }

        private void CustomUI()
        {
            this.connection.ForeColor = OBSConst.gbxForeColor;
            this.numerisation.ForeColor = OBSConst.gbxForeColor;

            // Replaces the embedded images set in InitializeComponent with files whose paths come
            // from OBSConst.
            this.btnValidate.BackgroundImage = Image.FromFile(OBSConst.btnOKBackgroundImage);
            this.btnCancel.BackgroundImage = Image.FromFile(OBSConst.btnCancelBackgroundImage);
        }

        /// <summary>
        /// Uses the same keys as the designer resources, so each combo keeps the same item count
        /// and order. An exception is logged and skips every later step, leaving those controls
        /// with their resource text.
        /// </summary>
        private void Traduction()
        {
            try
            {
                this.CbxFormat.Items.Clear();
                this.CbxFormat.Items.Add(I18n._("CbxFormat.Items"));
                this.CbxFormat.Items.Add(I18n._("CbxFormat.Items1"));
                this.CbxFormat.Items.Add(I18n._("CbxFormat.Items2"));

                this.lbFormat.Text = I18n._("lblDocumentFormat.Text");

                this.CbxColor.Items.Clear();
                this.CbxColor.Items.Add(I18n._("CbxColor.Items"));
                this.CbxColor.Items.Add(I18n._("CbxColor.Items1"));
                this.CbxColor.Items.Add(I18n._("CbxColor.Items2"));

                this.lbColor.Text = I18n._("FrmEIP_Color");

                this.CbxResolution.Items.Clear();
                this.CbxResolution.Items.Add(I18n._("CbxResolution.Items"));
                this.CbxResolution.Items.Add(I18n._("CbxResolution.Items1"));
                this.CbxResolution.Items.Add(I18n._("CbxResolution.Items2"));
                this.CbxResolution.Items.Add(I18n._("CbxResolution.Items3"));
                this.CbxResolution.Items.Add(I18n._("CbxResolution.Items4"));

                this.lbResolution.Text = I18n._("lblResolution.Text");

                this.numerisation.Text = I18n._("grbxScanParameters.Text");
                this.connection.Text = I18n._("connection.Text");
                this.btnCancel.Text = I18n._("btnCancel.Text");
                this.btnValidate.Text = I18n._("Valider");
                this.Text = I18n._("FrmOpenAPI.Text");
            }
            catch (Exception ex)
            {
                LogFileManager.Error(string.Empty, this.GetType(), ex);
            }
        }

        public string Format
        {
            get { return this.CbxFormat.Text; }
            // A non-empty value selects its case-insensitive exact match, and an unmatched value
            // gives index -1, which clears the selection. An empty value selects the first item,
            // so the list must hold at least one item.
            set
            {
                if (value != string.Empty)
                {
                    this.CbxFormat.SelectedIndex = this.CbxFormat.FindStringExact(value);
                }
                else
                {
                    this.CbxFormat.Text = this.CbxFormat.Items[0].ToString();
                }
            }
        }

        public string Resolution
        {
            get { return this.CbxResolution.Text; }
            // Same rule as Format, applied to the resolution list.
            set
            {
                if (value != string.Empty)
                {
                    this.CbxResolution.SelectedIndex = this.CbxResolution.FindStringExact(value);
                }
                else
                {
                    this.CbxResolution.Text = this.CbxResolution.Items[0].ToString();
                }
            }
        }

        public string Color
        {
            get { return this.CbxColor.Text; }
            // Same rule as Format, applied to the colour list.
            set
            {
                if (value != string.Empty)
                {
                    this.CbxColor.SelectedIndex = this.CbxColor.FindStringExact(value);
                }
                else
                {
                    this.CbxColor.Text = this.CbxColor.Items[0].ToString();
                }
            }
        }

        /// <summary>
        /// listMfp is replaced first, so it is empty rather than null when the folder is missing.
        /// Each file is deserialized and has its two password fields decrypted in place. A file
        /// that fails is logged and skipped while the rest still load.
        /// </summary>
        public void LoadListMfp()
        {
            try
            {
                listMfp = new List<Mfp>();
                if (!Directory.Exists(OBSConst.MFP_FOLDER))
                {
                    return;
                }

                DirectoryInfo directoryInfo = new DirectoryInfo(OBSConst.MFP_FOLDER);
                List<FileInfo> listFiles = directoryInfo.GetFiles("*.setting").ToList();
                Mfp objMfp;
                foreach (FileInfo file in listFiles)
                {
                    try
                    {
                        objMfp = new Mfp();
                        objMfp = ObjectXMLSerializer<Mfp>.Load(file.FullName);
                        objMfp.Password = Utility.DecryptString(objMfp.Password);
                        objMfp.PwdOpenAPI = Utility.DecryptString(objMfp.PwdOpenAPI);
                        listMfp.Add(objMfp);
                    }
                    catch (Exception ex)
                    {
                        LogFileManager.Error(string.Empty, this.GetType(), ex);
                    }
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error(string.Empty, this.GetType(), ex);
            }
        }

        /// <summary>
        /// In the Load path, aliases are added in list order, so checked-list index i matches
        /// listMfp[i].
        /// </summary>
        public List<Mfp> listMfp;
        /// <summary>
        /// When true at Load, the list is not reloaded, so items the caller already placed in the
        /// checked list stay as they are.
        /// </summary>
        public bool IsOnWorkflowModifing;
        private void FrmOpenAPI_Load(object sender, EventArgs e)
        {
            try
            {
                if (!IsOnWorkflowModifing)
                {
                    this.LoadListMfp();
                    this.chListBxMFP.Items.Clear();
                    foreach (Mfp mfp in listMfp)
                    {
                        this.chListBxMFP.Items.Add(mfp.Alias);
                    }

                    this.chListBxMFP.Refresh();
                }
                else
                {
                    // Reset so that only one Load is skipped and the next one reloads from disk.
                    IsOnWorkflowModifing = false;
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error(string.Empty, this.GetType(), ex);
            }
        }

        private void btnCancel_MouseHover(object sender, EventArgs e)
        {
            this.btnCancel.BackgroundImage = Image.FromFile(OBSConst.btnCancelBackgroundImageMouseHover);
        }

        private void btnCancel_MouseLeave(object sender, EventArgs e)
        {
            this.btnCancel.BackgroundImage = Image.FromFile(OBSConst.btnCancelBackgroundImage);
        }

        private void btnValidate_MouseHover(object sender, EventArgs e)
        {
            this.btnValidate.BackgroundImage = Image.FromFile(OBSConst.btnOKBackgroundImageMouseHover);
        }

        private void btnValidate_MouseLeave(object sender, EventArgs e)
        {
            this.btnValidate.BackgroundImage = Image.FromFile(OBSConst.btnOKBackgroundImage);
        }

        /// <summary>
        /// For example, picking COMPACT-PDF selects 300x300 and disables the box, and any other
        /// format re-enables it without changing the resolution. The test compares the displayed
        /// text, so it depends on the translated item reading exactly COMPACT-PDF.
        /// </summary>
        private void CbxFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.CbxFormat.Text == "COMPACT-PDF")
                {
                    this.CbxResolution.SelectedIndex = this.CbxResolution.FindStringExact("300x300");
                    this.CbxResolution.Enabled = false;
                }
                else
                {
                    this.CbxResolution.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error(string.Empty, this.GetType(), ex);
            }
        }

        /// <summary>
        /// components is only disposed when set; nothing here assigns it, so only the base form's
        /// disposal runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Creates and lays out every control and fills the combo items from resource strings. It
        /// also wires the SelectedIndexChanged, hover and Load handlers; without the Load hook, the
        /// checked list is never filled. The form icon is read from the file path in
        /// OBSConst.ProductIco.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmOpenAPI));
            this.CbxFormat = new System.Windows.Forms.ComboBox();
            this.lbFormat = new System.Windows.Forms.Label();
            this.numerisation = new System.Windows.Forms.GroupBox();
            this.CbxColor = new System.Windows.Forms.ComboBox();
            this.lbColor = new System.Windows.Forms.Label();
            this.CbxResolution = new System.Windows.Forms.ComboBox();
            this.lbResolution = new System.Windows.Forms.Label();
            this.connection = new System.Windows.Forms.GroupBox();
            this.ChListBxMFP = new System.Windows.Forms.CheckedListBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnValidate = new System.Windows.Forms.Button();
            this.numerisation.SuspendLayout();
            this.connection.SuspendLayout();
            this.SuspendLayout();
            // 
            // CbxFormat
            // 
            this.CbxFormat.BackColor = System.Drawing.SystemColors.Window;
            this.CbxFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.CbxFormat, "CbxFormat");
            this.CbxFormat.FormattingEnabled = true;
            this.CbxFormat.Items.AddRange(new object[] {
            resources.GetString("CbxFormat.Items"),
            resources.GetString("CbxFormat.Items1"),
            resources.GetString("CbxFormat.Items2")});
            this.CbxFormat.Name = "CbxFormat";
            this.CbxFormat.Tag = "";
            this.CbxFormat.SelectedIndexChanged += new System.EventHandler(this.CbxFormat_SelectedIndexChanged);
            // 
            // lbFormat
            // 
            resources.ApplyResources(this.lbFormat, "lbFormat");
            this.lbFormat.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbFormat.Name = "lbFormat";
            // 
            // numerisation
            // 
            this.numerisation.Controls.Add(this.CbxColor);
            this.numerisation.Controls.Add(this.lbColor);
            this.numerisation.Controls.Add(this.CbxResolution);
            this.numerisation.Controls.Add(this.lbResolution);
            this.numerisation.Controls.Add(this.CbxFormat);
            this.numerisation.Controls.Add(this.lbFormat);
            resources.ApplyResources(this.numerisation, "numerisation");
            this.numerisation.ForeColor = System.Drawing.Color.Orange;
            this.numerisation.Name = "numerisation";
            this.numerisation.TabStop = false;
            // 
            // CbxColor
            // 
            this.CbxColor.BackColor = System.Drawing.SystemColors.Window;
            this.CbxColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.CbxColor, "CbxColor");
            this.CbxColor.FormattingEnabled = true;
            this.CbxColor.Items.AddRange(new object[] {
            resources.GetString("CbxColor.Items"),
            resources.GetString("CbxColor.Items1"),
            resources.GetString("CbxColor.Items2")});
            this.CbxColor.Name = "CbxColor";
            this.CbxColor.Tag = "";
            // 
            // lbColor
            // 
            resources.ApplyResources(this.lbColor, "lbColor");
            this.lbColor.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbColor.Name = "lbColor";
            // 
            // CbxResolution
            // 
            this.CbxResolution.BackColor = System.Drawing.SystemColors.Window;
            this.CbxResolution.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.CbxResolution, "CbxResolution");
            this.CbxResolution.FormattingEnabled = true;
            this.CbxResolution.Items.AddRange(new object[] {
            resources.GetString("CbxResolution.Items"),
            resources.GetString("CbxResolution.Items1"),
            resources.GetString("CbxResolution.Items2"),
            resources.GetString("CbxResolution.Items3"),
            resources.GetString("CbxResolution.Items4")});
            this.CbxResolution.Name = "CbxResolution";
            this.CbxResolution.Tag = "";
            // 
            // lbResolution
            // 
            resources.ApplyResources(this.lbResolution, "lbResolution");
            this.lbResolution.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbResolution.Name = "lbResolution";
            // 
            // connection
            // 
            this.connection.BackColor = System.Drawing.Color.White;
            this.connection.Controls.Add(this.ChListBxMFP);
            resources.ApplyResources(this.connection, "connection");
            this.connection.ForeColor = System.Drawing.Color.Orange;
            this.connection.Name = "connection";
            this.connection.TabStop = false;
            // 
            // ChListBxMFP
            // 
            resources.ApplyResources(this.ChListBxMFP, "ChListBxMFP");
            this.ChListBxMFP.FormattingEnabled = true;
            this.ChListBxMFP.Name = "ChListBxMFP";
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.SystemColors.Control;
            this.btnCancel.BackgroundImage = global::OBSPluginInputOpenAPI.Properties.Resources.btn_vista_cancel_Off_130_30;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.ForeColor = System.Drawing.Color.White;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.MouseLeave += new System.EventHandler(this.btnCancel_MouseLeave);
            this.btnCancel.MouseHover += new System.EventHandler(this.btnCancel_MouseHover);
            // 
            // btnValidate
            // 
            this.btnValidate.BackColor = System.Drawing.SystemColors.Control;
            this.btnValidate.BackgroundImage = global::OBSPluginInputOpenAPI.Properties.Resources.btn_vista_ok_Off_130_30;
            resources.ApplyResources(this.btnValidate, "btnValidate");
            this.btnValidate.FlatAppearance.BorderSize = 0;
            this.btnValidate.ForeColor = System.Drawing.Color.White;
            this.btnValidate.Name = "btnValidate";
            this.btnValidate.UseVisualStyleBackColor = false;
            this.btnValidate.MouseLeave += new System.EventHandler(this.btnValidate_MouseLeave);
            this.btnValidate.MouseHover += new System.EventHandler(this.btnValidate_MouseHover);
            // 
            // FrmOpenAPI
            // 
            resources.ApplyResources(this, "$this");
            this.Icon = new System.Drawing.Icon(OBSConst.ProductIco);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.connection);
            this.Controls.Add(this.numerisation);
            this.Controls.Add(this.btnValidate);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "FrmOpenAPI";
            this.Load += new System.EventHandler(this.FrmOpenAPI_Load);
            this.numerisation.ResumeLayout(false);
            this.numerisation.PerformLayout();
            this.connection.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #region Control

        private IContainer components = null;
        private System.Windows.Forms.Button btnValidate;
        private System.Windows.Forms.CheckedListBox ChListBxMFP;
        private System.Windows.Forms.ComboBox CbxFormat;
        private System.Windows.Forms.Label lbFormat;
        private System.Windows.Forms.GroupBox numerisation;
        private System.Windows.Forms.ComboBox CbxColor;
        private System.Windows.Forms.Label lbColor;
        private System.Windows.Forms.ComboBox CbxResolution;
        private System.Windows.Forms.Label lbResolution;
        private System.Windows.Forms.GroupBox connection;
        private Button btnCancel;

        #endregion

    }
}
