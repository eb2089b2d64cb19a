/*
 * Covers the pause menu, the thrown power ball's explosions, the camera hiding what it touches, a
 * bot stopping at walls, and the inside-out mesh. Each test starts stage 1 and fakes contacts,
 * keys or messages.
 */
using UnityEngine;
using Xunit;
using static Game;

public class RestTests
{
	[Fact]
	public void EscPausesAndTheMenuResumesRestartsOrLeaves()
	{
		Start(1);
		Keys("escape");
		Assert.True(Get("pauseMenu").activeSelf);
		Assert.Equal(0f, Time.timeScale);
		// With timeScale at 0, ten frames of w leave the hero at the origin.
		Keys("w", 10);
		Assert.Equal(Vector3.zero, Hero.transform.position);
		Keys("escape");
		Assert.False(Get("pauseMenu").activeSelf);
		Assert.Equal(1f, Time.timeScale);
		Keys("escape");
		Press("callResume");
		Assert.False(Get<pauseSound>("pauseSound").gamePaused);
		var hero = Hero;
		Press("callReset");
		// The reload destroys the old hero, so it compares false.
		Assert.False(hero);
		Assert.Equal("Stage1", Scene);
		Press("callMainMenu");
		Assert.Equal("MainMenu", Scene);
	}

	[Fact]
	public void ThrownPowerExplodesByTargetAndIsGone()
	{
		Start(1);
		Call("geru3dIdle", "throwPower");
		Touch("ErekiBallLeft(Clone)", "breakwall");
		Engine.Frames();
		Assert.False(Get<BoxCollider>("breakwall").enabled);
		Assert.Null(GameObject.Find("ErekiBallLeft(Clone)"));
		// The break wall gives an explosion of scale 1; the saw blade hit below gives scale 2 and
		// destroys the blade.
		Assert.Equal(1f, GameObject.Find("Explosion(Clone)").transform.localScale.x);
		Call("geru3dIdle", "throwPower");
		var saw = new GameObject("SawBlade");
		Touch("ErekiBallLeft(Clone)", "SawBlade");
		Engine.Frames();
		Assert.False(saw);
		// Two explosions exist now, so the scale-2 one is searched among all objects rather than
		// by Find.
		Assert.Contains(Engine.Objects, o => o.name == "Explosion(Clone)" && o.transform.localScale.x == 2f);
		Engine.Frames(130);
		Assert.Null(GameObject.Find("Explosion(Clone)"));
	}

	[Fact]
	public void TheCameraHidesWhatItTouchesAndShowsItAfter()
	{
		Start(1);
		Touch("Main Camera", "wall");
		Touch("Main Camera", "fightGround");
		Assert.False(Get<Renderer>("wall").enabled || Get<Renderer>("fightGround").enabled);
		Touch("Main Camera", "wall", false);
		Assert.True(Get<Renderer>("wall").enabled);
	}

	[Fact]
	public void ABotStopsAtAWallAndResumesAfter()
	{
		Start(1);
		Touch("botCollision", "wall");
		Assert.False(Get<Animation>("botCollision").isPlaying);
		Touch("botCollision", "wall", false);
		Assert.True(Get<Animation>("botCollision").isPlaying);
	}

	[Fact]
	public void ReverseNormalsTurnsTheMeshInsideOut()
	{
		Start(1);
		var mesh = Get<MeshFilter>("ReverseNormals").mesh;
		// Normals point down and the first triangle reads 1, 0, 2; the collider shares the same
		// mesh object.
		Assert.Equal(-Vector3.up, mesh.normals[0]);
		Assert.Equal(new[] { 1, 0, 2 }, mesh.GetTriangles(0));
		Assert.Same(mesh, Get<MeshCollider>("ReverseNormals").sharedMesh);
	}
}
