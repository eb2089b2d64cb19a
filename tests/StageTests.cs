/*
 * Plays stage scenes to check the hero: opening messages, movement, jumps, power throws, kicks and
 * punches, hazard damage and health regain, death with its video offer, camera moves, triggers,
 * ground kinds and finishing a stage. Tests start a scene, hold keys for frames, fake contacts or
 * send animation-event messages by name, then check the hero's flags, animator state, PlayerPrefs
 * and the active scene. The helpers share the late-death and enemy-kill sequences.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;
using static Game;

public class StageTests
{
	[Fact]
	public void FirstStartShowsTheHeroMessageThenTheBots()
	{
		Start(1, () => PlayerPrefs.SetFloat("music", 0.4f));
		Assert.Equal(0.4f, Get<AudioSource>("Main Camera").volume);
		Assert.False(Get("VictoryBlast").activeSelf);
		Assert.Equal("Seems Dark Here!!", Get<TextMesh>("MessageBoxHero").text);
		Assert.True(Get("MessageBoxHero").activeSelf);
		Assert.False(Get("MessageBoxRobot").activeSelf);
		// The hero's message is gone after 510 frames with the robot's shown; 1010 frames more
		// hide it too.
		Engine.Frames(510);
		Assert.False(Get("MessageBoxHero").activeSelf);
		Assert.True(Get("MessageBoxRobot").activeSelf);
		Engine.Frames(1010);
		Assert.False(Get("MessageBoxRobot").activeSelf);
	}

	[Fact]
	public void OpeningMessagesShowOnlyTheFirstTime()
	{
		// A saved StageMessage2 flag skips both messages in stage 2.
		Start(2, () => PlayerPrefs.SetInt("StageMessage2", 1));
		Assert.False(Get("MessageBoxHero").activeSelf);
		Engine.Frames(510);
		Assert.False(Get("MessageBoxRobot").activeSelf);
	}

	[Fact]
	public void KeysMoveAndTurnTheHeroThenReturnToIdle()
	{
		Start(1);
		// Ten frames of w plus the release frame end at x 4, back in idle.
		Keys("w", 10);
		Assert.Equal(new Vector3(4, 0, 0), Hero.transform.position);
		Assert.Equal("idle", State("geru3dIdle"));
		Keys("s", 5);
		Assert.Equal(new Vector3(3, 0, 0), Hero.transform.position);
		Keys("a", 5);
		// The a key moves along z, not x.
		Assert.Equal(new Vector3(3, 0, 1), Hero.transform.position);
		// The on-screen walk handler is called directly and leaves the walking state on.
		Hero.onRightWalkButtonEvent();
		Assert.Equal("walking", State("geru3dIdle"));
		Keys("e");
		Assert.NotEqual(0f, Hero.transform.rotation.y);
		var before = Hero.transform.position;
		// While kicking, five frames of held w keep kick2 and leave the hero where it was.
		Keys("k");
		Engine.Frames(5, new[] { "w" });
		Assert.Equal("kick2", State("geru3dIdle"));
		Assert.Equal(before, Hero.transform.position);
	}

	[Fact]
	public void JumpDoubleJumpAndLanding()
	{
		Start(1);
		// The first jump gives velocity 5, 7, 0; a second space during it sets doubleJump and 15,
		// 42, 0.
		Keys("space", 2);
		Assert.True(Hero.jumping);
		Assert.False(Hero.doubleJump);
		Assert.Equal("jumpup", State("geru3dIdle"));
		Assert.Equal(new Vector3(5, 7, 0), Hero.GetComponent<Rigidbody>().velocity);
		Assert.True(Get("jetBoot1").activeSelf && Get<ParticleSystem>("jetBoot1").enableEmission);
		Assert.True(Get<TrailRenderer>("trailLeft").enabled);
		Keys("space");
		Assert.True(Hero.doubleJump);
		Assert.Equal(new Vector3(15, 42, 0), Hero.GetComponent<Rigidbody>().velocity);
		// Landing plays jumpdown, then 62 frames later idle, with jumping cleared and the boot
		// effect off.
		Touch("hero", "ground");
		Engine.Frames();
		Assert.Equal("jumpdown", State("geru3dIdle"));
		Engine.Frames(62);
		Assert.Equal("idle", State("geru3dIdle"));
		Assert.False(Hero.jumping);
		Assert.False(Get("jetBoot1").activeSelf);
	}

	[Fact]
	public void PowerThrowClonesThePushedBallAndFreesTheHero()
	{
		Start(1);
		Keys("p");
		Assert.True(Hero.throwingPower);
		Assert.Equal("fireball", State("geru3dIdle"));
		// The throw clones the hidden ball and pushes it along geru3dIdle's forward at 1200.
		Call("geru3dIdle", "generatePower");
		Assert.True(Get("powerMain1").activeSelf);
		Assert.Equal("auraPower", Get<AudioSource>("geru3dIdle").clip.name);
		Call("geru3dIdle", "throwPower");
		var ball = GameObject.Find("ErekiBallLeft(Clone)");
		Assert.Equal(Get("geru3dIdle").transform.forward * 1200, ball.GetComponent<Rigidbody>().velocity);
		Assert.False(Get("ErekiBallLeft").activeSelf);
		Call("geru3dIdle", "powerOver");
		Engine.Frames();
		Assert.False(Hero.throwingPower);
		Assert.False(Get("powerMain2").activeSelf);
		// A second throw uses fastFireBall, and the first ball's clone is destroyed within 300
		// frames.
		Keys("p");
		Assert.Equal("fastFireBall", State("geru3dIdle"));
		Engine.Frames(300);
		Assert.False(ball);
	}

	[Fact]
	public void KickAndPunchAlternateAndSwitchOneHitZoneOn()
	{
		Start(1);
		Keys("k");
		Assert.Equal("kick2", State("geru3dIdle"));
		var actions = Get<characterActions>("geru3dIdle");
		Assert.True(actions.attacking);
		Call("geru3dIdle", "kick1Activate");
		// Only one hit zone is active at a time: the punch turns kick1 off, and attackDone clears
		// the zone and attacking.
		Assert.True(actions.kick1Rigid.activeSelf);
		Call("geru3dIdle", "punchActivate");
		Assert.True(actions.punchRigid.activeSelf);
		Assert.False(actions.kick1Rigid.activeSelf);
		Call("geru3dIdle", "playKick1");
		Assert.Equal("kick1", actions.soundEffects.clip.name);
		Call("geru3dIdle", "attackDone");
		Assert.False(actions.attacking || actions.punchRigid.activeSelf);
		Keys("k");
		// Kicks alternate, kick2 first and kick1 next.
		Assert.Equal("kick1", State("geru3dIdle"));
		Call("geru3dIdle", "attackDone");
		Keys("j");
		Assert.Equal("punch2", State("geru3dIdle"));
	}

	[Theory]
	[InlineData("Lava_diffuse")]
	[InlineData("Meteor(Clone)")]
	public void LavaHurtsEvery27FramesAndHealthComesBackSlowly(string hazard)
	{
		Start(1);
		// Either hazard drops health to 65 at once and to 20 after 27 more frames; 62 frames away
		// from it win back one point, shown as a bar scale of 0.21 and Health 21%.
		Touch("hero", hazard);
		Assert.Equal(65, Hero.heroHealth);
		Engine.Frames(27);
		Assert.Equal(20, Hero.heroHealth);
		Touch("hero", hazard, false);
		Engine.Frames(62);
		Assert.Equal(21, Hero.heroHealth);
		Assert.Equal(0.21f, Get("healthBar").transform.localScale.x, 3);
		Assert.Equal("Health 21%", Get<Text>("healthTitle").text);
		Assert.Equal("Stage Time 0:01", Get<Text>("time").text);
	}

	/// <summary>
	/// Dying after 3610 frames brings up the video offer, which the death at the start of the first
	/// death test does not draw.
	/// </summary>
	static void DieAfterAMinute()
	{
		Start(1);
		Engine.Frames(3610);
		Touch("hero", "SawBlade");
		Engine.Frames();
		Assert.True(Drawn("Gain 50% health by viewing below Video?"));
	}

	/// <summary>
	/// The reload comes between 115 and 121 frames after death: the old hero still exists at 115
	/// and is destroyed by 121.
	/// </summary>
	static void AssertRestartsAfter120Frames()
	{
		var hero = Hero;
		Engine.Frames(115);
		Assert.True(hero);
		Engine.Frames(6);
		Assert.False(hero);
		Assert.Equal("Stage1", Scene);
	}

	[Fact]
	public void DeathKnocksOutAndTheFinishedVideoBringsTheHeroBack()
	{
		Start(1);
		Hero.heroHealth = 0;
		Engine.Frames();
		Assert.True(Hero.playerDead);
		Assert.Equal("knockout", State("geru3dIdle"));
		Assert.Empty(Engine.Drawn);
		AssertRestartsAfter120Frames();

		DieAfterAMinute();
		// A finished video, clicked within one frame, restores time scale 1 and revives the hero
		// in idle with 50 health.
		Engine.Frames(1, null, "View Video");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Hero.playerDead);
		Assert.Equal(50, Hero.heroHealth);
		Assert.Equal("idle", State("geru3dIdle"));
	}

	[Fact]
	public void VideoNotReadyKnocksOutAndRestarts()
	{
		DieAfterAMinute();
		// The ad now reports not ready, so the message is drawn and the knockout continues.
		Advertisement.SetForTests(false, ShowResult.Finished);
		Click("View Video");
		Assert.True(Drawn("Video wasnt ready. Try again next time."));
		Assert.Equal("knockout", State("geru3dIdle"));
		AssertRestartsAfter120Frames();
	}

	[Fact]
	public void SkippedVideoLeavesTheHeroDeadAndRestarts()
	{
		DieAfterAMinute();
		// A skipped video leaves the hero dead and the stage restarts.
		Advertisement.SetForTests(true, ShowResult.Skipped);
		Click("View Video");
		Assert.True(Hero.playerDead);
		AssertRestartsAfter120Frames();
	}

	[Fact]
	public void DecliningTheVideoKnocksOutAndRestarts()
	{
		DieAfterAMinute();
		Click("No, I will try again!");
		Assert.Equal("knockout", State("geru3dIdle"));
		Assert.Empty(Engine.Drawn);
		AssertRestartsAfter120Frames();
	}

	[Fact]
	public void CameraFollowsToTheJumpPointThenBack()
	{
		Start(1);
		var camera = Get("Main Camera").transform;
		var back = Get("MainCameraBackPosition").transform.position;
		var jump = Get("CameraJumpPointRight").transform.position;
		Keys("space");
		// One jump frame moves the camera 0.12 from the back position toward the jump point; after
		// landing and 300 frames it is exactly back, and a power throw moves it toward
		// CameraPower.
		Assert.Equal(Vector3.Distance(back, jump) - 0.12f, Vector3.Distance(camera.position, jump), 3);
		Touch("hero", "ground");
		Engine.Frames(300);
		Assert.Equal(back, camera.position);
		Keys("p");
		Assert.True(Vector3.Distance(camera.position, Get("CameraPower").transform.position) < Vector3.Distance(back, Get("CameraPower").transform.position));
	}

	[Theory]
	[InlineData("Lava_diffuse", 35)]
	[InlineData("Meteor(Clone)", 35)]
	[InlineData("Fire(Clone)", 25)]
	[InlineData("Fire", 25)]
	[InlineData("Cannon", 25)]
	[InlineData("Shuriken01", 100)]
	[InlineData("Obstacle", 101)]
	[InlineData("SawBlade", 100)]
	[InlineData("TargetMagic", 25)]
	[InlineData("2Handed-Sword", 30)]
	public void EachHazardTakesItsHealth(string hazard, int damage)
	{
		Start(1);
		// Damage is subtracted without a floor, so the Obstacle's 101 leaves -1; 100 or more marks
		// the hero dead one frame later.
		Engine.Frames(60);
		Touch("hero", hazard);
		Assert.Equal(100 - damage, Hero.heroHealth);
		Engine.Frames();
		Assert.Equal(damage >= 100, Hero.playerDead);
	}

	[Fact]
	public void FireAndObstacleExplodeAndWeaponsHitOnce()
	{
		Start(1);
		Touch("hero", "Obstacle");
		Assert.True(GameObject.Find("Explosion(Clone)"));
		Start(1);
		Touch("hero", "2Handed-Sword");
		Assert.True(Hero.gotHit);
		Assert.Equal("gothit", State("geru3dIdle"));
		// The sword is destroyed on contact, so it hits only once.
		Assert.Null(GameObject.Find("2Handed-Sword"));
	}

	[Fact]
	public void BarrierRestartsTheStage()
	{
		Start(1);
		var hero = Hero;
		Touch("hero", "Barrier");
		Engine.Frames();
		Assert.False(hero);
		Assert.Equal("Stage1", Scene);
	}

	[Fact]
	public void TriggersDropTheHeroMoveTheRockAndSpawnMeteors()
	{
		Start(1);
		// The falling trigger is removed after use; the moving rock sets hasLanded and starts its
		// animation, and 610 frames later two meteor showers are active.
		Touch("hero", "fallingNextStage");
		Assert.True(Hero.jumping);
		Assert.Equal("falling", State("geru3dIdle"));
		Assert.Null(GameObject.Find("fallingNextStage"));
		Touch("hero", "movingRock");
		Assert.True(Hero.hasLanded);
		Assert.True(Get<Animation>("movingRock").IsPlaying("RockOnLavaMoving"));
		Engine.Frames(610);
		Assert.Equal(2, Engine.Objects.Count(o => o.name == "meteoreShower(Clone)" && o.activeSelf));
	}

	[Fact]
	public void GroundKindsSwitchCollidersAndRotationLocks()
	{
		Start(1);
		var colliders = Hero.GetComponents<BoxCollider>();
		var body = Hero.GetComponent<Rigidbody>();
		// The slope switches to the second box collider and frees Z rotation; leaving it restores
		// the first and freezes all rotation, while ground frees Y.
		Touch("hero", "slopeGround");
		Engine.Frames();
		Assert.True(colliders[1].enabled && !colliders[0].enabled);
		Assert.Equal(RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY, body.constraints);
		Touch("hero", "slopeGround", false);
		Assert.True(colliders[0].enabled && !colliders[1].enabled);
		Assert.Equal(RigidbodyConstraints.FreezeRotation, body.constraints);
		Touch("hero", "ground");
		Assert.Equal(RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ, body.constraints);
		Touch("hero", "fightGround");
		Assert.True(Hero.characterOnFightGround);
		Touch("hero", "fightGround", false);
		Assert.False(Hero.characterOnFightGround);
		Hero.touchedWall = true;
		Touch("hero", "wall", false);
		Assert.False(Hero.touchedWall);
	}

	static void KillTheEnemy()
	{
		// The frame between lets the first ball be destroyed, so Touch makes a fresh object of
		// that name for the second hit.
		Touch("WarriorAnimationDemoFREE", "ErekiBallLeft(Clone)");
		Engine.Frames();
		Touch("WarriorAnimationDemoFREE", "ErekiBallLeft(Clone)");
	}

	[Fact]
	public void CompletingTheStageSavesTheNextAndFinishedStageLoadsIt()
	{
		Start(1);
		// Reaching the finish with the enemy alive leaves gameOver false.
		Touch("hero", "StageCompleted");
		Assert.False(Hero.gameOver);
		KillTheEnemy();
		Touch("hero", "StageCompleted");
		Assert.True(Hero.gameOver);
		Assert.True(Get("VictoryBlast").activeSelf);
		Assert.Equal("victory", State("geru3dIdle"));
		// Finishing stage 1 saves 2 as the next stage and stops the camera's music; the
		// finishedStage event then loads Stage2.
		Assert.Equal(2, PlayerPrefs.GetInt("stage"));
		Assert.False(Get<AudioSource>("Main Camera").isPlaying);
		Call("geru3dIdle", "finishedStage");
		Engine.Frames();
		Assert.Equal("Stage2", Scene);
	}

	[Fact]
	public void TheLastStageEndsInGameOver()
	{
		Start(10);
		KillTheEnemy();
		Touch("hero", "StageCompleted");
		Assert.True(Hero.gameOver);
		// The last stage saves 0 and goes to the GameOver scene.
		Assert.Equal(0, PlayerPrefs.GetInt("stage"));
		Call("geru3dIdle", "finishedStage");
		Engine.Frames();
		Assert.Equal("GameOver", Scene);
	}

	[Fact]
	public void AStageWithNoFinishTextGoesStraightOn()
	{
		Start(3);
		// Without finish text, finishing still sets gameOver, and finishedStage saves 4 and loads
		// Stage4.
		Hero.textSuggestionFinish = null;
		Touch("hero", "StageCompleted");
		Assert.True(Hero.gameOver);
		Call("geru3dIdle", "finishedStage");
		Engine.Frames();
		Assert.Equal(4, PlayerPrefs.GetInt("stage"));
		Assert.Equal("Stage4", Scene);
	}
}
