// Stand-in for the host program: it loads the Feedback_Sender plug-in into a WareForm as the host
// does, and its Update menu is the example of RSSApplicationUpdater.
using System;
using System.Windows.Forms;
using RSSApplicationUpdater;
using WareForms;

namespace Host
{
	static class Program
	{
		[STAThread]
		static void Main()
		{
			WareForm form = new WareForm();
			form.Text = "Host";
			Feedback_Sender.Feedback_Sender plugin = new Feedback_Sender.Feedback_Sender();
			plugin.MakeAction(new HydrobaseSDK.PluginContent(), form, null);
			form.FormClosed += delegate { plugin.Dispose(); };

			ToolStripMenuItem update = new ToolStripMenuItem("Update");
			update.DropDownItems.Add("Check for new version", null, delegate { MessageBox.Show(Updater().CheckforNewVersion() ?? "No newer version"); });
			update.DropDownItems.Add("Show change log", null, delegate { Updater().CheckforNewVersionsChangeLog(); });
			update.DropDownItems.Add("Download new version", null, delegate { Updater().DownloadNewVersion(); });
			update.DropDownItems.Add("Change update feed", null, delegate { Updater().ChangeConfigFeed(); });
			form.MainMenuStrip.Items.Add(update);
			Application.Run(form);
		}

		static ApplicationUpdater Updater()
		{
			ApplicationUpdater updater = new ApplicationUpdater(true);
			updater.GetExeCutingApplicationVersion(null);
			return updater;
		}
	}
}
