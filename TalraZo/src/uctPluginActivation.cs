/*
 * Shows one plugin as a row of status icon, name link, activate button, activation date label and
 * visibility check box, and keeps the row in step with the plugin's license state. The constructor
 * picks the Product registered under the plugin's name, or none for a free plugin. init then
 * builds the row from edition flags, licence counts, the product's offline activation and the
 * stored VISIBLE attribute. init runs again after a link click and when the activation or settings
 * dialog closes, which refreshes ActivationOfflineRes for the configure check and hover tooltips.
 */
using DRADEZA;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using InteractiveStudios.QlmLicenseLib;

namespace TalraZo
{
    public class uctPluginActivation : UserControl
    {
        /// <summary>
        /// Plugin given to the constructor. init may rewrite its isFree and IsConfigurable for the
        /// edition rules.
        /// </summary>
        private Plugin plugin;
        /// <summary>
        /// Product registered under the plugin's Name, or null when the plugin was free at
        /// construction. Each read of it sits behind an isFree check, directly or through the
        /// caller.
        /// </summary>
        private Product product;

        private IContainer components;
        public ImageList imageList;
        public Label lblDateActivation;
        private TableLayoutPanel tableLayoutPanel;
        private ToolTip toolTip;
        private Panel panel5;
        private Panel panel6;
        private Panel panel4;
        private LinkLabel linkPlugin;
        private Panel panel3;
        private Button btnActivate;
        private Panel panel2;
        public PictureBox picBx;
        public CheckBox chkEnabled;

        /// <summary>
        /// The product is resolved before init, because init and the handlers read it. Any
        /// exception is logged, and the control keeps whatever state was reached.
        /// </summary>
        public uctPluginActivation(Plugin plugin)
        {
            try
            {
                this.InitializeComponent();               
                this.plugin = plugin;

                if (plugin.isFree)
                {
                    product = null;
                }
                else
                {
                    // The lookup runs before init, so it follows isFree as passed in, not as init
                    // may later set it.
                    product = ProductManager.Products.Products[this.plugin.Name];
                }

               this.init();
                this.CustomUI();

            }
            catch (Exception exc)
            {OPI.LogFileManager.Error("", this.GetType(), exc);
                
            }
        }

        /// <summary>
        /// Loads the activate image from its file path, replacing the image set in
        /// InitializeComponent.
        /// </summary>
        private void CustomUI()
        { 
            this.btnActivate.Image = Image.FromFile(OBSConst.lblActivate24BackgroundImage);
        }

        /// <summary>
        /// Recomputes the row on every call. activateOffLine must run before canIConfigure and
        /// updateIcone, which read ActivationOfflineRes. updateIcone runs after canIConfigure, so
        /// its icon replaces the one canConfigure sets.
        /// </summary>
        private void init()
        {
            try
            {
                // In the Scan4U and ZalriRoToCloud editions, membership in the edition's plugin
                // list overrides the plugin's own isFree flag. A listed plugin becomes free, and
                // only OBSPluginInputOpenAPI stays configurable. An unlisted plugin becomes
                // non-free and its row is disabled.
                if (LicenceManager.OBS_IsScan4U)
                {
                    this.chkEnabled.Text = OPI.I18n._("TalraZo.uctPluginActivation.visible");
                    if (LicenceManager.SCAN4UPLUGINS.Contains(plugin.Name))
                    {
                        // A listed plugin is forced free, so init below skips the offline check
                        // and shows the main product's date.
                        plugin.isFree = true;
                        if (plugin.Name.Equals("OBSPluginInputOpenAPI"))
                        {
                             this.plugin.IsConfigurable = true;
                        }
                        else
                        {
                            this.plugin.IsConfigurable = false;
                        }
                    }
                    else
                    {
                        // Clears the date, hides the check box, shows the cross icon and disables
                        // the control. Later steps in init can still overwrite the label,
                        // visibility and icon.
                        this.lblDateActivation.Text = "";
                        this.chkEnabled.Visible = false;
                        plugin.isFree = false;
                        this.picBx.Image = Image.FromFile(OBSConst.lblCross24BackgroundImage);
                        this.Enabled = false;
                    }
                }
                else if (LicenceManager.OBS_IsZalriRoToCloud)
                {
                    this.chkEnabled.Text = OPI.I18n._("TalraZo.uctPluginActivation.visible");
                    if (LicenceManager.ZALRIROTOCLOUDPLUGINS.Contains(plugin.Name))
                    {
                        plugin.isFree = true;
                        if (plugin.Name.Equals("OBSPluginInputOpenAPI"))
                        {
                            this.plugin.IsConfigurable = true;
                        }
                        else
                        {
                            this.plugin.IsConfigurable = false;
                        }
                    }
                    else
                    {
                        this.lblDateActivation.Text = "";
                        this.chkEnabled.Visible = false;
                        plugin.isFree = false;
                        this.picBx.Image = Image.FromFile(OBSConst.lblCross24BackgroundImage);
                        this.Enabled = false;
                    }
                }

                // Rebuilt from FriendlyName on each pass, so the count suffix below is appended
                // once per init and does not accumulate.
                this.linkPlugin.Text = this.plugin.FriendlyName;

                if (this.plugin.Name.Equals("OBSPluginInputEIP")) 
                {
                    // A count of 1 appends " (1 " plus the singular licence text, above 1 appends
                    // the plural text, and 0 or less appends nothing. For example,
                    // OBS_Nbr_MFP_XEROX = 3 gives FriendlyName + " (3 " + plural text + ")".
                    if(LicenceManager.OBS_Nbr_MFP_XEROX == 1)
                    {
                        this.linkPlugin.Text += " (" + LicenceManager.OBS_Nbr_MFP_XEROX + " "+OPI.I18n._("TalraZo.uctPluginActivation.licence")+")";
                    }
                    else if (LicenceManager.OBS_Nbr_MFP_XEROX > 1)
                    {
                        this.linkPlugin.Text += " (" + LicenceManager.OBS_Nbr_MFP_XEROX + " " + OPI.I18n._("TalraZo.uctPluginActivation.licences") + ")";
                    }
                }
                else if (this.plugin.Name.Equals("OBSPluginInputOpenAPI")) 
                {
                    // Calls LicenceManager.SetNbMFP for this plugin before OBS_Nbr_MFP_KM is read.
                    // The XEROX and SPOOL counts get no such call here.
                    LicenceManager.SetNbMFP("OBSPluginInputOpenAPI");
                    if (LicenceManager.OBS_Nbr_MFP_KM == 1)
                    {
                        this.linkPlugin.Text += " (" + LicenceManager.OBS_Nbr_MFP_KM + " " + OPI.I18n._("TalraZo.uctPluginActivation.licence") + ")";
                    }
                    else if (LicenceManager.OBS_Nbr_MFP_KM > 1)
                    {
                        this.linkPlugin.Text += " (" + LicenceManager.OBS_Nbr_MFP_KM + " " + OPI.I18n._("TalraZo.uctPluginActivation.licences") + ")";
                    }
                }
                else if (this.plugin.Name.Equals("OBSPluginProcessingSpoolPrint"))
                {
                    if (LicenceManager.OBS_Nbr_SPOOL == 1)
                    {
                        this.linkPlugin.Text += " (" + LicenceManager.OBS_Nbr_SPOOL + " " + OPI.I18n._("TalraZo.uctPluginActivation.licence") + ")";
                    }
                    else if (LicenceManager.OBS_Nbr_SPOOL > 1)
                    {
                        this.linkPlugin.Text += " (" + LicenceManager.OBS_Nbr_SPOOL + " " + OPI.I18n._("TalraZo.uctPluginActivation.licences") + ")";
                    }
                }
                // Free plugins skip the offline check. Others run activateOffLine, whose result,
                // and then IsEvaluation, picks the invalid, demo or valid display.
                if (this.plugin.isFree)
                {
                    // The date comes from the main product under LicenceManager.ProductName, since
                    // a free plugin holds no product of its own.
                    this.lblDateActivation.Text = OPI.I18n._("Activated") + ProductManager.Products.Products[LicenceManager.ProductName].ActivationDate;
                }
                else if (!this.product.activateOffLine())
                {
                    this.keyInvalid();
                }
                else if (LicenceManager.Licences[this.product.Name].IsEvaluation())
                {
                    this.keyDemo();
                }
                else
                {
                    this.keyValid();
                }

                this.canIConfigure();
                this.updateIcone();
                // Reassigned for all editions because the edition branches above only set it for
                // Scan4U and ZalriRoToCloud.
                this.chkEnabled.Text = OPI.I18n._("TalraZo.uctPluginActivation.visible");
                // The box is checked only when IsAttributeHasValue reports the stored VISIBLE
                // attribute equal to "true".
                if (PluginAttributesManager.IsAttributeHasValue(plugin.Name,"VISIBLE","true"))
                {
                    this.chkEnabled.Checked = true;
                }
                else
                {
                    this.chkEnabled.Checked = false;
                }
            }
            catch (Exception exc)
            {OPI.LogFileManager.Error("", this.GetType(), exc);
                
            }
        }
        
        /// <summary>
        /// Invalid key: blank date and hidden check box, so visibility cannot be toggled from this
        /// row.
        /// </summary>
        private void keyInvalid()
        {
            try
            {
                this.lblDateActivation.Text = "";
                this.chkEnabled.Visible = false;
            }
            catch (Exception exc)
            {OPI.LogFileManager.Error("", this.GetType(), exc);
                
            }
        }

        private void keyDemo()
        {
            try
            {
                this.lblDateActivation.Text = OPI.I18n._("Activated") + this.product.ActivationDate;
                this.chkEnabled.Visible = true;
            }
            catch (Exception exc)
            {OPI.LogFileManager.Error("", this.GetType(), exc);
                
            }
        }

        private void keyValid()
        {
            try
            {
                this.lblDateActivation.Text = OPI.I18n._("Activated") + this.product.ActivationDate;
                this.chkEnabled.Visible = true;
            }
            catch (Exception exc)
            {OPI.LogFileManager.Error("", this.GetType(), exc);
                
            }
        }
                                                   
        /// <summary>
        /// Styles the link as clickable and sets the icon. The validate image shows when the plugin
        /// reports it is administered, and otherwise an imageList entry picked by key.
        /// </summary>
        private void canConfigure()
        {
            try
            {
                this.linkPlugin.LinkColor = System.Drawing.Color.Blue;
                this.linkPlugin.ActiveLinkColor = System.Drawing.Color.Blue;
                this.linkPlugin.LinkBehavior = LinkBehavior.HoverUnderline;
                if (this.plugin.isAdministrated())
                {
                    this.picBx.Image = Image.FromFile(OBSConst.lblValidate24BackgroundImage);
                }
                else
                {
                    this.picBx.Image = this.imageList.Images["interogation"];
                }
            }
            catch (Exception exc)
            {OPI.LogFileManager.Error("", this.GetType(), exc);
                
            }
        }

        /// <summary>
        /// Black link that never underlines. Unlike canConfigure, it leaves the icon untouched.
        /// </summary>
        private void canNotConfigure()
        {
            try
            {
                this.linkPlugin.LinkColor = System.Drawing.Color.Black;
                this.linkPlugin.ActiveLinkColor = System.Drawing.Color.Black;
                this.linkPlugin.LinkBehavior = LinkBehavior.NeverUnderline;
            }
            catch (Exception exc)
            {OPI.LogFileManager.Error("", this.GetType(), exc);
                
            }
        }

        /// <summary>
        /// Configures only when canIConfigure allows it, then always runs init. ShowDialog is
        /// modal, so this init comes after the one fired by FrmSettings_FormClosed.
        /// </summary>
        private void linkPlugin_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                if(this.canIConfigure())
                {
                    this.configureMe();
                }
                init();
            }
            catch (Exception exc)
            {OPI.LogFileManager.Error("", this.GetType(), exc);
                
            }
        }

        /// <summary>
        /// The plugin must be administrable, and also either free or backed by a product whose last
        /// offline activation succeeded. Besides returning the answer, it restyles the link. For
        /// example, an administrable, non-free plugin with ActivationOfflineRes false gets a black
        /// link and false.
        /// </summary>
        private Boolean canIConfigure()
        {
            try
            {
                if (this.plugin.isAdministrable)
                {
                    if (this.plugin.isFree)
                    {
                        this.canConfigure();
                        return true;
                    }
                    else
                    {
                        if (this.product.ActivationOfflineRes)
                        {
                            this.canConfigure();
                            return true;
                        }
                        else
                        {
                            this.canNotConfigure();
                            return false;
                        }
                    }
                }
                else
                {
                    this.canNotConfigure();
                    return false;
                }
            }
            catch (Exception exc)
            {OPI.LogFileManager.Error("", this.GetType(), exc);
                return false;
            }
        }

        /// <summary>
        /// Opens the plugin's settings dialog modally when it has one. FormClosed is hooked so init
        /// refreshes the row once the dialog closes.
        /// </summary>
        private void configureMe()
        {
            try
            {
                if (this.plugin.FrmSettings != null)
                {
                    // For AlveDex, settings stay closed while any LAD model is
                    // startable.
                    if (this.plugin.Name.Trim() == "AlveDex")
                    {
                        if (this.IsStartabeModel())
                        {
                            MessageBox.Show(OPI.I18n._("LADManager.msg.IsStartableModel"), OPI.I18n._("Information"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        }
                        else
                        {
                           // The handler is attached before ShowDialog, which blocks until the
                           // dialog closes.
                           this.plugin.FrmSettings.FormClosed += new FormClosedEventHandler(this.FrmSettings_FormClosed);
                           this.plugin.FrmSettings.ShowDialog();
                        }
                        
                    }
                    else
                    {
                        this.plugin.FrmSettings.FormClosed += new FormClosedEventHandler(this.FrmSettings_FormClosed);
                        this.plugin.FrmSettings.ShowDialog();
                    }
                }
            }
            catch (Exception exc)
            {OPI.LogFileManager.Error("", this.GetType(), exc);
                
            }
        }

        /// <summary>
        /// Returns true when Utility.GetListOfLadModels yields at least one model with IsStartable.
        /// A null list, an empty list or an exception gives false.
        /// </summary>
        private bool IsStartabeModel()
        {
            try
            {
                List<Model> listOfLadModels = Utility.GetListOfLadModels();
                if (listOfLadModels != null)
                {
                    if (listOfLadModels.Any((Model model) => model.IsStartable))
                    {
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("", GetType(), ex);
            }
            return false;
        }

        /// <summary>
        /// For free plugins the button only sets an explanatory tooltip. For paid ones it opens the
        /// activation dialog on this product and refreshes through init on close. A missing plugin
        /// or product shows a message instead.
        /// </summary>
        private void btnActivate_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.plugin != null)
                {
                    if (this.plugin.isFree)
                    {
                        this.toolTip.SetToolTip(this.btnActivate, OPI.I18n._("plugin.free"));
                    }
                    else if (this.product != null)
                    {
                        frmActivateLicence frmActivateLicence = new frmActivateLicence(this.product,plugin);

                        frmActivateLicence.FormClosed += new FormClosedEventHandler(this.frmActivateLicence_FormClosed);
                        frmActivateLicence.ShowDialog();
                    }
                    else
                    {
                        MessageBox.Show(OPI.I18n._("product.invalid"), OPI.I18n._("Information"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
                else
                {
                    MessageBox.Show(OPI.I18n._("plugin.invalid"), OPI.I18n._("Information"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception exc)
            {OPI.LogFileManager.Error("", this.GetType(), exc);
                
            }
        }

        /// <summary>
        /// Re-runs init after the activation dialog closes, so a changed key shows at once in the
        /// label, icon and link.
        /// </summary>
        private void frmActivateLicence_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                this.init();
            }
            catch (Exception exc)
            {OPI.LogFileManager.Error("", this.GetType(), exc);
                
            }
        }

        /// <summary>
        /// Same refresh after the settings dialog closes, so the icon follows the plugin's
        /// administered state.
        /// </summary>
        private void FrmSettings_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                this.init();
            }
            catch (Exception exc)
            {OPI.LogFileManager.Error("", this.GetType(), exc);
                
            }
        }

        /// <summary>
        /// For a free or activated plugin, the tooltip invites configuration only when the plugin
        /// is administrable and not yet administered. Otherwise it shows the message from the last
        /// activateOffLine. In the remaining cases SetToolTip is not called, so any earlier tooltip
        /// stays.
        /// </summary>
        private void picBx_MouseHover(object sender, EventArgs e)
        {
            try
            {
                if (this.plugin.isFree || this.product.ActivationOfflineRes)
                {
                    if (this.plugin.isAdministrable)
                    {
                        if (!this.plugin.isAdministrated())
                        {
                            this.toolTip.SetToolTip(this.picBx, OPI.I18n._("plugin.configure"));
                        }
                    }
                }
                else
                {
                    if (!this.product.ActivationOfflineRes)
                    {
                        this.toolTip.SetToolTip(this.picBx, this.product.ActivationOfflineMsg);
                    }
                }
            }
            catch (Exception exc)
            {OPI.LogFileManager.Error("", this.GetType(), exc);
                
            }
        }

        /// <summary>
        /// Free or activated and administrable shows the validate image when administered, else the
        /// help image. Free or activated but not administrable shows validate, and anything else
        /// shows the cross. The isFree test comes first, so a null product is never read for a free
        /// plugin. Each image is loaded from its file path on every call.
        /// </summary>
        private void updateIcone()
        {
            try
            {
                if (this.plugin.isFree || this.product.ActivationOfflineRes)
                {
                    if (this.plugin.isAdministrable)
                    {
                        if (this.plugin.isAdministrated())
                        {
                            this.picBx.Image = Image.FromFile(OBSConst.lblValidate24BackgroundImage);
                        }
                        else
                        {
                            this.picBx.Image = Image.FromFile(OBSConst.menuHelpAide);
                        }
                    }
                    else
                    {
                        this.picBx.Image = Image.FromFile(OBSConst.lblValidate24BackgroundImage);
                    }
                }
                else
                {
                    this.picBx.Image = Image.FromFile(OBSConst.lblCross24BackgroundImage);
                }
            }
            catch (Exception exc)
            {OPI.LogFileManager.Error("", this.GetType(), exc);
                
            }
        }

        /// <summary>
        /// Stores the check box state as the plugin's VISIBLE attribute. With AutoCheck on, Checked
        /// already holds the post-click state when Click fires. The cursor is restored on both the
        /// normal and the error path.
        /// </summary>
        private void chkEnabled_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                if (this.chkEnabled.Checked)
                {
                    //true for visible
                    PluginAttributesManager.SetAttribute(this.plugin.Name, "VISIBLE", "true", true);
                }
                else
                {
                    PluginAttributesManager.SetAttribute(this.plugin.Name, "VISIBLE", "false", true);
                }

                this.Cursor = Cursors.Default;
            }
            catch (Exception exc)
            {OPI.LogFileManager.Error("", this.GetType(), exc);
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// The change-key tip shows for an activated product and the activate tip for one not
        /// activated. Free plugins get the free tip, and a non-free plugin without a product gets
        /// none.
        /// </summary>
        private void btnActivate_MouseHover(object sender, EventArgs e)
        {
            try
            {
                if (!this.plugin.isFree)
                {
                    if (this.product != null)
                    {
                        if (this.product.ActivationOfflineRes)
                        {
                            this.toolTip.SetToolTip(this.btnActivate, OPI.I18n._("plugin.changeKey"));
                        }
                        else
                        {
                            this.toolTip.SetToolTip(this.btnActivate, OPI.I18n._("plugin.activate"));
                        }
                    }
                }
                else
                {
                    this.toolTip.SetToolTip(this.btnActivate, OPI.I18n._("plugin.free"));
                }
            }
            catch (Exception exc)
            {OPI.LogFileManager.Error("", this.GetType(), exc);
                
            }
        }

        /// <summary>
        /// The components container owns the image list and tooltip. Base disposal handles the
        /// child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: five panels in a table hold the icon, name link, activate button,
        /// date label and check box. Texts and sizes come from the resource file, and the click and
        /// hover handlers are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TalraZo.uctPluginActivation));
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.lblDateActivation = new System.Windows.Forms.Label();
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.linkPlugin = new System.Windows.Forms.LinkLabel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.btnActivate = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.picBx = new System.Windows.Forms.PictureBox();
            this.panel5 = new System.Windows.Forms.Panel();
            this.panel6 = new System.Windows.Forms.Panel();
            this.chkEnabled = new System.Windows.Forms.CheckBox();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.tableLayoutPanel.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBx)).BeginInit();
            this.panel5.SuspendLayout();
            this.panel6.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "valid");
            this.imageList.Images.SetKeyName(1, "notValid");
            this.imageList.Images.SetKeyName(2, "?");
            this.imageList.Images.SetKeyName(3, "btn-select-Off-30-30.gif");
            // 
            // lblDateActivation
            // 
            this.lblDateActivation.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lblDateActivation, "lblDateActivation");
            this.lblDateActivation.Name = "lblDateActivation";
            // 
            // tableLayoutPanel
            // 
            resources.ApplyResources(this.tableLayoutPanel, "tableLayoutPanel");
            this.tableLayoutPanel.Controls.Add(this.panel4, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.panel3, 1, 0);
            this.tableLayoutPanel.Controls.Add(this.panel2, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.panel5, 3, 0);
            this.tableLayoutPanel.Controls.Add(this.panel6, 4, 0);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            // 
            // panel4
            // 
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.Controls.Add(this.linkPlugin);
            this.panel4.Name = "panel4";
            // 
            // linkPlugin
            // 
            resources.ApplyResources(this.linkPlugin, "linkPlugin");
            this.linkPlugin.Name = "linkPlugin";
            this.linkPlugin.TabStop = true;
            this.linkPlugin.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkPlugin_LinkClicked);
            // 
            // panel3
            // 
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.BackColor = System.Drawing.Color.Transparent;
            this.panel3.Controls.Add(this.btnActivate);
            this.panel3.Name = "panel3";
            // 
            // btnActivate
            // 
            this.btnActivate.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnActivate, "btnActivate");
            this.btnActivate.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnActivate.ForeColor = System.Drawing.Color.Transparent;
            this.btnActivate.Image = MesRessources.activer;
            this.btnActivate.Name = "btnActivate";
            this.btnActivate.UseVisualStyleBackColor = false;
            this.btnActivate.Click += new System.EventHandler(this.btnActivate_Click);
            btnActivate.MouseHover += btnActivate_MouseHover;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.picBx);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // picBx
            // 
            resources.ApplyResources(this.picBx, "picBx");
            this.picBx.Name = "picBx";
            this.picBx.TabStop = false;
            this.picBx.MouseHover += new System.EventHandler(this.picBx_MouseHover);
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.lblDateActivation);
            resources.ApplyResources(this.panel5, "panel5");
            this.panel5.Name = "panel5";
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.chkEnabled);
            resources.ApplyResources(this.panel6, "panel6");
            this.panel6.Name = "panel6";
            // 
            // chkEnabled
            // 
            resources.ApplyResources(this.chkEnabled, "chkEnabled");
            this.chkEnabled.Name = "chkEnabled";
            this.chkEnabled.UseVisualStyleBackColor = true;
            this.chkEnabled.Click += new System.EventHandler(this.chkEnabled_Click);
            // 
            // toolTip
            // 
            this.toolTip.IsBalloon = true;
            // 
            // uctPluginActivation
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.tableLayoutPanel);
            this.ForeColor = System.Drawing.Color.Black;
            this.Name = "uctPluginActivation";
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picBx)).EndInit();
            this.panel5.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            this.ResumeLayout(false);

        }

    }

}
