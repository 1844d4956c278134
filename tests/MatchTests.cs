/*
 * Reaches a match through Play.ToMatch, then plays it by turning robots over and touching their
 * parts to the ground or the edge. It checks the scores, panels, coins, time scale and printed
 * ads. When a robot is down the other side scores, time slows to 0.3, and about 3.5 s later the
 * round is reloaded at normal speed. maxLimit points end the match. A three-nil loss offers a
 * rewarded video that raises the limit to five; pause, escape and the panel buttons come last.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The match's jobs, reached from the menu, and the falling and round-end rules.</summary>
public class MatchTests
{
	/// <summary>
	/// Punch on the GamePlay object holds maxLimit, the points that end a match: 3 at start, 5
	/// after the video.
	/// </summary>
	static Punch Punch { get { return Play.Get<Punch>("GamePlay"); } }
	static string Text(string path) { return Play.Get<Text>(path).text; }

	// Rounds the robot loses, each reloaded for the next round.
	static string Lose(string robot, int rounds)
	{
		string output = "";
		// Each round is a Fall plus 3.5 s, long enough for the score panel to close and the round
		// to reload. The printed output of all rounds is joined so ad lines can be searched.
		for (int i = 0; i < rounds; i++) output += Play.Fall(robot) + Play.Run("wait 3.5");
		return output;
	}

	[Fact]
	public void SceneShowsChosenArenaSkinsLabelsAndView()
	{
		Play.Start();
		// The left picker goes to page 1, the right stays on 0, and the arena picker stays on
		// arena 0.
		Play.Run("click HomeScript playButton", "click HomeScript VsMode", "swipe LeftPicker 1", "click HomeScript doubleModeSecletion 0",
			"click HomeScript doubleModeSecletion 1", "click HomeScript onModeScene", "wait 0.1");
		GamePlay play = Play.Get<GamePlay>("GamePlay");
		Assert.Equal("VSMode", SceneManager.GetActiveScene().name);
		Assert.True(Play.Shown("Arena0"));
		Assert.False(Play.Shown("Arena1"));
		// Skin texture names follow the character indexes: left 1, right 0.
		Assert.Equal("Skin1", play.left_material.mainTexture.name);
		Assert.Equal("Skin0", play.right_material.mainTexture.name);
		Assert.Equal("Player1:0", Text("yourScore"));
		Assert.Equal("Player2:0", Text("cpuScore"));
		Assert.Equal(71, Camera.main.fieldOfView);
		// The camera has a field of view of 71 and looks at (0, −0.5, 0).
		Assert.True(Vector3.Dot(Camera.main.transform.forward, (new Vector3(0, -0.5f, 0) - Camera.main.transform.position).normalized) > 0.999f);
		// Single mode labels the sides YOU and CPU instead of Player1 and Player2.
		Play.ToMatch(true);
		Assert.Equal("YOU:0", Text("yourScore"));
		Assert.Equal("CPU:0", Text("cpuScore"));
	}

	[Fact]
	public void ActionButtonDrivesArmMotors()
	{
		Play.ToMatch(false);
		HingeJoint[] left = Host.Find("Player1").GetComponents<HingeJoint>(), right = Host.Find("Player2").GetComponents<HingeJoint>();
		// Button down bends both left joints negative. On the right, joint 0 passes −80 and joint
		// 1 goes positive.
		Play.Run("click Player1 PrimaryActionButtonDown", "click Player2 PrimaryActionButtonDown", "wait 0.5");
		Assert.True(left[0].angle < 0 && left[1].angle < 0);
		Assert.True(right[0].angle < -80 && right[1].angle > 0);
		float shoulder = right[0].angle;
		// A second press leaves the right joint 0 where it stopped.
		Play.Run("click Player2 PrimaryActionButtonDown", "wait 0.5");
		Assert.Equal(shoulder, right[0].angle);
		float hand = right[1].angle, leftShoulder = left[0].angle, leftHand = left[1].angle;
		// Button up reverses the motion: both left angles rise, right joint 0 rises and right
		// joint 1 falls.
		Play.Run("click Player1 PrimaryActionButtonUp", "click Player2 PrimaryActionButtonUp", "wait 1");
		Assert.True(left[0].angle > leftShoulder && left[1].angle > leftHand);
		Assert.True(right[0].angle > shoulder && right[1].angle < hand);
	}

	// Each branch of CheckDead and checkStatus: the commands, and whether the robot is down.
	[Theory]
	[InlineData(true, "turn Player1 180 0 0", "touch Player1/RightHand Ground", "touch Player1/LeftHand Ground")]
	[InlineData(false, "touch Player1/RightHand Ground", "touch Player1/LeftHand Ground")]
	[InlineData(false, "turn Player1 180 0 0", "touch Player1/RightHand Ground", "part Player1/RightHand Ground", "touch Player1/LeftHand Ground")]
	[InlineData(true, "touch Player1/Head Ground")]
	[InlineData(false, "touch Player1/RightHand Edge")]
	[InlineData(true, "touch Player1/Head Edge")]
	public void Falling(bool down, params string[] commands)
	{
		Play.ToMatch(true);
		// Upside down with both hands on the ground is down; upright is not. If the right hand
		// parts before the left lands, the robot is not down, so both hands must touch at once.
		// The head is down on the ground or the edge; a hand on the edge is not.
		foreach (string command in commands) Play.Run(command, "wait 0.05");
		// Player1 down counts the point on redScore and records userPlayer; otherwise no one is
		// down.
		Assert.Equal(down, GlobalValues.redScore == 1);
		Assert.Equal(down ? RobotType.userPlayer : RobotType.none, GlobalValues.PlayerDownName);
	}

	// Each side's point in each mode.
	[Theory]
	[InlineData(true, "Player2", "You Scored!")]
	[InlineData(true, "Player1", "Opponent Scrored!")]
	[InlineData(false, "Player2", "Player1 Scored!")]
	[InlineData(false, "Player1", "Player2 Scrored!")]
	public void RoundEndScoresTheOtherSideAndReloads(bool single, string robot, string text)
	{
		Play.ToMatch(single);
		Play.Fall(robot);
		Assert.Equal(text, Text("scorePanel/scored"));
		// blueScore reads 1 only when Player2 fell.
		Assert.Equal(robot == "Player2" ? "1" : "0", Text("scorePanel/blueScore"));
		Assert.False(Play.Get<LeftPlayer>("Player1").enabled || Play.Get<RightPlayer>("Player2").enabled);
		// Right after the fall, both players are disabled and time runs at 0.3.
		Assert.Equal(0.3f, Time.timeScale);
		// At 3.2 s the score panel is up and no ad has shown; by 3.5 s it is gone and time is back
		// to 1.
		Play.Run("wait 3.2");
		Assert.True(Play.Shown("scorePanel"));
		Assert.DoesNotContain("Ad:", Play.Run("wait 0.3"));
		Assert.False(Play.Shown("scorePanel"));
		Assert.Equal(1, Time.timeScale);
		// A full-screen ad shows on the second round end but not on the first.
		Assert.Contains("Ad: full-screen", Play.Fall(robot) + Play.Run("wait 3.5"));
	}

	[Fact]
	public void SinglePlayerWinPaysCoinsAndEndsAtThree()
	{
		Play.ToMatch(true);
		string output = Lose("Player2", 2);
		// The third loss for Player2 ends the match and shows an ad at once. The win pays 25
		// coins, sets Score and number_of_tries to 1 and logs a completed progression.
		Assert.Contains("Ad: full-screen", Play.Fall("Player2"));
		Assert.Equal("You Won!", Text("GameOverPanel/winStatus"));
		Assert.Equal(25, GlobalValues.totallCoins);
		Assert.Equal(1, GlobalValues.Score);
		Assert.Equal(1, GlobalValues.number_of_tries);
		Assert.Contains("GameAnalytics: progression Complete Game", Play.Log.ToString());
		Assert.False(Play.Shown("GameOverPanel"));
		// The game-over panel stays hidden until 3.5 s later, when it shows 3 for blue.
		Play.Run("wait 3.5");
		Assert.True(Play.Shown("GameOverPanel"));
		Assert.Equal("3", Text("GameOverPanel/blueScore1"));
	}

	// Each end of match other than the single-player win.
	[Theory]
	[InlineData(true, "Opponent Won!")]
	[InlineData(false, "PLayer2 Win!!")]
	public void MatchLostEnds(bool single, string text)
	{
		Play.ToMatch(single);
		// A 1–3 loss is not three-nil, so no video is offered, no coins are paid, and a failed
		// progression is logged only in single mode.
		Lose("Player2", 1);
		Lose("Player1", 3);
		Assert.Equal(text, Text("GameOverPanel/winStatus"));
		Assert.True(Play.Shown("GameOverPanel"));
		Assert.False(Play.Shown("watchVidePanel"));
		Assert.Equal(0, GlobalValues.totallCoins);
		Assert.Equal(single, Play.Log.ToString().Contains("GameAnalytics: progression Fail Game"));
	}

	[Fact]
	public void ThreeNilLossOffersVideoThatRaisesTheLimit()
	{
		Play.ToMatch(true);
		Lose("Player1", 3);
		Assert.True(Play.Shown("watchVidePanel"));
		// Watching raises maxLimit to 5, so the match goes on. One point won and two more lost
		// brings the opponent to 5, and the video is not offered a second time.
		Play.Run("click GamePlay WatchVideo", "wait 0.5");
		Assert.Equal(5, Punch.maxLimit);
		Assert.False(Play.Shown("GameOverPanel"));
		Lose("Player2", 1);
		Assert.Equal(1, GlobalValues.blueScore);
		Assert.False(Play.Shown("GameOverPanel"));
		Lose("Player1", 2);
		Assert.True(Play.Shown("GameOverPanel"));
		Assert.False(Play.Shown("watchVidePanel"));
	}

	// Declined, gone by the time it is tapped, or failing to show: the game is over.
	[Theory]
	[InlineData("cancelAd", null)]
	[InlineData("WatchVideo", "none")]
	[InlineData("WatchVideo", "fails")]
	public void DecliningOrMissingTheVideoOpensGameOver(string button, string video)
	{
		Play.ToMatch(true);
		Lose("Player1", 3);
		// The cancel row passes null, which clears the variable.
		System.Environment.SetEnvironmentVariable("GAME_REWARDED_VIDEO", video);
		Play.Run("click GamePlay " + button, "wait 3");
		Assert.False(Play.Shown("watchVidePanel"));
		Assert.True(Play.Shown("GameOverPanel"));
		// With no reward, the limit stays at 3.
		Assert.Equal(3, Punch.maxLimit);
	}

	[Fact]
	public void PauseResumeLinksRestartAndHome()
	{
		Play.ToMatch(true);
		Play.Run("click GamePlay Pause");
		Assert.True(Play.Shown("pausePanel"));
		// Pause stops time at 0.
		Assert.Equal(0, Time.timeScale);
		// After Resume, Escape opens the pause panel again.
		Play.Run("click GamePlay Resume", "press Escape");
		Assert.True(Play.Shown("pausePanel"));
		// This sets number_of_tries to −100 and yesStrictRate to true, and opens the like page,
		// the store page and the leaderboard.
		string output = Play.Run("click GamePlay Resume", "click GamePlay LikeUs", "click GamePlay yesStrictRate", "click GamePlay ShowLeaderboard");
		Assert.Equal(1, Time.timeScale);
		Assert.Contains("OpenURL https://www.facebook.com/", output);
		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.sumo", output);
		Assert.Contains("Game Center leaderboard", output);
		Assert.Equal(-100, GlobalValues.number_of_tries);
		Assert.True(GlobalValues.yesStrictRate);
		Lose("Player2", 1);
		// Restart reloads the round and keeps the score; RestartGame clears it and stays in
		// SingleMode.
		Play.Run("click GamePlay Restart", "wait 0.1");
		Assert.Equal(1, GlobalValues.blueScore);
		Play.Run("click GamePlay RestartGame", "wait 0.1");
		Assert.Equal(0, GlobalValues.blueScore);
		Assert.Equal("SingleMode", SceneManager.GetActiveScene().name);
		// maxLimit is raised by hand so the check can see Home reset it to 3 and arena_number to
		// 0, after a full-screen ad.
		Punch.maxLimit = 5;
		Assert.Contains("Ad: full-screen", Play.Run("click GamePlay Home", "wait 0.1"));
		Assert.Equal("HomeScene", SceneManager.GetActiveScene().name);
		Assert.Equal(3, Punch.maxLimit);
		Assert.Equal(0, GlobalValues.arena_number);
	}

	[Fact]
	public void EscapeDoesNotPauseOverGameOverAndForceRateCancelCloses()
	{
		Play.ToMatch(true);
		Lose("Player2", 1);
		Lose("Player1", 3);
		// Over the game-over panel, Escape does not pause.
		Play.Run("press Escape");
		Assert.False(Play.Shown("pausePanel"));
		// forceRatePanel is shown by hand so the check can see cancelStrictRate hide it.
		Play.Get<GamePlay>("GamePlay").forceRatePanel.SetActive(true);
		Play.Run("click GamePlay cancelStrictRate");
		Assert.False(Play.Shown("forceRatePanel"));
	}
}
