/*
 * Test helper: starts the example's scene in a fresh data folder and types commands, as a user
 * would, collecting what the host prints.
 */
using System;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public class Play
{
	public readonly StringWriter Output = new StringWriter();
	public readonly string DataPath;
	readonly Session _session;

	public Play(string scene)
	{
		DataPath = Path.Combine(Path.GetTempPath(), "spacedefence-" + Guid.NewGuid().ToString("N"));
		string assets = AppContext.BaseDirectory;
		while (!Directory.Exists(Path.Combine(assets, "Assets", "levels"))) assets = Path.GetDirectoryName(assets);
		string path = DataPath;
		AppDomain.CurrentDomain.ProcessExit += (sender, e) => Directory.Delete(path, true);
		Directory.CreateDirectory(Path.Combine(DataPath, "data"));
		foreach (string folder in new[] { "levels", "save" })
		{
			Directory.CreateDirectory(Path.Combine(DataPath, folder));
			foreach (string f in Directory.GetFiles(Path.Combine(assets, "Assets", folder)))
				File.Copy(f, Path.Combine(DataPath, folder, Path.GetFileName(f)));
		}
		_session = new Session(Output, DataPath);
		_session.Start(scene);
	}

	/// <summary>Types the commands, one a line; returns what they printed.</summary>
	public string Type(string commands)
	{
		int from = Output.GetStringBuilder().Length;
		foreach (string line in commands.Split('\n')) _session.Execute(line);
		return Output.ToString().Substring(from);
	}

	public bool Quit { get { return _session.Quit; } }
	public static GameObject Find(string name) { return GameObject.Find(name); }
	public static T Get<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

	/// <summary>From the opener through level 1's intro and hints to a running wave.</summary>
	public const string ToLevel1Wave = "wait 0.2\nclick openerContinue\nwait 0.2\nclick level1IntroContinue\nclick weaponInfoOk\nclick equipInfo1Ok\nclick equipInfo2Ok\n"
		+ "click upgradeInfo1Ok\nclick upgradeInfo2Ok\nclick upgradeInfo3Ok\nclick startWave\nclick hudInfoOk\nclick hudInfo2Ok\nclick hudInfo3Ok\n"
		+ "click controlsInfoOk\nclick controlsInfo2Ok";
}

public static class PlayAt
{
	/// <summary>Loads the level from a save file through the opener's loadGame and starts its wave.</summary>
	public static Play Level(string level, Play play = null)
	{
		play = play ?? new Play("main");
		var lines = new string[30];
		for (int i = 0; i < lines.Length; i++) lines[i] = "0";
		lines[0] = level; lines[3] = "100";
		System.IO.File.WriteAllLines(System.IO.Path.Combine(play.DataPath, "save", "save.txt"), lines);
		play.Type("wait 0.2\nclick loadGame\nwait 0.2\nclick introContinue\nclick startWave");
		return play;
	}
}
