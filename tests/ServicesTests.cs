/*
 * Exercises the game's link, share, rate, ads, sound and settings code through the Play harness.
 * Play starts or restarts the game, runs scripted click and wait commands, and returns their
 * output text, which the tests then match. Tests also read and set members of MostUsedMethod,
 * SoundManager and GlobalValues directly. Static GlobalValues flags such as isAmazon and isAdsOn
 * are set partway through a test, so each later check depends on the steps before it.
 */
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>Links, sharing, the rate and ads rules, sound and settings.</summary>
public class ServicesTests
{
	[Fact]
	public void RateButtonOpensTheStoreAppWhenInstalled()
	{
		Play.ToMatch(true, packages: "com.example.other, com.android.vending");
		Assert.Contains("OpenURL market://details?id=com.example.sumo", Play.Run("click GamePlay RateUs"));
	}

	// Each branch of each link.
	[Theory]
	[InlineData("getRateUsLink", false, "", "https://play.google.com/store/apps/details?id=com.example.sumo")]
	[InlineData("getRateUsLink", false, "com.google.market", "market://details?id=com.example.sumo")]
	[InlineData("getRateUsLink", true, "com.android.vending", "http://www.amazon.com/gp/mas/dl/android?p=com.example.sumo")]
	[InlineData("getRateUsLink", true, "com.amazon.venezia", "amzn://apps/android?p=com.example.sumo")]
	[InlineData("getMoreAppLink", false, "", "http://play.google.com/store/search?q=pub:")]
	[InlineData("getMoreAppLink", false, "com.android.vending", "market://search?q=pub:")]
	[InlineData("getMoreAppLink", true, "", "http://www.amazon.com/gp/mas/dl/android?p=com.example.sumo&showAll=1")]
	[InlineData("getMoreAppLink", true, "com.amazon.venezia", "amzn://apps/android?p=com.example.sumo&showAll=1")]
	[InlineData("getlikeUsLink", false, "", "https://www.facebook.com/example-studio-page/")]
	[InlineData("getlikeUsLink", false, "com.facebook.katana", "fb://page/YOUR_FACEBOOK_PAGE_ID")]
	[InlineData("getshareUsLink", false, "com.android.vending", "https://play.google.com/store/apps/details?id=com.example.sumo")]
	[InlineData("getshareUsLink", true, "com.amazon.venezia", "http://www.amazon.com/gp/mas/dl/android?p=com.example.sumo")]
	public void Links(string link, bool amazon, string packages, string expected)
	{
		// Each case starts with its own package list, and isAmazon is set after Start so that the
		// Start step cannot replace it.
		Play.Start(packages: packages);
		GlobalValues.isAmazon = amazon;
		MostUsedMethod links = MostUsedMethod.Instance;
		// The output must be exactly "name -> url" plus a newline, and carriage returns are
		// stripped so line endings do not matter.
		Assert.Equal(link + " -> " + expected + "\n", Play.Run("wait 0.01", "click MostUsedMethod " + link).Replace("\r", ""));
	}

	[Fact]
	public void ShareSendsTextAndTheScreenshotWhenTaken()
	{
		Play.Start();
		// Sharing from HomeScript is expected to send only text and subject, so no STREAM extra
		// appears.
		string text = Play.Run("click HomeScript shareUs", "wait 0.4");
		Assert.Contains("type=text/plain android.intent.extra.TEXT=This Game is Awsome Play it and make your score best.\\nhttps://play.google.com/store/apps/details?id=com.example.sumo android.intent.extra.SUBJECT=SUBJECT }", text);
		Assert.DoesNotContain("STREAM", text);
		// The path captured from the STREAM extra must point to a .png that exists on disk.
		string shot = Play.Run("click MostUsedMethod shareMethod", "wait 0.4");
		Match stream = Regex.Match(shot, "android.intent.extra.STREAM=file://(\\S+\\.png)");
		Assert.True(stream.Success, shot);
		Assert.True(File.Exists(stream.Groups[1].Value));
		Assert.Contains("android.intent.extra.TEXT=This Game is Awsome", shot);
		// The screenshot is also expected under this fixed name in persistentDataPath.
		Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "screentoshare.png")));
	}

	[Fact]
	public void RatePromptRemoveAdsButtonAndAdIds()
	{
		Play.Start();
		MostUsedMethod m = MostUsedMethod.Instance;
		// Five played games do not bring up the rate prompt, but six do.
		m.gamePlayedCount = 5;
		Assert.False(m.ShouldShowRate());
		m.gamePlayedCount = 6;
		Assert.True(m.ShouldShowRate());
		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.sumo", Play.Run("click MostUsedMethod YesRateUs"));
		// Once YesRateUs has opened the store, the prompt stays hidden even though the count is
		// still 6.
		Assert.False(m.ShouldShowRate());
		// The remove-ads button stays hidden here until isAmazon is set, and hides again once
		// isAdsOn is false.
		Assert.False(m.shouldShowRemoveAdsButton());
		GlobalValues.isAmazon = true;
		Assert.True(m.shouldShowRemoveAdsButton());
		GlobalValues.isAdsOn = false;
		Assert.False(m.shouldShowRemoveAdsButton());
		// All three ad IDs are checked together by comparing their concatenations.
		Assert.Equal(m.androidBannerId + m.androidInterId + m.androidVideoId, m.getAdmobBannerId() + m.getAdmobInterId() + m.getAdmobVideoId());
	}

	[Fact]
	public void SoundManagerReusesOneEffectSourceAndMutesAll()
	{
		Play.Start();
		SoundManager sound = SoundManager.current;
		AudioSource music = sound.GetComponent<AudioSource>();
		// The music source must already be playing and looping at volume 0.2.
		Assert.True(music.isPlaying && music.loop);
		Assert.Equal("music", music.clip.name);
		Assert.Equal(0.2f, music.volume);
		sound.isSound = false;
		// While isSound is false, Play adds no second source, and the music stays muted.
		sound.Play(0);
		Assert.Single(sound.GetComponents<AudioSource>());
		Assert.True(music.mute);
		sound.isSound = true;
		sound.Play(0);
		sound.Play(1, 0.5f);
		AudioSource[] sources = sound.GetComponents<AudioSource>();
		// Two Play calls add only one extra source, so later effects reuse it.
		Assert.Equal(2, sources.Length);
		Assert.Equal("music", sources[1].clip.name);
		Assert.Equal(0.5f, sources[1].volume);
		Assert.False(music.mute);
		sound.StopSound();
		// StopSound mutes the music source but leaves the effect source unmuted.
		Assert.True(music.mute && !sources[1].mute);
	}

	[Fact]
	public void StoredSettingsReadBackAfterARestart()
	{
		Play.Start();
		Assert.Equal(0, GlobalValues.RemoveAds);
		GlobalValues.RemoveAds = 1;
		GlobalValues.rateUs = GlobalValues.likeUs = GlobalValues.likeArena = 1;
		GlobalValues.totallCoins = 75;
		GlobalValues.set_arena_Lock(3, 1);
		GlobalValues.Set_Char_Lock(8, 1);
		GlobalValues.number_of_tries = 4;
		GlobalValues.Score = 40;
		Play.Restart();
		// After the restart these three reads must sum to 1.
		Assert.Equal(1, GlobalValues.RemoveAds + GlobalValues.Get_Areena_Lock(2) + GlobalValues.Get_Char_Lock(7));
		Assert.Equal(3, GlobalValues.rateUs + GlobalValues.likeUs + GlobalValues.likeArena);
		Assert.Equal(75, GlobalValues.totallCoins);
		// A product of 1 requires both stored locks to read back as 1.
		Assert.Equal(1, GlobalValues.Get_Areena_Lock(3) * GlobalValues.Get_Char_Lock(8));
		Assert.Equal(4, GlobalValues.number_of_tries);
		// Score was written as 40 but is expected to read back as 1.
		Assert.Equal(1, GlobalValues.Score);
		Play.Start();
		GlobalValues.isAdsOn = false;
		// After a fresh Start with ads turned off, RemoveAds still reads 1.
		Assert.Equal(1, GlobalValues.RemoveAds);
	}
}
