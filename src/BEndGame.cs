/*
 * Plays the closing cutscene once BEnemySpawner2 enables it. Start hides the HUD, stops the
 * tutorial and spawner scripts and plays the ending clip. Update counts moonbeams up by one per
 * frame until the total is 1000 above its starting value. It also sinks the scenery until the
 * water reaches its floor, and that moment starts the fireworks and the end message once. A
 * coroutine started in Start banks the 1000 through the shop after 56 seconds and then loads the
 * title scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class BEndGame : MonoBehaviour
{
	public Transform Water;
	public Transform WaterFog;
	public Transform Ground;
	public Transform Player;
	public Transform BackWall;
	public Transform OutsideGround;
	public GameObject MainCanvas;
	public GameObject TutorialCanvas;
	public GameObject YellowFirework;
	public GameObject RedFirework;
	public GameObject GreenFirework;
	public GameObject BlueFirework;
	public GameObject OrangeFirework;
	public GameObject EndGameCanvas;
	public AudioClip EndGame;

	private int m_intMoonbeams;
	internal BUnibill ShopScript;

	// Use this for initialization
	void Start()
	{
		ShopScript = GameObject.Find("Unibill").GetComponent<BUnibill>();
		OutsideGround.gameObject.SetActive(true);
		Camera.main.farClipPlane = 175.0f;
		// Update stops counting at this value plus 1000.
		m_intMoonbeams = CGameManager.Instance.Variables.Moonbeams;

		// Start playing only certain sound effects
		Camera.main.GetComponent<AudioSource>().clip = EndGame;
		Camera.main.GetComponent<AudioSource>().Play();

		// Stop necessary scripts, cutscene is trigged
		GameObject.Find("Main").GetComponent<BTutorial>().enabled = false;
		GameObject.Find("Main").GetComponent<BEnemySpawner2>().enabled = false;

		// Turn off unecessary text and buttons
		CGameManager.Instance.Variables.ShowTutorial = false;
		StartCoroutine(BackToTitleScreen());

		GameObject.Find("Movement").GetComponent<Image>().color = new Color(1, 1, 1, 0);
		GameObject.Find("DirectionalButton").GetComponent<Image>().color = new Color(1, 1, 1, 0);
		GameObject.Find("Attack").GetComponent<Image>().color = new Color(1, 1, 1, 0);
		GameObject.Find("AttackSword").GetComponent<Image>().color = new Color(1, 1, 1, 0);
		GameObject.Find("Wave").GetComponent<Text>().color = new Color(1, 1, 1, 0);
		GameObject.Find("Pause").GetComponent<Image>().color = new Color(1, 1, 1, 0);
	}

	IEnumerator BackToTitleScreen()
	{
		yield return new WaitForSeconds(56);

		// Update has been adding up to 1000 to this total for display, so it is taken back off
		// before the shop grants the 1000 and they are not counted twice.
		CGameManager.Instance.Variables.Moonbeams -= 1000;
		ShopScript.RewardMoonbeams(1000);
		Everyplay.SetMetadata("highest_wave", 200);
		Application.LoadLevel("Title");
	}

	// Update is called once per frame
	void Update()
	{
		if (CGameManager.Instance.Variables.Moonbeams < m_intMoonbeams + 1000)
			CGameManager.Instance.Variables.Moonbeams++;

		// Until the water passes its floor it drops 30 units per second. The fog and outside
		// ground move down with it, and the back wall moves along -Z.
		if (Water.position.y > -150.4185f)
		{
			Camera.main.GetComponent<Animator>().SetTrigger("Roar");

			Water.Translate(-Vector3.up * 30 * Time.deltaTime);
			WaterFog.Translate(-Vector3.up * 30 * Time.deltaTime);
			BackWall.Translate(-Vector3.forward * 30 * Time.deltaTime);
			OutsideGround.Translate(-Vector3.up * 30 * Time.deltaTime);

		}
		else
		{
			// Unity's bool check on an object turns false once that object is destroyed, so this
			// block runs only once.
			if (BackWall)
			{
				StartCoroutine(Fireworks(3));
				StartCoroutine(Fireworks(4));
				StartCoroutine(Fireworks(5));
				StartCoroutine(Fireworks(6));
				StartCoroutine(Fireworks(7));
				StartCoroutine(EndGameMessage());

				Destroy(BackWall.gameObject);
			}

			if (Camera.main.transform.eulerAngles.x > 1.0f)
				Camera.main.transform.Rotate(Vector3.left * 10 * Time.deltaTime);
		}

	}

	IEnumerator Fireworks(float sngWaitTime)
	{
		yield return new WaitForSeconds(sngWaitTime);
		int intPositionX = Random.Range(-60, 60);
		int intPositionY = Random.Range(15, 60);
		// Integer Random.Range excludes the maximum, so X is -60..59, Y is 15..59 and the colour
		// is 1..5.
		int intFirework = Random.Range(1, 6);
		float sngWaitTimeForNextFirework = Random.Range(0.0f, 1.0f);
		Vector3 objSpawnPosition = new Vector3(intPositionX, intPositionY, 50);

		switch (intFirework)
		{
			case 1: Instantiate(YellowFirework, objSpawnPosition, Quaternion.identity); break;
			case 2: Instantiate(RedFirework, objSpawnPosition, Quaternion.identity); break;
			case 3: Instantiate(GreenFirework, objSpawnPosition, Quaternion.identity); break;
			case 4: Instantiate(BlueFirework, objSpawnPosition, Quaternion.identity); break;
			case 5: Instantiate(OrangeFirework, objSpawnPosition, Quaternion.identity); break;
		}

		// Each call schedules the next one 0 to 1 second later, so the five chains started in
		// Update keep firing until the scene changes.
		StartCoroutine(Fireworks(sngWaitTimeForNextFirework));
	}

	IEnumerator EndGameMessage()
	{
		yield return new WaitForSeconds(6);
		EndGameCanvas.SetActive(true);
	}
}
