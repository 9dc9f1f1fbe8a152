/*
 * Keeps the updater's shared static state (a logger, the config file name and its column names, a
 * Hydrobase ADO object and one DataSet) along with the error sink that the RSS classes call.
 * GetConfig looks for updater.xml in the startup folder. If the file is there, it is attached to
 * the shared DataSet. If not, ado is asked to create it from cells and a product name and version
 * label. errorreport sends network failures to a message box and logs every other exception with
 * the assembly version.
 */
using System;
using System.IO;
using System.Reflection;
using TheDarkOwlLogger;
using System.Security;
using System.Windows.Forms;
using System.Net;
using System.Data;

namespace RSSApplicationUpdater
{
public class Core
{
	
	private static TheDarkOwlLogger.TheDarkOwlLogger Bugger = new TheDarkOwlLogger.TheDarkOwlLogger(true,true,true,"RSSApplicationUpdater");
	
	public const string configfile = "updater.xml";
	public static string[] cells = new string[] {"application_title", "upadefeed", "Release_State",  "CMS",  "Auto_Check", "Application_WebSite", "feed_list_file"};
		
	public const string updatesfolder = "Updates";
	
    public static Hydrobase.hydrobaseADO ado = new Hydrobase.hydrobaseADO();
	
    public static DataSet set = new DataSet();
	
	public static void errorreport(Exception ex)
	{

		// This exception is built only as a template: its message text and its type are compared
		// against the incoming exception.
		var checkForInternet = new WebException("The remote name could not be resolved");
		
		if(ex.Message.Contains(checkForInternet.Message) || ex.GetType() == checkForInternet.GetType()){
			
			MessageBox.Show(ex.Message);
			
		}else{
		
			Bugger.TakeTheException2XmlLog(ex, "RSSApplicationUpdater", GetVersion());
			
		}

	}
	
	
	public static string GetVersion()
	{
		return Assembly.GetExecutingAssembly().GetName().Version.ToString();
	}
	
	public void GetConfig()
	{
		
		try
		{
			if(File.Exists(Application.StartupPath + @"\" + configfile)){

				ado.AttachDataBaseinDataSet(Core.set, Application.StartupPath + @"\" + configfile);
			}
				
			else 
			{
				// In this branch the shared DataSet is not filled during this call.
				ado.TableCreation(Application.StartupPath + @"\" + configfile, Core.cells, 
				                  Application.ProductName + " - "+
			                           Application.ProductVersion);
				
			}
		}catch(Exception ex)
		{
			errorreport(ex);
		}
		
	}
	
    public void ChangeConfigFeed()
    {
    	
		try{
					
			WebBrowser wb = new WebBrowser(true);
			wb.Text = "Change Update Feed of THe Application";
			wb.Show();
    		
    	}catch(Exception ex){
    		
			errorreport(ex);
    		
    	}
    		
    }
}
}
