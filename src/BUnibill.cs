using UnityEngine;

// The shop's script: keeps the moonbeam balance in PlayerPrefs.
public class BUnibill : MonoBehaviour
{
	void Start()
	{
		CGameManager.Instance.Variables.Moonbeams = GetMoonbeamBalance();
	}

	public int GetMoonbeamBalance()
	{
		return PlayerPrefs.GetInt("Moonbeams");
	}

	public void RewardMoonbeams(int intAmount)
	{
		PlayerPrefs.SetInt("Moonbeams", GetMoonbeamBalance() + intAmount);
	}

	// Callers check the balance first.
	public void DebitMoonbeams(int intAmount)
	{
		PlayerPrefs.SetInt("Moonbeams", GetMoonbeamBalance() - intAmount);
	}
}
