/*
 * Drives the stage enemy through noticing the hero on the fight ground, running at the hero in
 * stage 10, dying to kicks and a punch or to two thrown balls, and its animation-event messages.
 * Each test starts a scene through Game.Start, then fakes contacts or advances frames and checks
 * the enemy's sound clip, animator state and the light target.
 */
using UnityEngine;
using Xunit;
using static Game;

public class EnemyTests
{
	static WarriorAnimationDemoFREE Enemy => Get<WarriorAnimationDemoFREE>("WarriorAnimationDemoFREE");

	[Fact]
	public void NoticesTheHeroOnTheFightGroundAndAttacksAfterTheDelay()
	{
		Start(1);
		Touch("hero", "fightGround");
		Engine.Frames();
		// At the default difficulty the hero's starting spot does not draw the cue, while the
		// hard-difficulty test in MenuTests expects the same step to trigger it; walking forward
		// 15 frames does it here.
		Assert.False(Enemy.audio.isPlaying);
		Keys("w", 15);
		Assert.Equal("discoveredPlayer", Enemy.audio.clip.name);
		Enemy.audio.Stop();
		Engine.Frames(150);
		Assert.False(Enemy.audio.isPlaying);
		Assert.False(Get("lightTarget").activeSelf);
		Engine.Frames(40);
		// The attack comes only 190 frames after the cue, and the light target switches on with
		// it.
		Assert.Equal("Attack1", State("WarriorAnimationDemoFREE"));
		Assert.True(Get("lightTarget").activeSelf);
	}

	[Fact]
	public void InTheLastStageItRunsAtTheHero()
	{
		Start(10);
		Keys("w", 15);
		Touch("hero", "fightGround");
		Engine.Frames(60);
		Assert.Equal("Run", State("WarriorAnimationDemoFREE"));
		Assert.Equal(15, Enemy.transform.position.x, 3);
	}

	[Fact]
	public void KicksAndAPunchKillItAndTheKillIsCounted()
	{
		Start(1);
		Touch("WarriorAnimationDemoFREE", "kick1");
		Touch("WarriorAnimationDemoFREE", "kick2");
		Assert.Equal("GotShock", State("WarriorAnimationDemoFREE"));
		Assert.Equal("hurt", Enemy.audio.clip.name);
		Assert.True(Get("WarriorAnimationDemoFREE").activeSelf);
		Touch("WarriorAnimationDemoFREE", "fist");
		Assert.False(Get("WarriorAnimationDemoFREE").activeSelf);
		Assert.Equal(1, Hero.countKill);
		Assert.True(GameObject.Find("deadExplode(Clone)"));
		Engine.Frames();
		// Get falls back to every object, so the deactivated enemy is still found; one frame later
		// its component is gone.
		Assert.Null(Get("WarriorAnimationDemoFREE").GetComponent<WarriorAnimationDemoFREE>());
	}

	[Fact]
	public void TheThrownBallMakesItAggressiveAndTwoKillIt()
	{
		Start(1);
		Touch("WarriorAnimationDemoFREE", "ErekiBallLeft(Clone)");
		// A ball hit sets the reaction delay to 5, after which touching the fight ground brings
		// the cue within one frame.
		Assert.Equal(5, Enemy.delayReaction);
		Engine.Frames();
		Assert.Null(GameObject.Find("ErekiBallLeft(Clone)"));
		Touch("hero", "fightGround");
		Engine.Frames();
		Assert.Equal("discoveredPlayer", Enemy.audio.clip.name);
		Touch("WarriorAnimationDemoFREE", "ErekiBallLeft(Clone)");
		Assert.Equal(1, Hero.countKill);
	}

	[Fact]
	public void TheMagesLightningAndSwordEvents()
	{
		Start(1);
		Call("WarriorAnimationDemoFREE", "hitLightning");
		Assert.True(Get("lightning").activeSelf && Get("lightTarget").activeSelf);
		Call("WarriorAnimationDemoFREE", "doneHitting");
		Assert.False(Get("lightning").activeSelf);
		Call("WarriorAnimationDemoFREE", "deactivateSword");
		Assert.False(Get("lightTarget").activeSelf);
		Call("WarriorAnimationDemoFREE", "activateSword");
		Assert.True(Get("lightTarget").activeSelf);
	}
}
