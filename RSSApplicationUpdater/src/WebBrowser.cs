using System;
using System.Windows.Forms;

namespace RSSApplicationUpdater
{
	/// <summary>
	/// The updater's window: a release's article from the feed, or the updater's config to edit.
	/// </summary>
	public class WebBrowser : Form
	{
		private TextBox article = new TextBox();
		private RssItem item;

		private WebBrowser()
		{
			Width = 520;
			Height = 360;
		}

		public WebBrowser(RssItem item) : this()
		{
			article.Multiline = true;
			article.ReadOnly = true;
			article.ScrollBars = ScrollBars.Vertical;
			article.Dock = DockStyle.Fill;
			Controls.Add(article);
			Article_RSS = item;
		}

		/// <summary>
		/// Shows the config loaded into Core.set; Save writes it to updater.xml in the startup folder.
		/// </summary>
		public WebBrowser(bool editConfig) : this()
		{
			if(editConfig){
				DataGridView grid = new DataGridView();
				grid.Dock = DockStyle.Fill;
				grid.DataSource = Core.set.Tables[0];
				Button save = new Button();
				save.Text = "Save";
				save.Dock = DockStyle.Bottom;
				save.Click += delegate {
					try{
						grid.EndEdit();
						BindingContext[Core.set.Tables[0]].EndCurrentEdit();
						Core.ado.SaveTable(Core.set, Application.StartupPath + @"\" + Core.configfile, 0,
						                   Application.ProductName + " - " + Application.ProductVersion);
						Close();
					}catch(Exception ex){
						Core.errorreport(ex);
					}
				};
				Controls.Add(grid);
				Controls.Add(save);
			}
		}

		public RssItem Article_RSS
		{
			get { return item; }
			set {
				item = value;
				Text = item.Title;
				article.Text = item.Title + "\r\n\r\n" + item.Description + "\r\n\r\n" + item.Link;
			}
		}
	}
}
