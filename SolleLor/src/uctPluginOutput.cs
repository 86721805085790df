/*
 * User control that pairs a plugin's check box with a link label and a cross picture box. Checking
 * the box turns the link into a blue, underlined link and forces the control enabled; unchecking
 * restores plain black text. On EnabledChanged, the picture is shown if the control is enabled or
 * the box is checked, and hidden otherwise. The public properties expose the inner controls to the
 * hosting form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SolleLor
{
    public partial class uctPluginOutput : UserControl
    {
        public uctPluginOutput()
        {
            // Must run before the handlers are attached and the controls are touched, since it
            // creates the fields used below.
            InitializeComponent();

            this.checkBoxPluginOutput.CheckedChanged += new EventHandler(CheckBoxPluginOutput_CheckedChanged);
            this.EnabledChanged += new EventHandler(uctPluginOutput_EnabledChanged);

            this.PictureBoxPluginOutput.Visible = false;
            this.LinkLabelPluginOutPut.LinkColor = Color.Black;

            CustomUI();
        }

        private void CustomUI()
        {
            // Replaces the designer's embedded image with one loaded from the
            // lblCross16BackgroundImage path; if that file can't be loaded, Image.FromFile throws
            // and construction fails.
            pictureBoxPluginOutput.Image = Image.FromFile(DRADEZA.OBSConst.lblCross16BackgroundImage);
        }

        void uctPluginOutput_EnabledChanged(object sender, EventArgs e)
        {
            try
            {
                // Visible = Enabled OR Checked: disabled and unchecked hides the cross, while
                // disabled but checked still shows it.
                PictureBoxPluginOutput.Visible = this.Enabled || checkBoxPluginOutput.Checked;
            }
            catch (Exception exp)
            {
                OPI.LogFileManager.Error("uctPluginOutput_EnabledChanged", this.GetType(), exp);
            }
        }

        private void CheckBoxPluginOutput_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (checkBoxPluginOutput.Checked)
                {
                    linkLabelPluginOutPut.LinkColor = Color.Blue;
                    LinkLabelPluginOutPut.LinkBehavior = LinkBehavior.SystemDefault;
                    LinkLabelPluginOutPut.ActiveLinkColor = Color.Red;
                    // Setting Enabled to true raises EnabledChanged if the control was disabled,
                    // which then shows the picture box; unchecking leaves Enabled as it is.
                    this.Enabled = true;
                }
                else
                {
                    LinkLabelPluginOutPut.LinkColor = Color.Black;
                    LinkLabelPluginOutPut.LinkBehavior = LinkBehavior.NeverUnderline;
                    LinkLabelPluginOutPut.ActiveLinkColor = Color.Black;
                }
            }
            catch (Exception exp)
            {
                OPI.LogFileManager.Error("CheckBoxPluginOutput_CheckedChanged", this.GetType(), exp);
            }
        }

        public CheckBox CheckBoxPluginOutput
        {
            get { return checkBoxPluginOutput; }
            // The setter only swaps the field; the control already in Controls and the
            // CheckedChanged subscription stay with the old instance.
            set { checkBoxPluginOutput = value; }
        }

        public PictureBox PictureBoxPluginOutput
        {
            get { return pictureBoxPluginOutput; }
            set { pictureBoxPluginOutput = value; }
        }

        public LinkLabel LinkLabelPluginOutPut
        {
            get { return linkLabelPluginOutPut; }
            set { linkLabelPluginOutPut = value; }
        }

    }
}
