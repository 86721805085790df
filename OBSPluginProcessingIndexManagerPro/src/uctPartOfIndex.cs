/*
 * Shows one part of a custom index format, a type and a length, and keeps its code in
 * frmEditIndex's static indexParts list at position rangOfPart. Each type or length change writes
 * that entry as a one-letter code followed by the length in parentheses. It then rebuilds
 * frmEditIndex.formatIndex by concatenating every entry of indexParts in order. Deleting a part
 * removes it from controlIndexParts, panel1 and indexParts, then repositions and renumbers the
 * remaining controls so each rank matches its new position.
 */
using DRADEZA;
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using OPI;

namespace OBSPluginProcessingIndexManagerPro
{
    /// <summary>
    /// Cette classe permet de gérer les controles d'éléments de formats personnalisés.
    /// </summary>
    public partial class uctPartOfIndex : UserControl
    {
        //FIGU100.74-021 : espacement entre les différents contrôles horizontaux et verticaux.
        private int _pasHorizontal = 103;
        /// <summary>
        /// With _pasHorizontal as the fixed X, rows are placed at Y = (position + 1) * 50 - 20, so
        /// positions 0, 1 and 2 land at 30, 80 and 130.
        /// </summary>
        private int _pasVertical = 50;

        /// <summary>
        /// Le constructeur de la classe uctPartOfIndex.
        /// </summary>
        public uctPartOfIndex()
        {
            InitializeComponent();
            // Both events share one handler, so typing a value rewrites the length as well as
            // using the arrows.
            ParLength.ValueChanged += ParLength_ValueChanged;
            ParLength.TextChanged += ParLength_ValueChanged;

            //Traduire
            Traduction();

            // CustomUI
            CustomUI();
        }

        //Custom UI
        private void CustomUI()
        {
            button2.Image = System.Drawing.Image.FromFile(OBSConst.labelDeleteWFBackgroundImage);
        }

        //Traduction des Messages et des Bouttons
        private void Traduction()
        {
            try
            {
                // Any I18n failure is ignored silently and the designer text stays.
                this.typeLabel1.Text = OPI.I18n._("typeLabel1.Text"); //Type
                this.lengthLabel1.Text = OPI.I18n._("lengthLabel1.Text");  //Length

                // The items are rebuilt from the same three keys that
                // partType_SelectedIndexChanged compares against, so the chosen text maps to a
                // code in any language.
                this.partType.Items.Clear();
                this.partType.Items.Add(OPI.I18n._("ControlPartOfIndex.msg.text"));
                this.partType.Items.Add(OPI.I18n._("ControlPartOfIndex.msg.number"));
                this.partType.Items.Add(OPI.I18n._("ControlPartOfIndex.msg.numberandtext"));
            }
            catch
            {
 
            }
        }

        private void partType_SelectedIndexChanged(object sender, EventArgs e)
        {
            frmEditIndex.partOfIndex += this.partType.Text;
            // Pads indexParts with empty entries up to rangOfPart so the slot can be written. With
            // rangOfPart 2 and one entry, one "" is added, and the code below is then appended at
            // index 2.
            while (frmEditIndex.indexParts.Count < this.rangOfPart)
                frmEditIndex.indexParts.Add("");

            //FIGU100.74-051
            if (partType.Text == OPI.I18n._("ControlPartOfIndex.msg.text"))//Alpha
            {
                ParLength.ReadOnly = false;
                if (this.rangOfPart < frmEditIndex.indexParts.Count)
                {
                    frmEditIndex.indexParts[this.rangOfPart] = "A";
                }
                else
                {
                    frmEditIndex.indexParts.Add("A");
                }
            }
            if (partType.Text == OPI.I18n._("ControlPartOfIndex.msg.number"))//Numérique
            {
                ParLength.ReadOnly = false;
                if (this.rangOfPart < frmEditIndex.indexParts.Count)
                {
                    frmEditIndex.indexParts[this.rangOfPart] = "N";
                }
                else
                {
                    frmEditIndex.indexParts.Add("N");
                }
            }
            if (partType.Text == OPI.I18n._("ControlPartOfIndex.msg.numberandtext"))//Alphanumérique
            {
                ParLength.ReadOnly = false;
                if (this.rangOfPart < frmEditIndex.indexParts.Count)
                {
                    frmEditIndex.indexParts[this.rangOfPart] = "T";
                }
                else
                {
                    frmEditIndex.indexParts.Add("T");
                }
            }
          
            // The length is appended in parentheses to the entry at rangOfPart, e.g. "A" with
            // length 5 becomes "A(5)". If the text matches none of the three labels, the suffix
            // goes onto whatever entry already sits there.
            if (this.rangOfPart < frmEditIndex.indexParts.Count) //FIGU100.74-051
                  frmEditIndex.indexParts[this.rangOfPart] += "(" + this.ParLength.Value + ")";

            //FIGU100.74.095 - prise en compte des format désignés en décimal.
            frmEditIndex.formatIndex.Text = "";
            // formatIndex is rebuilt from every entry in order, e.g. ["N(3)", "A(5)"] gives
            // "N(3)A(5)".
            foreach (string str in frmEditIndex.indexParts)
            {
                frmEditIndex.formatIndex.Text += str;
            }

        }

        /// <summary>
        /// FIGU100.74-051 : permet de supprimer le controle dont le nom a été cliqué
        /// </summary>
        private void btnDelete1_Click(object sender, EventArgs e)
        {
            // The designer also wires this handler to button2's click.
            frmEditIndex.controlIndexParts.Remove(this);
            frmEditIndex.panel1.Controls.Remove(this);
            // Suppression du format
            try
            {
                // An out-of-range rangOfPart makes RemoveAt throw, and the empty catch then skips
                // the format rebuild too.
                frmEditIndex.indexParts.RemoveAt(this.rangOfPart);

                //FIGU100.74.095 - prise en compte des format désignés en décimal.
                frmEditIndex.formatIndex.Text = "";
                foreach (string str in frmEditIndex.indexParts)
                {
                    frmEditIndex.formatIndex.Text += str;
                }
            }
            catch { }

            // Walks panel1.Controls by the count of controlIndexParts, relying on both holding the
            // same controls in the same order. Each control gets a new Y and its rank is set to
            // its position. After position 1 of three is removed, the old position 2 moves to Y 80
            // and becomes rank 1, matching the shifted indexParts.
            for (int cpt = 0; cpt < frmEditIndex.controlIndexParts.Count; cpt++)
            {
                frmEditIndex.panel1.Controls[cpt].Location = new System.Drawing.Point(_pasHorizontal, (cpt + 1) * _pasVertical - 20);
                //FIGU100.74-040 : Mettre à jour le rangOfPart s'il s'agit d'une Part, sinon le rangOfSeparator s'il s'agit d'un Séparator
                if (frmEditIndex.panel1.Controls[cpt] is uctPartOfIndex)
                {
                    (frmEditIndex.panel1.Controls[cpt] as uctPartOfIndex).rangOfPart = cpt;
                }
                if (frmEditIndex.panel1.Controls[cpt] is uctIndexSeparator)
                {
                    (frmEditIndex.panel1.Controls[cpt] as uctIndexSeparator).rangOfSeparator = cpt;
                }
            }
        }

        // Un changement de la lenght d'un PartOfIndex
        private void ParLength_ValueChanged(object sender, EventArgs e)
        {
            // FIGU100.74-042, FIGU100.74-051
            try
            {
                if (frmEditIndex.indexParts != null)
                {
                    if (frmEditIndex.indexParts.Count > 0)
                    {
                        // Keeps the first letter of the entry, its type code, and rewrites the
                        // length, so "N(3)" set to 7 becomes "N(7)". An empty entry or a
                        // rangOfPart past the end throws, and the error is logged.
                        frmEditIndex.indexParts[this.rangOfPart] = frmEditIndex.indexParts[this.rangOfPart][0].ToString() + "(" + this.ParLength.Value + ")";//FIGU100.74-051
                                                                                                                                                               //FIGU100.74.095 - prise en compte des format désignés en décimal.
                        frmEditIndex.formatIndex.Text = "";
                        foreach (string str in frmEditIndex.indexParts)
                        {
                            frmEditIndex.formatIndex.Text += str;
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }
        
        /// <summary>
        /// la propriété ParLength pour la gestion de le controle ParLength
        /// </summary>
        public NumericUpDown ParLength { get => this.parLength; set => this.parLength = value; }

        private void button2_MouseHover(object sender, EventArgs e)
        {
            // Hover and leave swap the delete image, with no try around Image.FromFile.
            button2.Image = System.Drawing.Image.FromFile(OBSConst.labelDeleteWFBackgroundImageMouseHover);
        }

        private void button2_MouseLeave(object sender, EventArgs e)
        {
            button2.Image = System.Drawing.Image.FromFile(OBSConst.labelDeleteWFBackgroundImage);
        }
    }
}
