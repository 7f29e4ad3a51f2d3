/*
 * Shows Unity Ads for coins. showad and showdoublead both play the rewardedVideo placement once it
 * is ready and record which one ran in adtype; HandleShowResult adds 5 coins only for showad. Any
 * finished rewarded ad also refreshes the coin display and cancels the free-coin timer through
 * RemoveNotification. It then plays the coin sound and closes the OutOfCoins popup.
 * showinterstitialad plays the video placement and resets the deathAd and winAd counters.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using MoreMountains.MMInterface;

public class showstaticad : MonoBehaviour
{
    /// <summary>
    /// adtype is read by the result callback, so it holds the value set by whichever show method
    /// ran last.
    /// </summary>
    private int adtype = 1;

    void Start()
    {
    }

    /// <summary>
    /// If the placement is not ready nothing is shown and no result callback follows.
    /// </summary>
    public void showad()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            adtype = 1;
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
    }

    public void showdoublead()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            adtype = 2;
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
    }

    public void showinterstitialad()
    {
        if (Advertisement.IsReady("video"))
        {
            PlayerPrefs.SetInt("deathAd", 0);
            PlayerPrefs.SetInt("winAd", 0);
            Advertisement.Show("video");
        }
    }

    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                if (adtype == 1)
                {
                    int coins = PlayerPrefs.GetInt("Coins");
                    coins += 5;
                    // Watching a full showad ad also resets the deathAd and winAd counters, as an
                    // interstitial does.
                    PlayerPrefs.SetInt("deathAd", 0);
                    PlayerPrefs.SetInt("winAd", 0);
                    PlayerPrefs.SetInt("Coins", coins);
                }

                if (PlayerPrefs.GetInt("removeads") == 1)
                {
                    GameObject.Find("CoinNumber").GetComponent<Text>().text = string.Empty;
                    GameObject.Find("CoinNumber3").GetComponent<Text>().text = string.Empty;
                    GameObject.Find("infinitycoin").GetComponent<Image>().enabled = true;
                }
                else
                {
                    GameObject.Find("CoinNumber").GetComponent<Text>().text = PlayerPrefs.GetInt("Coins").ToString();
                }

                GameObject.Find("CoinTimer").GetComponent<NotificationRegistrationExample>().RemoveNotification();
                GameObject.Find("CoinNumber").GetComponent<soundclips>().CoinsEarnSound();
                GameObject.Find("OutOfCoins").GetComponent<MMPopup>().Close();
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            // On failure no coins are given; the noad popup stays open for 2.5 seconds until
            // NoAdClose runs.
            case ShowResult.Failed:
                GameObject.Find("noad").GetComponent<MMPopup>().Open();
                Invoke("NoAdClose", 2.5f);
                break;
        }
    }

    public void NoAdClose()
    {
        GameObject.Find("noad").GetComponent<MMPopup>().Close();
    }

    public void debugcoin()
    {
    }

    void Update()
    {
    }
}
