using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as example/ does, from a fresh PlayerPrefs file, and plays it with typed commands.
/// </summary>
public abstract class Play : IDisposable
{
	readonly TextWriter console = Console.Out;
	readonly StringWriter output = new StringWriter();
	protected readonly string prefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");

	protected Play() { Console.SetOut(output); }

	public void Dispose()
	{
		Console.SetOut(console);
		File.Delete(prefsFile);
	}

	protected void Start(string scene) { Program.Boot(scene, prefsFile); }

	protected void Do(params string[] commands)
	{
		foreach (string command in commands)
			Program.Command(command);
	}

	/// <summary>What the game printed since the last call.</summary>
	protected string Said()
	{
		string said = output.ToString();
		output.GetStringBuilder().Clear();
		return said;
	}

	protected GUI.Drawn[] Drawn(string what) { return GUI.drawn.Where(d => d.what == what).ToArray(); }

	protected static T Find<T>() where T : Component
	{
		return Engine.objects.Select(o => o.GetComponent<T>()).First(c => c != null);
	}

	protected static GameObject Object(string name) { return Engine.objects.Find(o => o.name == name); }
}
