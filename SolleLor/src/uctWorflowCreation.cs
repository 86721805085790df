/*
 * Hosts the screen where a workflow is created or edited: one input plugin chosen by radio button,
 * any number of processing and output plugins chosen by check boxes, a name and two page options.
 * OpenWorkflow builds one child control per plugin known to WorkflowManager, puts the controls
 * into the three group boxes, ticks those already in the workflow and fills
 * WorkflowManager.ChoosenPlugins. Ticking a plugin disables every unticked control that the XML
 * file at OBSConst.SEMANTIC_PLUGINS_FILE does not list as compatible with it, and unticking lifts
 * those exclusions again. Ticking a processing plugin also updates the IsIncluded flag of shared
 * indexes and the validity of some dependent plugins. Saving copies the form into the workflow,
 * rebuilds ChoosenPlugins, runs VerifyConfiguration and, on success, saves and swaps back to the
 * workflow list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using DRADEZA;
using OPI;

namespace SolleLor
{
    public partial class uctWorflowCreation : UserControl
    {
        /// <summary>
        /// Input plugin currently selected. It is set by RadioButtonPluginInput_CheckedChanged, or
        /// on save from the workflow's first plugin, and read by the compatibility refresh,
        /// ConfigurePlugin, FillChoosenPlugins and VerifyConfiguration. It stays null until a radio
        /// button is ticked.
        /// </summary>
        private PluginInput _pluginInput;
        /// <summary>
        /// Every plugin control built by OpenWorkflow, in the order of WorkflowManager.Plugins; the
        /// three typed lists below hold the same controls split by kind, and those are what
        /// UpdateControlPlugins puts on screen.
        /// </summary>
        private List<Control> _pluginControls;
        private List<uctPluginInput> _pluginInputControls;
        private List<uctPluginProcessing> _pluginProcessingControls;
        private List<uctPluginOutput> _pluginOutputControls;
        /// <summary>
        /// Guard shared by the check box handlers: while it is true they return at once, so Checked
        /// changes made during a handler or during the input's compatibility rebuild do not run the
        /// full handler again. Each handler also resets it in its catch block, so a logged
        /// exception does not leave every check box inert.
        /// </summary>
        private bool recursion = false;
        private object ObjRdio = null;
        string actiontype = "NEW_WF";
        /// <summary>
        /// Vertical step in pixels between plugin controls of one group; OpenWorkflow places the
        /// n-th control of a group at y = 20 + 30 * n, so the third one (n = 2) sits at y = 80.
        /// </summary>
        private int pasVertical = 30;
        /// <summary>
        /// Text built by VerifyConfiguration and shown by btnSaveWorkflow_Click when verification
        /// fails; it is reset at the start of every VerifyConfiguration call.
        /// </summary>
        private string errorMessage = "";

        /// <summary>
        /// OpenWorkflow replaces these lists with new ones on each call; UpdateControlPlugins reads
        /// the three typed lists, not this one.
        /// </summary>
        public List<Control> PluginControls
        {
            get { return _pluginControls; }
            set { _pluginControls = value; }
        }

        public List<uctPluginInput> PluginInputControls
        {
            get { return _pluginInputControls; }
            set { _pluginInputControls = value; }
        }

        public List<uctPluginProcessing> PluginProcessingControls
        {
            get { return _pluginProcessingControls; }
            set { _pluginProcessingControls = value; }
        }

        public List<uctPluginOutput> PluginOutputControls
        {
            get { return _pluginOutputControls; }
            set { _pluginOutputControls = value; }
        }

        public uctListWorkflows UctListWorkflows { get; set; }
        /// <summary>
        /// Created and loaded by the constructor; OpenWorkflow reads its Workflow and Plugins, and
        /// every handler finds a plugin by passing a control's Name to its getPluginByName.
        /// </summary>
        public WorkflowManager WorkflowManager { get; set; }

        public PluginInput PluginInput
        {
            get { return _pluginInput; }
            set { _pluginInput = value; }
        }

        /// <summary>
        /// The order matters: InitializeComponent must create the controls before Traduction and
        /// CustomUI set their texts, colours and images, and the manager loads its plugins and
        /// workflow information here so that OpenWorkflow can read them later.
        /// </summary>
        public uctWorflowCreation()
        {
            InitializeComponent();
            this.WorkflowManager = new WorkflowManager();
            this.WorkflowManager.UpdatePlugins();
            this.WorkflowManager.UpdateWorkflowInformations();
            actiontype = "NEW_WF";
            Traduction();
            // The workflow name box is editable only when none of the three TalraZo.LicenceManager
            // flags is set.
            txtWorkflowName.Enabled = !TalraZo.LicenceManager.OBS_isOBSXpress && !TalraZo.LicenceManager.OBS_IsScan4U && !TalraZo.LicenceManager.OBS_IsZalriRoToCloud;
            CustomUI();
        }

        /// <summary>
        /// Replaces the designer texts with strings looked up through I18n._ by key; the save
        /// button uses the key "Valider" rather than a key named after a control.
        /// </summary>
        private void Traduction()
        {
            gbxOutputPlugins.Text = I18n._("gbxOutputPlugins.Text");
            gbxInputPlugins.Text = I18n._("gbxInputPlugins.Text");

            btnCancelWorkflow.Text = I18n._("btnCancel.Text");
            gbxProcessingPlugins.Text = I18n._("gbxProcessingPlugins.Text");
            btnSaveWorkflow.Text = I18n._("Valider");
            gbxWorkflowName.Text = I18n._("gbxWorkflowName.Text");
            gbxAdvancedParameters.Text= I18n._("gbxAdvancedParameters.Text");
            chkbxAutomaticOrientation.Text= I18n._("chkbxAutomaticOrientation.Text");
            chkbxDeleteBlankPages.Text= I18n._("chkbxDeleteBlankPages.Text");
        }

        /// <summary>
        /// Overrides the designer's orange group box colour with OBSConst.gbxForeColor and loads
        /// both button images from the paths in OBSConst; the hover handlers at the end swap
        /// between these images and their hover variants.
        /// </summary>
        private void CustomUI()
        {
            gbxWorkflowName.ForeColor = OBSConst.gbxForeColor;
            gbxAdvancedParameters.ForeColor = OBSConst.gbxForeColor;
            gbxOutputPlugins.ForeColor = OBSConst.gbxForeColor;
            gbxInputPlugins.ForeColor = OBSConst.gbxForeColor;
            gbxProcessingPlugins.ForeColor = OBSConst.gbxForeColor;

            btnSaveWorkflow.BackgroundImage = Image.FromFile(OBSConst.btnOKBackgroundImage);
            btnCancelWorkflow.BackgroundImage = Image.FromFile(OBSConst.btnCancelBackgroundImage);
        }

        /// <summary>
        /// Moves the controls of the three typed lists into their group boxes after emptying the
        /// boxes. The lists must be filled first, as OpenWorkflow does; if one is null the
        /// exception is logged and the boxes are left empty or partly filled, since
        /// ClearControlPlugin has already run.
        /// </summary>
        public void UpdateControlPlugins()
        {
            try
            {
                ClearControlPlugin();
                int nbPluginsCharges = 0;
                for (int i = 0; i < PluginInputControls.Count; i++)
                {
                    gbxInputPlugins.Controls.Add(PluginInputControls[i]);
                }
                nbPluginsCharges++;
                for (int i = 0; i < PluginProcessingControls.Count; i++)
                {
                    gbxProcessingPlugins.Controls.Add(PluginProcessingControls[i]);
                }
                for (int i = 0; i < PluginOutputControls.Count; i++)
                {
                    gbxOutputPlugins.Controls.Add(PluginOutputControls[i]);
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        /// <summary>
        /// ResetListPlugins, the compatibility methods, VerifyGlobalCompatibilities and
        /// FillChoosenPlugins all read these boxes, so after this call they see no plugins until
        /// UpdateControlPlugins runs again.
        /// </summary>
        public void ClearControlPlugin()
        {
            try
            {
                gbxInputPlugins.Controls.Clear();
                gbxProcessingPlugins.Controls.Clear();
                gbxOutputPlugins.Controls.Clear();
            }
            catch (Exception ex)
            {
                LogFileManager.Error("ClearControl", this.GetType(), ex);
            }
        }

        /// <summary>
        /// Rebuilds the compatibility state from scratch: every processing and output control is
        /// enabled, unticked ones get the cross image, ticked ones keep their current image, and
        /// the exclusions of each ticked processing plugin are applied again. Output and input
        /// exclusions are not reapplied here; both callers follow with GetListOfCompatiblePlugins
        /// for one plugin.
        /// </summary>
        private void ResetListPlugins()
        {
            try
            {
                // The foreach casts each child to uctPluginProcessing, which holds because
                // UpdateControlPlugins only puts such controls in this box.
                foreach (uctPluginProcessing puproc in gbxProcessingPlugins.Controls)
                {
                    puproc.Enabled = true;
                    // The current image is kept so that a ticked plugin shows the same validate or
                    // cross image as before the reset.
                    Bitmap backup_img = (Bitmap)puproc.PictureBoxPluginProcessing.Image;

                    if (puproc.CheckBoxPluginProcessing.Checked == false)
                    {
                        puproc.PictureBoxPluginProcessing.Image = Image.FromFile(OBSConst.lblCross24BackgroundImage);
                    }
                    else
                    {
                        if (puproc.Enabled)
                        {
                            puproc.PictureBoxPluginProcessing.Image = backup_img;
                        }
                    }
                }

                foreach (uctPluginOutput puoutput in gbxOutputPlugins.Controls)
                {
                    puoutput.Enabled = true;
                    //Récupération de l'image selon s'il est configuré ou non
                    Bitmap backup_img = (Bitmap)puoutput.PictureBoxPluginOutput.Image;

                    if (puoutput.CheckBoxPluginOutput.Checked == false)
                    {
                        puoutput.PictureBoxPluginOutput.Image = Image.FromFile(OBSConst.lblCross24BackgroundImage);
                    }
                    else
                    {
                        puoutput.PictureBoxPluginOutput.Image = backup_img;
                    }
                }

                foreach (uctPluginProcessing puproc in gbxProcessingPlugins.Controls)
                {
                    // Reapplies the exclusions of each ticked processing plugin on top of the
                    // all-enabled state set by the two loops above.
                    if (puproc.CheckBoxPluginProcessing.Checked) { GetListOfCompatiblePlugins(puproc.Name); };
                }

                //A la création d'un workflow, si on vide le WorkflowName, il faut également vider la liste des plugins
                if (txtWorkflowName.Text.Trim() == "")
                    this.WorkflowManager.ChoosenPlugins = new List<Plugin>();
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }


        /// <summary>
        /// Disables every unticked processing and output control that the XML does not list as
        /// compatible with pluginName; ticked controls stay enabled. Compatibility means that the
        /// root's child element named pluginName has a child element named after the other control.
        /// For example, with &lt;A&gt;&lt;B/&gt;&lt;/A&gt; under the root, a call for A leaves an
        /// unticked B enabled, disables an unticked C, and leaves a ticked C enabled.
        /// </summary>
        private void GetListOfCompatiblePlugins(string pluginName)
        {
            try
            {
                // The file is read again on every call. If the root has no element named
                // pluginName, Element returns null, the next Element call throws, and the
                // exception is logged with the remaining controls unchanged.
                XElement rawXML = XElement.Load(OBSConst.SEMANTIC_PLUGINS_FILE);
                int k = 0;
                foreach (uctPluginProcessing puproc in gbxProcessingPlugins.Controls)
                {
                    // Only controls that are still enabled and not named pluginName (compared
                    // ignoring case) are considered, so a call never re-enables anything, and
                    // successive calls add up to the union of their exclusions. Converting a
                    // missing XElement to string gives null, which is what marks the pair as
                    // incompatible.
                    if (puproc.Enabled && string.Compare(puproc.Name, pluginName, true) != 0 && (string)rawXML.Element(pluginName).Element(puproc.Name) == null)
                    {
                        // Setting Enabled to the Checked state keeps a ticked plugin usable even
                        // when it is incompatible, while an unticked one is greyed out so it
                        // cannot be ticked.
                        puproc.Enabled = puproc.CheckBoxPluginProcessing.Checked;
                    }
                }

                foreach (uctPluginOutput puoutput in gbxOutputPlugins.Controls)
                {
                    if (puoutput.Enabled && string.Compare(puoutput.Name, pluginName, true) != 0 && (string)rawXML.Element(pluginName).Element(puoutput.Name) == null)
                    {
                        puoutput.Enabled = puoutput.CheckBoxPluginOutput.Checked;
                    }
                    k++;
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        /// <summary>
        /// Called from both check box handlers when pluginName is unticked. As in
        /// GetListOfCompatiblePlugins, a missing pluginName element in the XML throws, and the
        /// exception is logged with the state left as far as it got.
        /// </summary>
        private void UnCheckAllIncompatiblePlugins(string pluginName)
        {
            try
            {
                XElement rawXML = XElement.Load(OBSConst.SEMANTIC_PLUGINS_FILE);
                int k = 0;
                foreach (uctPluginProcessing puproc in gbxProcessingPlugins.Controls)
                {
                    // This mirrors GetListOfCompatiblePlugins. It re-enables only the controls
                    // that the unchecked plugin would have disabled. A control that another
                    // checked plugin or the input also excludes is disabled again below.
                    if (!puproc.Enabled && string.Compare(puproc.Name, pluginName, true) != 0 && (string)rawXML.Element(pluginName).Element(puproc.Name) == null)
                    {
                        puproc.Enabled = true;
                    }
                }

                foreach (uctPluginOutput puoutput in gbxOutputPlugins.Controls)
                {
                    if (!puoutput.Enabled && string.Compare(puoutput.Name, pluginName, true) != 0 && (string)rawXML.Element(pluginName).Element(puoutput.Name) == null)
                    {
                        puoutput.Enabled = true;
                    }
                    k++;
                }

                // The order of these calls does not matter, because each
                // GetListOfCompatiblePlugins call only disables controls; the result is the union
                // of the exclusions of every ticked plugin and of the selected input.
                foreach (uctPluginProcessing puproc in gbxProcessingPlugins.Controls)
                {
                    if (puproc.CheckBoxPluginProcessing.Checked) { GetListOfCompatiblePlugins(puproc.Name); }
                }
                foreach (uctPluginOutput puoutput in gbxOutputPlugins.Controls)
                {
                    if (puoutput.CheckBoxPluginOutput.Checked) { GetListOfCompatiblePlugins(puoutput.Name); }
                }
                // The input is reapplied through the plugin object's Name, not through the radio
                // control.
                if (_pluginInput != null) { GetListOfCompatiblePlugins(_pluginInput.Name); }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        /// <summary>
        /// Builds the editing screen for WorkflowManager.Workflow. Each non-null plugin in
        /// WorkflowManager.Plugins gets a fresh control with its handlers attached, placed by its
        /// index within its own group. The calls after the loop must keep their order: the controls
        /// must be in the group boxes before VerifyGlobalCompatibilities ticks them, because
        /// ticking fires handlers that read the boxes, and FillChoosenPlugins must come after the
        /// ticks so it sees the final Checked states and the input chosen by the radio handler.
        /// </summary>
        public void OpenWorkflow()
        {
            try
            {
                int nbrInputs = 0;
                int nbrProcessings = 0;
                int nbrOutputs = 0;

                txtWorkflowName.Text = this.WorkflowManager.Workflow.Name;
                chkbxAutomaticOrientation.Checked = this.WorkflowManager.Workflow.ApplyAutomaticRotation;
                chkbxDeleteBlankPages.Checked = this.WorkflowManager.Workflow.DeleteBlankPages;

                // These three start as placeholders so that each loop branch can replace its own
                // variable; the input placeholder is also the control that receives the image
                // assignment when the first input plugin is met.
                uctPluginInput ctrlPluginInput = new uctPluginInput("");
                uctPluginOutput ctrlPluginOutput = new uctPluginOutput();
                uctPluginProcessing ctrlPluginProcessing = new uctPluginProcessing();
                PluginInputControls = new List<uctPluginInput>();
                PluginOutputControls = new List<uctPluginOutput>();
                PluginProcessingControls = new List<uctPluginProcessing>();
                PluginControls = new List<Control>();
                Plugin plugin;
                for (int i = 0; i < this.WorkflowManager.Plugins.Count; i++)
                {
                    if (this.WorkflowManager.Plugins[i]!=null)
                    {
                        plugin = this.WorkflowManager.Plugins[i];

                        if (plugin is PluginInput)
                        {
                            //le ctrlPLuginInput précédent a été crocheté (modif v5.2)
                            ctrlPluginInput.pictureBoxPluginInput.Image = Image.FromFile(OBSConst.lblValidate24BackgroundImage);

                            ctrlPluginInput = new uctPluginInput(plugin.Name);
                            // Each group counts its own controls, so the first input, processing
                            // and output controls all start at (20, 20) inside their own group
                            // box.
                            ctrlPluginInput.Location = new Point(20, +20 + (pasVertical * nbrInputs));
                            ctrlPluginInput.LinkLabelPluginInput.Text = plugin.getInfo();
                            ctrlPluginInput.LinkLabelPluginInput.LinkClicked += new LinkLabelLinkClickedEventHandler(LinkLabelPluginInput_LinkClicked);
                            // Handlers are attached before the controls are shown, so the Checked
                            // changes made later by VerifyGlobalCompatibilities already run them.
                            ctrlPluginInput.RadioButtonPluginInput.CheckedChanged += RadioButtonPluginInput_CheckedChanged;


                            PluginInputControls.Add(ctrlPluginInput);
                            PluginControls.Add(ctrlPluginInput);

                            nbrInputs++;
                        }
                        else if (plugin is PluginProcessing)
                        {
                            ctrlPluginProcessing = new uctPluginProcessing();
                            ctrlPluginProcessing.Location = new Point(20, +20 + (pasVertical * nbrProcessings));
                            // The control's Name is set to the plugin name because the handlers
                            // recover the plugin through getPluginByName on that Name, and the
                            // compatibility XML is keyed by it.
                            ctrlPluginProcessing.Name = plugin.Name;
                            ctrlPluginProcessing.LinkLabelPluginProcessing.Text = plugin.getInfo();
                            ctrlPluginProcessing.LinkLabelPluginProcessing.LinkClicked += new LinkLabelLinkClickedEventHandler(LinkLabelPluginProcessing_LinkClicked);
                            ctrlPluginProcessing.CheckBoxPluginProcessing.CheckedChanged += CheckBoxPluginProcessing_CheckedChanged;

                            PluginProcessingControls.Add(ctrlPluginProcessing);
                            PluginControls.Add(ctrlPluginProcessing);

                            nbrProcessings++;
                        }
                        else
                        {
                            // Every plugin that is neither a PluginInput nor a PluginProcessing
                            // lands here and gets an output control.
                            ctrlPluginOutput = new uctPluginOutput();
                            ctrlPluginOutput.Location = new Point(20, +20 + (pasVertical * nbrOutputs));
                            ctrlPluginOutput.Name = plugin.Name;
                            ctrlPluginOutput.LinkLabelPluginOutPut.Text = plugin.getInfo();
                            ctrlPluginOutput.LinkLabelPluginOutPut.LinkClicked += new LinkLabelLinkClickedEventHandler(LinkLabelPluginOutPut_LinkClicked);
                            ctrlPluginOutput.CheckBoxPluginOutput.CheckedChanged += CheckBoxPluginOutput_CheckedChanged;

                            PluginOutputControls.Add(ctrlPluginOutput);
                            PluginControls.Add(ctrlPluginOutput);

                            nbrOutputs++;
                        }
                    }
                }
                UpdateControlPlugins();
                VerifyGlobalCompatibilities();
                FillChoosenPlugins();
                FillOCRDependencies();
            }
            catch (Exception ex)
            {
                LogFileManager.Error("OpenWorkflow", this.GetType(), ex);
            }
        }

        /// <summary>
        /// Only makes the advanced parameters group visible; OpenWorkflow calls it as its last
        /// step.
        /// </summary>
        private void FillOCRDependencies()
        {
            try
            {
                gbxAdvancedParameters.Visible = true;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        /// <summary>
        /// Ticks on screen the plugins already in the workflow, as reported by
        /// WorkflowAPI.PluginInWorkflow for a freshly loaded plugin of the same name. Because the
        /// handlers are attached, ticking an input radio button selects _pluginInput and applies
        /// its exclusions, and ticking a processing or output box runs the matching check box
        /// handler; the validate image set afterwards overrides any image that handler chose.
        /// </summary>
        public void VerifyGlobalCompatibilities()
        {
            try
            {
                foreach (Control ctrl in gbxInputPlugins.Controls)
                {
                    // Input controls are matched by their Name; the processing and output loops
                    // below walk the typed lists instead of the boxes, which hold the same
                    // controls after UpdateControlPlugins.
                    if (ctrl is uctPluginInput && WorkflowAPI.PluginInWorkflow(this.WorkflowManager.Workflow, PluginAPI.loadPluginByName(ctrl.Name)))
                    {
                        ((uctPluginInput)ctrl).RadioButtonPluginInput.Checked = true;
                    }
                }

                foreach (uctPluginProcessing ctrlPluginProcessing in PluginProcessingControls)
                {
                    if (WorkflowAPI.PluginInWorkflow(this.WorkflowManager.Workflow, PluginAPI.loadPluginByName(ctrlPluginProcessing.Name)))
                    {
                        ctrlPluginProcessing.CheckBoxPluginProcessing.Checked = true;
                        ctrlPluginProcessing.PictureBoxPluginProcessing.Image = Image.FromFile(OBSConst.lblValidate24BackgroundImage);
                    }
                }

                foreach (uctPluginOutput ctrlPluginOutput in PluginOutputControls)
                {
                    if (WorkflowAPI.PluginInWorkflow(this.WorkflowManager.Workflow, PluginAPI.loadPluginByName(ctrlPluginOutput.Name)))
                    {
                        ctrlPluginOutput.CheckBoxPluginOutput.Checked = true;
                        ctrlPluginOutput.PictureBoxPluginOutput.Image = Image.FromFile(OBSConst.lblValidate24BackgroundImage);
                    }
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("VerifyGlobalCompatibilities", this.GetType(), ex);
            }
        }


        /// <summary>
        /// Runs both for the radio button being ticked and for the one being unticked. Each radio
        /// sits inside its own uctPluginInput, so WinForms does not make them mutually exclusive;
        /// on a tick this handler unticks the previously ticked one itself, which re-enters the
        /// handler for that one through the else branch.
        /// </summary>
        private void RadioButtonPluginInput_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (((RadioButton)sender).Checked == true)
                {
                    _pluginInput = (PluginInput)this.WorkflowManager.getPluginByName(((Control)sender).Parent.Name);

                    for (int i = 0; i < gbxInputPlugins.Controls.Count; i++)
                    {
                        if (gbxInputPlugins.Controls[i] is uctPluginInput)
                        {
                            //utilisé lorsqu'on décide de changer de Plugin input
                            try
                            {
                                // Only the selected input's picture box stays visible.
                                if (((uctPluginInput)gbxInputPlugins.Controls[i]).pluginInputName != ((Control)sender).Parent.Name)
                                {
                                    ((uctPluginInput)gbxInputPlugins.Controls[i]).RadioButtonPluginInput.Checked = false;
                                    ((uctPluginInput)gbxInputPlugins.Controls[i]).pictureBoxPluginInput.Visible = false;
                                }
                                else
                                {
                                    ((uctPluginInput)gbxInputPlugins.Controls[i]).pictureBoxPluginInput.Visible = true;
                                }

                                // Each input control's image follows the IsConfigured flag of its
                                // entry in WorkflowManager.Plugins: validate if configured, cross
                                // otherwise. FindIndex returns -1 for a name that is not in the
                                // list, the indexer then throws, and the inner catch logs it and
                                // moves on to the next control.
                                if (this.WorkflowManager.Plugins[this.WorkflowManager.Plugins.FindIndex(pl => pl.Name == ((uctPluginInput)gbxInputPlugins.Controls[i]).pluginInputName)].IsConfigured)
                                {
                                    ((uctPluginInput)gbxInputPlugins.Controls[i]).pictureBoxPluginInput.Image = Image.FromFile(OBSConst.lblValidate24BackgroundImage);
                                }
                                else
                                {
                                    ((uctPluginInput)gbxInputPlugins.Controls[i]).pictureBoxPluginInput.Image = Image.FromFile(OBSConst.lblCross24BackgroundImage);
                                }
                            }
                            catch (Exception ex)
                            {
                                LogFileManager.Error("", this.GetType(), ex);
                            }
                        }
                    }

                    ((uctPluginInput)((RadioButton)sender).Parent).LinkLabelPluginInput.LinkColor = Color.Blue;
                    ObjRdio = sender;
                    // recursion is raised while the compatibility state is rebuilt from this
                    // input, so the check box handlers return at once if anything fires them
                    // during the rebuild.
                    recursion = true;
                    ResetListPlugins();
                    // ResetListPlugins re-enables everything and reapplies the ticked processing
                    // plugins; this call then adds the exclusions of the newly chosen input.
                    GetListOfCompatiblePlugins(_pluginInput.Name);
                    recursion = false;
                }
                else
                {
                    ((uctPluginInput)((RadioButton)sender).Parent).LinkLabelPluginInput.LinkColor = Color.Black;
                }
            }
            catch (Exception ex)
            {
                // recursion is reset here because the exception may have been thrown between the
                // raise and the reset above.
                LogFileManager.Error("RadioButtonPluginInput_CheckedChanged", this.GetType(), ex);
                recursion = false;
            }
        }


        /// <summary>
        /// Handles a processing plugin being ticked or unticked. Unticking shows the cross, turns
        /// the link black (which makes clicks on it return early), marks the plugin's indexes as
        /// not included and lifts its exclusions; ticking applies its exclusions and includes its
        /// indexes.
        /// </summary>
        private void CheckBoxPluginProcessing_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // A call that arrives while another handler or the input rebuild holds the guard
                // returns before changing anything.
                if (recursion == true) return;
                recursion = true;
                if (((CheckBox)sender).Checked == false)
                {
                    ((uctPluginProcessing)((CheckBox)sender).Parent).PictureBoxPluginProcessing.Image = Image.FromFile(OBSConst.lblCross24BackgroundImage);
                    ((uctPluginProcessing)((CheckBox)sender).Parent).LinkLabelPluginProcessing.LinkColor = Color.Black;
                    affectIncludedIndexes(this.WorkflowManager.getPluginByName(((CheckBox)sender).Parent.Name), false);
                    UnCheckAllIncompatiblePlugins(((CheckBox)sender).Parent.Name);
                }
                else
                {
                    GetListOfCompatiblePlugins(((CheckBox)sender).Parent.Name);
                    affectIncludedIndexes(this.WorkflowManager.getPluginByName(((CheckBox)sender).Parent.Name), true);

                    //on change la couleur si le plugin est configurable de base (version 6.3), donc avec un lien en bleu it's okay
                    bool pluginIsConfigurable;
                    // The "configurable" attribute is parsed as a bool; a missing or unparsable
                    // value leaves pluginIsConfigurable false, so the plugin is treated as not
                    // configurable: its image switches to validate at once and its link keeps
                    // whatever colour it had.
                    bool.TryParse(PluginAPI.GetAttributeValue(((CheckBox)sender).Parent.Name, "configurable"), out pluginIsConfigurable);
                    if (pluginIsConfigurable)
                    {
                        ((uctPluginProcessing)((CheckBox)sender).Parent).LinkLabelPluginProcessing.LinkColor = Color.Blue;
                    }
                    else
                    {
                        //modif 6.3 : on valide le plugin processing s'il n'est pas configurable (dans le cas où il existait une version antérieure, le plugin ETA-BRIDGE par exemple)
                        ((uctPluginProcessing)((CheckBox)sender).Parent).PictureBoxPluginProcessing.Image = Image.FromFile(OBSConst.lblValidate24BackgroundImage);
                    }
                }
                recursion = false;

                // These three calls run after recursion is cleared and on every processing toggle,
                // whichever plugin it is. ValidatePluginObPortal and ValidatePluginWindowsFolder
                // have no try block of their own, so an exception in either is logged by the catch
                // below and skips the calls after it.
                ValidatePluginSQL(sender);

                //Validation du Plugin OB-Portal comme DM-Connexion - Si le plugin IndexSQL est utilisé, le plugin OB-Portal ne doit plus être valide
                ValidatePluginObPortal(sender);

                //Validation du Plugin WindowsFolder comme GED - Si le plugin LAD est utilisé, le plugin WindowsFolder comme GED ne doit plus être valide
                ValidatePluginWindowsFolder(sender);
            }
            catch (Exception ex)
            {
                LogFileManager.Error("CheckBoxPluginProcessing_CheckedChanged", this.GetType(), ex);
                recursion = false;
            }
        }

        /// <summary>
        /// Validation du plugin SQL
        /// </summary>
        /// <param name="sender"></param>
        private void ValidatePluginSQL(object sender)
        {
            try
            {
                // Does nothing when getPluginByName returns null for
                // OBSConst.ObsPluginProcessingIndexFromSql. When the toggled box is ticked,
                // validity is left to Utility.ValidateObsPluginProcessingSQL, with the plugin
                // named "AlveDex" as second argument; when it is unticked, validity is recomputed
                // here.
                Plugin plugIndexFromSQL = this.WorkflowManager.getPluginByName(OBSConst.ObsPluginProcessingIndexFromSql);
                if (plugIndexFromSQL != null)
                {
                    if (((CheckBox)sender).Checked)
                    {
                        Plugin plugLAD = this.WorkflowManager.getPluginByName("AlveDex");
                        Utility.ValidateObsPluginProcessingSQL(plugIndexFromSQL, plugLAD);
                    }
                    else
                    {

                        // IsConfigured becomes true only if every index produced by this plugin,
                        // matched on FriendlyName, has a configuration list holding an entry with
                        // an empty IdModel whose Requete is non-empty. With no such index, All
                        // returns true. For example, two indexes where one has an empty-IdModel
                        // entry with an empty Requete give false. The cast to List<IndexSQL>
                        // throws for any other Configurations type, and the catch logs it.
                        plugIndexFromSQL.IsConfigured = plugIndexFromSQL.ListIndex.Where(index => index.PluginProducer == plugIndexFromSQL.FriendlyName).ToList().All(
                            index =>
                            index.Configurations != null
                            && ((List<IndexSQL>)index.Configurations).Exists(config => config.IdModel == string.Empty)
                            && !string.IsNullOrEmpty(((List<IndexSQL>)index.Configurations).Find(config => config.IdModel == string.Empty).Requete));
                    }
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
                recursion = false;
            }
        }

        /// <summary>
        /// Validation du plugin OB-Portal comme DM-Connexion
        /// </summary>
        /// <param name="sender"></param>
        private void ValidatePluginObPortal(object sender)
        {
            // Does nothing when getPluginByName returns null for OBSConst.OBSPluginOutputOBPortal.
            // In the conditions below, && binds tighter than ||, so each line is one test that
            // pairs a processing plugin name with an index Type found in the portal outputs.
            Plugin plugOBPortal = this.WorkflowManager.getPluginByName(OBSConst.OBSPluginOutputOBPortal);
            if (plugOBPortal != null)
            {
                if (((CheckBox)sender).Checked == false)
                {
                    #region Validation du plugin OB-Portal comme DM-Connexion - Si le plugin IndexSQL est utilisé, le plugin OB-Portal ne doit plus être valide (Décochage d'un processing pouvant annuler DM-Connexion comme valide)
                    List<string> indexManagerProTypes = new List<string>() { "text", "alphanumeric", "formated", "number", "date", "decimal", "list" };

                    // Unticking one of these processing plugins while some portal output still has
                    // an index of the Type paired with its name marks the portal plugin and all
                    // its outputs invalid; unticking "AlveDex" does so whatever the index types.
                    // For example, unticking "VelvaTec" while a portal index has Type "barcode"
                    // invalidates the portal. The same names without a matching index Type make it
                    // valid again, and any other name leaves it untouched.
                    // Outputs.Cast<PortalOutput>() throws if an output has another type.
                    if (((CheckBox)sender).Parent.Name == "VelvaTec" && plugOBPortal.Outputs.Cast<PortalOutput>().Any(p => p.Indexes.Any(i => i.Type == "barcode")) ||
                        ((CheckBox)sender).Parent.Name == "OBSPluginProcessingIndexFromSQL" && plugOBPortal.Outputs.Cast<PortalOutput>().Any(p => p.Indexes.Any(i => i.Type == "IndexFromSql")) ||
                        ((CheckBox)sender).Parent.Name == "OBSPluginProcessingFileName2Index" && plugOBPortal.Outputs.Cast<PortalOutput>().Any(p => p.Indexes.Any(i => i.Type == "FileToIndex")) ||
                        ((CheckBox)sender).Parent.Name == "AlveDex" ||
                        ((CheckBox)sender).Parent.Name == "OBSPluginProcessingIndexManagerPro" && plugOBPortal.Outputs.Cast<PortalOutput>().Any(p => p.Indexes.Any(i => indexManagerProTypes.Contains(i.Type))) ||
                        ((CheckBox)sender).Parent.Name == "OBSPluginProcessingSpoolPrint" && plugOBPortal.Outputs.Cast<PortalOutput>().Any(p => p.Indexes.Any(i => i.Type == "SpoolPrint")))
                    {
                        plugOBPortal.IsConfigured = false;
                        foreach (Output outPut in plugOBPortal.Outputs)
                        {
                            ((PortalOutput)outPut).IsValide = false;
                        }
                    }
                    else if (((CheckBox)sender).Parent.Name == "VelvaTec" && !plugOBPortal.Outputs.Cast<PortalOutput>().Any(p => p.Indexes.Any(i => i.Type == "barcode")) ||
                        ((CheckBox)sender).Parent.Name == "OBSPluginProcessingIndexFromSQL" && !plugOBPortal.Outputs.Cast<PortalOutput>().Any(p => p.Indexes.Any(i => i.Type == "IndexFromSql")) ||
                        ((CheckBox)sender).Parent.Name == "OBSPluginProcessingFileName2Index" && !plugOBPortal.Outputs.Cast<PortalOutput>().Any(p => p.Indexes.Any(i => i.Type == "FileToIndex")) ||
                        ((CheckBox)sender).Parent.Name == "OBSPluginProcessingIndexManagerPro" && !plugOBPortal.Outputs.Cast<PortalOutput>().Any(p => p.Indexes.Any(i => indexManagerProTypes.Contains(i.Type))) ||
                        ((CheckBox)sender).Parent.Name == "OBSPluginProcessingSpoolPrint" && !plugOBPortal.Outputs.Cast<PortalOutput>().Any(p => p.Indexes.Any(i => i.Type == "SpoolPrint")))
                    {
                        //Le décochage d'un processing dont aucun index n'est utilisé par OB-Portal le laisse valide
                        plugOBPortal.IsConfigured = true;
                        foreach (Output outPut in plugOBPortal.Outputs)
                        {
                            ((PortalOutput)outPut).IsValide = true;
                        }
                    }
                    #endregion

                }
                else
                {
                    //On revalide OBPortal sauf si IndexSQL non Valide -> Function ValidateObsPluginOutputObPortal
                    Plugin plugLAD = this.WorkflowManager.getPluginByName("AlveDex");
                    // Ticking any processing plugin hands revalidation of the portal plugin to
                    // Utility.ValidateObsPluginOutputObPortal, together with the plugin named
                    // "AlveDex".
                    Utility.ValidateObsPluginOutputObPortal(plugOBPortal, plugLAD);
                }
            }
        }

        /// <summary>
        /// Validation du plugin WindowsFolder comme GED
        /// </summary>
        /// <param name="sender"></param>
        private void ValidatePluginWindowsFolder(object sender)
        {
            // Does nothing when getPluginByName returns null for
            // OBSConst.ObsPluginOutputWindowsFolder. Unticking "AlveDex" is the only case that
            // invalidates the folder plugin and all its outputs; unticking any other processing
            // plugin leaves it unchanged, and ticking any processing plugin passes it, with the
            // "AlveDex" plugin, to Utility.ValidateObsPluginOutputWindows.
            Plugin plugWindowsFolder = this.WorkflowManager.getPluginByName(OBSConst.ObsPluginOutputWindowsFolder);
            if (plugWindowsFolder != null)
            {
                if (((CheckBox)sender).Checked == false)
                {
                    //Décochage d'un processing pouvant annuler WindowsFolder comme valide
                    if (((CheckBox)sender).Parent.Name == "AlveDex")
                    {
                        plugWindowsFolder.IsConfigured = false;
                        foreach (Output outPut in plugWindowsFolder.Outputs)
                        {
                            ((WindowsOutput)outPut).IsValide = false;
                        }
                    }
                }
                else
                {
                    //WindowsFolder comme GED - On revalide windowsFolder -> Function ValidateObsPluginOutputWindows
                    Plugin plugLAD = this.WorkflowManager.getPluginByName("AlveDex");
                    Utility.ValidateObsPluginOutputWindows(plugWindowsFolder, plugLAD);
                }
            }
        }

        /// <summary>
        /// Output counterpart of the processing handler: unticking shows the cross, turns the link
        /// black and lifts the plugin's exclusions; ticking applies them and turns the link blue so
        /// it can be clicked to configure the plugin. Unlike the processing handler, it does not
        /// touch index inclusion or the validity of dependent plugins.
        /// </summary>
        private void CheckBoxPluginOutput_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (recursion == true) return;
                recursion = true;
                if (((CheckBox)sender).Checked == false)
                {
                    ((uctPluginOutput)((CheckBox)sender).Parent).PictureBoxPluginOutput.Image = Image.FromFile(OBSConst.lblCross24BackgroundImage);
                    ((uctPluginOutput)((CheckBox)sender).Parent).LinkLabelPluginOutPut.LinkColor = Color.Black;
                    UnCheckAllIncompatiblePlugins(((CheckBox)sender).Parent.Name);
                }
                else
                {
                    GetListOfCompatiblePlugins(((CheckBox)sender).Parent.Name);
                    ((uctPluginOutput)((CheckBox)sender).Parent).LinkLabelPluginOutPut.LinkColor = Color.Blue;
                }


                List<Plugin> outputPlugins = new List<Plugin>();
                for (int i = 0; i < gbxOutputPlugins.Controls.Count; i++)
                {
                    if (gbxOutputPlugins.Controls[i] is uctPluginOutput && ((uctPluginOutput)gbxOutputPlugins.Controls[i]).CheckBoxPluginOutput.Checked)
                    {
                        outputPlugins.Add(this.WorkflowManager.getPluginByName(gbxOutputPlugins.Controls[i].Name));
                    }
                }

                recursion = false;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
                recursion = false;
            }
        }

        /// <summary>
        /// Opens the admin dialog of the input plugin whose control holds the clicked link; a black
        /// link marks an input that is not selected, and the click is then ignored. If dialogResult
        /// is false afterwards, nothing is copied back. When the plugin ends up configured, its
        /// control shows the validate image and the compatibility state is rebuilt with this
        /// input's exclusions on top.
        /// </summary>
        private void LinkLabelPluginInput_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                if (((LinkLabel)sender).LinkColor == Color.Black)
                {
                    return;
                }

                Plugin plugin = this.WorkflowManager.getPluginByName(((Control)sender).Parent.Name);
                plugin.FillAdminUI();
                plugin.AdminUI.ShowDialog();

                if (!plugin.dialogResult)
                    return;

                if (plugin.IsConfigured)
                {
                    if (plugin is PluginInput)
                    {
                        for (int i = 0; i < gbxInputPlugins.Controls.Count; i++)
                        {
                            // Casts every child of the input box to uctPluginInput, which holds
                            // because UpdateControlPlugins fills that box only with such controls.
                            if (((uctPluginInput)gbxInputPlugins.Controls[i]).pluginInputName.Equals(plugin.Name))
                            {
                                ((uctPluginInput)gbxInputPlugins.Controls[i]).pictureBoxPluginInput.Image = Image.FromFile(OBSConst.lblValidate24BackgroundImage);
                            }
                        }
                    }

                    ResetListPlugins();
                    GetListOfCompatiblePlugins(((Control)sender).Parent.Name);
                }
                // IsConfigured, and the index list read from PluginAPI.ListIndex after the dialog,
                // are written to the entry with the same name in WorkflowManager.Plugins;
                // FindIndex returns -1 for a missing name, the indexer then throws, and the catch
                // logs it.
                this.WorkflowManager.Plugins[this.WorkflowManager.Plugins.FindIndex(pl => pl.Name == plugin.Name)].IsConfigured = plugin.IsConfigured;
                this.WorkflowManager.Plugins[this.WorkflowManager.Plugins.FindIndex(pl => pl.Name == plugin.Name)].ListIndex = PluginAPI.ListIndex;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("LinkLabelPluginInput_LinkClicked", this.GetType(), ex);
            }
        }

        /// <summary>
        /// Processing and output links both go on to ConfigurePlugin once the black-link guard lets
        /// the click through; their handlers set the link blue when the plugin is ticked and black
        /// when it is unticked.
        /// </summary>
        private void LinkLabelPluginProcessing_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                if (((LinkLabel)sender).LinkColor == Color.Black)
                {
                    return;
                }
                ConfigurePlugin(sender);
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }


        private void LinkLabelPluginOutPut_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                if (((LinkLabel)sender).LinkColor == Color.Black)
                {
                    return;
                }
                ConfigurePlugin(sender);

            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        /// <summary>
        /// Passes the plugin behind the clicked link what its admin dialog needs from the rest of
        /// the form, shows the dialog modally with this control as owner, then records the outcome.
        /// It passes the selected input's "format" as InputType, the workflow name and the
        /// "AlveDex" model type to outputs, and the indexes of all ticked processing plugins as
        /// ListIndex.
        /// </summary>
        public void ConfigurePlugin(object sender)
        {
            try
            {
                Plugin plugin = this.WorkflowManager.getPluginByName(((Control)sender).Parent.Name);
                // InputType is overwritten only when an input is selected and its Config has a
                // "format" key; otherwise the plugin keeps its earlier value.
                if (_pluginInput != null && _pluginInput.Config != null && _pluginInput.Config.ContainsKey("format"))
                {
                    plugin.InputType = _pluginInput.Config["format"];
                }

                //parcours des dépendence sur le LAD si un
                if ((plugin is PluginOutput))
                {
                    // Each output plugin whose name matches one of these constants is also stored
                    // in the matching PluginAPI property.
                    if (plugin.Name == OBSConst.OBSPluginOutputOBPortal)
                        PluginAPI.PluginOutputOBPortal = plugin;

                    if (plugin.Name == OBSConst.ObsPluginOutputWindowsFolder)
                        PluginAPI.PluginOutputWindows = plugin;

                    if (plugin.Name == OBSConst.ObsPluginProcessingIndexFromSql)
                        PluginAPI.PluginProcessingSQL = plugin;


                    // The output receives the current text of the name box, which can differ from
                    // Workflow.Name until btnSaveWorkflow_Click copies it there.
                    plugin.WorkflowName = txtWorkflowName.Text;

                    // SelectedModelsLad is copied from the "AlveDex" plugin's Config under
                    // OBSConst.TYPE_OF_MODEL when that control is ticked and the key exists,
                    // cleared to empty when it is unticked, and left alone when no control has
                    // that name.
                    foreach (uctPluginProcessing ctrlPluginProcessing in this.PluginProcessingControls)
                    {
                        if (ctrlPluginProcessing.Name.Trim() == "AlveDex")
                        {
                            if (ctrlPluginProcessing.CheckBoxPluginProcessing.Checked)
                            {
                                Plugin processingLAD = this.WorkflowManager.getPluginByName("AlveDex");
                                if (processingLAD.Config.ContainsKey(OBSConst.TYPE_OF_MODEL))
                                    plugin.SelectedModelsLad = processingLAD.Config[OBSConst.TYPE_OF_MODEL];
                            }
                            else
                                plugin.SelectedModelsLad = string.Empty;
                        }
                    }
                }
                else
                {
                    // For plugins that are not outputs, InputType reaches the configuration only
                    // if Config already has an "InputType" key; no key is added.
                    if (plugin.Config.ContainsKey("InputType"))
                        plugin.Config["InputType"] = plugin.InputType;
                }

                // The processing plugin named "OBSPluginProcessingIndexFromSQL" gets the same
                // SelectedModelsLad handling as outputs, except that a missing "AlveDex" control
                // also clears the value.
                if (plugin is PluginProcessing && plugin.Name.Trim() == "OBSPluginProcessingIndexFromSQL")
                {
                    uctPluginProcessing ocrPlugin = PluginProcessingControls.Where(p => p.Name.Trim() == "AlveDex").FirstOrDefault();
                    if (ocrPlugin != null && ocrPlugin.CheckBoxPluginProcessing.Checked)
                    {
                        Plugin processingLAD = this.WorkflowManager.getPluginByName("AlveDex");
                        if (processingLAD.Config.ContainsKey(OBSConst.TYPE_OF_MODEL))
                            plugin.SelectedModelsLad = processingLAD.Config[OBSConst.TYPE_OF_MODEL];
                    }
                    else
                        plugin.SelectedModelsLad = string.Empty;
                }

                // Built from the current ticks just before FillAdminUI, so the dialog receives
                // only the indexes of ticked processing plugins.
                plugin.ListIndex = GetListIndexInCheckedPlugins();
                plugin.FillAdminUI();
                if(plugin.Name == OBSConst.OBSPluginOutputOBPortal)
                {
                    // Removing before adding keeps exactly one AdminUI_Shown subscription when the
                    // same plugin is configured several times; removing a handler that is not
                    // attached does nothing.
                    plugin.AdminUI.Shown -= new EventHandler(AdminUI_Shown);
                    plugin.AdminUI.Shown += new EventHandler(AdminUI_Shown);
                }
                
                plugin.AdminUI.ShowDialog(this);
                // Unlike the input link handler, dialogResult is not checked here, so whatever
                // IsConfigured holds after the dialog closes is written back below. A configured
                // processing plugin also has its indexes marked as included.
                if (plugin.IsConfigured)
                {
                    if (plugin is PluginProcessing)
                    {
                        ((uctPluginProcessing)((Control)sender).Parent).PictureBoxPluginProcessing.Image = Image.FromFile(OBSConst.lblValidate24BackgroundImage);
                        affectIncludedIndexes(plugin,true);
                    }
                    if (plugin is PluginOutput)
                    {
                        ((uctPluginOutput)((Control)sender).Parent).PictureBoxPluginOutput.Image = Image.FromFile(OBSConst.lblValidate24BackgroundImage);
                    }
                }
                this.WorkflowManager.Plugins[this.WorkflowManager.Plugins.FindIndex(pl => pl.Name == plugin.Name)].IsConfigured = plugin.IsConfigured;
                this.WorkflowManager.Plugins[this.WorkflowManager.Plugins.FindIndex(pl => pl.Name == plugin.Name)].ListIndex = PluginAPI.ListIndex;
                if (plugin is PluginOutput && ((PluginOutput)plugin).IsToGED)
                {
                    List<Plugin> outputPlugins = new List<Plugin>();
                    for (int i = 0; i < gbxOutputPlugins.Controls.Count; i++)
                    {
                        if (gbxOutputPlugins.Controls[i] is uctPluginOutput && ((uctPluginOutput)gbxOutputPlugins.Controls[i]).CheckBoxPluginOutput.Checked)
                        {
                            outputPlugins.Add(this.WorkflowManager.getPluginByName(gbxOutputPlugins.Controls[i].Name));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        /// <summary>
        /// Brings the portal plugin's dialog to the front when it is shown: minimizing and
        /// restoring it, then briefly setting TopMost, lifts it above other windows before it gets
        /// focus.
        /// </summary>
        private void AdminUI_Shown(object sender, EventArgs e)
        {
            Form frm = sender as Form;
            if (frm != null)
            {
                frm.WindowState = FormWindowState.Minimized;
                frm.WindowState = FormWindowState.Normal;
                frm.TopMost = true;
                frm.Focus();
                frm.TopMost = false;
            }
        }

        /// <summary>
        /// Sets IsIncluded on every index in the shared PluginAPI.ListIndex whose producer equals
        /// this plugin's FriendlyName, and also on every index whose producer is "lad manager"
        /// (ignoring case and surrounding spaces), whichever plugin is passed. Any exception, such
        /// as a null plugin or a null PluginProducer, is swallowed without a log, and the indexes
        /// handled before it stay changed.
        /// </summary>
        private void affectIncludedIndexes(Plugin plugin, bool isIncluded)
        {
            try
            {
                foreach (Index idx in PluginAPI.ListIndex)
                {
                    if(idx.PluginProducer == plugin.FriendlyName || idx.PluginProducer.ToLower().Trim() == "lad manager")
                    {
                        idx.IsIncluded = isIncluded;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Collects the indexes of the ticked processing plugins from PluginAPI.ListIndex, in
        /// control order: the "AlveDex" control contributes the indexes whose producer is "lad
        /// manager", and every other control contributes those whose producer equals its plugin's
        /// FriendlyName. An index that matches two ticked controls is added twice. On an exception
        /// the error is logged and an empty list is returned.
        /// </summary>
        private List<Index> GetListIndexInCheckedPlugins()
        {
            try
            {
                List<Index> idxs = new List<Index>();
                foreach (uctPluginProcessing ctrlPluginProcessing in PluginProcessingControls)
                {
                    if (ctrlPluginProcessing.CheckBoxPluginProcessing.Checked)
                    {
                        if(ctrlPluginProcessing.Name.Trim() == "AlveDex")
                        {
                            idxs.AddRange(PluginAPI.ListIndex.FindAll(idx => idx.PluginProducer.ToLower().Trim() == "lad manager"));
                        }
                        else
                        {
                            idxs.AddRange(PluginAPI.ListIndex.FindAll(idx => idx.PluginProducer == this.WorkflowManager.getPluginByName(ctrlPluginProcessing.Name).FriendlyName));
                        }
                    }
                }
                return idxs;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);

            }
            return new List<Index>();
        }

        /// <summary>
        /// Rebuilds WorkflowManager.ChoosenPlugins from the screen in a fixed order: the selected
        /// input first, if there is one, then the ticked processing plugins, then the ticked output
        /// plugins, each in the order of its group box. VerifyConfiguration scans this list and
        /// makes its final output decision on its last entry.
        /// </summary>
        private void FillChoosenPlugins()
        {
            try
            {
                this.WorkflowManager.ChoosenPlugins = new List<Plugin>();
                if (_pluginInput != null)
                {
                    this.WorkflowManager.ChoosenPlugins.Add(_pluginInput);
                }

                for (int i = 0; i < gbxProcessingPlugins.Controls.Count; i++)
                {
                    if (gbxProcessingPlugins.Controls[i] is uctPluginProcessing && ((uctPluginProcessing)gbxProcessingPlugins.Controls[i]).CheckBoxPluginProcessing.Checked)
                    {
                        this.WorkflowManager.ChoosenPlugins.Add(this.WorkflowManager.getPluginByName(gbxProcessingPlugins.Controls[i].Name));
                        // IsConfigured of the entry just added is set from the plugin that
                        // getPluginByName returns for the same name.
                        this.WorkflowManager.ChoosenPlugins[this.WorkflowManager.ChoosenPlugins.Count - 1].IsConfigured = this.WorkflowManager.getPluginByName(this.WorkflowManager.ChoosenPlugins[this.WorkflowManager.ChoosenPlugins.Count - 1].Name).IsConfigured;
                    }
                }

                for (int i = 0; i < gbxOutputPlugins.Controls.Count; i++)
                {
                    if (gbxOutputPlugins.Controls[i] is uctPluginOutput && ((uctPluginOutput)gbxOutputPlugins.Controls[i]).CheckBoxPluginOutput.Checked)
                    {
                        this.WorkflowManager.ChoosenPlugins.Add(this.WorkflowManager.getPluginByName(gbxOutputPlugins.Controls[i].Name));
                        this.WorkflowManager.ChoosenPlugins[this.WorkflowManager.ChoosenPlugins.Count - 1].IsConfigured = this.WorkflowManager.getPluginByName(this.WorkflowManager.ChoosenPlugins[this.WorkflowManager.ChoosenPlugins.Count - 1].Name).IsConfigured;
                    }
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("FillChoosenPlugins", this.GetType(), ex);
            }
        }

        /// <summary>
        /// Returns false when the chosen plugins include both "OBSPluginOutputWindowsFolder" and
        /// "OBSPluginInputLocalFolder" and some Windows output's RootFolder is exactly the same
        /// string as the input's "path" setting; returns true otherwise, including when either
        /// plugin is absent.
        /// </summary>
        private bool VerifyLocalFolder_inOut()
        {
            Plugin outputWindows = this.WorkflowManager.ChoosenPlugins.Where(x => x.Name == "OBSPluginOutputWindowsFolder").FirstOrDefault();
            Plugin inputLocalfolder = this.WorkflowManager.ChoosenPlugins.Where(x => x.Name == "OBSPluginInputLocalFolder").FirstOrDefault();

            if (outputWindows != null && inputLocalfolder != null)
            {
                foreach (WindowsOutput winOutput in ((PluginOutput)outputWindows).Outputs)
                {
                    // With no "path" key, FirstOrDefault yields the default pair, whose Value is
                    // null, so only a null RootFolder then matches.
                    string inputlocalFolderDocFormat = inputLocalfolder.Config.Where(s => s.Key == "path").FirstOrDefault().Value;

                    if (((WindowsOutput)winOutput).RootFolder == inputlocalFolderDocFormat)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Checks the chosen plugins before saving and builds errorMessage, which starts with a
        /// localized heading and gains one "-" line per problem. Most checks only set success to
        /// false, so several problems are reported together, but three cases return false at once
        /// and skip the later checks: a naming index that no processing plugin provides, a chosen
        /// plugin refusing the input format, and a Tif output conflict. ChoosenPlugins and
        /// Workflow.Name must already be filled, as btnSaveWorkflow_Click does.
        /// </summary>
        private bool VerifyConfiguration()
        {
            bool success = true;
            errorMessage = I18n._("CreateWorkflow.VerfiyConfiguration") + "\n";

            try
            {
                //Verification du chemin de sortie et d'entrée
                if (!VerifyLocalFolder_inOut())
                {
                    errorMessage += "-" + I18n._("frmMain.msg.InOutWindowsFolderInvalid") + "\n";
                    success = false;
                }

                //verification de la validité du nom de non du workflow
                if (Utility.IsValidateString(this.WorkflowManager.Workflow.Name.Trim()))
                {
                    // Reached when Utility.IsValidateString returns true for the trimmed name; the
                    // forbidden characters are listed after the message.
                    errorMessage += "-" + I18n._("frmMain.msg.InvalidCharacters") + "\n";
                    errorMessage += "-\\  / : * ?  \"  < > | ";
                    success = false;
                }

                //verification du nom du workflow
                if (this.WorkflowManager.Workflow.Name.Trim() == string.Empty)
                {
                    errorMessage += "-" + I18n._("frmMain.msg.Workflowname") + "\n";
                    success = false;
                }

                //Récupération dans un liste du nom (système) des index de tous les plugins proceesing activés
                List<string> indexesNameList = new List<string>();
                // Names of the indexes of all chosen processing plugins, used below to check that
                // a naming plugin only refers to indexes that some processing plugin provides.
                foreach (Plugin plugin in this.WorkflowManager.ChoosenPlugins)
                {
                    if (plugin is PluginProcessing)
                    {
                        indexesNameList.AddRange(plugin.ListIndex.Select(idx => idx.Name));
                    }
                }

                //Parcours des plugin Activés et vérification de leur validité
                for (int i = 0; i < this.WorkflowManager.ChoosenPlugins.Count; i++)
                {
                    //Validité du plugin
                    if (!this.WorkflowManager.ChoosenPlugins[i].IsConfigured && this.WorkflowManager.ChoosenPlugins[i].IsConfigurable)
                    {
                        // A plugin is reported only if it is configurable and not configured; a
                        // plugin that is not configurable never blocks the save here.
                        success = false;
                        errorMessage += "-" + this.WorkflowManager.ChoosenPlugins[i].getInfo() + ".\n";
                    }
                }

                //Non détection d'index de type Barcode - Module Naming
                //Validité des index utilisés par les plugins de type processing utlisés par le plugins naming
                for (int i = 0; i < this.WorkflowManager.ChoosenPlugins.Count; i++)
                {
                    // Every chosen plugin whose name contains "naming" in any letter case is
                    // checked; the first of its indexes that no chosen processing plugin provides
                    // ends verification with a single message.
                    if (this.WorkflowManager.ChoosenPlugins[i].Name.ToLower().Contains("naming") && this.WorkflowManager.ChoosenPlugins[i].ListIndex != null)
                    {
                        foreach (Index index in this.WorkflowManager.ChoosenPlugins[i].ListIndex)
                        {
                            if (!indexesNameList.Contains(index.Name))
                            {
                                success = false;
                                errorMessage += "-" + I18n._("CreateWorkflow.VerfiyConfiguration.IndexNotExist") + ".\n";
                                return false;
                            }
                        }
                    }
                }

                //verification des constraintes des plugins entre eux
                foreach (Plugin plug in this.WorkflowManager.ChoosenPlugins)
                {
                    // Example: with a constraint value of "20", a 25-character workflow name adds
                    // the length message formatted with 20 and fails verification, while the later
                    // checks still run.
                    foreach (string key in plug.Constraints.Keys)
                    {
                        // The WorkflowNameLenght key is matched exactly as spelled, so it must
                        // match the spelling the plugins use in their Constraints. Convert.ToInt32
                        // throws on a non-numeric value, and that exception is caught below, where
                        // the method returns false.
                        if (key == "WorkflowNameLenght" && this.WorkflowManager.Workflow.Name.Length > Convert.ToInt32(plug.Constraints["WorkflowNameLenght"]))
                        {
                            errorMessage += "-" + string.Format(I18n._("frmMain.msg.Workflownamelenght"), plug.Constraints["WorkflowNameLenght"]) + "\n";
                            success = false;
                        }
                    }
                }

                //Validité des plugins entre eux - INPUT
                if (_pluginInput != null && _pluginInput.Config != null && _pluginInput.Config.ContainsKey("format"))
                {
                    // Every chosen plugin, the input included, is checked against the input's
                    // "format" value; the first one whose NotAuthorizedInput contains that value
                    // ends verification, and its name is added to the message.
                    for (int itrChoosenPlugin = 0; itrChoosenPlugin < this.WorkflowManager.ChoosenPlugins.Count; itrChoosenPlugin++)
                    {
                        if (this.WorkflowManager.ChoosenPlugins[itrChoosenPlugin].NotAuthorizedInput.Contains(_pluginInput.Config["format"]))
                        {
                            errorMessage += "-" + I18n._("frmMain.msg.NotAuthorizedInput1") + _pluginInput.Config["format"] + I18n._("frmMain.msg.NotAuthorizedInput2") + "\n";

                            errorMessage += "-\"" + this.WorkflowManager.ChoosenPlugins[itrChoosenPlugin].getInfo() + "\"";
                            return false;
                        }
                    }
                }

                //Validité des plugins entre eux - OUTPUT
                //Validité OUTPUT combiné Tif
                string inPluginChosenType = string.Empty;
                // inPluginChosenType stays empty when no input format is known, and an empty value
                // counts as not Tif below.
                if (_pluginInput != null && _pluginInput.Config != null && _pluginInput.Config.ContainsKey("format"))
                    inPluginChosenType = _pluginInput.Config["format"];

                List<string> pluginNames = new List<string>();
                int dMOutputProcessed = 0;
                // Scans the chosen plugins for outputs marked IsToGED. When the input format is
                // not OBSConst.FormatTif, such an output with an entry whose DocFormat is Tif is
                // recorded along with a message. On the last entry the scan decides: any recorded
                // conflict returns false; otherwise at least one IsToGED output returns the
                // success gathered so far. Example: [input, processing, IsToGED output without
                // Tif] returns success at index 2.
                for (int itrChoosenPlugin = 0; itrChoosenPlugin < this.WorkflowManager.ChoosenPlugins.Count; itrChoosenPlugin++)
                {
                    if (this.WorkflowManager.ChoosenPlugins[itrChoosenPlugin] is PluginOutput && ((PluginOutput)this.WorkflowManager.ChoosenPlugins[itrChoosenPlugin]).IsToGED)
                    {
                        if (inPluginChosenType != OBSConst.FormatTif)
                        {
                            PluginOutput outputPlug = (PluginOutput)this.WorkflowManager.getPluginByName(this.WorkflowManager.ChoosenPlugins[itrChoosenPlugin].Name);
                            if (this.WorkflowManager.ChoosenPlugins[itrChoosenPlugin].Outputs.FindAll(output => output.DocFormat == OBSConst.FormatTif).Count > 0)
                            {
                                pluginNames.Add(outputPlug.Name);
                                errorMessage += "-" + I18n._("frmMain.msg.NotAuthorizedInput1") + " " + inPluginChosenType + " " +
                                    string.Format(I18n._("frmMain.msg.NotAuthorizedOutputPDFtoTIF"), OBSConst.FormatTif) + "\n";
                                errorMessage += "-" + outputPlug.getInfo() + "\n";
                            }
                        }
                        dMOutputProcessed++;
                    }

                    if (itrChoosenPlugin == this.WorkflowManager.ChoosenPlugins.Count - 1)
                    {
                        if (pluginNames.Count > 0)
                            return false;
                        else if (dMOutputProcessed > 0)
                            return success;
                    }
                }

                //Un plugin output est obligatoire à la création / modification d'un workflow
                success = false;
                // Reached only when ChoosenPlugins is empty or holds no IsToGED output, so
                // verification fails here in every case. The message depends on the whole output
                // group, ticked or not: if any output plugin there is IsToGED, the OneOutputToGED
                // message lists each of them; otherwise the no-output message is added.
                bool bOneOutputActivatedAsGED = false;
                foreach (uctPluginOutput pluginOutput in gbxOutputPlugins.Controls)
                {
                    if (((PluginOutput)this.WorkflowManager.getPluginByName(pluginOutput.Name)).IsToGED)
                        bOneOutputActivatedAsGED = true;
                }
                if (bOneOutputActivatedAsGED)
                {
                    errorMessage += "-" + I18n._("frmMain.msg.OneOutputToGED") + "\n";
                    foreach (uctPluginOutput pluginOutput in gbxOutputPlugins.Controls)
                    {
                        PluginOutput outputPlug = (PluginOutput)this.WorkflowManager.getPluginByName(pluginOutput.Name);
                        if (outputPlug.IsToGED)
                            errorMessage += "-" + outputPlug.getInfo() + "\n";
                    }
                }
                else
                {
                    errorMessage += "-" + I18n._("frmMain.msg.NoPluginOutputActivated") + "\n";
                }
                return false;
            }
            catch (Exception ex)
            {
                // Any exception is logged and counts as a failed verification, with errorMessage
                // holding only the lines added before it.
                LogFileManager.Error("VerifyConfiguration", this.GetType(), ex);
                return false;
            }
        }

        /// <summary>
        /// The form's name and page options are copied into WorkflowManager.Workflow first, because
        /// VerifyConfiguration reads the name from there. Every exit path sets the cursor back to
        /// default.
        /// </summary>
        private void btnSaveWorkflow_Click(object sender, EventArgs e)
        {
            this.WorkflowManager.Workflow.Name = txtWorkflowName.Text;
            this.WorkflowManager.Workflow.DeleteBlankPages = chkbxDeleteBlankPages.Checked;
            this.WorkflowManager.Workflow.ApplyAutomaticRotation = chkbxAutomaticOrientation.Checked;
            this.Cursor = Cursors.WaitCursor;
            // With no input selected on screen, the first plugin of the saved workflow
            // configuration becomes the input if its name contains "Input"; it is loaded by name
            // and given that entry's Config and IsStartable and the configuration's ListIndex.
            // Otherwise, or if this throws (for example on an empty WorkflowPlugins list), the
            // user is asked to choose an input and nothing is saved.
            if (_pluginInput == null && this.WorkflowManager.Plugins != null && this.WorkflowManager.Plugins.Count > 0)
            {
                try
                {
                    if (this.WorkflowManager.Workflow.WorkflowConfiguration.WorkflowPlugins[0].Name.Contains("Input"))
                    {
                        _pluginInput = (PluginInput)PluginAPI.loadPluginByName(this.WorkflowManager.Workflow.WorkflowConfiguration.WorkflowPlugins[0].Name);
                        _pluginInput.Config = this.WorkflowManager.Workflow.WorkflowConfiguration.WorkflowPlugins[0].Config;
                        _pluginInput.IsStartable = this.WorkflowManager.Workflow.WorkflowConfiguration.WorkflowPlugins[0].IsStartable;
                        _pluginInput.ListIndex = this.WorkflowManager.Workflow.WorkflowConfiguration.ListIndex;
                    }
                    else
                    {
                        MessageBox.Show(I18n._("frmMain.msg.ChooseInputPlugin"), I18n._("frmMain.msg.Information"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        this.Cursor = Cursors.Default;

                        return;
                    }
                }
                catch
                {
                    MessageBox.Show(I18n._("frmMain.msg.ChooseInputPlugin"), I18n._("frmMain.msg.Information"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    this.Cursor = Cursors.Default;
                    return;
                }
            }
            // ChoosenPlugins is rebuilt from the current ticks, then
            // WorkflowManager.ConfigurePlugins runs, before verification reads the list.
            FillChoosenPlugins();
            this.WorkflowManager.ConfigurePlugins();
            if (VerifyConfiguration())
            {
                if (this.WorkflowManager.SaveWorkflow())
                {
                    ReturnToListWorkflow();
                }
                // Focus moves to the workflow list whenever verification passed, even when
                // SaveWorkflow returned false and the screen was not swapped.
                frmMain.UctListWorkflows.Focus();
            }
            else
            {
                MessageBox.Show(errorMessage, I18n._("frmMain.msg.Information"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Swaps this control for the shared workflow list inside the same parent. The parent is
        /// captured first because Controls.Clear removes this control from it, after which
        /// this.Parent is null; the list is refreshed with UpdateWorkflows before it is shown.
        /// </summary>
        public void ReturnToListWorkflow()
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                Control parent = this.Parent;
                frmMain.UctListWorkflows.UpdateWorkflows();
                this.Parent.Controls.Clear();

                frmMain.UctListWorkflows.Parent = parent;
                frmMain.UctListWorkflows.Dock = DockStyle.Fill;
                Cursor = Cursors.Default;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("ReturnToListWorkflow", this.GetType(), ex);
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Returns to the workflow list without verifying or saving anything.
        /// </summary>
        private void btnCancelWorkflow_Click(object sender, EventArgs e)
        {
            ReturnToListWorkflow();
            frmMain.UctListWorkflows.Focus();
        }

        /// <summary>
        /// The hover and leave handlers swap the save and cancel button images between the normal
        /// and hover files named in OBSConst, loading the file again on each event; MouseLeave
        /// restores the same image that CustomUI sets.
        /// </summary>
        private void btnSaveWorkflow_MouseHover(object sender, EventArgs e)
        {
            btnSaveWorkflow.BackgroundImage = Image.FromFile(OBSConst.btnOKBackgroundImageMouseHover);
        }

        private void btnSaveWorkflow_MouseLeave(object sender, EventArgs e)
        {
            btnSaveWorkflow.BackgroundImage = Image.FromFile(OBSConst.btnOKBackgroundImage);
        }

        private void btnCancelWorkflow_MouseHover(object sender, EventArgs e)
        {
            btnCancelWorkflow.BackgroundImage = Image.FromFile(OBSConst.btnCancelBackgroundImageMouseHover);
        }

        private void btnCancelWorkflow_MouseLeave(object sender, EventArgs e)
        {
            btnCancelWorkflow.BackgroundImage = Image.FromFile(OBSConst.btnCancelBackgroundImage);
        }

    }
}
