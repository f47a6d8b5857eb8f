using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TitleTests
{
	static AudioSource Sounds { get { return Camera.main.GetComponents<AudioSource>()[1]; } }
	static AudioClip MenuSound { get { return CGame.Get<BSoundFX>("Main").MenuNavigation; } }

	// The saved highest wave sets the difficulty and the skeleton's colour; Escape quits.
	[Fact]
	public void TitleTintsTheSkeletonByTheSavedHighestWaveAndEscapeQuits()
	{
		using CGame objGame = new CGame(false, "HighestWaveCompleted=50");
		objGame.Do("wait 2.1");
		Assert.Equal(2, objGame.Variables.Difficulty);
		Assert.Equal((Color)new Color32(255, 0, 0, 192), CGame.Get<Renderer>("Skeleton_body").material.color);
		Assert.False(objGame.Do("key Escape"));
	}

	// The difficulty is 1 + highest / 40, held to 1–5.
	[Theory]
	[InlineData(0, 1)]
	[InlineData(85, 3)]
	[InlineData(400, 5)]
	public void TitleDifficultyFollowsTheHighestWaveWithinOneToFive(int intHighest, int intDifficulty)
	{
		using CGame objGame = new CGame(false, "HighestWaveCompleted=" + intHighest);
		objGame.Do("wait 2.1");
		Assert.Equal(intDifficulty, objGame.Variables.Difficulty);
	}

	// Replays opens the video service, Play loads the level with a menu sound, Quit quits.
	[Fact]
	public void TitleButtonsOpenReplaysStartTheLevelAndQuit()
	{
		using CGame objGame = new CGame();
		objGame.Do("wait 2.1", "click Replays");
		Assert.Contains("Everyplay: Show", objGame.Output.ToString());
		AudioSource objSounds = Sounds;
		AudioClip objClip = MenuSound;
		int intPlayed = objSounds.PlayedClips.Count;
		objGame.Do("click Play");
		Assert.Equal(3, Application.loadedLevel);
		Assert.Equal(intPlayed + 1, objSounds.PlayedClips.Count);
		Assert.Same(objClip, objSounds.PlayedClips.Last());
		objGame.Restart();
		Assert.False(objGame.Do("wait 2.1", "click Quit"));
	}

	// The options change the variables and volumes at once, Close saves and applies them, a later start reads them.
	[Fact]
	public void OptionsChangeAtOnceAndAreSavedForALaterStart()
	{
		using CGame objGame = new CGame();
		objGame.Do("wait 2.1", "click Options", "slide Music 4", "slide Sound 7");
		Assert.NotNull(GameObject.Find("OptionsCanvas"));
		Assert.Equal(40, objGame.Variables.MusicVolume);
		Assert.Equal(70, objGame.Variables.SoundVolume);
		Assert.Equal(0.4f, Camera.main.GetComponents<AudioSource>()[0].volume, 3);
		Assert.Equal(0.7f, Sounds.volume, 3);
		objGame.Do("toggle Tutorial", "slide Quality 1");
		Toggle objLight = CGame.Get<Toggle>("PlayerLight");
		Assert.False(objGame.Variables.ShowTutorial);
		Assert.False(objLight.isOn || objLight.interactable || objGame.Variables.ShowPlayerLight);
		objGame.Do("click Close");
		Assert.Null(GameObject.Find("OptionsCanvas"));
		Assert.Equal(1, QualitySettings.GetQualityLevel());
		Assert.Equal(new[] { 0, 0, 40, 70, 1 }, new[] { "ShowTutorial", "ShowPlayerLight", "MusicVolume", "SoundVolume", "QualityLevel" }.Select(strKey => PlayerPrefs.HasKey(strKey) ? PlayerPrefs.GetInt(strKey) : -1));
		objGame.Restart();
		objGame.Do("wait 2.1");
		CVariables objVariables = objGame.Variables;
		Assert.Equal((false, false, 40, 70, 1), (objVariables.ShowTutorial, objVariables.ShowPlayerLight, objVariables.MusicVolume, objVariables.SoundVolume, objVariables.QualityLevel));
		Assert.Equal(1, QualitySettings.GetQualityLevel());
	}

	// A quality just under 3 locks the player light off; 3 turns it on and unlocks it.
	[Fact]
	public void QualityThreeUnlocksThePlayerLightThatTwoLocked()
	{
		using CGame objGame = new CGame();
		objGame.Do("wait 2.1", "click Options", "slide Quality 2");
		Toggle objLight = CGame.Get<Toggle>("PlayerLight");
		Assert.False(objLight.isOn || objLight.interactable);
		objGame.Do("slide Quality 3");
		Assert.True(objLight.isOn && objLight.interactable && objGame.Variables.ShowPlayerLight);
	}

	// PROMO2015, typed in lower case, credits 200 moonbeams once and the field goes for good.
	[Fact]
	public void PromoCodeCreditsTwoHundredMoonbeamsOnce()
	{
		using CGame objGame = new CGame(false, "Moonbeams=5");
		objGame.Do("wait 2.1");
		InputField objField = CGame.Get<InputField>("PromoCode");
		objGame.Do("type PromoCode promo2015");
		Assert.Equal(205, objGame.Variables.Moonbeams);
		Assert.Equal("", objField.text);
		Assert.Null(GameObject.Find("PromoCode"));
		objGame.Restart();
		objGame.Do("wait 2.1");
		Assert.Null(GameObject.Find("PromoCode"));
		Assert.Equal(205, objGame.Variables.Moonbeams);
	}

	// Another code is upper-cased but credits nothing and the field stays.
	[Fact]
	public void WrongPromoCodeCreditsNothing()
	{
		using CGame objGame = new CGame(false, "Moonbeams=5");
		objGame.Do("wait 2.1", "type PromoCode promo2016");
		Assert.Equal("PROMO2016", CGame.Get<InputField>("PromoCode").text);
		Assert.Equal(5, objGame.Variables.Moonbeams);
		Assert.Equal(5, PlayerPrefs.GetInt("Moonbeams"));
	}

	// Achievements and Leaderboard open the game service's screens, each with a menu sound.
	[Fact]
	public void ServiceButtonsOpenAchievementsAndLeaderboardWithASound()
	{
		using CGame objGame = new CGame();
		objGame.Do("wait 2.1");
		int intPlayed = Sounds.PlayedClips.Count;
		objGame.Do("click Achievements", "click Leaderboard");
		Assert.Contains("GameServices: ShowAchievementsUI", objGame.Output.ToString());
		Assert.Contains("GameServices: ShowLeaderboardUI", objGame.Output.ToString());
		Assert.Equal(new[] { MenuSound, MenuSound }, Sounds.PlayedClips.Skip(intPlayed));
	}
}
