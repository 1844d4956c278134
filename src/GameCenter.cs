/*
 * Connects the game to the platform's Social API: Start signs the local user in and enables the
 * default achievement banner, and static helpers open the leaderboard, post a best score and list
 * achievements. The leaderboard identifier is built by appending leaderboardID to the app's bundle
 * identifier, so both leaderboard helpers address the same board. Score reports are sent only for
 * an authenticated user, while the other calls go to the Social API without checking.
 */
using System;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
using UnityEngine.SocialPlatforms.Impl;
using UnityEngine;

public class GameCenter : MonoBehaviour
{

    #region GameCenter

	/// <summary>
	/// This is a suffix, not a full id; it is joined to Application.bundleIdentifier at each use,
	/// so changing it redirects both leaderboard display and score reporting.
	/// </summary>
	public static string leaderboardID = ".leaderboard1";
	

    void Start()
    {
        // Authentication is requested only if the user is not already signed in, and its result
        // arrives later in ProcessAuthentication.
        if (!Social.localUser.authenticated)
        {
            Social.localUser.Authenticate(ProcessAuthentication);
        }
        GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);

    }

    // report authentication status
    void ProcessAuthentication(bool a_success)
    {
        // On success only the user's details are logged; a failure takes no action.
        if (a_success)
        {
            Debug.Log("SocialAPI: isAuthenticated=" + Social.localUser.authenticated
               + " userName= " + Social.localUser.userName + " id=" + Social.localUser.id
               + " underage=" + Social.localUser.underage);
        }
        else
        {
        }
    }

    #region achievement management

    static Action<IScore[]> callBackLeaderBoard;

    static Action<IAchievementDescription[]> callBackAchievementDescription;

    static Action<IAchievement[]> callBackAchievement;

    #endregion

    // show leader Board
    public static void leaderBoard()
    {
		string leaderboardIDFull = Application.bundleIdentifier + leaderboardID;
        // LoadScores runs asynchronously and only logs the fetched entries; the leaderboard UI
        // below opens straight away without waiting for it.
        Social.LoadScores(leaderboardIDFull, (scores) =>
        {

            if (scores.Length > 0)
            {
                string myScores = "Leaderboard:\n";
                for (int i = 0; i < scores.Length; i++)
                {
                    myScores += "\t" + scores[i].userID + " " + scores[i].formattedValue + " " + scores[i].date + "\n";
                }
                Debug.Log(myScores);
            }
            else
            {
            }
        }
        );
		Debug.Log ("=====++++===== Opening Leader Board with id : "+leaderboardIDFull);
		GameCenterPlatform.ShowLeaderboardUI (leaderboardIDFull, TimeScope.AllTime);
    }

    // upload point to game Center
    public static void uploadDataToGameCenter(long Best)
    {

		string iOS_LeaderboardID = Application.bundleIdentifier + leaderboardID;


        // When the user is not authenticated the score is neither sent nor queued, so this best
        // value reaches the board only through a later call.
        if (Social.localUser.authenticated)
        {
            Social.ReportScore(Best, iOS_LeaderboardID, success =>
            {
                if (success == true)
                {
                    Debug.Log("==iOS GC report score ok: " + Best + "\n");
                }
                else
                {
                    Debug.Log("==iOS GC report score Failed: " + iOS_LeaderboardID + "\n");
                }
            });
        }
        else
        {
        }
    }

    // show achievement
    public static void showAchievements()
    {
        // The achievements UI is opened from the load callback, after the fetched list has been
        // logged.
        Social.LoadAchievements(ProcessLoadAchievements);
    }

    static void ProcessLoadAchievements(IAchievement[] a_achievements)
    {
        if (a_achievements.Length > 0)
        {
            Debug.Log("Got " + a_achievements.Length + " achievement instances");
            string myAchievements = "My achievements : \n";
            foreach (IAchievement achievement in a_achievements)
                myAchievements += "\t" + achievement.id + "  " + achievement.percentCompleted + "  " + achievement.lastReportedDate +
                    "\n";

            Debug.Log(myAchievements);
        }
        else
        {
            Debug.Log("No achievements returned.");

        }
        // Opens whether or not any achievements were returned.
        Social.ShowAchievementsUI();
    }

    // upload acievement
    public static void uploadAchievements()
    {


    }

    static void forTesting()
    {
        // loading achievement descriptions

        Debug.Log("****************************testing**************************************");

        // Both loads below are asynchronous, so their logs may appear after the closing banner
        // line.
        Social.LoadAchievementDescriptions(delegate (IAchievementDescription[] descriptions)
        {

            if (descriptions.Length > 0)
            {
                Debug.Log("Got " + descriptions.Length + " achievement descriptions");

                string myAchievements = "Achievement Descriptions:\n";
                foreach (IAchievementDescription description in descriptions)
                    myAchievements += "\t" + description.id + " " + description.title + " " + description.unachievedDescription + "\n";

                Debug.Log(myAchievements);
            }
            else
                Debug.Log("Failed to load achievement descriptions");
        });

        Social.LoadAchievements(delegate (IAchievement[] achievements)
        {
            if (achievements.Length == 0)
            {
                Debug.Log("Error: no achievements found");

            }
            else
            {
                Debug.Log("Got " + achievements.Length + " achievements");

            }
        });

        Debug.Log("******************************testing************************************");

    }
}
#endregion
