using System.Windows.Controls;

namespace CommonControls
{
    /// <summary>
    /// The loading image of the WPF views (uctMappingPortal, UctAddDocumentType), named
    /// imageLoading there. Shown while the portal is queried; the views give it no source, so it
    /// is a plain Image. It belongs with 009's controls, which build without WPF: it is compiled
    /// here and the views name its namespace without an assembly.
    /// </summary>
    public class GifImage : Image
    {
    }
}
