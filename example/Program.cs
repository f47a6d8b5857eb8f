using System;
using System.Linq;

// The start: `dotnet run --project example [--mobile] [--prefs FILE]`, then one command a line.
public static class Program
{
	public static void Main(string[] astrArguments)
	{
		int intPrefs = Array.IndexOf(astrArguments, "--prefs");
		CHost objHost = new CHost(intPrefs >= 0 ? astrArguments[intPrefs + 1] : "PlayerPrefs.txt", astrArguments.Contains("--mobile"));
		string strLine;
		while ((strLine = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + strLine);
			if (!objHost.Do(strLine))
			{
				break;
			}
		}
		Console.WriteLine("Game over: " + (UnityEngine.CEngine.Quit ? "quit" : "end of input"));
	}
}
