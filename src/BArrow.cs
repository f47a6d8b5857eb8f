/*
 * Flies a projectile along the facing its shooter had when it spawned and removes it once it is
 * off screen. On hitting a Player- or Enemy-tagged body it knocks that body back with a push
 * scaled by difficulty and defense. Enemies it hits also lose a health point and start dying at
 * zero.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BArrow : MonoBehaviour
{
    public GameObject Archer;
    public GameObject Player;
    Vector3 InitialForward;

    void Start()
    {
        Player = GameObject.Find("Player");
        // Tilts the model 180 degrees on x and sets its height to 0.75, whatever the spawn height
        // was.
        transform.eulerAngles = new Vector3(180f, transform.eulerAngles.y, 0f);
        transform.position = new Vector3(transform.position.x, 0.75f, transform.position.z);
        StartCoroutine(DestroyIfOffScreen());

        // Archer must be set before Start runs; BEnemy assigns it right after Instantiate, which
        // comes before Start.
        InitialForward = Archer.transform.forward;
    }

    void Update()
    {
        // The impulse per frame is (30 + 10 × Difficulty) × deltaTime, so at Difficulty 2 the
        // arrow gains 50 units of impulse per second of flight.
        GetComponent<Rigidbody>().AddForce(InitialForward * (30f + CGameManager.Instance.Variables.Difficulty * 10) * Time.deltaTime, ForceMode.Impulse);
    }

    IEnumerator DestroyIfOffScreen()
    {
        yield return new WaitForSeconds(0.5f);

        if (!renderer.isVisible)
        {
            Destroy(gameObject);
        }

        // Restarts itself so visibility is checked every half second.
        StartCoroutine(DestroyIfOffScreen());
    }

    void OnCollisionEnter(Collision objCollision)
    {
        if (objCollision.transform.tag == "Player" || objCollision.transform.tag == "Enemy")
        {
            // Example: Difficulty 1 with 0 defense gives 1.5; with 10 defense it gives 1.5 − 2 =
            // −0.5, which the next check turns into 0.1.
            float sngPushForce = 0.5f + CGameManager.Instance.Variables.Difficulty - CGameManager.Instance.Variables.DefensePoints * 0.2f;

            if (sngPushForce < 0f)
            {
                sngPushForce = 0.1f;
            }

            objCollision.transform.GetComponent<Animation>().Play("TakeDamage");

            objCollision.transform.GetComponent<Rigidbody>().AddForceAtPosition(rigidbody.velocity * sngPushForce, objCollision.transform.position, ForceMode.Impulse);

            Destroy(gameObject);
        }

        // Destroy above takes effect only at the end of the frame, so this block still runs for
        // enemies.
        if (objCollision.transform.tag == "Enemy")
        {
            objCollision.transform.GetComponent<BEnemy>().HealthPoints -= 1;

            if (objCollision.transform.GetComponent<BEnemy>().HealthPoints <= 0)
            {
                objCollision.transform.GetComponent<Animation>().Play("Die");

                objCollision.transform.GetComponent<CapsuleCollider>().enabled = false;
                objCollision.transform.GetComponent<Rigidbody>().useGravity = false;
            }
        }
    }
}
