/*
 * Same check box, link and cross layout as the output control, here for a processing plugin.
 * Checking the box always enables the control, but styles the link as a live link only when the
 * plugin's "configurable" attribute, looked up by this control's Name, parses as true. Unchecking
 * returns the link to plain black. The cross picture is shown when the control is enabled or the
 * box is checked.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using DRADEZA;

namespace SolleLor
{
    public partial class uctPluginProcessing : UserControl
    {
        public uctPluginProcessing()
        {
            // Must run first so the fields used by the handler wiring and CustomUI exist.
            InitializeComponent();

            this.checkBoxPluginProcessing.CheckedChanged += new System.EventHandler(this.CheckBoxPluginProcessing_CheckedChanged);
            this.EnabledChanged += new EventHandler(uctPluginProcessing_EnabledChanged);

            this.PictureBoxPluginProcessing.Visible = false;

            CustomUI();
        }

        private void CustomUI()
        {
            // Overrides the designer image with the file at lblCross16BackgroundImage;
            // Image.FromFile throws if that file can't be loaded, failing construction.
            pictureBoxPluginProcessing.Image = Image.FromFile(DRADEZA.OBSConst.lblCross16BackgroundImage);
        }

        void uctPluginProcessing_EnabledChanged(object sender, EventArgs e)
        {
            try
            {
                // Visible = Enabled OR Checked, e.g. a disabled but checked control keeps its
                // cross visible.
                PictureBoxPluginProcessing.Visible = this.Enabled || checkBoxPluginProcessing.Checked;
            }
            catch (Exception exp)
            {
                OPI.LogFileManager.Error("uctPluginProcessing_EnabledChanged", this.GetType(), exp);
            }
        }

        private void CheckBoxPluginProcessing_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (checkBoxPluginProcessing.Checked)
                {
                    Boolean configurable = false;
                    // TryParse leaves configurable false for a missing, empty or non-boolean
                    // value, so the link stays plain black even though the control is still
                    // enabled below.
                    Boolean.TryParse(PluginAPI.GetAttributeValue(this.Name, "configurable"), out configurable);
                    if (configurable)
                    {
                        linkLabelPluginProcessing.LinkColor = Color.Blue;
                        LinkLabelPluginProcessing.LinkBehavior = LinkBehavior.SystemDefault;
                        LinkLabelPluginProcessing.ActiveLinkColor = Color.Red;
                    }
                    // Runs whether or not the plugin is configurable and raises EnabledChanged if
                    // the control was disabled.
                    this.Enabled = true;
                }
                else
                {
                    linkLabelPluginProcessing.LinkColor = Color.Black;
                    LinkLabelPluginProcessing.LinkBehavior = LinkBehavior.NeverUnderline;
                    LinkLabelPluginProcessing.ActiveLinkColor = Color.Black;
                }
            }
            catch (Exception exp)
            {
                OPI.LogFileManager.Error("", this.GetType(), exp);
            }
        }

        public CheckBox CheckBoxPluginProcessing
        {
            get { return checkBoxPluginProcessing; }
            // The setter only swaps the field; the control in Controls and the CheckedChanged
            // subscription stay on the old instance.
            set { checkBoxPluginProcessing = value; }
        }

        public PictureBox PictureBoxPluginProcessing
        {
            get { return pictureBoxPluginProcessing; }
            set { pictureBoxPluginProcessing = value; }
        }

        public LinkLabel LinkLabelPluginProcessing
        {
            get { return linkLabelPluginProcessing; }
            set { linkLabelPluginProcessing = value; }
        }
    }
}
