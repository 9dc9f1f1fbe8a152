/*
 * Loads an RSS document from a URI or from text and wraps it as a list of RssChannel objects. Both
 * factories build an XmlDocument with external resolution turned off and pass it to the private
 * constructor, which treats the children of the rss root as channels. Failures are sent to
 * Core.errorreport, and the factories then return null.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections.Generic;
using System.Net;

namespace RSSApplicationUpdater
{
	public class RssFeed
	{
		private List<RssChannel> channels;
		public IList<RssChannel> Channels {
			get { return channels.AsReadOnly(); }
		}
		
		public RssChannel MainChannel {
			// Null when there are no channels, such as when no rss root was found.
			get { return channels.Count > 0 ? channels[0] : null; }
		}
		
		private RssFeed(XmlNode xmlNode)
		{
			try{
				channels = new List<RssChannel>();
				
				// Exclude all other root elements ( rss )
				XmlNode rssNode = xmlNode.SelectSingleNode("rss");
				
				// No element-name check is made, so each child node of rss becomes an RssChannel.
				XmlNodeList channelList = rssNode.ChildNodes;
				RssChannel channel;
				foreach (XmlNode channelNode in channelList) {
					channel = new RssChannel(channelNode);
					channels.Add(channel);
				}	
			}catch(Exception ex){	
				
				Core.errorreport(ex);
				
			}
		}
		
		public static RssFeed FromUri(string uri)
		{
			try{
				var wClient = new WebClient();
				using (Stream strm = wClient.OpenRead(uri))
				{
					TextReader txtRdr = new StreamReader(strm);
					XmlTextReader xtr = new XmlTextReader(txtRdr);
					// Clearing the resolver on both the reader and the document stops DTDs and
					// other external references from being fetched.
					xtr.XmlResolver = null;
					var xmlDoc = new XmlDocument();
					xmlDoc.XmlResolver = null;
					xmlDoc.Load(xtr);
					return new RssFeed(xmlDoc);
				}
			}catch(Exception ex){	
				
				Core.errorreport(ex);
				
				return null;
				
			}
		}
		
		public static RssFeed FromText(string rssText)
		{
			try{
				var xmlDoc = new XmlDocument();
				xmlDoc.XmlResolver = null;
				xmlDoc.LoadXml(rssText);
				return new RssFeed(xmlDoc);
			}catch(Exception ex){	
				
				Core.errorreport(ex);
				
				return null;
				
			}
		}
	}
}
