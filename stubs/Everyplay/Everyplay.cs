// Stand-in for the Everyplay video recording and sharing SDK: keeps the recording state and prints what the game asks of it.
using System;

public static class Everyplay
{
	public delegate void ReadyForRecordingDelegate(bool enabled);

	private static ReadyForRecordingDelegate m_objReadyForRecording;
	private static bool m_blnRecording;
	private static bool m_blnPaused;

	// Recording is always ready here, so each new handler hears so at once.
	public static event ReadyForRecordingDelegate ReadyForRecording
	{
		add
		{
			m_objReadyForRecording += value;
			value?.Invoke(true);
		}
		remove
		{
			m_objReadyForRecording -= value;
		}
	}

	public static bool IsRecordingSupported()
	{
		return true;
	}

	public static bool IsRecording()
	{
		return m_blnRecording;
	}

	public static bool IsPaused()
	{
		return m_blnPaused;
	}

	public static void StartRecording()
	{
		m_blnRecording = true;
		m_blnPaused = false;
		Console.WriteLine("Everyplay: recording started");
	}

	public static void StopRecording()
	{
		m_blnRecording = false;
		m_blnPaused = false;
		Console.WriteLine("Everyplay: recording stopped");
	}

	// Only a running recording can be paused.
	public static void PauseRecording()
	{
		m_blnPaused = m_blnRecording;
		Console.WriteLine("Everyplay: recording paused");
	}

	public static void ResumeRecording()
	{
		m_blnPaused = false;
		Console.WriteLine("Everyplay: recording resumed");
	}

	public static void Show()
	{
		Console.WriteLine("Everyplay: Show");
	}

	public static void ShowSharingModal()
	{
		Console.WriteLine("Everyplay: ShowSharingModal");
	}

	public static void SetMetadata(string key, object value)
	{
		Console.WriteLine("Everyplay: SetMetadata " + key + " = " + value);
	}

	// Back to the state at process start, for the engine stand-in between tests.
	internal static void Reset()
	{
		m_objReadyForRecording = null;
		m_blnRecording = false;
		m_blnPaused = false;
	}
}
