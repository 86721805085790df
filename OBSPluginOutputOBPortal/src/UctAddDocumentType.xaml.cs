/*
 * Code-behind for a user control whose only logic is loading its XAML-defined layout.
 */
using System.Windows.Controls;

namespace OBSPluginOutputOBPortal
{
    /// <summary>
    /// Logique d'interaction pour UctAddDocumentType.xaml
    /// </summary>
    public partial class UctAddDocumentType : UserControl
    {
        #region "INIT"
        public UctAddDocumentType()
        {
            // Builds the controls declared in the XAML; without it the control stays empty.
            this.InitializeComponent();
        }


        #endregion
    }
}
