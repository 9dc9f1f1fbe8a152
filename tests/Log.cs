using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;
using Xunit.Runner.InProc.SystemConsole;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Log
{
	/// <summary>Entries in the XML log that TheDarkOwlLogger keeps under this name beside the tests.</summary>
	public static int Entries(string name)
	{
		string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name + ".log.xml");
		return File.Exists(file) ? XDocument.Load(file).Root.Elements("entry").Count() : 0;
	}
}

static class TestRunner
{
	/// <summary>
	/// Runs the tests as ConsoleRunner.Run does, without the thread that Run leaves to watch the exit:
	/// under Mono that thread can crash the process as it shuts down.
	/// </summary>
	static int Main(string[] args)
	{
		using (ConsoleRunner runner = new ConsoleRunner(args, typeof(TestRunner).Assembly))
			return runner.EntryPoint(Console.In, Console.Out).GetAwaiter().GetResult();
	}
}
