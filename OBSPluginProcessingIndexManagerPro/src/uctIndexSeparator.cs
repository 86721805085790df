/*
 * Shows one separator row in the index editor, with a drop-down list of separators and a delete
 * button. Choosing a separator writes its text into the static frmEditIndex.indexParts list at
 * rangOfSeparator and rebuilds frmEditIndex.formatIndex from all parts in order. Deleting removes
 * the row from controlIndexParts and panel1, drops its part, then re-lays out and renumbers the
 * remaining rows. State is shared through frmEditIndex's static members, so rangOfSeparator must
 * match this row's position in those lists.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using OPI;
using DRADEZA;

namespace OBSPluginProcessingIndexManagerPro
{
    /// <summary>
    /// Summary description for index Separator.
    /// </summary>
    public class uctIndexSeparator : System.Windows.Forms.UserControl
    {
        
        private System.ComponentModel.IContainer components;
        internal System.Windows.Forms.ComboBox separator;
        private System.Windows.Forms.Label sepLabel2;
        /// <summary>
        /// Slot of this row in frmEditIndex.indexParts and controlIndexParts; BtnDelete_Click
        /// rewrites it for every remaining separator row.
        /// </summary>
        public int rangOfSeparator;
        private Button btnDelete1;
        private ToolTip toolTip1;
        private ImageList imageList1;
        /// <summary>
        /// Layout steps for re-placing rows after a delete: fixed X of 103 and rows 50 pixels
        /// apart.
        /// </summary>
        private int _pasHorizontal = 103;
        private int _pasVertical = 50;

        public uctIndexSeparator()
        {
            InitializeComponent();
            traduction();
            CustomUI();
        }
        
        /// <summary>
        /// Manage UI customization
        /// </summary>
        private void CustomUI()
        {
            btnDelete1.BackgroundImage = System.Drawing.Image.FromFile(OBSConst.labelDeleteWFBackgroundImage);
        }

        private void traduction()
        {
            try
            {
                sepLabel2.Text = I18n._("sepLabel2.Text");
            }
            catch
            { }
           
        }
        
        private void Separator_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Each selection change appends to this static string, so earlier choices stay in it.
            frmEditIndex.separator += this.separator.Text;
            // An existing slot is overwritten; earlier empty slots are padded so the text lands
            // at rangOfSeparator.
            while (frmEditIndex.indexParts.Count < rangOfSeparator)
                frmEditIndex.indexParts.Add("");
            // With indexParts ["A"] and rangOfSeparator 2, padding gives ["A", ""], the count then
            // equals 2, so the text is appended as the third item.
            if (rangOfSeparator < frmEditIndex.indexParts.Count)
            {
                frmEditIndex.indexParts[rangOfSeparator] = this.separator.Text;
            }
            else
            {
                frmEditIndex.indexParts.Add(this.separator.Text);
            }
            // Rebuilt from scratch, so the shown format always equals the concatenation of
            // indexParts in order.
            frmEditIndex.formatIndex.Text = "";
            foreach (string str in frmEditIndex.indexParts)
            {
                frmEditIndex.formatIndex.Text += str;
            }
        }

        /// <summary>
        /// Delete the designed Usercontrol : Separator
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnDelete_Click(object sender, EventArgs e)
        {
            // Removed from both lists before renumbering, so the remaining rows get positions 0 to
            // n-1.
            frmEditIndex.controlIndexParts.Remove(this);
            frmEditIndex.panel1.Controls.Remove(this);

            // If this separator never picked a value its slot may not exist; RemoveAt then throws,
            // the catch skips the text rebuild, and the row is still gone.
            try
            {
                frmEditIndex.indexParts.RemoveAt(rangOfSeparator);
                frmEditIndex.formatIndex.Text = "";
                foreach (string str in frmEditIndex.indexParts)
                {
                    frmEditIndex.formatIndex.Text += str;
                }
            }
            catch
            {

            }
            // Assumes panel1.Controls and controlIndexParts hold the same rows in the same order,
            // each a uctPartOfIndex or a uctIndexSeparator, since anything else fails the cast.
            for (int i = 0; i < frmEditIndex.controlIndexParts.Count; i++)
            {
                // Rows sit at X 103 and Y of (i+1)*50 minus 20, giving 30, 80 and 130 for the
                // first three.
                frmEditIndex.panel1.Controls[i].Location = new System.Drawing.Point(this._pasHorizontal, ((i + 1) * _pasVertical) - 20);
                if (frmEditIndex.panel1.Controls[i] is uctPartOfIndex)
                {
                    ((uctPartOfIndex)frmEditIndex.panel1.Controls[i]).rangOfPart = i;
                    ((uctPartOfIndex)frmEditIndex.controlIndexParts[i]).rangOfPart = i;
                }
                else
                {
                    ((uctIndexSeparator)frmEditIndex.panel1.Controls[i]).rangOfSeparator = i;
                    ((uctIndexSeparator)frmEditIndex.controlIndexParts[i]).rangOfSeparator = i;
                }
            }
        }

        private void BtnDelete_MouseHover(object sender, EventArgs e)
        {
            btnDelete1.BackgroundImage = System.Drawing.Image.FromFile(OBSConst.labelDeleteWFBackgroundImageMouseHover);
        }

        private void BtnDelete_MouseLeave(object sender, EventArgs e)
        {
            btnDelete1.BackgroundImage = System.Drawing.Image.FromFile(OBSConst.labelDeleteWFBackgroundImage);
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(uctIndexSeparator));
            this.separator = new System.Windows.Forms.ComboBox();
            this.sepLabel2 = new System.Windows.Forms.Label();
            this.btnDelete1 = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // separator
            // 
            this.separator.AccessibleDescription = null;
            this.separator.AccessibleName = null;
            resources.ApplyResources(this.separator, "separator");
            this.separator.BackColor = System.Drawing.Color.White;
            this.separator.BackgroundImage = null;
            this.separator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.separator.Font = null;
            this.separator.FormattingEnabled = true;
            this.separator.Items.AddRange(new object[] {
            resources.GetString("separator.Items"),
            resources.GetString("separator.Items1"),
            resources.GetString("separator.Items2")});
            this.separator.Name = "separator";
            this.toolTip1.SetToolTip(this.separator, resources.GetString("separator.ToolTip"));
            this.separator.SelectedIndexChanged += new System.EventHandler(this.Separator_SelectedIndexChanged);
            // 
            // sepLabel2
            // 
            this.sepLabel2.AccessibleDescription = null;
            this.sepLabel2.AccessibleName = null;
            resources.ApplyResources(this.sepLabel2, "sepLabel2");
            this.sepLabel2.BackColor = System.Drawing.Color.White;
            this.sepLabel2.Font = null;
            this.sepLabel2.Name = "sepLabel2";
            this.toolTip1.SetToolTip(this.sepLabel2, resources.GetString("sepLabel2.ToolTip"));
            // 
            // btnDelete1
            // 
            this.btnDelete1.AccessibleDescription = null;
            this.btnDelete1.AccessibleName = null;
            resources.ApplyResources(this.btnDelete1, "btnDelete1");
            this.btnDelete1.BackColor = System.Drawing.Color.White;
            this.btnDelete1.BackgroundImage = global::OBSPluginProcessingIndexManagerPro.Resources.btn_delete_Off_30_30;
            this.btnDelete1.FlatAppearance.BorderSize = 0;
            this.btnDelete1.ForeColor = System.Drawing.Color.White;
            this.btnDelete1.ImageList = this.imageList1;
            this.btnDelete1.Name = "btnDelete1";
            this.toolTip1.SetToolTip(this.btnDelete1, resources.GetString("btnDelete1.ToolTip"));
            this.btnDelete1.UseVisualStyleBackColor = false;
            this.btnDelete1.MouseLeave += new System.EventHandler(this.BtnDelete_MouseLeave);
            this.btnDelete1.Click += new EventHandler(this.BtnDelete_Click);
            this.btnDelete1.MouseHover += new System.EventHandler(this.BtnDelete_MouseHover);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "");
            this.imageList1.Images.SetKeyName(1, "");
            
            // 
            // uctIndexSeparator
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImage = null;
            this.Controls.Add(this.btnDelete1);
            this.Controls.Add(this.separator);
            this.Controls.Add(this.sepLabel2);
            this.Name = "uctIndexSeparator";
            this.toolTip1.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
}
