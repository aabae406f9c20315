/*
 * Drives one play-scene session. Start reads the saved "level" number into levelNum, applies the
 * sound preference and plays a stag call every 3 seconds. Each frame Update shows the kill count,
 * compares AS_Bullet.countKilledStag with the level's target and drains the fuel bar; reaching the
 * target schedules LevelClear, and an empty bar ends the game. Both outcomes set timeScale to 0
 * and set static flags (levelBool, over) that MainMenu.Start reads. LevelClear stores the level as
 * clear, which MainMenu uses to unlock the next one.
 */
using UnityEngine;
using UnityEngine.UI;

public class Settings : MonoBehaviour {
	public Image FuelFull;
	public Text killedStag;
	public Text targetStag;
	public static bool isPaused;
	public GameObject gameOverPanel;
	public static bool gunControls;

	public GameObject pausePanel,gamePlayPanel;
	/// <summary>
	/// time is the delay before the target text hides and waitTime scales the fuel drain; Start
	/// overwrites both.
	/// </summary>
	public float waitTime,time;
	public GameObject levelCompletedPanel,levelCompletedAudio, gameOverAudio;
	public GameObject jeep;
	public static bool playScene;
	public GameObject stag;
	public static bool levelclear;
	public static bool over;
	
	public int levelNum;


/// <summary>
/// Limits the game-over ads to one showing per scene load, since Update re-enters the empty-fuel
/// branch every frame.
/// </summary>
private bool adsShown;


	// Use this for initialization
	void Start ()
	{	
		over=false;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		levelCompletedPanel.SetActive (false);
		InvokeRepeating("stagSound",1,3);
	
		MainMenu.levelBool = false;
		
		// Only saved values 1 to 5 set levelNum; any other value leaves the Inspector value in
		// place.
		if (PlayerPrefs.GetInt("level")==1) {

			levelNum=1;
		}
		else if (PlayerPrefs.GetInt("level")==2) {

			levelNum=2;
		}
		else if (PlayerPrefs.GetInt("level")==3) {

			levelNum=3;
		}
		else if (PlayerPrefs.GetInt("level")==4) {

			levelNum=4;
		}
		else if (PlayerPrefs.GetInt("level")==5) {

			levelNum=5;
		}

		if (PlayerPrefs.GetString("sound") == "true"){
			
			MainMenu.soundBool = true;
			
		}
		else if (PlayerPrefs.GetString("sound") == "false"){
			
			MainMenu.soundBool = false;
			
		}
		time=3;
		waitTime = 30;
		Time.timeScale = 1;
		gunControls = false;
		isPaused = false;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		AudioListener.pause = false;
		
		// Here an unset preference counts as on; with sound off the listener volume is set to 0
		// rather than paused.
		if(PlayerPrefs.GetString("sound")!="false")
		{
			AudioListener.volume = 1f;
			MainMenu.soundBool = true;
		}
		else
		{
			AudioListener.volume = 0f;
			MainMenu.soundBool = false;
		}
		
		AdsManager.HideBanner ();
		
	}
	public void stagSound()
	{
		stag.GetComponent<AudioSource>().Play ();
	}
	// Update is called once per frame
	void Update ()
	{
		print ("pref value : "+PlayerPrefs.GetInt("level"));
		// The count is static on AS_Bullet, so each handler that changes scene resets it to 0.
		killedStag.text = AS_Bullet.countKilledStag + "/40";
		print (Time.timeScale);

		
		
		// The checks below read the same key press, so after a game over or cleared level one
		// press both toggles pause and loads the menu.
		if (Input.GetKeyDown(KeyCode.Escape)) {
			if (!isPaused)
				PauseButton();
			else
				ResumeButton();
			
			print ("inside escape");
		}
		
		// over is static and still true when the menu scene starts, which tells MainMenu.Start a
		// game over happened.
		if (over == true) {
			
			if (Input.GetKeyDown(KeyCode.Escape)) {	
				
				
				AS_Bullet.countKilledStag=0;
				pausePanel.SetActive(false);
				
				Application.LoadLevel("Main Menu");
				Time.timeScale=1;
				playScene=false;			
				
			}
		}
		if (MainMenu.levelBool == true) {
			
			if (Input.GetKeyDown(KeyCode.Escape)) {	
				
				
				AS_Bullet.countKilledStag=0;

				
				Application.LoadLevel("Main Menu");
				playScene = false;
				
				
			}
		}
		
		// Level 1 needs 3 kills, 2 needs 5, 3 needs 10, 4 needs 15 and 5 needs 20; e.g. on level 3
		// the tenth kill schedules LevelClear 2.333 scaled seconds later.
		if (levelNum == 1) {

			targetStag.text="Hunt 3 Stags ";
			
			// Queued every frame; each call disables the target text, so it disappears about 3
			// scaled seconds after the scene starts.
			Invoke("hide",time);
			if(AS_Bullet.countKilledStag>=3 && !IsInvoking("LevelClear"))
			
			{
				// Scheduled once while none is pending. The delay is in scaled time, so the call
				// queued after LevelClear sets timeScale to 0 waits.
				Invoke("LevelClear",2.333f);
				
				
				print ("level 1");
				
				
				
			}
		}
		if (levelNum == 2) {

			targetStag.text="Hunt 5 Stags ";
			
			Invoke("hide",time);
			if(AS_Bullet.countKilledStag>=5 && !IsInvoking("LevelClear"))
			
			{
				print ("level 2");
				
				Invoke("LevelClear",2.333f);
			}
		}
		
		else if (levelNum == 3) {
			
			targetStag.text="Hunt 10 Stags ";
			
			Invoke("hide",time);
			if(AS_Bullet.countKilledStag>=10 && !IsInvoking("LevelClear"))
			
			{
				Invoke("LevelClear",2.333f);
				print ("level 3");
				
			}
			
		}

		
		else if (levelNum == 4) {

			targetStag.text="Hunt 15 Stags ";
			
			Invoke("hide",time);
			if(AS_Bullet.countKilledStag>=15 && !IsInvoking("LevelClear"))
			
			{
				Invoke("LevelClear",2.333f);
				print ("level 4");
				
			}
			
		}
		
		else if (levelNum==5) {
			
			targetStag.text="Hunt 20 Stags ";
			
			Invoke("hide",time);
			if(AS_Bullet.countKilledStag>=20 && !IsInvoking("LevelClear"))
			
			{
				print ("level 5");
				Invoke("LevelClear",2.333f);
				
			}
			
		}
		
		// With waitTime 30 the bar loses 0.11/30, about 0.0037, per second, so a full bar of 1
		// lasts about 273 seconds of scaled time.
		FuelFull.fillAmount -= (0.11f / waitTime) * Time.deltaTime;
		
		// Image.fillAmount is clamped to 0..1, so the subtraction lands exactly on 0; with
		// timeScale then 0 the drain stops.
		if(FuelFull.fillAmount == 0)
			
		{
			Time.timeScale=0;
			over=true;
			gunControls=false;
			gameOverPanel.SetActive (true);
			gamePlayPanel.SetActive (false);
			
			jeep.GetComponent<AudioSource> ().enabled = false;
			gameOverAudio.GetComponent<AudioSource> ().enabled = true;

	if (!adsShown) {
				AdsManager.ShowAdmobHeyzapInterstitial ();
				AdsManager.ShowBanner ();
				adsShown = true;
				Debug.Log ("Failed");
			}
			
			
		}
		
		
	}
	void LevelClear()
	{
		AdsManager.showUnityHeyzappVideo ();
		AdsManager.ShowBanner ();
		
		isPaused = true;
		Debug.Log ("Level Clear");
		AudioListener.pause = true;
		gunControls = true;
		MainMenu.levelBool = true;
		Time.timeScale = 0;
		gamePlayPanel.SetActive (false);
		levelCompletedPanel.SetActive (true);
		jeep.GetComponent<AudioSource> ().enabled = false;
		levelCompletedAudio.GetComponent<AudioSource> ().enabled = true;
		
		
		// Level 2, for example, writes "level2" = "clear", which hides level3lock in
		// MainMenu.Update.
		if (PlayerPrefs.GetInt ("level") == 1) {
			PlayerPrefs.SetString ("level1", "clear");
			PlayerPrefs.Save ();
		} else if (PlayerPrefs.GetInt ("level") == 2) {
			PlayerPrefs.SetString ("level2", "clear");
			PlayerPrefs.Save ();
		} else if (PlayerPrefs.GetInt ("level") == 3) {
			PlayerPrefs.SetString ("level3", "clear");
			PlayerPrefs.Save ();
		} else if (PlayerPrefs.GetInt ("level") == 4) {
			PlayerPrefs.SetString ("level4", "clear");
			PlayerPrefs.Save ();
		} else if (PlayerPrefs.GetInt ("level") == 5) {
			PlayerPrefs.SetString ("level5", "clear");
			PlayerPrefs.Save ();
		}
		
	}
	
	public void hide(){
		targetStag.enabled = false;
	}
	public void PauseButton()
	{
		isPaused = true;
		Time.timeScale = 0;
		AudioListener.pause = true;
		pausePanel.SetActive (true);
		gamePlayPanel.SetActive (false);
		MainMenu.soundBool = false;
		print ("Paused!");
		AdsManager.ShowBanner ();
		AdsManager.showUnityHeyzappVideo ();
	}
	public void ResumeButton()
	{
		Time.timeScale = 1;
		pausePanel.SetActive (false);
		gamePlayPanel.SetActive (true);
		isPaused = false;
		
		if (PlayerPrefs.GetString ("sound") != "false") {
			MainMenu.soundBool = true;
			AudioListener.pause = false;
			
		} else if (PlayerPrefs.GetString ("sound") == "false") {
			MainMenu.soundBool = false;
			AudioListener.pause = true;
			
		}
		AdsManager.HideBanner ();
		
	}
	
	/// <summary>
	/// Leaves MainMenu.levelBool as it is, so after LevelClear the menu opens on the levels panel;
	/// MainMenuButton1 clears it for the main panel.
	/// </summary>
	public void MainMenuButton()
	{
		AS_Bullet.countKilledStag=0;
		Time.timeScale = 1;
		Application.LoadLevel("Main Menu");
		playScene = false;
		PlayerPrefs.SetString("levelbool","true");
		PlayerPrefs.Save();
	}
	public void MainMenuButton1()
	{
		AS_Bullet.countKilledStag=0;
		Time.timeScale = 1;
		MainMenu.levelBool = false;
		PlayerPrefs.SetString("levelbool","false");
		PlayerPrefs.Save();
		
		Application.LoadLevel("Main Menu");
		playScene = false;
	}
	
	
	/// <summary>
	/// Rewrites the current level and sound values unchanged and reloads the play scene, so
	/// Settings.Start runs again with the same level.
	/// </summary>
	public void ReplayuButton()
	{
		AS_Bullet.countKilledStag = 0;
		
		Time.timeScale = 1;
		
		levelCompletedPanel.SetActive(false);
		
		if (PlayerPrefs.GetInt ("level") == 1) {
			PlayerPrefs.SetInt ("level", 1);
			PlayerPrefs.Save ();
			Application.LoadLevel ("Safari Stags Hunting");
			playScene = true;
		} else if (PlayerPrefs.GetInt ("level") == 2) {
			PlayerPrefs.SetInt ("level", 2);
			PlayerPrefs.Save ();
			Application.LoadLevel ("Safari Stags Hunting");
			playScene = true;
		} else if (PlayerPrefs.GetInt ("level") == 3) {
			PlayerPrefs.SetInt ("level", 3);
			PlayerPrefs.Save ();
			Application.LoadLevel ("Safari Stags Hunting");
			playScene = true;
		} else if (PlayerPrefs.GetInt ("level") == 4) {
			PlayerPrefs.SetInt ("level", 4);
			PlayerPrefs.Save ();
			Application.LoadLevel ("Safari Stags Hunting");
			playScene = true;
		} else if (PlayerPrefs.GetInt ("level") == 5) {
			PlayerPrefs.SetInt ("level", 5);
			PlayerPrefs.Save ();
			Application.LoadLevel ("Safari Stags Hunting");
			playScene = true;
		}
		
		
		if (PlayerPrefs.GetString ("sound") == "true") {
			PlayerPrefs.SetString ("sound", "true");
			PlayerPrefs.Save ();
			MainMenu.soundBool = true;
			
		} else if (PlayerPrefs.GetString ("sound") == "false") {
			PlayerPrefs.SetString ("sound", "false");
			PlayerPrefs.Save ();
			MainMenu.soundBool = false;
			
		}
		
	}
	
	/// <summary>
	/// Advances from this scene's levelNum, e.g. 2 becomes 3, which Settings.Start reads back after
	/// the reload.
	/// </summary>
	public void nextLevelButton()
	{
		AS_Bullet.countKilledStag = 0;
		
		Time.timeScale = 1;
		levelNum = levelNum + 1;
		
		
		PlayerPrefs.SetInt ("level", levelNum);
		PlayerPrefs.Save ();
		
		Application.LoadLevel("Safari Stags Hunting");
		playScene=true;
	}
}
