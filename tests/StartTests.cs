using UnityEngine;
using Xunit;

public class StartTests
{
	// The splash scenes move on after 1 s each and the kept services start.
	[Fact]
	public void SplashScenesReachTheTitleWithTheServicesStarted()
	{
		using CGame objGame = new CGame();
		objGame.Do("wait 0.9");
		Assert.Equal(0, Application.loadedLevel);
		objGame.Do("wait 0.2");
		Assert.Equal(1, Application.loadedLevel);
		objGame.Do("wait 1");
		Assert.Equal(2, Application.loadedLevel);
		Assert.True(GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated());
		Assert.True(objGame.Variables.EveryPlayRecordingReady);
		Assert.NotNull(GameObject.Find("Unibill"));
		Assert.NotNull(GameObject.Find("UnityAdvertisements"));
	}
}
