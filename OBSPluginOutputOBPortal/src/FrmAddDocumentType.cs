/*
 * Hosts two WPF views inside a Windows Forms dialog: an add-document-type view in the wider left
 * column and a DMS folder explorer in the right one. The full constructor builds the designer
 * controls first, because the later steps use the element hosts. It then sets the translated
 * title, the product icon and finally the hosted views. Both view models share the DmsManager
 * passed in.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using OPI;
using System.Windows.Forms.Integration;
using DRADEZA;

namespace OBSPluginOutputOBPortal
{
    public partial class FrmAddDocumentType : Form
    {
        public FrmAddDocumentType()
        {
            InitializeComponent();
        }

        public FrmAddDocumentType(DmsManager dmsManager, MappingViewModel mappingViewModel)
        {
            InitializeComponent();
            Traduction();
            CustomUI();
            LoadData(dmsManager, mappingViewModel);
        }

        private void Traduction()
        {
            Text = I18n._("Title.NewDocType");
        }

        private void CustomUI()
        {
            Icon = new Icon(OBSConst.ProductIco);
        }

        private void LoadData(DmsManager dmsManager, MappingViewModel mappingViewModel)
        {
            try
            {
                UctAddDocumentType modeleDocType = new UctAddDocumentType();
                elementHost1.Child = modeleDocType;
                modeleDocType.DataContext = new AddDocumentTypeViewModel(dmsManager, mappingViewModel, this);

                // The explorer starts from a single root folder with id "1" and a translated
                // label.
                List<Folder> nodes = new List<Folder>();
                nodes.Add(new Folder("1", I18n._("DMS_ROOT_NODE")));
                ExploreDMSUserControl exploreDMSUserControl = new ExploreDMSUserControl();
                elementHost2.Child = exploreDMSUserControl;
                exploreDMSUserControl.DataContext = new RootFolderViewModel(nodes, dmsManager);
            }
            catch (Exception ex)
            {
                // A failure here is only logged, so the dialog still opens with whichever hosts
                // were already filled.
                LogFileManager.Error("", GetType(), ex);
            }
        }

        #region werties 
        private void FrmAddDocumentType_SizeChanged(object sender, EventArgs e)
        {
            // At exactly 500 pixels wide the explorer is hidden and its column shrunk to zero. Any
            // other width restores the 35 percent share the designer sets.
            if (Width == 500)
            {
                elementHost2.Visible = false;
                tableLayoutPanel1.ColumnStyles[1].Width = 0;
            }
            else
            {
                elementHost2.Visible = true;
                tableLayoutPanel1.ColumnStyles[1].Width = 35;
            }
        }

        #endregion
    }
}
