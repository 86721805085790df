/*
 * Hosts the WPF mapping control inside a WinForms window through the designer's ElementHost and
 * exposes the control's view model to whoever opens the form. The title is then translated and the
 * icon loaded from the product icon file. Any error during construction is logged and the form is
 * still returned.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using OPI;
using DRADEZA;
using OpenBeeApi;
using OpenBeeApi.Common.Request;
using OpenBeeApi.WSRestResponse;
using OpenBeeApi.WSRestV2Response.Folders;
using OpenBeeApi.WSRestV2Response.Metadata;

namespace OBSPluginOutputOBPortal
{
    public partial class FrmMappingPortal : Form
    {
        public MappingViewModel MappingViewModel;

        public FrmMappingPortal()
        {
            try
            {

                InitializeComponent();
                uctMappingPortal uctMappingPortal= new uctMappingPortal(this);
                elementHost.Child = uctMappingPortal;
                // The cast gives null when the control's DataContext is not a MappingViewModel, so
                // callers should check before using it.
                MappingViewModel = uctMappingPortal.DataContext as MappingViewModel;
                Traduction();
                CustomUI();

            }
            catch (Exception e)
            {
                LogFileManager.Error("",this.GetType(), e);
            }
        }

        private void Traduction()
        {
            Text = @I18n.@_("uctMappingPortal.Title");
        }
        private void CustomUI()
        {
            Icon = new Icon(OBSConst.ProductIco);
        }
    }
}
