using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using MoreMountains.MMInterface;
using Xunit;

/// <summary>The rules and branches the jobs rest on.</summary>
public class RuleTests : Play
{
	/// <summary>
	/// The rows expect the stored time to be sixty minus the seconds left, e.g. 29 left gives 31. A
	/// stored 40 drops to 31, but a stored 2 stars and 12 stays put when 10 left would give 1 star
	/// and 50.
	/// </summary>
	[Theory]
	[InlineData(10, 0, 0, 1, 50)]
	[InlineData(29, 0, 40, 2, 31)]
	[InlineData(30, 0, 30, 3, 30)]
	[InlineData(10, 2, 12, 2, 12)]
	[InlineData(29, 3, 0, 3, 31)]
	public void StarsAndBestTimesAreNeverLowered(int secondsLeft, int storedStars, int storedTime, int stars, int time)
	{
		// Seeds the level 7 star and time keys through pref commands before the level is finished.
		Start("Robot7", "pref level7star " + storedStars, "pref level7time " + storedTime);
		Finish(secondsLeft);
		Assert.Equal(stars, Pref("level7star"));
		Assert.Equal(time, Pref("level7time"));
	}

	[Fact]
	public void TheLevelCompletesOnlyOnceEveryActiveCharacterIsOut()
	{
		// With this players setting one finish must not complete the level, so neither the saved
		// level nor the splash may appear.
		Start("Robot7", "players 1100 1000");
		Finish(40);
		Assert.False(PlayerPrefs.HasKey("savedLevel"));
		Assert.Null(Find("LevelCompleteSplash"));
		// Changing the players setting mid-level lets a second finish complete it, saving level 7
		// and swapping the open2 sprite.
		host.Run("players 1100 0100");
		Finish(40);
		Assert.Equal(7, Pref("savedLevel"));
		Assert.Equal("win2", Find("open2").GetComponent<SpriteRenderer>().sprite.name);
	}

	[Theory]
	[InlineData("Robot7", 9, 9)]
	[InlineData("Robot60", 59, 59)]
	public void TheSavedLevelOnlyMovesForwardAndStaysUnderSixty(string scene, int stored, int saved)
	{
		// A stored 9 is already past level 7 and is kept; with Robot60, the stored 59 is kept as
		// well.
		Start(scene, "pref savedLevel " + stored);
		Finish(40);
		Assert.Equal(saved, Pref("savedLevel"));
	}

	/// <summary>
	/// One second left unlocks achievement 4, while the next test shows that two seconds left
	/// unlocks nothing, so its threshold lies between them.
	/// </summary>
	[Theory]
	[InlineData("Robot60", 40, "", 2, "无敌")]
	[InlineData("Robot42", 40, "", 3, "任务完成")]
	[InlineData("Robot7", 1, "", 4, "亲密接触")]
	[InlineData("Robot7", 50, "speedcounter 4", 6, "速跑者")]
	[InlineData("Robot7", 80, "bonusmode2 2;speedcounter 4", 6, "速跑者")]
	public void AchievementsUnlockAtTheirThresholds(string scene, int secondsLeft, string prefs, int achievement, string header)
	{
		// Each entry of the semicolon list becomes its own pref command, and an empty list adds no
		// commands at all.
		Start(scene, prefs.Split(';', StringSplitOptions.RemoveEmptyEntries).Select(p => "pref " + p).ToArray());
		Finish(secondsLeft);
		Assert.Equal(1, Pref("achievement" + achievement));
		Assert.True(Find("Achievement").activeSelf);
		Assert.Equal(header, TextOf("AchieveHeader"));
		Assert.True(Find("Trophy" + achievement).activeSelf);
	}

	[Fact]
	public void NoAchievementForTwoSecondsLeftOrASlowClear()
	{
		// The speed counter must stay at 4 rather than advance when the clear does not count.
		Start("Robot7", "pref speedcounter 4");
		Finish(2);
		Assert.Equal(4, Pref("speedcounter"));
		Assert.Null(Find("Achievement"));
		Assert.False(PlayerPrefs.HasKey("achievement4"));
	}

	[Fact]
	public void EachStarTierOpensOnceAndTheHighestTextShows()
	{
		// Levels 1 to 6 at three stars plus level 8 at one star are enough for the first tier
		// only.
		Start("Robot7", Enumerable.Range(1, 6).Select(i => "pref level" + i + "star 3").Append("pref level8star 1").ToArray());
		Finish(5);
		Assert.Equal(1, Pref("tier1"));
		Assert.False(PlayerPrefs.HasKey("tier2"));
		Assert.Equal("解锁20星关卡", TextOf("noad"));
		Assert.True(Find("noad").GetComponent<MMPopup>().CurrentlyOpen);
		// The tier popup closes by itself after the two second wait.
		host.Run("wait 2");
		Assert.False(Find("noad").GetComponent<MMPopup>().CurrentlyOpen);

		// Start runs a fresh scene; with 59 levels at three stars, finishing level 60 must open
		// all six tiers and award achievement 5.
		Start("Robot60", Enumerable.Range(1, 59).Select(i => "pref level" + i + "star 3").ToArray());
		Finish(40);
		Assert.Equal(6, Enumerable.Range(1, 6).Count(i => Pref("tier" + i) == 1));
		Assert.Equal("解锁150星关卡", TextOf("noad"));
		Assert.Equal(1, Pref("achievement5"));
	}

	[Fact]
	public void TheToastPlaysWhenTheSecondsSpentEqualTheLevelNumber()
	{
		Start("Robot8");
		// 52 seconds left means 8 seconds spent, which equals the level number of Robot8.
		Finish(52);
		Assert.True(Find("Toasty").GetComponent<MMPopup>().CurrentlyOpen);
		Assert.Contains("sound: toasty", log.ToString());
		// The toast popup closes again within one second.
		host.Run("wait 1");
		Assert.False(Find("Toasty").GetComponent<MMPopup>().CurrentlyOpen);
	}

	[Theory]
	[InlineData("Robot19", true)]
	[InlineData("Robot18", false)]
	public void NamedLevelsAskForAReviewOnTheWinScreen(string scene, bool asks)
	{
		Start(scene);
		Finish(40);
		// The review prompt is found only through its log line, so Robot19 must write it and
		// Robot18 must not.
		Assert.Equal(asks, log.ToString().Contains("store review prompt shown"));
	}

	[Fact]
	public void OnlyAPlayerRestartsTheLevel()
	{
		// An enemy entering the restarter must not reset the level, so the timer keeps running
		// below its full sixty.
		Start("Robot5", "press Cuttext SkipLine", "wait 3", "enter Restarter enemy", "wait 0.1");
		Assert.True(Timer.seconds < 60);
	}

	[Fact]
	public void SkipcutsceneOneEmptiesTheLinesAndTheTimerStopsAtZero()
	{
		// The reload makes the scene pick up both prefs, which the test expects to give a ninety
		// second timer.
		Start("Robot7", "pref skipcutscene 1", "pref bonusmode2 2", "load Robot7", "wait 2.5");
		Assert.Equal("", TextOf("Cuttext"));
		Assert.Null(Find("Cuthead").GetComponent<Image>().sprite);
		Assert.Equal(90, Timer.seconds);
		// Waiting far past ninety seconds checks that the timer stops at zero rather than going
		// negative.
		host.Run("jump", "wait 100");
		Assert.False(Find("LevelReady").GetComponent<ready>().cutscene);
		Assert.Equal(0, Timer.seconds);
	}

	/// <summary>
	/// The rows fit one coin every 180 seconds: 240.5 seconds elapsed gives one coin and 120
	/// seconds, shown as 02:00, to the next. The half second keeps each value clear of a boundary.
	/// </summary>
	[Theory]
	[InlineData(440.5, "下次免费金币: 01:40", 2)]
	[InlineData(240.5, "下次免费金币: 02:00", 1)]
	[InlineData(30.5, "下次免费金币: 02:30", 0)]
	public void TheFreeCoinLabelCountsToTheNextCoin(double elapsed, string label, int coins)
	{
		Start("Robot1", "press CoinTimer CoinNotification");
		// The stored start time is DateTime.ToBinary as a string, backdated so that the reload
		// below reads it.
		PlayerPrefs.SetString("sysString", DateTime.Now.AddSeconds(-elapsed).ToBinary().ToString());
		host.Run("load Robot1", "wait 0.1");
		Assert.Equal(label, TextOf("CoinTimer"));
		Assert.Equal(coins, Pref("Coins"));
	}

	[Fact]
	public void EachFreeCoinIsPaidOnceAndTheTimerEnds()
	{
		Start("Robot1", "press CoinTimer CoinNotification");
		// Two hours elapsed still pays only three coins, then the timer key and label are removed.
		PlayerPrefs.SetString("sysString", DateTime.Now.AddHours(-2).ToBinary().ToString());
		host.Run("load Robot1", "wait 3");
		Assert.Equal(3, Pref("Coins"));
		Assert.False(PlayerPrefs.HasKey("sysString"));
		Assert.Null(Find("CoinLabel"));
		// Pressing again after the timer has ended neither restarts it nor pays more coins.
		host.Run("press CoinTimer CoinNotification", "wait 3");
		Assert.False(PlayerPrefs.HasKey("sysString"));
		Assert.Equal(3, Pref("Coins"));
	}

	[Fact]
	public void RemovingTheFreeCoinTimerClearsItsKeys()
	{
		Start("Robot1", "press CoinTimer CoinNotification", "press CoinTimer RemoveNotification", "wait 2");
		// Every coin key and the start time must be gone after removal.
		Assert.False(new[] { "Coin1", "Coin2", "Coin3", "sysString" }.Any(PlayerPrefs.HasKey));
		Assert.Null(Find("CoinHeader"));
	}

	[Theory]
	[InlineData(ShowResult.Failed, "showad")]
	[InlineData(ShowResult.Skipped, "showad")]
	[InlineData(ShowResult.Finished, "showdoublead")]
	[InlineData(ShowResult.Finished, "showinterstitialad")]
	public void OnlyAFinishedRewardedAdGrantsCoins(ShowResult result, string ad)
	{
		Advertisement.NextResult = result;
		Start("Robot1", "pref winAd 12", "press Ads " + ad);
		Assert.Equal(0, Pref("Coins"));
		// Only the interstitial ad resets winAd to zero; the rewarded ads leave the stored 12
		// unchanged.
		Assert.Equal(ad == "showinterstitialad" ? 0 : 12, Pref("winAd"));
		// The noad popup opens only for a failed ad and closes within three seconds.
		Assert.Equal(result == ShowResult.Failed, Find("noad").GetComponent<MMPopup>().CurrentlyOpen);
		Assert.Equal(ad == "showdoublead" ? "0" : "", TextOf("CoinNumber"));
		host.Run("wait 3");
		Assert.False(Find("noad").GetComponent<MMPopup>().CurrentlyOpen);
	}

	[Fact]
	public void AnUnpaidPurchaseGrantsNothing()
	{
		Start("Robot1", "press Shop BuyConsumable100", "press Shop BuyNonConsumableDiscount", "press Shop RestorePurchases");
		Assert.Equal(0, Pref("Coins"));
		Assert.False(PlayerPrefs.HasKey("removeads"));
		Assert.Contains("OnPurchaseFailed: unlimiteddiscount, PaymentDeclined", log.ToString());
	}

	[Fact]
	public void RestoringOnANewDeviceGrantsTheBoughtUnlock()
	{
		Start("Robot1");
		// Pays is set after Start so that only the purchase below succeeds.
		BillingStandIn.Pays = true;
		host.Run("press Shop BuyNonConsumableDiscount");
		// Starting again leaves removeads unset, as on a new device, until a restore brings it
		// back.
		Start("Robot1");
		Assert.False(PlayerPrefs.HasKey("removeads"));
		host.Run("press Shop RestorePurchases");
		Assert.Equal(1, Pref("removeads"));
	}

	[Fact]
	public void PricesAreStoredAndShownInTheShop()
	{
		Start("Robot1");
		// The four prices are stored in order under Price1 to Price4.
		Assert.Equal(new[] { "¥6.00", "¥12.00", "¥25.00", "¥18.00" }, Enumerable.Range(1, 4).Select(i => PlayerPrefs.GetString("Price" + i)));
		Assert.Equal("¥18.00", TextOf("PriceLabel4"));
	}

	[Fact]
	public void TheControlSizeStaysBetweenOneAndTen()
	{
		// Six increases are clamped at 10 and ten decreases at 1; the scales fit 0.5 plus the
		// setting over ten, e.g. 10 gives 1.5 and 1 gives 0.6.
		Start("Robot1", Enumerable.Repeat("press Controls plusone", 6).ToArray());
		Assert.Equal(10, Pref("controls"));
		Assert.Equal(1.5f, Find("Controls").transform.localScale.x, 3);
		host.Run(Enumerable.Repeat("press Controls minusone", 10).ToArray());
		Assert.Equal(1, Pref("controls"));
		Assert.Equal(0.6f, Find("Buttons").transform.localScale.x, 3);
	}

	[Theory]
	[InlineData("iPad8,1", 2048, 1536, 0.8f)]
	[InlineData("iPad8,1", 1024, 768, 1f)]
	[InlineData("Pixel", 2560, 1600, 1f)]
	public void LargeIPadsGetSmallerControls(string device, int width, int height, float scale)
	{
		// This device model and resolution are read when the scene starts, so they are set first.
		SystemInfo.deviceModel = device;
		Screen.width = width;
		Screen.height = height;
		Start("Robot1");
		Assert.Equal(scale, Find("Controls").transform.localScale.x, 3);
	}

	[Fact]
	public void TheRatePromptStaysQuietAfterTenWinsUnlessTheUnlockIsBought()
	{
		// With winAd at 10, activating the rate prompt must log nothing about a store review.
		Start("Robot1", "pref winAd 10", "press RatePrompt SetActive true", "wait 0.5");
		Assert.DoesNotContain("store review", log.ToString());
		BillingStandIn.Pays = true;
		// After the unlimited unlock is bought and the scene is reloaded, the same prompt shows
		// the review.
		host.Run("press Shop BuyNonConsumableUnlimited", "load Robot1", "wait 0.1", "press RatePrompt SetActive true", "wait 0.5");
		Assert.Contains("store review prompt shown", log.ToString());
	}

	[Theory]
	[InlineData("Robot1", "postcard1")]
	[InlineData("Robot41", "postcard3")]
	[InlineData("Robot43", "postcard4")]
	[InlineData("Robot59", "postcard5")]
	[InlineData("Robot19", "postcard6")]
	public void EachPostcardSceneSharesItsOwnPicture(string scene, string sprite)
	{
		Start(scene);
		Assert.Equal(sprite, Find("ShareImage").GetComponent<Image>().sprite.name);
	}

	[Fact]
	public void TheShareIsHiddenInOtherScenes()
	{
		// Deleting the file first keeps one left over from an earlier run from satisfying the
		// final assert.
		string path = Path.Combine(Application.temporaryCachePath, "postcard.png");
		File.Delete(path);
		// In Robot7 the share object is absent, so pressing share must write no postcard file.
		Start("Robot7", "press Share SharePostcard");
		Assert.Null(Find("Share"));
		Assert.False(File.Exists(path));
	}
}
