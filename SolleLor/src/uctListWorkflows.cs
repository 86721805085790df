/*
 * Lists the configured workflows in a WinForms user control, one row per workflow, with a button
 * that starts creating a new one. The constructor builds a WorkflowManager, refreshes its plugin
 * and workflow data, then draws the list. UpdateWorkflows reloads the workflows filtered by
 * licence edition, rebuilds their runtimes and redraws, moving onto the UI thread when needed.
 * Before drawing, the control checks for a visible input plugin and a visible output plugin, then
 * enables the button or shows an error. The WfManager lists of workflows and runtimes feed both
 * the drawing and TestWorkflowsStarted, and the button swaps this control for the workflow
 * creation control.
 */
using TalraZo;
using OPI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DRADEZA;

namespace SolleLor
{
    /// <summary>
    /// Workflow list Panel
    /// </summary>
    public class uctListWorkflows : UserControl
    {

        /// <summary>
        /// Lets UpdateWorkflows call itself again through Control.Invoke when it is reached from a
        /// thread other than the UI thread.
        /// </summary>
        public delegate void UpdateWorkflowsDelegate();

        /// <summary>
        /// Holds the Workflows and WorkflowRunTimes lists that LoadGraphicWorkflows draws and
        /// TestWorkflowsStarted scans. UpdateWorkflows replaces both lists.
        /// </summary>
        public WorkflowManager WfManager { get; set; }

        #region Constructeurs

        /// <summary>
        /// The distance in pixels between workflow rows. Row i is placed at a height of 40 * (i +
        /// 1), so the first row is at 40 and the third at 120.
        /// </summary>
        private int pasVertical = 40;
        /// <summary>
        /// The horizontal offset in pixels given to every workflow row.
        /// </summary>
        private int pasHorizontal = 50;

        /// <summary>
        /// Constructor The method is called by the application when it invokes the method
        /// </summary>
        public uctListWorkflows()
        {
            InitializeComponent();

            Traduction();

            // The manager's plugin and workflow data are refreshed before LoadGraphicWorkflows
            // runs, because drawing reads its Workflows and WorkflowRunTimes lists.
            WfManager = new WorkflowManager();
            WfManager.UpdatePlugins();
            WfManager.UpdateWorkflowInformations();

            LoadGraphicWorkflows();

            // The button is hidden on the XPress, Scan4U and ZalriRoToCloud editions; the same
            // rule is applied again in UpdateWorkflows.
            btnNewWorkflow.Visible = !LicenceManager.OBS_isOBSXpress & !LicenceManager.OBS_IsScan4U & !LicenceManager.OBS_IsZalriRoToCloud;
            // Runs after InitializeComponent, so its colours and images replace the ones set
            // there.
            CustomUI();
        }

        #endregion

        #region Méthodes Personnalisé

        /// <summary>
        /// Applies the shared colours and loads the images from files with Bitmap.FromFile. If a
        /// file is missing, the exception propagates to the constructor.
        /// </summary>
        private void CustomUI()
        {
            this.gbxInformation.ForeColor = DRADEZA.OBSConst.gbxForeColor;
            this.gbxListWorkflows.ForeColor = DRADEZA.OBSConst.gbxForeColor;

            this.pictureBox15.Image = Bitmap.FromFile(OBSConst.WizardRules);
            this.btnNewWorkflow.BackgroundImage = Bitmap.FromFile(OBSConst.btnNewBackgroundImage);
        }

        /// <summary>
        /// Set the value for the controls
        /// </summary>
        private void Traduction()
        {
            // Each caption is looked up through I18n._ by its key, so the displayed text follows
            // the current language.
            this.gbxListWorkflows.Text = I18n._("gbxListWorkflows.Text");
            this.gbxInformation.Text = I18n._("Information");
            this.btnNewWorkflow.Text = I18n._("Nouveau");
            this.label11.Text = I18n._("label11.Text");
            this.label13.Text = I18n._("label13.Text");

        }

        public void LoadGraphicWorkflows()
        {
            try
            {

                // Runs before PluginManager's input and output dictionaries are scanned.
                LicenceManager.getActivatedPlugins();

                // This flag is reused. First it means that a visible input plugin was found. It is
                // reset at the output stage, where it means that a visible output plugin was
                // found.
                bool pluginInDetected = false;
                //################ Get Input available plugin #################################
                foreach (PluginInput plugin in PluginManager.PluginsInput.Values)
                {
                    // An administrable plugin counts only when isAdministrated() is true. A plugin
                    // that is not administrable goes straight to its VISIBLE check.
                    if (plugin.isAdministrable)
                    {
                        if (plugin.isAdministrated())
                        {
                            string visibility = "";
                            PluginAttributesManager.GetValueOfAttribute(plugin.Name, "VISIBLE", ref visibility);
                            try
                            {
                                // bool.Parse accepts only "true" or "false", ignoring case. Any
                                // other value throws; the error is logged and the plugin is not
                                // counted.
                                if (bool.Parse(visibility))
                                {
                                    pluginInDetected = true;
                                }
                            }
                            catch (Exception ex)
                            {
                                LogFileManager.Error("LoadGraphicWorkflows Parsing to bool", this.GetType(), ex);
                            }
                        }
                    }
                    else
                    {
                        string visibility = "";
                        PluginAttributesManager.GetValueOfAttribute(plugin.Name, "VISIBLE", ref visibility);
                        try
                        {
                            if (bool.Parse(visibility))
                            {
                                pluginInDetected = true;
                            }
                        }
                        catch (Exception ex)
                        {
                            LogFileManager.Error("LoadGraphicWorkflows Parsing to bool", this.GetType(), ex);
                        }
                    }
                }

                //################ Get Output available plugin #################################
                if (pluginInDetected)
                {
                    pluginInDetected = false;
                    foreach (PluginOutput plugin in PluginManager.PluginsOutput.Values)
                    {
                        // Only output plugins whose IsToGED is true can enable the button. All
                        // other output plugins are skipped.
                        if (plugin.IsToGED)
                        {
                            if (plugin.isAdministrable)
                            {
                                if (plugin.isAdministrated())
                                {
                                    string visibility = "";
                                    PluginAttributesManager.GetValueOfAttribute(plugin.Name, "VISIBLE", ref visibility);
                                    try
                                    {
                                        if (bool.Parse(visibility))
                                        {
                                            pluginInDetected = true;
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        LogFileManager.Error("LoadGraphicWorkflows Parsing to bool", this.GetType(), ex);
                                    }
                                }
                            }
                            else
                            {
                                string visibility = "";
                                PluginAttributesManager.GetValueOfAttribute(plugin.Name, "VISIBLE", ref visibility);
                                try
                                {
                                    if (bool.Parse(visibility))
                                    {
                                        pluginInDetected = true;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    LogFileManager.Error("LoadGraphicWorkflows Parsing to bool", this.GetType(), ex);
                                }
                            }
                        }

                    }

                    //################ Treatment #################################
                    if (!pluginInDetected)
                    {
                        // At least one visible input exists but no qualifying output does, so
                        // creation is blocked and the output error is shown.
                        btnNewWorkflow.Enabled = false;
                        labelMsgerror.Text = I18n._("frmMain.msg.NoPluginOutputActivated");
                        labelMsgerror.Visible = true;
                    }
                    else
                    {
                        btnNewWorkflow.Enabled = true;
                        labelMsgerror.Text = string.Empty;
                        labelMsgerror.Visible = false;
                    }
                }
                else
                {
                    // Without a visible input plugin the output plugins are not checked at all,
                    // and the input error is shown.
                    btnNewWorkflow.Enabled = false;
                    labelMsgerror.Text = I18n._("frmMain.msg.NoPluginInputActivated");
                    labelMsgerror.Visible = true;
                }

                // The old rows are removed first; otherwise each refresh would add another set of
                // rows on top of the existing ones.
                gbxListWorkflows.Controls.Clear();
                for (int i = 0; i < WfManager.Workflows.Count; i++)
                {
                    string wfName = WfManager.Workflows[i].Name;
                    var v = WfManager.WorkflowRunTimes.Find(wr => wr.Workflow.Name == wfName);
                    // The runtime is matched to the workflow by name, and the group box is passed
                    // as the container argument.
                    Classement classement = new Classement(pasHorizontal, pasVertical * (i + 1), this.gbxListWorkflows, v, "");

                    // A workflow whose state is "ON" gets the running image, and its modify and
                    // delete labels are disabled while it runs.
                    if (WfManager.WorkflowRunTimes[i].ExecutionState == "ON")
                    {
                        classement.labelStartProcess.Image = Bitmap.FromFile(OBSConst.labelStartProcessBackgroundImage);
                        classement.labelModifyProcess.Enabled = false;
                        classement.labelDeleteProcess.Enabled = false;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure during the check or the drawing is only logged, so rows drawn before
                // the failure stay on screen.
                LogFileManager.Error("LoadGraphicWorkflows", this.GetType(), ex);
            }
        }
        public void UpdateWorkflows()
        {
            try
            {
                // Invoke blocks until the UI thread has run the method again. That call takes the
                // else branch, so all control updates happen on the UI thread.
                if (InvokeRequired)
                {
                    Invoke(new UpdateWorkflowsDelegate(UpdateWorkflows));
                }
                else
                {
                    // The edition flags decide which workflows are listed: all of them on the
                    // standard edition, only "Scan For You" on Scan4U, and only the two named
                    // workflows on ZalriRoToCloud.
                    DRADEZA.WorkflowAPI.OBS_ISOBSXPRESS = LicenceManager.OBS_isOBSXpress;
                    if (!LicenceManager.OBS_IsScan4U && !LicenceManager.OBS_IsZalriRoToCloud) //Standard custom
                    {
                        WfManager.Workflows = DRADEZA.WorkflowAPI.LoadWorkflows();
                    }
                    else if (LicenceManager.OBS_IsScan4U) //Scan for You
                    {
                        WfManager.Workflows = DRADEZA.WorkflowAPI.LoadWorkflows().FindAll(id => id.Name.Equals("Scan For You"));
                    }
                    else if (LicenceManager.OBS_IsZalriRoToCloud) //ZalriRoToCloud
                    {
                        WfManager.Workflows = DRADEZA.WorkflowAPI.LoadWorkflows().FindAll(id => id.Name.Equals(DRADEZA.OBSConst.PREF_ZalriRoToCloud_WF_Name) || 
                        id.Name.Equals("TORNENO Scan to Windows"));
                    }
                    // getWorkflowRuntimes receives both the newly loaded workflows and the current
                    // runtimes. SetEventsChangeState is called only after the list has been
                    // replaced, so it works on the new runtimes.
                    WfManager.WorkflowRunTimes = WfManager.getWorkflowRuntimes(WfManager.Workflows, WfManager.WorkflowRunTimes);
                    WfManager.SetEventsChangeState();

                    // In service mode the workflow states are refreshed from the service before
                    // redrawing, so the "ON" checks in LoadGraphicWorkflows see those states.
                    if (Program.BServiceMode)
                    {
                        WfManager.UpdateWorkflowStatusFromService();
                    }

                    LoadGraphicWorkflows();
                    btnNewWorkflow.Visible = !LicenceManager.OBS_isOBSXpress & !LicenceManager.OBS_IsScan4U & !LicenceManager.OBS_IsZalriRoToCloud; ;
                }
            }
            catch (Exception e)
            {
                LogFileManager.Error("UpdateWorkflows", this.GetType(), e);
            }
        }

        // Mode service: We don't need to return as soon as we find a running wf and we differenciate manual and auto wf
        // The function returns 0 if all wfs are stopped, 1 if at least one manual wf is running and 2 if only auto wfs are running
        public int TestWorkflowsStarted()
        {
            // The value stays 0 unless a running workflow is found. An exception returns whatever
            // value has been reached so far.
            int workflowStarted = 0;
            try
            {
                bool autoWorkflowUp = false;
                foreach (WorkflowRunTime wf in WfManager.WorkflowRunTimes)
                {
                    if (wf.ExecutionState == "ON")
                    {
                        // A running workflow that is not "AUTO" settles the result at 1 at once. A
                        // running "AUTO" workflow only sets a flag, and the loop goes on.
                        if (WorkflowAPI.GetWorkflowType(wf.Workflow) != "AUTO")
                        {
                            workflowStarted = 1;
                            break;
                        }
                        else
                        {
                            autoWorkflowUp = true;
                        }
                    }
                }
                if((workflowStarted == 0) && autoWorkflowUp)
                {
                    workflowStarted = 2;
                }
                // Outside service mode a running automatic workflow also gives 1. For example, a
                // single running "AUTO" workflow yields 2 in service mode but 1 otherwise.
                if (autoWorkflowUp && !ManagerFrmMain.IsServiceMode())
                {
                    workflowStarted = 1;
                }

                return workflowStarted;

            }
            catch (Exception e)
            {
                return workflowStarted;
            }
        }

        /// <summary>
        /// Returns true as soon as one input plugin and one output plugin both have VISIBLE set to
        /// "true". The folder naming and document naming outputs do not count. Unlike
        /// LoadGraphicWorkflows, it does not check IsToGED or administration. Any exception is
        /// logged and gives false.
        /// </summary>
        private bool LoadInputOutputplugin()
        {
            try
            {
                // Getting Input and Output Plugins
                Dictionary<string, PluginInput> pluginsInput = PluginManager.PluginsInput;
                Dictionary<string, PluginOutput> pluginsOutput = PluginManager.PluginsOutput;
                //Process the input
                foreach (PluginInput plugin in pluginsInput.Values)
                {
                    if (PluginAttributesManager.IsAttributeHasValue(plugin.Name, "VISIBLE", "true"))
                    {
                        foreach (PluginOutput pluginOutPut in pluginsOutput.Values)
                        {
                            if (PluginAttributesManager.IsAttributeHasValue(pluginOutPut.Name, "VISIBLE", "true") && pluginOutPut.Name != "OBSPluginOutputFolderNaming" && pluginOutPut.Name != "OBSPluginOutputDocumentNaming")
                            {
                                return true; ;
                            }
                        }
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("LoadInputOutputplugin", this.GetType(), ex);
                return false;
            }
        }

        #endregion
        private void btnNewWorkflow_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                if (!LoadInputOutputplugin())
                {
                    // The cursor is restored before the modal message box, so the wait cursor is
                    // not shown while the box is open.
                    Cursor = Cursors.Default;
                    MessageBox.Show(I18n._("PluginManager.IsConfiguredInputAndOutputPlugin"), I18n._("Information"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // A fresh empty Workflow is placed in WorkflowAPI.Workflow before the creation
                // control is prepared.
                WorkflowAPI.Workflow = new DRADEZA.Workflow();
                // Getting container
                Control container = this.Parent;
                // Leting Creation Edition controle
                if (frmMain.UctWorkflowCreation.WorkflowManager == null)
                {
                    frmMain.UctWorkflowCreation.WorkflowManager = new WorkflowManager();
                }
                frmMain.UctWorkflowCreation.WorkflowManager.UpdatePlugins();
                frmMain.UctWorkflowCreation.WorkflowManager.UpdateWorkflowInformations();
                // The plugins are cleared after the manager is refreshed. The Plugins count below
                // then decides whether the creation control is shown.
                frmMain.UctWorkflowCreation.WorkflowManager.ClearPlugins();
                // Ensure that we don't pass current pluginInput
                frmMain.UctWorkflowCreation.PluginInput = null;
                // If the manager has no plugins, nothing is swapped and this list stays displayed.
                if (frmMain.UctWorkflowCreation.WorkflowManager.Plugins.Count > 0)
                {
                    // Call the OpenWorkflow method of the form
                    frmMain.UctWorkflowCreation.OpenWorkflow();
                    // Placing the Creation Edition controle in the workflow
                    // Avoid to have more than one container child.
                    this.Parent.Controls.Clear();
                    // Clearing the parent's controls removes this control, which leaves
                    // this.Parent null. That is why the container was saved beforehand and is used
                    // here.
                    frmMain.UctWorkflowCreation.Parent = container;
                    frmMain.UctWorkflowCreation.Dock = DockStyle.Fill;
                    frmMain.UctWorkflowCreation.Focus();
                }

                Cursor = Cursors.Default;
            }
            catch (Exception ex)
            {
                // On failure the error is logged and the cursor reset, and the parent may be left
                // partly switched.
                LogFileManager.Error("Une erreur est survenue lors du chargement du contrôle de création d'une règle", this.GetType(), ex);
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// The hover image is loaded from file on each hover. MouseLeave puts the normal image
        /// back.
        /// </summary>
        private void btnNewWorkflow_MouseHover(object sender, EventArgs e)
        {
            btnNewWorkflow.BackgroundImage = Bitmap.FromFile(OBSConst.btnNewBackgroundImageMouseHover);
        }

        private void btnNewWorkflow_MouseLeave(object sender, EventArgs e)
        {
            // Restores the normal background image that CustomUI first set.
            btnNewWorkflow.BackgroundImage = Bitmap.FromFile(OBSConst.btnNewBackgroundImage);
        }

        /// <summary>
        /// Disposes the components container, which owns imageList1, before the base control
        /// disposes its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the control tree with layout suspended, then resumes each container so layout is
        /// computed once all children are added. Texts, colours and images set here are later
        /// overwritten by Traduction and CustomUI.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(uctListWorkflows));
            tblyListWorkflows = new System.Windows.Forms.TableLayoutPanel();
            panelListProcessHead = new System.Windows.Forms.Panel();
            gbxInformation = new System.Windows.Forms.GroupBox();
            label13 = new System.Windows.Forms.Label();
            label11 = new System.Windows.Forms.Label();
            pictureBox15 = new System.Windows.Forms.PictureBox();
            panelListProcessMain = new System.Windows.Forms.Panel();
            tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            btnNewWorkflow = new System.Windows.Forms.Button();
            labelMsgerror = new System.Windows.Forms.Label();
            gbxListWorkflows = new System.Windows.Forms.GroupBox();
            imageList1 = new System.Windows.Forms.ImageList(components);
            panel4 = new System.Windows.Forms.Panel();
            tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            tblyListWorkflows.SuspendLayout();
            panelListProcessHead.SuspendLayout();
            gbxInformation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pictureBox15).BeginInit();
            panelListProcessMain.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            tableLayoutPanel2.SuspendLayout();
            panel4.SuspendLayout();
            tableLayoutPanel3.SuspendLayout();
            SuspendLayout();
            // 
            // tblyListWorkflows
            // 
            resources.ApplyResources(tblyListWorkflows, "tblyListWorkflows");
            tblyListWorkflows.Controls.Add(panelListProcessHead, 0, 0);
            tblyListWorkflows.Controls.Add(panelListProcessMain, 0, 1);
            tblyListWorkflows.Name = "tblyListWorkflows";
            // 
            // panelListProcessHead
            // 
            resources.ApplyResources(panelListProcessHead, "panelListProcessHead");
            panelListProcessHead.Controls.Add(gbxInformation);
            panelListProcessHead.Name = "panelListProcessHead";
            // 
            // gbxInformation
            // 
            resources.ApplyResources(gbxInformation, "gbxInformation");
            gbxInformation.Controls.Add(panel4);
            gbxInformation.ForeColor = Color.Orange;
            gbxInformation.Name = "gbxInformation";
            gbxInformation.TabStop = false;
            // 
            // label13
            // 
            resources.ApplyResources(label13, "label13");
            label13.ForeColor = Color.Black;
            label13.Name = "label13";
            // 
            // label11
            // 
            resources.ApplyResources(label11, "label11");
            label11.ForeColor = Color.Black;
            label11.Name = "label11";
            // 
            // pictureBox15
            // 
            resources.ApplyResources(pictureBox15, "pictureBox15");
            pictureBox15.Image = Properties.Resources.mes_regles_90;
            pictureBox15.Name = "pictureBox15";
            tableLayoutPanel3.SetRowSpan(pictureBox15, 2);
            pictureBox15.TabStop = false;
            // 
            // panelListProcessMain
            // 
            resources.ApplyResources(panelListProcessMain, "panelListProcessMain");
            panelListProcessMain.Controls.Add(tableLayoutPanel1);
            panelListProcessMain.Name = "panelListProcessMain";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(tableLayoutPanel1, "tableLayoutPanel1");
            tableLayoutPanel1.Controls.Add(tableLayoutPanel2, 0, 1);
            tableLayoutPanel1.Controls.Add(gbxListWorkflows, 0, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(tableLayoutPanel2, "tableLayoutPanel2");
            tableLayoutPanel2.Controls.Add(btnNewWorkflow, 1, 0);
            tableLayoutPanel2.Controls.Add(labelMsgerror, 0, 0);
            tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // btnNewWorkflow
            // 
            resources.ApplyResources(btnNewWorkflow, "btnNewWorkflow");
            btnNewWorkflow.FlatAppearance.BorderSize = 0;
            btnNewWorkflow.ForeColor = Color.White;
            btnNewWorkflow.Name = "btnNewWorkflow";
            btnNewWorkflow.UseVisualStyleBackColor = true;
            btnNewWorkflow.MouseLeave += btnNewWorkflow_MouseLeave;
            btnNewWorkflow.Click += btnNewWorkflow_Click;
            btnNewWorkflow.MouseHover += btnNewWorkflow_MouseHover;
            // 
            // labelMsgerror
            // 
            resources.ApplyResources(labelMsgerror, "labelMsgerror");
            labelMsgerror.ForeColor = Color.Red;
            labelMsgerror.Name = "labelMsgerror";
            // 
            // gbxListWorkflows
            // 
            resources.ApplyResources(gbxListWorkflows, "gbxListWorkflows");
            gbxListWorkflows.ForeColor = Color.Orange;
            gbxListWorkflows.MinimumSize = new System.Drawing.Size(0, 50);
            gbxListWorkflows.Name = "gbxListWorkflows";
            gbxListWorkflows.TabStop = false;
            // 
            // imageList1
            // 
            imageList1.ImageStream = (ImageListStreamer)resources.GetObject("imageList1.ImageStream");
            imageList1.TransparentColor = Color.Transparent;
            imageList1.Images.SetKeyName(0, "btns-30-30-arret.png");
            imageList1.Images.SetKeyName(1, "btns-30-30-marche.png");
            imageList1.Images.SetKeyName(2, "btn-stop-hover-30-30.gif");
            imageList1.Images.SetKeyName(3, "btn-start-hover-animated.gif");
            imageList1.Images.SetKeyName(4, "btn-modify-Off-30-30.gif");
            imageList1.Images.SetKeyName(5, "btn-modify-hover-30-30.gif");
            imageList1.Images.SetKeyName(6, "btn-delete-Off-30-30.gif");
            imageList1.Images.SetKeyName(7, "btn-delete-hover-30-30.gif");
            imageList1.Images.SetKeyName(8, "btn-stop-Off-30-30.gif");
            // 
            // panel4
            // 
            resources.ApplyResources(panel4, "panel4");
            panel4.Controls.Add(tableLayoutPanel3);
            panel4.Name = "panel4";
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(tableLayoutPanel3, "tableLayoutPanel3");
            tableLayoutPanel3.Controls.Add(label13, 1, 1);
            tableLayoutPanel3.Controls.Add(label11, 1, 0);
            tableLayoutPanel3.Controls.Add(pictureBox15, 0, 0);
            tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // uctListWorkflows
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            Controls.Add(tblyListWorkflows);
            Name = "uctListWorkflows";
            tblyListWorkflows.ResumeLayout(false);
            tblyListWorkflows.PerformLayout();
            panelListProcessHead.ResumeLayout(false);
            panelListProcessHead.PerformLayout();
            gbxInformation.ResumeLayout(false);
            gbxInformation.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)pictureBox15).EndInit();
            panelListProcessMain.ResumeLayout(false);
            panelListProcessMain.PerformLayout();
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            tableLayoutPanel2.ResumeLayout(false);
            tableLayoutPanel2.PerformLayout();
            panel4.ResumeLayout(false);
            panel4.PerformLayout();
            tableLayoutPanel3.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Owns the components created with it, such as imageList1, so Dispose can release them
        /// together.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel tblyListWorkflows;
        private System.Windows.Forms.Panel panelListProcessHead;
        private System.Windows.Forms.Panel panelListProcessMain;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.GroupBox gbxListWorkflows;
        private System.Windows.Forms.Button btnNewWorkflow;
        private System.Windows.Forms.GroupBox gbxInformation;
        /// <summary>
        /// Public list of button images, each named by a key set in InitializeComponent.
        /// </summary>
        public System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.PictureBox pictureBox15;
        private System.Windows.Forms.Label labelMsgerror;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;

        #region GbxListWorkflows Gets and Sets
        /// <summary>
        /// Gives outside code access to the group box that LoadGraphicWorkflows clears and refills
        /// with workflow rows.
        /// </summary>
        public GroupBox GbxListWorkflows
        {
            get { return gbxListWorkflows; }
            set { gbxListWorkflows = value; }
        }
        #endregion
    }
}
