using UnityEngine;
using UnityEngine.Advertisements;
using System.Collections;

// On the UnityAdvertisements object: an ad watched to the end pays for a continue.
public class BUnityAds : MonoBehaviour
{
	// Seconds before the next ad can be watched.
	public int WatchAdCooldownLength = 300;

	void Start()
	{
		StartCoroutine(CountDownCooldown());
	}

	void OnLevelWasLoaded(int intLevel)
	{
		CGameManager.Instance.Variables.HaltAdCooldown = false;
	}

	public void WatchAd()
	{
		Advertisement.Show(null, new ShowOptions { resultCallback = AdFinished });
	}

	// Resumes the wave as a paid continue does.
	void AdFinished(ShowResult objResult)
	{
		if (objResult == ShowResult.Finished)
		{
			CGameManager.Instance.Variables.WatchAdCooldown = WatchAdCooldownLength;
			Application.LoadLevel("Level");
		}
	}

	// One second off per second, held while the shop is open, never below 0.
	IEnumerator CountDownCooldown()
	{
		while (true)
		{
			yield return new WaitForSeconds(1);

			if (!CGameManager.Instance.Variables.HaltAdCooldown && CGameManager.Instance.Variables.WatchAdCooldown > 0)
				CGameManager.Instance.Variables.WatchAdCooldown--;
		}
	}
}
