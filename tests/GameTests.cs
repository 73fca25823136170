/*
 * Drives the game through Scenes' typed commands and its " | "-separated status line, then checks
 * each screen: the splash, the start screen's toggles and buttons, the tutorial, the countdown,
 * taps, the round's end and the back key. Enter resets the prefs and quit state before loading a
 * scene. Load and Run return the console log of what happened. Field and TimeLeft read single
 * values out of the status. Play runs a whole round with a given number of hits and misses.
 */
using System;
using System.IO;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

/// <summary>
/// The game's jobs, played through the start's scenes and commands. One engine world: the tests of
/// this class run one at a time.
/// </summary>
public partial class Tests
{
	/// <summary>
	/// Runs once before the class is first used, so the scenes are registered before any test in
	/// either part of the class.
	/// </summary>
	static Tests()
	{
		Scenes.Register();
	}

	/// <summary>
	/// The finally restores the console even if the action throws. The result is everything written
	/// while the action ran.
	/// </summary>
	static string Log(Action action)
	{
		TextWriter output = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(output);
		}
		return log.ToString();
	}

	/// <summary>
	/// Runs typed commands; returns the log and the status lines.
	/// </summary>
	static string Run(params string[] commands)
	{
		// Each command's returned status is written as its own line, after whatever the command
		// logged.
		return Log(() => Array.ForEach(commands, command => Console.WriteLine(Scenes.Command(command))));
	}

	static string Load(string scene)
	{
		Application.LoadLevel(scene);
		// The zero-length wait returns the output of the newly loaded scene's start, such as the
		// splash's Social.Authenticate.
		return Run("wait 0");
	}

	/// <summary>
	/// Loads a scene from known prefs, the tutorial done unless asked, and no ad open.
	/// </summary>
	static string Enter(string scene, bool tutorialCompleted = true)
	{
		// Clearing all prefs first means the tutorial flag set next is the only saved state a test
		// starts from.
		PlayerPrefs.DeleteAll();
		ObscuredPrefs.SetBool(GameSettings.TutorialCompletedKey, tutorialCompleted);
		// Closes any ad still open from an earlier test.
		Chartboost.CBBinding.onBackPressed();
		Host.quit = false;
		return Load(scene);
	}

	static string Field(string name)
	{
		// From "GameScene | time 20 | count - | blocks ...", Field("time") finds "time 20" and
		// returns "20". First throws if no field has that name.
		return Scenes.Status().Split(" | ").First(field => field.StartsWith(name + " ")).Substring(name.Length + 1);
	}

	static float TimeLeft()
	{
		// The status uses '.' as in "0.00", so parsing must not depend on the machine's culture.
		return float.Parse(Field("time"), System.Globalization.CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// The button that hits (or misses) the bottom block.
	/// </summary>
	static string Side(bool hit)
	{
		// A first block of 'L' means the bottom block is on the left. With hit true the answer is
		// "left", with hit false it is "right".
		return (Field("blocks")[0] == 'L') == hit ? "left" : "right";
	}

	static string Play(int hits, int misses)
	{
		// The countdown ends about 2.5 seconds in, so 3.5 seconds leaves the buttons on.
		Run("wait 3.5");
		for (int i = 0; i < hits + misses; i++)
		{
			Run(Side(i < hits));
		}
		// Waiting out the 20-second timer returns the log that holds the round's end.
		return Run("wait 20");
	}

	[Fact]
	public void SplashSetsTheFrameRateSignsInAndOpensTheStartScreen()
	{
		// Cleared first, so the 60 below can only come from the splash.
		Application.targetFrameRate = 0;

		Assert.Contains("Social.Authenticate", Enter("SplashScene"));
		Assert.Equal(60, Application.targetFrameRate);
		Assert.Equal("StartScene", Application.loadedLevelName);
	}

	[Fact]
	public void StartScreenPlaysMusicUnlessItIsAlreadyTheCurrentTrack()
	{
		MSSingleton<SoundController>.instance.musicVolume = 1;
		// Stopped first, so entering must start the track itself.
		AudioController.StopMusic();

		Assert.Contains("PlayMusic music", Enter("StartScene"));
		// Reloading while the same track is current starts nothing.
		Assert.DoesNotContain("PlayMusic", Load("StartScene"));
	}

	[Fact]
	public void MusicToggleMutesAndIsShownAgainOnTheNextEntry()
	{
		MSSingleton<SoundController>.instance.musicVolume = 1;
		Enter("StartScene");

		Assert.Contains("StopMusic", Run("music"));
		Assert.Null(AudioController.GetCurrentMusic());
		// The default of 1 proves that 0 was actually stored.
		Assert.Equal(0f, PlayerPrefs.GetFloat("MusicsVolume", 1f));
		Load("StartScene");
		Assert.True((UnityEngine.Object.FindObjectOfType(typeof(StartSceneUIController)) as StartSceneUIController).musicToggle.value);
		Assert.Contains("PlayMusic music", Run("music"));
		Assert.Equal(1f, PlayerPrefs.GetFloat("MusicsVolume", 0f));
	}

	[Fact]
	public void EffectsToggleSetsTheEffectAndNguiVolumeAndIsShownAgain()
	{
		MSSingleton<SoundController>.instance.effectVolume = 1;
		Enter("StartScene");

		Run("effects");
		Assert.Equal(0f, NGUITools.soundVolume);
		Assert.Equal(0f, PlayerPrefs.GetFloat("EffectsVolume", 1f));
		Load("StartScene");
		Assert.True((UnityEngine.Object.FindObjectOfType(typeof(StartSceneUIController)) as StartSceneUIController).effectToggle.value);
		Run("effects");
		Assert.Equal(1f, NGUITools.soundVolume);
	}

	[Theory]
	[InlineData("leaderboard", "Social.ShowLeaderboardUI")]
	[InlineData("achievements", "Social.ShowAchievementsUI")]
	[InlineData("rate", "OpenURL " + GameSettings.StoreURL)]
	[InlineData("moreapps", "Chartboost shows more apps")]
	public void StartScreenButtonsOpenTheirServices(string command, string expected)
	{
		Enter("StartScene");

		Assert.Contains(expected, Run(command));
	}

	[Fact]
	public void ClassicStartsARound()
	{
		Enter("StartScene");

		Run("classic");
		Assert.StartsWith("GameScene | time 20 | count - | blocks", Scenes.Status());
	}

	[Fact]
	public void TutorialShowsTwoPagesThenSavesAndStartsTheCountdown()
	{
		// Tutorial not completed, so the pages show before the countdown.
		Enter("GameScene", false);

		Assert.Equal("0", Field("tutorial"));
		Run("tap");
		Assert.Equal("1", Field("tutorial"));
		Run("tap");
		Assert.Equal("2", Field("tutorial"));
		// The third tap ends the tutorial, saves it and begins the countdown.
		Run("tap", "wait 0.5");
		Assert.Equal("-", Field("tutorial"));
		Assert.True(ObscuredPrefs.GetBool(GameSettings.TutorialCompletedKey, false));
		Assert.Equal("3", Field("count"));
	}

	[Fact]
	public void CountdownShowsThreeTwoOneThenEnablesTheButtonsAndTheTimer()
	{
		Assert.Contains("Chartboost.cacheInterstitial Default", Enter("GameScene"));

		Assert.Equal("off", Field("buttons"));
		Assert.Equal("20", Field("time"));
		Run("wait 0.5");
		Assert.Equal("3", Field("count"));
		Run("wait 0.75");
		Assert.Equal("2", Field("count"));
		Run("wait 0.75");
		Assert.Equal("1", Field("count"));
		Run("wait 0.5");
		Assert.Equal("-", Field("count"));
		Assert.Equal("on", Field("buttons"));
		// The timer only starts running once the countdown is over.
		Assert.InRange(TimeLeft(), 19.5f, 19.99f);
	}

	[Fact]
	public void HitTakesTheBottomBlockAndAMissCostsASecond()
	{
		Enter("GameScene");
		Run("wait 3.5");
		string blocks = Field("blocks");

		Run(Side(true));
		// A hit removes the bottom block, and the rest shift down, leaving six.
		Assert.Equal(6, Field("blocks").Length);
		Assert.StartsWith(blocks.Substring(1), Field("blocks"));
		blocks = Field("blocks");
		float timeLeft = TimeLeft();
		Run(Side(false));
		Assert.Equal(blocks, Field("blocks"));
		// A miss keeps the blocks and takes between 1.2 and 1.3 seconds off the clock.
		Assert.InRange(timeLeft - TimeLeft(), 1.2f, 1.3f);
	}

	[Fact]
	public void TapsWaitWhileABlockFliesOutOrTheButtonsAreOff()
	{
		Enter("GameScene");
		string blocks = Field("blocks");

		// Before the countdown ends, the buttons are off and the command refuses.
		Assert.Equal("no left button here now", Run("left").Trim());
		Assert.Equal(blocks, Field("blocks"));
		Run("wait 3.5");
		blocks = Field("blocks");
		float timeLeft = TimeLeft();
		(blocks[0] == 'L' ? (Action)Scenes.game.OnLeftButtonClicked : Scenes.game.OnRightButtonClicked)();
		// 0.05 seconds later the block is still flying out, so both clicks are dropped.
		Scenes.Wait(0.05f);
		Scenes.game.OnLeftButtonClicked();
		Scenes.game.OnRightButtonClicked();
		Scenes.Wait(0.25f);
		Assert.StartsWith(blocks.Substring(1), Field("blocks"));
		// Only one block went, and only elapsed time left the clock, with no miss penalty.
		Assert.InRange(timeLeft - TimeLeft(), 0.25f, 0.35f);
	}

	[Fact]
	public void RoundEndSavesTheBestShowsTheResultAndReportsIt()
	{
		Enter("GameScene");

		// One hit and no miss gives best 1, score 1 and 100%.
		string log = Play(1, 0);
		Assert.Contains("GameScene | time 0.00 | count - | blocks", log);
		Assert.Contains("| buttons off | tutorial - | best 1 score 1 miss 0 hit 100%", log);
		Assert.Contains("Chartboost shows interstitial Default", log);
		Assert.Contains("Social.ReportScore " + GameSettings.Leaderboard1ID + " 1", log);
		Assert.Equal(1, ObscuredPrefs.GetInt(GameSettings.BestScoreKey, 0));
		Assert.Equal(1, ObscuredPrefs.GetInt(GameSettings.BestNoMissScoreKey, 0));
	}

	[Fact]
	public void BestIsKeptWhenNotBeatenAndTheNoMissBestNeedsARoundWithoutMiss()
	{
		Enter("GameScene");
		ObscuredPrefs.SetInt(GameSettings.BestScoreKey, 3);
		ObscuredPrefs.SetInt(GameSettings.BestNoMissScoreKey, 1);
		// Reloading makes the round start from the seeded bests.
		Load("GameScene");

		// Two hits out of three shots show 67%. Neither best is beaten, so both stay.
		Assert.Contains("best 3 score 2 miss 1 hit 67%", Play(2, 1));
		Assert.Equal(3, ObscuredPrefs.GetInt(GameSettings.BestScoreKey, 0));
		Assert.Equal(1, ObscuredPrefs.GetInt(GameSettings.BestNoMissScoreKey, 0));
		Run("replay");
		Assert.Contains("best 3 score 0 miss 0 hit 0%", Play(0, 0));
	}

	[Fact]
	public void AchievementsCompleteAtTheirScores()
	{
		Enter("GameScene");
		ObscuredPrefs.SetInt(GameSettings.BestScoreKey, 100);
		ObscuredPrefs.SetInt(GameSettings.BestNoMissScoreKey, 50);

		string log = Log(MSSingleton<AchievementController>.instance.HandleClassicAchievements);
		// A best of 100 completes Achievement2 but not Achievement3. A no-miss best of 50
		// completes Achievement4 but not Achievement5.
		Assert.Contains(GameSettings.Achievement2ID + " 100", log);
		Assert.DoesNotContain(GameSettings.Achievement3ID, log);
		Assert.Contains(GameSettings.Achievement4ID + " 100", log);
		Assert.DoesNotContain(GameSettings.Achievement5ID, log);
	}

	[Fact]
	public void GameOverReplaysOrQuits()
	{
		Enter("GameScene");
		Play(0, 0);

		Run("replay");
		Assert.StartsWith("GameScene | time 20 | count - | blocks", Scenes.Status());
		Assert.DoesNotContain("best", Scenes.Status());
		// While a round runs there is no quit button.
		Assert.StartsWith("no quit button", Run("quit"));
		Play(0, 0);
		Run("quit");
		Assert.Equal("StartScene", Application.loadedLevelName);
	}

	[Fact]
	public void BackClosesAnOpenAdInARoundThenLeavesItAndQuitsFromTheStartScreen()
	{
		Enter("StartScene");
		Run("moreapps", "classic");

		// The first back only closes the ad opened on the start screen, so the round stays.
		Assert.Contains("Chartboost closes more apps", Run("back"));
		Assert.Equal("GameScene", Application.loadedLevelName);
		Run("back");
		Assert.Equal("StartScene", Application.loadedLevelName);
		Assert.False(Host.quit);
		Run("back");
		Assert.True(Host.quit);
	}
}
