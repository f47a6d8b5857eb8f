/*
 * Moves a projectile flat at height 1 along the King's facing, at a speed of 5 plus Difficulty.
 * Once a Player Chop or Stab deflects it, it follows the Player's facing instead. On contact it
 * knocks back and damages targets. It explodes and is destroyed on hitting a non-attacking Player
 * or the King, and it is also destroyed once it is over 25 units from the origin.
 */
using UnityEngine;

public class BChaosBall : MonoBehaviour 
{
	public GameObject ChaosExplosion;
	public GameObject King;
	public GameObject Player;
	/// <summary>
	/// Captured once in Start, so the ball keeps the King's facing at spawn even if the King turns
	/// afterwards.
	/// </summary>
	private Vector3 m_objKingForwardHitDirection;
	private Vector3 m_objPlayerForwardHitDirection;
	/// <summary>
	/// Set by a deflect; from then on LateUpdate steers the ball along the Player's facing.
	/// </summary>
	private bool m_blnPlayerForwardDirection;
	
	private void Start()
	{
		King = GameObject.Find("King(Clone)");
		Player = GameObject.Find ("Player");
		m_objKingForwardHitDirection = King.transform.forward;
	}
	
	private void LateUpdate() 
	{
		// Velocity is assigned each frame, not added, so speed stays fixed; with Difficulty 3 the
		// ball moves at 8 units per second.
		transform.position = new Vector3(transform.position.x, 1.0f, transform.position.z);
		
		if(!m_blnPlayerForwardDirection)
		{
			GetComponent<Rigidbody>().velocity = (5.0f + CGameManager.Instance.Variables.Difficulty) * m_objKingForwardHitDirection;
		}
		else
		{
			GetComponent<Rigidbody>().velocity = (5.0f + CGameManager.Instance.Variables.Difficulty) * m_objPlayerForwardHitDirection;
		}
		
		if(Vector3.Distance(transform.position, Vector3.zero) > 25.0f)
		{
			Destroy(gameObject);	
		}
	}
	
	private void OnCollisionEnter(Collision objCollision)
	{
		float fltMultiplyer = 5.0f + CGameManager.Instance.Variables.Difficulty;
		
		//------------------------ Player Damage ---------------------------
		if(objCollision.transform.tag == "Player")
		{
			// Example: Difficulty 3 and DefensePoints 4 give a knockback multiplier of 8 - 2 = 6.
			fltMultiplyer -= CGameManager.Instance.Variables.DefensePoints / 2.0f;
		}
		
		// Knockback
		if((objCollision.transform.tag == "Player" && !objCollision.transform.GetComponent<Animation>()["Chop"].enabled
		&& !objCollision.transform.GetComponent<Animation>()["Stab"].enabled)
		|| objCollision.transform.tag == "Enemy")
		{
			objCollision.transform.GetComponent<Animation>().Play("TakeDamage");
			objCollision.transform.GetComponent<Rigidbody>().AddForceAtPosition(rigidbody.velocity * fltMultiplyer, objCollision.transform.position, ForceMode.Impulse);
		}
		
		// Deflect
		if(objCollision.transform.tag == "Player")
		{
			if(objCollision.transform.GetComponent<Animation>()["Chop"].enabled
			|| objCollision.transform.GetComponent<Animation>()["Stab"].enabled)
			{
				// The next LateUpdate replaces this velocity, so the new direction really comes
				// from the flag and heading saved below.
				GetComponent<Rigidbody>().AddForce(objCollision.transform.forward * (5.0f + CGameManager.Instance.Variables.Difficulty), ForceMode.Impulse);
				m_blnPlayerForwardDirection = true;
				m_objPlayerForwardHitDirection = Player.transform.forward;
			}
		}
		
		//------------------------- Enemy Damage ----------------------------
		if(objCollision.transform.tag == "Enemy")
		{
			// Enemy damage scales with Difficulty only, at 5 per level, and DefensePoints play no
			// part in it.
			objCollision.transform.GetComponent<BEnemy>().HealthPoints -= 5.0f * CGameManager.Instance.Variables.Difficulty;
			
			// Death
			if(objCollision.transform.GetComponent<BEnemy>().HealthPoints <= 0.0f)
			{
				objCollision.transform.GetComponent<Animation>().Play("Die");
				objCollision.transform.GetComponent<CapsuleCollider>().enabled = false;
				objCollision.transform.GetComponent<Rigidbody>().useGravity = false;
			}
		}
		
		// Explode
		if(((objCollision.transform.tag == "Player" && !objCollision.transform.GetComponent<Animation>()["Chop"].enabled
		&& !objCollision.transform.GetComponent<Animation>()["Stab"].enabled) || objCollision.transform.name == "King(Clone)"))
		{
			Instantiate(ChaosExplosion, transform.position, Quaternion.identity);
			if(objCollision.transform.name == "King(Clone)")
			{
				objCollision.transform.GetComponent<BEnemy>().RoarCooldown = false;
			}
			Destroy(gameObject);
		}
	}
}
