/*
 * A tutorial box for the list manager: InitializeComponent builds the fixed French texts,
 * Traduction then swaps in translated title and button text, and closing by any path stores the
 * check box state in the preferences.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DRADEZA;
using OPI;

namespace OBSListeManager
{
    /// <summary>
    /// Tutorial of the list manager, shown when the list page opens while the preference
    /// PREF_OBS_LIST_Didacticiel_Show_At_Next_Start is false. Ticking "do not show again" sets
    /// the preference to true when the box closes, so the next opening skips it.
    /// </summary>
    public class frmDidacticiel : Form
    {
        private Label labelTitle;
        private Label labelText;
        public CheckBox checkBoxDontShowAgain;
        public Button btnClose;

        public frmDidacticiel()
        {
            InitializeComponent();
            // Runs after InitializeComponent because it overwrites texts on controls that must
            // already exist.
            Traduction();
        }

        private void Traduction()
        {
            try
            {
                string title = I18n._("menuActionsListes.Text");
                // An empty translation keeps the French default set in InitializeComponent.
                if (!string.IsNullOrEmpty(title))
                {
                    Text = title;
                }
                string close = I18n._("Fermer");
                if (!string.IsNullOrEmpty(close))
                {
                    btnClose.Text = close;
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            try
            {
                // Runs on every close, including Enter or Escape (both map to btnClose), and
                // writes "true" or "false" from the box state.
                PreferencesManager.SetAttributeValue(OBSConst.PREF_OBS_LIST_Didacticiel_Show_At_Next_Start, checkBoxDontShowAgain.Checked.ToString().ToLower(), true);
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
            base.OnFormClosed(e);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            labelTitle = new Label();
            labelText = new Label();
            checkBoxDontShowAgain = new CheckBox();
            btnClose = new Button();
            SuspendLayout();
            labelTitle.AutoSize = true;
            labelTitle.Font = new Font("Segoe UI", 11F, FontStyle.Bold);
            labelTitle.ForeColor = OBSConst.gbxForeColor;
            labelTitle.Location = new Point(12, 12);
            labelTitle.Name = "labelTitle";
            labelTitle.Text = "Gestionnaire de listes";
            labelText.Location = new Point(12, 40);
            labelText.Name = "labelText";
            labelText.Size = new Size(496, 230);
            labelText.Text =
                "Listes manuelles : faites un clic droit dans l'arbre pour ajouter une liste, ajouter ou modifier des éléments, " +
                "renommer ou supprimer une liste, importer une liste depuis un fichier CSV ou l'exporter. " +
                "Un élément peut porter une sous-liste : sélectionnez-le puis « Ajouter liste ».\r\n\r\n" +
                "Listes automatiques : choisissez le SGBD (MySQL ou SQL Server), le serveur, le port, la base, " +
                "l'utilisateur, le mot de passe et la requête SQL. « Exécuter » affiche le résultat ; la liste enregistrée " +
                "relance la requête à chaque utilisation.\r\n\r\n" +
                "Mode semi-automatique : le résultat de la requête est copié dans une liste manuelle.";
            checkBoxDontShowAgain.AutoSize = true;
            checkBoxDontShowAgain.Location = new Point(12, 282);
            checkBoxDontShowAgain.Name = "checkBoxDontShowAgain";
            checkBoxDontShowAgain.Text = "Ne plus afficher";
            btnClose.Location = new Point(408, 278);
            btnClose.Name = "btnClose";
            btnClose.Size = new Size(100, 28);
            btnClose.Text = "Fermer";
            btnClose.Click += btnClose_Click;
            AcceptButton = btnClose;
            CancelButton = btnClose;
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            ClientSize = new Size(520, 318);
            Controls.Add(labelTitle);
            Controls.Add(labelText);
            Controls.Add(checkBoxDontShowAgain);
            Controls.Add(btnClose);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmDidacticiel";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Listes";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
