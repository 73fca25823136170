// Stand-in for the localization plug-in's Language: each sheet is a file Languages/<sheet>.txt beside
// the program, one key=value a line.
using System;
using System.IO;
using System.Linq;

public static class Language
{
	public static string Get(string key)
	{
		return Get(key, "Default");
	}

	public static string Get(string key, string sheet)
	{
		string path = Path.Combine(AppContext.BaseDirectory, "Languages", sheet + ".txt");
		string prefix = key + "=";
		string line = File.Exists(path) ? File.ReadLines(path).FirstOrDefault(l => l.StartsWith(prefix)) : null;
		return line == null ? "" : line.Substring(prefix.Length);
	}
}
