/*
 * The start: dotnet run --project example -- SCENE (menu, main, tutorial or samples), then
 * commands one a line on standard input.
 */
using System;
using System.IO;

public static class Program
{
	/// <summary>The Assets folder: found upward from the working folder, then from the program's.</summary>
	static string FindAssets()
	{
		foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
			for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
				if (Directory.Exists(Path.Combine(d.FullName, "Assets", "levels"))) return Path.Combine(d.FullName, "Assets");
		return Path.Combine(Directory.GetCurrentDirectory(), "Assets");
	}

	public static int Main(string[] args)
	{
		var session = new Session(Console.Out, FindAssets());
		session.Start(args.Length > 0 ? args[0] : "menu");
		string line;
		while (!session.Quit && (line = Console.ReadLine()) != null) session.Execute(line);
		return 0;
	}
}
