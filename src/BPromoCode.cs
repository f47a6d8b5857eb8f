using UnityEngine;
using UnityEngine.UI;

public class BPromoCode : MonoBehaviour {
	public InputField PromoCode;

	internal BUnibill ShopScript;

	void Start() {
		if(PlayerPrefs.HasKey ("EnteredPromoCode") && PlayerPrefs.GetInt ("EnteredPromoCode")==1) {
			//PREVENT PROMO INPUT
			Destroy (PromoCode.gameObject);
		}
		else {
			ShopScript = GameObject.Find("Unibill").GetComponent<BUnibill>(); //SHOP SCRIPT
		}
	}

	public void PromoCode_OnValueChange(string strValue) {
		//CONVERT TO UPPERCASE
		PromoCode.text = PromoCode.text.ToUpper ();
	}

	public void PromoCode_EndEdit(string strValue) {
		//CHECK VALID PROMO CODE AND REWARD PLAYER
		if (PromoCode.text == "PROMO2015") {
			GameObject.Find ("Main").GetComponent<BSoundFX> ().PlaySoundFX (GameObject.Find ("Main").GetComponent<BSoundFX> ().MenuNavigation);
			
			ShopScript.RewardMoonbeams(200);
			CGameManager.Instance.Variables.Moonbeams = ShopScript.GetMoonbeamBalance();
			PlayerPrefs.SetInt("EnteredPromoCode", 1);
			
			//CLEAR TEXTBOX
			PromoCode.text = string.Empty;
			
			//DESTROY INPUT FIELD AFTER SUCCESSFUL PROMO CODE ENTRY
			Destroy(PromoCode.gameObject);
		}
	}
}
