using OPI;
using System;
using System.Windows.Controls; 

namespace OBSPluginOutputOBPortal
{
    /// <summary>
    /// Logique d'interaction pour uctMappingPortal.xaml
    /// </summary>
    public partial class uctMappingPortal : UserControl
    {

        public uctMappingPortal(FrmMappingPortal frmMappingPortal)
        {
            this.InitializeComponent();
            // Each instance gets its own MappingViewModel, built around the given form.
            this.DataContext = new MappingViewModel(frmMappingPortal);
        }



    }



    /// <summary>
    /// Propose une énumération comparative de version.
    /// </summary>
    public enum VersionComparator
    {
        /// <summary>
        /// Version 'plus grande' que une version comparée.
        /// </summary>
        Superieur = 1,

        /// <summary>
        /// Version 'plus petite' que une version comparée.
        /// </summary>
        Inferieur = 2,

        /// <summary>
        /// Version 'de même niveau' que un version comparée.
        /// </summary>
        Egal = 3,
    }
}
