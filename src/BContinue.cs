/*
 * Runs the continue screen shown after the player dies. A slider counts down five seconds, after
 * which the run ends and the title loads, unless the player watches an ad or pays moonbeams to
 * reload the level. The moonbeam price rises by one with each continue used in the run, and
 * opening the shop pauses the countdown.
 */
using UnityEngine;
using UnityEngine.UI;

public class BContinue : MonoBehaviour
{
    public GameObject ShopCanvas;
    public GameObject ContinueCanvas;

    public Slider ContinueSlider;
    public Button WatchAdButton;
    public Button PayMoonbeamsButton;
    public Text MoonbeamCost;

    internal BUnibill ShopScript;

    void Start()
    {
        ShopScript = GameObject.Find("Unibill").GetComponent<BUnibill>();
    }

    void OnEnable()
    {
        // Each time this screen opens, the streak of waves cleared without dying goes back to
        // zero.
        CGameManager.Instance.Variables.WavesCompletedWithoutDying = 0;

        ContinueSlider.value = 1f;

        // The label shows the price PayMoonbeams charges: 1 for the first continue, 2 for the
        // second, and so on.
        MoonbeamCost.text = "PAY MOONBEAMS\n" + (1 + CGameManager.Instance.Variables.ContinuesUsed);
    }

    void Update()
    {
        if (ContinueCanvas.activeSelf == true)
        {
            // Watch Ad
            WatchAdButton.interactable = UnityEngine.Advertisements.Advertisement.isReady();

            if (CGameManager.Instance.Variables.WatchAdCooldown == 0)
            {
                WatchAdButton.GetComponentInChildren<Text>().text = "WATCH AD";
            }
            else
            {
                // A running cooldown overrides the ad-ready state, and the label shows the
                // remaining count.
                WatchAdButton.interactable = false;
                WatchAdButton.GetComponentInChildren<Text>().text = "WATCH AD\n" + CGameManager.Instance.Variables.WatchAdCooldown;
            }

            // Continue Slider
            if (ContinueCanvas.activeSelf == true && UnityEngine.Advertisements.Advertisement.isShowing == false && ShopCanvas.activeSelf == false)
            {
                // Drains a full slider in five seconds; the drain stops while an ad plays or the
                // shop is open.
                ContinueSlider.value -= Time.deltaTime / 5f;

                if (ContinueSlider.value == 0)
                {
                    // Folds difficulty into one number at 40 waves per level, e.g. Difficulty 3 at
                    // wave 12 gives 2 × 40 + 12 = 92.
                    int intHighestWave = ((CGameManager.Instance.Variables.Difficulty - 1) * 40) + CGameManager.Instance.Variables.Wave;
                    Everyplay.SetMetadata("highest_wave", intHighestWave);

                    CGameManager.Instance.Variables.Wave = 1;
                    CGameManager.Instance.Variables.ContinuesUsed = 0;
                    Application.LoadLevel("Title");
                }
            }
        }
    }

    public void WatchAd()
    {
        GameObject.Find("Main").GetComponent<BSoundFX>().PlaySoundFX(GameObject.Find("Main").GetComponent<BSoundFX>().MenuNavigation);
        GameObject.Find("UnityAdvertisements").GetComponent<BUnityAds>().WatchAd();
    }

    public void PayMoonbeams()
    {
        // Must match the price shown in OnEnable.
        int intContinueCost = 1 + CGameManager.Instance.Variables.ContinuesUsed;

        if (ShopScript.GetMoonbeamBalance() >= intContinueCost)
        {
            GameObject.Find("Main").GetComponent<BSoundFX>().PlaySoundFX(GameObject.Find("Main").GetComponent<BSoundFX>().MenuNavigation);

            ShopScript.DebitMoonbeams(intContinueCost);

            // Copies the shop balance into the game variables after the debit so both agree.
            CGameManager.Instance.Variables.Moonbeams = ShopScript.GetMoonbeamBalance();
            CGameManager.Instance.Variables.ContinuesUsed++;
            Application.LoadLevel("Level");
        }
        else
        {
            // With too few moonbeams, this opens the shop instead, which also halts the countdown
            // in Update.
            CGameManager.Instance.Variables.HaltAdCooldown = true;

            ShopCanvas.SetActive(true);
        }
    }
}
