/*
 * Checks the main menu scene: saved preferences restored at start, panel switching, graphics,
 * sound, difficulty and music settings written back to PlayerPrefs, stage selection with locks and
 * a purchase offer, Continue, and the review link. Saved values go through Game.Start's callback
 * so they exist before the scene loads, and purchases stay unpaid unless a test calls
 * Store.PayForTests(true).
 */
using System.IO;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;
using static Game;

public class MenuTests
{
	[Fact]
	public void StartRestoresWhatWasSaved()
	{
		Start(0, () =>
		{
			// A saved stage of 4 enables Continue and opens locks up to stage 4 only, which the
			// stageLock4 and stageLock5 checks show.
			PlayerPrefs.SetInt("stage", 4);
			// Graphics value 3 restores the beautiful toggle and quality level 4.
			PlayerPrefs.SetInt("graphics", 3);
			// Sound 2 means off and pauses the AudioListener; 1 means on.
			PlayerPrefs.SetInt("sound", 2);
			PlayerPrefs.SetInt("difficulty", 1);
			PlayerPrefs.SetFloat("music", 0.3f);
		});
		Assert.True(Get<Button>("continueButton").enabled);
		Assert.False(Get("stageLock4").activeSelf);
		Assert.True(Get("stageLock5").activeSelf);
		Assert.Equal(4, QualitySettings.GetQualityLevel());
		Assert.True(Get<Toggle>("beautiful").isOn);
		Assert.False(Get<Toggle>("fast").isOn);
		Assert.False(Get<Toggle>("soundButton").isOn);
		Assert.True(AudioListener.pause);
		Assert.True(Get<Toggle>("difficultyButton").isOn);
		Assert.Equal(0.3f, Get<Slider>("musicButton").value);
		Assert.Equal(0.3f, Get<AudioSource>("Main Camera").volume);
	}

	[Fact]
	public void FirstStartHasNoContinueSoundOnAndFullMusic()
	{
		Start(0);
		Assert.False(Get<Button>("continueButton").enabled);
		Assert.True(Get("stageLock2").activeSelf);
		Assert.True(Get<Toggle>("fast").isOn);
		Assert.True(Get<Toggle>("soundButton").isOn);
		Assert.Equal(1f, PlayerPrefs.GetFloat("music"));
		Assert.Equal(1f, Get<AudioSource>("Main Camera").volume);
	}

	[Fact]
	public void PanelsOpenAndGoBackToTheMainMenu()
	{
		Start(0);
		Press("showOptionsMenu");
		Assert.True(Get("optionsMenu").activeSelf);
		Assert.False(Get("mainMenu").activeSelf);
		Press("showMainMenu");
		Assert.True(Get("mainMenu").activeSelf);
		Assert.False(Get("optionsMenu").activeSelf);
		Press("showLevelSelection");
		Assert.True(Get("levelSelection").activeSelf);
		Assert.True(Get("levelSwipe").activeSelf);
		Assert.False(Get("mainMenu").activeSelf);
	}

	[Fact]
	public void GraphicsQualitySavesItsLevelAndTurnsTheOthersOff()
	{
		Start(0);
		Get<Toggle>("good").isOn = true;
		// Each toggle saves its own graphics number and sets a quality level: good 2 to 2,
		// beautiful 3 to 4, fast 1 to 0, and turning one on turns the previous one off.
		Assert.Equal((2, 2), (PlayerPrefs.GetInt("graphics"), QualitySettings.GetQualityLevel()));
		Assert.False(Get<Toggle>("fast").isOn);
		Get<Toggle>("beautiful").isOn = true;
		Assert.Equal((3, 4), (PlayerPrefs.GetInt("graphics"), QualitySettings.GetQualityLevel()));
		Assert.False(Get<Toggle>("good").isOn);
		Get<Toggle>("fast").isOn = true;
		Assert.Equal((1, 0), (PlayerPrefs.GetInt("graphics"), QualitySettings.GetQualityLevel()));
		Assert.False(Get<Toggle>("beautiful").isOn);
	}

	[Fact]
	public void SoundOffAndOnInTheMenuAndThePauseMenu()
	{
		Start(0);
		Get<Toggle>("soundButton").isOn = false;
		Assert.Equal(2, PlayerPrefs.GetInt("sound"));
		Assert.True(AudioListener.pause);
		Press("stage1");
		// The pause menu's toggle in the stage reads the same saved sound value.
		Assert.False(Get<Toggle>("soundToggle").isOn);
		Get<Toggle>("soundToggle").isOn = true;
		Assert.Equal(1, PlayerPrefs.GetInt("sound"));
		Assert.False(AudioListener.pause);
	}

	[Fact]
	public void HardDifficultyIsSavedAndEnemiesNoticeFromFarther()
	{
		Start(0);
		Get<Toggle>("difficultyButton").isOn = true;
		Assert.Equal(1, PlayerPrefs.GetInt("difficulty"));
		Press("stage1");
		Touch("hero", "fightGround");
		Engine.Frames();
		// On hard difficulty the enemy notices the hero after one frame on the fight ground, with
		// no walking first.
		Assert.True(Get<AudioSource>("WarriorAnimationDemoFREE").isPlaying);
		// Starting again with difficulty 1 saved shows that turning the toggle off stores 2, not
		// 0.
		Start(0, () => PlayerPrefs.SetInt("difficulty", 1));
		Get<Toggle>("difficultyButton").isOn = false;
		Assert.Equal(2, PlayerPrefs.GetInt("difficulty"));
	}

	[Fact]
	public void MusicSliderSavesTheVolumeWithZeroAsAFloor()
	{
		Start(0);
		Get<Slider>("musicButton").value = 0f;
		// A slider value of 0 is saved and applied as 0.05.
		Assert.Equal(0.05f, PlayerPrefs.GetFloat("music"));
		Assert.Equal(0.05f, Get<AudioSource>("Main Camera").volume);
	}

	[Fact]
	public void StageSelectLoadsReachedOrBoughtStagesAndOffersTheOthers()
	{
		// Stage 5 opens through its own purchase key, stage 3 through the reached stage, and stage
		// 1 with nothing saved.
		Start(0, () => { PlayerPrefs.SetInt("stage", 3); PlayerPrefs.SetInt("stage5", 1); });
		Press("stage6");
		// A stage neither reached nor bought draws the purchase question instead of loading.
		Assert.True(Drawn("Unlock stage 6 for INR 140?"));
		Click("No");
		Assert.DoesNotContain("[Yes]", Engine.Drawn);
		Press("stage5");
		Assert.Equal("Stage5", Scene);
		Start(0, () => PlayerPrefs.SetInt("stage", 3));
		Press("stage3");
		Assert.Equal("Stage3", Scene);
		Start(0);
		Press("stage1");
		Assert.Equal("Stage1", Scene);
	}

	[Fact]
	public void UnpaidPurchaseKeepsTheStageLocked()
	{
		Start(0);
		Press("stage4");
		Click("Yes");
		// With the default unpaid store the key stays 0, the lock stays and the dialog closes.
		Assert.Equal(0, PlayerPrefs.GetInt("stage4"));
		Assert.True(Get("stageLock4").activeSelf);
		Assert.Empty(Engine.Drawn);
	}

	[Fact]
	public void PaidPurchaseUnlocksTheStageAndPlayNowLoadsIt()
	{
		Start(0);
		Store.PayForTests(true);
		Press("stage4");
		Click("Yes");
		Assert.Equal(1, PlayerPrefs.GetInt("stage4"));
		Assert.False(Get("stageLock4").activeSelf);
		Assert.True(Drawn("Stage 4 is Unlocked!!"));
		Click("Play Now");
		Assert.Equal("Stage4", Scene);
	}

	[Fact]
	public void PlayLaterClosesTheUnlockedOffer()
	{
		Start(0);
		Store.PayForTests(true);
		Press("stage7");
		Click("Yes");
		Click("Play Later");
		Assert.Empty(Engine.Drawn);
		Assert.Equal("MainMenu", Scene);
	}

	[Fact]
	public void ContinueLoadsTheSavedStageElseTheFirst()
	{
		Start(0, () => PlayerPrefs.SetInt("stage", 6));
		Press("continueButton");
		Assert.Equal("Stage6", Scene);
		Start(0);
		// Sent with an empty argument and no saved stage, Continue falls back to Stage1.
		Get("MenuController").SendMessage("onContinueScene", "");
		Engine.Frames();
		Assert.Equal("Stage1", Scene);
	}

	[Fact]
	public void LeaveReviewOpensTheStorePage()
	{
		Start(0);
		var output = new StringWriter();
		var console = System.Console.Out;
		// The review link is written to the console, so the test captures it and restores the
		// console in finally even if the press throws.
		System.Console.SetOut(output);
		try { Press("leaveReview"); }
		finally { System.Console.SetOut(console); }
		Assert.Contains("OpenURL: market://details?id=", output.ToString());
	}
}
