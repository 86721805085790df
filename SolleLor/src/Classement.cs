/*
 * Builds one row of controls in a group box for a single workflow: a start/stop picture box,
 * modify and delete buttons, and a name label. The row reads the workflow's .wf file to fill a
 * hover tooltip. Its handlers use the shared workflow manager on frmMain.UctListWorkflows to
 * start, stop, edit or delete that workflow. The running state is taken from the modify and delete
 * buttons: when both are enabled the row counts as stopped. StartWorkflow and ModifyStateLabel
 * must therefore keep those two buttons in step.
 */
using DRADEZA;
using OBSListeManager;
using TalraZo;
using OPI;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;


namespace SolleLor
{
    class Classement
    {
        #region Attribute
        /// <summary>
        /// Full path of the workflow file, built in the constructor as WORKFLOWS_FOLDER + workflow
        /// name + ".wf". It is reloaded from disk by the info, delete, modify and model-settings
        /// code.
        /// </summary>
        private FileInfo nameProcess;
        /// <summary>
        /// Runtime object handed to the manager's IsStartedWf, start and stop calls, and added to
        /// its StartedWorkflowRuntimes list.
        /// </summary>
        private WorkflowRunTime wfr;
        private GroupBox gbx;
        public static bool IsStartDoubleClick = false;

        public Label labelNameProcess { get; set; }
        public PictureBox labelStartProcess { get; set; }
        public Button labelModifyProcess { get; set; }
        public Button labelDeleteProcess { get; set; }
        public ToolTip tooltip { get; set; }
        public FileInfo NameProcess
        {
            get { return nameProcess; }
            set { nameProcess = value; }
        }
        /// <summary>
        /// Replaced by the loaded workflow's own dictionary in GetWorkflowInformations. If loading
        /// fails it stays this empty instance; if the workflow has no dictionary it becomes null,
        /// and the name tooltip then fails and logs instead of showing.
        /// </summary>
        public XmlSerializableDictionary<string, string> WorkflowInformations = new XmlSerializableDictionary<string, string>();
        #endregion

        #region Constructor
        /// <summary>
        /// The point (i, j) is the row's top-left corner. Start sits at i, modify at i+35 and
        /// delete at i+70, each 30 px wide with 5 px gaps, and the name label at i+125. Setting
        /// Parent on each control adds it to the group box.
        /// </summary>
        public Classement(int i, int j, GroupBox gbxListWorkflow, WorkflowRunTime wfr, string state)
        {
            this.gbx = gbxListWorkflow;

            // labelNameProcess
            labelNameProcess = new Label();
            labelNameProcess.AutoSize = true;
            labelNameProcess.Location = new Point(i + 125, j);
            labelNameProcess.Name = "lbl_" + wfr.Workflow.Name;
            labelNameProcess.Size = new Size(96, 14);
            labelNameProcess.TabIndex = 10;
            labelNameProcess.Text = wfr.Workflow.Name;
            labelNameProcess.TextAlign = ContentAlignment.BottomLeft;
            labelNameProcess.UseMnemonic = false;
            labelNameProcess.Parent = gbx;
            labelNameProcess.ForeColor = Color.Black;
            labelNameProcess.Font = new Font("Segoe UI", 10F, FontStyle.Bold);


            // labelStartProcess
            labelStartProcess = new PictureBox();
            labelStartProcess.Location = new Point(i, j);
            labelStartProcess.Name = "start";
            labelStartProcess.Size = new Size(30, 30);
            labelStartProcess.TabIndex = 10;
            labelStartProcess.Parent = gbx;
            labelStartProcess.WaitOnLoad = true;
            // The row starts with the stopped image, the same one ModifyStateLabel(false) uses.
            labelStartProcess.Image = Image.FromFile(OBSConst.labelStopProcessBackgroundImage);
            labelStartProcess.SizeMode = PictureBoxSizeMode.Normal;

            // labelModifyProcess
            labelModifyProcess = new Button();
            labelModifyProcess.Location = new Point(i + 35, j);
            labelModifyProcess.Name = "Modify";
            labelModifyProcess.Size = new Size(30, 30);
            labelModifyProcess.TabIndex = 10;
            labelModifyProcess.Parent = gbx;
            labelModifyProcess.BackgroundImage = Image.FromFile(OBSConst.labelEditWFBackgroundImage);
            labelModifyProcess.BackgroundImageLayout = ImageLayout.Stretch;
            labelModifyProcess.FlatStyle = FlatStyle.Flat;
            labelModifyProcess.FlatAppearance.BorderSize = 0;
            labelModifyProcess.ForeColor = Color.Transparent;

            // labelDeleteProcess
            labelDeleteProcess = new Button();
            labelDeleteProcess.Location = new Point(i + 70, j);
            labelDeleteProcess.Name = "Delete";
            labelDeleteProcess.Size = new Size(30, 30);
            labelDeleteProcess.TabIndex = 10;
            labelDeleteProcess.Parent = gbx;
            labelDeleteProcess.BackgroundImage = Image.FromFile(OBSConst.labelDeleteWFBackgroundImage);
            labelDeleteProcess.BackgroundImageLayout = ImageLayout.Stretch;
            labelDeleteProcess.FlatStyle = FlatStyle.Flat;
            labelDeleteProcess.FlatAppearance.BorderSize = 0;
            labelDeleteProcess.ForeColor = Color.Transparent;

            // Delete is hidden under any of three licence flags, modify under only two of them.
            // Hiding a button leaves Enabled true, so StartWorkflow still reads the row as
            // stopped.
            labelDeleteProcess.Visible = !LicenceManager.OBS_isOBSXpress && !LicenceManager.OBS_IsScan4U && !LicenceManager.OBS_IsZalriRoToCloud;
            labelModifyProcess.Visible = !LicenceManager.OBS_IsScan4U && !LicenceManager.OBS_IsZalriRoToCloud;

            // Must be set before GetWorkflowInformations runs at the end of the constructor,
            // because that method loads this path.
            this.NameProcess = new FileInfo(OBSConst.WORKFLOWS_FOLDER + wfr.Workflow.Name + ".wf");
            this.wfr = wfr;

            // Click starts or stops the workflow. In Windows Forms, MouseUp is raised after Click,
            // so the MouseUp handler then redraws the icon from the manager's state.
            labelStartProcess.Click += new EventHandler(labelStartProcess_LinkClicked);
            labelStartProcess.MouseUp += new System.Windows.Forms.MouseEventHandler(this.labelStartProcess_MouseUp);

            labelModifyProcess.Click += new EventHandler(labelModifyProcess_LinkClicked);
            labelDeleteProcess.Click += new EventHandler(labelDeleteProcess_LinkClicked);
            labelNameProcess.MouseHover += new EventHandler(labelNameProcess_MouseHover);
            labelStartProcess.MouseHover += new EventHandler(labelStartProcess_MouseHover);
            labelModifyProcess.MouseHover += new EventHandler(labelModifyProcess_MouseHover);
            labelDeleteProcess.MouseHover += new EventHandler(labelDeleteProcess_MouseHover);

            this.tooltip = new ToolTip();
            this.tooltip.SetToolTip(labelModifyProcess, I18n._("frmMain.msg.ModifyWf"));
            this.tooltip.SetToolTip(labelDeleteProcess, I18n._("frmMain.msg.deletWf"));
            this.tooltip.Active = true;
            this.tooltip.IsBalloon = true;
            // Doubles the delay (500 ms by default, giving 1000 ms); setting AutomaticDelay also
            // rescales the related tooltip delays.
            this.tooltip.AutomaticDelay = this.tooltip.AutomaticDelay * 2;
            GetWorkflowInformations();
        }

        /// <summary>
        /// Asks the manager whether this runtime is started and redraws the icon and buttons to
        /// match. The cursor is reset after the try/catch, so it returns to the default even when
        /// an error was logged.
        /// </summary>
        private void labelStartProcess_MouseUp(object sender, EventArgs e)
        {
            try
            {
                frmMain.UctListWorkflows.Cursor = Cursors.WaitCursor;
                var isStart = frmMain.UctListWorkflows.WfManager.IsStartedWf(this.wfr);
                ModifyStateLabel(isStart);
            }
            catch (Exception ex)
            {
                LogFileManager.Error("Une erreur est survenue lors du démarrage/arrêt de la règle", this.GetType(), ex);
            }
            frmMain.UctListWorkflows.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Loads the .wf file and adopts its information dictionary. It then adds the "path"
        /// setting of the first plugin under PLUGIN_INPUT_PATH. If the plugin step throws, the
        /// loaded dictionary is kept without that entry.
        /// </summary>
        private void GetWorkflowInformations()
        {
            try
            {
                Workflow wf = WorkflowAPI.LoadWorkflowFromXML(this.NameProcess.FullName);

                WorkflowInformations = wf.WorkflowInformations;
                if (WorkflowInformations != null)
                {
                    // Plugin index 0 is treated as the input plugin, as it is in the delete
                    // handler.
                    WorkflowInformations.Add(OBSConst.PLUGIN_INPUT_PATH, wf.WorkflowConfiguration.WorkflowPlugins[0].Config["path"]);
                }
                return;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        #endregion

        #region EvenementMethods
        /// <summary>
        /// Builds the text shown on hover: an "Input :" line and a name : location line, then one
        /// pair of lines per output. If a lookup fails, the error is logged and the label keeps its
        /// previous tooltip.
        /// </summary>
        private void labelNameProcess_MouseHover(object sender, EventArgs e)
        {
            try
            {
                string tooltipText = "Input : " + WorkflowInformations[OBSConst.INPUT_TYPE] + "\n";
                tooltipText += WorkflowInformations[OBSConst.PLUGIN_INPUT_NAME] + " : " + WorkflowInformations[OBSConst.INPUT_LOCATION_SPEC] + "\n";

                // Outputs are numbered from 1 and read until the first missing number. Example:
                // with OUTPUT_TYPE keys for 1 and 2, two blocks are added and the loop stops at 3.
                // A gap in the numbering hides every output after it.
                for (int i = 1; WorkflowInformations.ContainsKey(OBSConst.OUTPUT_TYPE + i); ++i)
                {
                    tooltipText += "Output : " + WorkflowInformations[OBSConst.OUTPUT_TYPE + i] + "\n";
                    tooltipText += WorkflowInformations[OBSConst.PLUGIN_OUTPUT_NAME + i] + " : " + WorkflowInformations[OBSConst.OUTPUT_LOCATION_SPEC + i] + "\n";
                }
                this.tooltip.SetToolTip(labelNameProcess, tooltipText);
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        /// <summary>
        /// Chooses the Stop or Start text from the manager's current state, not from the icon.
        /// </summary>
        private void labelStartProcess_MouseHover(object sender, EventArgs e)
        {
            if (frmMain.UctListWorkflows.WfManager.IsStartedWf(this.wfr) == true)
                this.tooltip.SetToolTip(labelStartProcess, I18n._("frmMain.msg.StopWf"));
            else
                this.tooltip.SetToolTip(labelStartProcess, I18n._("frmMain.msg.StartWf"));
        }

        /// <summary>
        /// Sets the same text the constructor set, and only while the button is enabled.
        /// </summary>
        private void labelModifyProcess_MouseHover(object sender, EventArgs e)
        {
            if (((Button)sender).Enabled == true)
            {
                this.tooltip.SetToolTip(labelModifyProcess, I18n._("frmMain.msg.ModifyWf"));
            }


        }
        private void labelDeleteProcess_MouseHover(object sender, EventArgs e)
        {
            if (((Button)sender).Enabled == true)
            {
                this.tooltip.SetToolTip(labelDeleteProcess, I18n._("frmMain.msg.deletWf"));
            }
        }

        //Suppression d'une règles
        private void labelDeleteProcess_LinkClicked(object sender, EventArgs e)
        {
            // Runs only after the user answers Yes. For workflows whose first plugin is
            // OBSPluginInputEIP, it deletes this workflow's .xcf file in the folder of each
            // configured device. Each per-file error is logged and skipped. A failure to load the
            // workflow is logged too, and the .wf file is still deleted afterwards.
            if (MessageBox.Show(I18n._("Classement.msg.deletefile"), I18n._("frmMain.msg.Information"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                try
                {
                var wf = WorkflowAPI.LoadWorkflowFromXML(nameProcess.FullName);
                if (wf.WorkflowConfiguration.WorkflowPlugins[0].Name == "OBSPluginInputEIP")
                {
                    // delete xcf files.
                    List<Mfp> ListMfp = GetListMFP();
                    foreach (Mfp mfp in ListMfp)
                    {
                        try
                        {
                            // The path is XCF_EIP_FOLDER + device IP + "\" + workflow name +
                            // ".xcf". FileInfo.Delete does nothing when the file does not exist.
                            new FileInfo(OBSConst.XCF_EIP_FOLDER + mfp.IpAdress + "\\" + wf.Name + ".xcf").Delete();
                        }
                        catch (Exception e1) { LogFileManager.Error(e1.Message, this.GetType(), e1); }
                    }
                }
                }
                catch (Exception ex) { LogFileManager.Error(ex.Message, this.GetType(), ex); }

                // The row's controls are disposed only after the workflow file is removed; then
                // the list control is asked to update.
                File.Delete(nameProcess.FullName);
                labelDeleteProcess.Dispose();
                labelModifyProcess.Dispose();
                labelStartProcess.Dispose();
                labelNameProcess.Dispose();
                frmMain.UctListWorkflows.UpdateWorkflows();
            }
        }
        /// <summary>
        /// Reads every *.setting file in EIP_FOLDER as an Mfp and decrypts its password. A file
        /// that fails to load or decrypt is skipped silently. If the folder itself cannot be read,
        /// the error is logged and an empty list is returned.
        /// </summary>
        private List<Mfp> GetListMFP()
        {
            List<Mfp> listMfp = new List<Mfp>();
            try
            {
                DirectoryInfo eipConfigDirectory = new DirectoryInfo(OBSConst.EIP_FOLDER);
                Mfp mfp = null;
                foreach (FileInfo file in eipConfigDirectory.GetFiles("*.setting"))
                {
                    try
                    {
                        mfp = new Mfp();
                        mfp = ObjectXMLSerializer<Mfp>.Load(file.FullName);
                        mfp.Password = Utility.DecryptString(mfp.Password);
                        listMfp.Add(mfp);
                    }
                    catch { }
                }
                return listMfp;
            }
            catch (Exception e2)
            {
                LogFileManager.Error("", this.GetType(), e2);
            }

            return new List<Mfp>();
        }

        /// <summary>
        /// Opens this workflow for editing. It refreshes the plugin list, clears plugins left from
        /// a previous edit, opens the workflow in the creation manager and then in the creation
        /// control. Finally it swaps the list control out of its parent and docks the creation
        /// control in its place.
        /// </summary>
        private void labelModifyProcess_LinkClicked(object sender, EventArgs e)
        {
            try
            {
                LogFileManager.Info("Begin update with updatePlugin method : " + DateTime.Now, this.GetType(), null);

                

                frmMain.UctListWorkflows.Cursor = Cursors.WaitCursor;
                Workflow wf = WorkflowAPI.LoadWorkflowFromXML(this.nameProcess.FullName);

                frmMain.UctWorkflowCreation.WorkflowManager.UpdatePlugins();

                frmMain.UctWorkflowCreation.WorkflowManager.ClearPlugins();
                frmMain.UctWorkflowCreation.WorkflowManager.OpenWorkflow(wf);

                frmMain.UctWorkflowCreation.OpenWorkflow();

                // The parent is captured before Controls.Clear, because clearing detaches the list
                // control and its Parent becomes null.
                Control c = frmMain.UctListWorkflows.Parent;
                frmMain.UctListWorkflows.Parent.Controls.Clear();

                frmMain.UctWorkflowCreation.Parent = c;
                frmMain.UctWorkflowCreation.Dock = DockStyle.Fill;

                frmMain.UctListWorkflows.Cursor = Cursors.Default;
                LogFileManager.Info("End update : " + DateTime.Now, this.GetType(), null);
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
                // Back default cursor if case of error
                frmMain.UctListWorkflows.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Click handler for the start icon. It toggles the workflow through StartWorkflow.
        /// </summary>
        public void labelStartProcess_LinkClicked(object sender, EventArgs e)
        {
            //Lancement du thread pour monitorer les règles
            StartWorkflow();
        }

        //Lancer une règle à partir du thread/ Si thread == null on lance directement l'une après l'autre
        private void StartWorkflow()
        {
            // Both buttons enabled means stopped, so a click starts the workflow; otherwise it
            // stops it.
            try
            {

                // Start workflow
                if (this.labelModifyProcess.Enabled && this.labelDeleteProcess.Enabled)
                {
                    #region ThreadStart
                    // When the manager refuses to start, only an information box is shown, and
                    // buttons and settings stay unchanged.
                    if (frmMain.UctListWorkflows.WfManager.CheckConventionStarting(this.wfr) == true)
                    {
                        bool startAsync = false;

                        // Outside service mode, or for a SEMI_AUTO workflow, the runtime goes into
                        // the shared started list and is marked "ON". It is then run by a
                        // background thread. In every other case start is called directly, and its
                        // result is stored in startAsync.
                        if (((Program.BServiceMode == false)) || (wfr != null && WorkflowAPI.GetWorkflowType(wfr.Workflow) == "SEMI_AUTO"))
                        {
                            // Add workflow of list of running workflows
                            if (frmMain.UctListWorkflows.WfManager.StartedWorkflowRuntimes == null)
                                frmMain.UctListWorkflows.WfManager.StartedWorkflowRuntimes = new List<WorkflowRunTime>();
                            frmMain.UctListWorkflows.WfManager.StartedWorkflowRuntimes.Add(this.wfr);

                            this.wfr.ExecutionState = "ON";

                            // si le thread n'a pas ete lance
                            if (frmMain.UctListWorkflows.WfManager.StartWorkflowsThread == null)
                            {
                                // A thread is created only while the manager holds none. Its
                                // StartWf passes the runtime of the row whose click created it.
                                frmMain.UctListWorkflows.WfManager.StartWorkflowsThread = new Thread(new ThreadStart(StartWf));

                                // Start thread
                                frmMain.UctListWorkflows.WfManager.StartWorkflowsThread.Start();
                            }
                        }
                        else startAsync = frmMain.UctListWorkflows.WfManager.start(this.wfr);

                        // Example: start returns true, so both buttons are disabled and
                        // SaveModelsSettings gets false. On the thread path startAsync stays
                        // false, so the buttons stay enabled and it gets true.
                        labelModifyProcess.Enabled = !startAsync;
                        labelDeleteProcess.Enabled = !startAsync;
                        // GetModelSettings returns null when there is no AlveDex
                        // plugin or loading fails, and that null is passed on as is.
                        Utility.SaveModelsSettings(!startAsync, GetModelSettings());
                    }
                    #endregion
                    else
                    {
                        MessageBox.Show(I18n._("WorkflowManager.msg.Wfstart1") + "\n" + I18n._("WorkflowManager.msg.Wfstart2"), I18n._("frmMain.msg.Information"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }

                // Stop workflow
                else
                {
                    // Stop path: stops the runtime, re-enables both buttons so the next click
                    // starts again, and saves the model settings with false.
                    frmMain.UctListWorkflows.WfManager.stop(this.wfr);
                    labelModifyProcess.Enabled = true;
                    labelDeleteProcess.Enabled = true;
                    Utility.SaveModelsSettings(false, GetModelSettings());
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("labelStartProcess_LinkClicked", this.GetType(), ex);
            }
        }

        //Lancement du thread pour monitorer les règles
        public void StartWf()
        {
            // Body of the background thread. Exceptions are caught here, since an unhandled
            // exception on a worker thread ends the process.
            try
            {
                frmMain.UctListWorkflows.WfManager.start(this.wfr);
            }
            catch (Exception ex)
            {
                LogFileManager.Error("ModifyStateLabel", this.GetType(), ex);
            }
        }

        /// <summary>
        /// Reloads the .wf file from disk on each call. It looks up the plugin named "AlveDex" and
        /// turns its TypeOfModel setting into a model list.
        /// </summary>
        private List<Model> GetModelSettings()
        {
            try
            {
                Workflow wf = WorkflowAPI.LoadWorkflowFromXML(NameProcess.FullName);
                WorkflowPlugin wfPlugin = wf.WorkflowConfiguration.WorkflowPlugins.Find(Wfplugin => Wfplugin.Name == "AlveDex");

                if (wfPlugin == null)
                    return null;

                return Utility.GetSelectedModels(wfPlugin.Config["TypeOfModel"]);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Started shows the start image and disables modify and delete. StartWorkflow reads those
        /// disabled buttons as running, so the next click stops the workflow. Each call loads a new
        /// image from file.
        /// </summary>
        private void ModifyStateLabel(bool started)
        {
            try
            {

                if (started == true)
                {
                    this.labelStartProcess.Image = Image.FromFile(OBSConst.labelStartProcessBackgroundImage);
                    this.labelModifyProcess.Enabled = false;
                    this.labelDeleteProcess.Enabled = false;
                }
                else
                {
                    this.labelStartProcess.Image = Image.FromFile(OBSConst.labelStopProcessBackgroundImage);
                    this.labelModifyProcess.Enabled = true;
                    this.labelDeleteProcess.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("ModifyStateLabel", this.GetType(), ex);
            }
        }
        #endregion
    }
}
