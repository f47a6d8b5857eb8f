/*
 * Drives every enemy type in FixedUpdate and picks behaviour by substrings of the object's name.
 * "King", "Warrior", "Mage" and "Archer" each get their own attack logic, and any other name just
 * runs forward. Difficulty scales health, speed, tint and every cooldown. Each special action sets
 * a cooldown flag and starts a coroutine that clears it after a delay; the branches read these
 * flags and which named animation clips are playing to choose the next action. Once "Die" plays
 * the enemy stops acting and sinks, and any enemy that falls to y ≤ −1 adds a point to the score
 * and is destroyed.
 */
using UnityEngine;
using System.Collections;

public class BEnemy : MonoBehaviour
{
    public Transform LookAt;
    public GameObject Arrow;
    public GameObject LightningBolt;
    public GameObject Flash;
    public GameObject Roar;
    public GameObject ChaosBall;

    /// <summary>
    /// Each cooldown flag is true while its action is unavailable and is cleared only by its Reset
    /// coroutine.
    /// </summary>
    public bool AttackCooldown = false;
    public bool ChargeCooldown = false;
    public bool RoarCooldown = false;
    public bool ChaosBallCooldown = false;
    public float HealthPoints = 3;
    public float MovementSpeed = 8;
    /// <summary>
    /// Makes the attack sound play once per attack; ResetAttackCooldown clears it.
    /// </summary>
    public bool AttackSoundPlayed = false;

    /// <summary>
    /// Set once the enemy is found dying and never cleared.
    /// </summary>
    bool m_blnDead;

    /// <summary>
    /// The mage's current bolt, kept so it can be destroyed when the cooldown ends or the mage
    /// dies.
    /// </summary>
    GameObject m_objLightningBolt;

    void Start()
    {
        // Example at Difficulty 2: 3 health becomes 6, and speed 8 becomes 8 + 4 = 12.
        HealthPoints = HealthPoints * CGameManager.Instance.Variables.Difficulty;
        MovementSpeed = MovementSpeed + (CGameManager.Instance.Variables.Difficulty * 2);

        // Change the color of the enemy based on the selected difficulty
        ChangeColour(gameObject);
    }

    // Also tints the title's skeleton (BWaveSkip).
    public static void ChangeColour(GameObject objModel)
    {
        // Skips the base mesh and any sword, staff or shield renderer, so weapons keep their
        // colours. Difficulty 1, or any value outside 2 to 5, leaves all colours unchanged.
        foreach (Renderer child in objModel.GetComponentsInChildren<Renderer>())
        {
            if (child.transform.name != "Skeletonl_base" && child.transform.name.IndexOf("sword") == -1 && child.transform.name.IndexOf("staff") == -1 && child.transform.name.IndexOf("shield") == -1)
            {
                switch (CGameManager.Instance.Variables.Difficulty)
                {
                    case 2:
                        child.material.color = new Color32(255, 0, 0, 192);
                        break;

                    case 3:
                        child.material.color = new Color32(0, 255, 0, 192);
                        break;

                    case 4:
                        child.material.color = new Color32(0, 0, 255, 192);
                        break;

                    case 5:
                        child.material.color = new Color32(0, 0, 0, 192);
                        break;
                }
            }
        }
    }

    void FixedUpdate()
    {
        float weaponForcePush = 0;

        // The enemy acts only while it is neither dead nor playing "Die", which BArrow starts once
        // health reaches zero.
        if (m_blnDead == false && GetComponent<Animation>()["Die"].enabled == false)
        {
            // A target below −2 on y has fallen off, so the enemy stops and taunts instead of
            // acting.
            if (LookAt.position.y < -2)
            {
                GetComponent<Rigidbody>().velocity = Vector3.zero;
                GetComponent<Animation>().Play("Laugh");
            }
            else if (GetComponent<Animation>()["TakeDamage"].enabled == false)
            {
                // Facing rule: non-mages always pass this check, and mages pass only when not
                // mid-attack, so a cast keeps its aim.
                if ((GetComponent<Animation>()["Attack"] && GetComponent<Animation>()["Attack"].enabled == false) || transform.name.IndexOf("Mage") == -1)
                {
                    // Turning is skipped during a charge so the run stays straight, unless the
                    // enemy has no "Charge" clip or its name contains Skeleton.
                    if ((GetComponent<Animation>()["Charge"] && GetComponent<Animation>()["Charge"].enabled == false) || (GetComponent<Animation>()["Charge"] == null || transform.name.IndexOf("Skeleton") >= 0))
                    {
                        // Lock enemy on target
                        transform.LookAt(LookAt);
                        // Keeps only yaw so the enemy stays upright when the target sits higher or
                        // lower.
                        transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
                    }
                }

                if (transform.name.IndexOf("King") >= 0)
                {
                    if (GetComponent<Animation>()["Run"].enabled == true)
                    {
                        GetComponent<Animation>()["Run"].speed = 0.5f;
                    }

                    // Pause king momentarily after charging
                    if (GetComponent<Rigidbody>().velocity.sqrMagnitude > 1)
                    {
                        GetComponent<Rigidbody>().velocity = Vector3.zero;
                    }

                    // Special Move - Roar
                    if (RoarCooldown == false && GetComponent<Animation>()["Attack2"].enabled == false)
                    {
                        GameObject.Find("Main").GetComponent<BSoundFX>().PlaySoundFX(GameObject.Find("Main").GetComponent<BSoundFX>().Roar);

                        GetComponent<Animation>().Play("Roar");
                        // The spawner on the Main object runs SpawnGrunts(1) three times as
                        // separate coroutines.
                        BEnemySpawner2 objSpawner = GameObject.Find("Main").GetComponent<BEnemySpawner2>();
                        objSpawner.StartCoroutine(objSpawner.SpawnGrunts(1));
                        objSpawner.StartCoroutine(objSpawner.SpawnGrunts(1));
                        objSpawner.StartCoroutine(objSpawner.SpawnGrunts(1));
                        RoarCooldown = true;
                        StartCoroutine(ResetRoarCooldown());

                        Camera.main.GetComponent<Animator>().SetTrigger("Roar");

                        // The push shrinks by 25 per defense point, e.g. 4 defense gives 500 − 100
                        // = 400, applied along the king's facing.
                        weaponForcePush = 500 - (CGameManager.Instance.Variables.DefensePoints * 25);
                        GameObject.Find("Player").GetComponent<Rigidbody>().AddForceAtPosition(transform.forward * weaponForcePush, transform.position);

                        Instantiate(Roar, transform.position, Quaternion.identity);
                    }
                    // Attack if close
                    else if (Vector3.Distance(transform.position, LookAt.position) <= 3.5f && GetComponent<Animation>()["Roar"].enabled == false && GetComponent<Animation>()["Attack2"].enabled == false)
                    {
                        // Sound and cooldown start once per attack, 0.2 s into the clip;
                        // ResetAttackCooldown clears the flag again.
                        if (AttackSoundPlayed == false && GetComponent<Animation>()["Attack"].time > 0.2f)
                        {
                            GameObject.Find("Main").GetComponent<BSoundFX>().PlaySoundFX(GameObject.Find("Main").GetComponent<BSoundFX>().SwordAttack);
                            StartCoroutine(ResetAttackCooldown());
                            AttackSoundPlayed = true;
                        }

                        // Speed is set again each step because ResetAttackCooldown puts it back to
                        // 1.
                        GetComponent<Animation>()["Attack"].speed = 1.5f;
                        GetComponent<Animation>().Play("Attack");
                    }
                    // Special Attack - ChaosBall
                    else if (Vector3.Distance(transform.position, LookAt.position) >= 7f && GetComponent<Animation>()["Attack2"].enabled == false && GetComponent<Animation>()["Roar"].enabled == false && ChaosBallCooldown == false)
                    {
                        // Fires only at 7 or more units away. The ball spawns 1.5 ahead, is raised
                        // 1 unit and gets a forward impulse of 5. The cooldown is 6 − 0.5 ×
                        // Difficulty seconds, e.g. 5 s at Difficulty 2.
                        GameObject objChaosBall = (GameObject)Instantiate(ChaosBall, transform.position + (transform.forward * 1.5f), Quaternion.identity);
                        objChaosBall.transform.Translate(Vector3.up * 1f);
                        objChaosBall.GetComponent<Rigidbody>().AddForce(transform.forward * 5f, ForceMode.Impulse);

                        GetComponent<Animation>().Play("Attack2");

                        ChaosBallCooldown = true;
                        StartCoroutine(ResetChaosBallCooldown());
                    }
                    // Chase if far away
                    else if (GetComponent<Animation>()["Attack"].enabled == false && GetComponent<Animation>()["Roar"].enabled == false && GetComponent<Animation>()["Attack2"].enabled == false)
                    {
                        // The king chases with MovementSpeed − 3, e.g. 9 at Difficulty 2.
                        GetComponent<Rigidbody>().AddForce(transform.forward * (MovementSpeed - 3) * Time.deltaTime, ForceMode.Impulse);
                        GetComponent<Animation>().Play("Run");
                    }

                    // Past 0.5 s into the swing, the capsule centre moves 1.5 units forward on z
                    // so contact happens ahead of the body, and FreezeAll holds the king in place
                    // meanwhile.
                    if (GetComponent<Animation>()["Attack"].enabled == true && GetComponent<Animation>()["Attack"].time > 0.5f)
                    {
                        // Powerful Attack == enable side collision
                        transform.GetComponent<CapsuleCollider>().center = new Vector3(transform.GetComponent<CapsuleCollider>().center.x, transform.GetComponent<CapsuleCollider>().center.y, 1.5f);
                        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
                    }
                    else
                    {
                        // Not attacking == disable side collision
                        transform.GetComponent<CapsuleCollider>().center = new Vector3(transform.GetComponent<CapsuleCollider>().center.x, transform.GetComponent<CapsuleCollider>().center.y, 0f);
                        // Centre back at 0 and position free again, while rotation stays locked so
                        // the body stays upright.
                        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;

                    }
                }
                else if (transform.name.IndexOf("Warrior") >= 0)
                {
                    if (GetComponent<Animation>()["Run"].enabled == true)
                    {
                        GetComponent<Animation>()["Run"].speed = 0.5f;
                    }

                    // Charge if far away
                    if (GetComponent<Animation>()["Attack"].enabled == false && ((Vector3.Distance(transform.position, LookAt.position) >= 5f) || GetComponent<Animation>()["Charge"].enabled == true) && GetComponent<Rigidbody>().velocity.sqrMagnitude <= 300f && ChargeCooldown == false)
                    {
                        // A charge starts beyond 5 units and goes on once begun, as long as
                        // squared speed stays at or under 300 (about 17.3) and no charge cooldown
                        // runs. The push is 300 − 10 × defense per second, e.g. 250 at 5 defense.
                        weaponForcePush = 300f - (CGameManager.Instance.Variables.DefensePoints * 10f);
                        GetComponent<Rigidbody>().AddForce(transform.forward * weaponForcePush * Time.deltaTime, ForceMode.Impulse);

                        GetComponent<Animation>().Play("Charge");

                        // Stop boss in place if near a wall
                        if (Vector3.Distance(Vector3.zero, transform.position) >= 10f)
                        {
                            // More than 10 units from the origin counts as near the wall: the
                            // charge ends and a 5 − 0.5 × Difficulty second cooldown starts, e.g.
                            // 4 s at Difficulty 2.
                            GetComponent<Rigidbody>().velocity = Vector3.zero;
                            GetComponent<Animation>().Play("Run");
                            ChargeCooldown = true;
                            StartCoroutine(ResetChargeCooldown());
                        }
                    }
                    // Attack if close
                    else if (Vector3.Distance(transform.position, LookAt.position) <= 3.5f && GetComponent<Animation>()["Charge"].enabled == false && ChargeCooldown == false)
                    {
                        // Melee happens only outside a charge and outside its cooldown.
                        GetComponent<Animation>().Play("Attack");
                    }
                    // Chase if far away. Keep running if not charging.
                    else if (GetComponent<Animation>()["Attack"].enabled == false && GetComponent<Animation>()["Charge"].enabled == false)
                    {
                        // The warrior chases with MovementSpeed − 2.
                        GetComponent<Rigidbody>().AddForce(transform.forward * (MovementSpeed - 2) * Time.deltaTime, ForceMode.Impulse);
                        GetComponent<Animation>().Play("Run");
                    }

                    // Sits outside the branch chain, so the sound also fires on steps where no
                    // branch above applied, such as an attack still playing after the player
                    // stepped away.
                    if (AttackSoundPlayed == false && GetComponent<Animation>()["Attack"].time > 0.2f)
                    {
                        GameObject.Find("Main").GetComponent<BSoundFX>().PlaySoundFX(GameObject.Find("Main").GetComponent<BSoundFX>().SwordAttack);
                        StartCoroutine(ResetAttackCooldown());
                        AttackSoundPlayed = true;
                    }

                    // The warrior's side collision starts earlier than the king's, 0.2 s into the
                    // swing.
                    if (GetComponent<Animation>()["Attack"].enabled == true && GetComponent<Animation>()["Attack"].time > 0.2f)
                    {
                        // Powerful Attack == enable side collision
                        transform.GetComponent<CapsuleCollider>().center = new Vector3(transform.GetComponent<CapsuleCollider>().center.x, transform.GetComponent<CapsuleCollider>().center.y, 1.5f);
                        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
                    }
                    else
                    {
                        // Not attacking == disable side collision
                        transform.GetComponent<CapsuleCollider>().center = new Vector3(transform.GetComponent<CapsuleCollider>().center.x, transform.GetComponent<CapsuleCollider>().center.y, 0f);
                        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
                    }
                }
                else if (transform.name.IndexOf("Mage") >= 0)
                {
                    // Teleport enemy after attack
                    if ((GetComponent<Animation>()["Attack"].enabled == false) && Vector3.Distance(transform.position, LookAt.position) <= 4f)
                    {
                        // Within 4 units and not casting, the mage blinks away. A flash spawns at
                        // the old spot, then points in the square −8 to 8 on x and z are drawn
                        // until one lies more than 8 units from the current position.
                        Instantiate(Flash, transform.position, Quaternion.identity);

                        float sngX;
                        float sngZ;
                        Vector3 objNewPosition;

                        // Get random position for boss to teleport to
                        do
                        {
                            sngX = Random.Range(-8f, 8f);
                            sngZ = Random.Range(-8f, 8f);
                            objNewPosition = new Vector3(sngX, 0f, sngZ);

                        } while (Vector3.Distance(transform.position, objNewPosition) <= 8f);

                        // Assign new destination
                        transform.position = new Vector3(sngX, 0f, sngZ);
                    }
                    // Attack if close
                    else if (Vector3.Distance(transform.position, LookAt.position) <= 15f)
                    {
                        // The mage stands still while inside casting range.
                        GetComponent<Rigidbody>().velocity = Vector3.zero;

                        // Attack if cooldown is over
                        if (AttackCooldown == false)
                        {
                            if (GetComponent<Animation>()["Attack"].enabled == false)
                            {
                                GetComponent<Animation>().Play("Attack");
                            }

                            // At 40% of the clip the mage casts. The clip freezes at speed 0, and
                            // AttackCooldown blocks a second bolt until ResetAttackCooldown
                            // restores speed 1.
                            if (GetComponent<Animation>()["Attack"].time >= GetComponent<Animation>()["Attack"].length * 0.4f)
                            {
                                GameObject.Find("Main").GetComponent<BSoundFX>().PlaySoundFX(GameObject.Find("Main").GetComponent<BSoundFX>().MageAttack);

                                // Immobilize Mage's working hand until the animation completes
                                GetComponent<Animation>()["Attack"].speed = 0;

                                m_objLightningBolt = (GameObject)Instantiate(LightningBolt, transform.position + (transform.forward * 1.5f), Quaternion.identity);

                                // Pass Mage as reference to LightningBolt script
                                m_objLightningBolt.GetComponent<BLightningBolt>().Mage = this.gameObject;

                                // The cooldown is 2 − 0.2 × Difficulty seconds, e.g. 1.4 s at
                                // Difficulty 3; the bolt is destroyed then, with one more second
                                // before the next cast.
                                StartCoroutine(ResetAttackCooldown());

                                AttackCooldown = true;
                            }
                        }
                    }
                    // Chase if far away
                    else if (GetComponent<Animation>()["Attack"].enabled == false)
                    {
                        GetComponent<Rigidbody>().AddForce(transform.forward * MovementSpeed * Time.deltaTime, ForceMode.Impulse);
                        GetComponent<Animation>().Play("Run");
                    }
                }
                else if (transform.name.IndexOf("Archer") >= 0)
                {
                    // Dodge if cornered
                    if (Vector3.Distance(transform.position, LookAt.position) <= 2.5f)
                    {
                        // Backs away along −forward at full MovementSpeed while the player is
                        // within 2.5 units.
                        GetComponent<Rigidbody>().AddForce(-transform.forward * MovementSpeed * Time.deltaTime, ForceMode.Impulse);
                        GetComponent<Animation>().Play("Run");
                    }
                    // Attack if close
                    else if (Vector3.Distance(transform.position, LookAt.position) <= 15f)
                    {
                        GetComponent<Rigidbody>().velocity = Vector3.zero;

                        // Attack if cooldown is over
                        if (AttackCooldown == false)
                        {
                            if (GetComponent<Animation>()["Attack"].enabled == false)
                            {
                                GetComponent<Animation>().Play("Attack");
                            }

                            // The sound plays at half the clip and the arrow flies at 90%; the
                            // flags make each fire once per attack.
                            if (AttackSoundPlayed == false && GetComponent<Animation>()["Attack"].time >= (GetComponent<Animation>()["Attack"].length * 0.5f))
                            {
                                GameObject.Find("Main").GetComponent<BSoundFX>().PlaySoundFX(GameObject.Find("Main").GetComponent<BSoundFX>().ArcherAttack);
                                AttackSoundPlayed = true;
                            }

                            // Shoot projectile as close to the end of the animation as possible
                            if (GetComponent<Animation>()["Attack"].time >= GetComponent<Animation>()["Attack"].length * .9f)
                            {
                                GameObject objArrow = (GameObject)Instantiate(Arrow, transform.position + (transform.forward * 1.5f), Quaternion.identity);
                                // Set before the arrow's Start runs, because that Start reads this
                                // object's facing.
                                objArrow.GetComponent<BArrow>().Archer = this.gameObject;
                                objArrow.transform.forward = transform.forward;

                                StartCoroutine(ResetAttackCooldown());

                                AttackCooldown = true;
                            }
                        }
                    }
                    // Chase if far away
                    else if (GetComponent<Animation>()["Attack"].enabled == false)
                    {
                        GetComponent<Rigidbody>().AddForce(transform.forward * MovementSpeed * Time.deltaTime, ForceMode.Impulse);
                        GetComponent<Animation>().Play("Run");
                    }
                }
                else
                {
                    // Any other name just pushes forward each step.
                    GetComponent<Rigidbody>().AddForce(transform.forward * MovementSpeed * Time.deltaTime, ForceMode.Impulse);

                    // Skeletons switch to the Charge clip once their z speed reaches 1 in either
                    // direction; all others play Run.
                    if (Mathf.Abs(GetComponent<Rigidbody>().velocity.z) >= 1f && transform.name.IndexOf("Skeleton") >= 0)
                    {
                        GetComponent<Animation>().Play("Charge");
                    }
                    else
                    {
                        GetComponent<Animation>().Play("Run");
                    }
                }
            }
            else
            {
                // While "TakeDamage" plays, any charge cooldown is dropped, so a hit warrior can
                // charge again right after.
                ChargeCooldown = false;
            }
        }
        else
        {
            // Remove physics properties on dead enemy to minimize lag
            m_blnDead = true;
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
            // A small impulse along the body's down direction each step moves it toward the y ≤ −1
            // removal check below.
            GetComponent<Rigidbody>().AddForce(-transform.up * 0.2f * Time.deltaTime, ForceMode.Impulse);

            // Removes the bolt of a dying mage.
            if (m_objLightningBolt)
            {
                Destroy(m_objLightningBolt);
            }
        }

        // Also applies to living enemies, so any enemy knocked off the arena scores as well.
        if (transform.position.y <= -1)
        {
            CGameManager.Instance.Variables.Score += 1;
            Destroy(gameObject);
        }
    }

    IEnumerator ResetAttackCooldown()
    {
        // Shared by every attacker; the delay shrinks 0.2 s per difficulty level, e.g. 1.6 s at
        // Difficulty 2.
        yield return new WaitForSeconds(2 - (CGameManager.Instance.Variables.Difficulty * 0.2f));

        GetComponent<Animation>()["Attack"].speed = 1;

        if (m_objLightningBolt)
        {
            Destroy(m_objLightningBolt);
            yield return new WaitForSeconds(1);
        }

        AttackCooldown = false;
        AttackSoundPlayed = false;
    }

    IEnumerator ResetChargeCooldown()
    {
        yield return new WaitForSeconds(5 - (CGameManager.Instance.Variables.Difficulty * 0.5f));
        ChargeCooldown = false;
    }

    IEnumerator ResetRoarCooldown()
    {
        // 60 − 10 × Difficulty seconds, e.g. 40 s at Difficulty 2 and 10 s at Difficulty 5.
        yield return new WaitForSeconds(60 - (CGameManager.Instance.Variables.Difficulty * 10f));
        RoarCooldown = false;
    }

    IEnumerator ResetChaosBallCooldown()
    {
        yield return new WaitForSeconds(6 - (CGameManager.Instance.Variables.Difficulty * 0.5f));
        ChaosBallCooldown = false;
    }

    void OnCollisionEnter(Collision objCollision)
    {
        float weaponForcePush = 0f;

        if (transform.name.IndexOf("King") >= 0)
        {
            // Pause king momentarily after charging
            if (GetComponent<Rigidbody>().velocity.sqrMagnitude > 1)
            {
                GetComponent<Rigidbody>().velocity = Vector3.zero;
            }

            // Push player when attacking
            if (objCollision.transform.name == "Player" && GetComponent<Animation>()["Attack"].enabled == true)
            {
                // Example: 5 defense gives 40 − 10 = 30 impulse along the king's facing; the
                // player is matched by object name, not by tag.
                weaponForcePush = 40 - (CGameManager.Instance.Variables.DefensePoints * 2);
                objCollision.transform.GetComponent<Rigidbody>().AddForceAtPosition(transform.forward * weaponForcePush, objCollision.transform.position, ForceMode.Impulse);
            }

            // If King bumps into a skeleton while charging
            if (objCollision.transform.tag == "Enemy")
            {
                // Any Enemy-tagged body the king touches is pushed along the king's backward
                // direction with an impulse of 20.
                objCollision.transform.GetComponent<Rigidbody>().AddForceAtPosition(-transform.forward * 20f, objCollision.transform.position, ForceMode.Impulse);
            }
        }

        if (transform.name.IndexOf("Warrior") >= 0)
        {
            // Stop warrior when it bumps into target while charging
            if (objCollision.transform.name == "Player" && GetComponent<Animation>()["Charge"].enabled == true)
            {
                GetComponent<Animation>().Play("Run");
                // Cutting velocity to a fifth ends the charge, and the cooldown keeps another
                // charge from starting right away.
                GetComponent<Rigidbody>().velocity = GetComponent<Rigidbody>().velocity / 5;

                ChargeCooldown = true;
                StartCoroutine(ResetChargeCooldown());
            }
            // Push player when attacking
            else if (objCollision.transform.name == "Player" && GetComponent<Animation>()["Attack"].enabled == true)
            {
                // One impulse unit less per defense point, e.g. 15 at 5 defense.
                weaponForcePush = 20 - CGameManager.Instance.Variables.DefensePoints;
                objCollision.transform.GetComponent<Rigidbody>().AddForceAtPosition(transform.forward * weaponForcePush, objCollision.transform.position, ForceMode.Impulse);
            }
            // If Warrior bumps into a skeleton while charging
            else if (objCollision.transform.tag == "Enemy" && GetComponent<Animation>()["Charge"].enabled == true)
            {
                // Pushes the other enemy with an impulse of twice the warrior's current velocity.
                objCollision.transform.GetComponent<Rigidbody>().AddForceAtPosition(GetComponent<Rigidbody>().velocity * 2, objCollision.transform.position, ForceMode.Impulse);
            }
        }
    }
}
