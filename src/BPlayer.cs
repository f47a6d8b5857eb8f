/*
 * Runs the player character: keyboard and mouse input on desktop and touch zones on mobile drive
 * running and the two attack animations. Collision handling reads those same animations to decide
 * whether the player hits an enemy or is hurt, so animation state is shared between input and
 * combat. Stats from CGameManager (agility, strength, defense) scale speed, damage and knockback.
 * Falling off the level either respawns the player or starts the death coroutine, which reports a
 * score and opens the continue screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

internal sealed class BPlayer : MonoBehaviour {

	public RectTransform DirectionalButton;
	/// <summary>
	/// Screen position of the on-screen stick, captured in Start. Mobile movement clamps the stick
	/// around it and snaps it back here.
	/// </summary>
	private Vector3 m_objDirectionButtonInitialPosition;
	
	public GameObject PowerAttackReady;
	
	public GameObject HitParticles;

	public AudioClip PlayerDeath;

	/// <summary>
	/// Seconds the attack input has been held. At 0.25 or more the ready indicator appears. On
	/// release, a hold under 0.33 gives Stab and any longer hold gives Chop. It resets to 0
	/// whenever the input is not held.
	/// </summary>
	private float m_sngHeldAttackTime;
	/// <summary>
	/// Indicator instance, null when none exists, so that only one is spawned per hold.
	/// </summary>
	private GameObject m_objPowerAttackReady;

	/// <summary>
	/// Set when a fall death begins, so the death sound and the Restart coroutine fire only once.
	/// </summary>
	private bool m_blnDead = false;
	
	private void Start() {
		Debug.Log (Camera.main.aspect);
		//ADJUST FOV FOR 4:3 ASPECT RATIO
		if (Camera.main.aspect < 1.4f) {
			// 4:3 screens have an aspect near 1.33, under the 1.4 threshold, so they get a wider
			// view. 16:9 (1.78) keeps the scene's FOV.
			Camera.main.fieldOfView = 70;
		}
		m_objDirectionButtonInitialPosition = DirectionalButton.position;
		
		//REMOVE PLAYER LIGHT IF OPTIONS DEMANDS IT
		if (!CGameManager.Instance.Variables.ShowPlayerLight) {
			Destroy(GameObject.Find("AttackRangeIndicator"));
		}

		// Volumes are stored on a 0 to 100 scale, so 80 becomes 0.8. The second AudioSource on the
		// main camera is the sound effects source that BSoundFX also plays through.
		Camera.main.GetComponent<AudioSource> ().volume = CGameManager.Instance.Variables.MusicVolume * 0.01f;
		Camera.main.GetComponents<AudioSource> () [1].volume = CGameManager.Instance.Variables.SoundVolume * 0.01f;
	}
	
	private void Update() {

		//Limit Max Velocity
		if(GetComponent<Rigidbody>().velocity.magnitude > 20) {
			// Speed above 20 is rescaled to 20 minus DefensePoints. For example, a speed of 25
			// with Defense 4 becomes 16.
			GetComponent<Rigidbody>().velocity = GetComponent<Rigidbody>().velocity.normalized*(20-CGameManager.Instance.Variables.DefensePoints);
		}
		if (Application.isMobilePlatform) {
			HandleMobileAttack();
			
			// On mobile, steering is skipped while Stab or Chop plays, so the player cannot turn
			// mid-attack.
			if(!GetComponent<Animation>()["Stab"].enabled && !GetComponent<Animation>()["Chop"].enabled) {
				HandleMobileMovement ();
			}
		}
		else {
			HandleAttack();
			HandleMovement ();
		}

		if (GetComponent<Animation> ()["Stab"].enabled ||
		    GetComponent<Animation> ()["Chop"].enabled) {
			// Small backward push each frame during an attack.
			GetComponent<Rigidbody> ().AddForce (-transform.forward * 0.1f);
		}
		
		#region LIFT PLAYER UP WHEN ATTACKING
		// In the hit window (Stab past 0.2 s, Chop past 0.66 s) the collider centre moves 1.75
		// forward on z. These thresholds match HandleCollision's damage checks, so change them
		// together.
		if ((GetComponent<Animation> ()["Stab"].enabled && GetComponent<Animation> ()["Stab"].time > 0.2f)
			|| (GetComponent<Animation> ()["Chop"].enabled && GetComponent<Animation> ()["Chop"].time > 0.66f)) {
			transform.GetComponent<CapsuleCollider> ().center = new Vector3 (transform.GetComponent<CapsuleCollider> ().center.x, transform.GetComponent<CapsuleCollider> ().center.y, 1.75f);
		}
		else {
			transform.GetComponent<CapsuleCollider> ().center = new Vector3 (transform.GetComponent<CapsuleCollider> ().center.x, transform.GetComponent<CapsuleCollider> ().center.y, 0f);
		}
		#endregion

		//Check if player falls off cliff.
		if (!m_blnDead) {
			if (transform.position.y < -2f) {

				// A fall only counts as death outside the tutorial and end game and after wave 1.
				// Otherwise the player is put back at (0, 1, 0).
				if (!CGameManager.Instance.Variables.ShowTutorial && !CGameManager.Instance.Variables.EndGame && CGameManager.Instance.Variables.Wave > 1) {
					CGameManager.Instance.Variables.WavesCompletedWithoutDying = 0;
				
					Camera.main.GetComponent<AudioSource> ().Stop ();
					Camera.main.GetComponent<AudioSource> ().PlayOneShot (this.PlayerDeath);

					// m_blnDead is set after starting the coroutine, which stops later frames
					// below -2 from restarting it.
					StartCoroutine (Restart ());	

					m_blnDead = true;
				}
				else {
					transform.position = new Vector3(0f, 1f, 0f);
				}
			}
		}
	}
	
	//When player dies, record score and show continue screen.
	IEnumerator Restart() {
		GameObject.Find ("Main").GetComponent<BSoundFX> ().PlaySoundFX (GameObject.Find ("Main").GetComponent<BSoundFX> ().PlayerDeath);

		// Each difficulty step is worth 40 waves. For example, Difficulty 3 at wave 12 scores
		// 2*40+12 = 92.
		CGameManager.Instance.Variables.Score = ((CGameManager.Instance.Variables.Difficulty - 1) * 40) + CGameManager.Instance.Variables.Wave;
		
		//Record Score
		if (GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated ()) {
			((GooglePlayGames.PlayGamesPlatform)Social.Active).ReportScore (CGameManager.Instance.Variables.Score,
			                                                        "YOUR_LEADERBOARD_ID",
			                                                        (bool blnSuccess) => {
				LeaderboardCallback(blnSuccess);
			});
		}

		// Short wait before the continue canvas on Main is shown.
		yield return new WaitForSeconds(0.1f);
		GameObject.Find ("Main").GetComponent<BContinue> ().ContinueCanvas.SetActive (true);
	}

	//Handle Leaderboard Callbacks
	void LeaderboardCallback(bool blnSuccess) {
		Debug.Log ("Leaderboard: " + blnSuccess);
	}

	//Handle Player Movement
	private void HandleMovement() {
		//Create Direction According to Keyboard Input
		float horizontal = Input.GetAxisRaw("Horizontal") * Time.deltaTime;
		float vertical = Input.GetAxisRaw("Vertical") * Time.deltaTime;
		
		// The deltaTime scaling only sets the heading. A zero vector is excluded because
		// LookRotation needs a non-zero direction.
		Vector3 direction = new Vector3(horizontal, 0, vertical);
		
		//Check for Movement Input
		if(direction != Vector3.zero) {
			//Play Running Animation, Rotate Player and Move!
			if(CanAttack ()) {
				GetComponent<Animation>().Play ("Run");
				transform.rotation = Quaternion.LookRotation(direction);
				// Speed is 5 plus half the agility. Agility 4 gives 7 units per second.
				transform.position += transform.forward * Time.deltaTime * (5+((float)CGameManager.Instance.Variables.AgilityPoints/2));
			}
		}
		else {
			if(CanAttack ()) {
				GetComponent<Animation>().Play ("Idle");
			}
		}
	}

	//Handle Mobile Movement
	private void HandleMobileMovement() {
		Touch[] objTouches = Input.touches;
		foreach(Touch objTouch in objTouches) {
			// The lower half, left third of the screen is the movement stick zone.
			if(objTouch.position.y < Screen.height/2) {
				if(objTouch.position.x < Screen.width/3) {
					GetComponent<Animation>().Play ("Run");

					// The stick graphic follows the touch but stays within 10 pixels of its start
					// on each axis.
					float sngNewPositionX = Mathf.Clamp(objTouch.position.x, m_objDirectionButtonInitialPosition.x-10, m_objDirectionButtonInitialPosition.x+10);
					float sngNewPositionY = Mathf.Clamp(objTouch.position.y, m_objDirectionButtonInitialPosition.y-10, m_objDirectionButtonInitialPosition.y+10);
					DirectionalButton.transform.position = new Vector3(sngNewPositionX, sngNewPositionY, 0);

					Vector2 objMovementPosition = GameObject.Find ("Movement").GetComponent<RectTransform> ().transform.position;
					// Heading runs from the Movement element's screen position to the touch.
					// Screen y maps to world z.
					Vector2 diff = objTouch.position - objMovementPosition;
					transform.rotation = Quaternion.LookRotation(new Vector3(diff.x, 0, diff.y));
					transform.position += transform.forward * Time.deltaTime * (5+((float)CGameManager.Instance.Variables.AgilityPoints/2));
					// Only the first touch in the stick zone steers each frame.
					break;
				}
			}

			if(Input.mousePosition.y < Screen.height/2) {
				if(Input.mousePosition.x > (Screen.width - Screen.width/3)) {
					if(CanAttack ()) {
						GetComponent<Animation>().Play ("Idle");
						DirectionalButton.GetComponent<RectTransform>().position = m_objDirectionButtonInitialPosition;
					}
				}
			}
		}
		
		// With no touches at all, the player idles and the stick recentres, unless an attack or
		// damage animation is playing.
		if (Input.touchCount == 0) {
			if(CanAttack ()) {
				GetComponent<Animation>().Play ("Idle");
				DirectionalButton.GetComponent<RectTransform>().position = m_objDirectionButtonInitialPosition;
			}
		}
	}

	//Handle Player Attack
	private void HandleAttack() {
		// On desktop the attack zone is the same lower-right third, tested with the mouse
		// position.
		if(Input.mousePosition.y < Screen.height/2) {
			if(Input.mousePosition.x > (Screen.width - Screen.width/3)) {
				if(Input.GetMouseButton (0)) {
					//SET ATTACK HOLD DELAY
					m_sngHeldAttackTime += Time.deltaTime;
				}
				
				if(m_objPowerAttackReady == null && m_sngHeldAttackTime >= 0.25f) {
					//POWER ATTACK READY INDICATOR
					m_objPowerAttackReady = (GameObject)Instantiate(PowerAttackReady);
					m_objPowerAttackReady.transform.parent = transform;
					m_objPowerAttackReady.transform.localPosition = new Vector3(0, 0.01f, 0);
				}

				if(Input.GetMouseButtonUp (0)) {
					//ATTACK
					if(CanAttack ()) {
						// For example, a 0.2 s hold stabs and a 0.5 s hold chops. A hold between
						// 0.25 and 0.33 shows the indicator but still stabs.
						if(m_sngHeldAttackTime < 0.33f) {
							GetComponent<Animation>().Play ("Stab");
						}
						else {
							GetComponent<Animation>().Play ("Chop");
						}
					}
				}
				
				// Any frame without the button held ends the hold, resetting the timer and
				// removing the indicator.
				if(!Input.GetMouseButton (0)) {
					//RESET HOLD DELAY
					m_sngHeldAttackTime = 0;
					//POWER ATTACK READY INDICATOR DESTROY
					Destroy (m_objPowerAttackReady);
				}
			}
		}
	}

	/// <summary>
	/// Returns true when any current touch lies in the lower-right attack zone. HandleMobileAttack
	/// uses it to reset the hold once that zone is empty.
	/// </summary>
	private bool MobileAttackInputReceived() {
		Touch[] objTouches = Input.touches;
		bool blnMobileAttackInput = false;
		
		foreach(Touch objTouch in objTouches) {
			if(objTouch.position.y < Screen.height/2) {
				if(objTouch.position.x > (Screen.width - Screen.width/3)) {
					blnMobileAttackInput = true;
					break;
				}
			}
		}
		
		return blnMobileAttackInput;
	}

	//Handle Mobile Player Attack (Touch Input)
	private void HandleMobileAttack() {
		Touch[] objTouches = Input.touches;
		
		foreach(Touch objTouch in objTouches) {
			if(objTouch.position.y < Screen.height/2) {
				if(objTouch.position.x > (Screen.width - Screen.width/3)) {
					// Hold time grows on every frame the touch is still down, whether it is moving
					// or stationary.
					if(objTouch.phase != TouchPhase.Ended && objTouch.phase != TouchPhase.Canceled) {
						//SET ATTACK HOLD DELAY
						m_sngHeldAttackTime += Time.deltaTime;
					}
				
					if(m_objPowerAttackReady == null && m_sngHeldAttackTime >= 0.25f) {
						//POWER ATTACK READY INDICATOR
						m_objPowerAttackReady = (GameObject)Instantiate(PowerAttackReady);
						m_objPowerAttackReady.transform.parent = transform;
						m_objPowerAttackReady.transform.localPosition = new Vector3(0, 0.01f, 0);
					}

					// The attack fires on the frame the touch ends, using the hold time gathered
					// so far.
					if(objTouch.phase == TouchPhase.Ended && CanAttack ()) {
						//ATTACK
						if(m_sngHeldAttackTime < 0.33f) {
							GetComponent<Animation>().Play ("Stab");
						}
						else {
							GetComponent<Animation>().Play ("Chop");
						}
					}
				
					if(objTouch.phase == TouchPhase.Ended) {
						//RESET HOLD DELAY
						m_sngHeldAttackTime = 0;
						//POWER ATTACK READY INDICATOR DESTROY
						Destroy (m_objPowerAttackReady);
					}
					
					// Only the first touch found in the attack zone is processed per frame.
					break;
				}
			}
		}
		
		// When no touch is in the zone, for example after a cancelled touch, which never reaches
		// the Ended reset, the hold is cleared here.
		if(!MobileAttackInputReceived ()) {
			//RESET HOLD DELAY
			m_sngHeldAttackTime = 0;
			//POWER ATTACK READY INDICATOR DESTROY
			Destroy (m_objPowerAttackReady);
		}
	}

	//Determine if Player Can Attack
	private bool CanAttack() {
		// False while Stab, Chop or TakeDamage plays. This gates new attacks and the switch to Run
		// or Idle.
		bool blnCanAttack = false;
		
		if(!GetComponent<Animation>()["Stab"].enabled && 
		   !GetComponent<Animation>()["Chop"].enabled &&
		   !GetComponent<Animation>()["TakeDamage"].enabled) {
			blnCanAttack = true;
		}
		
		return blnCanAttack;
	}

	//Handle Collision with Enemies
	private void OnCollisionEnter(Collision objCollision) {
		HandleCollision (objCollision);
	}

	//Check if Enemy Taken Damage
	private void HandleCollision(Collision objCollision) {
		// Only objects tagged Enemy whose names lack "King" are handled. Kings cause neither
		// damage nor knockback here.
		if(objCollision.transform.tag == "Enemy" && objCollision.transform.name.IndexOf("King") == -1) {
			//Calculate Damage Inflicted by Player
			if(GetComponent<Animation>()["Stab"].enabled && GetComponent<Animation>()["Stab"].time > 0.2f) {
				// Read as: (Warrior not charging and not attacking) or not a Warrior. A charging
				// or attacking Warrior shrugs off stabs.
				if(objCollision.transform.name.IndexOf("Warrior") >= 0 && 
				   !objCollision.transform.GetComponent<Animation>()["Charge"].enabled && 
				   !objCollision.transform.GetComponent<Animation>()["Attack"].enabled || objCollision.transform.name.IndexOf("Warrior") == -1) {
					// Stab damage is 1 plus half the strength. Strength 3 gives 2.5.
					objCollision.transform.GetComponent<BEnemy>().HealthPoints -= 1+((float)CGameManager.Instance.Variables.StrengthPoints/2);
				}
			}

			if(GetComponent<Animation>()["Chop"].enabled && GetComponent<Animation>()["Chop"].time > 0.66f) {
				// Chop deals triple stab damage, 7.5 at Strength 3, and ignores the Warrior check.
				objCollision.transform.GetComponent<BEnemy>().HealthPoints -= (1+((float)CGameManager.Instance.Variables.StrengthPoints/2))*3;
			}
			
			//PLAY HIT PARTICLES AND DEDUCT DAMAGE IF ATTACKING
			if((GetComponent<Animation>()["Stab"].enabled && GetComponent<Animation>()["Stab"].time > 0.2f) ||
			   (GetComponent<Animation>()["Chop"].enabled && GetComponent<Animation>()["Chop"].time > 0.66f)) {				
				//PLAY HIT SOUNDFX
				GameObject.Find ("Main").GetComponent<BSoundFX> ().PlaySoundFX (GameObject.Find ("Main").GetComponent<BSoundFX> ().EnemyHit);

				//HIT EFFECT
				Instantiate (HitParticles, objCollision.transform.position, Quaternion.identity);
				
				//CHECK IF ENEMY DIES OR TAKES DAMAGE
				if(objCollision.transform.GetComponent<BEnemy>().HealthPoints > 0) {
					// Survivors get an impulse of 5 along the player's forward and play
					// TakeDamage.
					objCollision.transform.GetComponent<Rigidbody>().AddForceAtPosition (transform.forward*5, objCollision.transform.position, ForceMode.Impulse);
					objCollision.transform.GetComponent<Animation>().Play ("TakeDamage");
				}
				else {		
					objCollision.transform.GetComponent<Rigidbody>().AddForceAtPosition(transform.forward*5, objCollision.transform.position, ForceMode.Impulse);
					objCollision.transform.GetComponent<Animation>().Play ("Die");
					objCollision.transform.GetComponent<Rigidbody>().velocity = -transform.forward;
					// A dying enemy loses its collider and gravity and drifts backward relative to
					// the player.
					objCollision.transform.GetComponent<CapsuleCollider>().enabled = false;
					objCollision.transform.GetComponent<Rigidbody>().useGravity = false;
				}
			}
			else {
				// Contact outside a hit window hurts the player. The impulse is the enemy's
				// velocity times (5 - Defense*0.25), so Defense 4 gives a factor of 4. This needs
				// the enemy to have a Rigidbody.
				GetComponent<Animation>().Play ("TakeDamage");
				GetComponent<Rigidbody>().AddForceAtPosition(objCollision.rigidbody.velocity*(5-(CGameManager.Instance.Variables.DefensePoints*.25f)),
				                                             objCollision.transform.position, ForceMode.Impulse);
			}
		}
	}
}
