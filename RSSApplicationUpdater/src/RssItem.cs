/*
 * Reads one RSS item node into a title, description, link and enclosure URL, and leaves each of
 * them null when its element is absent.
 */
using System;
using System.Xml;

namespace RSSApplicationUpdater
{
	public class RssItem : IItem
	{
		private readonly string title;
		public string Title {
			get { return title; }
		}
		private readonly string description;
		public string Description {
			get { return description; }
		}
		private readonly string link;
		public string Link {
			get { return link; }
		}
		private readonly string enclosure_url;
		public string Enclosure_url {
			get { return enclosure_url; }
		}
		
		internal RssItem(XmlNode itemNode)
		{
			try{
				XmlNode node;
				node = itemNode.SelectSingleNode("title");
				
				if(node!=null) this.title = node.InnerText;
				
				node = itemNode.SelectSingleNode("description");
				if(node!= null) this.description = node.InnerText;
				
				node = itemNode.SelectSingleNode("link");
				if(node!= null) this.link = node.InnerText;
				
				node = itemNode.SelectSingleNode("enclosure");
				// An enclosure without a url attribute makes the indexer return null, so this line
				// throws; the error is reported and the fields read before it are kept.
				if(node!=null) this.enclosure_url = node.Attributes["url"].Value;
			}catch(Exception ex){	
				
				Core.errorreport(ex);
				
			}
		}
		
	
	}
}
