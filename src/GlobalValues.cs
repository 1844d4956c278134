/*
 * Holds state shared across scenes in static fields, which reset only when the app restarts, and
 * in properties backed by PlayerPrefs, which persist between sessions. Each PlayerPrefs setter
 * except Score saves at once, and each getter falls back to 0 when the key is missing, apart from
 * RemoveAds.
 */
using UnityEngine;
using UnityEngine.UI;

public class GlobalValues : MonoBehaviour
{
    //***************** Booleans

    public static bool IsGameStart = false;
    /// <summary>
    /// Set by CheckDead when a loser is found and cleared by GamePlay.Awake.
    /// </summary>
    public static bool ISGameOver = false;
    public static bool canShowTwoNilAd = true;
    public static bool isAdsOn = true;

    //************** RobotType
    public static RobotType PlayerDownName;

    //********************* Game Score
    public static int blueScore = 0, redScore = 0;
    public static int Right_player_index, Left_Player_index;
    public static int Arena_Index = 0;
    public static int singleMode_index;

    //**************************END

    public static bool stricRate, yesStrictRate;
    public static int arena_number;

	public static bool singleModeWorking=false;
    public static bool doubleModeWorking = false;
    public static int coinsCounter = 0;
    public static int pageCounter = 0;
    public static int arenaCounter = 0;

    //******************* from Player Prefs
    public static int RemoveAds
    {
        // The default follows isAdsOn: with isAdsOn true a missing key reads as 0, otherwise as 1.
        get { return PlayerPrefs.GetInt("RemoveAds", isAdsOn == true ? 0 : 1); }
        set { PlayerPrefs.SetInt("RemoveAds", value); PlayerPrefs.Save(); }
    }

    public static int rateUs
    {
        get { return PlayerPrefs.GetInt("rateUs", 0); }
        set { PlayerPrefs.SetInt("rateUs", value); PlayerPrefs.Save(); }
    }

    public static int likeUs
    {
        get { return PlayerPrefs.GetInt("likeUs", 0); }
        set { PlayerPrefs.SetInt("likeUs", value); PlayerPrefs.Save(); }
    }

    public static int likeArena
    {
        get { return PlayerPrefs.GetInt("likeArena", 0); }
        set { PlayerPrefs.SetInt("likeArena", value); PlayerPrefs.Save(); }
    }

    public static int totallCoins
    {
        get { return PlayerPrefs.GetInt("totallCoins", 0); }
        set { PlayerPrefs.SetInt("totallCoins", value); PlayerPrefs.Save(); }
    }

    public static void set_arena_Lock(int i, int value)
    {
        // Each arena's lock value lives under its own key, "areena-" plus the index; arenas never
        // set read as 0.
        PlayerPrefs.SetInt("areena-" + i, value);
        PlayerPrefs.Save();
    }

    public static int Get_Areena_Lock(int i)
    {
        return PlayerPrefs.GetInt("areena-" + i, 0);
    }

    public static void Set_Char_Lock(int i, int value)
    {
        // Characters use "character-" plus the index in the same way.
        PlayerPrefs.SetInt("character-" + i, value);
        PlayerPrefs.Save();
    }

    public static int Get_Char_Lock(int i)
    {
        return PlayerPrefs.GetInt("character-" + i, 0);
    }

    public static int number_of_tries
    {
        get { return PlayerPrefs.GetInt("number_of_tries", 0); }
        set { PlayerPrefs.SetInt("number_of_tries", value); PlayerPrefs.Save(); }
    }

    public static int Score
    {
        get { return PlayerPrefs.GetInt("SingleScore", 0); }
        // The assigned value is ignored and the stored count goes up by one, so with 3 stored,
        // Score = 50 leaves 4; no Save call follows.
        set { int x = PlayerPrefs.GetInt("SingleScore", 0); PlayerPrefs.SetInt("SingleScore", x + 1); }
    }
	public static bool isAmazon = false;
}
