/*
 * Edits the SSL_MFP, DEFAULT_CERTIFICATE, SSL_MFP_CERTIFICATE_FILE and find-item preferences
 * through a checkbox, a pair of radio buttons with a path box, and a second checkbox. On Load the
 * labels are translated, saved values are pushed into the controls through thin properties, and
 * colours are applied. The checkbox and radio change handlers show or hide the certificate panel
 * and the path box, and they clear the path when the default certificate is chosen.
 * SaveSslMfpsConfiguration is called from outside this control. It checks that the needed
 * certificate file exists, writes the preferences and restarts a service. Each event handler logs
 * its exceptions through LogFileManager and does not rethrow them.
 */
using DRADEZA;
using OPI;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace OBSPluginInputOpenAPI
{
	/// <summary>
	/// Settings panel for encrypted printer links; values are read from preferences on Load and
	/// written back only through SaveSslMfpsConfiguration.
	/// </summary>
	public class uctSSLMFPs : UserControl
	{

		/// <summary>
		/// Both fields are read by rbDefaultCertif_CheckedChanged to decide what prefills the path
		/// box when the user switches to a custom certificate.
		/// </summary>
		bool currDefaultSSL = false;
		string currCertifFile = null;
		private IContainer components;
		private OpenFileDialog openFileDialog1;
		private CheckBox checkBoxSSL;
		private Panel panelCertificat;
		private Button buttonCertifFile;
		private TextBox textBoxCertifFile;
		private RadioButton rbSpecifyCertif;
		private RadioButton rbDefaultCertif;
		private GroupBox gbxSslMfps;
		private GroupBox groupBoxDivers;
		private Panel panel1;
		private TableLayoutPanel tableLayoutPanel1;
		private CheckBox checkBoxFindSelectItem;
		private TableLayoutPanel tableLayoutPanel2;

		/// <summary>
		/// A failure in InitializeComponent is logged rather than thrown, so the control is still
		/// constructed.
		/// </summary>
		public uctSSLMFPs()
		{
			try
			{
				InitializeComponent();
			}
			catch (Exception e)
			{
				LogFileManager.Error("", GetType(), e);
			}
		}

		private void CustomUI()
		{
			gbxSslMfps.ForeColor = OBSConst.gbxForeColor;
			groupBoxDivers.ForeColor = OBSConst.gbxForeColor;
		}

		/// <summary>
		/// Each label text is looked up by key through I18n; if one lookup throws, the labels after
		/// it keep their designer text.
		/// </summary>
		private void Traduction()
		{
			try
			{
				gbxSslMfps.Text = OPI.I18n._("uctSSLMFPs.gbxSslMfps");
				checkBoxSSL.Text = OPI.I18n._("uctSSLMFPs.checkBoxSSL");
				rbDefaultCertif.Text = OPI.I18n._("uctSSLMFPs.rbDefaultCertif");
				rbSpecifyCertif.Text = OPI.I18n._("rbSpecifyCertif.rbSpecifyCertif");
				checkBoxFindSelectItem.Text = OPI.I18n._("uctSSLMFPs.checkBoxFindSelectItem");
				groupBoxDivers.Text = OPI.I18n._("uctPreference.gbxMSQConfig.Text");
			}
			catch (Exception e)
			{
				LogFileManager.Error("", GetType(), e);
			}
		}

		/// <summary>
		/// Setting this raises checkBoxSSL_CheckedChanged when the value changes, and that handler
		/// overwrites the default radio.
		/// </summary>
		private bool UseSSL
		{
			get { return checkBoxSSL.Checked; }
			set { checkBoxSSL.Checked = value; }
		}

		private bool FindItem
		{
			get { return checkBoxFindSelectItem.Checked; }
			set { checkBoxFindSelectItem.Checked = value; }
		}

		private bool UseDefaultCertifSSL
		{
			get { return rbDefaultCertif.Checked; }
			set { rbDefaultCertif.Checked = value; }
		}

		private string CertificateFile
		{
			get
			{
				// With the default option chosen the text box is ignored, so the saved path is
				// always the default certificate file.
				if (rbDefaultCertif.Checked) return OBSConst.DEFAULT_MFP_CERTIFICATE_FILE;
				else return textBoxCertifFile.Text;
			}
			set
			{
				// The text is cleared when the default option is on, so a stored custom path does
				// not show while the default is in use.
				textBoxCertifFile.Text = (rbDefaultCertif.Checked) ? string.Empty : value;
			}
		}

		private void buttonCertifFile_Click(object sender, EventArgs e)
		{
			try
			{
				if (openFileDialog1.ShowDialog() == DialogResult.OK)
				{
					// The path box is disabled in the designer, so this dialog is the only way a
					// user can enter a custom path.
					textBoxCertifFile.Text = openFileDialog1.FileName;
				}
			}
			catch (Exception ex)
			{
				LogFileManager.Error("", GetType(), ex);
			}
		}

		private void checkBoxSSL_CheckedChanged(object sender, EventArgs e)
		{
			try
			{
				// Switching encryption on or off also resets the choice to the default
				// certificate, so any custom path typed earlier is cleared by the radio handler.
				panelCertificat.Visible = rbDefaultCertif.Checked = checkBoxSSL.Checked;
			}
			catch (Exception ex)
			{
				LogFileManager.Error("", GetType(), ex);
			}
		}

		private void rbDefaultCertif_CheckedChanged(object sender, EventArgs e)
		{
			try
			{
				// Choosing the default hides the path box and empties it, so a custom path is not
				// kept once the default is picked.
				if (rbDefaultCertif.Checked == true)
				{
					textBoxCertifFile.Visible = false;
					textBoxCertifFile.Text = string.Empty;
					buttonCertifFile.Visible = false;
				}
				else
				{
					// This handler runs for both radio buttons' state changes, so the specify
					// option is set here to keep the pair consistent.
					rbSpecifyCertif.Checked = true;
					textBoxCertifFile.Visible = true;
					// While the default option is still checked on entry, CertificateFile returns
					// the default path, which then prefills the box.
					textBoxCertifFile.Text = currDefaultSSL ? CertificateFile : currCertifFile;
					buttonCertifFile.Visible = true;
				}
			}
			catch (Exception ex)
			{
				LogFileManager.Error("", GetType(), ex);
			}
		}

		/// <summary>
		/// Returns false when a certificate check fails, before any preference is written, or when
		/// any step throws. Returns true otherwise.
		/// </summary>
		public bool SaveSslMfpsConfiguration()
		{
			try
			{
				Cursor = Cursors.WaitCursor;
				if (UseSSL)
				{
					// Only checked when encryption is on; with it off the preferences are saved
					// with no file check.
					var currentCertifFile = UseDefaultCertifSSL ? OBSConst.DEFAULT_MFP_CERTIFICATE_FILE : CertificateFile;

					// For example, with SSL on, the specify option chosen and no file browsed, the
					// path is empty, so the user is asked to pick a certificate and nothing is
					// saved.
					if (string.IsNullOrEmpty(currentCertifFile))
					{
						MessageBox.Show(OPI.I18n._("uctSSLMFPs.msg.SpecifyCertificate"), OPI.I18n._("Information"),
						   MessageBoxButtons.OK, MessageBoxIcon.Hand);
						Cursor = Cursors.Default;
						return false;
					}
					else if (!File.Exists(currentCertifFile))
					{
						// The message is formatted with the missing path as its argument.
						MessageBox.Show(string.Format(OPI.I18n._("uctSSLMFPs.msg.CertificateFileNotFound"), currentCertifFile), OPI.I18n._("Information"),
						   MessageBoxButtons.OK, MessageBoxIcon.Hand);
						Cursor = Cursors.Default;
						return false;
					}
				}
				// Preferences are written only after the certificate checks pass, and the service
				// restart comes last so it picks up the new values.
				PreferencesManager.SetAttributeValue("SSL_MFP", UseSSL.ToString());
				PreferencesManager.SetAttributeValue("DEFAULT_CERTIFICATE", UseDefaultCertifSSL.ToString());
				// The path is saved even with SSL off: the default path if the default radio is
				// checked, otherwise the box text.
				PreferencesManager.SetAttributeValue("SSL_MFP_CERTIFICATE_FILE", CertificateFile);
				PreferencesManager.SetAttributeValue(OBSConst.PREF_FIND_ITEMLIST_ON_MFP, FindItem.ToString());
				DRADEZA.Utility.RestartService(OBSConst.OBS_OPNEAPI_SERVICE, 20000);
				Cursor = Cursors.Default;

			}
			catch (Exception ex)
			{
				LogFileManager.Error("", GetType(), ex);
				return false;
			}
			// Reached only when the save and restart completed without an exception.
			return true;
		}

		/// <summary>
		/// UseSSL must also be set first, because its change handler overwrites the default radio,
		/// and the stored DEFAULT_CERTIFICATE value then takes precedence.
		/// </summary>
		private void LoadSslMfpsConfiguration()
		{
			try
			{
				// Boolean.Parse throws on a missing or non-boolean value; the catch then leaves
				// the remaining controls at their designer defaults.
				UseSSL = Boolean.Parse(PreferencesManager.GetValueOfAttribute("SSL_MFP"));
				// Order matters: the default option must be set before CertificateFile, because
				// its setter blanks the text while the default is checked.
				UseDefaultCertifSSL = Boolean.Parse(PreferencesManager.GetValueOfAttribute("DEFAULT_CERTIFICATE"));
				CertificateFile = PreferencesManager.GetValueOfAttribute("SSL_MFP_CERTIFICATE_FILE");
				FindItem = Boolean.Parse(PreferencesManager.GetValueOfAttribute(OBSConst.PREF_FIND_ITEMLIST_ON_MFP));
			}
			catch (Exception ex)
			{
				LogFileManager.Error("", GetType(), ex);
			}
		}

		/// <summary>
		/// Wired to Load in InitializeComponent, so preferences are read when the control is first
		/// loaded, not in the constructor.
		/// </summary>
		private void uctSSLMFPs_Load(object sender, EventArgs e)
		{
			try
			{
				// Texts are translated before values load, and colours are applied last so they
				// override the designer colours.
				Traduction();
				LoadSslMfpsConfiguration();
				CustomUI();
			}
			catch (Exception ex)
			{
				LogFileManager.Error("", GetType(), ex);
			}
		}

		/// <summary>
		/// Frees the designer component container before the base control cleanup.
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
		/// Builds the nested layout: tableLayoutPanel1 holds the SSL group above the misc group,
		/// and the SSL group holds the checkbox above panelCertificat. panelCertificat starts
		/// hidden and only checkBoxSSL_CheckedChanged shows it.
		/// </summary>
		private void InitializeComponent()
		{
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.checkBoxSSL = new System.Windows.Forms.CheckBox();
			this.panelCertificat = new System.Windows.Forms.Panel();
			this.buttonCertifFile = new System.Windows.Forms.Button();
			this.textBoxCertifFile = new System.Windows.Forms.TextBox();
			this.rbSpecifyCertif = new System.Windows.Forms.RadioButton();
			this.rbDefaultCertif = new System.Windows.Forms.RadioButton();
			this.gbxSslMfps = new System.Windows.Forms.GroupBox();
			this.groupBoxDivers = new System.Windows.Forms.GroupBox();
			this.checkBoxFindSelectItem = new System.Windows.Forms.CheckBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			this.panelCertificat.SuspendLayout();
			this.gbxSslMfps.SuspendLayout();
			this.groupBoxDivers.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// checkBoxSSL
			// 
			this.checkBoxSSL.AutoSize = true;
			this.checkBoxSSL.Font = new System.Drawing.Font("Segoe UI", 8.25F);
			this.checkBoxSSL.ForeColor = System.Drawing.SystemColors.ControlText;
			this.checkBoxSSL.Location = new System.Drawing.Point(3, 3);
			this.checkBoxSSL.Name = "checkBoxSSL";
			this.checkBoxSSL.Size = new System.Drawing.Size(82, 9);
			this.checkBoxSSL.TabIndex = 6;
			this.checkBoxSSL.Text = "Utiliser SSL";
			this.checkBoxSSL.UseVisualStyleBackColor = true;
			this.checkBoxSSL.CheckedChanged += new System.EventHandler(this.checkBoxSSL_CheckedChanged);
			// 
			// panelCertificat
			// 
			this.panelCertificat.AutoSize = true;
			this.panelCertificat.Controls.Add(this.buttonCertifFile);
			this.panelCertificat.Controls.Add(this.textBoxCertifFile);
			this.panelCertificat.Controls.Add(this.rbSpecifyCertif);
			this.panelCertificat.Controls.Add(this.rbDefaultCertif);
			this.panelCertificat.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelCertificat.Location = new System.Drawing.Point(3, 18);
			this.panelCertificat.Name = "panelCertificat";
			this.panelCertificat.Size = new System.Drawing.Size(378, 42);
			this.panelCertificat.TabIndex = 7;
			this.panelCertificat.Visible = false;
			// 
			// buttonCertifFile
			// 
			this.buttonCertifFile.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonCertifFile.Font = new System.Drawing.Font("Segoe UI", 8.25F);
			this.buttonCertifFile.ForeColor = System.Drawing.Color.Black;
			this.buttonCertifFile.Location = new System.Drawing.Point(353, 28);
			this.buttonCertifFile.Name = "buttonCertifFile";
			this.buttonCertifFile.Size = new System.Drawing.Size(20, 20);
			this.buttonCertifFile.TabIndex = 3;
			this.buttonCertifFile.Text = "...";
			this.buttonCertifFile.UseVisualStyleBackColor = true;
			this.buttonCertifFile.Click += new System.EventHandler(this.buttonCertifFile_Click);
			// 
			// textBoxCertifFile
			// 
			this.textBoxCertifFile.Enabled = false;
			this.textBoxCertifFile.Font = new System.Drawing.Font("Segoe UI", 8.25F);
			this.textBoxCertifFile.Location = new System.Drawing.Point(122, 28);
			this.textBoxCertifFile.Name = "textBoxCertifFile";
			this.textBoxCertifFile.Size = new System.Drawing.Size(228, 22);
			this.textBoxCertifFile.TabIndex = 2;
			// 
			// rbSpecifyCertif
			// 
			this.rbSpecifyCertif.AutoSize = true;
			this.rbSpecifyCertif.Font = new System.Drawing.Font("Segoe UI", 8.25F);
			this.rbSpecifyCertif.ForeColor = System.Drawing.SystemColors.ControlText;
			this.rbSpecifyCertif.Location = new System.Drawing.Point(7, 27);
			this.rbSpecifyCertif.Name = "rbSpecifyCertif";
			this.rbSpecifyCertif.Size = new System.Drawing.Size(116, 17);
			this.rbSpecifyCertif.TabIndex = 1;
			this.rbSpecifyCertif.Text = "Spécifier certificat";
			this.rbSpecifyCertif.UseVisualStyleBackColor = true;
			// 
			// rbDefaultCertif
			// 
			this.rbDefaultCertif.AutoSize = true;
			this.rbDefaultCertif.Font = new System.Drawing.Font("Segoe UI", 8.25F);
			this.rbDefaultCertif.ForeColor = System.Drawing.SystemColors.ControlText;
			this.rbDefaultCertif.Location = new System.Drawing.Point(7, 4);
			this.rbDefaultCertif.Name = "rbDefaultCertif";
			this.rbDefaultCertif.Size = new System.Drawing.Size(165, 17);
			this.rbDefaultCertif.TabIndex = 0;
			this.rbDefaultCertif.Text = "Utiliser certificat par défaut";
			this.rbDefaultCertif.UseVisualStyleBackColor = true;
			this.rbDefaultCertif.CheckedChanged += new System.EventHandler(this.rbDefaultCertif_CheckedChanged);
			// 
			// gbxSslMfps
			// 
			this.gbxSslMfps.Controls.Add(this.tableLayoutPanel2);
			this.gbxSslMfps.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbxSslMfps.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
			this.gbxSslMfps.ForeColor = System.Drawing.Color.Orange;
			this.gbxSslMfps.Location = new System.Drawing.Point(3, 3);
			this.gbxSslMfps.Name = "gbxSslMfps";
			this.gbxSslMfps.Size = new System.Drawing.Size(390, 85);
			this.gbxSslMfps.TabIndex = 4;
			this.gbxSslMfps.TabStop = false;
			this.gbxSslMfps.Text = "SSL MFPs";
			// 
			// groupBoxDivers
			// 
			this.groupBoxDivers.Controls.Add(this.checkBoxFindSelectItem);
			this.groupBoxDivers.Controls.Add(this.panel1);
			this.groupBoxDivers.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBoxDivers.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
			this.groupBoxDivers.ForeColor = System.Drawing.Color.Orange;
			this.groupBoxDivers.Location = new System.Drawing.Point(3, 94);
			this.groupBoxDivers.Name = "groupBoxDivers";
			this.groupBoxDivers.Size = new System.Drawing.Size(390, 34);
			this.groupBoxDivers.TabIndex = 5;
			this.groupBoxDivers.TabStop = false;
			this.groupBoxDivers.Text = "Divers";
			// 
			// checkBoxFindSelectItem
			// 
			this.checkBoxFindSelectItem.AutoSize = true;
			this.checkBoxFindSelectItem.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.checkBoxFindSelectItem.ForeColor = System.Drawing.Color.Black;
			this.checkBoxFindSelectItem.Location = new System.Drawing.Point(10, 17);
			this.checkBoxFindSelectItem.Name = "checkBoxFindSelectItem";
			this.checkBoxFindSelectItem.Size = new System.Drawing.Size(279, 17);
			this.checkBoxFindSelectItem.TabIndex = 8;
			this.checkBoxFindSelectItem.Text = "Autoriser la recherche dans les index de type liste";
			this.checkBoxFindSelectItem.UseVisualStyleBackColor = true;
			// 
			// panel1
			// 
			this.panel1.Location = new System.Drawing.Point(3, 34);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(390, 91);
			this.panel1.TabIndex = 7;
			this.panel1.Visible = false;
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 1;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Controls.Add(this.gbxSslMfps, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.groupBoxDivers, 0, 1);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 2;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 70F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 30F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(396, 131);
			this.tableLayoutPanel1.TabIndex = 8;
			// 
			// tableLayoutPanel2
			// 
			this.tableLayoutPanel2.ColumnCount = 1;
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel2.Controls.Add(this.panelCertificat, 0, 1);
			this.tableLayoutPanel2.Controls.Add(this.checkBoxSSL, 0, 0);
			this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 19);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			this.tableLayoutPanel2.RowCount = 2;
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 75F));
			this.tableLayoutPanel2.Size = new System.Drawing.Size(384, 63);
			this.tableLayoutPanel2.TabIndex = 8;
			// 
			// uctSSLMFPs
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.tableLayoutPanel1);
			this.Name = "uctSSLMFPs";
			this.Size = new System.Drawing.Size(396, 131);
			this.Load += new System.EventHandler(this.uctSSLMFPs_Load);
			this.panelCertificat.ResumeLayout(false);
			this.panelCertificat.PerformLayout();
			this.gbxSslMfps.ResumeLayout(false);
			this.groupBoxDivers.ResumeLayout(false);
			this.groupBoxDivers.PerformLayout();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel2.ResumeLayout(false);
			this.tableLayoutPanel2.PerformLayout();
			this.ResumeLayout(false);

		}
	}
}
