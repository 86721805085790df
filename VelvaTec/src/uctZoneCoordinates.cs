/*
 * A user control for one row: a rank label and four label and number-box pairs placed 100 pixels
 * apart. X, Y, Largeur and Hauteur read and write the boxes as whole numbers. Every setter clamps
 * to the box's range, so saved values outside it never throw. Traduction must be called to give
 * the rank and the width and height labels their translated text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using OPI;

namespace VelvaTec
{
    /// <summary>
    /// One barcode search zone of the settings form: its rank and the four values X, Y, width
    /// (Largeur) and height (Hauteur), in millimetres, that BarcodeSplitter reads back from the
    /// config keys X1..4, Y1..4, L1..4 and H1..4.
    /// </summary>
    public class uctZoneCoordinates : UserControl
    {
        private readonly Label lblRank = new Label();
        private readonly Label lblX = new Label();
        private readonly Label lblY = new Label();
        private readonly Label lblLargeur = new Label();
        private readonly Label lblHauteur = new Label();
        private readonly NumericUpDown numX = new NumericUpDown();
        private readonly NumericUpDown numY = new NumericUpDown();
        private readonly NumericUpDown numLargeur = new NumericUpDown();
        private readonly NumericUpDown numHauteur = new NumericUpDown();
        private string _rank = string.Empty;

        public uctZoneCoordinates()
        {
            SuspendLayout();
            Size = new Size(470, 30);
            lblRank.AutoSize = true;
            lblRank.Location = new Point(3, 7);
            Controls.Add(lblRank);
            int x = 70;
            foreach (var pair in new[] { Tuple.Create(lblX, numX), Tuple.Create(lblY, numY), Tuple.Create(lblLargeur, numLargeur), Tuple.Create(lblHauteur, numHauteur) })
            {
                pair.Item1.AutoSize = true;
                pair.Item1.Location = new Point(x, 7);
                pair.Item2.Location = new Point(x + 40, 4);
                pair.Item2.Size = new Size(55, 20);
                // Only Maximum is changed; Minimum stays at the NumericUpDown default of 0.
                pair.Item2.Maximum = 10000;
                Controls.Add(pair.Item1);
                Controls.Add(pair.Item2);
                x += 100;
            }
            lblX.Text = "X";
            lblY.Text = "Y";
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>The zone's number, shown before its values ("Zone 1").</summary>
        public string Rank
        {
            get { return _rank; }
            set
            {
                _rank = value ?? string.Empty;
                // Falls back to "Zone" when the translation gives null, so a Rank of "2" shows
                // "Zone 2" in that case.
                lblRank.Text = (I18n._("uctZoneCoordinates.Zone") ?? "Zone") + " " + _rank;
            }
        }

        public int X
        {
            get { return (int)numX.Value; }
            set { numX.Value = Clamp(numX, value); }
        }

        public int Y
        {
            get { return (int)numY.Value; }
            set { numY.Value = Clamp(numY, value); }
        }

        public int Largeur
        {
            get { return (int)numLargeur.Value; }
            set { numLargeur.Value = Clamp(numLargeur, value); }
        }

        public int Hauteur
        {
            get { return (int)numHauteur.Value; }
            set { numHauteur.Value = Clamp(numHauteur, value); }
        }

        private static decimal Clamp(NumericUpDown box, int value)
        {
            // With the range 0 to 10000, -5 becomes 0 and 20000 becomes 10000.
            return Math.Max(box.Minimum, Math.Min(box.Maximum, value));
        }

        public void Traduction()
        {
            // Setting Rank again rebuilds its label in the current language.
            Rank = _rank;
            lblLargeur.Text = I18n._("uctZoneCoordinates.Largeur");
            lblHauteur.Text = I18n._("uctZoneCoordinates.Hauteur");
        }
    }
}
