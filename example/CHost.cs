/*
 * Runs the game headless for scripted play: the constructor resets the engine, fixes a 1280 by 720
 * screen, registers the scenes from CScenes and boots. Do turns each typed command into a UI
 * action or held input, then advances time through Wait, which steps the engine in whole frames
 * until the time is used or the game quits. Input lives in CEngine's shared KeysHeld, MouseHeld,
 * MousePosition and Touches, which a command sets, holds for some frames and clears. Show prints a
 * snapshot of the running scene.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Starts the game at scene 0, steps frames of 1/60 s and plays a player's typed commands.
public class CHost
{
	/// <summary>
	/// One frame is about 0.0167 s, and every wait is counted in whole frames of this length.
	/// </summary>
	const float FRAME = 1 / 60f;

	public CHost(string strPrefsFile, bool blnMobile)
	{
		CEngine.Reset(strPrefsFile);
		// Dropping the game manager makes the next use of Instance build a fresh one, whose
		// constructor reads the saved options from PlayerPrefs.
		CGameManager.Instance = null;
		// The size matches the pixel positions CScenes gives its UI, such as 640, 360 for the
		// centre.
		Screen.width = 1280;
		Screen.height = 720;
		Application.isMobilePlatform = blnMobile;
		// Scenes are registered before Boot, since the game starts at scene 0 of this list.
		CScenes.Register();
		CEngine.Boot();
	}

	public void Wait(float sngSeconds)
	{
		// The frame count is the time over FRAME, rounded: 0.5 s gives 30 steps, 0 or less gives
		// none, and a quit during a step ends the loop early.
		for (int intFrame = 0; intFrame < Math.Round(sngSeconds / FRAME) && !CEngine.Quit; intFrame++)
		{
			CEngine.Step(FRAME);
		}
	}

	// Runs the commands in turn; false once the game has quit.
	public bool Do(params string[] astrCommands)
	{
		foreach (string strCommand in astrCommands)
		{
			// Runs of spaces collapse, so "click  Play" equals "click Play"; the first word picks
			// the command and the second usually names a control, key or scene.
			string[] astrWords = strCommand.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (astrWords.Length == 0)
			{
				continue;
			}
			// Empty when the command has only one word.
			string strName = astrWords.ElementAtOrDefault(1) ?? "";
			// Parses the word at that index with a dot as the decimal mark, or gives the default
			// when the command is shorter; a malformed number throws FormatException, caught
			// below.
			float Number(int intIndex, float sngDefault) { return astrWords.Length > intIndex ? float.Parse(astrWords[intIndex], CultureInfo.InvariantCulture) : sngDefault; }
			// Works the named control and steps a frame, if it is active and interactable; else says so.
			void Use<T>(Action<T> objWork) where T : Selectable
			{
				GameObject objFound = GameObject.Find(strName);
				T objControl = objFound == null ? null : objFound.GetComponent<T>();
				if (objControl == null || !objControl.interactable || !objControl.enabled)
				{
					Console.WriteLine("No active, interactable {0} {1}", typeof(T).Name.ToLower(), strName);
					return;
				}
				objWork(objControl);
				// The frame after the action lets the game react before the next command.
				Wait(FRAME);
			}
			try
			{
				switch (astrWords[0])
				{
					case "wait": Wait(Number(1, 0)); break;
					case "click": Use<Button>(objButton => objButton.onClick.Invoke()); break;
					case "type":
						Use<InputField>(objField =>
						{
							// Words after the name are typed with single spaces, one letter per
							// frame: "type PromoCode ab cd" takes five frames before onEndEdit
							// gets the whole text.
							foreach (char chrLetter in string.Join(" ", astrWords.Skip(2)))
							{
								objField.text += chrLetter;
								Wait(FRAME);
							}
							objField.onEndEdit.Invoke(objField.text);
						});
						break;
					case "slide": Use<Slider>(objSlider => objSlider.value = Number(2, 0)); break;
					case "toggle": Use<Toggle>(objToggle => objToggle.isOn = !objToggle.isOn); break;
					case "key":
						if (!Enum.TryParse(strName, true, out KeyCode objKey))
						{
							Console.WriteLine("No key " + strName);
							break;
						}
						CEngine.KeysHeld.Add(objKey);
						// Held at least one frame: "key Space 0.5" holds for 30 frames, then one
						// more frame lets the release be seen.
						Wait(Math.Max(FRAME, Number(2, FRAME)));
						CEngine.KeysHeld.Remove(objKey);
						Wait(FRAME);
						break;
					case "mouse":
						CEngine.MousePosition = new Vector3(Number(1, 0), Number(2, 0), 0);
						CEngine.MouseHeld = true;
						// Timed as key is: the fourth word is the hold, at least one frame.
						Wait(Math.Max(FRAME, Number(3, FRAME)));
						CEngine.MouseHeld = false;
						Wait(FRAME);
						break;
					case "touch":
						// A tap is Began for one frame, Stationary for the rest of the hold, then
						// Ended for one frame; with no hold given the Stationary wait is zero
						// frames.
						Touch objTouch = new Touch { position = new Vector2(Number(1, 0), Number(2, 0)), phase = TouchPhase.Began };
						CEngine.MousePosition = objTouch.position;
						CEngine.Touches.Add(objTouch);
						Wait(FRAME);
						// Index 0 is the new touch, because the list is cleared at the end of each
						// touch command.
						CEngine.Touches[0] = new Touch { position = objTouch.position, phase = TouchPhase.Stationary };
						Wait(Number(3, FRAME) - FRAME);
						CEngine.Touches[0] = new Touch { position = objTouch.position, phase = TouchPhase.Ended };
						Wait(FRAME);
						CEngine.Touches.Clear();
						break;
					case "load":
						// An unknown scene name only prints a message instead of being loaded.
						if (!CEngine.Scenes.Exists(objScene => objScene.Key == strName))
						{
							Console.WriteLine("No scene " + strName);
							break;
						}
						Application.LoadLevel(strName);
						Wait(FRAME);
						break;
					case "show": Show(); break;
					case "quit": CEngine.Quit = true; break;
					default: Console.WriteLine("Unknown command: " + astrWords[0]); break;
				}
			}
			catch (FormatException)
			{
				Console.WriteLine("Not a number in: " + strCommand);
			}
			// Checked after each command, so a quit, typed or set by the game during a wait, skips
			// the commands left.
			if (CEngine.Quit)
			{
				return false;
			}
		}
		return true;
	}

	// The scene, the time, the game's variables, the active canvases and texts, the fighters, the labels and the music.
	public static void Show()
	{
		Console.WriteLine("scene {0} {1}, time {2:F2} s", Application.loadedLevel, CEngine.Scenes[Application.loadedLevel].Key, Time.time);
		// Reflects over every public field of CVariables, so a new field shows here with no
		// change.
		Console.WriteLine("variables: " + string.Join(" ", typeof(CVariables).GetFields().Select(f => f.Name + "=" + f.GetValue(CGameManager.Instance.Variables))));
		Console.WriteLine("canvases: " + string.Join(", ", UnityEngine.Object.FindObjectsOfType<Canvas>().Where(c => c.gameObject.activeInHierarchy).Select(c => c.name)));
		foreach (Text objText in UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.gameObject.activeInHierarchy && t.text != ""))
		{
			Console.WriteLine("text {0}: {1}", objText.name, objText.text.Replace("\n", " | "));
		}
		// Player-tagged objects print before enemies; each needs an Animation, which
		// CScenes.Character adds, and health shows only where BEnemy is present.
		foreach (GameObject objFighter in GameObject.FindGameObjectsWithTag("Player").Concat(GameObject.FindGameObjectsWithTag("Enemy")))
		{
			BEnemy objEnemy = objFighter.GetComponent<BEnemy>();
			Console.WriteLine("{0} at {1}{2}, playing {3}", objFighter.name, objFighter.transform.position,
				objEnemy == null ? "" : ", health " + objEnemy.HealthPoints, objFighter.GetComponent<Animation>().Playing ?? "nothing");
		}
		// MakeCamera adds the music source before a second one with no clip.
		AudioSource objMusic = Camera.main == null ? null : Camera.main.GetComponent<AudioSource>();
		Console.WriteLine("music: " + (objMusic != null && objMusic.isPlaying ? objMusic.clip.name : "none"));
		Console.WriteLine("labels: " + string.Join(" / ", CEngine.Labels));
	}
}
