/*
 * Drives the game through CGame's scripted commands and checks what it writes to the output log,
 * the labels and frame it draws, and the objects in its scenes: achievements, recording, survival
 * and earlier-arena spawning, touch readouts, title scenery, camera effects and audio sources.
 * Each test builds its own CGame in a using block and waits 3 s past the splash scenes. It then
 * sets Variables or loads a scene before acting. Output text accumulates within a test, so later
 * asserts see everything earlier steps wrote.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WorldTests
{
	/// <summary>
	/// Destroys every enemy currently listed, so a test can clear a wave without fighting it.
	/// </summary>
	static void Clear() { foreach (GameObject objEnemy in CGame.Enemies) UnityEngine.Object.Destroy(objEnemy); }

	// Ten continues and reaching wave 2 are reported as achievements.
	[Fact]
	public void LevelReportsTheContinuesAndTheSecondWaveAchievements()
	{
		using CGame objGame = new CGame();
		objGame.Do("wait 3");
		// Set at the title before Play, so the level starts with ten continues already used and
		// reports that achievement.
		objGame.Variables.ContinuesUsed = 10;
		objGame.Do("click Play", "wait 5.5");
		Assert.Contains("ReportProgress ACHIEVEMENT_ID_CONTINUES_10 ", objGame.Output.ToString());
		// Starting at wave 1 reports no wave achievement; only reaching wave 2 does.
		Assert.DoesNotContain("WAVE_", objGame.Output.ToString());
		Clear();
		objGame.Do("wait 2.5");
		Assert.Equal(2, objGame.Variables.Wave);
		Assert.Contains("ReportProgress ACHIEVEMENT_ID_WAVE_2 ", objGame.Output.ToString());
	}

	// The achievement follows the wave counted 40 a difficulty.
	[Theory]
	[InlineData(2, 1, true)]
	[InlineData(5, 1, true)]
	[InlineData(1, 28, true)]
	[InlineData(1, 3, false)]
	[InlineData(2, 2, false)]
	public void AchievementsFollowTheWaveCountedAcrossDifficulties(int intDifficulty, int intWave, bool blnReported)
	{
		using CGame objGame = new CGame();
		objGame.Do("wait 3");
		objGame.Variables.Difficulty = intDifficulty;
		objGame.Variables.Wave = intWave;
		objGame.Do("click Play", "wait 0.1");
		// Worked example: difficulty 2, wave 1 gives (2 - 1) * 40 + 1 = 41, so WAVE_41 must
		// appear; difficulty 1, wave 3 expects an empty match, meaning no WAVE_ id was written at
		// all.
		Assert.Equal(blnReported ? "WAVE_" + ((intDifficulty - 1) * 40 + intWave) : "", Regex.Match(objGame.Output.ToString(), @"WAVE_\d+").Value);
	}

	// Recording runs with the level, pauses while an ad shows or time stands still, stops with the sharing screen at the title.
	[Fact]
	public void RecordingFollowsTheLevelAndPausesWhileAnAdShowsOrTimeStandsStill()
	{
		using CGame objGame = new CGame();
		objGame.Do("wait 3", "click Play", "wait 0.1");
		Assert.True(Everyplay.IsRecording());
		objGame.Do("key Escape", "wait 0.1");
		Assert.True(Everyplay.IsPaused());
		objGame.Do("key Escape", "wait 0.1");
		Assert.False(Everyplay.IsPaused());
		// The ad is started directly, not from the continue screen; recording must pause while it
		// shows and resume once the 3 s wait has passed.
		CGame.Get<BUnityAds>("UnityAdvertisements").WatchAd();
		objGame.Do("wait 0.1");
		Assert.True(Everyplay.IsPaused());
		objGame.Do("wait 3");
		Assert.False(Everyplay.IsPaused());
		objGame.Do("click Pause", "click Title", "wait 0.1");
		Assert.False(Everyplay.IsRecording());
		Assert.Contains("Everyplay: ShowSharingModal", objGame.Output.ToString());
		CGame.Get<BEveryPlay>("EveryPlay").ShowEveryPlayService();
		// EndsWith proves the show call is the last thing written to the output.
		Assert.EndsWith("Everyplay: Show" + Environment.NewLine, objGame.Output.ToString());
	}

	// Survival spawns more skeletons as time passes and archers from 30 s, then a cleared arena gives a chest.
	[Fact]
	public void SurvivalSpawnsForAMinuteThenGivesAChest()
	{
		using CGame objGame = new CGame();
		objGame.Do("wait 3", "load Survival");
		// Maps each enemy to the level time it was first seen; TryAdd keeps that first time, so an
		// enemy alive across many samples counts once, in the window where it appeared.
		Dictionary<GameObject, float> dicSeen = new();
		// Samples every 0.5 s, so the loop ends at the first sample at or past 61 s.
		while (Time.timeSinceLevelLoad < 61)
		{
			objGame.Do("wait 0.5");
			foreach (GameObject objEnemy in CGame.Enemies) dicSeen.TryAdd(objEnemy, Time.timeSinceLevelLoad);
		}
		int Count(string strName, float sngFrom, float sngTo) => dicSeen.Count(p => p.Key.name == strName + "(Clone)" && p.Value >= sngFrom && p.Value < sngTo);
		Assert.True(Count("Skeleton", 0, 20) < Count("Skeleton", 40, 60));
		Assert.Equal(0, Count("Archer", 0, 30));
		Assert.True(Count("Archer", 30, 60) > 0);
		// The first two labels drawn are the elapsed time, "61" once the loop ends, and the
		// current score.
		Assert.Equal(new[] { "61", objGame.Variables.Score.ToString() }, CEngine.Labels.Take(2));
		// No chest while enemies remain; after they are destroyed one appears within 0.1 s.
		Assert.Null(GameObject.Find("Chest(Clone)"));
		Clear();
		objGame.Do("wait 0.1");
		Assert.NotNull(GameObject.Find("Chest(Clone)"));
		Assert.Contains("ReportProgress ACHIEVEMENT_ID_PLACEHOLDER", objGame.Output.ToString());
		objGame.Do("key Escape");
		Assert.Equal(3, Application.loadedLevel);
	}

	// The earlier arena runs its table one wave after another, up to wave 60 and no further.
	[Fact]
	public void EarlierWavesFollowTheirTableToTheLast()
	{
		using CGame objGame = new CGame();
		objGame.Do("wait 3");
		// Set before loading the scene so the arena starts at wave 59 instead of wave 1.
		objGame.Variables.Wave = 59;
		objGame.Do("load Waves", "wait 5.5");
		Assert.Equal(new[] { "Archer(Clone)", "Mage(Clone)", "Warrior(Clone)" }, CGame.Enemies.Select(o => o.name).OrderBy(s => s));
		Clear();
		objGame.Do("wait 8.5");
		Assert.Equal(60, objGame.Variables.Wave);
		// Wave 60 brings four kinds of enemy, three of each.
		Assert.Equal(new[] { 3, 3, 3, 3 }, CGame.Enemies.GroupBy(o => o.name).Select(g => g.Count()));
		Clear();
		// Clearing wave 60 starts nothing further: the arena stays empty and the wave count stays
		// at 60.
		objGame.Do("wait 4");
		Assert.Empty(CGame.Enemies);
		Assert.Equal(60, objGame.Variables.Wave);
	}

	// The levelling curve gets a key a level, and the experience text shows the slider as a whole percent.
	[Fact]
	public void SurvivalHasALevellingCurveAndAnExperiencePercent()
	{
		using CGame objGame = new CGame();
		objGame.Do("wait 3", "load Survival", "slide Experience 0.456");
		Keyframe[] aobjKeys = CGame.Get<BLevelingCurve>("Main").LevelingCurve.keys;
		// Key times, cast to int, must run 1 to 20, one key per level.
		Assert.Equal(Enumerable.Range(1, 20), aobjKeys.Select(k => (int)k.time));
		Assert.Equal(0, aobjKeys[0].value);
		Assert.InRange(aobjKeys[19].value, 9440, 9460);
		// A slider value of 0.456 is 45.6 percent, shown rounded as 46%.
		Assert.Equal("46%", CGame.Get<Text>("ExperienceText").text);
	}

	// Survival draws the first touch's position and the joystick angle of a touch on the left half.
	[Fact]
	public void TouchReadoutsShowThePositionAndTheJoystickAngle()
	{
		using CGame objGame = new CGame(true);
		objGame.Do("wait 3", "load Survival", "touch 0 500");
		Assert.Contains("Touch Position: 0, 500", CEngine.Labels);
		// The last label parses as the angle in degrees; the touch at x 1000 leaves it at 45 too.
		Assert.Equal(45, float.Parse(CEngine.Labels.Last()), 3);
		objGame.Do("touch 1000 500");
		Assert.Contains("Touch Position: 1000, 500", CEngine.Labels);
		Assert.Equal(45, float.Parse(CEngine.Labels.Last()), 3);
	}

	// The title's scenery bobs, turns, faces its target and takes the difficulty's light colour.
	[Fact]
	public void TitleSceneryMovesAndTakesTheDifficultyColour()
	{
		using CGame objGame = new CGame(false, "HighestWaveCompleted=120");
		objGame.Do("wait 3");
		Transform objFloat = GameObject.Find("FloatingSkeleton").transform, objSwarm = GameObject.Find("Swarm").transform;
		Transform objTarget = GameObject.Find("Skeleton").transform, objCamera = Camera.main.transform;
		objTarget.position = new Vector3(5, 1, 0);
		// sngHigh starts at -2, below any height the skeleton reaches, so the first frame replaces
		// it.
		float sngTurn = objSwarm.eulerAngles.y, sngLow = 0, sngHigh = -2;
		// 240 frames of 1/60 s give 4 s of bobbing, recording the lowest and highest y seen.
		for (int intFrame = 0; intFrame < 240; intFrame++)
		{
			objGame.Host.Wait(1 / 60f);
			sngLow = Math.Min(sngLow, objFloat.position.y);
			sngHigh = Math.Max(sngHigh, objFloat.position.y);
		}
		Assert.InRange(sngLow, -1.002f, -1f);
		Assert.InRange(sngHigh, -0.9f, -0.898f);
		Assert.Equal(1, objFloat.GetComponent<Animation>()["Die"].time);
		// Adding 360 before the modulo keeps the turn positive when eulerAngles wraps past 360;
		// 120 degrees over 4 s is 30 degrees a second.
		Assert.InRange((objSwarm.eulerAngles.y - sngTurn + 360) % 360, 119.5f, 120.5f);
		// The camera's forward vector must match the unit vector towards the moved target to
		// within 0.001.
		Assert.InRange((objCamera.forward - (objTarget.position - objCamera.position).normalized).magnitude, 0, 0.001f);
		// A highest wave of 120 gives difficulty 1 + 120 / 40 = 4, whose light colour is blue.
		Assert.Equal(new Color32(0, 0, 255, 192), GameObject.Find("PointLight").GetComponent<Light>().color);
	}

	// The title camera's effects filter the frame in order with their properties; one without a shader turns off.
	[Fact]
	public void TitleEffectsFilterTheFrameAndOneWithoutAShaderTurnsOff()
	{
		using CGame objGame = new CGame();
		objGame.Do("wait 3");
		GameObject objCamera = GameObject.Find("Main Camera");
		objCamera.GetComponent<GrayscaleEffect>().rampOffset = 0.25f;
		SepiaToneEffect objBare = objCamera.AddComponent<SepiaToneEffect>();
		objGame.Do("wait 0.1");
		Assert.False(objBare.enabled);
		Material[] aobjMaterials = CEngine.Frame.Materials.ToArray();
		// Materials are listed in the order the effects filtered the frame.
		Assert.Equal(new[] { "ColorCorrectionEffect", "GrayscaleEffect", "SepiaToneEffect", "TwirlEffect", "VortexEffect" }, aobjMaterials.Select(m => m.shader.name));
		Assert.Equal("ColorRamp", aobjMaterials[0].GetTexture("_RampTex").name);
		Assert.Equal("GrayscaleRamp", aobjMaterials[1].GetTexture("_RampTex").name);
		Assert.Equal(0.25f, aobjMaterials[1].GetFloat("_RampOffset"));
		// Twirl and vortex angles of 50 degrees reach their shaders in radians.
		Assert.Equal(50 * Mathf.Deg2Rad, aobjMaterials[3].GetFloat("_Angle"));
		Assert.Equal(50 * Mathf.Deg2Rad, aobjMaterials[4].GetFloat("_Angle"));
		// The vector packs the centre, 0.5 and 0.5, in x and y and the radius in z and w.
		Assert.Equal(new Vector4(0.5f, 0.5f, 0.3f, 0.3f), aobjMaterials[3].GetVector("_CenterRadius"));
		Assert.Equal(new Vector4(0.5f, 0.5f, 0.4f, 0.4f), aobjMaterials[4].GetVector("_CenterRadius"));
	}

	// Sound effects play on the camera's second audio source, leaving the first to the music, which a death stops.
	[Fact]
	public void SoundEffectsPlayOnTheSecondAudioSource()
	{
		using CGame objGame = new CGame(false, "ShowTutorial=0");
		objGame.Do("wait 3");
		AudioSource[] aobjSources = Camera.main.GetComponents<AudioSource>();
		// Clears the second source's history so only the sound from the Options click is counted.
		aobjSources[1].PlayedClips.Clear();
		objGame.Do("click Options");
		Assert.Equal(new[] { "MenuNavigation" }, aobjSources[1].PlayedClips.Select(c => c.name));
		Assert.True(aobjSources[0].isPlaying);
		Assert.Equal(new[] { "Music" }, aobjSources[0].PlayedClips.Select(c => c.name));
		objGame.Variables.Wave = 2;
		objGame.Do("click Close", "click Play");
		// GetComponent returns the camera's first audio source, the one holding the music.
		Assert.True(Camera.main.GetComponent<AudioSource>().isPlaying);
		objGame.Fall();
		// A fall at wave 2 stops the music.
		Assert.False(Camera.main.GetComponent<AudioSource>().isPlaying);
	}
}
