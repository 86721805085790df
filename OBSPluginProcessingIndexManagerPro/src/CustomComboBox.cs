using System.Windows.Forms;

namespace CustomComboBox
{
    /// <summary>
    /// The combo box of the list and sub-list index fields on the indexing screen. The screen
    /// uses it as a plain ComboBox (items, data source, text, drop-down, auto-complete), so it
    /// adds nothing to it; its own type tells the list fields apart from the other controls.
    /// </summary>
    public class CustomComboBox : ComboBox
    {
    }
}
