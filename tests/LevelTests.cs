using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
	// Reaches the title, leaves the wave, difficulty and continues as an earlier game would have, and starts the level.
	static CGame Play(int intWave, int intDifficulty, int intContinues, params string[] astrPrefs)
	{
		CGame objGame = new CGame(false, astrPrefs);
		objGame.Do("wait 3");
		objGame.Variables.Wave = intWave;
		objGame.Variables.Difficulty = intDifficulty;
		objGame.Variables.ContinuesUsed = intContinues;
		objGame.Do("click Play");
		return objGame;
	}

	// Drops the wave's enemies into the water, where their own script removes them.
	static void Clear() { foreach (GameObject objEnemy in CGame.Enemies) objEnemy.transform.position = new Vector3(0, -5, 0); }

	static bool Shown(string strName) { return GameObject.Find(strName) != null; }

	// A cleared wave starts the next by the table, pays moonbeams, saves the highest wave, and wave 40 raises the difficulty.
	[Fact]
	public void ClearingTheKingPaysMoonbeamsAndRaisesTheDifficulty()
	{
		using CGame objGame = Play(40, 1, 0, "ShowTutorial=0", "Moonbeams=3");
		objGame.Do("wait 5.1");
		Assert.Equal("King(Clone)", CGame.Enemies.Single().name);
		// The King's first roar brings three skeletons 2 s later, even when the King drops into the water before they come.
		Clear();
		objGame.Do("wait 2");
		Assert.Equal(3, CGame.Enemies.Count());
		Clear();
		objGame.Do("wait 2");
		Assert.Equal(2, objGame.Variables.Difficulty);
		Assert.Equal(1, objGame.Variables.Wave);
		// Clearing wave 40 reaches wave 41: 1 + 41 / 10 moonbeams.
		Assert.Equal(3 + 5, PlayerPrefs.GetInt("Moonbeams"));
		Assert.Equal(8, objGame.Variables.Moonbeams);
		Assert.Equal(40, PlayerPrefs.GetInt("HighestWaveCompleted"));
		objGame.Do("wait 4");
		Assert.Equal("Skeleton(Clone)", CGame.Enemies.Single().name);
	}

	// Each wave spawns its own kinds of enemy.
	[Theory]
	[InlineData(1, "Skeleton")]
	[InlineData(7, "Archer")]
	[InlineData(9, "Archer Skeleton")]
	[InlineData(17, "Mage")]
	[InlineData(27, "Warrior")]
	[InlineData(39, "Mage Warrior")]
	[InlineData(40, "King")]
	public void EachWaveSpawnsTheEnemiesOfTheTable(int intWave, string strEnemies)
	{
		using CGame objGame = Play(intWave, 1, 0);
		objGame.Do("wait 5.1");
		Assert.Equal(strEnemies, string.Join(" ", CGame.Enemies.Select(objEnemy => objEnemy.name.Replace("(Clone)", "")).OrderBy(strName => strName)));
	}

	// A wave reached without dying pays 1 + wave/10 moonbeams and saves the wave before it, unless lower than the record.
	[Theory]
	[InlineData(1, 1, 1, 0, 0, 0)]
	[InlineData(1, 12, 1, 0, 2, 11)]
	[InlineData(2, 1, 1, 0, 5, 40)]
	[InlineData(1, 12, 1, 50, 2, 50)]
	[InlineData(3, 25, 0, 0, 0, 0)]
	public void AWaveReachedWithoutDyingPaysMoonbeams(int intDifficulty, int intWave, int intWithoutDying, int intHighest, int intPaid, int intSaved)
	{
		using CGame objGame = Play(intWave, intDifficulty, 0, "HighestWaveCompleted=" + intHighest);
		objGame.Variables.WavesCompletedWithoutDying = intWithoutDying;
		objGame.Do("wait 3.1");
		Assert.Equal(intWave, objGame.Variables.Wave);
		Assert.Equal(intPaid, PlayerPrefs.GetInt("Moonbeams"));
		Assert.Equal(intSaved, PlayerPrefs.GetInt("HighestWaveCompleted"));
	}

	// A fall past wave 1 reports the score and shows the continue screen; an ad resumes the wave; the slider runs out to the title.
	[Fact]
	public void AFallShowsTheContinueScreenWhereAnAdResumesTheWave()
	{
		using CGame objGame = Play(6, 1, 0, "ShowTutorial=0");
		objGame.Fall();
		Assert.Contains(Camera.main.GetComponent<AudioSource>().PlayedClips, objClip => objClip.name == "PlayerDeath");
		Assert.Equal(6, objGame.Variables.Score);
		Assert.Contains("ReportScore 6 ", objGame.Output.ToString());
		Assert.True(Shown("ContinueCanvas"));
		objGame.Do("click WatchAd", "wait 3.1");
		Assert.Contains("Advertisement: showing an ad", objGame.Output.ToString());
		Assert.False(Shown("ContinueCanvas"));
		Assert.Equal(6, CGame.Get<BEnemySpawner2>("Main").CurrentWave);
		objGame.Fall();
		Button objWatchAd = CGame.Get<Button>("WatchAd");
		Assert.False(objWatchAd.interactable);
		Assert.Equal("WATCH AD\n" + objGame.Variables.WatchAdCooldown, objWatchAd.GetComponentInChildren<Text>().text);
		Assert.InRange(objGame.Variables.WatchAdCooldown, 290, 299);
		objGame.Do("wait 4.5");
		Assert.Equal(3, Application.loadedLevel);
		objGame.Do("wait 0.5");
		Assert.Equal(2, Application.loadedLevel);
		Assert.Contains("highest_wave = 6", objGame.Output.ToString());
	}

	// A continue costs 1 + continues used and resumes the same wave, or opens the shop when short.
	[Theory]
	[InlineData(3, true)]
	[InlineData(2, false)]
	public void PayingForAContinueCostsOneMoreEachTimeOrOpensTheShop(int intMoonbeams, bool blnPaid)
	{
		using CGame objGame = Play(6, 1, 2, "ShowTutorial=0", "Moonbeams=" + intMoonbeams);
		objGame.Fall();
		Assert.Equal("PAY MOONBEAMS\n3", CGame.Get<Text>("MoonbeamCost").text);
		objGame.Do("click PayMoonbeams", "wait 0.1");
		Assert.Equal(blnPaid ? 0 : 2, PlayerPrefs.GetInt("Moonbeams"));
		Assert.Equal(blnPaid ? 3 : 2, objGame.Variables.ContinuesUsed);
		Assert.Equal(!blnPaid, Shown("ShopCanvas"));
		Assert.Equal(!blnPaid, Shown("ContinueCanvas"));
		// A paid continue reloads the level at wave 6; the shop leaves the old one past it.
		Assert.Equal(blnPaid ? 6 : 7, CGame.Get<BEnemySpawner2>("Main").CurrentWave);
	}

	// The ad cooldown holds while the shop is open and counts down otherwise.
	[Theory]
	[InlineData(true, 10)]
	[InlineData(false, 7)]
	public void TheAdCooldownHoldsWhileTheShopIsOpen(bool blnShop, int intLeft)
	{
		using CGame objGame = Play(6, 1, 0, "ShowTutorial=0");
		objGame.Fall();
		objGame.Variables.WatchAdCooldown = 10;
		if (blnShop)
			objGame.Do("click PayMoonbeams");
		objGame.Do("wait 3");
		Assert.Equal(blnShop, objGame.Variables.HaltAdCooldown);
		Assert.Equal(intLeft, objGame.Variables.WatchAdCooldown);
		Assert.Equal("WATCH AD\n" + intLeft, CGame.Get<Button>("WatchAd").GetComponentInChildren<Text>().text);
	}

	// The Pause button or Escape stops and resumes time; Title leaves with the wave sent and reset.
	[Fact]
	public void PauseStopsTimeAndTitleLeavesWithTheWaveSent()
	{
		using CGame objGame = Play(7, 2, 1);
		objGame.Do("wait 1", "click Pause");
		float sngTime = Time.time;
		objGame.Do("wait 1");
		Assert.Equal(sngTime, Time.time);
		Assert.True(Shown("PauseCanvas"));
		objGame.Do("key Escape");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Shown("PauseCanvas"));
		objGame.Do("wait 0.1", "key Escape");
		Assert.Equal(0, Time.timeScale);
		objGame.Do("click Title", "wait 0.1");
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(1, Time.timeScale);
		Assert.Contains("highest_wave = 47", objGame.Output.ToString());
		Assert.Equal(1, objGame.Variables.Wave);
		Assert.Equal(0, objGame.Variables.ContinuesUsed);
	}

	// The tutorial shows while the option is on, a fall only puts the player back, and the option off hides it.
	[Fact]
	public void TheTutorialShowsAndAFallOnlyPutsThePlayerBack()
	{
		using CGame objGame = Play(6, 1, 0, "ShowTutorial=1");
		objGame.Do("wait 0.1");
		Assert.True(Shown("TutorialCanvas"));
		objGame.Fall();
		Assert.InRange(GameObject.Find("Player").transform.position.x, -0.1f, 0.1f);
		Assert.False(Shown("ContinueCanvas"));
		objGame.Do("key Escape", "click Title", "wait 0.1", "click Options", "toggle Tutorial", "click Close", "click Play", "wait 0.1");
		Assert.False(Shown("TutorialCanvas"));
	}

	// After difficulty 5 the arena sinks, moonbeams count up, fireworks and the end message show, and the title credits 1000.
	[Fact]
	public void FinishingDifficultyFiveEndsTheGameWithFireworks()
	{
		using CGame objGame = Play(40, 5, 0, "ShowTutorial=0", "Moonbeams=100");
		objGame.Do("wait 7.1");
		Clear();
		objGame.Do("wait 7");
		Assert.True(objGame.Variables.EndGame);
		Assert.True(GameObject.Find("Water").transform.position.y < -150);
		Assert.False(Shown("BackWall"));
		Assert.InRange(objGame.Variables.Moonbeams, 122, 1120);
		objGame.Do("wait 5.8");
		Assert.True(Camera.main.transform.eulerAngles.x < 1.5f);
		Assert.Contains(new[] { "Yellow", "Red", "Green", "Blue", "Orange" }, strColour => Shown(strColour + "Firework(Clone)"));
		Assert.False(Shown("EndGameCanvas"));
		objGame.Do("wait 0.2");
		Assert.True(Shown("EndGameCanvas"));
		objGame.Do("wait 5.7");
		// 100 saved, 21 for reaching wave 201, and the 1000 counted up.
		Assert.Equal(121 + 1000, objGame.Variables.Moonbeams);
		objGame.Do("wait 39.1");
		Assert.Equal(3, Application.loadedLevel);
		objGame.Do("wait 0.2");
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(121 + 1000, PlayerPrefs.GetInt("Moonbeams"));
		Assert.Equal(121 + 1000, objGame.Variables.Moonbeams);
	}
}
