/*
 * Tests Scrabler's Main and AssemblyCollection with two real assemblies, the plug-in and the
 * updater, whose namespaces serve as titles.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using RSSApplicationUpdater;
using Scrabler;
using Xunit;

public class ScrablerTests
{
	static readonly Assembly plugin = typeof(Feedback_Sender.Feedback_Sender).Assembly, updater = typeof(ApplicationUpdater).Assembly;

	[Fact]
	public void MainPrintsTheTitleOfEachAssemblyAndLogsAFileThatIsNone()
	{
		int before = Log.Entries("Scrabler");
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			// missing.dll fails to load and is logged once, while the two real files still print,
			// in argument order, the namespace of their first type.
			Program.Main(new[] { plugin.Location, "missing.dll", updater.Location });
		}
		finally
		{
			Console.SetOut(console);
		}
		Assert.Equal(new[] { "Feedback_Sender", "RSSApplicationUpdater" }, output.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries));
		Assert.Equal(before + 1, Log.Entries("Scrabler"));
	}

	[Fact]
	public void AssembliesAreFoundByAssemblyNamespaceAndIndex()
	{
		AssemblyCollection scripts = Collection();
		Assert.True(scripts.Contains(updater));
		Assert.True(scripts.Contains("RSSApplicationUpdater"));
		// The updater was added second, so both lookups give index 1.
		Assert.Equal(1, scripts.IndexOf(updater));
		Assert.Equal(1, scripts.IndexOf("RSSApplicationUpdater"));
		Assert.Same(updater, scripts.GetItem("RSSApplicationUpdater"));
		Assert.Same(plugin, scripts.GetItem(0));
	}

	[Fact]
	public void NullPairsAreSkippedMissingOnesAreNotFoundAndRemoveTakesBoth()
	{
		AssemblyCollection scripts = Collection();
		// A pair with a null ScriptInfo is expected to be skipped: the count stays 2, lookups give
		// -1 or null, and GetItem past the end gives null.
		scripts.Add(typeof(Program).Assembly, null);
		Assert.Equal(2, scripts.Count);
		Assert.Equal(-1, scripts.IndexOf(typeof(Program).Assembly));
		Assert.Equal(-1, scripts.IndexOf("Scrabler"));
		Assert.Null(scripts.GetItem("Scrabler"));
		Assert.Null(scripts.GetItem(2));

		// Removing by assembly also removes its ScriptInfo, so only the updater's title is left.
		scripts.Remove(plugin);
		Assert.False(scripts.Contains(plugin));
		Assert.Equal(new[] { "RSSApplicationUpdater" }, scripts.ScriptInfoCollection().Select(info => info.Title));
	}

	static AssemblyCollection Collection()
	{
		AssemblyCollection scripts = new AssemblyCollection();
		scripts.AddRange(new[] { plugin, updater }, new[] { new ScriptInfo { Title = "Feedback_Sender" }, new ScriptInfo { Title = "RSSApplicationUpdater" } });
		return scripts;
	}
}
