/*
 * Dialog showing a read-only demo key, taken from application settings according to the licence
 * flags, above a read-only rich text whose link opens the licence website. The constructor creates
 * the controls first, then Init fills the key and Traduction sets the title and the link text.
 * Clicking the link builds a URL carrying the activation key, machine, culture and customer
 * details, opens it and closes the dialog. Errors at each step are logged and leave the dialog
 * open.
 */
using DRADEZA;
using OPI;
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.ComponentModel;

namespace TalraZo
{
	public class MessageInfo : Form
	{
		private IContainer components;

		#region Constructeur

		/// <summary>
		/// Constructeur par defaut
		/// </summary>
		public MessageInfo()
		{
			InitializeComponent();
			Init();
			Traduction();
		}

		#endregion

		#region Methodes

		private void Init()
		{
			try
			{
				// The first matching flag wins. The combined KM + FentaVikVisible case must stay
				// ahead of the FentaVikVisible-only branch, or it would get DEMO_FENTAVIK instead of
				// DEMO_MFP2. If no flag matches, the key box stays empty.
				if (LicenceManager.OBS_isKM && LicenceManager.OBS_IsFentaVikVisible)
				{
					txtDemoKey.Text = System.Configuration.ConfigurationManager.AppSettings["DEMO_MFP2"];
				}
				else if (LicenceManager.OBS_isXEROX)
				{
					txtDemoKey.Text = System.Configuration.ConfigurationManager.AppSettings["DEMO_MFP1"];
				}
				else if (LicenceManager.OBS_isOBSXpress)
				{
					txtDemoKey.Text = System.Configuration.ConfigurationManager.AppSettings["DEMO_OBSXPRESS"];
				}
				else if (LicenceManager.OBS_IsScan4U)
				{
					txtDemoKey.Text = System.Configuration.ConfigurationManager.AppSettings["DEMO_SCAN4U"];
				}
				else if (LicenceManager.OBS_IsFentaVikVisible)
				{
					txtDemoKey.Text = System.Configuration.ConfigurationManager.AppSettings["DEMO_FENTAVIK"];
				}
				else if (LicenceManager.OBS_IsZalriRoToCloud)
				{
					txtDemoKey.Text = System.Configuration.ConfigurationManager.AppSettings["DEMO_ZALRIROTOCLOUD"];
				}
				else if (LicenceManager.OBS_IsZalriRoPro)
				{
					txtDemoKey.Text = System.Configuration.ConfigurationManager.AppSettings["DEMO_ZALRIROPRO"];
				}
				// Puts focus on the key box.
				txtDemoKey.Select();
			}
			catch (Exception ex)
			{
				LogFileManager.Error("", GetType(), ex);
			}
		}

		private void Traduction()
		{
			try
			{
				Text = I18n._("Manualactivation");
				// The LicenseWebsite setting is inserted into the translated template at its {0}
				// placeholder.
				lblDemoInfo.Text = string.Format(I18n._("messageInfo.licence"), System.Configuration.ConfigurationManager.AppSettings["LicenseWebsite"]);
			}
			catch (Exception ex)
			{
				LogFileManager.Error("", GetType(), ex);
			}
		}

		private void lblDemoInfo_LinkClicked(object sender, LinkClickedEventArgs e)
		{
			try
			{
				// The query holds the licence product's activation key and name, machine ID and
				// name, current culture and every Client field except IdClient and Fax, all
				// appended by plain concatenation.
				Uri url = new Uri(
							System.Configuration.ConfigurationManager.AppSettings["LicenseWebsite"] +
							"?ActivationKey=" + ProductManager.Products.Products[OBSConst.PRODUCT_NAME_LICENCE].ActivationKey +
							"&MachineID=" + LicenceManager.MachineID +
							"&MachineName=" + Environment.MachineName +
							"&ProductName=" + ProductManager.Products.Products[OBSConst.PRODUCT_NAME_LICENCE].Name +
							"&lang=" + Application.CurrentCulture +
							"&Full Name : " + ClientManager.Client.FullName +
							"&Company=" + ClientManager.Client.Company +
							"&Adress=" + ClientManager.Client.Adresse +
							"&ZipCode=" + ClientManager.Client.CodePostal +
							"&Town=" + ClientManager.Client.Ville +
							"&Country=" + ClientManager.Client.Pays +
							"&Email=" + ClientManager.Client.Mail +
							"&Phone=" + ClientManager.Client.Tel +
							"&AffiliateName=" + ClientManager.Client.NomRevendeur +
							"&AffiliateEmail=" + ClientManager.Client.EmailRevendeur
							);
				// Close is reached only if starting the URL did not throw.
				Process.Start(url.AbsoluteUri);
				Close();
			}
			catch (Exception ex)
			{
				LogFileManager.Error("", GetType(), ex);
			}
		}

		#endregion

		/// <summary>
		/// Components are disposed only on an explicit dispose, not from the finalizer path.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Layout is suspended while the key box and link text are placed in the two rows of the
		/// table, and resumed at the end.
		/// </summary>
		private void InitializeComponent()
		{
			global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(global::TalraZo.MessageInfo));
			this.tableLayoutPanel1 = new global::System.Windows.Forms.TableLayoutPanel();
			this.lblDemoInfo = new global::System.Windows.Forms.RichTextBox();
			this.txtDemoKey = new global::System.Windows.Forms.TextBox();
			this.tableLayoutPanel1.SuspendLayout();
			base.SuspendLayout();
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.lblDemoInfo, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.txtDemoKey, 0, 1);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.lblDemoInfo.BackColor = global::System.Drawing.Color.White;
			this.lblDemoInfo.BorderStyle = global::System.Windows.Forms.BorderStyle.None;
			this.lblDemoInfo.Cursor = global::System.Windows.Forms.Cursors.Default;
			resources.ApplyResources(this.lblDemoInfo, "lblDemoInfo");
			this.lblDemoInfo.Name = "lblDemoInfo";
			this.lblDemoInfo.ReadOnly = true;
			this.lblDemoInfo.LinkClicked += new global::System.Windows.Forms.LinkClickedEventHandler(this.lblDemoInfo_LinkClicked);
			this.txtDemoKey.BackColor = global::System.Drawing.Color.White;
			this.txtDemoKey.BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle;
			resources.ApplyResources(this.txtDemoKey, "txtDemoKey");
			this.txtDemoKey.Name = "txtDemoKey";
			this.txtDemoKey.ReadOnly = true;
			resources.ApplyResources(this, "$this");
			base.Icon = new global::System.Drawing.Icon(OBSConst.ProductIco);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = global::System.Drawing.Color.White;
			base.Controls.Add(this.tableLayoutPanel1);
			base.FormBorderStyle = global::System.Windows.Forms.FormBorderStyle.FixedSingle;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "MessageInfo";
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			base.ResumeLayout(false);
			base.PerformLayout();
		}

		private global::System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		/// <summary>
		/// Read-only rich text used as a label; its LinkClicked event opens the licence website.
		/// </summary>
		private global::System.Windows.Forms.RichTextBox lblDemoInfo;
		private global::System.Windows.Forms.TextBox txtDemoKey;
	}
}
