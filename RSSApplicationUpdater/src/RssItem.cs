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
		
		/// <summary>
		/// Missing child elements leave the matching property null. Any failure is reported instead
		/// of thrown, so the item may be only partly filled.
		/// </summary>
		internal RssItem(XmlNode itemNode)
		{
			try{
				XmlNode titleNode;
				titleNode = itemNode.SelectSingleNode("title");
				
				if(titleNode!=null) this.title = titleNode.InnerText;
				
				titleNode = itemNode.SelectSingleNode("description");
				if(titleNode!= null) this.description = titleNode.InnerText;
				
				titleNode = itemNode.SelectSingleNode("link");
				if(titleNode!= null) this.link = titleNode.InnerText;
				
				// An enclosure without a url attribute throws here. The title, description and
				// link read above keep their values.
				titleNode = itemNode.SelectSingleNode("enclosure");
				if(titleNode!=null) this.enclosure_url = titleNode.Attributes["url"].Value;
			}catch(Exception ex){	
				
				Core.errorreport(ex);
				
			}
		}
		
	
	}
}
