// Stand-in for the host program's message form (pigeon.pigMessageForm) that "Send FeedBack" opens:
// the mail is typed here and sent with SmtpClient to the SMTP server typed as host:port.
using System;
using System.Net.Mail;
using System.Windows.Forms;

namespace pigeon
{
	public class pigMessageForm : Form
	{
		TextBox sender = new TextBox(), recipient = new TextBox(), subject = new TextBox(), server = new TextBox();
		TextBox message = new TextBox { Multiline = true, Height = 120 };
		Label status = new Label { AutoSize = true };

		public pigMessageForm()
		{
			Text = "Send FeedBack";
			Width = 420;
			Height = 360;
			TableLayoutPanel panel = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };
			panel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
			panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
			AddField(panel, "From", sender);
			AddField(panel, "To", recipient);
			AddField(panel, "Subject", subject);
			AddField(panel, "Message", message);
			AddField(panel, "SMTP server (host:port)", server);
			Button send = new Button { Text = "Send" };
			send.Click += Send;
			panel.Controls.Add(send);
			panel.Controls.Add(status);
			Controls.Add(panel);
		}

		void AddField(TableLayoutPanel panel, string caption, TextBox box)
		{
			box.Name = caption;
			box.Dock = DockStyle.Fill;
			panel.Controls.Add(new Label { Text = caption, AutoSize = true });
			panel.Controls.Add(box);
		}

		void Send(object s, EventArgs e)
		{
			try
			{
				foreach (TextBox box in new TextBox[] { sender, recipient, subject, message, server })
					if (box.Text.Trim().Length == 0)
						throw new ArgumentException(box.Name + " is empty");
				string[] hostPort = server.Text.Split(':');
				using (SmtpClient client = new SmtpClient(hostPort[0], hostPort.Length > 1 ? int.Parse(hostPort[1]) : 25))
					client.Send(sender.Text, recipient.Text, subject.Text, message.Text);
				status.Text = "Sent to " + recipient.Text;
			}
			catch (Exception ex)
			{
				status.Text = "Not sent: " + ex.Message;
			}
		}
	}
}
