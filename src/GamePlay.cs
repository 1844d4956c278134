/*
 * Sets up and runs one match scene: Awake shows only the chosen arena, dresses both players from
 * the selected textures, restarts time and clears the game-over flag, and Update keeps the score
 * labels and camera field of view current. Button handlers pause, resume, reload or leave the
 * scene, reset Punch.maxLimit to 3 where a new match begins, and show a full-screen ad when
 * Ads_Script.current exists.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;

public class GamePlay : MonoBehaviour
{

    public GameObject gameOverPanel;

    public GameObject pausePanel;

    public GameObject leaderboardButton;

    public GameObject forceRatePanel;

    public GameObject ref_pos;

    public List<Texture> player_textures;

    public Material left_material;

    public Material right_material;
    public List<GameObject> Arenas_List;

    private GameObject Arena;
    public GameObject[] totalArena;

    public Text yourScore, cpuScore;

    public HomeScript homes;

    void Awake()
    {
        homes = new HomeScript();

        // Indices 0 through 4 are switched off, so totalArena needs at least five entries and
        // arena_number must be one of them.
        for (int i = 0; i <= 4; i++)
        {
            totalArena[i].SetActive(false);
        }
		totalArena[GlobalValues.arena_number].SetActive(true);
		if (SceneManager.GetActiveScene().buildIndex == 1)
        {
            left_material.mainTexture = player_textures[GlobalValues.Left_Player_index];
            right_material.mainTexture = player_textures[GlobalValues.Right_player_index];
        }
        else
        {
            left_material.mainTexture = player_textures[GlobalValues.Left_Player_index];
            right_material.mainTexture = player_textures[GlobalValues.Right_player_index];

        }
		// Time scale is reset here because Pause and Home set it to zero, and the flags are reset
		// so CheckDead can end this new round.
		Time.timeScale = 1f;
		GlobalValues.ISGameOver = false;
		GlobalValues.IsGameStart = true;
        gameOverPanel.SetActive(false);
        pausePanel.SetActive(false);
    }


    void Start()
    {
        Time.timeScale = 1f;

    }

    void Update()
    {
        // Escape does nothing while the game-over panel shows.
        if (Input.GetKeyDown(KeyCode.Escape) && gameOverPanel.activeSelf==false)
        {
            Pause();
        }
        Camera.main.fieldOfView = Mathf.Clamp(Camera.main.fieldOfView, 31f, 71f);
        // The scene named SingleMode labels the sides YOU and CPU; any other scene uses Player1
        // and Player2.
        if (Application.loadedLevelName.Equals("SingleMode"))
        {
            yourScore.text = "YOU:" + GlobalValues.blueScore;
            cpuScore.text = "CPU:" + GlobalValues.redScore;
        }
        else
        {
            yourScore.text = "Player1:" + GlobalValues.blueScore;
            cpuScore.text = "Player2:" + GlobalValues.redScore;

        }
    }


    public void Pause()
    {

        pausePanel.SetActive(true);
        Time.timeScale = 0;
    }

    public void Resume()
    {

        pausePanel.SetActive(false);
        Time.timeScale = 1;
    }

    public void Home()
    {

        homes.dMBool = false;
        Punch.maxLimit = 3;
        if (Ads_Script.current != null) {
            Ads_Script.RestartAds = true;
            Time.timeScale = 0f;
            Ads_Script.current.ShowFullScreenAd();
        }
        SceneManager.LoadScene("HomeScene");
		// The reset still runs after LoadScene, which completes the switch on a later frame; the
		// next match then starts from arena 0.
		GlobalValues.arena_number = 0;
    }

    public void RateUs()
    {
        SoundManager.current.Play(0);
        Application.OpenURL(MostUsedMethod.Instance.getRateUsLink());
    }

    public void cancelStrictRate()
    {
        forceRatePanel.SetActive(false);
    }

    public void yesStrictRate()
    {
        GlobalValues.yesStrictRate = true;
        // The value -100 is written to PlayerPrefs through number_of_tries.
        GlobalValues.number_of_tries = -100;
        forceRatePanel.SetActive(false);
        RateUs();
    }

    public void Restart()
    {
        // Restart keeps the running scores, while RestartGame below zeroes blueScore and redScore
        // before reloading.
        Time.timeScale = 1;
		Punch.maxLimit = 3;
		SoundManager.current.Play(0);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex, LoadSceneMode.Single);
    }

    public void RestartGame()
    {
        if (Ads_Script.current != null) {
            Ads_Script.RestartAds = true;
            Ads_Script.current.ShowFullScreenAd();
        }
        GlobalValues.blueScore = 0;
        GlobalValues.redScore = 0;
        SoundManager.current.Play(0);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex, LoadSceneMode.Single);
    }

    public void ShowLeaderboard()
    {
        GameCenter.leaderBoard();
    }

    public void LikeUs()
    {
        SoundManager.current.Play(0);
        Application.OpenURL(MostUsedMethod.Instance.getlikeUsLink());
    }
}
