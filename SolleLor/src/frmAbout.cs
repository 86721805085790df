/*
 * About box: the constructor builds the designer controls, restyles and places them from OBSConst
 * settings, shows the version string and fills in the texts. A click on the form or any label
 * closes it. Constructor errors are logged, so the form is still created.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DRADEZA;
using OPI;

namespace SolleLor
{
    public partial class frmAbout : Form
    {
        public frmAbout()
        {
            try
            {
                InitializeComponent();
                CustomUI();
                // Built as Major.Minor.Build-Private, for example 3, 2, 15 and "beta" give
                // "3.2.15-beta".
                lblSplash.Text = ManagerFrmMain.VersionMajor.ToString() + "." + ManagerFrmMain.VersionMinor.ToString() + "." + ManagerFrmMain.VersionBuild.ToString() + "-" + ManagerFrmMain.VersionPrivateString;
                Traduction();
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        /// <summary>
        /// Every setting is a string parsed with int, bool or float.Parse. A malformed value throws
        /// out of here, so the constructor logs it and skips the version text and translations.
        /// </summary>
        private void CustomUI()
        {
            this.lblUrl.ForeColor = ColorTranslator.FromHtml(OBSConst.lblUrlForeColor);
            this.lblUrl.Location = new System.Drawing.Point(int.Parse(OBSConst.lblUrlX), int.Parse(OBSConst.lblUrlY));
            this.lblUrl.Size = new System.Drawing.Size(int.Parse(OBSConst.lblUrlWidth), int.Parse(OBSConst.lblUrlHeight));
            this.lblUrl.AutoSize = bool.Parse(OBSConst.lblUrlAutoSize);
            this.lblUrl.Font = new Font("Segoe UI", float.Parse(OBSConst.lblUrlFontSize), FontStyle.Bold, GraphicsUnit.Point, ((byte)(1)), false);

            this.lblCopyRight.ForeColor = ColorTranslator.FromHtml(OBSConst.lblCopyRightForeColor);
            this.lblCopyRight.Location = new System.Drawing.Point(int.Parse(OBSConst.lblCopyRightX), int.Parse(OBSConst.lblCopyRightY) - 2);
            this.lblCopyRight.Size = new System.Drawing.Size(int.Parse(OBSConst.lblCopyRightWidth), int.Parse(OBSConst.lblCopyRightHeight));
            // A true setting gives a Regular font, and false gives Bold.
            this.lblCopyRight.Font = bool.Parse(OBSConst.lblCopyRightFontBold) ? new System.Drawing.Font(this.lblCopyRight.Font, FontStyle.Regular) : new System.Drawing.Font(this.lblCopyRight.Font, FontStyle.Bold);

            this.lblSplash.ForeColor = ColorTranslator.FromHtml(OBSConst.lblVersionForeColor);
            this.lblSplash.Location = new System.Drawing.Point(int.Parse(OBSConst.aboutLblVersionX), int.Parse(OBSConst.aboutLblVersionY));

            // Image.FromFile keeps the image file open while the image is in use.
            this.BackgroundImage = System.Drawing.Image.FromFile(OBSConst.ProductAbout);
        }

        private void Traduction()
        {
            try
            {
                this.lblUrl.Text = OBSConst.lblUrlText;
                this.lblCopyRight.Text = I18n._("lblCopyRight.Text");
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// The form and each label close the form on click.
        /// </summary>
        private void frmAbout_new_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void lblSplash_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void lblCopyRight_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void lblUrl_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
