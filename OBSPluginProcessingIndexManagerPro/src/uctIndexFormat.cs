/*
 * Shows one index row in the index list: its name, its format text, a type picture, a red
 * mandatory marker and four buttons. Delete, up and down clicks first store this row's Indice in
 * the static uctIndex.indiceControlIndexFormat and then reach static uctIndex handlers, because
 * the designer subscriptions are made before the constructor adds its own. The edit button opens
 * frmChoiceTypeOfIndex prefilled from the row's name, mandatory flag, type and parts. Hover
 * handlers swap button images loaded from files named in OBSConst.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using DRADEZA;
using OPI;

namespace OBSPluginProcessingIndexManagerPro
{
    /// <summary>
    /// Summary description for index format.
    /// </summary>
    public class uctIndexFormat : UserControl
    {

        /// <summary>
        /// Owns imgList and toolTip1, so Dispose releases them together with the control.
        /// </summary>
        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.Label indexName;
        public System.Windows.Forms.Label indexFormatLabel;
        public System.Windows.Forms.Label indexFormat;
        private System.Windows.Forms.Button editIndexButton;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ImageList imgList;
        private Button btnDelete;
        private Button btnDown;
        private Button btnUp;
        /// <summary>
        /// Position of this row; every click handler copies it into
        /// uctIndex.indiceControlIndexFormat, so the shared value names this row when uctIndex's
        /// handlers run.
        /// </summary>
        public int Indice;
        /// <summary>
        /// Parts of the index; for a Date index the edit dialog reads the first entry, which must
        /// then be a uctPartOfIndex.
        /// </summary>
        public System.Collections.ArrayList ListOfParts;
        /// <summary>
        /// Chooses which type option the edit dialog opens checked; a value outside the five
        /// handled cases presets none.
        /// </summary>
        public TheIndexTypes TypeIndex;
        public PictureBox pictureBoxTypeIndex;
        private Label labelMandatory;

        private bool _mandatoryField;

        public bool MandatoryField
        {
            get { return _mandatoryField; }
            set
            {
                // One assignment sets both the backing field and the marker's visibility, so the
                // two agree after the setter runs.
                _mandatoryField = labelMandatory.Visible = value;
                // When shown, the marker moves just right of indexName with a 5-pixel gap and
                // keeps its Y; a name at X 10 with width 120 puts it at X 135. Hiding it leaves
                // its location untouched.
                if (_mandatoryField)
                {
                    labelMandatory.Location = new System.Drawing.Point(indexName.Location.X + indexName.Width + 5, labelMandatory.Location.Y);
                }
            }
        }

        public Button ButtonUp
        {
            get { return this.btnUp; }
            // Replaces only the field reference; the button already added to Controls stays where
            // it is.
            set { this.btnUp = value; }
        }
        public Button ButtonDown
        {
            get { return this.btnDown; }
            set { this.btnDown = value; }
        }

        public uctIndexFormat()
        {
            // Must run first, because the buttons used below are created here.
            InitializeComponent();

            // Added after InitializeComponent's own Click handlers, so those run first and set
            // uctIndex.indiceControlIndexFormat before the uctIndex handlers are called.
            btnDelete.Click += new EventHandler(uctIndex.RemoveControl);
            btnUp.Click += new EventHandler(uctIndex.IndexUp);
            btnDown.Click += new EventHandler(uctIndex.IndexDown);

            // Translation and then file images overwrite the resource-applied label text and the
            // designer background images.
            traduction();
            CustomUI();
        }

        /// <summary>
        /// Manage UI customization
        /// </summary>
        private void CustomUI()
        {
            // Images are read from disk on each call; a missing file makes Image.FromFile throw,
            // which here aborts the constructor.
            editIndexButton.BackgroundImage = System.Drawing.Image.FromFile(OBSConst.labelSelectBackgroundImage);
            btnDelete.BackgroundImage = System.Drawing.Image.FromFile(OBSConst.labelDeleteWFBackgroundImage);
            btnUp.BackgroundImage = System.Drawing.Image.FromFile(OBSConst.btnUpBackgroundImageMouseLeave);
            btnDown.BackgroundImage = System.Drawing.Image.FromFile(OBSConst.btnDownBackgroundImageMouseLeave);
        }

       private void traduction()
        {
            // A failed lookup is swallowed, leaving the text set from the designer resources.
            try
            {
                indexFormatLabel.Text = I18n._("lblIndexFormat.Text");
            }
            catch
            {
                
            }
        }
        

        private void button1_Click(object sender, System.EventArgs e)
        {
            // Builds the edit dialog from this row's current state and shows it modally; its
            // result is not read here.
            frmChoiceTypeOfIndex dlg = new frmChoiceTypeOfIndex();
            dlg.nomIndex = indexName.Text;
            dlg.mandatory = MandatoryField;
            // Stored before the modal dialog opens, so the shared value already names this row
            // while the dialog is shown.
            uctIndex.indiceControlIndexFormat = this.Indice;

            switch (TypeIndex)
            {
                case TheIndexTypes.Text:
                    {
                        dlg.textInd.Checked = true;
                        break;
                    }
                case TheIndexTypes.Number:
                    {
                        dlg.nombre.Checked = true;
                        break;
                    }
                case TheIndexTypes.Decimal:
                    {
                        dlg.decimalNumber.Checked = true;
                        break;
                    }
                case TheIndexTypes.Date:
                    {
                        // Date rows pass the date pattern from the first part; an empty or null
                        // ListOfParts throws here.
                        dlg.dateForm = ((uctPartOfIndex)this.ListOfParts[0]).partType.Text;
                        dlg.dateInd.Checked = true;
                        break;
                    }             
                case TheIndexTypes.Formated:
                    {
                        dlg.formatedInd.Checked = true;
                        break;
                    }
                default:
                    {
                        break;
                    }
            }

            dlg.ShowDialog();
            
        }
        private void btnDelete1_Click(object sender, System.EventArgs e)
        {
            // Only records the row index; the constructor's uctIndex.RemoveControl subscription
            // runs after this handler.
            uctIndex.indiceControlIndexFormat = this.Indice;
        }

        private void editIndexButton_MouseHover(object sender, EventArgs e)
        {
            editIndexButton.BackgroundImage = System.Drawing.Image.FromFile(OBSConst.labelSelectBackgroundImageMouseHover);
        }

        private void editIndexButton_MouseLeave(object sender, EventArgs e)
        {
            editIndexButton.BackgroundImage = System.Drawing.Image.FromFile(OBSConst.labelSelectBackgroundImage);
        }

        private void btnDelete_MouseHover(object sender, EventArgs e)
        {
            btnDelete.BackgroundImage = System.Drawing.Image.FromFile(OBSConst.labelDeleteWFBackgroundImageMouseHover);
        }

        private void btnDelete_MouseLeave(object sender, EventArgs e)
        {
            // The off image is restored only when imgList holds at least one image; the designer
            // loads it with four.
            if (imgList.Images.Count > 0)
            {
                btnDelete.BackgroundImage = System.Drawing.Image.FromFile(OBSConst.labelDeleteWFBackgroundImage);
            }
        }

        private void btnDown_Click(object sender, EventArgs e)
        {
            // Same role as the delete handler: records this row before uctIndex.IndexDown runs.
            uctIndex.indiceControlIndexFormat = this.Indice;
        }

        private void btnDown_MouseHover(object sender, EventArgs e)
        {
            btnDown.BackgroundImage = System.Drawing.Image.FromFile(OBSConst.btnDownBackgroundImageMouseHover);
        }

        private void btnDown_MouseLeave(object sender, EventArgs e)
        {
            btnDown.BackgroundImage = System.Drawing.Image.FromFile(OBSConst.btnDownBackgroundImageMouseLeave);
        }
        private void btnUp_Click(object sender, EventArgs e)
        {
            uctIndex.indiceControlIndexFormat = this.Indice;
        }
        private void btnUp_MouseHover(object sender, EventArgs e)
        {
            btnUp.BackgroundImage = System.Drawing.Image.FromFile(OBSConst.btnUpBackgroundImageMouseHover);
        }
        private void btnUp_MouseLeave(object sender, EventArgs e)
        {
            btnUp.BackgroundImage = System.Drawing.Image.FromFile(OBSConst.btnUpBackgroundImageMouseLeave);
        }
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur de composants
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(uctIndexFormat));
            this.indexName = new System.Windows.Forms.Label();
            this.indexFormatLabel = new System.Windows.Forms.Label();
            this.indexFormat = new System.Windows.Forms.Label();
            this.imgList = new System.Windows.Forms.ImageList(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.pictureBoxTypeIndex = new System.Windows.Forms.PictureBox();
            this.btnDown = new System.Windows.Forms.Button();
            this.btnUp = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.editIndexButton = new System.Windows.Forms.Button();
            this.labelMandatory = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxTypeIndex)).BeginInit();
            this.SuspendLayout();
            // 
            // indexName
            // 
            resources.ApplyResources(this.indexName, "indexName");
            this.indexName.BackColor = System.Drawing.Color.White;
            this.indexName.Name = "indexName";
            // 
            // indexFormatLabel
            // 
            resources.ApplyResources(this.indexFormatLabel, "indexFormatLabel");
            this.indexFormatLabel.Name = "indexFormatLabel";
            // 
            // indexFormat
            // 
            this.indexFormat.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.indexFormat, "indexFormat");
            this.indexFormat.Name = "indexFormat";
            // 
            // imgList
            // 
            this.imgList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgList.ImageStream")));
            this.imgList.TransparentColor = System.Drawing.Color.Transparent;
            this.imgList.Images.SetKeyName(0, "btn-delete-hover-30-30.gif");
            this.imgList.Images.SetKeyName(1, "btn-delete-Off-30-30.gif");
            this.imgList.Images.SetKeyName(2, "btn-select-hover-30-30.gif");
            this.imgList.Images.SetKeyName(3, "btn-select-Off-30-30.gif");
            // 
            // pictureBoxTypeIndex
            // 
            resources.ApplyResources(this.pictureBoxTypeIndex, "pictureBoxTypeIndex");
            this.pictureBoxTypeIndex.Name = "pictureBoxTypeIndex";
            this.pictureBoxTypeIndex.TabStop = false;
            // 
            // btnDown
            // 
            this.btnDown.BackColor = System.Drawing.Color.White;
            this.btnDown.BackgroundImage = global::OBSPluginProcessingIndexManagerPro.Resources.btn_delete_Off_30_30;
            resources.ApplyResources(this.btnDown, "btnDown");
            this.btnDown.FlatAppearance.BorderSize = 0;
            this.btnDown.ForeColor = System.Drawing.Color.White;
            this.btnDown.ImageList = this.imgList;
            this.btnDown.Name = "btnDown";
            this.btnDown.UseVisualStyleBackColor = false;
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            this.btnDown.MouseLeave += new System.EventHandler(this.btnDown_MouseLeave);
            this.btnDown.MouseHover += new System.EventHandler(this.btnDown_MouseHover);
            // 
            // btnUp
            // 
            this.btnUp.BackColor = System.Drawing.Color.White;
            this.btnUp.BackgroundImage = global::OBSPluginProcessingIndexManagerPro.Resources.btn_delete_Off_30_30;
            resources.ApplyResources(this.btnUp, "btnUp");
            this.btnUp.FlatAppearance.BorderSize = 0;
            this.btnUp.ForeColor = System.Drawing.Color.White;
            this.btnUp.ImageList = this.imgList;
            this.btnUp.Name = "btnUp";
            this.btnUp.UseVisualStyleBackColor = false;
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            this.btnUp.MouseLeave += new System.EventHandler(this.btnUp_MouseLeave);
            this.btnUp.MouseHover += new System.EventHandler(this.btnUp_MouseHover);
            // 
            // btnDelete
            // 
            this.btnDelete.BackColor = System.Drawing.Color.White;
            this.btnDelete.BackgroundImage = global::OBSPluginProcessingIndexManagerPro.Resources.btn_delete_Off_30_30;
            resources.ApplyResources(this.btnDelete, "btnDelete");
            this.btnDelete.FlatAppearance.BorderSize = 0;
            this.btnDelete.ForeColor = System.Drawing.Color.White;
            this.btnDelete.ImageList = this.imgList;
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.UseVisualStyleBackColor = false;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete1_Click);
            this.btnDelete.MouseLeave += new System.EventHandler(this.btnDelete_MouseLeave);
            this.btnDelete.MouseHover += new System.EventHandler(this.btnDelete_MouseHover);
            // 
            // editIndexButton
            // 
            this.editIndexButton.BackColor = System.Drawing.Color.White;
            this.editIndexButton.BackgroundImage = global::OBSPluginProcessingIndexManagerPro.Resources.btn_select_Off_30_30;
            resources.ApplyResources(this.editIndexButton, "editIndexButton");
            this.editIndexButton.FlatAppearance.BorderSize = 0;
            this.editIndexButton.ForeColor = System.Drawing.Color.White;
            this.editIndexButton.ImageList = this.imgList;
            this.editIndexButton.Name = "editIndexButton";
            this.editIndexButton.UseVisualStyleBackColor = false;
            this.editIndexButton.Click += new System.EventHandler(this.button1_Click);
            this.editIndexButton.MouseLeave += new System.EventHandler(this.editIndexButton_MouseLeave);
            this.editIndexButton.MouseHover += new System.EventHandler(this.editIndexButton_MouseHover);
            // 
            // labelMandatory
            // 
            resources.ApplyResources(this.labelMandatory, "labelMandatory");
            this.labelMandatory.ForeColor = System.Drawing.Color.Red;
            this.labelMandatory.Name = "labelMandatory";
            // 
            // uctIndexFormat
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.labelMandatory);
            this.Controls.Add(this.pictureBoxTypeIndex);
            this.Controls.Add(this.btnDown);
            this.Controls.Add(this.btnUp);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.editIndexButton);
            this.Controls.Add(this.indexFormat);
            this.Controls.Add(this.indexFormatLabel);
            this.Controls.Add(this.indexName);
            this.Name = "uctIndexFormat";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxTypeIndex)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
}
