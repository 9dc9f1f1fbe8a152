using System;
using System.Reflection;

namespace Scrabler
{
    public static class Program
    {
        static TheDarkOwlLogger.TheDarkOwlLogger Bugger = new TheDarkOwlLogger.TheDarkOwlLogger(true, true, true, "Scrabler");

        /// <summary>
        /// Loads each script assembly named in args into an AssemblyCollection and prints the titles
        /// </summary>
        public static void Main(string[] args)
        {
            AssemblyCollection scripts = new AssemblyCollection();
            foreach (string file in args)
            {
                try
                {
                    Assembly assembly = Assembly.LoadFrom(file);
                    scripts.Add(assembly, new ScriptInfo { Title = assembly.GetTypes()[0].Namespace });
                }
                catch (Exception exc)
                {
                    Bugtracking(exc);
                }
            }
            foreach (ScriptInfo info in scripts.ScriptInfoCollection())
                Console.WriteLine(info.Title);
        }

        /// <summary>
        /// Reports an error to the XML log; it is not rethrown
        /// </summary>
        public static void Bugtracking(Exception exc)
        {
            Bugger.TakeTheException2XmlLog(exc, "Scrabler", typeof(Program).Assembly.GetName().Version.ToString());
        }
    }
}
