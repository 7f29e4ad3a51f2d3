/*
 * Drives the game scripts end to end. Each test starts a scene with optional host command lines,
 * advances time with wait, and asserts on PlayerPrefs values, on the objects Scene.Build made and
 * their texts and sprites, and on console output such as the engine's "sound:" lines. Sprite and
 * material names come from Scene's named blanks, so a name like star3 or win1 shows which picture
 * a script picked. Purchases succeed only after a test sets BillingStandIn.Pays.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;
using MoreMountains.CorgiEngine;
using MoreMountains.MMInterface;
using Xunit;

/// <summary>One test a job, run through the scripts as the host joins them.</summary>
public class JobTests : Play
{
	[Fact]
	public void FinishingALevelSavesItsStarsTimeAndShowsTheWinSplash()
	{
		Start("Robot7");
		Finish(50);
		Assert.Equal(7, Pref("savedLevel"));
		Assert.Equal(3, Pref("level7star"));
		Assert.Equal(10, Pref("level7time"));
		Assert.True(Find("LevelCompleteSplash").activeSelf);
		Assert.True(Find("LevelCompleteSplash2").activeSelf);
		// Star3 showing star3 with the plain material shows which star picture and material the
		// win chose.
		Assert.Equal("star3", Find("Star3").GetComponent<Image>().sprite.name);
		Assert.Equal("plain", Find("Star3").GetComponent<Image>().material.name);
		Assert.Equal("win1", Find("open1").GetComponent<SpriteRenderer>().sprite.name);
		Assert.Contains("sound: win", log.ToString());

		// Seven pref commands mark levels 1 to 7 with three stars each; finishing Robot0 with
		// those set awards tier1.
		Start("Robot0", Enumerable.Range(1, 7).Select(i => "pref level" + i + "star 3").ToArray());
		Finish(50);
		Assert.Equal(1, Pref("tier1"));
	}

	[Fact]
	public void SpeedrunGoesStraightToTheNextLevel()
	{
		// With speedrun on, pressing the exit and waiting 0.1 seconds loads Robot8 without saving
		// level7star.
		Start("Robot7", "pref speedrun 1", "press Exit TriggerButtonAction", "wait 0.1");
		Assert.Equal("Robot8", SceneManager.GetActiveScene().name);
		Assert.Equal(2, Pref("skipcutscene"));
		Assert.False(PlayerPrefs.HasKey("level7star"));
	}

	[Fact]
	public void AnEntryPointExitStoresTheEntryAndFinishes()
	{
		Start("Robot7");
		Finish(40, "EntryExit");
		var entry = UnityEngine.Object.FindObjectOfType<GameManager>().PointsOfEntry.Single();
		// Comparing tuples checks all three fields of the single stored entry in one assertion.
		Assert.Equal(("Robot7", 1, Character.FacingDirections.Right), (entry.LevelName, entry.PointOfEntryIndex, entry.FacingDirection));
		Assert.Equal(3, Pref("level7star"));
	}

	[Fact]
	public void APlayerEnteringTheRestarterReloadsTheLevel()
	{
		// Skipping the cutscene line starts the timer, so after 5 seconds it reads below 60;
		// reloading through the restarter puts it back at 60.
		Start("Robot5", "press Cuttext SkipLine", "wait 5");
		Assert.True(Timer.seconds < 60);
		host.Run("enter Restarter", "wait 0.1");
		Assert.Equal("Robot5", SceneManager.GetActiveScene().name);
		Assert.Equal(60, Timer.seconds);
	}

	[Fact]
	public void TheCutsceneShowsEachLineOnJumpAndEndsAfterTheLast()
	{
		Start("Robot2", "wait 2.5");
		// After 2.5 seconds the expected opening text and the cutscene1 head are shown.
		Assert.Equal("嘿，听着! 打开你的对讲机", TextOf("Cuttext"));
		Assert.Equal("cutscene1", Find("Cuthead").GetComponent<Image>().sprite.name);
		host.Run("jump", "wait 1.5");
		Assert.Equal("就像这样，漂亮地回到那里", TextOf("Cuttext"));
		host.Run("jump", "wait 1.5", "jump", "wait 1");
		// After the last line the ready flag clears, Cuttext can no longer be found as an active
		// object, and the side bars are disabled.
		Assert.False(Find("LevelReady").GetComponent<ready>().cutscene);
		Assert.Null(Find("Cuttext"));
		Assert.False(Find("LeftBar").GetComponent<sidebar>().enabled);
	}

	[Fact]
	public void TheTimerRunsAfterTheCutsceneAndThePausePanelShowsIt()
	{
		Start("Robot3", "wait 3");
		// The timer holds at 60 while the cutscene plays; once SkipLine ends it, 5.8 seconds bring
		// it to 55.
		Assert.Equal(60, Timer.seconds);
		host.Run("press Cuttext SkipLine", "wait 5.8");
		Assert.Equal(55, Timer.seconds);
		Assert.Equal("55", TextOf("LevelTimer"));
		// Showing the pause panel copies the time into completetime2 and the level number 3 into
		// PauseLevel.
		host.Run("press PausePanel SetActive true");
		Assert.Equal("55", TextOf("completetime2"));
		Assert.Equal("3", TextOf("PauseLevel"));
	}

	[Fact]
	public void TheFreeCoinTimerStartsResumesAndPaysOut()
	{
		Start("Robot1", "press CoinTimer CoinNotification", "wait 1");
		Assert.True(Find("CoinLabel").activeSelf);
		// Pressing CoinNotification shows the CoinLabel and a countdown ending in 03:00.
		Assert.Equal("下次免费金币: 03:00", TextOf("CoinTimer"));
		// Backdating sysString by four minutes, past the three-minute countdown, makes the next
		// scene load pay out one coin.
		PlayerPrefs.SetString("sysString", DateTime.Now.AddMinutes(-4).ToBinary().ToString());
		host.Run("load Robot2", "wait 0.1");
		Assert.Equal(1, Pref("Coins"));
		Assert.Equal("1", TextOf("CoinNumber"));
		Assert.False(PlayerPrefs.HasKey("Coin1"));
		Assert.True(PlayerPrefs.HasKey("Coin2"));
		Assert.Contains("sound: coins", log.ToString());
	}

	[Fact]
	public void AFinishedRewardedAdGivesFiveCoinsAndClearsTheFreeCoinTimer()
	{
		// Starting from 0 coins with winAd at 4, showad pays 5 coins, resets winAd to 0 and clears
		// the free-coin timer.
		Start("Robot1", "pref Coins 0", "press CoinTimer CoinNotification", "pref winAd 4", "press Ads showad");
		Assert.Equal(5, Pref("Coins"));
		Assert.Equal("5", TextOf("CoinNumber"));
		Assert.Equal(0, Pref("winAd"));
		Assert.False(PlayerPrefs.HasKey("sysString"));
		Assert.False(Find("OutOfCoins").GetComponent<MMPopup>().CurrentlyOpen);
	}

	[Fact]
	public void PaidPurchasesGrantCoinsAndTheUnlock()
	{
		Start("Robot1");
		// Without Pays, the billing store declines every purchase.
		BillingStandIn.Pays = true;
		host.Run("press Shop BuyConsumable40", "press Shop BuyConsumable100");
		// From 0 coins, 40 plus 100 gives 140.
		Assert.Equal(140, Pref("Coins"));
		Assert.Equal("140", TextOf("CoinNumber"));
		host.Run("press Shop BuyNonConsumableUnlimited");
		Assert.Equal(1, Pref("removeads"));
		// Once removeads is set, the coin counter is blanked and the infinity icon is shown.
		Assert.Equal("", TextOf("CoinNumber"));
		Assert.True(Find("infinitycoin").GetComponent<Image>().enabled);
	}

	[Fact]
	public void TheControlSizeStartsAtFiveAndStepsUpAndDown()
	{
		Start("Robot1");
		Assert.Equal(5, Pref("controls"));
		Assert.True(Find("DefaultText").activeSelf);
		host.Run("press Controls plusone");
		// The scale moves 0.1 per step around 1.0 at size 5: size 6 gives 1.1, and two steps down
		// from 6 reach size 4 and 0.9.
		Assert.Equal(1.1f, Find("Controls").transform.localScale.x, 3);
		Assert.Equal(1.1f, Find("Buttons").transform.localScale.y, 3);
		Assert.Equal("6", TextOf("SizeText"));
		// DefaultText is no longer found once the size has changed.
		Assert.Null(Find("DefaultText"));
		host.Run("press Controls minusone", "press Controls minusone");
		Assert.Equal(0.9f, Find("Controls").transform.localScale.x, 3);
	}

	[Fact]
	public void TheRatePromptAsksForAReviewAfterItsDelay()
	{
		// The review prompt has not appeared 0.2 seconds after activation, but has after 0.4.
		Start("Robot1", "press RatePrompt SetActive true", "wait 0.2");
		Assert.DoesNotContain("store review", log.ToString());
		host.Run("wait 0.2");
		Assert.Contains("store review prompt shown", log.ToString());
	}

	[Fact]
	public void ThePostcardIsSavedAsAPngAndShared()
	{
		string path = Path.Combine(Application.temporaryCachePath, "postcard.png");
		// Deleting the file first means the later read proves this run wrote it.
		File.Delete(path);
		Start("Robot22", "press Share SharePostcard");
		Assert.Equal("postcard2", Find("ShareImage").GetComponent<Image>().sprite.name);
		byte[] png = File.ReadAllBytes(path);
		// A PNG starts with 0x89 followed by "PNG". Byte 19 is the low byte of the header's
		// big-endian width, 16 for the blank sprites.
		Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, png.Take(4));
		Assert.Equal(16, png[19]);
		Assert.Contains(log.ToString().Split('\n'), line => line.StartsWith("share: ") && line.TrimEnd().EndsWith(" | " + path));
	}

	[Fact]
	public void SceneStartScriptsSetTheCutsceneFlagRemoveTheAndroidObjectAndRefreshTiles()
	{
		Start("Robot1");
		// AndroidOnly is already gone once Robot1 has started.
		Assert.Null(Find("AndroidOnly"));
		Assert.Contains("tiles refreshed: Decoration", log.ToString());
		// Activating the setter while skipcutscene is 1 changes it to 2.
		host.Run("pref skipcutscene 1", "press CutsceneSetter SetActive true", "wait 0.1");
		Assert.Equal(2, Pref("skipcutscene"));
	}
}
