using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The game's scenes in code, as Unity's scene files would hold them: the objects the scripts'
/// fields and GameObject.Find calls need, with the UI events wired as the inspector would. Art
/// is a blank placeholder.
/// </summary>
public static class Scenes
{
	/// <summary>Hands the scenes to the scene manager in build order: MainMenu, Stage1 to Stage10, GameOver.</summary>
	public static void Register()
	{
		// Select gives each lambda its own n, so the builder of Stage3 calls Stage(3). With
		// MainMenu first, StageN gets build index N and GameOver gets index 11.
		var stages = Enumerable.Range(1, 10).Select(n => ("Stage" + n, (Action)(() => Stage(n))));
		// GameOver builds nothing, so loading it only empties the scene.
		SceneManager.SetBuildScenes(new[] { ("MainMenu", (Action)MainMenu) }.Concat(stages).Append(("GameOver", () => { })).ToArray());
	}

	static GameObject Make(string name, params Type[] parts)
	{
		var go = new GameObject(name);
		// Components are added after the Transform, in the order given, so a type listed twice, as
		// BoxCollider is for hero, gives two components.
		foreach (Type part in parts) go.AddComponent(part);
		return go;
	}

	/// <summary>Puts the object, or its component of the field's type, into the script's field.</summary>
	static GameObject Fill(object script, string field, GameObject go)
	{
		// GetField finds public fields only, so a misspelt or private field gives null and the
		// next line throws. When the object lacks a component of the field's type, the field is
		// set to null.
		var info = script.GetType().GetField(field);
		info.SetValue(script, info.FieldType == typeof(GameObject) ? go : go.GetComponent(info.FieldType));
		return go;
	}

	/// <summary>
	/// The new object takes the field's name, so Fill(menu, "stage3", ...) makes an object named
	/// stage3 that the host can press by that name.
	/// </summary>
	static GameObject Fill(object script, string field, params Type[] parts) => Fill(script, field, Make(field, parts));

	static void Clips(object script, params string[] fields)
	{
		foreach (string field in fields) script.GetType().GetField(field).SetValue(script, new AudioClip { name = field });
	}

	static void OnClick(GameObject button, Action call) => button.GetComponent<Button>().onClick.AddListener(call);

	static void MainMenu()
	{
		Make("Main Camera", typeof(AudioSource));
		Make("ProductPurchaseManager", typeof(ProductPurchaseManager));
		var menu = Make("MenuController", typeof(MenuController)).GetComponent<MenuController>();
		Fill(menu, "mainMenu");
		// These panels start inactive, so Find misses them until they are shown, while the host's
		// Named still reaches them through Engine.Objects.
		foreach (string panel in new[] { "optionsMenu", "levelSelection", "levelSwipe" }) Fill(menu, panel).SetActive(false);
		for (int n = 1; n <= 10; n++)
		{
			// The for loop shares one n, which is 11 when the loop ends; without this copy every
			// stage button would call switchScene(11).
			int stage = n;
			var button = Fill(menu, "stage" + n, typeof(Button), typeof(Image));
			button.GetComponent<Image>().mainTexture = new Texture2D(1, 1);
			OnClick(button, () => menu.switchScene(stage));
			if (n > 1) Fill(menu, "stageLock" + n);
		}
		// sceneName is read when the button is clicked, not when the scene is built.
		OnClick(Fill(menu, "continueButton", typeof(Button)), () => menu.onContinueScene(menu.sceneName));
		OnClick(Make("showOptionsMenu", typeof(Button)), menu.showOptionsMenu);
		OnClick(Make("showLevelSelection", typeof(Button)), menu.showLevelSelection);
		OnClick(Make("showMainMenu", typeof(Button)), menu.showMainMenu);
		OnClick(Make("leaveReview", typeof(Button)), menu.leaveReview);

		var toggles = new (string field, Action<GameObject> call)[] {
			("fast", menu.setGraphicsFast), ("good", menu.setGraphicsGood), ("beautiful", menu.setGraphicsBeautiful),
			("soundButton", menu.setAudio), ("difficultyButton", menu.setDifficulty) };
		foreach (var (field, call) in toggles)
		{
			var toggle = Fill(menu, field, typeof(Toggle));
			// The listener ignores the new bool and passes the toggle's object. toggle is declared
			// inside the loop, so each listener keeps its own.
			toggle.GetComponent<Toggle>().onValueChanged.AddListener(_ => call(toggle));
		}
		var music = Fill(menu, "musicButton", typeof(Slider));
		music.GetComponent<Slider>().onValueChanged.AddListener(_ => menu.setMusic(music));
	}

	static void Stage(int number)
	{
		var hero = Make("hero", typeof(makeRun), typeof(collisionDetect), typeof(Rigidbody), typeof(BoxCollider), typeof(BoxCollider), typeof(AudioSource));
		var run = hero.GetComponent<makeRun>();
		var collision = hero.GetComponent<collisionDetect>();
		run.stageValue = number;
		run.totalEnemy = 1;
		Fill(run, "audio", hero);
		Fill(run, "hero", hero);
		Fill(collision, "hero", hero);
		Clips(run, "gotHurt", "isHealting", "land", "won");

		// One model object serves as run's geru3dIdle, as collision's geru3dJump and as the owner
		// of the characterActions script.
		var model = Fill(run, "geru3dIdle", typeof(Animator), typeof(characterActions), typeof(AudioSource));
		Fill(collision, "geru3dJump", model);
		var actions = model.GetComponent<characterActions>();
		Fill(actions, "soundEffects", model);
		Fill(actions, "hero", hero);
		Fill(actions, "powerMain1");
		Fill(actions, "powerMain2");
		var explosion = Fill(actions, "Explosion");
		// The ball object is named ErekiBallLeft rather than after its field, and its script
		// shares the one Explosion object with actions and, further down, with the enemy.
		var ball = Fill(actions, "powerBall", Make("ErekiBallLeft", typeof(Rigidbody), typeof(powerCollision)));
		Fill(ball.GetComponent<powerCollision>(), "Explosion", explosion);
		// Two separate objects share the name fist, so Find returns the one made first, the one
		// filled into punchRigid.
		Fill(actions, "punchRigid", Make("fist"));
		Fill(actions, "punch2Rigid", Make("fist"));
		Fill(actions, "kick1Rigid", Make("kick1"));
		Fill(actions, "kick2Rigid", Make("kick2"));
		Clips(actions, "step1", "step2", "punch", "kick1", "kick2", "auraPower", "jetShoes");

		Fill(run, "jetBoot1", typeof(ParticleSystem));
		Fill(run, "jetBoot2", typeof(ParticleSystem));
		Fill(run, "trailLeft", typeof(TrailRenderer));
		Fill(run, "trailRight", typeof(TrailRenderer));
		Fill(run, "myEventSystemRight", typeof(EventSystem));
		Fill(run, "gameRod");
		Fill(run, "time", typeof(Text));
		Fill(run, "healthTitle", typeof(Text));
		Fill(run, "healthBar");
		Fill(run, "textSuggestionFinish");
		Make("VictoryBlast");
		Make("MessageBoxHero", typeof(TextMesh));
		Make("MessageBoxRobot", typeof(TextMesh));

		var camera = Make("Main Camera", typeof(AudioSource), typeof(camCollision));
		// The camera starts at the same point as MainCameraBackPosition, (-6, 3, -10), with its
		// AudioSource already playing.
		camera.GetComponent<AudioSource>().Play();
		Fill(run, "camera", camera);
		camera.transform.position = new Vector3(-6, 3, -10);
		Make("MainCameraBackPosition").transform.position = new Vector3(-6, 3, -10);
		Make("CameraJumpPointRight").transform.position = new Vector3(0, 4, -8);
		Make("CameraPower").transform.position = new Vector3(3, 2, -6);

		Fill(collision, "rock", Make("movingRock", typeof(Animation)));
		Fill(collision, "rock2", Make("movingRock2", typeof(Animation)));
		// meteoreShower starts inactive, so Find skips it until something activates it.
		Fill(collision, "meteoreShower").SetActive(false);
		foreach (string surface in new[] { "ground", "fightGround", "wall" }) Make(surface, typeof(Renderer));
		Make("breakwall", typeof(BoxCollider));

		var enemyObject = Make("WarriorAnimationDemoFREE", typeof(WarriorAnimationDemoFREE), typeof(Animator), typeof(AudioSource));
		enemyObject.transform.position = new Vector3(20, 0, 0);
		var enemy = enemyObject.GetComponent<WarriorAnimationDemoFREE>();
		enemy.warrior = WarriorAnimationDemoFREE.Warrior.Mage;
		Fill(enemy, "animator", enemyObject);
		Fill(enemy, "audio", enemyObject);
		Fill(enemy, "target", hero);
		Fill(enemy, "Explosion", explosion);
		foreach (string field in new[] { "lightning", "lightTarget", "lightEmitter", "deadExplode" }) Fill(enemy, field);
		Clips(enemy, "hurt", "discoveredPlayer");
		Make("skillAttack2");

		var pause = Make("pauseSound", typeof(pauseSound)).GetComponent<pauseSound>();
		Fill(pause, "pauseMenu");
		var soundToggle = Fill(pause, "soundToggle", typeof(Toggle));
		soundToggle.GetComponent<Toggle>().onValueChanged.AddListener(_ => pause.setAudio(soundToggle));
		OnClick(Make("callResume", typeof(Button)), pause.callResume);
		OnClick(Make("callReset", typeof(Button)), pause.callReset);
		OnClick(Make("callMainMenu", typeof(Button)), pause.callMainMenu);

		Make("StageCompleted");
		// Play with no clip name still makes isPlaying true, so this animation counts as running
		// from the start.
		Make("botCollision", typeof(botCollision), typeof(Animation)).GetComponent<Animation>().Play();
		// One triangle, indices 0 1 2, with all three normals up. The show command on
		// ReverseNormals prints both, which reveals whether its script changed the mesh.
		var mesh = new Mesh { normals = new[] { Vector3.up, Vector3.up, Vector3.up }, subMeshCount = 1 };
		mesh.SetTriangles(new[] { 0, 1, 2 }, 0);
		Make("ReverseNormals", typeof(ReverseNormals), typeof(MeshFilter), typeof(MeshCollider)).GetComponent<MeshFilter>().mesh = mesh;
	}
}
