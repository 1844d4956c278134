/*
 * Ends each round. Once GlobalValues flags both game over and game start, Update runs its branch a
 * single time and adds a point to the side whose robot went down. It then either shows the round
 * score and reloads the scene or, at maxLimit points, shows the match result. Full-screen ads
 * appear after a 2-0 score and on every second restart, counted in PlayerPrefs. A single-player
 * match lost 0-3 may offer a rewarded video that raises maxLimit to 5 and restarts instead of
 * ending.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GameAnalyticsSDK;

public class Punch : MonoBehaviour
{
	public GameObject GameOverPanel;
	public Text redScore;
	public Text blueScore;
	public Text scored;

	public Text redScore1;
	public Text blueScore1;
	public Text coinsWin;

	public static int maxLimit = 3;

	public GameObject scorePanel;
	public Text winStatus;
	public float distlimit;
	public float forceMagnitude = 1;

	public bool isSingle;

	public Controls FightingSumo1;
	public Controls FightingSumo2;

	public string[] allGrats = new string[]{
		"Awesome!",
		"Very Nice!",
		"Great!",
		"Excellent!",
		"Outstanding!",
		"Brilliant!",
		"Fantastic!",
		"Amazing!",
		"Wonderful!",
		"Perfect!",
		"Super!",
		"Smashing!",
		"Beautiful!",
		"Classic!",
		"Marvelous!",
		"Sensational!",
		"Stellar!",
		"Terrific!",
		"Premium!",
		"Crazy!",
		"Supreme!",
		"Royal!",
		"Gorgeous!",
		"Exquisite!",
		"Glorious!",
		"Impressive!",
		"Splendid!",
		"Epic!"
	};

	public Text congratsMessage;

	//	video ad section
	//	this is the panel which will activate panel which offers video for
	//	5 points
	public GameObject watchVidePanel;
	public bool watchVideoEnable = true;

	/// <summary>
	/// PlayerDownName is reset so no fallen robot carries over into this round, and the scene name
	/// SingleMode alone decides isSingle.
	/// </summary>
	private void Awake()
	{
		GlobalValues.PlayerDownName = RobotType.none;

		if (Application.loadedLevelName.Equals("SingleMode"))
		{
			isSingle = true;
		}

		else
		{
			isSingle = false;
		}

		Debug.Log("check Mode" + isSingle);
	}
	 
	private void Update()
	{
		// Both flags are cleared together, so this branch runs once per round end. Both robots'
		// controls stop at that same moment.
		if (GlobalValues.ISGameOver && GlobalValues.IsGameStart)
		{
			GlobalValues.IsGameStart = false;
			GlobalValues.ISGameOver = false;
			FightingSumo1.enabled = false;
			FightingSumo2.enabled = false;

			// Slow motion at 0.3 is skipped when an ad has set RestartAds.
			if (!Ads_Script.RestartAds)
			{
				Time.timeScale = 0.3f;
			}		

			// A 2-0 score for either side shows one full-screen ad with time stopped. canShowTwoNilAd
			// blocks a repeat until SelfRestartGame sets it again.
			if (((GlobalValues.redScore == 2 && GlobalValues.blueScore == 0 && GlobalValues.canShowTwoNilAd || GlobalValues.redScore == 0 && GlobalValues.blueScore == 2 && GlobalValues.canShowTwoNilAd)))
			{
				Ads_Script.RestartAds = true;
				Time.timeScale = 0;
				Ads_Script.current.ShowFullScreenAd();
				GlobalValues.canShowTwoNilAd = false;
				}

			// A downed userPlayer scores for red and a downed computerPlayer for blue. In single
			// mode red is the opponent; in two-player mode red is Player2.
			if (GlobalValues.singleModeWorking)
			{
				if (GlobalValues.PlayerDownName == RobotType.userPlayer)
				{
					GlobalValues.redScore = GlobalValues.redScore + 1;
					scored.text = "Opponent Scrored!";
				}

				else if (GlobalValues.PlayerDownName == RobotType.computerPlayer)
				{
					GlobalValues.blueScore = GlobalValues.blueScore + 1;
					scored.text = "You Scored!";
				}
			}

			if (GlobalValues.doubleModeWorking)
			{
				if (GlobalValues.PlayerDownName == RobotType.userPlayer)
				{
					GlobalValues.redScore++;
					scored.text = "Player2 Scrored!";
				}

				else if (GlobalValues.PlayerDownName == RobotType.computerPlayer)
				{
					GlobalValues.blueScore++;
					scored.text = "Player1 Scored!";
				}
			}

			// Either side reaching maxLimit ends the match: with maxLimit 3, a score of 3-1 ends
			// it and 2-1 goes on to the next round.
			if (GlobalValues.redScore >= maxLimit || GlobalValues.blueScore >= maxLimit)
			{
				redScore1.text = GlobalValues.redScore.ToString();
				blueScore1.text = GlobalValues.blueScore.ToString();

				GlobalValues.number_of_tries++;

				// Only a single-player win adds 25 coins and one to Score. Both single-player
				// outcomes set stricRate and log a GameAnalytics progression event.
				if (GlobalValues.redScore > GlobalValues.blueScore)
				{
					if (isSingle)
					{
						winStatus.text = "Opponent Won!";
						coinsWin.gameObject.SetActive(false);

						GlobalValues.stricRate = true;

						GameAnalytics.NewProgressionEvent(GAProgressionStatus.Fail, "Game");
					}

					else
					{
						congratsMessage.text = allGrats[Random.Range(0, allGrats.Length)].
						                       ToUpper();
						congratsMessage.gameObject.SetActive(true);

						coinsWin.gameObject.SetActive(false);

						winStatus.text = "PLayer2 Win!!";
					}
				}

				else
				{
					if (isSingle)
					{
						Debug.Log("is single working");

						congratsMessage.text = allGrats[Random.Range(0, allGrats.Length)].
						                       ToUpper();
						congratsMessage.gameObject.SetActive(true);
						winStatus.text = "You Won!";

						coinsWin.gameObject.SetActive(true);

						GlobalValues.totallCoins = GlobalValues.totallCoins + 25;

						GlobalValues.stricRate = true;

						GlobalValues.Score++;

						GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete, "Game");
					}

					else
					{
						congratsMessage.text = allGrats[Random.Range(0, allGrats.Length)].
						                       ToUpper();
						congratsMessage.gameObject.SetActive(true);

						winStatus.text = "Player1 Win!!";

						coinsWin.gameObject.SetActive(false);
					}

				}

				// The video offer appears only for a single-player 3-0 opponent win under maxLimit
				// 3 with a rewarded ad ready. Any other match end shows the game-over panel after
				// one second.
				if (Ads_Script.current != null && Ads_Script.current.canShowRewardedVideoAd()
				    && isSingle && GlobalValues.redScore == 3 && GlobalValues.blueScore == 0 && maxLimit == 3)
				{
					Invoke("EnableVideoPanel", 0.5f);
				}

				else
				{
					Invoke("ShowGameOverPanel", 1f);
				}
			}

			else
			{
				redScore.text = GlobalValues.redScore.ToString();
				blueScore.text = GlobalValues.blueScore.ToString();
				scorePanel.SetActive(true);
				Invoke("SelfRestartGame", 1f);			
			}
		}	
	}

	/// <summary>
	/// showad starts at 1. The first call raises it to 2 without an ad; the second finds 2, resets
	/// it to 1 and shows the ad. So an ad appears on every second call, with time stopped.
	/// </summary>
	public void TryShowFullScreenNow()
	{
		if (PlayerPrefs.GetInt("showad", 1) >= 2)
		{
			PlayerPrefs.SetInt("showad", 1);
			if (Ads_Script.current != null)
			{
				Ads_Script.RestartAds = true;
				Time.timeScale = 0;
				Ads_Script.current.ShowFullScreenAd();
			}
		}
		else
		{
			PlayerPrefs.SetInt("showad", PlayerPrefs.GetInt("showad", 1) + 1);
		}
	}

	/// <summary>
	/// Does the same restart as Update's non-final branch, hiding the congratulation text first.
	/// </summary>
	public void ShowScorePanel()
	{
		congratsMessage.gameObject.SetActive(false);
		scorePanel.SetActive(true);
		Invoke("SelfRestartGame", 1f);
	}

	/// <summary>
	/// Reloading the active scene starts the next round. canShowTwoNilAd re-arms the 2-0 ad.
	/// </summary>
	public void SelfRestartGame()
	{
		TryShowFullScreenNow();
		GlobalValues.canShowTwoNilAd = true;

		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
	}

	private void ShowGameOverPanel()
	{
		congratsMessage.gameObject.SetActive(false);
		GameOverPanel.SetActive(true);
	}

	/// <summary>
	/// Restores normal time. A finished video raises maxLimit to 5, which is static and so survives
	/// the scene reload, and then restarts; otherwise the game-over panel follows. It unsubscribes
	/// itself from VideoDone, so one video result is handled once.
	/// </summary>
	public void videoAdWatched(bool watched)
	{
		Time.timeScale = 1;

		if (watched)
		{
			maxLimit = 5;

			Invoke("SelfRestartGame", 0.3f);
			Debug.Log("Watch Video Panel");
		}

		else
		{
			cancelAd();
		}

		watchVideoEnable = true;
		GoogleMobileAdsDemoScript.VideoDone -= videoAdWatched;
	}

	/// <summary>
	/// watchVideoEnable blocks repeat taps until the ad flow ends and sets it back.
	/// </summary>
	public void WatchVideo()
	{
		Time.timeScale = 1;
		DisableVideoPanel();

		if (watchVideoEnable)
		{
			watchVideoEnable = false;

			Debug.Log("Watch Video Now");

			watch();
		}
	}

	/// <summary>
	/// videoAdWatched is subscribed before the ad is shown so its result is caught. If showing
	/// fails, it is called directly with false, which also unsubscribes it.
	/// </summary>
	public void watch()
	{
		if (Ads_Script.current.canShowRewardedVideoAd())
		{
			Time.timeScale = 0f;

			GoogleMobileAdsDemoScript.VideoDone += videoAdWatched;
			bool successfullyShown = Ads_Script.current.ShowRewardedVideoAd();

			if (!successfullyShown)
			{
				watchVideoEnable = true;
				Debug.Log("Sorry! cannot show advertisement at this time");
				videoAdWatched(false);
			}
		}

		else
		{
			watchVideoEnable = true;
			Debug.Log("Sorry! no advertisement available at this time");
			cancelAd();
		}
	}

	public void EnableVideoPanel()
	{
		watchVidePanel.SetActive(true);
	}

	public void DisableVideoPanel()
	{
		watchVidePanel.SetActive(false);
	}

	/// <summary>
	/// Hides the video panel at once and opens the game-over panel after 0.8 seconds.
	/// </summary>
	public void cancelAd()
	{
		Invoke("ShowGameOverPanel", 0.8f);
		DisableVideoPanel();
	}
}
