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
		SetMoonbeamBalance(GetMoonbeamBalance() + intAmount);
	}

	// Callers check the balance first.
	public void DebitMoonbeams(int intAmount)
	{
		SetMoonbeamBalance(GetMoonbeamBalance() - intAmount);
	}

	// Kept, and shown at once through Variables.Moonbeams (BEndGame takes its count-up back before the reward).
	void SetMoonbeamBalance(int intBalance)
	{
		PlayerPrefs.SetInt("Moonbeams", intBalance);
		CGameManager.Instance.Variables.Moonbeams = intBalance;
	}
}
