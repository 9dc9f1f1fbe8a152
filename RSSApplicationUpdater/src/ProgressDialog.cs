using System.Windows.Forms;

namespace RSSApplicationUpdater
{
	/// <summary>
	/// The download's window: Webclient_Progresschanged puts the percent into progressBar and the title.
	/// </summary>
	public class ProgressDialog : Form
	{
		public ProgressBar progressBar = new ProgressBar();

		public ProgressDialog()
		{
			Width = 360;
			Height = 80;
			progressBar.Dock = DockStyle.Fill;
			Controls.Add(progressBar);
		}

		/// <summary>
		/// A marquee bar runs while the size of the download is not known yet.
		/// </summary>
		public ProgressDialog(bool marquee) : this()
		{
			if(marquee)
				progressBar.Style = ProgressBarStyle.Marquee;
		}
	}
}
