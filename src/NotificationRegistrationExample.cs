/*
 * Runs a free-coin timer that pays up to three coins, one each at 3, 6 and 9 minutes after it
 * starts. CoinNotification starts it only when the player has no coins, no timer is stored and
 * removeads is not 1. It saves the start time under sysString and sets the Coin1, Coin2 and Coin3
 * flags that mark coins still owed. checktime then polls itself once a second through Invoke,
 * updating the countdown labels and granting each coin whose minute mark has passed and whose flag
 * is still set. Start resumes the polling after a restart, and RemoveNotification clears the timer
 * and every flag.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using Assets.SimpleAndroidNotifications;

 

public class NotificationRegistrationExample: MonoBehaviour
{
    DateTime currentDate;
    DateTime oldDate;
    /// <summary>
    /// Coinheader and Coinlabel are shown only while a start time is stored, and Coinlabel gets the
    /// short m:ss countdown.
    /// </summary>
    public GameObject Coinheader;
    public GameObject Coinlabel;

    /// <summary>
    /// Returns early with the labels hidden when no start time is stored, which is also how a
    /// polling call still pending after RemoveNotification ends without rescheduling.
    /// </summary>
    private void checktime()
    {
        if (!PlayerPrefs.HasKey("sysString"))
        {
            Coinheader.SetActive(false);
            Coinlabel.SetActive(false);
            return;
        }
        else
        {
            Coinheader.SetActive(true);
            Coinlabel.SetActive(true);
        }


        currentDate = DateTime.Now;
        // The start time is kept as the string form of DateTime.ToBinary, because PlayerPrefs has
        // no 64-bit integer type; a stored value that doesn't parse makes Convert.ToInt64 throw
        // here.
        oldDate = DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString("sysString")));

        print("oldDate: " + oldDate);

        TimeSpan difference = currentDate.Subtract(oldDate);

        print("Difference: " + difference);

        // Minutes is only the minutes component of the TimeSpan, so without this clamp an absence
        // of 1 hour 5 minutes would read as 5; clamped, it reads 9 and every remaining coin is
        // paid.
        if (difference.TotalMinutes >= 9)
            difference = TimeSpan.FromMinutes(9);

        int minutes = 0;

        int seconds = 0;

        // minutes is what is left of the current 3-minute slot, one short until seconds apply.
        // Example: 7:20 elapsed gives minutes=1 and seconds=40, shown as 1:40 to the 9:00 coin.
        if (difference.Minutes >= 9)
        {
            minutes = 0;
        }
        else
        if (difference.Minutes == 8)
        {
            minutes = 0;
        }
        else
        if (difference.Minutes == 7)
        {
            minutes = 1;
        }
        else if (difference.Minutes == 6)
        {
            minutes = 2;
        }

        else if (difference.Minutes == 5)

        {
            minutes = 0;
        }

        else if (difference.Minutes == 4)
        {
            minutes = 1;
        }

        else if (difference.Minutes == 3)
        {
            minutes = 2;
        }
        else if (difference.Minutes == 2)
        {
            minutes = 0;
        }
        else if (difference.Minutes == 1)
        {
            minutes = 1;
        }
        else if (difference.Minutes == 0)
        {
            minutes = 2;
        }

        // When Seconds is 0, seconds would read 60, so it rolls into a whole minute. Example: 4:00
        // elapsed shows 2:00.
        seconds = 60 - difference.Seconds;
        if (seconds == 60)
        {
            seconds = 0;
            minutes++;
        }

        // This object's text pads minutes to two digits while Coinlabel uses one, so the same 1:40
        // shows as 01:40 here and 1:40 there.
        GetComponent<Text>().text = string.Format("下次免费金币: {0:D2}:{1:D2}", minutes, seconds);
        Coinlabel.GetComponent<Text>().text = string.Format("{0:D1}:{1:D2}", minutes, seconds);


        // The three grants are checked in one pass, so a call with Minutes at 9 and all flags set
        // pays 3 coins at once; each later grant also deletes the earlier flags.
        if (difference.Minutes >= 3)
        if (PlayerPrefs.HasKey("Coin1"))
        {
            int coins = PlayerPrefs.GetInt("Coins");
            coins++;
            PlayerPrefs.SetInt("Coins", coins);
            PlayerPrefs.DeleteKey("Coin1");

            // With removeads set to 1 the coin counters are blanked and an infinity icon is shown
            // in place of a number.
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


            GameObject.Find("CoinNumber").GetComponent<soundclips>().CoinsEarnSound();
        }

        if (difference.Minutes >= 6)
        if (PlayerPrefs.HasKey("Coin2"))
        {
            int coins = PlayerPrefs.GetInt("Coins");
            coins++;
            PlayerPrefs.SetInt("Coins", coins);
            PlayerPrefs.DeleteKey("Coin2");
            PlayerPrefs.DeleteKey("Coin1");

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
            GameObject.Find("CoinNumber").GetComponent<soundclips>().CoinsEarnSound();

        }

        // The third coin ends the timer: all flags and the start time are removed, the labels are
        // hidden and polling is not rescheduled.
        if (difference.Minutes >= 9 && PlayerPrefs.HasKey("Coin3"))
        {
            int coins = PlayerPrefs.GetInt("Coins");
            coins++;
            PlayerPrefs.SetInt("Coins", coins);
            PlayerPrefs.DeleteKey("Coin3");
            PlayerPrefs.DeleteKey("Coin2");
            PlayerPrefs.DeleteKey("Coin1");
            PlayerPrefs.DeleteKey("sysString");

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
            GameObject.Find("CoinNumber").GetComponent<soundclips>().CoinsEarnSound();

            Coinheader.SetActive(false);
            Coinlabel.SetActive(false);
        }
        else
        {
            Invoke("checktime", 1f);
        }
    }

    void OnApplicationQuit()
    {
    }



    void Start ()
    {
        if (PlayerPrefs.HasKey("sysString"))
        {
            checktime();
        }
    }

    public void Register()
    {
    }

    void Update()
    {
    }

    public void CoinNotification()
    {
        if (PlayerPrefs.GetInt("Coins") == 0)
        if (!PlayerPrefs.HasKey("sysString"))
        if (PlayerPrefs.GetInt("removeads") != 1)
        {
            NotificationManager.CancelAll();

            PlayerPrefs.SetInt("Coin1", 1);
            PlayerPrefs.SetInt("Coin2", 1);
            PlayerPrefs.SetInt("Coin3", 1);
            PlayerPrefs.SetString("sysString", DateTime.Now.ToBinary().ToString());

            // The system notification is set for 9 minutes, the same moment the third coin becomes
            // due.
            NotificationManager.Send(
                 TimeSpan.FromSeconds(9 * 60),
                 "Synthwave Escape",
                 "Your coins are ready!",
                 new Color(0.4f, 0.3f, 0.15f),
                 NotificationIcon.Bell);

             
            Invoke("checktime", 1f);
        }
    }

    public void RemoveNotification()
    {
        Coinheader.SetActive(false);
        Coinlabel.SetActive(false);

        NotificationManager.CancelAll();
        PlayerPrefs.DeleteKey("Coin1");
        PlayerPrefs.DeleteKey("Coin2");
        PlayerPrefs.DeleteKey("Coin3");
        PlayerPrefs.DeleteKey("sysString");

    }

}
