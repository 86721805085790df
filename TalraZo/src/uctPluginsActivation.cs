/*
 * Builds the plugin activation page. It fills four group boxes with one uctPluginActivation row
 * per plugin, using PluginManager's input, processing, conversion and output collections. The
 * constructor runs the designer layout, then initHeader, then init. init sets the group titles and
 * colours, then fills the groups. Rows are stacked vertically inside their group and recorded in
 * dicControls by plugin name; that dictionary is shared by all four groups. A group whose
 * collection is empty is hidden. The file image set in CustomUI replaces the resource image that
 * initHeader put in the header.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using DRADEZA;
using OPI;

namespace TalraZo
{
    /// <summary>
    /// IHM permettant d'afficher la liste des plugins pour les activer
    /// </summary>
    public partial class uctPluginsActivation : UserControl
    {
        // Marge verticale entre les lignes
        private int pasVertical = 30;

        // Marge horizontale entre les lignes
        private int pasHorizontal = 20;

        // Liste des plugins 
        private Dictionary<string, uctPluginActivation> dicControls = new Dictionary<string, uctPluginActivation>();

        /// <summary>
        /// This only empties the dictionary; rows already parented to the group boxes stay on
        /// screen. It must run before filling again, otherwise the first Add in each group collides
        /// with an existing key.
        /// </summary>
        public void CleanControls()
        {
            dicControls.Clear();
        }

        /// <summary>
        /// Constructeur
        /// </summary>
        public uctPluginsActivation()
        {
            InitializeComponent();
            // initHeader must run before init, because CustomUI then overwrites the header image
            // that initHeader set.
            initHeader();
            init();
        }

        public void flashOCRStandard(uctPluginActivation ocrStandard, uctPluginActivation ocrPro)
        {
            try
            {
                // This blanks the activation date and hides the enable checkbox on the given row,
                // so the row shows no activation state.
                ocrStandard.lblDateActivation.Text = "";
                ocrStandard.chkEnabled.Visible = false;
            }
            catch (Exception e)
            {
                LogFileManager.Error("", this.GetType(), e);
            }
        }

        /// <summary>
        /// Initialiser et  charger les plugins de type :
        /// Input, Processsing, Conversion, Output
        /// </summary>
        public void init()
        {
            try
            {
                // The group titles are set before the rows are added. A failure in traduction is
                // caught inside it, so filling still proceeds.
                traduction();
                // CustomUI has no try of its own. If the image file cannot be loaded, the
                // exception lands in the catch below and fillAllPlugins is skipped, leaving every
                // group empty.
                CustomUI();

                fillAllPlugins();
            }
            catch (Exception e)
            {
                LogFileManager.Error("", this.GetType(), e);
            }
        }

        private void CustomUI()
        {
            gbxConversion.ForeColor = OBSConst.gbxForeColor;
            gbxInput.ForeColor = OBSConst.gbxForeColor;
            gbxOutput.ForeColor = OBSConst.gbxForeColor;
            gbxProcessing.ForeColor = OBSConst.gbxForeColor;
            headerInformationControl.myGroupBox.ForeColor = OBSConst.gbxForeColor;

            // Image.FromFile reads the image from disk each time init runs.
            headerInformationControl.myImage.Image = System.Drawing.Image.FromFile(OBSConst.lblConfigure90BackgroundImage);
        }

        /// <summary>
        /// Remplir tous les plugins
        /// </summary>
        public void fillAllPlugins()
        {
            try
            {
                // Each fill method catches its own errors, so a failure in one group does not stop
                // the groups after it.
                fillInputPlugins();
                fillProcessingPlugins();
                fillConversionPlugins();
                fillOutputPlugins();
            }
            catch (Exception e)
            {
                LogFileManager.Error("", this.GetType(), e);
            }
        }

        /// <summary>
        /// Remplir les plugins de type Input
        /// </summary>
        private void fillInputPlugins()
        {
            try
            {
                if (PluginManager.PluginsInput.Count > 0)
                {
                    // The row index starts at 1 so the first row sits one step below the group
                    // box's top edge. Rows land at (20,30), (20,60), (20,90) and so on.
                    int i = 1;

                    foreach (PluginInput p in PluginManager.PluginsInput.Values)
                    {
                        // These two named input plugins get a row only when the matching
                        // LicenceManager flags are set. All other input plugins are always shown.
                        if (p.Name.Equals("OBSPluginInputEIP"))
                        {
                            if (LicenceManager.OBS_isXEROX)
                            {
                                uctPluginActivation ucPluginActivation = new uctPluginActivation(p);
                                ucPluginActivation.Parent = gbxInput;
                                ucPluginActivation.Location = new Point(pasHorizontal, pasVertical * i);
                                // The index advances only when a row is actually placed, so
                                // skipped plugins leave no gaps. If every input plugin is filtered
                                // out, the group stays visible but empty.
                                i++;
                                // Parent is set before Add. On a duplicate name, Add throws after
                                // the row is already shown, and the catch stops this group, so its
                                // remaining plugins get no row.
                                dicControls.Add(p.Name, ucPluginActivation);
                            }
                        }
                        else if(p.Name.Equals("OBSPluginInputOpenAPI"))
                        {
                            if (LicenceManager.OBS_isKM || LicenceManager.OBS_IsScan4U || LicenceManager.OBS_IsZalriRoToCloud)
                            {
                                uctPluginActivation ucPluginActivation = new uctPluginActivation(p);
                                ucPluginActivation.Parent = gbxInput;
                                ucPluginActivation.Location = new Point(pasHorizontal, pasVertical * i);
                                i++;
                                dicControls.Add(p.Name, ucPluginActivation);
                            }
                        }
                        else
                        {
                            uctPluginActivation ucPluginActivation = new uctPluginActivation(p);
                            ucPluginActivation.Parent = gbxInput;
                            ucPluginActivation.Location = new Point(pasHorizontal, pasVertical * i);
                            i++;
                            dicControls.Add(p.Name, ucPluginActivation);
                        }
                    }
                }
                else
                {
                    // The group is hidden only when the collection itself is empty, not when all
                    // of its entries were filtered out.
                    gbxInput.Visible = false;
                }
            }
            catch (Exception e)
            {
                LogFileManager.Error("", this.GetType(), e);
            }
        }

        /// <summary>
        /// Remplir les plugins de type Processing
        /// </summary>
        private void fillProcessingPlugins()
        {
            try
            {
                if (PluginManager.PluginsProcessing.Count > 0)
                {
                    int i = 1;
                    foreach (PluginProcessing p in PluginManager.PluginsProcessing.Values)
                    {
                        // Unlike the input group, this group has no filtering; every processing
                        // plugin gets a row.
                        uctPluginActivation ucPluginActivation = new uctPluginActivation(p);
                        ucPluginActivation.Parent = gbxProcessing;
                        ucPluginActivation.Location = new Point(pasHorizontal, pasVertical * i);
                        i++;

                        dicControls.Add(p.Name, ucPluginActivation);
                    }
                }
                else
                {
                    gbxProcessing.Visible = false;
                }
            }
            catch (Exception e)
            {
                LogFileManager.Error("", this.GetType(), e);
            }
        }

        /// <summary>
        /// Remplir les plugins de type Conversion
        /// </summary>
        private void fillConversionPlugins()
        {
            try
            {
                if (PluginManager.PluginsConversion.Count > 0)
                {
                    int i = 1;
                    foreach (PluginConversion p in PluginManager.PluginsConversion.Values)
                    {
                        // Every conversion plugin is shown, stacked with the same 30-pixel
                        // vertical step.
                        uctPluginActivation ucPluginActivation = new uctPluginActivation(p);
                        ucPluginActivation.Parent = gbxConversion;
                        ucPluginActivation.Location = new Point(pasHorizontal, pasVertical * i);
                        i++;

                        dicControls.Add(p.Name, ucPluginActivation);
                    }
                }
                else
                {
                    gbxConversion.Visible = false;
                }
            }
            catch (Exception e)
            {
                LogFileManager.Error("", this.GetType(), e);
            }
        }

        /// <summary>
        /// Remplir les plugins de type Output
        /// </summary>
        private void fillOutputPlugins()
        {
            try
            {
                if (PluginManager.PluginsOutput.Count > 0)
                {
                    int i = 1;
                    foreach (PluginOutput p in PluginManager.PluginsOutput.Values)
                    {
                        // Every output plugin is shown, stacked with the same 30-pixel vertical
                        // step.
                        uctPluginActivation ucPluginActivation = new uctPluginActivation(p);
                        ucPluginActivation.Parent = gbxOutput;
                        ucPluginActivation.Location = new Point(pasHorizontal, pasVertical * i);
                        i++;

                        dicControls.Add(p.Name, ucPluginActivation);
                    }
                }
                else
                {
                    gbxOutput.Visible = false;
                }
            }
            catch (Exception e)
            {
                LogFileManager.Error("", this.GetType(), e);
            }
        }

        /// <summary>
        /// Traduire les UI
        /// </summary>
        private void traduction()
        {
            try
            {
                // Each title comes from an I18n key; the group boxes keep their designer text only
                // if translation throws before reaching them.
                gbxConversion.Text = I18n._("1");
                gbxInput.Text = I18n._("2");
                gbxOutput.Text = I18n._("3");
                gbxProcessing.Text = I18n._("4");
            }
            catch (Exception e)
            {
                LogFileManager.Error("", this.GetType(), e);
            }
        }

        /// <summary>
        /// Initialiser le header du menu
        /// </summary>
        private void initHeader()
        {
            try
            {
                headerInformationControl.myTitle.Text = I18n._("plugins.activation");
                headerInformationControl.myGroupBox.Text = I18n._("Information");
                headerInformationControl.myImage.Image = MesRessources.plugins;

                // The legend is docked to the top of the header panel, and the panel itself is
                // docked to the top of the header control.
                uctLegende ucLegend = new uctLegende();
                headerInformationControl.myPanel.Controls.Add(ucLegend);
                headerInformationControl.myPanel.Dock = DockStyle.Top;
                ucLegend.Dock = DockStyle.Top;
            }
            catch (Exception e)
            {
                LogFileManager.Error("", this.GetType(), e);
            }
        }
    }
}
