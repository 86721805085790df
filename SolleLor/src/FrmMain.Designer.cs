namespace SolleLor
{
    partial class frmMain
    {
        /// <summary>
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.TableLayoutPanel tblymain;
        private System.Windows.Forms.TableLayoutPanel tblyMainCenter;
        private System.Windows.Forms.TableLayoutPanel tblyCenter;

        private System.Windows.Forms.TableLayoutPanel tblyMenuAndLogo;

        private System.Windows.Forms.TableLayoutPanel tblyMenu;
        private System.Windows.Forms.Button btnAcceuil;
        private System.Windows.Forms.Button btnList;
        private System.Windows.Forms.Button btnWorkflows;
        private System.Windows.Forms.PictureBox pictureBox1;
        
        private static System.Windows.Forms.Panel plUCT;

        private System.Windows.Forms.MenuStrip mainMenu;
        private System.Windows.Forms.ToolStripMenuItem menuActions;
        private System.Windows.Forms.ToolStripMenuItem menuActionsAccueil;
        private System.Windows.Forms.ToolStripMenuItem menuActionsListes;
        private System.Windows.Forms.ToolStripMenuItem menuActionsRegles;
        private System.Windows.Forms.ToolStripMenuItem menuActionsClose;
        private System.Windows.Forms.ToolStripMenuItem btnMenuTools;
        private System.Windows.Forms.ToolStripMenuItem menuToolsProductActivation;
        private System.Windows.Forms.ToolStripMenuItem menuToolsPreferences;
        private System.Windows.Forms.ToolStripMenuItem frenchToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem englishToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem espagnolToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem italienToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem allemandToolStripMenuItem;
        
        private System.Windows.Forms.ToolStripMenuItem menuHelp;
        private System.Windows.Forms.ToolStripMenuItem menuHelpAide;
        private System.Windows.Forms.ToolStripMenuItem menuHelpAideAbout;

        private System.Windows.Forms.Panel plHeader;
        private System.Windows.Forms.Label lblHeader;

        private System.Windows.Forms.StatusStrip statusStripOBPortal;

        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ImageList imageList2;
        private System.Windows.Forms.ToolStripMenuItem menuToolsPluginManager;
        private System.Windows.Forms.ToolStripMenuItem toolstripMenuItemSupport;
        private System.Windows.Forms.ImageList imageList3;
        private System.Windows.Forms.ToolStripMenuItem moniteurToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenupreference;
        private System.Windows.Forms.ToolStripMenuItem TchèqueToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem PolonaisToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem PortugaisToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemWizard;
        private System.IO.FileSystemWatcher fwListeMenu;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur Windows Form
        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.tblymain = new System.Windows.Forms.TableLayoutPanel();
            this.mainMenu = new System.Windows.Forms.MenuStrip();
            this.menuActions = new System.Windows.Forms.ToolStripMenuItem();
            this.menuActionsAccueil = new System.Windows.Forms.ToolStripMenuItem();
            this.menuActionsListes = new System.Windows.Forms.ToolStripMenuItem();
            this.menuActionsRegles = new System.Windows.Forms.ToolStripMenuItem();
            this.menuActionsClose = new System.Windows.Forms.ToolStripMenuItem();
            this.btnMenuTools = new System.Windows.Forms.ToolStripMenuItem();
            this.menuToolsProductActivation = new System.Windows.Forms.ToolStripMenuItem();
            this.menuToolsPluginManager = new System.Windows.Forms.ToolStripMenuItem();
            this.menuToolsPreferences = new System.Windows.Forms.ToolStripMenuItem();
            this.frenchToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.englishToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.espagnolToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.italienToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.allemandToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PortugaisToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenupreference = new System.Windows.Forms.ToolStripMenuItem();
            this.moniteurToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemWizard = new System.Windows.Forms.ToolStripMenuItem();
            this.menuHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.menuHelpAide = new System.Windows.Forms.ToolStripMenuItem();
            this.toolstripMenuItemSupport = new System.Windows.Forms.ToolStripMenuItem();
            this.menuHelpAideAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.tblyMainCenter = new System.Windows.Forms.TableLayoutPanel();
            this.tblyCenter = new System.Windows.Forms.TableLayoutPanel();
            plUCT = new System.Windows.Forms.Panel();
            this.tblyMenuAndLogo = new System.Windows.Forms.TableLayoutPanel();
            this.tblyMenu = new System.Windows.Forms.TableLayoutPanel();
            this.btnAcceuil = new System.Windows.Forms.Button();
            this.btnList = new System.Windows.Forms.Button();
            this.btnWorkflows = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.plHeader = new System.Windows.Forms.Panel();
            this.lblHeader = new System.Windows.Forms.Label();
            this.statusStripOBPortal = new System.Windows.Forms.StatusStrip();
            toolStripStatusLabelOBPortal = new System.Windows.Forms.ToolStripStatusLabel();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.imageList3 = new System.Windows.Forms.ImageList(this.components);
            this.tblymain.SuspendLayout();
            this.mainMenu.SuspendLayout();
            this.tblyMainCenter.SuspendLayout();
            this.tblyCenter.SuspendLayout();
            this.tblyMenuAndLogo.SuspendLayout();
            this.tblyMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.plHeader.SuspendLayout();
            this.statusStripOBPortal.SuspendLayout();
            this.SuspendLayout();
            // 
            // tblymain
            // 
            resources.ApplyResources(this.tblymain, "tblymain");
            this.tblymain.Controls.Add(this.mainMenu, 0, 0);
            this.tblymain.Controls.Add(this.tblyMainCenter, 0, 2);
            this.tblymain.Controls.Add(this.plHeader, 0, 1);
            this.tblymain.Controls.Add(this.statusStripOBPortal, 0, 3);
            this.tblymain.Name = "tblymain";
            // 
            // mainMenu
            // 
            this.mainMenu.AllowDrop = true;
            this.mainMenu.BackColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.mainMenu, "mainMenu");
            this.mainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuActions,
            this.btnMenuTools,
            this.menuHelp});
            this.mainMenu.Name = "mainMenu";
            this.mainMenu.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.mainMenu.Stretch = false;
            // 
            // menuActions
            // 
            this.menuActions.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuActionsAccueil,
            this.menuActionsListes,
            this.menuActionsRegles,
            this.menuActionsClose});
            resources.ApplyResources(this.menuActions, "menuActions");
            this.menuActions.ForeColor = System.Drawing.Color.White;
            this.menuActions.Name = "menuActions";
            this.menuActions.Padding = new System.Windows.Forms.Padding(0, 0, 4, 0);
            // 
            // menuActionsAccueil
            // 
            this.menuActionsAccueil.BackColor = System.Drawing.Color.Black;
            this.menuActionsAccueil.ForeColor = System.Drawing.Color.White;
            this.menuActionsAccueil.Image = global::SolleLor.Properties.Resources.Home2;
            this.menuActionsAccueil.Name = "menuActionsAccueil";
            resources.ApplyResources(this.menuActionsAccueil, "menuActionsAccueil");
            this.menuActionsAccueil.Click += new System.EventHandler(this.btnAcceuil_Click);
            // 
            // menuActionsListes
            // 
            this.menuActionsListes.BackColor = System.Drawing.Color.Black;
            this.menuActionsListes.ForeColor = System.Drawing.Color.White;
            this.menuActionsListes.Image = global::SolleLor.Properties.Resources.ouvrir_new;
            resources.ApplyResources(this.menuActionsListes, "menuActionsListes");
            this.menuActionsListes.Name = "menuActionsListes";
            this.menuActionsListes.Click += new System.EventHandler(this.btnList_Click);
            // 
            // menuActionsRegles
            // 
            this.menuActionsRegles.BackColor = System.Drawing.Color.Black;
            this.menuActionsRegles.ForeColor = System.Drawing.Color.White;
            this.menuActionsRegles.Image = global::SolleLor.Properties.Resources.mes_regles2;
            resources.ApplyResources(this.menuActionsRegles, "menuActionsRegles");
            this.menuActionsRegles.Name = "menuActionsRegles";
            this.menuActionsRegles.Click += new System.EventHandler(this.btnWorkflows_Click);
            // 
            // menuActionsClose
            // 
            this.menuActionsClose.BackColor = System.Drawing.Color.Black;
            this.menuActionsClose.ForeColor = System.Drawing.Color.White;
            this.menuActionsClose.Image = global::SolleLor.Properties.Resources.Quit02;
            resources.ApplyResources(this.menuActionsClose, "menuActionsClose");
            this.menuActionsClose.Name = "menuActionsClose";
            this.menuActionsClose.Click += new System.EventHandler(this.menuActionsClose_Click);
            // 
            // btnMenuTools
            // 
            this.btnMenuTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuToolsProductActivation,
            this.menuToolsPluginManager,
            this.menuToolsPreferences,
            this.ToolStripMenupreference,
            this.moniteurToolStripMenuItem,
            this.toolStripMenuItemWizard});
            resources.ApplyResources(this.btnMenuTools, "btnMenuTools");
            this.btnMenuTools.ForeColor = System.Drawing.Color.White;
            this.btnMenuTools.Name = "btnMenuTools";
            // 
            // menuToolsProductActivation
            // 
            this.menuToolsProductActivation.BackColor = System.Drawing.Color.Black;
            this.menuToolsProductActivation.ForeColor = System.Drawing.Color.White;
            this.menuToolsProductActivation.Image = global::SolleLor.Properties.Resources.key_new;
            this.menuToolsProductActivation.Name = "menuToolsProductActivation";
            resources.ApplyResources(this.menuToolsProductActivation, "menuToolsProductActivation");
            this.menuToolsProductActivation.Click += new System.EventHandler(this.menuToolsProductActivation_Click);
            // 
            // menuToolsPluginManager
            // 
            this.menuToolsPluginManager.BackColor = System.Drawing.Color.Black;
            this.menuToolsPluginManager.ForeColor = System.Drawing.Color.White;
            this.menuToolsPluginManager.Image = global::SolleLor.Properties.Resources.plugins_new;
            this.menuToolsPluginManager.Name = "menuToolsPluginManager";
            resources.ApplyResources(this.menuToolsPluginManager, "menuToolsPluginManager");
            this.menuToolsPluginManager.Click += new System.EventHandler(this.menuToolsPluginManager_Click);
            // 
            // menuToolsPreferences
            // 
            this.menuToolsPreferences.BackColor = System.Drawing.Color.Black;
            this.menuToolsPreferences.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.frenchToolStripMenuItem,
            this.englishToolStripMenuItem,
            this.espagnolToolStripMenuItem,
            this.italienToolStripMenuItem,
            this.allemandToolStripMenuItem,
            this.PortugaisToolStripMenuItem});
            this.menuToolsPreferences.ForeColor = System.Drawing.Color.White;
            this.menuToolsPreferences.Image = global::SolleLor.Properties.Resources.draft;
            this.menuToolsPreferences.Name = "menuToolsPreferences";
            resources.ApplyResources(this.menuToolsPreferences, "menuToolsPreferences");
            // 
            // frenchToolStripMenuItem
            // 
            this.frenchToolStripMenuItem.BackColor = System.Drawing.Color.Black;
            this.frenchToolStripMenuItem.ForeColor = System.Drawing.Color.White;
            this.frenchToolStripMenuItem.Image = global::SolleLor.Properties.Resources.fr1;
            resources.ApplyResources(this.frenchToolStripMenuItem, "frenchToolStripMenuItem");
            this.frenchToolStripMenuItem.Name = "frenchToolStripMenuItem";
            this.frenchToolStripMenuItem.Click += new System.EventHandler(this.frenchToolStripMenuItem_Click);
            // 
            // englishToolStripMenuItem
            // 
            this.englishToolStripMenuItem.BackColor = System.Drawing.Color.Black;
            this.englishToolStripMenuItem.ForeColor = System.Drawing.Color.White;
            this.englishToolStripMenuItem.Image = global::SolleLor.Properties.Resources.en1;
            this.englishToolStripMenuItem.Name = "englishToolStripMenuItem";
            resources.ApplyResources(this.englishToolStripMenuItem, "englishToolStripMenuItem");
            this.englishToolStripMenuItem.Click += new System.EventHandler(this.englishToolStripMenuItem_Click);
            // 
            // espagnolToolStripMenuItem
            // 
            this.espagnolToolStripMenuItem.BackColor = System.Drawing.Color.Black;
            this.espagnolToolStripMenuItem.ForeColor = System.Drawing.Color.White;
            this.espagnolToolStripMenuItem.Image = global::SolleLor.Properties.Resources.es1;
            this.espagnolToolStripMenuItem.Name = "espagnolToolStripMenuItem";
            resources.ApplyResources(this.espagnolToolStripMenuItem, "espagnolToolStripMenuItem");
            this.espagnolToolStripMenuItem.Click += new System.EventHandler(this.espagnolToolStripMenuItem_Click);
            // 
            // italienToolStripMenuItem
            // 
            this.italienToolStripMenuItem.BackColor = System.Drawing.Color.Black;
            this.italienToolStripMenuItem.ForeColor = System.Drawing.Color.White;
            this.italienToolStripMenuItem.Image = global::SolleLor.Properties.Resources.it1;
            this.italienToolStripMenuItem.Name = "italienToolStripMenuItem";
            resources.ApplyResources(this.italienToolStripMenuItem, "italienToolStripMenuItem");
            this.italienToolStripMenuItem.Click += new System.EventHandler(this.italienToolStripMenuItem_Click);
            // 
            // allemandToolStripMenuItem
            // 
            this.allemandToolStripMenuItem.BackColor = System.Drawing.Color.Black;
            this.allemandToolStripMenuItem.ForeColor = System.Drawing.Color.White;
            this.allemandToolStripMenuItem.Image = global::SolleLor.Properties.Resources.de1;
            this.allemandToolStripMenuItem.Name = "allemandToolStripMenuItem";
            resources.ApplyResources(this.allemandToolStripMenuItem, "allemandToolStripMenuItem");
            this.allemandToolStripMenuItem.Click += new System.EventHandler(this.allemandToolStripMenuItem_Click);
            // 
            // PortugaisToolStripMenuItem
            // 
            this.PortugaisToolStripMenuItem.BackColor = System.Drawing.Color.Black;
            this.PortugaisToolStripMenuItem.ForeColor = System.Drawing.Color.White;
            this.PortugaisToolStripMenuItem.Image = global::SolleLor.Properties.Resources.pt;
            this.PortugaisToolStripMenuItem.Name = "PortugaisToolStripMenuItem";
            resources.ApplyResources(this.PortugaisToolStripMenuItem, "PortugaisToolStripMenuItem");
            this.PortugaisToolStripMenuItem.Click += new System.EventHandler(this.PortugaisToolStripMenuItem_Click);
            // 
            // ToolStripMenupreference
            // 
            this.ToolStripMenupreference.BackColor = System.Drawing.Color.Black;
            this.ToolStripMenupreference.ForeColor = System.Drawing.Color.White;
            this.ToolStripMenupreference.Image = global::SolleLor.Properties.Resources.plugins_new;
            this.ToolStripMenupreference.Name = "ToolStripMenupreference";
            resources.ApplyResources(this.ToolStripMenupreference, "ToolStripMenupreference");
            this.ToolStripMenupreference.Click += new System.EventHandler(this.préférenceToolStripMenuItem_Click);
            // 
            // moniteurToolStripMenuItem
            // 
            this.moniteurToolStripMenuItem.BackColor = System.Drawing.Color.Black;
            this.moniteurToolStripMenuItem.ForeColor = System.Drawing.Color.White;
            this.moniteurToolStripMenuItem.Name = "moniteurToolStripMenuItem";
            resources.ApplyResources(this.moniteurToolStripMenuItem, "moniteurToolStripMenuItem");
            this.moniteurToolStripMenuItem.Click += new System.EventHandler(this.moniteurToolStripMenuItem_Click);
            // 
            // toolStripMenuItemWizard
            // 
            this.toolStripMenuItemWizard.BackColor = System.Drawing.Color.Black;
            this.toolStripMenuItemWizard.ForeColor = System.Drawing.Color.White;
            resources.ApplyResources(this.toolStripMenuItemWizard, "toolStripMenuItemWizard");
            this.toolStripMenuItemWizard.Name = "toolStripMenuItemWizard";
            this.toolStripMenuItemWizard.Click += new System.EventHandler(this.toolStripMenuItemWizard_Click);
            // 
            // menuHelp
            // 
            this.menuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuHelpAide,
            this.toolstripMenuItemSupport,
            this.menuHelpAideAbout});
            resources.ApplyResources(this.menuHelp, "menuHelp");
            this.menuHelp.ForeColor = System.Drawing.Color.White;
            this.menuHelp.Name = "menuHelp";
            // 
            // menuHelpAide
            // 
            this.menuHelpAide.BackColor = System.Drawing.Color.Black;
            this.menuHelpAide.ForeColor = System.Drawing.Color.White;
            this.menuHelpAide.Image = global::SolleLor.Properties.Resources.desktop2;
            this.menuHelpAide.Name = "menuHelpAide";
            resources.ApplyResources(this.menuHelpAide, "menuHelpAide");
            this.menuHelpAide.Click += new System.EventHandler(this.menuHelpAide_Click);
            // 
            // toolstripMenuItemSupport
            // 
            this.toolstripMenuItemSupport.BackColor = System.Drawing.Color.Black;
            this.toolstripMenuItemSupport.ForeColor = System.Drawing.Color.White;
            this.toolstripMenuItemSupport.Name = "toolstripMenuItemSupport";
            resources.ApplyResources(this.toolstripMenuItemSupport, "toolstripMenuItemSupport");
            this.toolstripMenuItemSupport.Click += new System.EventHandler(this.toolstripMenuItemSupport_Click);
            // 
            // menuHelpAideAbout
            // 
            this.menuHelpAideAbout.BackColor = System.Drawing.Color.Black;
            this.menuHelpAideAbout.ForeColor = System.Drawing.Color.White;
            this.menuHelpAideAbout.Image = global::SolleLor.Properties.Resources.About_new;
            this.menuHelpAideAbout.Name = "menuHelpAideAbout";
            resources.ApplyResources(this.menuHelpAideAbout, "menuHelpAideAbout");
            this.menuHelpAideAbout.Click += new System.EventHandler(this.menuHelpAideAbout_Click);
            // 
            // tblyMainCenter
            // 
            resources.ApplyResources(this.tblyMainCenter, "tblyMainCenter");
            this.tblyMainCenter.Controls.Add(this.tblyCenter, 1, 0);
            this.tblyMainCenter.Controls.Add(this.tblyMenuAndLogo, 0, 0);
            this.tblyMainCenter.Name = "tblyMainCenter";
            // 
            // tblyCenter
            // 
            resources.ApplyResources(this.tblyCenter, "tblyCenter");
            this.tblyCenter.Controls.Add(plUCT, 0, 1);
            this.tblyCenter.Name = "tblyCenter";
            // 
            // plUCT
            // 
            resources.ApplyResources(plUCT, "plUCT");
            plUCT.Name = "plUCT";
            // 
            // tblyMenuAndLogo
            // 
            resources.ApplyResources(this.tblyMenuAndLogo, "tblyMenuAndLogo");
            this.tblyMenuAndLogo.Controls.Add(this.tblyMenu, 0, 1);
            this.tblyMenuAndLogo.Controls.Add(this.pictureBox1, 0, 0);
            this.tblyMenuAndLogo.Name = "tblyMenuAndLogo";
            // 
            // tblyMenu
            // 
            resources.ApplyResources(this.tblyMenu, "tblyMenu");
            this.tblyMenu.Controls.Add(this.btnAcceuil, 0, 0);
            this.tblyMenu.Controls.Add(this.btnList, 0, 1);
            this.tblyMenu.Controls.Add(this.btnWorkflows, 0, 2);
            this.tblyMenu.Name = "tblyMenu";
            // 
            // btnAcceuil
            // 
            this.btnAcceuil.BackColor = System.Drawing.Color.White;
            this.btnAcceuil.BackgroundImage = global::SolleLor.Properties.Resources.btn_home_Off_220_40;
            resources.ApplyResources(this.btnAcceuil, "btnAcceuil");
            this.btnAcceuil.FlatAppearance.BorderSize = 0;
            this.btnAcceuil.ForeColor = System.Drawing.Color.White;
            this.btnAcceuil.Name = "btnAcceuil";
            this.btnAcceuil.UseVisualStyleBackColor = false;
            this.btnAcceuil.MouseLeave += new System.EventHandler(this.btnAcceuil_MouseLeave);
            this.btnAcceuil.Click += new System.EventHandler(this.btnAcceuil_Click);
            this.btnAcceuil.MouseHover += new System.EventHandler(this.btnAcceuil_MouseHover);
            // 
            // btnList
            // 
            this.btnList.BackColor = System.Drawing.Color.White;
            this.btnList.BackgroundImage = global::SolleLor.Properties.Resources.btn_PickList_Off_220_40;
            resources.ApplyResources(this.btnList, "btnList");
            this.btnList.FlatAppearance.BorderSize = 0;
            this.btnList.ForeColor = System.Drawing.Color.White;
            this.btnList.Name = "btnList";
            this.btnList.UseVisualStyleBackColor = false;
            this.btnList.MouseLeave += new System.EventHandler(this.btnList_MouseLeave);
            this.btnList.Click += new System.EventHandler(this.btnList_Click);
            this.btnList.MouseHover += new System.EventHandler(this.btnList_MouseHover);
            // 
            // btnWorkflows
            // 
            this.btnWorkflows.BackColor = System.Drawing.Color.White;
            this.btnWorkflows.BackgroundImage = global::SolleLor.Properties.Resources.btn_workflow_Off_220_40;
            resources.ApplyResources(this.btnWorkflows, "btnWorkflows");
            this.btnWorkflows.FlatAppearance.BorderSize = 0;
            this.btnWorkflows.ForeColor = System.Drawing.Color.White;
            this.btnWorkflows.Name = "btnWorkflows";
            this.btnWorkflows.UseVisualStyleBackColor = false;
            this.btnWorkflows.MouseLeave += new System.EventHandler(this.btnWorkflows_MouseLeave);
            this.btnWorkflows.Click += new System.EventHandler(this.btnWorkflows_Click);
            this.btnWorkflows.MouseHover += new System.EventHandler(this.btnWorkflows_MouseHover);
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // plHeader
            // 
            this.plHeader.BackColor = System.Drawing.Color.DarkGray;
            this.plHeader.Controls.Add(this.lblHeader);
            resources.ApplyResources(this.plHeader, "plHeader");
            this.plHeader.Name = "plHeader";
            // 
            // lblHeader
            // 
            resources.ApplyResources(this.lblHeader, "lblHeader");
            this.lblHeader.ForeColor = System.Drawing.Color.White;
            this.lblHeader.Name = "lblHeader";
            // 
            // statusStripOBPortal
            // 
            resources.ApplyResources(this.statusStripOBPortal, "statusStripOBPortal");
            this.statusStripOBPortal.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            toolStripStatusLabelOBPortal});
            this.statusStripOBPortal.Name = "statusStripOBPortal";
            // 
            // toolStripStatusLabelOBPortal
            // 
            toolStripStatusLabelOBPortal.BackColor = System.Drawing.Color.Transparent;
            toolStripStatusLabelOBPortal.Name = "toolStripStatusLabelOBPortal";
            resources.ApplyResources(toolStripStatusLabelOBPortal, "toolStripStatusLabelOBPortal");
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "btn-home-Off-220-40.png");
            this.imageList1.Images.SetKeyName(1, "btn-home-hover-220-40.png");
            this.imageList1.Images.SetKeyName(2, "btn-PickList-Off-220-40.png");
            this.imageList1.Images.SetKeyName(3, "btn-PickList-hover-220-40.png");
            this.imageList1.Images.SetKeyName(4, "btn-workflow-Off-220-40.png");
            this.imageList1.Images.SetKeyName(5, "btn-workflow-hover-220-40.png");
            // 
            // imageList2
            // 
            this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
            this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList2.Images.SetKeyName(0, "accueil_new.png");
            this.imageList2.Images.SetKeyName(1, "ouvrir_new.png");
            this.imageList2.Images.SetKeyName(2, "mes regles2.png");
            this.imageList2.Images.SetKeyName(3, "Support.png");
            // 
            // imageList3
            // 
            this.imageList3.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList3.ImageStream")));
            this.imageList3.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList3.Images.SetKeyName(0, "selectionner_128.png");
            // 
            // frmMain
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tblymain);
            this.KeyPreview = true;
            this.Name = "frmMain";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FrmMain_KeyUp);
            this.tblymain.ResumeLayout(false);
            this.tblymain.PerformLayout();
            this.mainMenu.ResumeLayout(false);
            this.mainMenu.PerformLayout();
            this.tblyMainCenter.ResumeLayout(false);
            this.tblyCenter.ResumeLayout(false);
            this.tblyMenuAndLogo.ResumeLayout(false);
            this.tblyMenuAndLogo.PerformLayout();
            this.tblyMenu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.plHeader.ResumeLayout(false);
            this.plHeader.PerformLayout();
            this.statusStripOBPortal.ResumeLayout(false);
            this.statusStripOBPortal.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion Code généré par le Concepteur Windows Form
    }    
}
