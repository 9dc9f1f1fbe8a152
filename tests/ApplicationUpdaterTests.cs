using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using RSSApplicationUpdater;
using Xunit;

public class ApplicationUpdaterTests
{
	/// <summary>
	/// Created once per run; CreateDirectory returns an existing folder as it is, and each Feed
	/// call overwrites the same feed.xml inside it.
	/// </summary>
	static readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "updater-tests")).FullName;
	static readonly string config = Path.Combine(Application.StartupPath, Core.configfile);
	/// <summary>
	/// The content of every download; Downloaded waits for its 13 bytes, and the TCP test sends it
	/// as the only body bytes.
	/// </summary>
	const string downloadText = "MyApp 2.0.0.0";

	static string Feed(string title, string enclosure = "file:///myapp/MyApp-2.0.0.0.zip")
	{
		string file = Path.Combine(folder, "feed.xml");
		File.WriteAllText(file, "<rss><channel><title>MyApp releases</title><link>http://localhost/myapp</link>"
			+ "<item><title>MyApp beta (9.0.0.0) {9.0.0.0}</title><link>http://localhost/myapp/9.0</link></item>"
			+ "<item><title>" + title + "</title><description>Fixed the save dialog.</description><link>http://localhost/myapp/2.0</link>"
			+ "<enclosure url=\"" + enclosure + "\" /></item></channel></rss>");
		return new Uri(file).AbsoluteUri;
	}

	static ApplicationUpdater Updater(string cms, string feed)
	{
		ApplicationUpdater updater = new ApplicationUpdater(false);
		updater.GetExeCutingApplicationVersion(typeof(ApplicationUpdaterTests).Assembly);
		updater.properties.URI = feed;
		updater.properties.Release_State = "stable";
		updater.properties.CMS = cms;
		return updater;
	}

	/// <summary>The first start writes updater.xml; the second reads its empty row.</summary>
	static ApplicationUpdater FirstStarts()
	{
		// File.Delete does nothing when the file is absent; the first constructor must write the
		// config, and the second then loads it and is expected to give CMS Drupal.
		File.Delete(config);
		new ApplicationUpdater(true);
		Assert.True(File.Exists(config));
		return new ApplicationUpdater(true);
	}

	[Fact]
	public void SavedConfigIsReadByTheNextUpdater()
	{
		ApplicationUpdater updater = FirstStarts();
		Assert.Equal("Drupal", updater.properties.CMS);
		updater.properties.URI = "file:///myapp/feed.xml";
		updater.properties.CMS = "SourceForge";
		updater.properties.Feed_List_File = "feeds.txt";
		updater.SaveConfig();

		Properties read = new ApplicationUpdater(true).properties;
		Assert.Equal("file:///myapp/feed.xml", read.URI);
		Assert.Equal("SourceForge", read.CMS);
		Assert.Equal("feeds.txt", read.Feed_List_File);
	}

	[Fact]
	public void ChangeConfigFeedSavesTheEditedConfig()
	{
		// The editor is not modal, so the test can edit Core.set behind it and press its only
		// button, whose Save handler writes the config and closes the form.
		FirstStarts().ChangeConfigFeed();
		RSSApplicationUpdater.WebBrowser editor = Application.OpenForms.OfType<RSSApplicationUpdater.WebBrowser>().Single();
		Core.set.Tables[0].Rows[0]["upadefeed"] = "file:///myapp/changed.xml";
		editor.Controls.OfType<Button>().Single().PerformClick();
		Assert.Equal("file:///myapp/changed.xml", new ApplicationUpdater(true).properties.URI);
	}

	/// <summary>
	/// Drupal titles carry the version in parentheses and give the enclosure URL; SourceForge
	/// titles use braces and give the item link; an older version gives null.
	/// </summary>
	[Theory]
	[InlineData("Drupal", "MyApp stable (2.0.0.0)", "file:///myapp/MyApp-2.0.0.0.zip")]
	[InlineData("Drupal", "MyApp stable (1.0.0.0)", null)]
	[InlineData("SourceForge", "MyApp stable {2.0.0.0}", "http://localhost/myapp/2.0")]
	[InlineData("SourceForge", "MyApp stable {0.9.0.0}", null)]
	public void CheckforNewVersionGivesOnlyANewerRelease(string cms, string title, string expected)
	{
		Assert.Equal(expected, Updater(cms, Feed(title)).CheckforNewVersion());
	}

	[Theory]
	[InlineData("Drupal", "MyApp stable (2.0.0.0)")]
	[InlineData("SourceForge", "MyApp stable {2.0.0.0}")]
	[InlineData("codeplex", "MyApp stable {2.0.0.0}")]
	public void ChangeLogShowsTheNewerReleasesArticle(string cms, string title)
	{
		Updater(cms, Feed(title)).CheckforNewVersionsChangeLog();
		RSSApplicationUpdater.WebBrowser article = Application.OpenForms.OfType<RSSApplicationUpdater.WebBrowser>().Single();
		// Closed before the asserts so that no article stays open for a later Single();
		// Article_RSS can still be read after Close.
		article.Close();
		Assert.Equal(title, article.Article_RSS.Title);
		Assert.Equal("Fixed the save dialog.", article.Article_RSS.Description);
	}

	[Fact]
	public void FeedListFileGivesItsReleasesAndFeeds()
	{
		ApplicationUpdater updater = Updater("Drupal", null);
		updater.properties.Feed_List_File = Path.Combine(folder, "feeds.txt");
		// Each line is "state #feed". The mirror line is a second feed with the same stable state,
		// and Remove by state and feed drops only that one, leaving stable then beta, so
		// IndexOf("beta") is 1.
		File.WriteAllText(updater.properties.Feed_List_File, "stable #file:///myapp/stable.xml\nbeta #file:///myapp/beta.xml\nstable #file:///myapp/mirror.xml\n");
		RssFeedCollection feeds = updater.GetFeedRleasesColction();
		feeds.Remove("stable", "file:///myapp/mirror.xml");
		Assert.Equal(new[] { "stable file:///myapp/stable.xml", "beta file:///myapp/beta.xml" },
			feeds.Cast<UpdateFeedInfo>().Select(feed => feed.ReleaseState + " " + feed.Feed));
		Assert.Equal(1, feeds.IndexOf("beta"));
	}

	[Fact]
	public void FeedsAreReadFromUriAndTextAndTextThatIsNotXmlIsLogged()
	{
		RssChannel channel = RssFeed.FromUri(Feed("MyApp stable (2.0.0.0)")).MainChannel;
		Assert.Equal("MyApp releases", channel.Title);
		RssItem item = channel.Items[1];
		Assert.Equal("http://localhost/myapp/2.0", item.Link);
		Assert.Equal("file:///myapp/MyApp-2.0.0.0.zip", item.Enclosure_url);
		Assert.Equal(2, RssFeed.FromText(File.ReadAllText(Path.Combine(folder, "feed.xml"))).MainChannel.Items.Count);
		// Well-formed XML that is not RSS gives a feed with no main channel; text that is not XML
		// gives null and adds one entry to RSSApplicationUpdater.log.xml.
		Assert.Null(RssFeed.FromText("<feed><title>Not RSS</title></feed>").MainChannel);

		int before = Log.Entries("RSSApplicationUpdater");
		Assert.Null(RssFeed.FromText("no feed here"));
		Assert.Equal(before + 1, Log.Entries("RSSApplicationUpdater"));
	}

	[Fact]
	public void DownloadsLandInUpdates()
	{
		string download = Path.Combine(folder, "MyApp-2.0.0.0.zip");
		File.WriteAllText(download, downloadText);
		string url = new Uri(download).AbsoluteUri;
		ApplicationUpdater updater = Updater("Drupal", Feed("MyApp stable (2.0.0.0)", url));
		// Without a newer version DownloadNewVersion shows a modal box, which no test may wait on.
		Assert.Equal(url, updater.CheckforNewVersion());
		// All three ways fetch the same URL; Downloaded deletes the previous copy first, so each
		// way is checked on its own.
		Downloaded(updater.DownloadNewVersion);
		Downloaded(() => updater.DownloadNewVersionFromFeed(url));
		Downloaded(() => { updater.DownloadNewVersion2(); updater.DownloadFileVersion(url); });
	}

	[Fact]
	public void DownloadCutOffMidwayIsReportedAndNotStarted()
	{
		// Port 0 takes a free port. The reply declares 100000 bytes but sends only 13, waits, and
		// then a zero linger makes the dispose reset the connection, so the client's read fails
		// partway.
		TcpListener server = new TcpListener(IPAddress.Loopback, 0);
		server.Start();
		server.BeginAcceptSocket(result => {
			using (Socket client = server.EndAcceptSocket(result)) {
				client.Receive(new byte[4096]);
				client.Send(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 100000\r\n\r\n" + downloadText));
				Thread.Sleep(500);
				client.LingerState = new LingerOption(true, 0);
			}
		}, null);
		// This returns before the failure; the failure only shows while the loop below pumps
		// messages.
		new ApplicationUpdater(false).DownloadNewVersionFromFeed("http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port + "/MyApp-2.0.0.0.zip");
		// The failure is shown in a modal box, which a timer in the box's loop reads and closes.
		string shown = null;
		System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 100 };
		closer.Tick += delegate {
			// Finds the box by the type name MessageBoxForm and reads its non-public msgbox_text
			// field, so this depends on a WinForms implementation that has those members.
			Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.GetType().Name == "MessageBoxForm");
			if (box != null) {
				shown = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
				box.Close();
			}
		};
		closer.Start();
		for (int wait = 0; wait < 100 && shown == null; wait++, Thread.Sleep(100))
			Application.DoEvents();
		closer.Stop();
		server.Stop();
		Assert.Contains("transport connection", shown);
	}

	/// <summary>
	/// Downloads finish on their own, so this polls for up to about 10 s until the file in the
	/// updates folder holds all 13 bytes, then compares its text.
	/// </summary>
	static void Downloaded(Action download)
	{
		string file = Path.Combine(Application.StartupPath, Core.updatesfolder, "MyApp-2.0.0.0.zip");
		if (File.Exists(file))
			File.Delete(file);
		download();
		for (int wait = 0; wait < 100 && !(File.Exists(file) && new FileInfo(file).Length == downloadText.Length); wait++)
			Thread.Sleep(100);
		Assert.Equal(downloadText, File.ReadAllText(file));
	}
}
