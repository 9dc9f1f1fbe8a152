/*
 * Reads one RSS channel element into its title, its link and one RssItem per item child, and
 * exposes the items read-only.
 */
using System;
using System.Xml;
using System.Collections.Generic;

namespace RSSApplicationUpdater
{
	public class RssChannel
	{
		private readonly string title;
		public string Title {
			get { return title; }
		}
		
		private readonly string link;
		public string Link {
			get { return link; }
		}
		
		
		private List<RssItem> items;
		public IList<RssItem> Items {
			get { return items.AsReadOnly(); }
		}
		
		internal RssChannel(XmlNode channelNode)
		{
			// The list is created first so that Items still works if a missing title or link
			// throws; the exception is reported and the channel keeps whatever was read before it.
			try{
				items = new List<RssItem>();
				
				title = channelNode.SelectSingleNode("title").InnerText;
				link = channelNode.SelectSingleNode("link").InnerText;
				
				XmlNodeList itemList = channelNode.SelectNodes("item");
				
				foreach (XmlNode itemNode in itemList) {
					items.Add(new RssItem(itemNode));
				}
				
				
			}catch(Exception ex){	
				
				Core.errorreport(ex);
				
			}
		}
	}
}
