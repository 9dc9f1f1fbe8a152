#region Includes

using System;
using TheDarkOwlLogger;
using System.Reflection;
using System.Diagnostics;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Xml;


#endregion

namespace RSSApplicationUpdater
{
	#region Generic Application Updater Class

	/// <summary>
	/// The class <c>ApplicationUpdater</c> is an updater Generic class. 
	/// This will update an application using an Rss bease updater
	/// and using http://Drupal.org webside feed.
	/// </summary>
	public class ApplicationUpdater : Core
	{
		#region VARIABLES

		private static string applicationVerForUpd;
		private RssFeed updateFeed;
		private ProgressDialog progressDialog;
		public static System.Net.WebClient clent;
		private string currentfileDownload;
		private Properties prop = new Properties();

		#endregion

		#region Constructors

		/// <summary>
		/// Constructor to RSS updater , 
		/// </summary>
		public ApplicationUpdater(bool DoConf)
		{
			if (DoConf) {
				GetConfig();
				ReadValues();
			}
		}
		#endregion

		#region PROPERTIES

		public Properties properties
		{
			get { return prop;}
			set { prop=value;}

		}

		#endregion


		/// <summary>
		/// Method <c>GetExeCutingApplicationVersion</c> is a  method to get the version of the executing application,
		/// And to mean compare of the version of the application for updates.
		/// Using the Assembly class, we get the Program current version ,
		/// which we need to compare with the version from the rss updates feed.
		/// </summary>
		public void GetExeCutingApplicationVersion (Assembly app)
		{
			try{
				if (app != null)
					applicationVerForUpd = app.GetName().Version.ToString ();
				else
					applicationVerForUpd = Assembly.LoadFile(Application.ExecutablePath).GetName().Version.ToString();
			}catch(Exception ex){
				errorreport(ex);
			}
			
		}

		public void ReadValues ()
		{
			try{
				if (set.Tables.Count > 0 && set.Tables[0] != null) {

					DataTable dt = set.Tables[0];

					object[] _values = dt.Rows [0].ItemArray;
					int index;

					index = dt.Columns.IndexOf (cells [0]);
					prop.ApplicationName = Convert.ToString(_values[index]);
					index = dt.Columns.IndexOf (cells [1]);
					prop.URI = Convert.ToString(_values[index]);
					index = dt.Columns.IndexOf (cells [2]);
		    		prop.Release_State= Convert.ToString(_values[index]);	

					if(dt.Columns.Contains(cells[3])){
						index = dt.Columns.IndexOf (cells [3]);
						if(_values[index]!=DBNull.Value){
							prop.CMS = Convert.ToString (_values[index]);
						}
						else{
							prop.CMS = enumCms.Drupal.ToString();
						}
					}

					if(dt.Columns.Contains(cells[4])){
						index = dt.Columns.IndexOf (cells [4]);
						prop.AutoCheck = Convert.ToBoolean(_values[index]);
					}

					if(dt.Columns.Contains(cells[5])){
						 index = dt.Columns.IndexOf (cells [5]);
						prop.Application_WebSite  = Convert.ToString (_values[index]);
					}

					if(dt.Columns.Contains(cells[6])){
						index = dt.Columns.IndexOf (cells [6]);
						prop.Feed_List_File  = Convert.ToString (_values[index]);
					}
		    		
				}
			}catch(Exception ex){
				errorreport(ex);
			}
		}

		public void GetTheFeed ()
		{
		  try{
				if (prop.URI != null)
					updateFeed = RssFeed.FromUri (prop.URI);
		  }catch(Exception ex){
			errorreport(ex);
		  }
		}


		/// <summary>
		/// Method <c>CheckforNewVersion</c> is index method in the updater to get any new updates from Drupa.org<br/>
		/// This method is used to download the assembly version of the applicatioon from drupa.org<br/>
		/// This method using the Method `RssFeed.FromUri`.
		/// This will return a `RssItem` in which hold all the information ecessary to download and get
		/// the up dated version of your application.
		/// this methode is also the core of your application updater,
		///  is where you get all you want to copy to the user friendly wizard.
		/// </summary>
		/// <returns>
		/// This method will return the `Link` with in the `RssItem`
		/// This return value is null if no updates where found.
		/// This method use the `GeTheFeed()` method in order to get a `RssFeed` object.
		/// From this we get the `RssItrem` out off the `RssFeeds.Items`
		/// </returns>
		public string CheckforNewVersion ()
		{
			string feedlink =null;
			RssChannel rssChannel;
		    try{
				GetTheFeed ();

				if (updateFeed != null && updateFeed.MainChannel != null) {//if we have rss feeds from the drupal.org setup
					rssChannel = updateFeed.MainChannel;
					if (prop.CMS ==  enumCms.Drupal.ToString()) {
						if (rssChannel != null && applicationVerForUpd != null) {
							foreach (RssItem item in rssChannel.Items) {
								int index = item.Title.LastIndexOf ("[");
								int lsindex = item.Title.LastIndexOf ("]");

                                if (item.Title.Contains(this.prop.Release_State) ||
                                    item.Title.Contains(this.prop.Release_State.ToLower()) ||
                                    item.Title.Contains(this.prop.Release_State.ToUpper()))
								{

									index = item.Title.LastIndexOf ("(") + 1;
									lsindex = item.Title.LastIndexOf (")") + 1;

									string version = item.Title.Substring (index, lsindex - index);

									if (version != null) {
										if (version.Contains ("(") || version.Contains (")")) {
											version = version.Replace ("(", " ");
											version = version.Replace (")", " ");
											version = version.Trim ();	
											System.Version versionObj = new Version (applicationVerForUpd);
											System.Version newversionObj = new Version (version);
											if (newversionObj != null) {
												if (newversionObj.CompareTo (versionObj) > 0) {
													feedlink = item.Enclosure_url;
													break;
												}
											}
										}
									}
								}
							}
						}
					}else if(prop.CMS == enumCms.SourceForge.ToString()){
						if (rssChannel != null && applicationVerForUpd != null) {
							foreach (RssItem item in rssChannel.Items) {
								int index = item.Title.LastIndexOf ("[");
								int lsindex = item.Title.LastIndexOf ("]");

                                if (item.Title.Contains(this.prop.Release_State)
                                    || item.Title.Contains(this.prop.Release_State.ToLower())
                                    || item.Title.Contains(this.prop.Release_State.ToUpper())) {


									index = item.Title.LastIndexOf ("{") + 1;
									lsindex = item.Title.LastIndexOf ("}") + 1;

									string version = item.Title.Substring (index, lsindex - index);

									 if(version != null){
										if(version.Contains("{") || version.Contains("}")){
											version = version.Replace("{"," ");
											version = version.Replace("}"," ");
										}//if
									}

									System.Version versionObj = new Version (applicationVerForUpd);
									System.Version newversionObj = new Version (version);
									if (newversionObj != null)
										if (newversionObj.CompareTo (versionObj) > 0) {
											feedlink = item.Link;
											break;
										}
								}//if-2
							}//foreach
						}//if-1
					}
					
				}


				return feedlink;
			}catch(Exception ex){
				errorreport(ex);
				return null;
			}
		}

		public void CheckforNewVersionsChangeLog ()
		{
			try{
				RssItem result = null;

				GetTheFeed ();

				if ((updateFeed != null) && (updateFeed.MainChannel != null)) {
					RssChannel rssChannel = updateFeed.MainChannel;
					if (prop.CMS == enumCms.Drupal.ToString()) {
						if (rssChannel != null && (applicationVerForUpd != null)) {
							foreach (RssItem item in rssChannel.Items) {
								int index = item.Title.LastIndexOf ("[");
								int lsindex = item.Title.LastIndexOf ("]");

                                if (item.Title.Contains(this.prop.Release_State) 
                                    || item.Title.Contains(this.prop.Release_State.ToLower()) 
                                    || item.Title.Contains(this.prop.Release_State.ToUpper())) 
                                {

									index = item.Title.LastIndexOf ("(") + 1;
									lsindex = item.Title.LastIndexOf (")");

									string version = item.Title.Substring (index, lsindex - index);

                                    if (version != null || version.Contains("(")
                                        || version.Contains(")")
                                        || version.Contains(" ( ")
                                        || version.Contains(" ) ")
                                        || version.Contains(" (")
                                        || version.Contains("( ")
                                        || version.Contains(" )")
                                        || version.Contains(") ")) {
										version = version.Replace ("(", " ");
										version = version.Replace (")", " ");
										version = version.Trim ();								
										System.Version versionObj = new Version (applicationVerForUpd);
										System.Version newversionObj = new Version (version);
										if ((newversionObj != null) && (newversionObj.CompareTo (versionObj) > 0)) {
											result = item;
											break;
										}
									}
								}
							}
							if (result != null) {

								clent = new System.Net.WebClient ();

								WebBrowser browser = new WebBrowser (result);
								browser.Article_RSS = result;
								browser.Show ();
							}
						}
					}else if(prop.CMS == enumCms.SourceForge.ToString()){
						if (rssChannel != null && (applicationVerForUpd != null)) {
							foreach (RssItem item in rssChannel.Items) {
								int index = item.Title.LastIndexOf ("[");
								int lsindex = item.Title.LastIndexOf ("]");

                                if (item.Title.Contains(this.prop.Release_State)
                                    || item.Title.Contains(this.prop.Release_State.ToLower())
                                    || item.Title.Contains(this.prop.Release_State.ToUpper())) {


									index = item.Title.LastIndexOf ("{") + 1;
									lsindex = item.Title.LastIndexOf ("}") + 1;

									string version = item.Title.Substring (index, lsindex - index);
									
									 if(version != null || version.Contains("{") || version.Contains("}")){
										version = version.Replace("{"," ");
										version = version.Replace("}"," ");
										version = version.Trim();

									}//if

									System.Version versionObj = new Version (applicationVerForUpd);
									System.Version newversionObj = new Version (version);
									if ((newversionObj != null) && (newversionObj.CompareTo (versionObj) > 0)) {
										result = item;
										break;
									}
								}//if-2
							}//foreach
							if (result != null) {

								WebBrowser browser = new WebBrowser (result);
								browser.Article_RSS = result;
								browser.Show ();
							}//if-3
						}//if-1
					}else if(prop.CMS == enumCms.codeplex.ToString()){
						if (rssChannel != null && (applicationVerForUpd != null)) {
							foreach (RssItem item in rssChannel.Items) {
								int index = item.Title.LastIndexOf ("[");
								int lsindex = item.Title.LastIndexOf ("]");

                                if (item.Title.Contains(this.prop.Release_State) 
                                    || item.Title.Contains(this.prop.Release_State.ToLower())
                                    || item.Title.Contains(this.prop.Release_State.ToUpper())) 
                                {


									index = item.Title.LastIndexOf ("{") + 1;
									lsindex = item.Title.LastIndexOf ("}") + 1;

									string version = item.Title.Substring (index, lsindex - index);

									if(version != null || version.Contains("{") || version.Contains("}")){
										version = version.Replace("{"," ");
										version = version.Replace("}"," ");
										version = version.Trim();

									}//if

									System.Version versionObj = new Version (applicationVerForUpd);
									System.Version newversionObj = new Version (version);
									if ((newversionObj != null) && (newversionObj.CompareTo (versionObj) > 0)) {
										result = item;
										break;
									}
								}//if-2
							}//foreach
						if (result != null) {
							WebBrowser browser = new WebBrowser (result);
							browser.Article_RSS = result;
							browser.Show ();
							}//if-3
						}//if-1
					}
				}
			}catch(Exception ex){
				errorreport(ex);

			}
		}


		/// <summary>
		/// Method <c>DownloadNewVersion</c> is a Ethernet method to handles and manage the download processes from the   Internet.
		/// This method Using `WebClient` Class method `DownloadFileAsync` to download the files with asynchronization.
		/// In order to handle the Download precess I have use the Method `WebClient_ProgressChanged` and `WebClient_FileCompleted`.
		/// This Methods are also used in the Method `DownloadFileVersion` In order to get the status of the download.
		/// </summary>
		public void DownloadNewVersion ()
		{
			try{
			string NewDownloadLink = CheckforNewVersion ();

				if (NewDownloadLink != null) {
					string NewDownloadFileName = System.IO.Path.GetFileName (NewDownloadLink);

					if (!Directory.Exists (Application.StartupPath + @"\" + updatesfolder)) {
						Directory.CreateDirectory (Application.StartupPath + @"\" + updatesfolder);
					}

					if (NewDownloadFileName != null) {
						if (File.Exists (Application.StartupPath + @"\" + updatesfolder + @"\" + NewDownloadFileName)) {
							File.Delete (Application.StartupPath + @"\" + updatesfolder + @"\" + NewDownloadFileName);
						}

						Uri URI = new Uri (NewDownloadLink);
						clent = new System.Net.WebClient ();

						progressDialog = new ProgressDialog ();
						progressDialog.Text = "RSS File Application Updater";
						progressDialog.Show ();

						clent.DownloadFileAsync (URI, Application.StartupPath + @"\" + updatesfolder + @"\" + NewDownloadFileName);
						clent.DownloadProgressChanged += new System.Net.DownloadProgressChangedEventHandler (Webclient_Progresschanged);
						clent.DownloadFileCompleted += new System.ComponentModel.AsyncCompletedEventHandler (Webclient_FileCompleted);

						currentfileDownload = Application.StartupPath + @"\" + updatesfolder + @"\" + NewDownloadFileName;

					}
				}
				else {
					MessageBox.Show ("No Update is available");
				}
			}catch(Exception ex){
				errorreport(ex);
			}
		}

		/// <summary>
		/// Method <c>DownloadNewVersionFromFeed</c> is the Method in the <c>Application Updater</c>'s class, which is 
		/// used to explicy the download function from one of the user choise feeled.
		/// This method has the locig to download into your startup path directory<br/>
		/// If It doesen't Allredy exist, the methohod will create the Updates directory in the applications directory<br/>
		/// If the  file allready exist it will delete the file and download it agine<br/>
		/// In addition it used tha WeBClient class and as well the computers in build version of the WebClient object<br/>
		/// The `System.Net.WebClient`<br/>
		/// In order to monitor and to track the file download it uses the progress dialog windows class to create
		/// the progress bar monitor of the downloads process.<br/>
		/// </summary>
		/// <param name="Feedurl">
		/// This is a string parameter with the feed url it will be selected from the use choise
		/// </param>
		public void DownloadNewVersionFromFeed (string Feedurl)
		{
			try{
				if (Feedurl != null) {
					string NewDownloadFileName = System.IO.Path.GetFileName (Feedurl);

					#region subDir

					if (!Directory.Exists (Application.StartupPath + @"\" + updatesfolder)) {
						Directory.CreateDirectory (Application.StartupPath + @"\" + updatesfolder);
					}

					#endregion
		
					if (NewDownloadFileName != null) {
						if (File.Exists (Application.StartupPath + @"\" + updatesfolder + @"\" + NewDownloadFileName)) {
							File.Delete (Application.StartupPath + @"\" + updatesfolder + @"\" + NewDownloadFileName);
						}

						Uri URI = new Uri (Feedurl);
						clent = new System.Net.WebClient ();

						progressDialog = new ProgressDialog ();
						progressDialog.Text = "RSS File Application Updater";
						progressDialog.Show ();

						clent.DownloadFileAsync (URI, Application.StartupPath + @"\" + updatesfolder + @"\" + NewDownloadFileName);
						clent.DownloadProgressChanged += new System.Net.DownloadProgressChangedEventHandler (Webclient_Progresschanged);
						clent.DownloadFileCompleted += new System.ComponentModel.AsyncCompletedEventHandler (Webclient_FileCompleted);

						currentfileDownload = Application.StartupPath + @"\" + updatesfolder + @"\" + NewDownloadFileName;
					}
				}else {
					MessageBox.Show ("No Update is available");
				}
			}catch(Exception ex){
				errorreport(ex);
			}
		}

		public void DownloadNewVersion2 ()
		{
		   try{
				progressDialog = new ProgressDialog (true);
				progressDialog.Show ();
		   }catch(Exception ex){
			errorreport(ex);
		  }
		}

		public void DownloadFileVersion (string url)
		{
			try{
				string fileName;
				System.Net.WebClient webclientObj;
				if (url != null) {
					fileName = Path.GetFileName (url);

					if (!Directory.Exists (Application.StartupPath + @"\" + updatesfolder)) {
						Directory.CreateDirectory (Application.StartupPath + @"\" + updatesfolder);
					}
		
					if (fileName != null) {
						Uri URI = new Uri (url);

						webclientObj = new System.Net.WebClient ();
						webclientObj.DownloadFileAsync (URI, Application.StartupPath + @"\" + updatesfolder + @"\" + fileName);

						progressDialog.Text = "RSS  Application Updater";
						progressDialog.Show ();

						webclientObj.DownloadProgressChanged += new System.Net.DownloadProgressChangedEventHandler (Webclient_Progresschanged);
						webclientObj.DownloadFileCompleted += new System.ComponentModel.AsyncCompletedEventHandler (Webclient_FileCompleted);

						currentfileDownload = Application.StartupPath + @"\" + updatesfolder + @"\" + fileName;
					}
				}
			}catch(Exception ex){
				errorreport(ex);
			}
		}

		private void Webclient_Progresschanged (object sender, System.Net.DownloadProgressChangedEventArgs ev)
		{
		   try{
				progressDialog.Text = "RSS  Application Updater : " + ev.ProgressPercentage + " %";
				progressDialog.progressBar.Value = ev.ProgressPercentage;
		   }catch(Exception ex){
			errorreport(ex);
		  }
		}

		private void Webclient_FileCompleted (object sender, System.ComponentModel.AsyncCompletedEventArgs ev)
		{
		   try{
				progressDialog.Close ();

				if (ev.Error != null)
					errorreport (ev.Error);
				else if (currentfileDownload != null && File.Exists (currentfileDownload)) {
					Process.Start (currentfileDownload);
					MessageBox.Show ("Download Completed \nNow The Application will close and the update will be installed.");
					Application.Exit ();
				}
		   }catch(Exception ex){
			errorreport(ex);
		  }
		}

		/// <summary>
		/// Method <c>SaveConfig</c> is used to save any changes into the main xml document in the application start up.
		/// In order to handel the values from the object and ring this object to it's correct place in the dataseat in order
		/// to use the microsofr Xml.DataSet structure and to manipoulate it to write and read to and from an xml file<br/>
		/// I have used Microsoft DataSet Structure  to hold the values. and then I havesaved the file using the native DataSetMethod call<br/>
		/// WriteXml(filename)<br/>
		/// </summary>
		public void SaveConfig ()
		{
			try{
					if (prop != null && (set != null)  && (set.Tables [0] != null) )
				{
					object[] ItemsArray = set.Tables [0].Rows [0].ItemArray;

						ItemsArray [0] = prop.ApplicationName;
						ItemsArray [1] = prop.URI;
						ItemsArray [2] = prop.Release_State;
						ItemsArray [3] = prop.CMS;

					ItemsArray [4] = Convert.ToString(prop.AutoCheck);
					ItemsArray [5] = prop.Application_WebSite;
					ItemsArray [6] = prop.Feed_List_File;

					set.Tables [0].Rows [0].ItemArray = ItemsArray;

						if (File.Exists (Application.StartupPath + @"\" + configfile)) {
							ado.SaveTable (set, Application.StartupPath + @"\" + configfile, 0, Application.ProductName + " - " + Application.ProductVersion);
						}
				}
			}catch(Exception ex){
				errorreport(ex);
			}
		}

		/// <summary>
		/// This method <c>GetFeedRleasesColction</c>  is used to get the string collection of the feeds from the RSS feed list file.
		/// <example>
		/// If you select the option to have a rss feed file list with the feeds saved in any file, sooner or later , you will want 
		/// to access and get every feed in order to display it or to save the feed colection to an other file or whatever you cen do.
		/// </example>
		/// To get the collection of the feeds you must have gotbefore a updater configuration setup and a conc is to have the feed
		/// choice in the updater configuration xml file in the FeedList_File Columns cell.<br/>
		/// Then you will have the reference to the feed...
		/// If yoy have the feed reference available in the updater configuration file you will be able to get the feed colection from
		/// this one, which is at the moment only  good to read existing feeds.
		/// </summary>
		/// <returns>
		/// This Method returns a `RssFeedCollection` object with the feeds read from the file.
		/// The return value is null if there is no feed list file or an error occurred.
		/// </returns>
		public RssFeedCollection GetFeedRleasesColction ()
		{
		  try{
				RssFeedCollection result = null;	

				if (prop.Feed_List_File != null && File.Exists (prop.Feed_List_File)) {
					result = new RssFeedCollection ();
					using (StreamReader sr = new StreamReader (prop.Feed_List_File)) {
					string line;
					while ((line = sr.ReadLine ()) != null) {
						result.Add (line.Substring (0, line.IndexOf ('#') - 1), line.Substring (line.IndexOf ('#') + 1));
					}
					}
				}
				return result;
		  }catch(Exception ex){
				errorreport(ex);
				return null;
		  }
		}

	}//End Of Class ApplicationUpdater
#endregion



#region Others Classes & Intarfaces

#region IITems Interface

/// <summary>
/// Interface IItem is a RSS Item Interface to handles the handles the items of an RSS Feed.
/// </summary>
public interface IItem
{
	///Property Description String of an RSS Item
	string Description { get;}
	///Property Titleing String of an RSS Item
	string Title { get;}
}

#endregion

#region UpdateFeedfileInfo Class


public class UpdateFeedInfo
{
	private string release;
	private string feed;

	public string ReleaseState { get {return release;} set {release=value;}}
	public string Feed { get {return feed;} set {feed=value;}}

}

public class RssFeedCollection : System.Collections.CollectionBase
{
	/// <summary>
	/// METHOD <c>Add</c>
	/// </summary>
	public void Add(string releasestate ,string feed){
		try{
			if(releasestate != null && feed != null){
				UpdateFeedInfo uf = new UpdateFeedInfo();
				uf.ReleaseState = releasestate;
				uf.Feed = feed;
				List.Add(uf);
			}
		}catch(Exception ex){
			ApplicationUpdater.errorreport(ex);
		}
	}
	/// <summary>
	/// METHOD <c>AddRange</c>
	/// </summary>
	public void AddRange(string[] release ,string[] feed ){
		try{
			if(release != null && feed != null){
				for(int i=0;i<release.Length;i++){
					Add(release[i] , feed[i]);
				}
			}
		}catch(Exception ex){
			ApplicationUpdater.errorreport(ex);
		}
	}
	/// <summary>
	/// METHOD <c>Remove</c>
	/// </summary>
	public void Remove(string releasestate , string feed  ){
		try{
			if(feed != null && releasestate != null){
				foreach(UpdateFeedInfo uf in new System.Collections.ArrayList(List)){
					if(uf.Feed == feed && uf.ReleaseState == releasestate ){
						List.Remove(uf);
					}
				}
			}
		}catch(Exception ex){
			ApplicationUpdater.errorreport(ex);
		}
	}
	/// <summary>
	/// METHOD <c>IndexOf</c>
	/// </summary>
	public int IndexOf (string releasestate){
		try{
			int index=-1;
			if(releasestate != null){
				for(int i=0;i<List.Count;i++){
					if(((UpdateFeedInfo)List[i]).ReleaseState == releasestate){
						index = i;
						break;
					}
				}
			}
			return index;
		}catch(Exception ex){
			ApplicationUpdater.errorreport(ex);
			return -1;
		}
	}
}//End Of class RssFeedCollection

#endregion 

public enum enumCms
{
	Drupal = 0,
	SourceForge = 1,
	codeplex = 2,
}

#endregion

}//End Of Namespace RSSApplicationUpdater
