using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using DRADEZA;
using OBSPluginConfigurationLAD;
using OPI;

namespace AlveDex
{
    /// <summary>
    /// The LAD model configuration window: the WPF model view (uctModelConfiguration) on the
    /// left, the sample document (uctDocumentPreview, where zones are drawn) on the right, both
    /// over one ModelConfigurationViewModel. The views are built when the window loads, so the
    /// view model can be had without them.
    /// </summary>
    public class frmModel : Form
    {
        private readonly SplitContainer _split = new SplitContainer();

        public ModelConfigurationViewModel ViewModel { get; private set; }

        public frmModel()
        {
            ClientSize = new Size(1200, 750);
            _split.Size = ClientSize;
            _split.Dock = DockStyle.Fill;
            _split.SplitterDistance = 420;
            Controls.Add(_split);
            StartPosition = FormStartPosition.CenterParent;
            BackColor = Color.White;
            Name = "frmModel";
            Text = I18n._("AlveDex.frmModel.Text");
            try
            {
                Icon = new Icon(OBSConst.ProductIco);
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
            ViewModel = new ModelConfigurationViewModel(this);
        }

        protected override void OnLoad(EventArgs e)
        {
            HostViews();
            base.OnLoad(e);
        }

        private void HostViews()
        {
            try
            {
                uctDocumentPreview preview = new uctDocumentPreview { Dock = DockStyle.Fill, ModelConfigurationViewModel = ViewModel };
                _split.Panel2.Controls.Add(preview);
                ElementHost host = new ElementHost { Dock = DockStyle.Fill, Child = new uctModelConfiguration { DataContext = ViewModel } };
                _split.Panel1.Controls.Add(host);
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }
    }
}
