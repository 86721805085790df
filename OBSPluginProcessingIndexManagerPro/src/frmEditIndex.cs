/*
 * Dialog that builds a formatted index as an ordered list of parts and separators, and then stores
 * it in uctIndex.IndexViewList. Each click on the add button checks the index name and that the
 * previous element is filled in, asks frmChoicePartOfIndex which kind to add, and stacks the new
 * control in panel1. Validation requires every element to be filled in. It then creates an entry,
 * or replaces the one at uctIndex.indiceControlIndexFormat, resets that index to -1 and refreshes
 * controlIndex. Much of the state is static (the parts list, the choice result, panel1 and
 * formatIndex), so each new form rebuilds it in its constructor and InitializeComponent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using DRADEZA;
using System.ComponentModel;
namespace OBSPluginProcessingIndexManagerPro
{
    public partial class frmEditIndex : Form
    {
        /// <summary>
        /// Gets or sets a value indicating whether [mandatory field].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [mandatory field]; otherwise, <c>false</c>.
        /// </value>
        public bool mandatoryField
        {
            // Wraps _mandatoryField, which validateButton_Click copies into the created or edited
            // index.
            get { return this._mandatoryField; }
            set { this._mandatoryField = value; }
        }

        #region Attributions

        /// <summary>
        /// Static list shared by all instances; each constructor clears it.
        /// </summary>
        public static List<string> indexParts = new List<string>();
        frmChoicePartOfIndex choiceForm;
        /// <summary>
        /// Ordered uctPartOfIndex and uctIndexSeparator controls, in the order they appear in
        /// panel1. The constructor assigns a new list rather than clearing this one, so a list
        /// already handed to an index as ListOfParts is left intact.
        /// </summary>
        public static ArrayList controlIndexParts;
        /// <summary>
        /// Read after frmChoicePartOfIndex closes to decide which control to add; reset to ""
        /// afterwards so an old choice is not reused.
        /// </summary>
        public static string formatValue = "";
        uctPartOfIndex controlPartOfIndex;
        uctIndexSeparator controlIndexSeparator;
        public static string partOfIndex = "";
        public static string separator = "";

        /// <summary>
        /// pasHorizontal is the fixed x position of every element; pasVertical is the vertical
        /// spacing between elements; i holds the element count after the latest add.
        /// </summary>
        int i, pasHorizontal = 103, pasVertical = 50;
        /// <summary>
        /// Index view refreshed after a successful validation, when one has been set.
        /// </summary>
        public static uctIndex controlIndex = null;

        #endregion
        private bool _mandatoryField;
        #region Constructor

        public frmEditIndex()
        {
            InitializeComponent();

            // Resets the shared static state left by a previous instance of the dialog.
            controlIndexParts = new ArrayList();
            indexParts.Clear();

            panel1.ControlRemoved += new ControlEventHandler(panel1_ControlRemoved);

            panel1.Scroll += new ScrollEventHandler(panel1_Scroll);

            this.Traduction();
            this.CustomUI();
        }

        private void CustomUI()
        {
            this.AddIndexGroupBox.ForeColor = OBSConst.gbxForeColor;
            // Button images are read from files whose paths come from OBSConst, so those files
            // must exist when the form is built.
            this.AddPartButton.BackgroundImage = Image.FromFile(OBSConst.btnNewBackgroundImage);
            this.validateButton.BackgroundImage = Image.FromFile(OBSConst.btnOKBackgroundImage);
            this.cancelButton.BackgroundImage = Image.FromFile(OBSConst.btnCancelBackgroundImage);        
        }
        #endregion


        private void Traduction()
        {
            // The window title and the group box caption share one translation key.
            this.Text = OPI.I18n._("frmEditIndex.Text");

            this.AddIndexGroupBox.Text = OPI.I18n._("frmEditIndex.Text");

            this.IndexNameLabel.Text = OPI.I18n._("lblIndexName.Text");

            this.AddPartButton.Text = OPI.I18n._("AddPartButton.Text");

            this.formatIndexLabel.Text = OPI.I18n._("lblIndexFormat.Text");

            this.validateButton.Text = OPI.I18n._("btnValider.Text");

            this.cancelButton.Text = OPI.I18n._("btnCancel.Text");
        }

        /// <summary>
        /// Handles the Scroll event of the panel1 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.ScrollEventArgs"/> instance containing the event data.</param>
        private void panel1_Scroll(object sender, ScrollEventArgs e)
        {
            // Resets the auto-scroll margin and repaints the form after every scroll.
            panel1.SetAutoScrollMargin(0, 0);
            this.Invalidate();
        }

        /// <summary>
        /// Handles the ControlRemoved event of the panel1 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.ControlEventArgs"/> instance containing the event data.</param>
        private void panel1_ControlRemoved(object sender, ControlEventArgs e)
        {
            // Moves focus to the panel after an element is removed from it.
            panel1.Focus();
        }

        /// <summary>
        /// Handles the Click event of the AddPartButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void AddPartButton_Click(object sender, EventArgs e)
        {
            bool lastControlIsFilled = false;
            // Number of elements already added; the last one is at zaza - 1.
            int zaza = controlIndexParts.Count;
            if (IndexName.Text != "")
            {
                // Adding is refused when FindedIndex reports the name as an existing index,
                // passing the position of the index being edited.
                if (!uctIndex.FindedIndex(IndexName.Text, uctIndex.indiceControlIndexFormat))
                {
                    // The first element needs no check; after that, a part needs a non-empty type
                    // and a separator needs non-empty text.
                    if (zaza == 0)
                    {
                        lastControlIsFilled = true;
                    }
                    else
                    {
                        if (controlIndexParts[zaza - 1] is uctPartOfIndex)
                        {
                            if(((uctPartOfIndex)controlIndexParts[zaza - 1]).partType.Text != "")
                            {
                                lastControlIsFilled = true;
                            }
                        }
                        else
                        {
                            if (((uctIndexSeparator)controlIndexParts[zaza - 1]).separator.Text != "")
                            {
                                lastControlIsFilled = true;
                            }  
                        }
                    }

                    if (lastControlIsFilled)
                    {
                        // The scroll is reset to the top so the location computed below is
                        // measured from the top of the panel content, not from the scrolled view.
                        panel1.VerticalScroll.Value = 0;
                        //On demande le type de partie de l'Index
                        choiceForm = new frmChoicePartOfIndex();
                        choiceForm.ShowDialog();
                        // Any value other than "Partie" or "Séparateur", such as the dialog closed
                        // without a choice, adds nothing.
                        switch (frmEditIndex.formatValue)
                        {
                            //"Partie d'index"
                            case "Partie":
                                controlPartOfIndex = new uctPartOfIndex();

                                panel1.Controls.Add(controlPartOfIndex);
                                controlIndexParts.Add(controlPartOfIndex);

                                // Stacks elements downward: with pasVertical 50, the first element
                                // goes at y 30, the second at 80 and the third at 130, all at x
                                // 103. The element's rank is its zero-based position in
                                // controlIndexParts.
                                i = controlIndexParts.Count;
                                controlPartOfIndex.rangOfPart = i - 1;
                                //On positionne la partie de l'index dans la fenêtre
                                controlPartOfIndex.Location = new
                                System.Drawing.Point(pasHorizontal, i * pasVertical - 20);

                                break;

                            //"Séparateur"
                            case "Séparateur":
                                controlIndexSeparator = new uctIndexSeparator();

                                panel1.Controls.Add(controlIndexSeparator);
                                controlIndexParts.Add(controlIndexSeparator);

                                i = controlIndexParts.Count;
                                controlIndexSeparator.rangOfSeparator = i - 1;
                                //On positionne le séparateur dans la fenêtre
                                controlIndexSeparator.Location = new
                                System.Drawing.Point(pasHorizontal, i * pasVertical - 20);

                                break;
                        }
                        frmEditIndex.formatValue = "";
                    }
                    else//La dernière partie du format n'est pas renseignée
                    {
                        System.Windows.Forms.MessageBox.Show(OPI.I18n._("frmEditIndex.msg.LastFieldAbsent"), OPI.I18n._("Information"),
                   MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }

                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(OPI.I18n._("frmEditIndex.msg.ExistantIndexName"), OPI.I18n._("Information"),
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            else
            {
                System.Windows.Forms.MessageBox.Show(OPI.I18n._("frmEditIndex.msg.IndexNameAbsent"), OPI.I18n._("Information"),
                MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Handles the Click event of the validateButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void validateButton_Click(object sender, EventArgs e)
        {
            bool result = true;
            int i = 0;

            // Stops at the first incomplete element. A part needs a type and a non-zero length; a
            // separator needs text.
            while ((result == true) && (i < controlIndexParts.Count))
            {
                if (controlIndexParts[i] is uctPartOfIndex)
                {
                    if (((uctPartOfIndex)controlIndexParts[i]).partType.Text == "" ||
                        ((uctPartOfIndex)controlIndexParts[i]).ParLength.Value.ToString() == "" ||
                         ((uctPartOfIndex)controlIndexParts[i]).ParLength.Value == 0)
                    {
                        result = false;
                    }
                }
                else
                {
                    if (((uctIndexSeparator)controlIndexParts[i]).separator.Text == "")
                    {
                        result = false;
                    }
                }
                i++;
            }

            // An empty list or a blank name also fails, even when every element is complete.
            if ((controlIndexParts.Count == 0) ||
                 (IndexName.Text == ""))
            {
                result = false;
            }


            if (result)
            {
                // For a new index, Indice is the list count taken before Add, so it equals the new
                // entry's position in IndexViewList.
                int IndexViewListCount = uctIndex.IndexViewList.Count;
                uctIndexFormat uctIF = new uctIndexFormat();
                // -1 means a new index; any other value is the position of the entry to replace.
                if (uctIndex.indiceControlIndexFormat == -1)//Il s'agit d'une création
                {
                    uctIF = new uctIndexFormat();

                    uctIF.indexName.Text = IndexName.Text;
                    uctIF.indexFormat.Text = formatIndex.Text;
                    // The index keeps a reference to the current static parts list, not a copy of
                    // its controls.
                    uctIF.ListOfParts = controlIndexParts;
                    uctIF.Indice = IndexViewListCount;
                    uctIF.TypeIndex = TheIndexTypes.Formated;
                    uctIF.MandatoryField = _mandatoryField;
                    uctIF.pictureBoxTypeIndex.Image = OBSPluginProcessingIndexManagerPro.GetIndexImageByType(TheIndexTypes.Text.ToString().ToUpper());
                    uctIndex.IndexViewList.Add(uctIF);
                }
                else//Sinon on modifie uctIF
                {
                    uctIF = new uctIndexFormat();

                    uctIF.indexName.Text = IndexName.Text;
                    uctIF.indexFormat.Text = formatIndex.Text;
                    uctIF.ListOfParts = controlIndexParts;
                    uctIF.Indice = uctIndex.indiceControlIndexFormat;
                    uctIF.TypeIndex = TheIndexTypes.Formated;
                    uctIF.MandatoryField = _mandatoryField;
                    uctIF.pictureBoxTypeIndex.Image = OBSPluginProcessingIndexManagerPro.GetIndexImageByType(TheIndexTypes.Text.ToString().ToUpper());
                   uctIndex.IndexViewList[uctIndex.indiceControlIndexFormat] = uctIF;
                }


                // Resetting to -1 makes the next dialog start in creation mode unless a caller
                // sets a position again.
                uctIndex.indiceControlIndexFormat = -1;


                if (controlIndex != null)
                {
                    controlIndex.UpdateControl();
                }


                Close();
            }
            else
            {
                // An empty list gets its own message; every other failure, including a blank name,
                // gets the fill-all-fields message.
                if (controlIndexParts.Count == 0)
                {
                    System.Windows.Forms.MessageBox.Show(OPI.I18n._("frmEditIndex.msg.IndexFieldAbsent"), OPI.I18n._("Information"),
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(OPI.I18n._("frmEditIndex.msg.FillAllField"), OPI.I18n._("Information"),
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        #region Gestion affichage souris

        private void AddPartButton_MouseHover(object sender, EventArgs e)
        {
            // Each hover and leave loads a fresh image from disk to swap the button between its
            // normal and hover look.
            this.AddPartButton.BackgroundImage = Image.FromFile(OBSConst.btnNewBackgroundImageMouseHover);
        }

        private void cancelButton_MouseHover(object sender, EventArgs e)
        {
            this.cancelButton.BackgroundImage = Image.FromFile(OBSConst.btnCancelBackgroundImageMouseHover);
        }

        private void cancelButton_MouseLeave(object sender, EventArgs e)
        {
            this.cancelButton.BackgroundImage = Image.FromFile(OBSConst.btnCancelBackgroundImage);
        }

        private void validateButton_MouseHover(object sender, EventArgs e)
        {
            this.validateButton.BackgroundImage = Image.FromFile(OBSConst.btnOKBackgroundImageMouseHover);
        }

        private void AddPartButton_MouseLeave(object sender, EventArgs e)
        {
            this.AddPartButton.BackgroundImage = Image.FromFile(OBSConst.btnNewBackgroundImage);
        }

        private void validateButton_MouseLeave(object sender, EventArgs e)
        {
            this.validateButton.BackgroundImage = Image.FromFile(OBSConst.btnOKBackgroundImage);
        }

        #endregion
        

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Designer Generated Code
        private IContainer components;
                
        private System.Windows.Forms.GroupBox AddIndexGroupBox;
        public System.Windows.Forms.TextBox IndexName;
        private System.Windows.Forms.Label IndexNameLabel;
        private System.Windows.Forms.Button AddPartButton;
        private System.Windows.Forms.Button validateButton;
        private System.Windows.Forms.Label formatIndexLabel;
        /// <summary>
        /// Static, so it is reachable without an instance and shared by all; InitializeComponent
        /// replaces it with a new panel each time a form is built.
        /// </summary>
        public static System.Windows.Forms.Panel panel1;
        private Button cancelButton;
        /// <summary>
        /// Read-only static text box whose text becomes the stored index format on validation; it
        /// is also replaced by each InitializeComponent.
        /// </summary>
        public static TextBox formatIndex;
        private ToolTip toolTip1;
        #endregion


        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmEditIndex));
            this.AddIndexGroupBox = new System.Windows.Forms.GroupBox();
            this.cancelButton = new System.Windows.Forms.Button();
            frmEditIndex.formatIndex = new System.Windows.Forms.TextBox();
            this.formatIndexLabel = new System.Windows.Forms.Label();
            this.validateButton = new System.Windows.Forms.Button();
            frmEditIndex.panel1 = new System.Windows.Forms.Panel();
            this.AddPartButton = new System.Windows.Forms.Button();
            this.IndexName = new System.Windows.Forms.TextBox();
            this.IndexNameLabel = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.AddIndexGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // AddIndexGroupBox
            // 
            this.AddIndexGroupBox.AccessibleDescription = null;
            this.AddIndexGroupBox.AccessibleName = null;
            resources.ApplyResources(this.AddIndexGroupBox, "AddIndexGroupBox");
            this.AddIndexGroupBox.BackColor = System.Drawing.Color.White;
            this.AddIndexGroupBox.BackgroundImage = null;
            this.AddIndexGroupBox.Controls.Add(this.cancelButton);
            this.AddIndexGroupBox.Controls.Add(frmEditIndex.formatIndex);
            this.AddIndexGroupBox.Controls.Add(this.formatIndexLabel);
            this.AddIndexGroupBox.Controls.Add(this.validateButton);
            this.AddIndexGroupBox.Controls.Add(frmEditIndex.panel1);
            this.AddIndexGroupBox.Controls.Add(this.AddPartButton);
            this.AddIndexGroupBox.Controls.Add(this.IndexName);
            this.AddIndexGroupBox.Controls.Add(this.IndexNameLabel);
            this.AddIndexGroupBox.ForeColor = System.Drawing.Color.Orange;
            this.AddIndexGroupBox.Name = "AddIndexGroupBox";
            this.AddIndexGroupBox.TabStop = false;
            this.toolTip1.SetToolTip(this.AddIndexGroupBox, resources.GetString("AddIndexGroupBox.ToolTip"));
            // 
            // cancelButton
            // 
            this.cancelButton.AccessibleDescription = null;
            this.cancelButton.AccessibleName = null;
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.BackColor = System.Drawing.Color.White;
            this.cancelButton.BackgroundImage = Resources.btn_vista_cancel_Off_130_30;
            this.cancelButton.FlatAppearance.BorderSize = 0;
            this.cancelButton.ForeColor = System.Drawing.Color.White;
            this.cancelButton.Name = "cancelButton";
            this.toolTip1.SetToolTip(this.cancelButton, resources.GetString("cancelButton.ToolTip"));
            this.cancelButton.UseVisualStyleBackColor = false;
            this.cancelButton.MouseLeave += new System.EventHandler(this.cancelButton_MouseLeave);
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            this.cancelButton.MouseHover += new System.EventHandler(this.cancelButton_MouseHover);
            // 
            // formatIndex
            // 
            frmEditIndex.formatIndex.AccessibleDescription = null;
            frmEditIndex.formatIndex.AccessibleName = null;
            resources.ApplyResources(frmEditIndex.formatIndex, "formatIndex");
            frmEditIndex.formatIndex.BackColor = System.Drawing.Color.White;
            frmEditIndex.formatIndex.BackgroundImage = null;
            frmEditIndex.formatIndex.BorderStyle = System.Windows.Forms.BorderStyle.None;
            frmEditIndex.formatIndex.Font = null;
            frmEditIndex.formatIndex.Name = "formatIndex";
            frmEditIndex.formatIndex.ReadOnly = true;
            this.toolTip1.SetToolTip(frmEditIndex.formatIndex, resources.GetString("formatIndex.ToolTip"));
            // 
            // formatIndexLabel
            // 
            this.formatIndexLabel.AccessibleDescription = null;
            this.formatIndexLabel.AccessibleName = null;
            resources.ApplyResources(this.formatIndexLabel, "formatIndexLabel");
            this.formatIndexLabel.ForeColor = System.Drawing.Color.Black;
            this.formatIndexLabel.Name = "formatIndexLabel";
            this.toolTip1.SetToolTip(this.formatIndexLabel, resources.GetString("formatIndexLabel.ToolTip"));
            // 
            // validateButton
            // 
            this.validateButton.AccessibleDescription = null;
            this.validateButton.AccessibleName = null;
            resources.ApplyResources(this.validateButton, "validateButton");
            this.validateButton.BackColor = System.Drawing.Color.White;
            this.validateButton.BackgroundImage = Resources.btn_vista_ok_Off_130_30;
            this.validateButton.FlatAppearance.BorderSize = 0;
            this.validateButton.ForeColor = System.Drawing.Color.White;
            this.validateButton.Name = "validateButton";
            this.toolTip1.SetToolTip(this.validateButton, resources.GetString("validateButton.ToolTip"));
            this.validateButton.UseVisualStyleBackColor = false;
            this.validateButton.MouseLeave += new System.EventHandler(this.validateButton_MouseLeave);
            this.validateButton.Click += new System.EventHandler(this.validateButton_Click);
            this.validateButton.MouseHover += new System.EventHandler(this.validateButton_MouseHover);
            // 
            // panel1
            // 
            frmEditIndex.panel1.AccessibleDescription = null;
            frmEditIndex.panel1.AccessibleName = null;
            resources.ApplyResources(frmEditIndex.panel1, "panel1");
            frmEditIndex.panel1.BackgroundImage = null;
            frmEditIndex.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            frmEditIndex.panel1.Font = null;
            frmEditIndex.panel1.Name = "panel1";
            this.toolTip1.SetToolTip(frmEditIndex.panel1, resources.GetString("panel1.ToolTip"));
            // 
            // AddPartButton
            // 
            this.AddPartButton.AccessibleDescription = null;
            this.AddPartButton.AccessibleName = null;
            resources.ApplyResources(this.AddPartButton, "AddPartButton");
            this.AddPartButton.BackColor = System.Drawing.Color.White;
            this.AddPartButton.BackgroundImage = Resources.btn_vista_new_Off_130_30;
            this.AddPartButton.FlatAppearance.BorderSize = 0;
            this.AddPartButton.ForeColor = System.Drawing.Color.White;
            this.AddPartButton.Name = "AddPartButton";
            this.toolTip1.SetToolTip(this.AddPartButton, resources.GetString("AddPartButton.ToolTip"));
            this.AddPartButton.UseVisualStyleBackColor = false;
            this.AddPartButton.MouseLeave += new System.EventHandler(this.AddPartButton_MouseLeave);
            this.AddPartButton.Click += new System.EventHandler(this.AddPartButton_Click);
            this.AddPartButton.MouseHover += new System.EventHandler(this.AddPartButton_MouseHover);
            // 
            // IndexName
            // 
            this.IndexName.AccessibleDescription = null;
            this.IndexName.AccessibleName = null;
            resources.ApplyResources(this.IndexName, "IndexName");
            this.IndexName.BackgroundImage = null;
            this.IndexName.Font = null;
            this.IndexName.Name = "IndexName";
            this.toolTip1.SetToolTip(this.IndexName, resources.GetString("IndexName.ToolTip"));
            // 
            // IndexNameLabel
            // 
            this.IndexNameLabel.AccessibleDescription = null;
            this.IndexNameLabel.AccessibleName = null;
            resources.ApplyResources(this.IndexNameLabel, "IndexNameLabel");
            this.IndexNameLabel.ForeColor = System.Drawing.Color.Black;
            this.IndexNameLabel.Name = "IndexNameLabel";
            this.toolTip1.SetToolTip(this.IndexNameLabel, resources.GetString("IndexNameLabel.ToolTip"));
            // 
            // frmEditIndex
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.Icon = new System.Drawing.Icon(DRADEZA.OBSConst.ProductIco);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.AddIndexGroupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmEditIndex";
            this.ShowInTaskbar = false;
            this.toolTip1.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.AddIndexGroupBox.ResumeLayout(false);
            this.AddIndexGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
