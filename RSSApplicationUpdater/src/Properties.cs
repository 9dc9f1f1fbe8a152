/*
 * Plain mutable settings holder whose properties read and write their backing fields with no
 * checks, so unset strings stay null and AutoCheck stays false.
 */
namespace RSSApplicationUpdater
{
	public class Properties
	{
		/// <summary>
		/// Sets nothing; every value is supplied afterwards through the setters.
		/// </summary>
		public Properties()
		{
		}
		
		private string uri;
		public string URI{
			set{uri=value;}
			get{return uri;}
		}
		
		private string applicationName;
		public string ApplicationName{
			set{applicationName=value;}
			get{return applicationName;}
		}
		
		private string release_state;
		public string Release_State{
			set{release_state=value;}
			get{return release_state;}
		}
		
		private string cms;
		public string CMS{
			set{cms=value;}
			get{return cms;}
		}
		
		private bool autocheck;
		public bool AutoCheck{
			set{autocheck=value;}
			get{return autocheck;}
		}
		
		private string app_website;
		public string Application_WebSite{
			set{app_website=value;}
			get{return app_website;}
		}
		private string feed_list_file;
		public string Feed_List_File{
			set{feed_list_file=value;}
			get{return feed_list_file;}
		}
	}
}
