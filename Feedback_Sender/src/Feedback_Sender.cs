/*
 * Adds a "Send FeedBack" item to the host WareForm's additional-commands menu when MakeAction
 * runs, opens a pigMessageForm on each click of that item, and removes the item again on Dispose.
 * MakeAction stores the form that Dispose later uses, so it has to be called first. Each member
 * catches its exceptions and writes them through Bugger2 to an XML log, with the plugin's Name and
 * version.
 */
using System;
using System.Xml.XPath;
using System.Windows.Forms;

using WareForms;
using TheDarkOwlLogger;



namespace Feedback_Sender
{
	public class Feedback_Sender:HydrobaseSDK.GeneralPluginSDK
	{
		TheDarkOwlLogger.TheDarkOwlLogger Bugger2= new TheDarkOwlLogger.TheDarkOwlLogger();
		System.Windows.Forms.ToolStripMenuItem FeedBack = new System.Windows.Forms.ToolStripMenuItem();
		
		
		public override string Name
		{
			get
			{
				return "Feedback Sender";
			}
		}
		/// <summary>
		/// If MakeAction never ran, tForm is null, and the resulting exception is logged rather
		/// than thrown.
		/// </summary>
		public override void Dispose()
		{
			try
			{
				tForm.DefaultAdditionalCommandsMenu.DropDown.Items.Remove(FeedBack);
			}
			catch(Exception e)
			{
				Bugger2.TakeTheException2XmlLog(e,Name,GetHydroPluginVersion());
			}
		}
		public override string HydroPluginKind
		{
			get
			{
				return Convert.ToString(HydrobaseSDK.SDKBase.HydroPluginKind.Panel);
			}
		}
		public override string GetHydroPluginVersion()
		{
			try
			{
			// Reads the version from the assembly that contains this plugin's runtime type.
			return GetType().Assembly.GetName().Version.ToString();
			}
			catch(Exception e)
			{
				Bugger2.TakeTheException2XmlLog(e,Name,GetHydroPluginVersion());
				return null;
			}
		}
		
		WareForm tForm;
		HydrobaseSDK.PluginContent content;
		object tobj;
		string[] tparam;
		/// <summary>
		/// Do not remove this - method shell or generic method
		/// </summary>
		/// <param name="plugcontent">has args</param>
		/// <param name="tForm">Main application WareForm</param>
		/// <param name="tobj">dropped in param at your own discretion!</param>
		/// <param name="tparam">string array of params</param>
		public override void MakeAction(HydrobaseSDK.PluginContent plugcontent,WareForm tForm, object tobj, params string[] tparam)
		{
			try
			{
				this.content = plugcontent;
				this.tForm = tForm;
				this.tobj = tobj;
				this.tparam = tparam;
				if(FeedBack!=null)
				{
				FeedBack.Text = "Send FeedBack";
				FeedBack.Click += ShowGui;		
				
				// When the host supplies no menu, the item is set up but never shown.
				if(tForm.DefaultAdditionalCommandsMenu!=null)
				{
					tForm.DefaultAdditionalCommandsMenu.DropDown.Items.Add(FeedBack);
				}
				}
			}
			catch(Exception e)
			{
				Bugger2.TakeTheException2XmlLog(e,Name,GetHydroPluginVersion());
			}

		}
		void ShowGui(object sender,EventArgs ev)
		{
			try
			{
				pigeon.pigMessageForm dlg = new pigeon.pigMessageForm();
				
				// Show is modeless, so each click opens another window without blocking the host.
				dlg.Show();
			}
			catch(Exception e)
			{
				Bugger2.TakeTheException2XmlLog(e,Name,GetHydroPluginVersion());
			}
		}
	}
}
