/*
 * Builds every scene of the game in code and registers them by name with the engine, in an order
 * that fixes each scene's index. Each factory makes GameObjects, adds game scripts and fills their
 * public fields and UI listeners by hand, using small helpers for UI, canvases, controls, models
 * and animation clips. The three arenas share MakeArena, which returns the scene's Main and passes
 * out a CArena holding the player, enemy prefabs and canvases, so each scene can wire its own
 * scripts to them.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// The host's part: the build's scenes, made in code as the engine would load them. Art and sound are
// blank placeholders; prefabs wait under an inactive holder.
public static class CScenes
{
	public static void Register()
	{
		// Clearing first lets a new CHost register again without duplicate names; the order sets
		// the indices Main 0, Logo 1, Title 2, Level 3, Survival 4 and Waves 5.
		CEngine.Scenes.Clear();
		// This MakeMain is the parameterless overload building the boot scene; MakeMain(bool)
		// builds a scene's Main with sound effects.
		CEngine.Scenes.Add(new("Main", MakeMain));
		// The Logo scene holds only a BMain on an object named Main.
		CEngine.Scenes.Add(new("Logo", () => new GameObject("Main").AddComponent<BMain>()));
		CEngine.Scenes.Add(new("Title", MakeTitle));
		CEngine.Scenes.Add(new("Level", MakeLevel));
		CEngine.Scenes.Add(new("Survival", MakeSurvival));
		CEngine.Scenes.Add(new("Waves", MakeWaves));
	}

	static void MakeMain()
	{
		// Of the boot scene's five objects, only the shop and ads objects also carry
		// BDontDestroyOnLoad.
		new GameObject("Main").AddComponent<BMain>();
		new GameObject("GooglePlayGameServices").AddComponent<BGooglePlayGameServices>();
		new GameObject("EveryPlay").AddComponent<BEveryPlay>();
		GameObject objUnibill = new GameObject("Unibill");
		objUnibill.AddComponent<BUnibill>();
		objUnibill.AddComponent<BDontDestroyOnLoad>();
		GameObject objAds = new GameObject("UnityAdvertisements");
		objAds.AddComponent<BUnityAds>();
		objAds.AddComponent<BDontDestroyOnLoad>();
	}

	static void MakeTitle()
	{
		// The skeleton stands 4 ahead of the origin; the camera's BLookAt is pointed at it, and
		// BWaveSkip lets it be tinted as enemies are.
		GameObject objSkeleton = Model("Skeleton", null, "sword");
		objSkeleton.transform.position = new Vector3(0, 0, 4);
		objSkeleton.AddComponent<BWaveSkip>();
		GameObject objCamera = MakeCamera();
		objCamera.AddComponent<BLookAt>().LookAt = objSkeleton.transform;
		objCamera.AddComponent<ColorCorrectionEffect>().textureRamp = new Texture { name = "ColorRamp" };
		objCamera.AddComponent<GrayscaleEffect>().textureRamp = new Texture { name = "GrayscaleRamp" };
		objCamera.AddComponent<SepiaToneEffect>();
		objCamera.AddComponent<TwirlEffect>();
		objCamera.AddComponent<VortexEffect>();
		// Every component found as an ImageEffectBase gets a shader named after its own class,
		// such as TwirlEffect.
		foreach (ImageEffectBase objEffect in objCamera.GetComponents<ImageEffectBase>())
		{
			objEffect.shader = new Shader { name = objEffect.GetType().Name };
		}

		// The title's Main has sound effects only, with no BPause or BContinue.
		GameObject objMain = MakeMain(false);
		BTitleScene objTitle = objMain.AddComponent<BTitleScene>();
		BOptions objOptions = objMain.AddComponent<BOptions>();
		BGameServicesButtons objServices = objMain.AddComponent<BGameServicesButtons>();
		BPromoCode objPromo = objMain.AddComponent<BPromoCode>();

		// Every button lands at 640, 360; overlap does no harm because the host finds controls by
		// name.
		Transform objCanvas = UI("TitleCanvas", null, 0, 0).AddComponent<Canvas>().transform;
		Button("Play", objCanvas, objTitle.PlayButton);
		Button("Replays", objCanvas, objTitle.WatchReplays);
		Button("Quit", objCanvas, objTitle.QuitButton);
		Button("Options", objCanvas, objOptions.OpenOptions);
		Button("Achievements", objCanvas, objServices.ShowAchievementsUserInterface);
		Button("Leaderboard", objCanvas, objServices.ShowLeaderboardUserInterface);
		// The promo field's listeners are added by hand; CHost's type command fires onEndEdit once
		// with the whole code after typing it letter by letter.
		objPromo.PromoCode = UI("PromoCode", objCanvas, 640, 100).AddComponent<InputField>();
		objPromo.PromoCode.onValueChange.AddListener(objPromo.PromoCode_OnValueChange);
		objPromo.PromoCode.onEndEdit.AddListener(objPromo.PromoCode_EndEdit);

		// Starts inactive like every canvas from Canvas, while the title canvas above, made with
		// UI, stays active.
		GameObject objOptionsCanvas = Canvas("OptionsCanvas");
		objOptions.OptionsCanvas = objOptionsCanvas.GetComponent<Canvas>();
		// Maximums are 10, 10 and 5, in whole steps.
		objOptions.MusicSlider = Slider("Music", objOptionsCanvas.transform, 10);
		objOptions.SoundSlider = Slider("Sound", objOptionsCanvas.transform, 10);
		objOptions.QualitySlider = Slider("Quality", objOptionsCanvas.transform, 5);
		// Both toggles only play the navigation sound on a change, since Toggle drops the new
		// value.
		objOptions.TutorialToggle = Toggle("Tutorial", objOptionsCanvas.transform, objOptions.PlayNavigationSound);
		objOptions.PlayerLightToggle = Toggle("PlayerLight", objOptionsCanvas.transform, objOptions.PlayNavigationSound);
		Button("Close", objOptionsCanvas.transform, objOptions.CloseOptions);

		GameObject objFloating = Model("FloatingSkeleton", null, "sword");
		objFloating.transform.position = new Vector3(3, -0.95f, 4);
		// The Die clip clamps at its end, so a played death holds its last pose.
		Clips(objFloating.AddComponent<Animation>(), WrapMode.ClampForever, 1, "Die");
		objFloating.AddComponent<BFloatInWater>();
		new GameObject("Swarm").AddComponent<SwarmCenter>().speed = 30;
		GameObject objLight = new GameObject("PointLight");
		objLight.AddComponent<Light>();
		objLight.AddComponent<BPointLightColour>();
	}

	static void MakeLevel()
	{
		// Level is the wave arena with BEnemySpawner2 plus the ending.
		GameObject objMain = MakeWaveArena<BEnemySpawner2>(out CArena objArena);
		BEndGame objEndGame = objMain.AddComponent<BEndGame>();
		// BEndGame is added disabled; its targets are found by the names MakeArena gave them, so
		// these lookups must come after MakeArena.
		objEndGame.enabled = false;
		objEndGame.Water = GameObject.Find("Water").transform;
		objEndGame.WaterFog = GameObject.Find("WaterFog").transform;
		objEndGame.Ground = GameObject.Find("Ground").transform;
		objEndGame.Player = objArena.Player.transform;
		objEndGame.BackWall = GameObject.Find("BackWall").transform;
		objEndGame.OutsideGround = objArena.OutsideGround.transform;
		objEndGame.MainCanvas = GameObject.Find("MainCanvas");
		objEndGame.TutorialCanvas = objArena.TutorialCanvas;
		// Each Blank call makes a new empty prefab under the holder, so every firework is its own
		// object.
		objEndGame.YellowFirework = objArena.Blank("YellowFirework");
		objEndGame.RedFirework = objArena.Blank("RedFirework");
		objEndGame.GreenFirework = objArena.Blank("GreenFirework");
		objEndGame.BlueFirework = objArena.Blank("BlueFirework");
		objEndGame.OrangeFirework = objArena.Blank("OrangeFirework");
		objEndGame.EndGameCanvas = objArena.EndGameCanvas;
		objEndGame.EndGame = new AudioClip { name = "EndGame" };
	}

	static void MakeSurvival()
	{
		GameObject objMain = MakeArena(out CArena objArena);
		// Survival's spawner gets only the skeleton and archer prefabs.
		BSkeletonSpawner objSpawner = objMain.AddComponent<BSkeletonSpawner>();
		objSpawner.Skeleton = objArena.Skeleton;
		objSpawner.Archer = objArena.Archer;
		objSpawner.Player = objArena.Player;
		objSpawner.SpawnParticles = objArena.Blank("SpawnParticles");
		BChest objChest = objMain.AddComponent<BChest>();
		objChest.Chest = objArena.Blank("Chest");
		// The chest reuses the spawner's particle prefab instead of making another.
		objChest.SpawnParticles = objSpawner.SpawnParticles;
		objMain.AddComponent<BFingerSwipe>().Character = objArena.Player;
		// Movement is the joystick image MakeArena puts at 150, 150.
		objMain.AddComponent<BMobileControls>().Joystick = GameObject.Find("Movement").GetComponent<Image>();
		objMain.AddComponent<BLevelingCurve>().LevelingCurve = new AnimationCurve();
		// Experience runs from 0 to 1 in fractions, so wholeNumbers is turned back off after
		// Slider sets it.
		Slider objExperience = Slider("Experience", GameObject.Find("MainCanvas").transform, 1);
		objExperience.wholeNumbers = false;
		// Sits near the top, at 640, 700 on the 720-high screen, and reads the slider through
		// BExperienceProgressText.
		GameObject objText = UI("ExperienceText", GameObject.Find("MainCanvas").transform, 640, 700);
		objText.AddComponent<Text>();
		objText.AddComponent<BExperienceProgressText>().ExperienceSlider = objExperience;
	}

	static void MakeWaves()
	{
		// Waves is the same arena with BEnemySpawner and no ending.
		MakeWaveArena<BEnemySpawner>(out CArena objArena);
	}

	// The level's arena, with a wave spawner of the given kind, the tutorial and the achievements.
	static GameObject MakeWaveArena<T>(out CArena objArena) where T : MonoBehaviour, new()
	{
		GameObject objMain = MakeArena(out objArena);
		// The fields are bound at run time, so any T must have all seven below by these names, or
		// the first missing one throws when its line runs.
		dynamic objSpawner = objMain.AddComponent<T>();
		objSpawner.Player = objArena.Player;
		objSpawner.SpawnParticles = objArena.Blank("SpawnParticles");
		// The spawner's Grunt is the Skeleton prefab and its Boss the King.
		objSpawner.Grunt = objArena.Skeleton;
		objSpawner.Archer = objArena.Archer;
		objSpawner.Mage = objArena.Mage;
		objSpawner.Warrior = objArena.Warrior;
		objSpawner.Boss = objArena.King;
		objMain.AddComponent<BTutorial>().TutorialCanvas = objArena.TutorialCanvas;
		objMain.AddComponent<BAchievements>();
		return objMain;
	}

	// What the arenas share, for the scene that adds its own scripts.
	class CArena
	{
		/// <summary>
		/// Filled by MakeArena: Skeleton through King and the three projectiles sit under Prefabs,
		/// while Player, OutsideGround and the two canvases are at the scene's root.
		/// </summary>
		public GameObject Player, Skeleton, Archer, Mage, Warrior, King, Arrow, LightningBolt, ChaosBall, TutorialCanvas, EndGameCanvas, OutsideGround;
		public Transform Prefabs;
		/// <summary>
		/// A new empty object under the holder on every call, even for a repeated name.
		/// </summary>
		public GameObject Blank(string strName) { return Prefab(strName, Prefabs); }
	}

	// The level's arena: camera, player, ground, canvases and prefabs, with Main holding BSoundFX, BPause and BContinue.
	static GameObject MakeArena(out CArena objArena)
	{
		objArena = new CArena();
		// The holder is made inactive before anything is parented to it, so every prefab below it
		// is inactive too.
		GameObject objHolder = new GameObject("Prefabs");
		objHolder.SetActive(false);
		objArena.Prefabs = objHolder.transform;

		MakeCamera().GetComponent<Camera>().farClipPlane = 50;
		// Main must exist before the canvases, since the Pause, Resume and Title buttons take
		// their listeners from its BPause.
		GameObject objMain = MakeMain(true);

		GameObject objMainCanvas = UI("MainCanvas", null, 0, 0);
		objMainCanvas.AddComponent<Canvas>();
		// Movement and DirectionalButton overlap at lower left, and Attack and AttackSword at
		// lower right, in the 1280 by 720 layout.
		UI("Movement", objMainCanvas.transform, 150, 150).AddComponent<Image>();
		RectTransform objDirectional = (RectTransform)UI("DirectionalButton", objMainCanvas.transform, 150, 150).transform;
		objDirectional.gameObject.AddComponent<Image>();
		UI("Attack", objMainCanvas.transform, 1130, 150).AddComponent<Image>();
		UI("AttackSword", objMainCanvas.transform, 1130, 150).AddComponent<Image>();
		UI("Wave", objMainCanvas.transform, 640, 680).AddComponent<Text>();
		Button("Pause", objMainCanvas.transform, objMain.GetComponent<BPause>().TogglePause);

		GameObject objPauseCanvas = Canvas("PauseCanvas");
		Button("Resume", objPauseCanvas.transform, objMain.GetComponent<BPause>().TogglePause);
		Button("Title", objPauseCanvas.transform, objMain.GetComponent<BPause>().ReturnToTitleScreen);
		objMain.GetComponent<BPause>().PauseCanvas = objPauseCanvas;

		BContinue objContinue = objMain.GetComponent<BContinue>();
		objContinue.ContinueCanvas = Canvas("ContinueCanvas");
		// The continue slider runs from 0 to 1 in fractions.
		objContinue.ContinueSlider = Slider("ContinueSlider", objContinue.ContinueCanvas.transform, 1);
		objContinue.ContinueSlider.wholeNumbers = false;
		objContinue.WatchAdButton = Button("WatchAd", objContinue.ContinueCanvas.transform, objContinue.WatchAd);
		// The watch-ad label is a child of its button.
		UI("WatchAdText", objContinue.WatchAdButton.transform, 0, 0).AddComponent<Text>();
		objContinue.PayMoonbeamsButton = Button("PayMoonbeams", objContinue.ContinueCanvas.transform, objContinue.PayMoonbeams);
		objContinue.MoonbeamCost = UI("MoonbeamCost", objContinue.ContinueCanvas.transform, 640, 300).AddComponent<Text>();
		objContinue.ShopCanvas = Canvas("ShopCanvas");
		// The shop's close button only hides the shop canvas again.
		Button("CloseShop", objContinue.ShopCanvas.transform, () => objContinue.ShopCanvas.SetActive(false));
		// Built with UI, not Canvas, so it starts active; BTutorial then shows it only while the
		// tutorial option is on.
		objArena.TutorialCanvas = UI("TutorialCanvas", null, 0, 0);
		objArena.TutorialCanvas.AddComponent<Canvas>();
		objArena.EndGameCanvas = Canvas("EndGameCanvas");

		GameObject objGround = new GameObject("Ground");
		BoxCollider objBox = objGround.AddComponent<BoxCollider>();
		// The box is 24 wide and deep and 1 high, centred 0.5 down, so its top is the plane y = 0
		// from -12 to 12.
		objBox.center = new Vector3(0, -0.5f, 0);
		objBox.size = new Vector3(24, 1, 24);
		// Water and fog sit 1 below the ground and the back wall 14 ahead; in Level, BEndGame
		// takes their transforms.
		new GameObject("Water").transform.position = new Vector3(0, -1, 0);
		new GameObject("WaterFog").transform.position = new Vector3(0, -1, 0);
		new GameObject("BackWall").transform.position = new Vector3(0, 0, 14);
		objArena.OutsideGround = new GameObject("OutsideGround");
		objArena.OutsideGround.SetActive(false);

		// The player loops Idle and Run; Stab and TakeDamage play once for 0.5 s, Chop once for 1
		// s.
		GameObject objPlayer = Character("Player", null, "sword", "Idle", "Run");
		objPlayer.tag = "Player";
		Clips(objPlayer.GetComponent<Animation>(), WrapMode.Once, 0.5f, "Stab", "TakeDamage");
		Clips(objPlayer.GetComponent<Animation>(), WrapMode.Once, 1, "Chop");
		BPlayer objBPlayer = objPlayer.AddComponent<BPlayer>();
		objBPlayer.DirectionalButton = objDirectional;
		objBPlayer.PowerAttackReady = objArena.Blank("PowerAttackReady");
		objBPlayer.HitParticles = objArena.Blank("HitParticles");
		// The player's death sound is the same clip object as Main's BSoundFX holds.
		objBPlayer.PlayerDeath = objMain.GetComponent<BSoundFX>().PlayerDeath;
		// A child light that moves with the player.
		GameObject objIndicator = new GameObject("AttackRangeIndicator");
		objIndicator.transform.parent = objPlayer.transform;
		objIndicator.AddComponent<Light>();
		objIndicator.AddComponent<BPointLightColour>();
		objArena.Player = objPlayer;

		// The projectiles are built before the enemies, because Enemy copies these references into
		// each BEnemy.
		objArena.Arrow = Prefab("Arrow", objHolder.transform);
		objArena.Arrow.AddComponent<BArrow>();
		objArena.Arrow.AddComponent<Rigidbody>().useGravity = false;
		objArena.Arrow.AddComponent<CapsuleCollider>().radius = 0.25f;
		objArena.Arrow.AddComponent<Renderer>();
		// The bolt reaches from 3 to 6 in front of the mage, toward the player.
		objArena.LightningBolt = Prefab("LightningBolt", objHolder.transform);
		objArena.LightningBolt.AddComponent<BLightningBolt>();
		CapsuleCollider objBoltCollider = objArena.LightningBolt.AddComponent<CapsuleCollider>();
		objBoltCollider.isTrigger = true;
		objBoltCollider.enabled = false;
		objBoltCollider.radius = 1.5f;
		objBoltCollider.center = new Vector3(0, 0, -3);
		objArena.LightningBolt.AddComponent<Renderer>();
		objArena.ChaosBall = Prefab("ChaosBall", objHolder.transform);
		// The chaos ball gets its own explosion prefab.
		objArena.ChaosBall.AddComponent<BChaosBall>().ChaosExplosion = objArena.Blank("ChaosExplosion");
		objArena.ChaosBall.AddComponent<Rigidbody>().useGravity = false;
		objArena.ChaosBall.AddComponent<CapsuleCollider>();

		// Skeleton and Warrior add a looping Charge, and the King adds Roar and Attack2.
		objArena.Skeleton = Enemy(objArena, "Skeleton", "sword", "Charge");
		objArena.Archer = Enemy(objArena, "Archer", "sword");
		objArena.Mage = Enemy(objArena, "Mage", "staff");
		objArena.Warrior = Enemy(objArena, "Warrior", "shield", "Charge");
		objArena.King = Enemy(objArena, "King", "sword", "Roar", "Attack2");
		// Set after Enemy has added BEnemy; the other enemies keep its default health.
		objArena.King.GetComponent<BEnemy>().HealthPoints = 20;
		return objMain;
	}

	/// <summary>
	/// Builds one enemy prefab under the holder with the clips all enemies share plus any extras:
	/// Charge loops, the rest play once, and Roar lasts 2 s against 1 s for the others, so the
	/// King's Roar and Attack2 become once-only clips of 2 s and 1 s. Arrow, bolt and chaos ball
	/// are shared by all enemies, while Flash and Roar are new blanks for each.
	/// </summary>
	static GameObject Enemy(CArena objArena, string strName, string strWeapon, params string[] astrExtraClips)
	{
		GameObject objEnemy = Character(strName, objArena.Prefabs, strWeapon, "Run", "Laugh");
		objEnemy.tag = "Enemy";
		Animation objAnimation = objEnemy.GetComponent<Animation>();
		Clips(objAnimation, WrapMode.Once, 1, "Attack");
		Clips(objAnimation, WrapMode.Once, 0.5f, "TakeDamage");
		Clips(objAnimation, WrapMode.ClampForever, 1, "Die");
		foreach (string strClip in astrExtraClips)
		{
			Clips(objAnimation, strClip == "Charge" ? WrapMode.Loop : WrapMode.Once, strClip == "Roar" ? 2 : 1, strClip);
		}
		BEnemy objBEnemy = objEnemy.AddComponent<BEnemy>();
		objBEnemy.Arrow = objArena.Arrow;
		objBEnemy.LightningBolt = objArena.LightningBolt;
		objBEnemy.Flash = objArena.Blank("Flash");
		objBEnemy.Roar = objArena.Blank("Roar");
		objBEnemy.ChaosBall = objArena.ChaosBall;
		return objEnemy;
	}

	// A body and its weapon, each with a renderer, as BEnemy's tint reads them.
	static GameObject Model(string strName, Transform objParent, string strWeapon)
	{
		GameObject objModel = new GameObject(strName);
		objModel.transform.parent = objParent;
		// Three renderer children: Model("Mage", parent, "staff") gives Skeletonl_base, Mage_body
		// and staff.
		foreach (string strPart in new[] { "Skeletonl_base", strName + "_body", strWeapon })
		{
			GameObject objPart = new GameObject(strPart);
			objPart.transform.parent = objModel.transform;
			objPart.AddComponent<Renderer>();
		}
		return objModel;
	}

	static GameObject Character(string strName, Transform objParent, string strWeapon, params string[] astrLoops)
	{
		GameObject objCharacter = Model(strName, objParent, strWeapon);
		// Adds physics and looping 1 s clips: a Rigidbody with drag 2 and a capsule raised 1 above
		// the pivot.
		objCharacter.AddComponent<Rigidbody>().drag = 2;
		objCharacter.AddComponent<CapsuleCollider>().center = new Vector3(0, 1, 0);
		Clips(objCharacter.AddComponent<Animation>(), WrapMode.Loop, 1, astrLoops);
		return objCharacter;
	}

	static void Clips(Animation objAnimation, WrapMode objWrap, float sngLength, params string[] astrNames)
	{
		foreach (string strName in astrNames)
		{
			// Each clip is stored under its own name, so animations are played by these names.
			objAnimation.AddClip(new AnimationClip { name = strName, length = sngLength, wrapMode = objWrap }, strName);
		}
	}

	static GameObject Prefab(string strName, Transform objHolder)
	{
		GameObject objPrefab = new GameObject(strName);
		objPrefab.transform.parent = objHolder;
		return objPrefab;
	}

	static GameObject MakeCamera()
	{
		GameObject objCamera = new GameObject("Main Camera");
		// Tagged MainCamera so Camera.main finds it, which CHost.Show reads for the music.
		objCamera.tag = "MainCamera";
		// Set 12 back and 10 up, pitched 40 degrees down toward the arena.
		objCamera.transform.position = new Vector3(0, 10, -12);
		objCamera.transform.eulerAngles = new Vector3(40, 0, 0);
		objCamera.AddComponent<Camera>();
		AudioSource objMusic = objCamera.AddComponent<AudioSource>();
		objMusic.clip = new AudioClip { name = "Music" };
		// Music starts at once; the second AudioSource has no clip.
		objMusic.Play();
		objCamera.AddComponent<AudioSource>();
		objCamera.AddComponent<Animator>();
		return objCamera;
	}

	// Main with its sound effects; an arena's also pauses and continues.
	static GameObject MakeMain(bool blnArena)
	{
		GameObject objMain = new GameObject("Main");
		BSoundFX objSound = objMain.AddComponent<BSoundFX>();
		objSound.MenuNavigation = new AudioClip { name = "MenuNavigation" };
		objSound.PlayerDeath = new AudioClip { name = "PlayerDeath" };
		objSound.EnemyHit = new AudioClip { name = "EnemyHit" };
		objSound.ArcherAttack = new AudioClip { name = "ArcherAttack" };
		objSound.MageAttack = new AudioClip { name = "MageAttack" };
		objSound.SwordAttack = new AudioClip { name = "SwordAttack" };
		objSound.Roar = new AudioClip { name = "Roar" };
		// Only arenas get BPause and BContinue, which MakeArena then wires to its canvases.
		if (blnArena)
		{
			objMain.AddComponent<BPause>();
			objMain.AddComponent<BContinue>();
		}
		return objMain;
	}

	static GameObject UI(string strName, Transform objParent, float sngX, float sngY)
	{
		// The RectTransform is given at creation, so UI objects have one in place of a plain
		// Transform.
		GameObject objUI = new GameObject(strName, typeof(RectTransform));
		objUI.transform.parent = objParent;
		// Coordinates are pixels of the 1280 by 720 screen; a null parent leaves the object at the
		// root.
		objUI.transform.position = new Vector3(sngX, sngY, 0);
		return objUI;
	}

	static GameObject Canvas(string strName)
	{
		GameObject objCanvas = UI(strName, null, 0, 0);
		objCanvas.AddComponent<Canvas>();
		// Every canvas made here starts inactive until a script shows it.
		objCanvas.SetActive(false);
		return objCanvas;
	}

	static Button Button(string strName, Transform objParent, UnityAction objClick)
	{
		// Every button sits at the screen's centre.
		GameObject objButton = UI(strName, objParent, 640, 360);
		objButton.AddComponent<Image>();
		Button objBButton = objButton.AddComponent<Button>();
		objBButton.onClick.AddListener(objClick);
		return objBButton;
	}

	static Slider Slider(string strName, Transform objParent, float sngMax)
	{
		Slider objSlider = UI(strName, objParent, 640, 360).AddComponent<Slider>();
		objSlider.maxValue = sngMax;
		// Whole numbers by default; callers that want fractions turn it off afterwards.
		objSlider.wholeNumbers = true;
		return objSlider;
	}

	static Toggle Toggle(string strName, Transform objParent, UnityAction objFlip)
	{
		Toggle objToggle = UI(strName, objParent, 640, 360).AddComponent<Toggle>();
		// The new on or off value is dropped; the action only hears that the toggle changed.
		objToggle.onValueChanged.AddListener(blnOn => objFlip());
		return objToggle;
	}
}
