/*
 * A user control whose layout is built entirely by InitializeComponent.
 */
using System.Windows.Forms;
namespace OPI
{
	public partial class HeaderInformation : UserControl
	{
		public HeaderInformation()
		{
			InitializeComponent();
		}
	}
}
