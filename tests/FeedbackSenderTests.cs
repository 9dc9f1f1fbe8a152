/*
 * Checks that the plug-in adds a single Send FeedBack command to WareForm's additional commands
 * menu, that clicking it opens a pigMessageForm, and that Dispose removes the command; Dispose
 * without MakeAction is expected to add one entry to TheDarkOwlLogger.log.xml rather than throw.
 */
using System.Linq;
using System.Windows.Forms;
using HydrobaseSDK;
using pigeon;
using WareForms;
using Xunit;

public class FeedbackSenderTests
{
	[Fact]
	public void SendFeedBackOpensTheMessageFormAndDisposeRemovesIt()
	{
		WareForm form = new WareForm();
		Feedback_Sender.Feedback_Sender plugin = new Feedback_Sender.Feedback_Sender();
		plugin.MakeAction(new PluginContent(), form, null);
		ToolStripItem item = form.DefaultAdditionalCommandsMenu.DropDown.Items.Cast<ToolStripItem>().Single();
		Assert.Equal("Send FeedBack", item.Text);

		item.PerformClick();
		pigMessageForm dialog = Application.OpenForms.OfType<pigMessageForm>().Single();
		dialog.Close();

		plugin.Dispose();
		Assert.Empty(form.DefaultAdditionalCommandsMenu.DropDown.Items);
	}

	[Fact]
	public void DisposeBeforeMakeActionIsLoggedNotThrown()
	{
		int before = Log.Entries("TheDarkOwlLogger");
		new Feedback_Sender.Feedback_Sender().Dispose();
		Assert.Equal(before + 1, Log.Entries("TheDarkOwlLogger"));
	}
}
