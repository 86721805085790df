/*
 * An input-plugin entry made of a radio button, a link label and a cross icon laid out by the
 * designer. The constructor names the control, keeps the plugin name and hooks a handler that
 * restyles the link whenever the radio button's checked state changes. Checked gives a blue link
 * with default underlining that turns red when active. Unchecked returns it to the black,
 * never-underlined look set in the designer.
 */
using System;
using System.Windows.Forms;
using DRADEZA;
using OPI;

namespace SolleLor
{
    public partial class uctPluginInput : UserControl
    {
        public uctPluginInput(string Name)
        {
            InitializeComponent();
            // Replaces the designer's cross image with one loaded from disk. Image.FromFile throws
            // if that file is missing, so the control cannot be built without it.
            CustomUI();
            this.radioButtonPluginInput.CheckedChanged += new System.EventHandler(this.RadioButtonPluginInput_CheckedChanged);
            // The parameter hides the inherited Name property, so this.Name sets the control's
            // name. pluginInputName keeps a separate copy of the same string.
            this.Name = Name;
            this.pluginInputName = Name;
        }

        public RadioButton RadioButtonPluginInput
        {
            get
            {
                return this.radioButtonPluginInput;
            }
            set
            {
                this.radioButtonPluginInput = value;
            }
        }
        public LinkLabel LinkLabelPluginInput
        {
            get
            {
                return this.linkLabelPluginInput;
            }
            set
            {
                this.linkLabelPluginInput = value;
            }
        }
        public string pluginInputName { get; set; }

        private void CustomUI()
        {
            pictureBoxPluginInput.Image = System.Drawing.Image.FromFile(OBSConst.lblCross16BackgroundImage);
        }
        private void RadioButtonPluginInput_CheckedChanged(object sender, EventArgs e)
        {
            try
            {

                if (this.radioButtonPluginInput.Checked == true)
                {
                    linkLabelPluginInput.LinkColor = System.Drawing.Color.Blue;
                    this.LinkLabelPluginInput.LinkBehavior = System.Windows.Forms.LinkBehavior.SystemDefault;
                    this.LinkLabelPluginInput.ActiveLinkColor = System.Drawing.Color.Red;

                }
                else
                {
                    linkLabelPluginInput.LinkColor = System.Drawing.Color.Black;
                    this.LinkLabelPluginInput.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
                    this.LinkLabelPluginInput.ActiveLinkColor = System.Drawing.Color.Black;
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }
    }
}
