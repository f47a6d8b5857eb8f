/*
 * Acts as a projectile. On Start it faces the object named Player, is set to a fixed height, and
 * starts two coroutines. One enables its capsule collider after 0.2 s; the other destroys the bolt
 * whenever a half-second check finds it not visible. While its trigger overlaps a Player- or
 * Enemy-tagged collider, every physics step plays the hit animation and pushes that body. Enemies
 * also lose one health point per step and die at zero.
 */
using UnityEngine;
using System.Collections;

public class BLightningBolt : MonoBehaviour 
{
    public GameObject Mage;
    public GameObject Player;
    private Vector3 InitialForward;
	// Use this for initialization
	void Start ()
    {
        Player = GameObject.Find("Player");
        transform.LookAt(Player.transform.position);
        // Keeps only the yaw that LookAt found, with pitch forced to 180 and roll to 0.
        transform.eulerAngles = new Vector3(180, transform.eulerAngles.y, 0);
        transform.position = new Vector3(transform.position.x, 0.75f, transform.position.z);
        StartCoroutine(DestroyIfOffScreen());
        InitialForward = Mage.transform.forward;
        StartCoroutine(EnableCollider());
	}

    IEnumerator EnableCollider()
    {
        // Until this runs, the bolt cannot trigger any hits.
        yield return new WaitForSeconds(0.2f);
        GetComponent<CapsuleCollider>().enabled = true;
    }
	
	// Update is called once per frame
	void Update ()
    {

	}

    IEnumerator DestroyIfOffScreen()
    {
        yield return new WaitForSeconds(0.5f);
 
        if (!renderer.isVisible) 
        {
            Destroy(gameObject);
        }

        // The coroutine restarts itself instead of looping, so the check repeats every 0.5 s while
        // the object exists.
        StartCoroutine(DestroyIfOffScreen());
    }

    void OnTriggerStay(Collider objCollision)
    {
        HandleCollision(objCollision);
    }

    void HandleCollision(Collider objCollision)
    {
        //Player collision
        if (objCollision.transform.tag == "Player" || objCollision.transform.tag == "Enemy")
        {
            // Example: with Difficulty 1 and DefensePoints 2, the force is 0.33 + 1 - 0.4 = 0.93.
            float pushforce = 0.33f + CGameManager.Instance.Variables.Difficulty - CGameManager.Instance.Variables.DefensePoints * 0.2f;
            // Only negative values are replaced; a result of exactly 0 stays 0.
            if (pushforce < 0)
            {
               pushforce = 0.1f;
            }
            objCollision.transform.GetComponent<Animation>().Play("TakeDamage");
            objCollision.transform.GetComponent<Rigidbody>().AddForceAtPosition(-transform.forward * pushforce, objCollision.transform.position, ForceMode.Impulse);
        }

        //Enemy Collision
        if (objCollision.transform.tag == "Enemy")
        {
            // OnTriggerStay fires every physics step during overlap, so the enemy loses a point
            // each step.
            objCollision.transform.GetComponent<BEnemy>().HealthPoints--;

            if (objCollision.transform.GetComponent<BEnemy>().HealthPoints <= 0)
            {
                objCollision.transform.GetComponent<Animation>().Play("Die");
                objCollision.transform.GetComponent<CapsuleCollider>().enabled = false;
                objCollision.transform.GetComponent<Rigidbody>().useGravity = false;
            }
        }
    }

}
