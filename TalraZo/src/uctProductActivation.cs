using System;
using System.Drawing;
using System.Windows.Forms;

using DRADEZA;
using OPI;
using QlmLicenseLib;

namespace TalraZo
{
    /// <summary>
    /// IHM de l'activation de la license OutputBox
    /// </summary>
    public partial class uctProductActivation : UserControl
    {
        /// <summary>
        /// Propriété permettant de stocker le parent HomePage pour fermer le wizard à la fin
        /// </summary>
        public Control HomePage { get; set; }

        /// <summary>
        /// Propriété permettant de stocker la frame du wizard pour fermer le wizard à la fin
        /// </summary>
        public Form FrmWizard { get; set; }

        /// <summary>
        /// Constructeur
        /// </summary>
        public uctProductActivation()
        {
            // Everything after a failing step is skipped and the control is still created; if the
            // initial header or image setup throws, the licence panel is left without its product
            // or event wiring.
            try
            {
                InitializeComponent();
                initHeader();

                CustomUI();

                // The back-reference and Product must be set before init(), which reads them. A
                // null Plugin makes the panel work on the main product rather than a plugin.
                uctActivateLicence.UctProductActivation = this;
                uctActivateLicence.Plugin = null;
                // The indexer throws KeyNotFoundException if ProductManager has not loaded or
                // synchronised the list with the master product; the catch then leaves the panel
                // uninitialised.
                uctActivateLicence.Product = ProductManager.Products.Products[LicenceManager.ProductName];
                uctActivateLicence.init();
                // The inner control's events are re-raised from this control with this as sender,
                // so outer screens subscribe here without reaching into uctActivateLicence.
                uctActivateLicence.InnerButtonClick += new uctActivateLicence.Scan4UActivatedClickHandler(uctActivateLicence_InnerButtonClick);
                uctActivateLicence.InnerButtonClickZalriRoPro += new uctActivateLicence.ZalriRoProActivatedClickHandler(uctActivateLicence_InnerButtonClickZalriRoPro);
            }
            catch (Exception e)
            {
                LogFileManager.Error("", this.GetType(), e);
            }
        }

        private void CustomUI()
        {
            headerInformation.myGroupBox.ForeColor = OBSConst.gbxForeColor;
            gbClientInfos.ForeColor = OBSConst.gbxForeColor;
            groupBoxProductActivation.ForeColor = OBSConst.gbxForeColor;

            headerInformation.myImage.Image = System.Drawing.Image.FromFile(OBSConst.lblActivationBackgroundImage);

        }

        public delegate void InnerButtonClickZalriRoToCloudActivatedClickHandler(object sender, EventArgs e);

        // Create the event using the delegate.
        public event InnerButtonClickZalriRoToCloudActivatedClickHandler InnerButtonClickZalriRoToCloud;

        /// <summary>
        /// This handler is never attached to uctActivateLicence in the constructor, so
        /// InnerButtonClickZalriRoToCloud is raised only if the handler is wired elsewhere.
        /// </summary>
        private void uctActivateLicence_InnerButtonClickZalriRoToCloud(object sender, EventArgs e)
        {
            if (this.InnerButtonClickZalriRoToCloud != null)
                this.InnerButtonClickZalriRoToCloud(this, new EventArgs());
        }


        public delegate void Scan4UActivatedClickHandler(object sender, EventArgs e);

        // Create the event using the delegate.
        public event Scan4UActivatedClickHandler InnerButtonClick;

        private void uctActivateLicence_InnerButtonClick(object sender, EventArgs e)
        {
            if (this.InnerButtonClick != null)
                this.InnerButtonClick(this, new EventArgs());
        }

        public delegate void ZalriRoProActivatedClickHandler(object sender, EventArgs e);

        // Create the event using the delegate.
        public event ZalriRoProActivatedClickHandler InnerButtonClickZalriRoPro;

        private void uctActivateLicence_InnerButtonClickZalriRoPro(object sender, EventArgs e)
        {
            if (this.InnerButtonClickZalriRoPro != null)
                this.InnerButtonClickZalriRoPro(this, new EventArgs());
        }



        /// <summary>
        /// Initialiser le header du menu
        /// </summary>
        public void initHeader()
        {
            try
            {
                this.headerInformation.myTitle.Text = I18n._("product.activation");
                this.headerInformation.myDescription.Text = I18n._("product.header.description");
                this.headerInformation.myGroupBox.Text = I18n._("Information");
                // Replaced by the image file that CustomUI loads just after this in the
                // constructor.
                this.headerInformation.myImage.Image = MesRessources.produit;
                this.groupBoxProductActivation.Text = I18n._("groupBoxProductActivation");
                this.gbClientInfos.Text = I18n._("gbClientInfos");
            }
            catch (Exception e)
            {
                LogFileManager.Error("", this.GetType(), e);
            }
        }






    }
}
