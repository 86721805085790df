using OPI;
using SolleLor.WIZARD.Common.Core;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace SolleLor.WIZARD.Common.UI
{
    /// <summary>
    /// Raised by a wizard page when its Back (buttonB) or Next (buttonN) button is clicked: sender
    /// is the button, wizardConfig carries the page's name in ActualStep and the values typed so
    /// far. FrmMain chooses the next page from both.
    /// </summary>
    public delegate void InnerButtonClickHandler(object sender, EventArgs e, WizardConfig wizardConfig);

    /// <summary>
    /// Page of the Scan4U and ZalriRoToCloud wizards: a title, a short text, the page's fields, a
    /// line for the reason Next is refused, and the Back and Next buttons. Next keeps the fields'
    /// values, checks them (a required value left empty refuses it), applies them where the
    /// workflow is built from, then raises InnerButtonClick. Back keeps the values and raises
    /// InnerButtonClick without checking them. The texts are I18n ids named after the page.
    /// </summary>
    public class uctWizardPage : UserControl
    {
        public event InnerButtonClickHandler InnerButtonClick;

        protected WizardConfig wizardConfig;
        protected readonly string stepName;
        protected Label lblTitle;
        protected Label lblInformation;
        protected Label lblError;
        protected TableLayoutPanel tableLayoutFields;
        protected Button buttonB;
        protected Button buttonN;
        private TableLayoutPanel tableLayoutGlobal;
        private FlowLayoutPanel flowLayoutButtons;
        /// <summary>Controls whose value is kept in wizardConfig.Values, by key.</summary>
        private readonly Dictionary<string, Control> keptControls = new Dictionary<string, Control>();

        public Button ButtonBack { get { return buttonB; } }
        public Button ButtonNext { get { return buttonN; } }
        public WizardConfig WizardConfig { get { return wizardConfig; } }
        /// <summary>Why Next was refused, empty when it was not.</summary>
        public string ErrorText { get { return lblError.Text; } }

        /// <summary>
        /// Builds the page of the step stepName ("Step2", "ZalriRoToCloudStep1"...). The page's
        /// texts are the I18n ids "&lt;class name&gt;.Title" and "&lt;class name&gt;.Information".
        /// </summary>
        protected uctWizardPage(WizardConfig wizardConfig, string stepName, bool withBack)
        {
            this.wizardConfig = wizardConfig ?? new WizardConfig(stepName);
            this.stepName = stepName;
            InitializeComponent(withBack);
            try
            {
                lblTitle.Text = I18n._(GetType().Name + ".Title");
                lblInformation.Text = I18n._(GetType().Name + ".Information");
                buttonB.Text = I18n._("btnBack.Text");
                buttonN.Text = I18n._("btnNext.Text");
            }
            catch (Exception ex) { LogFileManager.Error("", GetType(), ex); }
        }

        private void InitializeComponent(bool withBack)
        {
            SuspendLayout();
            lblTitle = new Label { Name = "lblTitle", AutoSize = true, Dock = DockStyle.Fill, Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Bold), ForeColor = Color.FromArgb(64, 64, 64), Margin = new Padding(3, 10, 3, 10) };
            lblInformation = new Label { Name = "lblInformation", AutoSize = true, Dock = DockStyle.Fill, Font = new Font("Microsoft Sans Serif", 10F), Margin = new Padding(3, 0, 3, 15) };
            tableLayoutFields = new TableLayoutPanel { Name = "tableLayoutFields", Dock = DockStyle.Fill, ColumnCount = 2, AutoScroll = true };
            tableLayoutFields.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            tableLayoutFields.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            lblError = new Label { Name = "lblError", AutoSize = true, Dock = DockStyle.Fill, ForeColor = Color.Red, Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold) };
            buttonN = new Button { Name = "buttonN", Size = new Size(130, 30), BackColor = Color.YellowGreen, ForeColor = Color.White, Cursor = Cursors.Hand, UseVisualStyleBackColor = false };
            buttonB = new Button { Name = "buttonB", Size = new Size(130, 30), BackColor = Color.Orange, ForeColor = Color.White, Cursor = Cursors.Hand, UseVisualStyleBackColor = false, Visible = withBack };
            buttonN.Click += buttonN_Click;
            buttonB.Click += buttonB_Click;
            flowLayoutButtons = new FlowLayoutPanel { Name = "flowLayoutButtons", Dock = DockStyle.Fill, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            flowLayoutButtons.Controls.Add(buttonN);
            flowLayoutButtons.Controls.Add(buttonB);

            tableLayoutGlobal = new TableLayoutPanel { Name = "tableLayoutGlobal", Dock = DockStyle.Fill, ColumnCount = 1, RowCount = 5, Padding = new Padding(20) };
            tableLayoutGlobal.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutGlobal.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            tableLayoutGlobal.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            tableLayoutGlobal.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutGlobal.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            tableLayoutGlobal.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            tableLayoutGlobal.Controls.Add(lblTitle, 0, 0);
            tableLayoutGlobal.Controls.Add(lblInformation, 0, 1);
            tableLayoutGlobal.Controls.Add(tableLayoutFields, 0, 2);
            tableLayoutGlobal.Controls.Add(lblError, 0, 3);
            tableLayoutGlobal.Controls.Add(flowLayoutButtons, 0, 4);

            BackColor = Color.White;
            Name = GetType().Name;
            Size = new Size(800, 550);
            Controls.Add(tableLayoutGlobal);
            ResumeLayout(false);
        }

        #region Fields

        /// <summary>
        /// Adds a row: the label (I18n id "&lt;class name&gt;.&lt;name&gt;") and the control, named name.
        /// The control's value is kept in wizardConfig.Values under "&lt;class name&gt;.&lt;name&gt;", and
        /// shown again from there when the page is built anew.
        /// </summary>
        protected T AddField<T>(string name, T control, bool withLabel = true, bool keep = true) where T : Control
        {
            control.Name = name;
            int row = tableLayoutFields.RowCount;
            tableLayoutFields.RowCount = row + 1;
            tableLayoutFields.RowStyles.Add(new RowStyle(control is TextBox textBox && textBox.Multiline ? SizeType.Percent : SizeType.AutoSize, 100F));
            if (withLabel)
            {
                Label label = new Label { Name = "lbl" + name, AutoSize = true, Anchor = AnchorStyles.Left | AnchorStyles.Top, Margin = new Padding(3, 6, 10, 3), Text = I18n._(GetType().Name + "." + name) };
                tableLayoutFields.Controls.Add(label, 0, row);
                tableLayoutFields.Controls.Add(control, 1, row);
            }
            else
            {
                tableLayoutFields.Controls.Add(control, 0, row);
                tableLayoutFields.SetColumnSpan(control, 2);
            }
            if (control is ButtonBase)
            {
                control.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            }
            else
            {
                control.Dock = DockStyle.Fill;
            }
            if (!keep)
            {
                return control;
            }
            string key = Key(name);
            keptControls[key] = control;
            string kept = wizardConfig.GetValue(key);
            if (kept != null)
            {
                SetValue(control, kept);
            }
            return control;
        }

        protected TextBox AddTextBox(string name, string defaultValue, bool multiline = false, bool password = false)
        {
            TextBox textBox = new TextBox { Text = defaultValue ?? string.Empty, Multiline = multiline, ScrollBars = multiline ? ScrollBars.Vertical : ScrollBars.None, AcceptsReturn = multiline };
            if (password)
            {
                textBox.UseSystemPasswordChar = true;
            }
            if (multiline)
            {
                textBox.MinimumSize = new Size(0, 150);
            }
            return AddField(name, textBox);
        }

        /// <summary>
        /// Adds a row showing a value (overview pages): the label and the value in bold, not kept.
        /// </summary>
        protected Label AddOverview(string name, string value)
        {
            return AddField(name, new Label { Text = value, AutoSize = true, Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold), Margin = new Padding(3, 6, 3, 6) }, true, false);
        }

        protected ComboBox AddComboBox(string name, string[] items, string defaultValue)
        {
            ComboBox comboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
            comboBox.Items.AddRange(items);
            comboBox.SelectedItem = defaultValue;
            if (comboBox.SelectedIndex < 0 && comboBox.Items.Count > 0)
            {
                comboBox.SelectedIndex = 0;
            }
            return AddField(name, comboBox);
        }

        /// <summary>
        /// Adds a row holding control alone (a button...), whose value is not kept.
        /// </summary>
        protected T AddControl<T>(T control) where T : Control
        {
            int row = tableLayoutFields.RowCount;
            tableLayoutFields.RowCount = row + 1;
            tableLayoutFields.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            tableLayoutFields.Controls.Add(control, 1, row);
            return control;
        }

        protected string Key(string name)
        {
            return GetType().Name + "." + name;
        }

        private static void SetValue(Control control, string value)
        {
            if (control is CheckBox)
            {
                ((CheckBox)control).Checked = bool.Parse(value);
            }
            else if (control is RadioButton)
            {
                ((RadioButton)control).Checked = bool.Parse(value);
            }
            else if (control is ComboBox)
            {
                ((ComboBox)control).SelectedItem = value;
            }
            else
            {
                control.Text = value;
            }
        }

        private static string GetValue(Control control)
        {
            if (control is CheckBox)
            {
                return ((CheckBox)control).Checked.ToString();
            }
            if (control is RadioButton)
            {
                return ((RadioButton)control).Checked.ToString();
            }
            if (control is ComboBox)
            {
                return Convert.ToString(((ComboBox)control).SelectedItem);
            }
            return control.Text;
        }

        /// <summary>
        /// The error text "a required value is empty", naming the field's label.
        /// </summary>
        protected string Required(string name)
        {
            return string.Format(I18n._("Wizard.RequiredValue"), I18n._(GetType().Name + "." + name));
        }

        #endregion

        #region Back and Next

        /// <summary>
        /// The reason Next is refused (a required value empty...), or null when the values are
        /// complete.
        /// </summary>
        protected virtual string CheckValues()
        {
            return null;
        }

        /// <summary>
        /// Puts the checked values where the workflow is built from. Returns the reason it could
        /// not, or null.
        /// </summary>
        protected virtual string ApplyValues()
        {
            return null;
        }

        /// <summary>
        /// Keeps the values typed on the page in wizardConfig.
        /// </summary>
        protected void KeepValues()
        {
            foreach (KeyValuePair<string, Control> kept in keptControls)
            {
                wizardConfig.SetValue(kept.Key, GetValue(kept.Value));
            }
        }

        /// <summary>
        /// Raises InnerButtonClick for the button clicked, with this page's step name.
        /// </summary>
        protected void RaiseInnerButtonClick(Button button, EventArgs e)
        {
            wizardConfig.ActualStep = stepName;
            if (InnerButtonClick != null)
            {
                InnerButtonClick(button, e, wizardConfig);
            }
        }

        private void buttonN_Click(object sender, EventArgs e)
        {
            try
            {
                lblError.Text = string.Empty;
                KeepValues();
                string error = CheckValues();
                if (string.IsNullOrEmpty(error))
                {
                    Cursor = Cursors.WaitCursor;
                    error = ApplyValues();
                    Cursor = Cursors.Default;
                }
                if (!string.IsNullOrEmpty(error))
                {
                    lblError.Text = error;
                    return;
                }
                Next(e);
            }
            catch (Exception ex)
            {
                Cursor = Cursors.Default;
                LogFileManager.Error("", GetType(), ex);
                lblError.Text = ex.Message;
            }
        }

        /// <summary>
        /// Goes on once the values are checked and applied; the finish pages first save the
        /// workflow.
        /// </summary>
        protected virtual void Next(EventArgs e)
        {
            RaiseInnerButtonClick(buttonN, e);
        }

        private void buttonB_Click(object sender, EventArgs e)
        {
            try
            {
                lblError.Text = string.Empty;
                KeepValues();
                RaiseInnerButtonClick(buttonB, e);
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        #endregion
    }
}
