/*
 * Drives the home menu with Play commands that click HomeScript methods, swipe the scroll-snap
 * pickers to a page and wait. It then checks the panels shown, the GlobalValues statics and the
 * stored prefs. Each test starts on fresh data, so the prefs string passed to Play.Start is the
 * only unlock and coin state the menu begins with. Character page 2 unlocks by rating and page 3
 * by liking; higher pages cost 200 coins. Arena 1 unlocks by sharing, and arenas 2 to 4 cost 200,
 * 500 and 800 coins.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The home menu's jobs and the unlock rules they rest on.</summary>
public class HomeTests
{
	/// <summary>
	/// Read anew on each use, since every Play.Start builds a new scene with a new HomeScript.
	/// </summary>
	static HomeScript Home { get { return Play.Get<HomeScript>("HomeScript"); } }

	[Fact]
	public void StartMakesAdsAndSoundOnceShowsStoredCoinsAndQuitsOnEscape()
	{
		// Play.Start turns the spaces into line breaks, so this stores two key=value lines.
		// sound=0 starts the menu muted, which the notvolume overlay shows.
		Play.Start(prefs: "totallCoins=120 sound=0");
		Assert.Equal("120", Play.Get<Text>("coinsTextCounter").text);
		Assert.True(Play.Shown("notvolume"));
		// Loading HomeScene again must not add a second Ads or Sound object; Assert.Single checks
		// each name over all objects.
		SceneManager.LoadScene("HomeScene");
		Play.Run("wait 0.1");
		Assert.Single(Engine.Objects, o => o.name == "Ads");
		Assert.Single(Engine.Objects, o => o.name == "Sound");
		// The ads button's animator is on at 0.1 s, off by 1.1 s and on again by 5.1 s, so it runs
		// on a timer.
		Animator anim = Play.Get<Animator>("adsButton");
		Assert.True(anim.enabled);
		Play.Run("wait 1");
		Assert.False(anim.enabled);
		Play.Run("wait 4");
		Assert.True(anim.enabled);
		// Escape on the home menu asks the engine to quit.
		Play.Run("press Escape");
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void PlayOpensModePanelAndBackClearsTicks()
	{
		Play.Start();
		Play.Run("click HomeScript playButton");
		Assert.True(Play.Shown("selectModePanel"));
		Assert.False(Play.Shown("homePanel"));
		// Argument 0 picks the left character and turns on tick1; going back clears the tick and
		// hides the two-player panel.
		Play.Run("click HomeScript VsMode", "click HomeScript doubleModeSecletion 0");
		Assert.True(Home.tick1.enabled);
		Play.Run("click HomeScript backToSelectionModePanel");
		Assert.False(Home.tick1.enabled);
		Assert.False(Play.Shown("doublePlayerSlectionPanel"));
		Assert.True(Play.Shown("selectModePanel"));
	}

	[Fact]
	public void SinglePlayerGetsRandomCpuFaceAndFreeCharacterGoesOnToArena()
	{
		Play.Start();
		Play.Run("click HomeScript playButton", "click HomeScript SingleMode");
		// The CPU's face is the sprite at Right_player_index, which the menu picks at random;
		// Play.Start seeds the generator with 1.
		Assert.Same(Home.faces[GlobalValues.Right_player_index], Home.cpu_player_image.sprite);
		// Page 1 is free, so the selection goes straight to the arena panel and stores 1 as the
		// left player's index.
		Play.Run("swipe SinglePicker 1", "click HomeScript singleModeSelection");
		Assert.True(Play.Shown("selectAerenaPanel"));
		Assert.False(Play.Shown("singlePlayerSelctionPanel"));
		Assert.Equal(1, GlobalValues.Left_Player_index);
	}

	// Each lock branch of a character page, in single and in two-player selection.
	[Theory]
	[InlineData("SinglePicker", 2, null, "Please rate us to unlock character.")]
	[InlineData("SinglePicker", 2, "rateUs=1", null)]
	[InlineData("SinglePicker", 3, null, "Please like us to unlock character.")]
	[InlineData("SinglePicker", 3, "likeUs=1", null)]
	[InlineData("SinglePicker", 9, null, "Do you wish to unlock this item for 200 coins?")]
	[InlineData("SinglePicker", 9, "character-9=1", null)]
	[InlineData("LeftPicker", 2, null, "Please rate us to unlock character.")]
	[InlineData("LeftPicker", 3, "likeUs=1", null)]
	[InlineData("RightPicker", 5, null, "Do you wish to unlock this item for 200 coins?")]
	[InlineData("RightPicker", 2, "rateUs=1", null)]
	public void CharacterLocks(string picker, int page, string prefs, string prompt)
	{
		// Each row gives the picker, the page, the starting prefs and the expected prompt. A null
		// prompt means the page is unlocked and the selection goes on.
		Play.Start(prefs: prefs);
		bool single = picker == "SinglePicker";
		// The two-player pickers pass an argument to doubleModeSecletion: 0 for the left picker, 1
		// for the right.
		Play.Run("click HomeScript playButton", single ? "click HomeScript SingleMode" : "click HomeScript VsMode",
			"swipe " + picker + " " + page, single ? "click HomeScript singleModeSelection" : "click HomeScript doubleModeSecletion " + (picker == "LeftPicker" ? 0 : 1));
		Assert.Equal(prompt != null, Play.Shown("CoinsPanel"));
		if (prompt != null)
		{
			Assert.Equal(prompt, Home.CoinsPanelText.text);
			// The free-coins ad button shows only for coin prompts, on pages above 3; the rate and
			// like prompts hide it.
			Assert.Equal(page > 3, Play.Shown("freeAdsCoinsB"));
		}
		else if (single) Assert.True(Play.Shown("selectAerenaPanel"));
		else Assert.True(picker == "LeftPicker" ? Home.tick1.enabled : Home.tick2.enabled);
	}

	[Fact]
	public void BothPickersTickedOpenArenaPanel()
	{
		Play.Start();
		// Left page 5 is locked, so after the coin panel is cancelled tick1 stays off.
		Play.Run("click HomeScript playButton", "click HomeScript VsMode", "click HomeScript doubleModeSecletion 0",
			"swipe LeftPicker 5", "click HomeScript doubleModeSecletion 0", "click HomeScript cancelCoinPanel");
		Assert.False(Home.tick1.enabled);
		Play.Run("swipe LeftPicker 1", "click HomeScript doubleModeSecletion 0");
		Assert.True(Home.tick1.enabled);
		// One tick alone does not open the arena panel.
		Assert.False(Play.Shown("selectAerenaPanel"));
		// Agreeing on right page 3 sets likeUs and opens the like page. It also ticks the right
		// side at once, which, with the left tick, opens the arena panel.
		string output = Play.Run("swipe RightPicker 3", "click HomeScript doubleModeSecletion 1", "click HomeScript agreeToCoinPanel");
		Assert.Equal(1, GlobalValues.likeUs);
		Assert.Contains("OpenURL https://www.facebook.com/", output);
		Assert.True(Home.tick2.enabled);
		Assert.True(Play.Shown("selectAerenaPanel"));
		Assert.Equal(1, GlobalValues.Left_Player_index);
		Assert.Equal(3, GlobalValues.Right_player_index);
	}

	[Fact]
	public void AgreeingUnlocksByRatingOrCoins()
	{
		// Starting with 250 coins, page 2 is unlocked by rating. That sets rateUs to 1 and
		// number_of_tries to -10 and opens the store page, spending no coins.
		Play.Start(prefs: "totallCoins=250");
		string output = Play.Run("click HomeScript playButton", "click HomeScript SingleMode", "swipe SinglePicker 2",
			"click HomeScript singleModeSelection", "click HomeScript agreeToCoinPanel");
		Assert.Equal(1, GlobalValues.rateUs);
		Assert.Equal(-10, GlobalValues.number_of_tries);
		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.sumo", output);
		Assert.True(Play.Shown("selectAerenaPanel"));
		// Page 6 costs 200, so 250 leaves 50. Lock 6 is stored as 1, and the choice goes on to the
		// arena panel with the coin panel closed.
		Play.Run("click HomeScript backToSelectionModePanel", "click HomeScript SingleMode", "swipe SinglePicker 6",
			"click HomeScript singleModeSelection", "click HomeScript agreeToCoinPanel");
		Assert.Equal(50, GlobalValues.totallCoins);
		Assert.Equal(1, GlobalValues.Get_Char_Lock(6));
		Assert.Equal(6, GlobalValues.Left_Player_index);
		Assert.True(Play.Shown("selectAerenaPanel"));
		Assert.False(Play.Shown("CoinsPanel"));
	}

	[Fact]
	public void ShortOfCoinsShowsToastForOneAndAHalfSecondsAndCancelCloses()
	{
		// 199 is one short of the 200 price, so nothing is spent and lock 4 stays 0.
		Play.Start(prefs: "totallCoins=199");
		Play.Run("click HomeScript playButton", "click HomeScript SingleMode", "swipe SinglePicker 4",
			"click HomeScript singleModeSelection", "click HomeScript agreeToCoinPanel");
		Assert.Equal(199, GlobalValues.totallCoins);
		Assert.Equal(0, GlobalValues.Get_Char_Lock(4));
		Assert.Equal("Not enough coins", Play.Get<Text>("Toast/ToastText").text);
		Assert.True(Play.Shown("Toast/ToastText"));
		// The toast is still up at 1.4 s; by 1.6 s, with cancel clicked, both the toast and the
		// coin panel are hidden.
		Play.Run("wait 1.4");
		Assert.True(Play.Shown("Toast/ToastText"));
		Play.Run("wait 0.2", "click HomeScript cancelCoinPanel");
		Assert.False(Play.Shown("Toast/ToastText"));
		Assert.False(Play.Shown("CoinsPanel"));
	}

	[Fact]
	public void UnlockedArenaLoadsTheMatchWithScoresCleared()
	{
		// 500 coins buy arena 3 exactly, leaving 0. redScore is set to 2 here so the match load
		// can be seen to clear it.
		Play.Start(prefs: "totallCoins=500");
		GlobalValues.redScore = 2;
		// singleModeSelection with no swipe takes the first page, which is free.
		Play.Run("click HomeScript playButton", "click HomeScript SingleMode", "click HomeScript singleModeSelection",
			"swipe ArenaPicker 3", "click HomeScript onModeScene");
		Assert.Equal("Do You want to unlock Arena.", Home.arenaPanelText.text);
		Play.Run("click HomeScript agreeToArenaCoinPanel");
		Assert.Equal("SingleMode", SceneManager.GetActiveScene().name);
		Assert.Equal(0, GlobalValues.totallCoins);
		Assert.Equal(1, GlobalValues.Get_Areena_Lock(3));
		Assert.Equal(3, GlobalValues.arena_number);
		Assert.Equal(0, GlobalValues.redScore + GlobalValues.blueScore);
		// The single-player path loads SingleMode and sets singleModeWorking.
		Assert.True(GlobalValues.singleModeWorking);
	}

	// Each arena branch: the share unlock, and each price, one coin short and then enough.
	[Theory]
	[InlineData(2, 200)]
	[InlineData(3, 500)]
	[InlineData(4, 800)]
	public void ArenaPrices(int arena, int price)
	{
		// Each row starts one coin short of the price, so 199, 499 or 799.
		Play.Start(prefs: "totallCoins=" + (price - 1));
		Play.Run("click HomeScript playButton", "click HomeScript VsMode", "click HomeScript doubleModeSecletion 0",
			"click HomeScript doubleModeSecletion 1", "swipe ArenaPicker " + arena, "click HomeScript onModeScene", "click HomeScript agreeToArenaCoinPanel");
		Assert.Equal("Not enough coins", Play.Get<Text>("Toast/ToastText").text);
		Assert.Equal(0, GlobalValues.Get_Areena_Lock(arena));
		// The direct reward adds 50, which meets the price: 199 + 50 − 200 = 49, the same 49 for
		// every row.
		Home.RewardVideoAd();
		Play.Run("click HomeScript agreeToArenaCoinPanel");
		Assert.Equal(49, GlobalValues.totallCoins);
		// The two-player path loads VSMode and sets doubleModeWorking.
		Assert.Equal("VSMode", SceneManager.GetActiveScene().name);
		Assert.Equal(arena, GlobalValues.arena_number);
		Assert.True(GlobalValues.doubleModeWorking);
	}

	[Fact]
	public void SharingUnlocksArenaOne()
	{
		Play.Start();
		string output = Play.Run("click HomeScript playButton", "click HomeScript SingleMode", "click HomeScript singleModeSelection",
			"swipe ArenaPicker 1", "click HomeScript onModeScene");
		Assert.Equal("Please share us to unlock Arena.", Home.arenaPanelText.text);
		// Agreeing sends an Android share intent and sets likeArena. Within 0.5 s SingleMode loads
		// with arena 1.
		output = Play.Run("click HomeScript agreeToArenaCoinPanel", "wait 0.5");
		Assert.Contains("startActivity Intent { act=android.intent.action.SEND", output);
		Assert.Equal(1, GlobalValues.likeArena);
		Assert.Equal(1, GlobalValues.arena_number);
		Assert.Equal("SingleMode", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void RewardedVideosPayFiftyCoinsAndTheyAreKept()
	{
		Play.Start();
		// Each of the two video buttons pays 50, taking 0 coins to 100. Restart quits and reloads
		// on the same data, and the 100 is kept.
		string output = Play.Run("click HomeScript watchVideoAd", "click HomeScript showVideoAds");
		Assert.Contains("Ad: rewarded video played through", output);
		Assert.Equal("100", Play.Get<Text>("coinsTextCounter").text);
		Play.Restart();
		Assert.Equal("100", Play.Get<Text>("coinsTextCounter").text);
		// A video that fails to show pays nothing, and the next one pays once.
		System.Environment.SetEnvironmentVariable("GAME_REWARDED_VIDEO", "fails");
		Play.Run("click HomeScript watchVideoAd");
		// With the variable cleared, the next video shows: 100 + 50 = 150.
		System.Environment.SetEnvironmentVariable("GAME_REWARDED_VIDEO", null);
		Play.Run("click HomeScript showVideoAds");
		Assert.Equal("150", Play.Get<Text>("coinsTextCounter").text);
	}

	[Fact]
	public void SoundSwitchMutesMusicShowsOverlayAndIsStored()
	{
		Play.Start();
		AudioSource music = Play.Get<AudioSource>("Sound");
		// Soundchanger mutes the Sound object's AudioSource and shows the overlay. After Restart
		// the muted state is read back from storage.
		Play.Run("click HomeScript Soundchanger");
		Assert.True(music.mute);
		Assert.True(Play.Shown("notvolume"));
		Play.Restart();
		Assert.True(Play.Shown("notvolume"));
		Play.Run("click HomeScript Soundchanger");
		Assert.False(Play.Get<AudioSource>("Sound").mute);
		// Turning sound on again plays the music looping at volume 0.20, as printed by show.
		Assert.Contains("Sound playing music volume 0.20 loop\n", Play.Run("show"));
		Assert.False(Play.Shown("notvolume"));
	}

	[Fact]
	public void StorePanelOpensClosesAndPlaysTheClick()
	{
		Play.Start();
		Play.Run("click HomeScript onRemoveAds");
		Assert.True(Play.Shown("removeAds_Panel"));
		Assert.False(Play.Shown("homePanel"));
		// Buying and restoring must not throw. Afterwards the Sound object's second AudioSource
		// holds the click clip.
		Play.Run("click HomeScript purchase coins", "click HomeScript RestorePurchases", "click HomeScript onCancelAds");
		Assert.Equal("click", Play.Get<SoundManager>("Sound").GetComponents<AudioSource>()[1].clip.name);
		Assert.True(Play.Shown("homePanel"));
		Assert.False(Play.Shown("removeAds_Panel"));
		// Opened from the coin panel, the store closes back to the coin panel rather than home.
		Play.Run("click HomeScript playButton", "click HomeScript SingleMode", "swipe SinglePicker 4", "click HomeScript singleModeSelection",
			"click HomeScript buyCoinsPanel");
		Assert.True(Play.Shown("removeAds_Panel"));
		Play.Run("click HomeScript onCancelAds");
		Assert.True(Play.Shown("CoinsPanel"));
		Assert.False(Play.Shown("homePanel"));
	}

	[Fact]
	public void LockOverlaysHiddenForUnlockedItems()
	{
		// likeUs, character-7, likeArena and areena-4 are stored. So the Lock3 and Lock7 overlays
		// are hidden in all three character pickers, and Lock1 and Lock4 in the arena picker.
		// Lock2, with no rating stored, stays shown.
		Play.Start(prefs: "likeUs=1 character-7=1 likeArena=1 areena-4=1");
		foreach (string picker in new[] { "SinglePicker", "LeftPicker", "RightPicker" })
		{
			Assert.False(Host.Find(picker + "/Lock3").activeSelf);
			Assert.False(Host.Find(picker + "/Lock7").activeSelf);
			Assert.True(Host.Find(picker + "/Lock2").activeSelf);
		}
		Assert.False(Host.Find("ArenaPicker/Lock1").activeSelf);
		Assert.False(Host.Find("ArenaPicker/Lock4").activeSelf);
		Assert.True(Host.Find("ArenaPicker/Lock2").activeSelf);
	}

	[Fact]
	public void GameCenterSignsInAndListsReportedScores()
	{
		Play.Start();
		Assert.True(Social.localUser.authenticated);
		// Play.Start has already signed the local user in. The uploaded 42 shows in the
		// leaderboard listing and in the error log; no achievements are listed.
		string output = Play.Run("click GameCenter uploadDataToGameCenter 42", "click HomeScript ShowLeaderboard", "click GameCenter showAchievements");
		Assert.Contains("Game Center leaderboard com.example.sumo.leaderboard1: local 42", output);
		Assert.Contains("Game Center achievements: none", output);
		Assert.Contains("\tlocal 42 ", Play.Log.ToString());
	}

	[Fact]
	public void MenuCameraFollowsTargetsTurnsWithMouseAndPullsIn()
	{
		Play.Start();
		CameraControl rig = Play.Get<CameraControl>("MenuCamera");
		// With the target 3 away on z, the inner camera sits at a local z of about 2.3.
		Play.Run("move Followable 0 0 3", "wait 0.1");
		Assert.InRange(Host.Find("MenuCamera/Camera").transform.localPosition.z, 2.29f, 2.31f);
		// Clicking Target1 moves the rig to Target1Spot within 3 s, sets the near clip to 0.02 and
		// makes Target2Spot the next target.
		Play.Run("move Followable 0 0 15", "click Target1 OnMouseUp", "wait 3");
		Assert.Equal(0.02f, Camera.main.nearClipPlane);
		Assert.True(Vector3.Distance(rig.transform.position, Host.Find("Target1Spot").transform.position) < 0.5f);
		Assert.Equal("Target2Spot", rig.Target.name);
		// A middle-button click followed by 6 s brings the rig back near the origin.
		Play.Run("press mouse 2", "release mouse 2", "wait 6");
		Assert.True(rig.transform.position.magnitude < 0.5f);
		// A left click at screen (400, 300) selects Followable as the target.
		Play.Run("mouse 400 300", "press mouse 0", "release mouse 0");
		Assert.Equal("Followable", rig.Target.name);
		Play.Run("press mouse 2", "release mouse 2", "wait 3", "press mouse 1", "wait 0.1");
		float yaw = rig.transform.eulerAngles.y;
		// Holding the right button and moving 30 pixels to the right turns the yaw by 10 to 30.1
		// degrees. Releasing the button turns CameraLook off.
		Play.Run("mouse 430 300", "wait 0.02");
		Assert.InRange(rig.transform.eulerAngles.y - yaw, 10f, 30.1f);
		Play.Run("release mouse 1");
		Assert.False(Play.Get<CameraLook>("MenuCamera").enabled);
	}
}
