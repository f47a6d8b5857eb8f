using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A fresh start of the game for one test: its own PlayerPrefs file, saved there first as an earlier
// game would have left them, and the console captured.
public sealed class CGame : IDisposable
{
	public readonly StringWriter Output = new StringWriter();
	public readonly CHost Host;
	readonly TextWriter m_objConsole = Console.Out;
	readonly string m_strPrefs = Path.GetTempFileName();

	public CGame(bool blnMobile = false, params string[] astrPrefs)
	{
		File.WriteAllLines(m_strPrefs, astrPrefs);
		Console.SetOut(Output);
		UnityEngine.Random.InitState(1);
		Host = new CHost(m_strPrefs, blnMobile);
	}

	// Starts again on the same PlayerPrefs, as a later start would.
	public CHost Restart() { return new CHost(m_strPrefs, Application.isMobilePlatform); }

	public bool Do(params string[] astrCommands) { return Host.Do(astrCommands); }
	// Runs the player off the ground's edge and waits past the fall.
	public void Fall() { Do("key RightArrow 3", "wait 0.5"); }
	public CVariables Variables { get { return CGameManager.Instance.Variables; } }
	public static T Get<T>(string strName) { return GameObject.Find(strName).GetComponent<T>(); }
	public static GameObject[] Enemies { get { return GameObject.FindGameObjectsWithTag("Enemy"); } }

	public void Dispose()
	{
		Console.SetOut(m_objConsole);
		File.Delete(m_strPrefs);
	}
}
