// Stand-in for the logger all three parts use (TheDarkOwlLogger): each exception becomes an entry
// in <name>.log.xml beside the program.
using System;
using System.IO;
using System.Xml.Linq;

namespace TheDarkOwlLogger
{
	public class TheDarkOwlLogger
	{
		readonly string file;

		public TheDarkOwlLogger() : this(true, true, true, "TheDarkOwlLogger")
		{
		}

		/// <summary>The three flags are the real logger's options; this stand-in always logs to XML.</summary>
		public TheDarkOwlLogger(bool option1, bool option2, bool option3, string name)
		{
			file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name + ".log.xml");
		}

		public void TakeTheException2XmlLog(Exception ex, string source, string version)
		{
			lock (typeof(TheDarkOwlLogger))
			{
				XDocument log = File.Exists(file) ? XDocument.Load(file) : new XDocument(new XElement("log"));
				log.Root.Add(new XElement("entry",
					new XAttribute("time", DateTime.Now.ToString("o")),
					new XAttribute("source", source ?? ""),
					new XAttribute("version", version ?? ""),
					new XAttribute("type", ex.GetType().FullName),
					new XElement("message", ex.Message),
					new XElement("stacktrace", ex.StackTrace ?? "")));
				log.Save(file);
			}
		}
	}
}
