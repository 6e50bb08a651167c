using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest
{
	protected readonly StringWriter output = new StringWriter();

	// A new page: the scene as the example builds it, the game's statics as a new page has them; the menu after 2 s.
	protected string[] Start(string prefs = null)
	{
		// Captured so tests can read which pages the browser was asked to open.
		Console.SetOut(output);
		// These statics outlive a test, so every flag is reset before the scene is rebuilt.
		GlobalClass.isGameRunning = GlobalClass.isRaceStarted = GlobalClass.isPause = false;
		GlobalClass.SoundVolume = 1;
		// A null prefs passes no file at all, not an empty one.
		string file = prefs == null ? null : Path.GetTempFileName();
		if (file != null) File.WriteAllText(file, prefs);
		Program.Build(file);
		return Do("wait 2");
	}

	// The example's commands; the screen after them.
	protected static string[] Do(params string[] commands)
	{
		foreach (string command in commands) Program.Run(command);
		return Engine.Screen().Split('\n');
	}

	// A race or time trial with car 1, just after the countdown's GO.
	protected string[] Play(string mode)
	{
		Start();
		// The waits cover loading and the three-second countdown; 3.1 lands just past GO.
		return Do("click " + mode, "click Next", "wait 1", "click Play", "wait 10", "key Space", "wait 3.1");
	}

	// Whether the line shows in some of the next frames and not in others.
	protected static bool Blinks(string line) => Enumerable.Range(0, 20).Select(_ => Do("wait 0.1").Contains(line)).Distinct().Count() == 2;

	protected static void AssertShown(string[] screen, params string[] lines)
	{
		foreach (string line in lines) Assert.Contains(line, screen);
	}
}
