/*
 * Runs the end-of-level flow when the finish button is used, and records the result in
 * PlayerPrefs. Start caches scene objects and settings from LevelRules and the "LevelReady"
 * object. TriggerButtonAction marks players as done and only moves on once all four slots count as
 * complete. When they are, it checks one-time achievements, updates the saved level, then calls
 * the base action, GoToNextLevel and ZoneActivated. GoToNextLevel either jumps straight on in
 * speedrun mode, or shows the splash and stores the star rating, best time and star tier unlocks.
 * The action methods then animate the stars on delayed Invoke timers.
 */
using UnityEngine;
using MoreMountains.Tools;
using UnityEngine.UI;
using MoreMountains.CorgiEngine;
using MoreMountains.MMInterface;

namespace MoreMountains.CorgiEngine
{	
	/// <summary>
	/// A class that you can add to a button in order to finish a level and optionnally move to the next level
	/// </summary>
	[AddComponentMenu("Corgi Engine/Spawn/Finish Level")]
	public class FinishLevel : ButtonActivated
	{

		/// <summary>
		/// Overwritten in Start from LevelRules, so the inspector value is not used; the
		/// achievement checks compare it against exact level names.
		/// </summary>
		public string LevelName;
		/// <summary>
		/// Re-read from LevelRules on every trigger. It picks the saved-level value and the
		/// per-level star and time keys, which only cover levels 1 to 60.
		/// </summary>
		public int LevelNumber=1;

		/// <summary>
		/// Both splashes are fetched from the "LevelReady" object in Start. The first is shown as
		/// soon as the level ends, and the second about 0.5 s later by action4.
		/// </summary>
		public GameObject LevelCompleteSplash;
		public GameObject LevelCompleteSplash2;

		/// <summary>
		/// Indexed by player slot 0 to 3 in TriggerButtonAction, so it needs at least four sprites.
		/// </summary>
		public Sprite[] LevelSprite;
		/// <summary>
		/// Never reset in this class, so players who reach the button on separate triggers build up
		/// completion until all four flags are true.
		/// </summary>
		public bool[] playerscomplete = new bool[4];
		public bool levelcomplete;
		private GameObject player;
		/// <summary>
		/// Filled in the order open1 to open4, so index i is the win marker for player slot i.
		/// </summary>
		private GameObject[] playerwin;
		private int gametype;
		private bool[] activeplayers;
		/// <summary>
		/// Counts levels rated exactly 3 stars; it is recomputed from PlayerPrefs on each
		/// completion.
		/// </summary>
		private int totalstars;


		/// <summary>
		/// On start, grabs the level settings, splash screens and player references
		/// </summary>
		void Start()
		{
			activeplayers = Camera.main.GetComponent<LevelRules>().activeplayers;
			LevelName = Camera.main.GetComponent<LevelRules>().LevelName;
			LevelCompleteSplash = GameObject.Find("LevelReady").GetComponent<ready>().LevelCompleteSplash;
			LevelCompleteSplash2 = GameObject.Find("LevelReady").GetComponent<ready>().LevelCompleteSplash2;
			// Only the first object tagged Player is used; its SwitchPlayer component decides
			// which slots finished on a trigger.
			player = GameObject.FindGameObjectWithTag("Player");
			playerwin = new GameObject[]{ 
				GameObject.Find("open1"), 
				GameObject.Find("open2"),
				GameObject.Find("open3"),
				GameObject.Find("open4") 
			};

		}


		public override void TriggerButtonAction()
		{
			// Runs before the use check, so the camera recentres even when the button has no uses
			// left.
			Camera.main.GetComponent<CameraController>().MoveCameraCentered();





			// if our button isn't active anymore, we do nothing and exit
			if (!CheckNumberOfUses())
				return;




			LevelNumber = Camera.main.GetComponent<LevelRules>().LevelNumber;




			// Every slot currently selected on the player counts as finished and shows its win
			// sprite.
			for (int i = 0; i < 4; i++)
			{
				if (player.GetComponent<SwitchPlayer>().playerselected[i])
				{
					playerscomplete[i] = true;
					playerwin[i].GetComponent<SpriteRenderer>().sprite = LevelSprite[i];

				}

			}


			// Empty slots count as finished. For example, with activeplayers {true, true, false,
			// false}, slots 2 and 3 are set here, so only players 0 and 1 must reach the button.
			if (!activeplayers[0])
			{
				playerscomplete[0] = true;
			}
			if (!activeplayers[1])
			{
				playerscomplete[1] = true;
			}

			if (!activeplayers[2])
			{
				playerscomplete[2] = true;
			}

			if (!activeplayers[3])
			{
				playerscomplete[3] = true;
			}




			if (playerscomplete[0] && playerscomplete[1] && playerscomplete[2] && playerscomplete[3])
			{

                // Defaults to the current level when nothing is saved yet, so the comparison below
                // passes on a first clear.
                int savedLevel = PlayerPrefs.GetInt("savedLevel", LevelNumber);
                // Each achievement is guarded by its own PlayerPrefs flag, so its popup and trophy
                // update happen only the first time its condition is met.
                if (LevelName == "Robot60" && PlayerPrefs.GetInt("achievement2") != 1)
				{

					PlayerPrefs.SetInt("achievement2", 1);
					GameObject.Find("LevelReady").GetComponent<ready>().Achievement.SetActive(true);
					GameObject.Find("AchieveHeader").GetComponent<Text>().text = "无敌";
					GameObject.Find("AchieveBody").GetComponent<Text>().text = "通关所有关卡";
					GameObject.Find("AchievementsSet (6)").GetComponent<achievements>().UpdateTrophy();


				}



				if (LevelName == "Robot42" && PlayerPrefs.GetInt("achievement3") != 1)
				{
					PlayerPrefs.SetInt("achievement3", 1);
					GameObject.Find("LevelReady").GetComponent<ready>().Achievement.SetActive(true);
					GameObject.Find("AchieveHeader").GetComponent<Text>().text = "任务完成";
					GameObject.Find("AchieveBody").GetComponent<Text>().text = "逃离霓虹地堡";
					GameObject.Find("AchievementsSet (6)").GetComponent<achievements>().UpdateTrophy();

				}

				// Time remaining on the level countdown; the elapsed time is derived from it
				// below.
				int seconds = GameObject.Find("LevelTimer").GetComponent<countdown>().seconds;







				if (seconds == 1 && PlayerPrefs.GetInt("achievement4") != 1)
				{
					PlayerPrefs.SetInt("achievement4", 1);
					GameObject.Find("LevelReady").GetComponent<ready>().Achievement.SetActive(true);
					GameObject.Find("AchieveHeader").GetComponent<Text>().text = "亲密接触";
					GameObject.Find("AchieveBody").GetComponent<Text>().text = "距离比赛结束还有1秒时获胜";
					GameObject.Find("AchievementsSet (6)").GetComponent<achievements>().UpdateTrophy();

				}

				// The level time limit. Elapsed time is the limit minus the time remaining.
				int timetrialtime = 60; //normally

				if (PlayerPrefs.GetInt("bonusmode2") == 2) //easier time limits
				{
					timetrialtime = 90;
				}

				// For example, with a 60 s limit and 52 s left, 8 s have elapsed, so this clear
				// counts towards the fast-clear tally.
				if (timetrialtime - seconds <= 10 && PlayerPrefs.GetInt("achievement6") != 1)
				{
					// The counter only grows while it is 5 or less, so it stops at 6. On the fifth
					// fast clear it goes from 4 to 5 and the check below awards the achievement.
					if (PlayerPrefs.GetInt("speedcounter") <= 5)
					{
						int speedcounter = PlayerPrefs.GetInt("speedcounter");
						speedcounter++;
						PlayerPrefs.SetInt("speedcounter", speedcounter);
					}

					if (PlayerPrefs.GetInt("speedcounter") >= 5)
					{
						PlayerPrefs.SetInt("achievement6", 1);
						GameObject.Find("LevelReady").GetComponent<ready>().Achievement.SetActive(true);
						GameObject.Find("AchieveHeader").GetComponent<Text>().text = "速跑者";
						GameObject.Find("AchieveBody").GetComponent<Text>().text = "在10秒内通过5关";
						GameObject.Find("AchievementsSet (6)").GetComponent<achievements>().UpdateTrophy();

					}


				}


				// Stored only when the level is at least the saved one and below 60. For example,
				// clearing level 7 with 9 saved changes nothing, and clearing level 60 is never
				// stored.
				if (LevelNumber >= savedLevel && LevelNumber < 60)
				{
					PlayerPrefs.SetInt("savedLevel", LevelNumber);
				}





				// The base action runs first, then the level transition and zone activation, each
				// only after all players are complete.
				base.TriggerButtonAction();
			


	
				GoToNextLevel();

			

				ZoneActivated();

			}
		}
			


		public void NoAdClose()
        {
			GameObject.Find("noad").GetComponent<MMPopup>().Close();
        }



		/// <summary>
		/// Goes to next level.
		/// </summary>
		public virtual void GoToNextLevel()
		{

            // Speedrun mode flags the cutscene skip and loads the next level at once, so the
            // splash, star rating, best time and unlock checks below are all skipped.
            if (PlayerPrefs.GetInt("speedrun") == 1)
            {

                PlayerPrefs.SetInt("skipcutscene", 2);

                LevelManager.Instance.GotoLevel(Camera.main.GetComponent<LevelRules>().NextLevel);

            }

            else
            {


                if (LevelNumber == 19
                    || LevelNumber == 20
                    || LevelNumber == 21
                    || LevelNumber == 40
                    || LevelNumber == 41
                    || LevelNumber == 42
                    || LevelNumber == 59
                    )
                {


                    GameObject.Find("RobotUI").GetComponent<Bonjour>().CallMethod1();
                }




                // From here, the time remaining drives both the star animation and the rating that
                // is saved.
                levelcomplete = true;
                LevelCompleteSplash.SetActive(true);
                GameObject.Find("CoinNumber").GetComponent<soundclips>().WinSound();
                int seconds = GameObject.Find("LevelTimer").GetComponent<countdown>().seconds;

                int timetrialtime = 60; //normally

                if (PlayerPrefs.GetInt("bonusmode2") == 2) //easier time limits
                {
                    timetrialtime = 90;
                }

                // Example: with a 90 s limit and 70 s left, speedtimer is 20 elapsed seconds.
                int speedtimer = timetrialtime - seconds;



                // The toast fires when the elapsed seconds equal the level number, for example
                // level 12 cleared after 12 s.
                if (LevelNumber == speedtimer)
                {
                    Invoke("toastshow", 0.8f);
                }



                // Uses the same time-remaining thresholds as the saved rating: up to 10 s left
                // shows one star, up to 29 s shows two, and more shows three.
                if (seconds <= 10)
                {

                    Invoke("action1", .4f);
                }

                else if (seconds <= 29)
                {
                    Invoke("action2", .4f);
                }
                else
                {
                    Invoke("action3", .4f);
                }


                // Key for level n sits at index n - 1.
                string[] levelstar = { "level1star", "level2star", "level3star",
                                        "level4star", "level5star", "level6star",
                                        "level7star", "level8star", "level9star" ,
                                            "level10star", "level11star", "level12star",
                                        "level13star", "level14star","level15star",
                                        "level16star","level17star","level18star",
                                        "level19star","level20star","level21star",
                                        "level22star","level23star","level24star",
                                        "level25star","level26star","level27star",
                                        "level28star","level29star","level30star",
                                        "level31star","level32star","level33star",
                                        "level34star","level35star","level36star",
                                        "level37star","level38star","level39star",
                                        "level40star","level41star","level42star",
                                        "level43star","level44star","level45star",
                                        "level46star","level47star","level48star",
                                        "level49star","level50star","level51star",
                                        "level52star","level53star","level54star",
                                        "level55star","level56star","level57star",
                                        "level58star","level59star","level60star","level60star","level60star"};

                string[] levelspeedrun = { "level1time", "level2time", "level3time",
                                        "level4time", "level5time", "level6time",
                                        "level7time", "level8time", "level9time" ,
                                            "level10time", "level11time", "level12time",
                                        "level13time", "level14time","level15time",
                                        "level16time","level17time","level18time",
                                        "level19time","level20time","level21time",
                                        "level22time","level23time","level24time",
                                        "level25time","level26time","level27time",
                                        "level28time","level29time","level30time",
                                        "level31time","level32time","level33time",
                                        "level34time","level35time","level36time",
                                        "level37time","level38time","level39time",
                                        "level40time","level41time","level42time",
                                        "level43time","level44time","level45time",
                                        "level46time","level47time","level48time",
                                        "level49time","level50time","level51time",
                                        "level52time","level53time","level54time",
                                        "level55time","level56time","level57time",
                                        "level58time","level59time","level60time","level60time","level60time"};



                // Only i equal to LevelNumber does anything, and i starts at 1, so a LevelNumber
                // of 0 writes nothing.
                for (int i = 1; i <= 60; i++)
                {
                    // The ratings are chosen so a stored rating never drops. For example, with 3
                    // stored and 5 s left, all three branches fail and 3 stays. With 2 stored and
                    // 5 s left, the second branch rewrites 2.
                    if (LevelNumber == i && seconds <= 10 && PlayerPrefs.GetInt(levelstar[i - 1]) < 2)
                    {
                        PlayerPrefs.SetInt(levelstar[i - 1], 1);
                    }

                    else if (LevelNumber == i && seconds <= 29 && PlayerPrefs.GetInt(levelstar[i - 1]) < 3)
                    {


                        PlayerPrefs.SetInt(levelstar[i - 1], 2);



                    }

                    else if (LevelNumber == i && seconds > 29)
                    {
                        PlayerPrefs.SetInt(levelstar[i - 1], 3);


                    }


                    if (LevelNumber == i)
                    {
                        // Keeps the lowest elapsed time. A stored 0 means no time yet, so a 25 s
                        // clear replaces 0, and then a 30 s clear leaves 25.
                        if (PlayerPrefs.GetInt(levelspeedrun[i - 1]) == 0 ||
                           PlayerPrefs.GetInt(levelspeedrun[i - 1]) >= speedtimer)
                        {
                            PlayerPrefs.SetInt(levelspeedrun[i - 1], speedtimer);
                        }
                    }
                }






                //star levels
                totalstars = 0;
                // Sum of all stored ratings over levels 1 to 60, so at most 180.
                int totalcollectedstars = 0;
                for (int i = 1; i <= 60; i++)
                {
                    var levelkey = "level" + i;
                    totalcollectedstars += PlayerPrefs.GetInt(levelkey + "star");


                    if (PlayerPrefs.GetInt(levelkey + "star") == 3)
                    {

                        totalstars += 1;

                    }
                }




                // Each tier has its own flag and opens the popup once. If one clear crosses
                // several thresholds, every matching block runs and the text set last is the one
                // shown.
                if (totalcollectedstars >= 20 && PlayerPrefs.GetInt("tier1") != 1)
                {
                    PlayerPrefs.SetInt("tier1", 1);
                    GameObject.Find("noad").GetComponent<Text>().text = "解锁20星关卡";
                    GameObject.Find("noad").GetComponent<MMPopup>().Open();
                    Invoke("NoAdClose", 3.5f);
                }


                if (totalcollectedstars >= 45 && PlayerPrefs.GetInt("tier2") != 1)
                {
                    PlayerPrefs.SetInt("tier2", 1);
                    GameObject.Find("noad").GetComponent<Text>().text = "解锁45星关卡";
                    GameObject.Find("noad").GetComponent<MMPopup>().Open();
                    Invoke("NoAdClose", 3.5f);
                }

                if (totalcollectedstars >= 70 && PlayerPrefs.GetInt("tier3") != 1)
                {
                    PlayerPrefs.SetInt("tier3", 1);
                    GameObject.Find("noad").GetComponent<Text>().text = "解锁70星关卡";
                    GameObject.Find("noad").GetComponent<MMPopup>().Open();
                    Invoke("NoAdClose", 3.5f);
                }

                if (totalcollectedstars >= 100 && PlayerPrefs.GetInt("tier4") != 1)
                {
                    PlayerPrefs.SetInt("tier4", 1);
                    GameObject.Find("noad").GetComponent<Text>().text = "解锁100星关卡";
                    GameObject.Find("noad").GetComponent<MMPopup>().Open();
                    Invoke("NoAdClose", 3.5f);
                }


                if (totalcollectedstars >= 125 && PlayerPrefs.GetInt("tier5") != 1)
                {
                    PlayerPrefs.SetInt("tier5", 1);
                    GameObject.Find("noad").GetComponent<Text>().text = "解锁125星关卡";
                    GameObject.Find("noad").GetComponent<MMPopup>().Open();
                    Invoke("NoAdClose", 3.5f);
                }

                if (totalcollectedstars >= 150 && PlayerPrefs.GetInt("tier6") != 1)
                {
                    PlayerPrefs.SetInt("tier6", 1);
                    GameObject.Find("noad").GetComponent<Text>().text = "解锁150星关卡";
                    GameObject.Find("noad").GetComponent<MMPopup>().Open();
                    Invoke("NoAdClose", 3.5f);
                }

                // Since totalstars counts 3-star levels among 60, this needs every level rated 3.
                if (totalstars >= 60 && PlayerPrefs.GetInt("achievement5") != 1)
                {
                    PlayerPrefs.SetInt("achievement5", 1);
                    GameObject.Find("LevelReady").GetComponent<ready>().Achievement.SetActive(true);
                    GameObject.Find("AchieveHeader").GetComponent<Text>().text = "无敌之王";
                    GameObject.Find("AchieveBody").GetComponent<Text>().text = "所有关卡均获得3星";
                    GameObject.Find("AchievementsSet (6)").GetComponent<achievements>().UpdateTrophy();

                }

            }

        }




		/// <summary>
		/// Restores the normal material on all three stars, ending the short flash that the action
		/// methods start with Material2.
		/// </summary>
		void whiteoff()
        {
			GameObject.Find("Star1").GetComponent<Image>().material =
				GameObject.Find("Robutt").GetComponent<MovingTiles>().Material1;

            GameObject.Find("Star2").GetComponent<Image>().material =
				GameObject.Find("Robutt").GetComponent<MovingTiles>().Material1;

            GameObject.Find("Star3").GetComponent<Image>().material =
				GameObject.Find("Robutt").GetComponent<MovingTiles>().Material1;
		}

        /// <summary>
        /// Opens the toast popup with its sound, and closes it 1.75 s later through toastclose.
        /// </summary>
        void toastshow()
        {
			GameObject.Find("Toasty").GetComponent<MMPopup>().Open();
			GameObject.Find("ToastyGuy").GetComponent<AudioSource>().Play();
			Invoke("toastclose", 1.75f);
		}

        void toastclose()
        {
			GameObject.Find("Toasty").GetComponent<MMPopup>().Close();
		}


		void action1()
        {

			// The refimage component on Star1 holds the filled sprites for all three stars; Star2
			// and Star3 read theirs from it as well.
			GameObject.Find("Star1").GetComponent<Image>().sprite = 
				GameObject.Find("Star1").GetComponent<refimage>().refimage1;

			iTween.PunchScale(GameObject.Find("Star1"), new Vector3(1.5f, 1.5f, 1), 1.5f);


            GameObject.Find("Star1").GetComponent<Image>().material =
                GameObject.Find("Robutt").GetComponent<MovingTiles>().Material2;

			// Timeline from this call: flash off at 0.2 s, second splash at 0.5 s, and the
			// repeating pulse of star 1 from 0.8 s.
			Invoke("whiteoff", 0.2f);

			Invoke("action4", .5f);
			Invoke("action5", .8f);



		}


		void action2()
        {

            GameObject.Find("Star1").GetComponent<Image>().sprite = 
				GameObject.Find("Star1").GetComponent<refimage>().refimage1;

            GameObject.Find("Star2").GetComponent<Image>().sprite = 
				GameObject.Find("Star1").GetComponent<refimage>().refimage2;

			iTween.PunchScale(GameObject.Find("Star1"), new Vector3(1.5f, 1.5f, 1), 1.5f);
			iTween.PunchScale(GameObject.Find("Star2"), new Vector3(2f, 2f, 1f), 1.5f);

            GameObject.Find("Star1").GetComponent<Image>().material =
                GameObject.Find("Robutt").GetComponent<MovingTiles>().Material2;

            GameObject.Find("Star2").GetComponent<Image>().material =
                GameObject.Find("Robutt").GetComponent<MovingTiles>().Material2;

			Invoke("whiteoff", 0.2f);
			// Same timeline as action1, plus the repeating pulse of star 2 from 1.1 s.
			Invoke("action4", .5f);
			Invoke("action5", .8f);
			Invoke("action6", 1.1f);





		}

		void action3()
        {

            GameObject.Find("Star1").GetComponent<Image>().sprite = 
				GameObject.Find("Star1").GetComponent<refimage>().refimage1;

            GameObject.Find("Star2").GetComponent<Image>().sprite = 
				GameObject.Find("Star1").GetComponent<refimage>().refimage2;

			GameObject.Find("Star3").GetComponent<Image>().sprite = 
				GameObject.Find("Star1").GetComponent<refimage>().refimage3;

			iTween.PunchScale(GameObject.Find("Star1"), new Vector3(1.5f, 1.5f, 1), 1.5f);
			iTween.PunchScale(GameObject.Find("Star2"), new Vector3(2f, 2f, 1f), 1.5f);
			iTween.PunchScale(GameObject.Find("Star3"), new Vector3(1.5f, 1.5f, 1), 1.5f);
			 
			GameObject.Find("Star1").GetComponent<Image>().material =
                GameObject.Find("Robutt").GetComponent<MovingTiles>().Material2;

            GameObject.Find("Star2").GetComponent<Image>().material =
                GameObject.Find("Robutt").GetComponent<MovingTiles>().Material2;

            GameObject.Find("Star3").GetComponent<Image>().material =
                GameObject.Find("Robutt").GetComponent<MovingTiles>().Material2;


			Invoke("whiteoff", 0.2f);
			Invoke("action4", .5f);
			Invoke("action5", .8f);
			Invoke("action6", 1.1f);
			// Star 3 starts its repeating pulse last, at 1.4 s.
			Invoke("action7", 1.4f);



		}

		void action4()
        {
			LevelCompleteSplash2.SetActive(true);

		}

		void action5()
        {
			
			iTween.PunchScale(GameObject.Find("Star1"), new Vector3(1f, 1f, 1), 1.5f);
			// Re-schedules itself, so star 1 pulses every 3 s for as long as the Invoke keeps
			// running.
			Invoke("action5", 3f);
		}

		void action6()
        {
			iTween.PunchScale(GameObject.Find("Star2"), new Vector3(1.2f, 1.2f, 1), 1.5f);
			Invoke("action6", 3f);


		}
		void action7()
        {
			iTween.PunchScale(GameObject.Find("Star3"), new Vector3(1f, 1f, 1), 1.5f);
			Invoke("action7", 3f);

		}



	}
}
