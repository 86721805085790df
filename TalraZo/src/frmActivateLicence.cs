/*
 * Form that hosts a single uctActivateLicence control: the two-argument constructor hands it the
 * plugin and product, calls its init, then titles the window with the plugin's friendly name. If
 * any step throws, the error is logged and the form keeps whatever was set so far.
 */
using DRADEZA;
using OPI;
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace TalraZo
{
	public class frmActivateLicence : Form
	{
		private IContainer components;

		/// <summary>
		/// Constructeur par defaut
		/// </summary>
		public frmActivateLicence()
		{
			// Leaves the hosted control without a product or plugin and the title untranslated.
			InitializeComponent();
		}

		public frmActivateLicence(Product product, Plugin plugin)
		{
			try
			{
				InitializeComponent();
				uctActivateLicence.Plugin = plugin;
				uctActivateLicence.Product = product;
				uctActivateLicence.init();
				Traduction();
			}
			catch (Exception ex)
			{
				LogFileManager.Error("", GetType(), ex);
			}
		}

		#region Methodes

		private void Traduction()
		{
			Text = I18n._("activation") + " " + uctActivateLicence.Plugin.FriendlyName;
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(global::TalraZo.frmActivateLicence));
			this.uctActivateLicence = new global::TalraZo.uctActivateLicence();
			base.SuspendLayout();
			this.uctActivateLicence.BackColor = global::System.Drawing.Color.Transparent;
			resources.ApplyResources(this.uctActivateLicence, "uctActivateLicence");
			this.uctActivateLicence.Name = "uctActivateLicence";
			resources.ApplyResources(this, "$this");
			base.Icon = new global::System.Drawing.Icon(OBSConst.ProductIco);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = global::System.Drawing.Color.White;
			base.Controls.Add(this.uctActivateLicence);
			base.FormBorderStyle = global::System.Windows.Forms.FormBorderStyle.FixedSingle;
			base.MaximizeBox = false;
			base.Name = "frmActivateLicence";
			base.ResumeLayout(false);
		}

		private global::TalraZo.uctActivateLicence uctActivateLicence;
	}
}
