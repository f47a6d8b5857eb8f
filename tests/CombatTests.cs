using System.Linq;
using UnityEngine;
using Xunit;

public class CombatTests
{
	// The level reached from the title, at a difficulty an earlier game left.
	static CGame Level(bool blnMobile = false, int intDifficulty = 1, params string[] astrPrefs)
	{
		CGame objGame = new CGame(blnMobile, astrPrefs);
		objGame.Do("wait 3");
		objGame.Variables.Difficulty = intDifficulty;
		objGame.Do("click Play");
		return objGame;
	}

	// An enemy made as the spawner makes it, placed by the player (at the centre, facing +z).
	static GameObject Spawn(string strKind, float sngX, float sngZ)
	{
		BEnemySpawner2 objSpawner = CGame.Get<BEnemySpawner2>("Main");
		GameObject objEnemy = (GameObject)Object.Instantiate((GameObject)typeof(BEnemySpawner2).GetField(strKind).GetValue(objSpawner), Player.transform.position + new Vector3(sngX, 0, sngZ), Quaternion.identity);
		objEnemy.GetComponent<BEnemy>().LookAt = objSpawner.Player.transform;
		return objEnemy;
	}

	static GameObject Player { get { return GameObject.Find("Player"); } }
	static bool Plays(GameObject objFighter, string strClip) { return objFighter.GetComponent<Animation>()[strClip].enabled; }
	static Vector3 Velocity(GameObject objBody) { return objBody.GetComponent<Rigidbody>().velocity; }
	static int Sounds(string strClip) { return Camera.main.GetComponents<AudioSource>()[1].PlayedClips.Count(c => c.name == strClip); }

	// Arrow keys and WASD turn and run the player; a click in the lower right third stabs, a held one shows the power attack and chops.
	[Fact]
	public void KeysRunAndTurnThePlayerAndClicksStabOrChop()
	{
		using CGame objGame = Level();
		GameObject objPlayer = Player;
		CEngine.KeysHeld.Add(KeyCode.W);
		objGame.Do("wait 0.5");
		Assert.True(Plays(objPlayer, "Run"));
		CEngine.KeysHeld.Clear();
		Assert.InRange(objPlayer.transform.position.z, 2.4f, 2.6f);
		objGame.Do("key LeftArrow 0.2", "wait 0.1");
		Assert.True(Plays(objPlayer, "Idle"));
		Assert.True(objPlayer.transform.forward.x < -0.99f && objPlayer.transform.position.x < -0.9f);
		objGame.Do("mouse 1200 100");
		Assert.True(Plays(objPlayer, "Stab"));
		objGame.Do("wait 0.5");
		CEngine.MousePosition = new Vector3(1200, 100, 0);
		CEngine.MouseHeld = true;
		objGame.Do("wait 0.2");
		Assert.Null(GameObject.Find("PowerAttackReady(Clone)"));
		objGame.Do("wait 0.1");
		Assert.Same(objPlayer.transform, GameObject.Find("PowerAttackReady(Clone)").transform.parent);
		objGame.Do("wait 0.1");
		CEngine.MouseHeld = false;
		objGame.Do("wait 0.05");
		Assert.True(Plays(objPlayer, "Chop"));
		Assert.Null(GameObject.Find("PowerAttackReady(Clone)"));
	}

	// On a mobile, a touch in the lower left third runs the player toward it and moves the directional button; one in the lower right third attacks.
	[Fact]
	public void TouchesRunThePlayerTowardThemAndAttackOnAMobile()
	{
		using CGame objGame = Level(true);
		GameObject objPlayer = Player;
		objGame.Do("touch 100 150 0.5");
		Assert.True(Plays(objPlayer, "Run"));
		Assert.True(objPlayer.transform.forward.x < -0.99f && objPlayer.transform.position.x < -2.4f);
		Assert.Equal(new Vector3(140, 150, 0), GameObject.Find("DirectionalButton").transform.position);
		objGame.Do("touch 1200 100");
		Assert.True(Plays(objPlayer, "Stab"));
	}

	// A stab takes 1 + Strength/2 and a chop three times that, with a hit sound and knock-back; the dead enemy sinks into the score; an enemy running into an idle player knocks it back.
	[Fact]
	public void SwordBlowsWoundAndKillAnEnemyThatSinksIntoTheScore()
	{
		using CGame objGame = Level();
		objGame.Variables.StrengthPoints = 2;
		GameObject objPlayer = Player;
		GameObject objSkeleton = Spawn("Grunt", 0, 1.75f);
		BEnemy objEnemy = objSkeleton.GetComponent<BEnemy>();
		objGame.Do("mouse 1200 100", "wait 0.25");
		Assert.Equal(1, objEnemy.HealthPoints);
		Assert.True(Plays(objSkeleton, "TakeDamage") && Velocity(objSkeleton).z > 2);
		Assert.Equal(1, Sounds("EnemyHit"));
		objSkeleton.transform.position = new Vector3(0, 0, 9);
		objGame.Do("mouse 1200 100 0.4", "wait 0.6");
		objSkeleton.transform.position = objPlayer.transform.position + new Vector3(0, 0, 1.75f);
		objGame.Do("wait 0.1");
		Assert.Equal(-5, objEnemy.HealthPoints);
		Assert.True(Plays(objSkeleton, "Die") && !objSkeleton.GetComponent<CapsuleCollider>().enabled && !objSkeleton.GetComponent<Rigidbody>().useGravity);
		Assert.Equal(2, Sounds("EnemyHit"));
		objGame.Do("wait 10");
		Assert.InRange(objSkeleton.transform.position.y, -1, -0.5f);
		Assert.Equal(0, objGame.Variables.Score);
		objGame.Do("wait 2");
		Assert.False(objSkeleton);
		Assert.Equal(1, objGame.Variables.Score);
		Spawn("Grunt", 0, -3);
		objGame.Do("wait 1");
		Assert.True(Plays(objPlayer, "TakeDamage") && Velocity(objPlayer).z > 2);
	}

	// The King takes no sword damage.
	[Fact]
	public void TheKingTakesNoSwordDamage()
	{
		using CGame objGame = Level();
		BEnemy objKing = Spawn("Boss", 0, 1.75f).GetComponent<BEnemy>();
		objKing.RoarCooldown = true;
		objGame.Do("mouse 1200 100", "wait 0.25");
		Assert.Equal(20, objKing.HealthPoints);
		Assert.Equal(0, Sounds("EnemyHit"));
	}

	// Enemies get health, speed and colour by difficulty, face and chase the player (a skeleton charging), and laugh once it has fallen.
	[Theory]
	[InlineData(1, 0xFFFFFFFF)]
	[InlineData(2, 0xFF0000C0)]
	[InlineData(3, 0x00FF00C0)]
	[InlineData(4, 0x0000FFC0)]
	[InlineData(5, 0x000000C0)]
	public void EnemiesGrowWithDifficultyChaseThePlayerAndLaughAtItsFall(int intDifficulty, uint intColour)
	{
		using CGame objGame = Level(false, intDifficulty, "ShowTutorial=0");
		objGame.Variables.Wave = 2;
		GameObject objSkeleton = Spawn("Grunt", 0, 6);
		BEnemy objEnemy = objSkeleton.GetComponent<BEnemy>();
		Renderer[] aobjParts = objSkeleton.GetComponentsInChildren<Renderer>();
		objGame.Do("wait 0.5");
		Assert.Equal(3 * intDifficulty, objEnemy.HealthPoints);
		Assert.Equal(8 + 2 * intDifficulty, objEnemy.MovementSpeed);
		Assert.Equal((Color)new Color32((byte)(intColour >> 24), (byte)(intColour >> 16), (byte)(intColour >> 8), (byte)intColour), aobjParts[1].material.color);
		Assert.Equal(Color.white, aobjParts[2].material.color);
		Assert.True(objSkeleton.transform.forward.z < -0.99f && objSkeleton.transform.position.z < 5.5f && Plays(objSkeleton, "Charge"));
		Player.transform.position = new Vector3(0, 0, -13);
		objGame.Do("wait 1");
		Assert.True(Plays(objSkeleton, "Laugh"));
	}

	// A warrior charges from afar, stopping on the player it knocks away, and attacks close.
	[Fact]
	public void WarriorsChargeFromAfarAndAttackClose()
	{
		using CGame objGame = Level();
		GameObject objCharger = Spawn("Warrior", 0, 8), objFighter = Spawn("Warrior", 3, 0);
		objGame.Do("wait 0.3");
		Assert.True(Plays(objCharger, "Charge") && Velocity(objCharger).z < -12);
		Assert.True(Plays(objFighter, "Attack"));
		objGame.Do("wait 0.3");
		Assert.True(Plays(objCharger, "Run") && objCharger.GetComponent<BEnemy>().ChargeCooldown && Velocity(objCharger).magnitude < 5);
		Assert.True(Plays(Player, "TakeDamage") && Velocity(Player).z < -12);
	}

	// A king or warrior whose close attack meets the player pushes the player away.
	[Theory]
	[InlineData("Boss")]
	[InlineData("Warrior")]
	public void AnAttackingKingOrWarriorPushesThePlayerAway(string strKind)
	{
		using CGame objGame = Level();
		Spawn(strKind, 0, 2.4f).GetComponent<BEnemy>().RoarCooldown = true;
		objGame.Do("wait 0.6");
		Assert.True(Velocity(Player).z < -5);
	}

	// A mage casts a lightning bolt that hurts what it touches from 0.2 s on, and teleports away from a close player.
	[Fact]
	public void MagesCastLightningThatHurtsAfterAFifthOfASecondAndTeleportAwayWhenClose()
	{
		using CGame objGame = Level();
		GameObject objPlayer = Player, objMage = Spawn("Mage", 0, 4.5f);
		objGame.Do("wait 0.6");
		Assert.Same(objMage, GameObject.Find("LightningBolt(Clone)").GetComponent<BLightningBolt>().Mage);
		Assert.Equal(1, Sounds("MageAttack"));
		Assert.False(Plays(objPlayer, "TakeDamage"));
		objGame.Do("wait 0.15");
		Assert.True(Plays(objPlayer, "TakeDamage") && Velocity(objPlayer).z < -1);
		GameObject objSkeleton = Spawn("Grunt", 0, 0);
		objGame.Do("wait 0.1");
		Assert.True(objSkeleton.GetComponent<BEnemy>().HealthPoints <= 0 && Plays(objSkeleton, "Die"));
		GameObject objNear = Spawn("Mage", 3, 0);
		Vector3 objClose = objNear.transform.position;
		objGame.Do("wait 0.05");
		Assert.True(Vector3.Distance(objClose, objNear.transform.position) > 8);
		Assert.NotNull(GameObject.Find("Flash(Clone)"));
	}

	// Archers shoot arrows that push and hurt the player or an enemy they hit (by 1) and are removed off screen; a cornered archer backs off.
	[Fact]
	public void ArchersShootArrowsThatHurtWhatTheyHitAndBackOffWhenCornered()
	{
		using CGame objGame = Level();
		GameObject objPlayer = Player, objNear = Spawn("Archer", 0, 10);
		Spawn("Archer", 0, 14);
		Spawn("Archer", 6, 0);
		objGame.Do("wait 1.5");
		Assert.Equal(3, Sounds("ArcherAttack"));
		Assert.True(Plays(objPlayer, "TakeDamage") && Velocity(objPlayer).x < -10);
		Assert.Equal(2, objNear.GetComponent<BEnemy>().HealthPoints);
		Assert.True(Plays(objNear, "TakeDamage") && Velocity(objNear).z < -5);
		GameObject objArrow = Assert.Single(Object.FindObjectsOfType<BArrow>()).gameObject;
		objGame.Do("wait 0.5");
		Assert.True(objArrow);
		objGame.Do("wait 1.2");
		Assert.False(objArrow);
		GameObject objCornered = Spawn("Archer", 0, -2);
		objGame.Do("wait 0.4");
		Assert.True(Vector3.Distance(objPlayer.transform.position, objCornered.transform.position) > 2.5f);
		Assert.False(Plays(objPlayer, "TakeDamage"));
	}

	// The king roars (three more skeletons, camera shake, a push) on a cooldown, throws chaos balls from afar and attacks close.
	[Fact]
	public void TheKingRoarsOnACooldownThrowsChaosBallsFromAfarAndAttacksClose()
	{
		using CGame objGame = Level();
		GameObject objPlayer = Player, objKing = Spawn("Boss", 0, 8);
		objGame.Do("wait 0.1");
		Assert.True(Plays(objKing, "Roar") && Velocity(objPlayer).z < -5);
		Assert.Equal(1, Sounds("Roar"));
		objGame.Do("wait 2.1");
		Assert.Equal(new[] { "Roar" }, Camera.main.GetComponent<Animator>().Triggers);
		Assert.Equal(3, CGame.Enemies.Count(e => e.name == "Skeleton(Clone)"));
		Assert.True(Plays(objKing, "Attack2") && GameObject.Find("ChaosBall(Clone)"));
		objGame.Do("wait 1");
		objKing.transform.position = objPlayer.transform.position + new Vector3(0, 0, 3);
		objGame.Do("wait 0.1");
		Assert.True(Plays(objKing, "Attack"));
	}

	// A chaos ball knocks an idle player back and bursts; an attacking player deflects it onto the king, which loses 5 x Difficulty, and the burst resets its roar.
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void AChaosBallKnocksAnIdlePlayerBackOrIsDeflectedOntoTheKing(bool blnAttack)
	{
		using CGame objGame = Level(false, 2);
		GameObject objPlayer = Player;
		BEnemy objKing = Spawn("Boss", 0, 8).GetComponent<BEnemy>();
		objKing.RoarCooldown = true;
		objGame.Do("wait 0.5", blnAttack ? "mouse 1200 100" : "wait 0.03", "wait 0.5");
		Assert.Equal(!blnAttack, Plays(objPlayer, "TakeDamage") && Velocity(objPlayer).z < -10);
		Assert.Equal(blnAttack, GameObject.Find("ChaosBall(Clone)"));
		objGame.Do("wait 1.3");
		Assert.Equal(blnAttack ? 30 : 40, objKing.HealthPoints);
		Assert.Equal(blnAttack ? 1 : 0, Camera.main.GetComponent<Animator>().Triggers.Count);
		Assert.NotNull(GameObject.Find("ChaosExplosion(Clone)"));
		Assert.Null(GameObject.Find("ChaosBall(Clone)"));
	}
}
