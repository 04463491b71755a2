/*
 * Borderless, topmost, centred form whose docked label Info0 shows large centred text.
 */
using System.Windows.Forms;

namespace quavidex
{
	public partial class WaitForm : Form
	{
		public WaitForm()
		{
			InitializeComponent();
		}
	}
}
