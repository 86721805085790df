/*
 * Shows a fixed-size dialog that lists spool types, one radio button for each XML "*.setting" file
 * in OBSConst.SPOOLPRINT_FOLDER, with Validate and Cancel buttons. The constructor builds the
 * designer controls, then loads the types into the group box, then applies the translated captions
 * and the button images. The public lists spoolTypes and radioBtns are rebuilt on every load. The
 * owning plugin reads them: it checks a saved type by name and finds the chosen SpoolType by the
 * radio button's text. The mouse handlers swap each button's background image between its normal
 * and hover files.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Linq;
using DRADEZA;
using OPI;

namespace OBSPluginProcessingSpoolPrint
{
    public class FrmSpoolPrint : Form
    {
        // Propriétés
        public List<SpoolType> spoolTypes;

        /// <summary>
        /// Filled together with spoolTypes, one button for each file that loaded. Lookups elsewhere
        /// go by the button's Text, not by position.
        /// </summary>
        public List<RadioButton> radioBtns;
        private IContainer components;

        public Button btnCancel;
        public Button btnValidate;
        private TableLayoutPanel tblyPrincipal;
        private Panel plBtn;
        private Panel plGbx;
        private GroupBox gbxSpoolType;

        /// <summary>
        /// Layout steps in pixels. Each button sits pasHorizontal from the group box's left edge
        /// and pasVertical times its 1-based position from the top, so the third loaded type lands
        /// at (20, 90).
        /// </summary>
        int pasVertical = 30;
        int pasHorizontal = 20;

        // Constructeur
        public FrmSpoolPrint()
        {
            // Must run first, because it creates gbxSpoolType and the buttons that the following
            // calls use.
            InitializeComponent();
            LoadSpoolTypes();
            Traduction();
            CustomUI();
        }

        /// <summary>
        /// Fonction qui personnalise l'interface FrmSpoolPrint
        /// </summary>
        private void CustomUI()
        {
            gbxSpoolType.ForeColor = OBSConst.gbxForeColor;
            btnValidate.BackgroundImage = Image.FromFile(OBSConst.btnOKBackgroundImage);
            btnCancel.BackgroundImage = Image.FromFile(OBSConst.btnCancelBackgroundImage);
        }

        /// <summary>
        /// Fonction qui traduit les labels et les textes du l'interface
        /// </summary>
        private void Traduction()
        {

            this.gbxSpoolType.Text = I18n._("gbxSpoolType.Text");
            this.btnValidate.Text = I18n._("Valider");
            this.btnCancel.Text = I18n._("btnCancel.Text");
            this.Text = I18n._("FrmSpoolPrint.Text");
        }

        /**
         * <summary>
         * Méthode qui charge la liste des types de spool
         * </summary>
         */

        public void LoadSpoolTypes()
        {
            try
            {
                // Clearing the group box and recreating both lists lets repeated calls start from
                // an empty set instead of stacking duplicates.
                gbxSpoolType.Controls.Clear();
                radioBtns = new List<RadioButton>();
                spoolTypes = new List<SpoolType>();
                // A missing folder leaves the form with no choices and with both lists empty
                // rather than null.
                if (!Directory.Exists(OBSConst.SPOOLPRINT_FOLDER))
                {
                    return;
                }

                DirectoryInfo directory = new DirectoryInfo (OBSConst.SPOOLPRINT_FOLDER);
                int i = 1;
                foreach (FileInfo f in directory.GetFiles("*.setting").ToList())
                {
                    try
                    {
                        // A file that fails to deserialize throws here, before i is incremented,
                        // so it is skipped without leaving a gap in the layout.
                        SpoolType spoolType = ObjectXMLSerializer<SpoolType>.Load(f.FullName);
                        spoolTypes.Add(spoolType);
                        RadioButton radioBtn = new RadioButton();
                        radioBtn.ForeColor = Color.Black;
                        // Name and Text both hold the type string. The check and uncheck methods
                        // and the plugin's validation all look buttons up by Text.
                        radioBtn.Name = spoolType.Type;
                        radioBtn.Text = spoolType.Type;
                        radioBtn.Width = 400;
                        radioBtn.Parent = gbxSpoolType;
                        radioBtn.Location = new Point(pasHorizontal, pasVertical * (i++));
                        radioBtns.Add(radioBtn);
                    }
                    catch
                    {
                        //do nothing..bad content
                    }
                }
            }
            catch (Exception e)
            {
                LogFileManager.Error("", GetType(), e);
            }
        }

        /**
         * <summary>
         * méthode qui vérifie qu'un type spool est coché
         * </summary>
         * <param name="spoolType">le nom du type du spool</param>
         */

        public void CheckSpoolType(string spoolType)
        {
            // Checks only the first button whose text equals the argument exactly, which is
            // case-sensitive; an unknown name changes nothing. Radio buttons in one container are
            // mutually exclusive, so this also clears any other selection.
            foreach (RadioButton r in radioBtns)
            {
                if (r.Text == spoolType)
                {
                    r.Checked = true;
                    return;
                }
            }
        }

        /**
         * <summary>
         * méthode qui vérifie qu'un type de spool n'est pas coché 
         * </summary>
         * <param name="spoolType">le nom du type du spool </param>
         */

        public void UnCheckSpoolType(string spoolType)
        {
            // Clears only the first exact text match, which leaves the group with no selection.
            foreach (RadioButton r in radioBtns)
            {
                if (r.Text ==spoolType)
                {
                    r.Checked = false;
                    return;
                }
            }
        }

        /// <summary>
        /// Mehode qui personnalise l'image du button annuler pendant le MouseHover
        /// </summary>
        private void btnCancel_MouseHover(object sender, EventArgs e)
        {
            // The file is reloaded on every hover, and the leave handler restores the normal
            // image.
            btnCancel.BackgroundImage = Image.FromFile(OBSConst.btnCancelBackgroundImageMouseHover);
        }

        /// <summary>
        /// Méthode qui personnalise l'image du button annuler quand la souris sort du bouton
        /// </summary>
        private void btnCancel_MouseLeave(object sender, EventArgs e)
        {
            btnCancel.BackgroundImage = Image.FromFile(OBSConst.btnCancelBackgroundImage);
        }

        /// <summary>
        /// Méthode qui personnalise l'image du button OK pendant le MouseHover
        /// </summary>
        private void btnValidate_MouseHover(object sender, EventArgs e)
        {
            btnValidate.BackgroundImage = Image.FromFile(OBSConst.btnOKBackgroundImageMouseHover);
        }

        /// <summary>
        /// Méthode qui personnalise l'image du button OK quand la souris sort du bouton
        /// </summary>
        private void btnValidate_MouseLeave(object sender, EventArgs e)
        {
            btnValidate.BackgroundImage = Image.FromFile(OBSConst.btnOKBackgroundImage);
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmSpoolPrint));
            this.tblyPrincipal = new System.Windows.Forms.TableLayoutPanel();
            this.plGbx = new System.Windows.Forms.Panel();
            this.gbxSpoolType = new System.Windows.Forms.GroupBox();
            this.plBtn = new System.Windows.Forms.Panel();
            this.btnValidate = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tblyPrincipal.SuspendLayout();
            this.plGbx.SuspendLayout();
            this.plBtn.SuspendLayout();
            this.SuspendLayout();
            // 
            // tblyPrincipal
            // 
            resources.ApplyResources(this.tblyPrincipal, "tblyPrincipal");
            this.tblyPrincipal.Controls.Add(this.plGbx, 0, 0);
            this.tblyPrincipal.Controls.Add(this.plBtn, 0, 1);
            this.tblyPrincipal.Name = "tblyPrincipal";
            // 
            // plGbx
            // 
            resources.ApplyResources(this.plGbx, "plGbx");
            this.plGbx.Controls.Add(this.gbxSpoolType);
            this.plGbx.Name = "plGbx";
            // 
            // gbxSpoolType
            // 
            resources.ApplyResources(this.gbxSpoolType, "gbxSpoolType");
            this.gbxSpoolType.ForeColor = System.Drawing.Color.Orange;
            this.gbxSpoolType.Name = "gbxSpoolType";
            this.gbxSpoolType.TabStop = false;
            // 
            // plBtn
            // 
            resources.ApplyResources(this.plBtn, "plBtn");
            this.plBtn.Controls.Add(this.btnValidate);
            this.plBtn.Controls.Add(this.btnCancel);
            this.plBtn.Name = "plBtn";
            // 
            // btnValidate
            // 
            resources.ApplyResources(this.btnValidate, "btnValidate");
            this.btnValidate.BackgroundImage = global::OBSPluginProcessingSpoolPrint.Properties.Resources.btn_vista_ok_Off_130_30;
            this.btnValidate.FlatAppearance.BorderSize = 0;
            this.btnValidate.ForeColor = System.Drawing.Color.White;
            this.btnValidate.Name = "btnValidate";
            this.btnValidate.UseVisualStyleBackColor = true;
            this.btnValidate.MouseLeave += new System.EventHandler(this.btnValidate_MouseLeave);
            this.btnValidate.MouseHover += new System.EventHandler(this.btnValidate_MouseHover);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.BackColor = System.Drawing.Color.White;
            this.btnCancel.BackgroundImage = global::OBSPluginProcessingSpoolPrint.Properties.Resources.btn_vista_cancel_Off_130_30;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.ForeColor = System.Drawing.Color.White;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.MouseLeave += new System.EventHandler(this.btnCancel_MouseLeave);
            this.btnCancel.MouseHover += new System.EventHandler(this.btnCancel_MouseHover);
            // 
            // FrmSpoolPrint
            // 
            resources.ApplyResources(this, "$this");
            this.Icon = new System.Drawing.Icon(OBSConst.ProductIco);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tblyPrincipal);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "FrmSpoolPrint";
            this.tblyPrincipal.ResumeLayout(false);
            this.tblyPrincipal.PerformLayout();
            this.plGbx.ResumeLayout(false);
            this.plGbx.PerformLayout();
            this.plBtn.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
