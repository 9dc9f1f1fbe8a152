// Stand-in for the host program's main window (WareForms.WareForm): a Form whose menu holds
// DefaultAdditionalCommandsMenu, where plug-ins put their commands.
using System.Windows.Forms;

namespace WareForms
{
	public class WareForm : Form
	{
		public ToolStripMenuItem DefaultAdditionalCommandsMenu = new ToolStripMenuItem("Additional Commands");

		public WareForm()
		{
			MainMenuStrip = new MenuStrip();
			MainMenuStrip.Items.Add(DefaultAdditionalCommandsMenu);
			Controls.Add(MainMenuStrip);
		}
	}
}
