/*
 * Each test gets its own Host and captures console output in a StringWriter. The constructor
 * clears the crafted-recipe list and the split-screen flag, and builds a Host with timer 1;
 * Dispose stops the Host and restores the console. Parallel runs are turned off because tests
 * share the console and static state.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the start does, and keeps what it prints.
/// </summary>
public abstract class HostTest : IDisposable
{
	protected Host host;

	protected readonly StringWriter output = new StringWriter();

	private readonly TextWriter console = Console.Out;

	protected HostTest()
	{
		Console.SetOut(this.output);
		CraftingManager.AlreadyCraftedList.Clear();
		LocalPlayerManager.isSplitScreen = false;
		this.host = new Host(1);
	}

	protected void Start(int _craftTimer)
	{
		// The old Host is stopped before being replaced.
		this.host.Stop();
		this.host = new Host(_craftTimer);
	}

	protected void Run(params string[] _lines)
	{
		foreach (string line in _lines)
		{
			this.host.Run(line);
		}
	}

	protected string Label(UnityEngine.Transform _label)
	{
		return _label.GetComponent<UILabel>().text;
	}

	protected static string Items(NGuiInvGrid _grid)
	{
		// Empty slots are skipped, and the rest are joined with " | ".
		return string.Join(" | ", _grid.GetItemStack().Where(s => !s.IsEmpty()).Select(Host.describe));
	}

	public void Dispose()
	{
		this.host.Stop();
		Console.SetOut(this.console);
	}
}
