/*
 * Runs the home menu. It switches between the home, mode, character and arena panels, checks
 * whether the chosen character or arena is unlocked, and loads the SingleMode or VSMode scene.
 * Coins and unlock flags live in the static GlobalValues. Characters on pages 2 and 3 unlock by
 * rating and liking, and higher pages by 200 coins. Arena 1 unlocks by sharing, and arenas 2 to 4
 * by 200, 500 or 800 coins. A blocked pick opens CoinsPanel or ArenaCoinPanel, and
 * agreeToCoinPanel or agreeToArenaCoinPanel unlocks the item and re-runs the selection.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using UnityEngine.SceneManagement;

public class HomeScript : MonoBehaviour
{
    /// <summary>
    /// Muted-sound icon; UpdateSoundIcons makes it visible exactly when
    /// SoundManager.current.isSound is false.
    /// </summary>
    public GameObject notvolume;
    /// <summary>
    /// Prefab instantiated by Start only when SoundManager.current is null, then kept across scene
    /// loads.
    /// </summary>
    public GameObject bg_sound;
    /// <summary>
    /// Prefab instantiated by Start only when Ads_Script.current is null, then kept across scene
    /// loads.
    /// </summary>
    public GameObject Ads;

    public GameObject removeAds_Panel;
    public GameObject CoinsPanel;
    public GameObject singlePlayerSelctionPanel;
    public GameObject doublePlayerSlectionPanel;
    public GameObject selectAerenaPanel;
    public GameObject ArenaCoinPanel;
    /// <summary>
    /// Switched on for 1 second and off for 4 seconds, over and over, by the startAnim and stopAnim
    /// pair.
    /// </summary>
    public Animator removeAds_Anim;
    GameObject go;
    /// <summary>
    /// Static, so it survives the scene load; SingleMode sets it, VsMode clears it, and playArena
    /// reads it to choose which scene to load.
    /// </summary>
    public static bool isSingleMode = false;
    public GameObject adsButton;
    public GameObject leaderBtn;
   


    /// <summary>
    /// Opponent portraits for single mode; SingleMode picks one at random, so the array must not be
    /// empty or faces[0] throws.
    /// </summary>
    public Sprite[] faces;
   public GameObject homePanel, selectModePanel;
    /// <summary>
    /// tick1 marks the left side as confirmed and tick2 the right; the arena panel opens only once
    /// both are enabled.
    /// </summary>
    public Image tick1, tick2, cpu_player_image;
    /// <summary>
    /// The current page of each snap is used directly as the character or arena number in the lock
    /// checks below.
    /// </summary>
    public HorizontalScrollSnap left, right, singleMode, arenaSelection;
    public void playButton ()
    {
        homePanel.SetActive(false);
        selectModePanel.SetActive(true);
    }
    public Text coinsTextCounter;
    public Text CoinsPanelText,arenaPanelText;
    /// <summary>
    /// True while a two-player pick is in progress; agreeToCoinPanel uses it to decide whether a
    /// confirmed unlock continues the single or the double flow.
    /// </summary>
    public bool dMBool;
   
    /// <summary>
    /// Shown only for coin-priced characters; the rate and like offers hide it, and buyCoinsB is
    /// hidden in every case.
    /// </summary>
    public GameObject freeAdsCoinsB;
    public GameObject buyCoinsB;
    public GameObject freeArenaCoinsB;
    public GameObject freeArenaBuyCpoins;

    /// <summary>
    /// Lock overlays indexed by page number; hideComponents reads indices 2 to 12, so each
    /// character array needs at least 13 entries.
    /// </summary>
    public GameObject[] hideCoinsComponents;
    public GameObject[] hideCoinsComponentL;
    public GameObject[] hideCoinsComponentR;
    /// <summary>
    /// Arena lock overlays indexed by arena page; hideComponents reads indices 1 to 4, so at least
    /// 5 entries are needed.
    /// </summary>
    public GameObject[] hideArenaComponent;

    void Start()
    {
        // Both mode flags are cleared on returning to the menu, and playArena sets one of them
        // again before loading a match.
        GlobalValues.singleModeWorking = false;
        GlobalValues.doubleModeWorking = false;
        // Restores normal time in case the scene that loaded the menu left the game paused or
        // slowed.
        Time.timeScale = 1;
        removeAds_Panel.SetActive(false);
        // Starts the 1 s on, 4 s off loop that draws attention to the remove-ads button.
        startAnim();
        notvolume.SetActive(false);
        if (Ads_Script.current == null)
        {
            GameObject go = Instantiate(Ads);
            go.name = "Ads";
            DontDestroyOnLoad(go);
        }
        if (SoundManager.current == null)
        {
             // Stored in the go field, unlike the Ads object, which uses a local variable of the
             // same name.
             go = Instantiate(bg_sound);
            go.name = "Sound";
            DontDestroyOnLoad(go);
        }
    
        // Must come after the sound object is ensured, because UpdateSoundIcons dereferences
        // SoundManager.current.
        UpdateSoundIcons();
        tick1.enabled = false;
        tick2.enabled = false;
        dMBool = false;
    }
    /// <summary>
    /// startAnim and stopAnim schedule each other by name through Invoke; renaming either method
    /// without changing the strings stops the loop without an error.
    /// </summary>
    void startAnim()
    { 
        removeAds_Anim.enabled = true;
        Invoke("stopAnim", 1.0f);
    }
    void stopAnim()
    {
        removeAds_Anim.enabled = false;
        Invoke("startAnim", 4.0f);
    }
    public int aValue = 0;
    // Update is called once per frame
    void Update()
    {
        // Coins changed anywhere, such as by a purchase or an ad reward, show on the label within
        // a frame without a separate refresh call.
        GlobalValues.coinsCounter = GlobalValues.totallCoins;
        coinsTextCounter.text = GlobalValues.coinsCounter.ToString();
       
        // On Android the back button arrives as Escape, so it quits the app from any panel.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
        Debug.Log("global value of like us"+GlobalValues.likeUs);
        Debug.Log("global value of rate us" + GlobalValues.rateUs);
        // Runs every frame, so an item unlocked by any path loses its overlay on the next Update.
        hideComponents();

    }
    

    public void SingleMode ()
    {
        // Random.Range with ints excludes the upper bound, so with 8 faces the index is 0 to 7; it
        // becomes the right-hand, computer-controlled player.
        int index = Random.Range(0, faces.Length);
        Debug.Log(index);
        GlobalValues.Right_player_index = index;
        cpu_player_image.sprite =  faces[index];
        singlePlayerSelctionPanel.SetActive(true);
        selectModePanel.SetActive(false);
        // Makes playArena load SingleMode; VsMode clears it again.
        isSingleMode = true;

    }
    public void VsMode ()
    {

        doublePlayerSlectionPanel.SetActive(true);
        selectModePanel.SetActive(false);
        // Clearing the flag here lets a later playArena load VSMode, even if single mode was
        // chosen earlier and abandoned.
        isSingleMode = false;
        // Routes any coin-panel confirmation during this pick to doubleModePlay instead of
        // singleModeSelection.
        dMBool = true;
    }

    public void backToSelectionModePanel ()
    {
        // Both ticks and dMBool are reset so that reopening two-player selection starts with
        // neither side confirmed.
        tick1.enabled = false;
        tick2.enabled = false;
        dMBool = false;
        
        singlePlayerSelctionPanel.SetActive(false);
        doublePlayerSlectionPanel.SetActive(false);
        selectAerenaPanel.SetActive(false);
        selectModePanel.SetActive(true);
       
    }

   

    public void singleModeSelection()
    {
        // Stored globally so agreeToCoinPanel knows which character the open CoinsPanel refers to.
        GlobalValues.pageCounter = singleMode._currentPage;
        Debug.Log("pageCounter" + GlobalValues.pageCounter);

        // Pages 0 and 1 are always free; every higher page has an unlock rule.
        if (singleMode._currentPage > 1)
        {

            if (GlobalValues.pageCounter == 2)
            {
                Debug.Log("pageCounter ==2" + GlobalValues.rateUs);
                if (GlobalValues.rateUs == 1)
                {
                    // Only the single-player overlay is hidden here; hideComponents hides the left
                    // and right copies on the next Update.
                    hideCoinsComponents[GlobalValues.pageCounter].SetActive(false);
                    playSingleMOde();
                }
                else
                {
                    // Both buy and ad buttons are hidden; confirming through agreeToCoinPanel
                    // (page 2) sets rateUs and opens the rating link.
                    CoinsPanelText.text = "Please rate us to unlock character.";
                    freeAdsCoinsB.SetActive(false);
                    buyCoinsB.SetActive(false);
                    CoinsPanel.SetActive(true);
                }
            }
            else if (GlobalValues.pageCounter == 3)
            {
                if(GlobalValues.likeUs == 1)
                {
                    playSingleMOde();
                }
                else
                {
                    CoinsPanelText.text = "Please like us to unlock character.";
                    freeAdsCoinsB.SetActive(false);
                    buyCoinsB.SetActive(false);
                    CoinsPanel.SetActive(true);
                }
            }
            else if (GlobalValues.pageCounter > 3)
            {
                // Get_Char_Lock returns 1 once the character is bought; any other value keeps the
                // offer below.
                if (GlobalValues.Get_Char_Lock(GlobalValues.pageCounter) == 1)
                {
                    playSingleMOde();
                }
                else
                {
                    // Example: page 5 locked, 350 coins, confirm takes it to 150 coins,
                    // Set_Char_Lock(5, 1), and singleModeSelection then passes this check.
                    CoinsPanelText.text = "Do you wish to unlock this item for 200 coins?";
                    freeAdsCoinsB.SetActive(true);
                    buyCoinsB.SetActive(false);
                    CoinsPanel.SetActive(true);
                }
            }
        }
        else
        {
            playSingleMOde();
        }


    }
    /// <summary>
    /// The chosen page becomes the left, human player; the right player was already picked at
    /// random in SingleMode.
    /// </summary>
    void playSingleMOde()
    {
        GlobalValues.Left_Player_index = singleMode._currentPage;
        selectAerenaPanel.SetActive(true);
        singlePlayerSelctionPanel.SetActive(false);
        doublePlayerSlectionPanel.SetActive(false);
    }

    /// <summary>
    /// Same result as agreeToCoinPanel; it only forwards the call.
    /// </summary>
    public void continueCoinsbuying()
    {
        agreeToCoinPanel();
    }

    public void cancelCoinPanel()
    {
        CoinsPanel.SetActive(false);
    }
    /// <summary>
    /// Opens the remove-ads panel without hiding the home panel, unlike onRemoveAds.
    /// </summary>
    public void buyCoinsPanel()
    {
        removeAds_Panel.SetActive(true);
    }
    /// <summary>
    /// The handler is subscribed only when an ad will actually be shown, and taken off again if it
    /// fails to show; rewardedEvent unsubscribes itself so repeated presses do not stack rewards.
    /// </summary>
    public void watchVideoAd()
    {
        if (Ads_Script.current.canShowRewardedVideoAd())
        {
            GoogleMobileAdsDemoScript.VideoDone += rewardedEvent;
            if (!Ads_Script.current.ShowRewardedVideoAd())
            {
                GoogleMobileAdsDemoScript.VideoDone -= rewardedEvent;
            }
        }
        else
        {
           
        }
    }

    public void cancelArenCoinPanel()
    {
        ArenaCoinPanel.SetActive(false);
    }
    /// <summary>
    /// Depends on GlobalValues.pageCounter still holding the page from the last selection call, so
    /// it must follow singleModeSelection or doubleModeSecletion.
    /// </summary>
    public void agreeToCoinPanel()
    {
        Debug.Log(GlobalValues.pageCounter);
        if (dMBool == false)
        {
            if (GlobalValues.pageCounter == 2)
            {
                GlobalValues.rateUs = 1;
                Debug.Log("rate US Value" + GlobalValues.rateUs);
               
                // RateUs also hides CoinsPanel, and because rateUs is now 1 the repeated selection
                // goes straight to the arena panel.
                RateUs();
               
                // Re-running the selection rather than calling playSingleMOde directly keeps all
                // unlock checks in one place.
                singleModeSelection();
                CoinsPanel.SetActive(false);
            }
            else if (GlobalValues.pageCounter == 3)
            {
                GlobalValues.likeUs = 1;
                hideCoinsComponents[GlobalValues.pageCounter].SetActive(false);
                LikeUs();
                
                singleModeSelection();
                CoinsPanel.SetActive(false);
               
            }
            else if (GlobalValues.pageCounter > 3)
            {
                // The 200-coin price is tested before subtracting, so totallCoins never goes below
                // zero here; with 150 coins only the toast appears and the panel stays open.
                if (GlobalValues.totallCoins >= 200)
                {
                    GlobalValues.totallCoins = GlobalValues.totallCoins - 200;

                    GlobalValues.Set_Char_Lock(GlobalValues.pageCounter, 1);
                    CoinsPanel.SetActive(false);
                    // The lock is now 1, so this call reaches playSingleMOde.
                    singleModeSelection();

                }
                else
                {
                    Toast.current.Show("Not enough coins", 1.5f);
                }
            }
        } else
        {

            // Two-player branch: the unlock is the same, but the side stored in aValue is ticked
            // through doubleModePlay instead of restarting selection.
            if (GlobalValues.pageCounter == 2)
            {
                GlobalValues.rateUs = 1;
                Debug.Log("rate US Value" + GlobalValues.rateUs);

                // CoinsPanel is hidden inside RateUs, which is why this branch has no
                // SetActive(false) of its own.
                RateUs();

                doubleModePlay();

            }
            else if (GlobalValues.pageCounter == 3)
            {
                GlobalValues.likeUs = 1;
                // Only the single-player overlay is hidden here; because likeUs is now 1,
                // hideComponents clears the left and right overlays on the next Update.
                hideCoinsComponents[GlobalValues.pageCounter].SetActive(false);
                LikeUs();

                doubleModePlay();
                CoinsPanel.SetActive(false);

            }
            else if (GlobalValues.pageCounter > 3)
            {
                if (GlobalValues.totallCoins >= 200)
                {
                    GlobalValues.totallCoins = GlobalValues.totallCoins - 200;

                    GlobalValues.Set_Char_Lock(GlobalValues.pageCounter, 1);
                    CoinsPanel.SetActive(false);
                    doubleModePlay();

                }
                else
                {
                    Toast.current.Show("Not enough coins", 1.5f);
                }
            }
        }
        

        
    }
   
    /// <summary>
    /// Ticks the side named by aValue (0 left, 1 right); any other aValue ticks nothing. Does
    /// nothing unless a two-player pick is in progress.
    /// </summary>
    public void doubleModePlay()
    {
        if (dMBool == true)
        {
            if (aValue == 0)
            {
                tick1.enabled = true;
                

            }
            else if (aValue == 1)
            {
                tick2.enabled = true;

            }

            // Graphic.IsActive is true only when the image is enabled and its GameObject is active
            // in the hierarchy.
            if (tick1.IsActive() && tick2.IsActive())
            {

               
                selectAerenaPanel.SetActive(true);
                doublePlayerSlectionPanel.SetActive(false);
                
                // Once cleared, later coin-panel confirmations take the single-player branch until
                // VsMode sets the flag again.
                dMBool = false;
            }
        }
    }
    /// <summary>
    /// a is 0 for the left chooser and 1 for the right; it is kept in aValue so that a coin-panel
    /// confirmation ticks the same side.
    /// </summary>
    public void doubleModeSecletion (int a)
    {
        aValue = a;
        if (a == 0)
        {
            
            // The player index is stored before the lock check, so a locked pick is remembered
            // even if it is never confirmed; the side's tick stays off until it is.
            GlobalValues.Left_Player_index = left._currentPage;
            // The tick is cleared first, so switching a confirmed side to a locked character
            // un-confirms it until the unlock succeeds.
            tick1.enabled = false;
            GlobalValues.pageCounter = left._currentPage;
            Debug.Log("pageCounter" + GlobalValues.pageCounter);

            if (left._currentPage > 1)
            {
                if (GlobalValues.pageCounter == 2)
                {
                    Debug.Log("pageCounter ==2" + GlobalValues.rateUs);
                    if (GlobalValues.rateUs == 1)
                    {
                        // Hides the left-hand overlay for page 2; the right side uses
                        // hideCoinsComponentR at the same index.
                        hideCoinsComponentL[GlobalValues.pageCounter].SetActive(false);
                        tick1.enabled = true;
                    }
                    else
                    {
                        CoinsPanelText.text = "Please rate us to unlock character.";
                        buyCoinsB.SetActive(false);
                        freeAdsCoinsB.SetActive(false);
                        CoinsPanel.SetActive(true);
                    }
                }
                else if (GlobalValues.pageCounter == 3)
                {
                    if (GlobalValues.likeUs == 1)
                    {
                        tick1.enabled = true;
                    }
                    else
                    {
                        CoinsPanelText.text = "Please like us to unlock character.";
                        buyCoinsB.SetActive(false);
                        freeAdsCoinsB.SetActive(false);
                        CoinsPanel.SetActive(true);
                    }
                }
                else if (GlobalValues.pageCounter > 3)
                {
                    if (GlobalValues.Get_Char_Lock(GlobalValues.pageCounter) == 1)
                    {
                        tick1.enabled = true;
                    }
                    else
                    {
                        // Confirming goes through agreeToCoinPanel's two-player branch, which
                        // charges 200 coins and ticks this side.
                        CoinsPanelText.text = "Do you wish to unlock this item for 200 coins?";
                        freeAdsCoinsB.SetActive(true);
                        buyCoinsB.SetActive(false);
                        CoinsPanel.SetActive(true);
                    }
                }
            }
            else
            {
                // Pages 0 and 1 are free and are confirmed at once.
                tick1.enabled = true;
            }
        }
        // A separate if rather than an else, so any value other than 0 or 1 changes only aValue
        // before the check below.
        if (a ==1)
        {
            
            GlobalValues.Right_player_index = right._currentPage;
            // Cleared first for the same reason as tick1 on the left.
            tick2.enabled = false;
            GlobalValues.pageCounter = right._currentPage;
            Debug.Log("pageCounter" + GlobalValues.pageCounter);

            if (right._currentPage > 1)
            {
                if (GlobalValues.pageCounter == 2)
                {
                    Debug.Log("pageCounter ==2" + GlobalValues.rateUs);
                    if (GlobalValues.rateUs == 1)
                    {
                        hideCoinsComponentR[GlobalValues.pageCounter].SetActive(false);
                        tick2.enabled = true;
                    }
                    else
                    {
                        CoinsPanelText.text = "Please rate us to unlock character.";
                        freeAdsCoinsB.SetActive(false);
                        buyCoinsB.SetActive(false);
                        CoinsPanel.SetActive(true);
                    }
                }
                else if (GlobalValues.pageCounter == 3)
                {
                    if (GlobalValues.likeUs == 1)
                    {
                        tick2.enabled = true;
                    }
                    else
                    {
                        CoinsPanelText.text = "Please like us to unlock character.";
                        freeAdsCoinsB.SetActive(false);
                        buyCoinsB.SetActive(false);
                        CoinsPanel.SetActive(true);
                    }
                }
                else if (GlobalValues.pageCounter > 3)
                {
                    if (GlobalValues.Get_Char_Lock(GlobalValues.pageCounter) == 1)
                    {
                        tick2.enabled = true;
                    }
                    else
                    {
                        CoinsPanelText.text = "Do you wish to unlock this item for 200 coins?";
                        freeAdsCoinsB.SetActive(true);
                        buyCoinsB.SetActive(false);
                        CoinsPanel.SetActive(true);
                    }
                }
            }
            else
            {
                tick2.enabled = true;
            }
            
        }
        // Both sides confirmed opens the arena panel; unlike doubleModePlay, this path leaves
        // dMBool set.
        if (tick1.IsActive() && tick2.IsActive())
        {

            
            selectAerenaPanel.SetActive(true);
            doublePlayerSlectionPanel.SetActive(false);
        }

    }

    /// <summary>
    /// Arena 0 is free; arena 1 needs a share; arenas 2 to 4 need a coin unlock. Any other page
    /// plays without checks.
    /// </summary>
    public void onModeScene()
    {
        // Stored so agreeToArenaCoinPanel knows which arena the open panel refers to; arena_number
        // is taken from the CurrentPage property rather than the _currentPage field.
        GlobalValues.arenaCounter = arenaSelection._currentPage;
        if (GlobalValues.arenaCounter == 1)
        {
            if (GlobalValues.likeArena == 1)
            {

                GlobalValues.arena_number = arenaSelection.CurrentPage;
                playArena();
               
            }
            else
            {
                
                // Both buttons are hidden; confirming through agreeToArenaCoinPanel shares, sets
                // likeArena and plays.
                arenaPanelText.text = "Please share us to unlock Arena.";
                freeArenaCoinsB.SetActive(false);
                freeArenaBuyCpoins.SetActive(false);
                ArenaCoinPanel.SetActive(true);
            }
        }
        else if (GlobalValues.arenaCounter == 2)
        {
            // A lock value of 0 means still locked; any other value lets the arena play.
            if (GlobalValues.Get_Areena_Lock(2) == 0)
            {
                freeArenaCoinsB.SetActive(true);
                freeArenaBuyCpoins.SetActive(false);
                arenaPanelText.text = "Do You want to unlock Arena.";
                ArenaCoinPanel.SetActive(true);
            }
            else
            {
                GlobalValues.arena_number = arenaSelection.CurrentPage;
                playArena();
            }
        }

        else if (GlobalValues.arenaCounter == 3)
        {
            if (GlobalValues.Get_Areena_Lock(3) == 0)
            {
                freeArenaCoinsB.SetActive(true);
                freeArenaBuyCpoins.SetActive(false);
                arenaPanelText.text = "Do You want to unlock Arena.";
                ArenaCoinPanel.SetActive(true);
            }
            else
            {
                GlobalValues.arena_number = arenaSelection.CurrentPage;
                playArena();
            }
        }
        else if (GlobalValues.arenaCounter == 4)
        {
            if (GlobalValues.Get_Areena_Lock(4) == 0)
            {
                freeArenaCoinsB.SetActive(true);
                freeArenaBuyCpoins.SetActive(false);
                arenaPanelText.text = "Do You want to unlock Arena.";
                ArenaCoinPanel.SetActive(true);
            }
            else
            {
                GlobalValues.arena_number = arenaSelection.CurrentPage;
                playArena();
            }
        }
        else
        {
            // Arena 0 and any page above 4 play without a check.
            GlobalValues.arena_number = arenaSelection.CurrentPage;
            playArena();
        }
    }
    /// <summary>
    /// Uses arenaCounter from the last onModeScene call. Prices are 200, 500 and 800 for arenas 2,
    /// 3 and 4; for example, 600 coins on arena 3 leaves 100.
    /// </summary>
    public void agreeToArenaCoinPanel ()
    {
        

        if (GlobalValues.arenaCounter == 1 )
        {
            
            GlobalValues.arena_number = arenaSelection.CurrentPage;
            
            // Arena 1 is unlocked right after the share call, without waiting for any result from
            // it.
            shareUs();

            GlobalValues.likeArena = 1;
            playArena();

        }
        else if (GlobalValues.arenaCounter == 2)
        {

            if (GlobalValues.totallCoins >= 200)
            {
                GlobalValues.totallCoins = GlobalValues.totallCoins - 200;

                // Re-running onModeScene now finds the lock set to 1, so it sets arena_number and
                // plays.
                GlobalValues.set_arena_Lock(2, 1);
                onModeScene();

            }
            else
            {
                Toast.current.Show("Not enough coins", 1.5f);
            }

            
        } else if (GlobalValues.arenaCounter == 3)
         {

            if (GlobalValues.totallCoins >= 500)
            {
                GlobalValues.totallCoins = GlobalValues.totallCoins - 500;
                GlobalValues.set_arena_Lock(3, 1);
                onModeScene();
            }
            else
            {
                Toast.current.Show("Not enough coins", 1.5f);
            }
        } else if (GlobalValues.arenaCounter == 4)
        {
            if (GlobalValues.totallCoins >= 800)
            {
                GlobalValues.totallCoins = GlobalValues.totallCoins - 800;

                GlobalValues.set_arena_Lock(4, 1);
                onModeScene();
            }
            else
            {
                Toast.current.Show("Not enough coins", 1.5f);
            }
        }

    }
   

    /// <summary>
    /// Called through GoogleMobileAdsDemoScript.VideoDone after a rewarded ad; isdone false pays
    /// nothing.
    /// </summary>
    public void rewardedEvent(bool isdone)
    {
        if (isdone)
        {
            RewardVideoAd();
          

        }
        else
        {
            
        }
        GoogleMobileAdsDemoScript.VideoDone -= rewardedEvent;

    }
    public void RewardVideoAd ()
    {
        // Adds 50 coins to the running total; the label picks it up on the next Update.
        GlobalValues.totallCoins = GlobalValues.totallCoins + 50;
    }

    void playArena()
    {
        // The single-mode flag is consumed here, so returning to the menu defaults to two-player
        // until SingleMode is pressed again.
        if (isSingleMode == true)
        {
            isSingleMode = false;
            GlobalValues.singleModeWorking = true;
            // Scores are reset before every match so that a new match never carries over the
            // previous totals.
            GlobalValues.redScore = 0;
            GlobalValues.blueScore = 0;
            SceneManager.LoadScene("SingleMode");
        }
        else
        {

            GlobalValues.doubleModeWorking = true;

            GlobalValues.redScore = 0;
            GlobalValues.blueScore = 0;
            SceneManager.LoadScene("VSMode");

            // These lines still run because LoadScene finishes the switch later, after this method
            // returns; they leave the next two-player pick unconfirmed.
            tick1.enabled = false;
            tick2.enabled = false;
            dMBool = false;
        }
    }

    public void UpdateSoundIcons()
    {
        if (SoundManager.current.isSound)
        {
            notvolume.SetActive(false);
        }
        else
        {
            notvolume.SetActive(true);
        }
    }
    /// <summary>
    /// Flips the sound flag on the shared SoundManager and then syncs the icon to match.
    /// </summary>
    public void Soundchanger()
    {
        SoundManager.current.isSound = !SoundManager.current.isSound;
        UpdateSoundIcons();
    }




    /// <summary>
    /// Plays click sound 0, opens the rating link from MostUsedMethod and hides CoinsPanel, which
    /// the two-player page-2 unlock relies on.
    /// </summary>
    public void RateUs()
    {
        SoundManager.current.Play(0, 1, 1, false);
        Application.OpenURL(MostUsedMethod.Instance.getRateUsLink());
      
        GlobalValues.number_of_tries = -10;
        CoinsPanel.SetActive(false);
    }

    /// <summary>
    /// Passes empty strings and false to MostUsedMethod.shareMethod.
    /// </summary>
    public void shareUs()
    {
        SoundManager.current.Play(0, 1, 1, false);
        MostUsedMethod.Instance.shareMethod(string.Empty, string.Empty, false);
    }
    public void LikeUs()
    {
        SoundManager.current.Play(0, 1, 1, false);
        Application.OpenURL(MostUsedMethod.Instance.getlikeUsLink());

    }

    /// <summary>
    /// Hides the home panel while remove-ads is shown; onCancelAds brings it back.
    /// </summary>
    public void onRemoveAds()
    {
        
        SoundManager.current.Play(0, 1, 1, false);
        homePanel.SetActive(false);
        removeAds_Panel.SetActive(true);
    }
    public void onCancelAds()
    {

        SoundManager.current.Play(0, 1, 1, false);
        // Home is restored only when no CoinsPanel is open, so closing remove-ads on top of a coin
        // offer leaves that offer showing.
        if (CoinsPanel.activeInHierarchy == true)
        {

        }
        else {
            homePanel.SetActive(true);
        }

            
       
        removeAds_Panel.SetActive(false);
    }

    public void purchase(string s)
    {
        SoundManager.current.Play(0, 1, 1, false);
        
    }
    public void RestorePurchases()
    {
        
        SoundManager.current.Play(0,1, 1, false);
    }
   
    public void ShowLeaderboard()
    {

        SoundManager.current.Play(0, 1, 1, false);
        // Plays the click sound before opening the leaderboard.
        GameCenter.leaderBoard();
    }

    /// <summary>
    /// Same subscribe, show and unsubscribe-on-failure pattern as watchVideoAd, with the same
    /// 50-coin reward.
    /// </summary>
    public void showVideoAds () //properAd Show
    {
        if (Ads_Script.current.canShowRewardedVideoAd())
        {
            GoogleMobileAdsDemoScript.VideoDone += rewardedEvent;
            if (!Ads_Script.current.ShowRewardedVideoAd())
            {
                GoogleMobileAdsDemoScript.VideoDone -= rewardedEvent;
            }
        }
        else
        {
        }
    }

    /// <summary>
    /// Only ever hides overlays and never shows them again, so it is safe to call every frame;
    /// character indices 2 to 12 and arena indices 1 to 4 are covered.
    /// </summary>
    private void hideComponents()
    {

        // Page 3 is unlocked by liking and page 2 by rating, so those two read flags instead of
        // Get_Char_Lock.
        if (GlobalValues.likeUs == 1)
        {
            hideCoinsComponents[3].SetActive(false);
            hideCoinsComponentL[3].SetActive(false);
            hideCoinsComponentR[3].SetActive(false);

        }
        if (GlobalValues.rateUs == 1)
        {
            hideCoinsComponents[2].SetActive(false);
            hideCoinsComponentL[2].SetActive(false);
            hideCoinsComponentR[2].SetActive(false);

        }

        // Pages 4 to 12 are each checked one by one against their bought flag.
        if (GlobalValues.Get_Char_Lock(4) == 1)
        {
            hideCoinsComponents[4].SetActive(false);
            hideCoinsComponentL[4].SetActive(false);
            hideCoinsComponentR[4].SetActive(false);
        }
        if (GlobalValues.Get_Char_Lock(5) == 1)
        {
            hideCoinsComponents[5].SetActive(false);
            hideCoinsComponentL[5].SetActive(false);
            hideCoinsComponentR[5].SetActive(false);
        }
        if (GlobalValues.Get_Char_Lock(6) == 1)
        {
            hideCoinsComponents[6].SetActive(false);
            hideCoinsComponentL[6].SetActive(false);
            hideCoinsComponentR[6].SetActive(false);
        }
        if (GlobalValues.Get_Char_Lock(7) == 1)
        {
            hideCoinsComponents[7].SetActive(false);
            hideCoinsComponentL[7].SetActive(false);
            hideCoinsComponentR[7].SetActive(false);
        }

        if (GlobalValues.Get_Char_Lock(8) == 1)
        {
            hideCoinsComponents[8].SetActive(false);
            hideCoinsComponentL[8].SetActive(false);
            hideCoinsComponentR[8].SetActive(false);
        }
        if (GlobalValues.Get_Char_Lock(9) == 1)
        {
            hideCoinsComponents[9].SetActive(false);
            hideCoinsComponentL[9].SetActive(false);
            hideCoinsComponentR[9].SetActive(false);
        }
        if (GlobalValues.Get_Char_Lock(10) == 1)
        {
            hideCoinsComponents[10].SetActive(false);
            hideCoinsComponentL[10].SetActive(false);
            hideCoinsComponentR[10].SetActive(false);
        }
        if (GlobalValues.Get_Char_Lock(11) == 1)
        {
            hideCoinsComponents[11].SetActive(false);
            hideCoinsComponentL[11].SetActive(false);
            hideCoinsComponentR[11].SetActive(false);
        }

        if (GlobalValues.Get_Char_Lock(12) == 1)
        {
            hideCoinsComponents[12].SetActive(false);
            hideCoinsComponentL[12].SetActive(false);
            hideCoinsComponentR[12].SetActive(false);
        }

        // hideArenaComponent

        if (GlobalValues.likeArena == 1)
        {
            // Arena 1 follows the share flag; arenas 2 to 4 follow their bought flags.
            hideArenaComponent[1].SetActive(false);
        }

        if (GlobalValues.Get_Areena_Lock(2) == 1)
        {
            hideArenaComponent[2].SetActive(false);
        }
        if (GlobalValues.Get_Areena_Lock(3) == 1)
        {
            hideArenaComponent[3].SetActive(false);
        }
        if (GlobalValues.Get_Areena_Lock(4) == 1)
        {
            hideArenaComponent[4].SetActive(false);
        }
    }
}
