/*
 * Runs the game end to end through Host.Run commands and checks the scene, objects, prefs and the
 * static ad, share and quit state. Tests run one at a time because they share the Player's object
 * list, Time and the scripts' statics. xUnit builds a new class instance for each test, so each
 * test gets its own temp prefs file, and its constructor registers the scenes and launches at the
 * splash. Timings follow the host's 30 frames per second, so wait 5.1 is the usual way past the
 * splash into the menu.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test launches the player on a new PlayerPrefs file and drives it with the host's typed
// commands. The project's statics keep their values between scenes, so each launch sets them back.
public class GameTests {
	/// <summary>
	/// A new empty temp file per test instance, so saved sound, level and clear keys never carry
	/// from one test to another; only a test's own second Launch reuses it.
	/// </summary>
	readonly string prefs = Path.GetTempFileName ();

	public GameTests ()
	{
		// Drops the scripts' log, which the host sends to standard error.
		Console.SetError (TextWriter.Null);
		Host.Register ();
		Launch ();
	}

	void Launch ()
	{
		// A second Launch within one test goes through these same resets, so it starts like the
		// first apart from the saved prefs.
		MainMenu.levelBool = MainMenu.soundBool = MainMenu.musicSound = MainMenu.escape = MainMenu.l_panel = MainMenu.tools = false;
		MainMenu.isStartup = true;
		Settings.isPaused = Settings.gunControls = Settings.playScene = Settings.levelclear = Settings.over = false;
		AS_Bullet.countKilledStag = 0;
		AdsManager.lastAd = null;
		AdsManager.bannerShown = false;
		SocialNetworks.shared = null;
		Player.Start (prefs, "Splash");
	}

	static void Run (params string[] commands)
	{
		foreach (var command in commands)
			Host.Run (command);
	}

	static GameObject Find (string name)
	{
		return Player.objects.Find (o => o.name == name);
	}

	static bool Shown (string name)
	{
		return Find (name).activeSelf;
	}

	static T Get<T> (string name) where T : Component
	{
		return Find (name).GetComponent<T> ();
	}

	static void Play (int level)
	{
		// 5.1 s is just past the splash, which the splash test shows handing over to the menu
		// between 4.9 s and 5.1 s.
		Run ("wait 5.1", "click level" + level + "Button");
	}

	static void Clear (int hits)
	{
		for (int i = 0; i < hits; i++)
			Run ("hit");
		// 2.4 s after the last hit is enough for the level-completed panel, which appears between
		// 2.2 s and 2.4 s.
		Run ("wait 2.4");
	}

	[Fact]
	public void SplashFillsTheBarThenLoadsTheMenu ()
	{
		Run ("wait 3");
		// After 90 frames the bar reads 0.5 to two decimal places.
		Assert.Equal (0.5f, Get<Image> ("LoadingBar").fillAmount, 2);
		Run ("wait 1.9");
		Assert.Equal ("Splash", Player.scene);
		Run ("wait 0.2");
		Assert.Equal ("Main Menu", Player.scene);
	}

	[Fact]
	public void EscapeAtTheSplashShowsTheStartAppAdThenQuits ()
	{
		// The first back press uses up the ad loaded at the splash, so the player stays; with no
		// ad loaded the second press quits.
		Run ("key Escape");
		Assert.Equal ("StartApp", AdsManager.lastAd);
		Assert.False (Player.quit);
		Run ("key Escape");
		Assert.True (Player.quit);
	}

	[Fact]
	public void MenuOpensFromTheSavedPrefsWithTheBanner ()
	{
		// Saved before the menu loads, so the menu starts from these values; with both false the
		// on buttons show and the music is silent.
		PlayerPrefs.SetString ("sound", "false");
		PlayerPrefs.SetString ("music", "false");
		Run ("wait 5.1");
		Assert.True (Shown ("titleImage") && Shown ("mainMenuPanel"));
		Assert.False (Shown ("levelsPanel") || Shown ("soundPanel") || Shown ("quitPanel"));
		Assert.True (Shown ("onVolumeButton") && Shown ("onMusicButton"));
		Assert.False (Shown ("offVolumeButton") || Shown ("offMusicButton") || Get<AudioSource> ("music").isPlaying);
		Assert.True (AdsManager.bannerShown);
	}

	[Fact]
	public void SoundAndMusicTogglesAreSavedAndKeptAfterARestart ()
	{
		Run ("wait 5.1", "click soundOnFunc");
		Assert.True (Get<AudioSource> ("MainMenu").isPlaying);
		Run ("click musicOffFunc");
		Assert.True (Get<AudioSource> ("MainMenu").isPlaying);
		Assert.False (Get<AudioSource> ("music").isPlaying);
		Assert.True (Shown ("onMusicButton"));
		Assert.False (Shown ("offMusicButton"));
		Run ("click soundOffFunc", "click musicOnFunc");
		Assert.False (Get<AudioSource> ("MainMenu").isPlaying);
		Assert.True (Get<AudioSource> ("music").isPlaying);
		Assert.True (Shown ("onVolumeButton"));
		Assert.False (Shown ("offVolumeButton"));
		// Music is left off and the player relaunched on the same prefs file, which must bring
		// back the on buttons and silent music.
		Run ("click musicOffFunc");
		Launch ();
		Run ("wait 5.1");
		Assert.True (Shown ("onVolumeButton") && Shown ("onMusicButton"));
		Assert.False (Get<AudioSource> ("music").isPlaying);
	}

	[Fact]
	public void MenuButtonsAndEscapeOpenAndCloseThePanels ()
	{
		Run ("wait 5.1", "click playButton");
		Assert.True (Shown ("levelsPanel"));
		Assert.False (Shown ("titleImage"));
		Run ("key Escape");
		Assert.False (Shown ("levelsPanel"));
		Run ("click toolsButton");
		Assert.True (Shown ("soundPanel"));
		Run ("click crossButton");
		Assert.False (Shown ("soundPanel"));
		// The cross leaves the tools flag set, so the first Escape only clears it.
		Run ("key Escape", "key Escape");
		Assert.True (Shown ("quitPanel"));
		Assert.Equal (0, Time.timeScale);
		Assert.Equal ("Heyzap video or interstitial", AdsManager.lastAd);
		Run ("key Escape");
		Assert.False (Shown ("quitPanel"));
		Assert.Equal (1, Time.timeScale);
		Run ("key Escape", "click noButton");
		Assert.False (Shown ("quitPanel"));
		Assert.Equal (1, Time.timeScale);
		Run ("click yesButton");
		Assert.True (Player.quit);
	}

	[Fact]
	public void EachClearedLevelUnlocksTheNext ()
	{
		Run ("wait 5.1");
		// For n = 1, saving level1 as clear hides level2lock within 3 frames while level3lock
		// stays, so the menu rereads the saved clears while it is open.
		for (int n = 1; n <= 4; n++) {
			Assert.True (Shown ("level" + (n + 1) + "lock"));
			PlayerPrefs.SetString ("level" + n, "clear");
			Run ("wait 0.1");
			Assert.False (Shown ("level" + (n + 1) + "lock"));
			Assert.True (Shown ("level" + (n + 2) + "lock"));
		}
	}

	[Fact]
	public void LevelButtonsSaveTheLevelAndLoadThePlayScene ()
	{
		Run ("wait 5.1");
		// Target counts for levels 1 to 5; the expected text keeps a trailing space.
		int[] targets = { 3, 5, 10, 15, 20 };
		for (int level = 1; level <= 5; level++) {
			Run ("click level" + level + "Button", "wait 0.1");
			Assert.Equal (level, PlayerPrefs.GetInt ("level"));
			Assert.Equal ("Hunt " + targets[level - 1] + " Stags ", Get<Text> ("targetStag").text);
			Run ("click MainMenuButton1");
		}
	}

	[Fact]
	public void ShareLikeAndMoreReachTheShareSheetAndTheBrowser ()
	{
		Run ("wait 5.1", "click shareButton");
		// Only the shape is checked: a title, a space and a store listing address.
		Assert.Matches ("^.+ https://play\\.google\\.com/store/apps/details\\?id=.+$", SocialNetworks.shared);
		Run ("click likeButton");
		Assert.Equal ("https://social.example/sample-studio", Player.openedURL);
		Run ("click moreButton");
		Assert.Equal ("https://store.example/developer/sample-studio", Player.openedURL);
	}

	[Fact]
	public void PlaySceneShowsTheTargetCountsHitsAndSoundsTheStag ()
	{
		Play (1);
		Run ("wait 0.9");
		Assert.True (Get<Text> ("targetStag").enabled);
		Assert.False (Get<AudioSource> ("stag").isPlaying);
		Run ("wait 0.3", "hit", "hit");
		// The kill text reads hits over 40, here 2/40 after two hits.
		Assert.Equal ("2/40", Get<Text> ("killedStag").text);
		Assert.True (Get<AudioSource> ("stag").isPlaying);
		// The sound is paused by hand so the next checks show when the scene itself plays it
		// again: off after 2 s more, on after 1 s beyond that.
		Get<AudioSource> ("stag").Pause ();
		Run ("wait 2");
		Assert.False (Get<Text> ("targetStag").enabled);
		Assert.False (Get<AudioSource> ("stag").isPlaying);
		Run ("wait 1");
		Assert.True (Get<AudioSource> ("stag").isPlaying);
	}

	[Fact]
	public void ClearingALevelSavesItAndOffersNextReplayAndMenu ()
	{
		Play (1);
		// Three hits meet level 1's target of 3; the panel is still hidden 2.2 s later and up by
		// 2.4 s.
		Run ("hit", "hit", "hit", "wait 2.2");
		Assert.False (Shown ("levelCompletedPanel"));
		Run ("wait 0.2");
		Assert.True (Shown ("levelCompletedPanel") && Get<AudioSource> ("levelCompletedAudio").isPlaying);
		Assert.False (Shown ("gamePlayPanel"));
		Assert.Equal (0, Time.timeScale);
		Assert.Equal ("clear", PlayerPrefs.GetString ("level1"));
		Assert.Equal ("Unity or Heyzap video", AdsManager.lastAd);
		Assert.True (AdsManager.bannerShown);
		// Replay must start level 1 again with a zero count and time running.
		Run ("click ReplayuButton", "wait 0.1");
		Assert.Equal ("Hunt 3 Stags ", Get<Text> ("targetStag").text);
		Assert.Equal ("0/40", Get<Text> ("killedStag").text);
		Assert.True (Shown ("gamePlayPanel"));
		Assert.Equal (1, Time.timeScale);
		Clear (3);
		Run ("click nextLevelButton", "wait 0.1");
		Assert.Equal (2, PlayerPrefs.GetInt ("level"));
		Assert.Equal ("Hunt 5 Stags ", Get<Text> ("targetStag").text);
		Clear (5);
		Run ("click MainMenuButton", "wait 0.1");
		Assert.Equal ("Main Menu", Player.scene);
		Assert.True (Shown ("levelsPanel"));
		// Having cleared level 2 as well, level 3 is unlocked in the menu.
		Assert.False (Shown ("level3lock"));
	}

	[Fact]
	public void EmptyFuelEndsTheGameOnceAndEscapeReturnsToTheMenu ()
	{
		Play (1);
		Run ("wait 100");
		// Fuel is expected to fall by 0.11/30 per second: after 100 s the bar is about 0.633, and
		// it empties near 272.7 s, which the next 173 s passes.
		Assert.Equal (1 - 0.11f / 30 * 100, Get<Image> ("FuelFull").fillAmount, 2);
		Assert.False (Shown ("gameOverPanel"));
		Run ("wait 173");
		Assert.True (Shown ("gameOverPanel") && Get<AudioSource> ("gameOverAudio").isPlaying);
		Assert.False (Shown ("gamePlayPanel") || Get<AudioSource> ("jeep").isPlaying);
		Assert.Equal (0, Time.timeScale);
		Assert.Equal ("AdMob or Heyzap interstitial", AdsManager.lastAd);
		Assert.True (AdsManager.bannerShown);
		// Clearing the last ad and waiting 1 s shows that the game-over ad is asked for only once.
		AdsManager.lastAd = null;
		Run ("wait 1");
		Assert.Null (AdsManager.lastAd);
		Run ("key Escape");
		Assert.Equal ("Main Menu", Player.scene);
		Assert.Equal (1, Time.timeScale);
		Assert.True (Shown ("levelsPanel"));
	}

	[Fact]
	public void PauseAndResumeByButtonOrEscapeAndLeaveForTheMenu ()
	{
		Play (1);
		Run ("wait 1", "click PauseButton");
		// The fuel read at pause must not move during the 2 s wait, because time is stopped.
		var fuel = Get<Image> ("FuelFull").fillAmount;
		Assert.True (Shown ("pausePanel") && AudioListener.pause && AdsManager.bannerShown);
		Assert.False (Shown ("gamePlayPanel"));
		Assert.Equal (0, Time.timeScale);
		Assert.Equal ("Unity or Heyzap video", AdsManager.lastAd);
		Run ("wait 2");
		Assert.Equal (fuel, Get<Image> ("FuelFull").fillAmount);
		Run ("key Escape");
		Assert.False (Shown ("pausePanel") || AdsManager.bannerShown);
		Assert.True (Shown ("gamePlayPanel"));
		Assert.Equal (1, Time.timeScale);
		Run ("key Escape");
		Assert.True (Shown ("pausePanel"));
		Run ("click ResumeButton");
		Assert.False (Shown ("pausePanel"));
		// A hit followed by leaving for the menu must leave the kill count at 0.
		Run ("hit", "click MainMenuButton", "wait 0.1");
		Assert.Equal ("Main Menu", Player.scene);
		Assert.Equal (0, AS_Bullet.countKilledStag);
		// Leaving from the pause panel must also set time running again.
		Run ("click level1Button", "wait 0.1", "click PauseButton", "click MainMenuButton1", "wait 0.1");
		Assert.Equal ("Main Menu", Player.scene);
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void JeepWheelsTurnEveryFrame ()
	{
		Play (1);
		Run ("wait 0.1");
		float front = Find ("FL_wheel").transform.eulerAngles.x, rear = Find ("RR_wheel").transform.eulerAngles.x;
		Run ("wait 0.1");
		// 3 frames pass in 0.1 s: the front wheel turns -86.88 degrees per frame and the rear
		// +137.3; adding 720 keeps the result non-negative, since the C# remainder keeps the sign
		// of a negative left side.
		Assert.Equal ((front - 3 * 86.88f + 720) % 360, Find ("FL_wheel").transform.eulerAngles.x, 2);
		Assert.Equal ((rear + 3 * 137.3f) % 360, Find ("RR_wheel").transform.eulerAngles.x, 2);
	}

	[Fact]
	public void ScopeZoomsInWithTheOverlayAndBackOut ()
	{
		Play (1);
		// The field of view falls from 25 to about 6; the overlay shows only once zoom is near
		// full, and zooming out hides it again near 25.
		Run ("click zoomInOut", "wait 0.2");
		Assert.InRange (Camera.main.fieldOfView, 10, 24);
		Assert.False (Shown ("zoomTexture"));
		Run ("wait 2");
		Assert.InRange (Camera.main.fieldOfView, 6, 6.1);
		Assert.True (Shown ("zoomTexture"));
		Run ("click zoomInOut", "wait 0.1");
		Assert.InRange (Camera.main.fieldOfView, 10, 20);
		Assert.True (Shown ("zoomTexture"));
		Run ("wait 2");
		Assert.InRange (Camera.main.fieldOfView, 24.9, 25);
		Assert.False (Shown ("zoomTexture"));
	}

	[Fact]
	public void DemoButtonsEachAskForTheirOwnAd ()
	{
		Run ("wait 5.1");
		// Clicks each Demo button by method name; each pairs with the ad name at the same index.
		string[] buttons = { "ShowAdmobInterstitial", "ShowUnity", "ShowHeyzapVideo", "ShowHeyzapInterstitial", "ShowUnityHeyzap", "ShowAdmobHeyzap" };
		string[] ads = { "AdMob interstitial", "Unity video", "Heyzap video", "Heyzap interstitial", "Unity or Heyzap video", "AdMob or Heyzap interstitial" };
		for (int i = 0; i < buttons.Length; i++) {
			Run ("click " + buttons[i]);
			Assert.Equal (ads[i], AdsManager.lastAd);
		}
		Run ("click HideBanner");
		Assert.False (AdsManager.bannerShown);
		Run ("click ShowBanner");
		Assert.True (AdsManager.bannerShown);
	}

	[Fact]
	public void MenuEscapeClosesTheLevelsPanelThenTheSoundPanelThenOpensTheQuitDialog ()
	{
		// With both panels open, the first Escape closes only the levels panel, the second the
		// sound panel, and the third opens the quit dialog.
		Run ("wait 5.1", "click playButton", "click toolsButton", "key Escape");
		Assert.False (Shown ("levelsPanel"));
		Assert.True (Shown ("soundPanel"));
		Run ("key Escape");
		Assert.False (Shown ("soundPanel") || Shown ("quitPanel"));
		Run ("key Escape");
		Assert.True (Shown ("quitPanel"));
	}

	[Fact]
	public void MissingSoundKeyIsOnInTheMenuTheClicksAndThePlayScene ()
	{
		// With no sound key saved, the menu and the play scene treat sound as on: offVolumeButton
		// is shown and the volume is 1.
		Run ("wait 5.1", "click playButton");
		Assert.True (Shown ("offVolumeButton"));
		Assert.True (Get<AudioSource> ("MainMenu").isPlaying);
		Run ("click level1Button", "wait 0.1");
		Assert.Equal (1, AudioListener.volume);
		PlayerPrefs.SetString ("sound", "false");
		// Replay reloads the scene, so it reads the newly saved false and sets volume 0.
		Run ("click ReplayuButton", "wait 0.1");
		Assert.Equal (0, AudioListener.volume);
	}

	[Fact]
	public void LevelOutsideOneToFiveKeepsTheInspectorLevelAndReplayReloadsNothing ()
	{
		Play (5);
		Clear (20);
		Run ("click nextLevelButton", "wait 0.1");
		// Next from level 5 saves level 6, which has no target of its own, so the scene keeps its
		// level 1 target of 3.
		Assert.Equal (6, PlayerPrefs.GetInt ("level"));
		Assert.Equal ("Hunt 3 Stags ", Get<Text> ("targetStag").text);
		Clear (3);
		var settings = Find ("Settings");
		Run ("click ReplayuButton", "wait 0.1");
		// Replay at that level builds no new Settings object.
		Assert.Same (settings, Find ("Settings"));
	}

	[Fact]
	public void LevelClearCallsQueuedWhileTimeIsStoppedWait ()
	{
		Play (1);
		Clear (3);
		// With time stopped after the clear, 5 s of frames must not ask for another ad or restart
		// time.
		AdsManager.lastAd = null;
		Run ("wait 5");
		Assert.Null (AdsManager.lastAd);
		Assert.Equal (0, Time.timeScale);
	}
}
