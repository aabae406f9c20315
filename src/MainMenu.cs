/*
 * Runs the menu scene. Start picks panels from static flags set by the play scene's Settings
 * (levelBool after a cleared level, Settings.over after a game over), restores the sound and music
 * toggles from PlayerPrefs, and shows a banner. Update routes Escape and hides level locks whose
 * preceding level is stored as clear. Level buttons save the chosen number under "level" for
 * Settings.Start to read back. Static fields survive scene loads, so they carry state between the
 * two scenes.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour

{

	public GameObject mainMenuPanel;
	public GameObject levelsPanel;
	public GameObject quitPanel;
	public GameObject soundPanel;
	public GameObject music;
	public AudioClip sound;
	public AudioSource audio;
	
	public GameObject onMusicButton;
	public GameObject offMusicButton;
	public GameObject onVolumeButton;
	public GameObject offVolumeButton;


	public GameObject level2lock;
	public GameObject level3lock;
	public GameObject level4lock;
	public GameObject level5lock;
	public GameObject level6lock;
	public GameObject level7lock;
	public GameObject level8lock;
	public GameObject level9lock;
	public GameObject titleImage;
	/// <summary>
	/// Settings.LevelClear sets this true so the menu reopens on the levels panel; Settings.Start
	/// clears it.
	/// </summary>
	public static bool levelBool;
	
	public static bool soundBool;
	public static bool musicSound;
	/// <summary>
	/// True once per app run; Start clears it when no "adsBlock" preference is stored.
	/// </summary>
	public static bool isStartup = true;
	
	/// <summary>
	/// escape tracks whether the quit panel is open; l_panel and tools record an open levels or
	/// sound panel, so Escape closes that panel instead of opening the quit panel.
	/// </summary>
	public static	bool escape;
	public static bool l_panel;
	public static bool tools;
	void Start ()
	{


		// Locks start visible; Update then hides each one whose preceding level is stored as
		// clear.
		level2lock.SetActive (true);
		level3lock.SetActive (true);
		level4lock.SetActive (true);
	
		
		quitPanel.SetActive (false);
		levelsPanel.SetActive (false);
		soundPanel.SetActive (false);
		Screen.sleepTimeout = SleepTimeout.NeverSleep; 
		
		// After a cleared level the levels panel opens directly; otherwise the main panel and
		// title show.
		if (levelBool) {

			levelsPanel.SetActive (true);
			titleImage.SetActive (false);
			soundPanel.SetActive(false);
		} else {			
			mainMenuPanel.SetActive (true);
			titleImage.SetActive (true);
		}
		// After a game over the play scene left timeScale at 0 and audio paused, so both are reset here.
		if (Settings.over) {
			Time.timeScale=1f;
			levelsPanel.SetActive(true);
			AudioListener.pause = false;
			titleImage.SetActive (false);
			soundPanel.SetActive(false);
		}
		else if (!levelBool) {
			mainMenuPanel.SetActive (true);
			titleImage.SetActive (true);
		}

	

		// Any stored value other than exactly "false", including an unset key, counts as sound on.
		if (PlayerPrefs.GetString ("sound") == "false") {
			soundBool=false;


				
		} else {
			soundBool=true;
			
			
			
		}
		
		// The visible button switches to the other state: with sound off the on button shows, and
		// vice versa.
		if (soundBool == false) {
			onVolumeButton.SetActive (true);
			offVolumeButton.SetActive (false);
			soundBool=false;
			
		}
		else if (soundBool == true) {
			onVolumeButton.SetActive (false);
			offVolumeButton.SetActive (true);
			
		}
		// Music follows the same rule; when off, the music object is deactivated as well as
		// paused.
		if (PlayerPrefs.GetString ("music") == "false") {
			onMusicButton.SetActive (true);
			offMusicButton.SetActive (false);
			music.SetActive (false);
			music.GetComponent<AudioSource> ().Pause();
			musicSound=false;
		}
		else {
			onMusicButton.SetActive(false);
			offMusicButton.SetActive(true);
			musicSound=true;
			
			music.SetActive (true);
			music.GetComponent<AudioSource> ().Play ();
		}
		
		if (PlayerPrefs.GetString("adsBlock") == string.Empty && isStartup)
		{
			isStartup = false;
		}
		// Reset on each menu load because Settings.Start sets volume to 0 when sound is off.
		AudioListener.volume = 1f;
		AdsManager.ShowBanner ();
	}

	/// <summary>
	/// Freezes scaled time and opens the quit confirmation; not_escape and noButton restore
	/// timeScale 1.
	/// </summary>
	public void escape_btn()

	{	

			Time.timeScale = 0;
		AdsManager.ShowHeyzapVideoHeyzapInterstital ();
			quitPanel.SetActive (true);
			mainMenuPanel.SetActive (true);
			levelsPanel.SetActive (false);
			titleImage.SetActive (true);
			soundPanel.SetActive (false);
			
			escape = true;
			
			soundBool = false;

	}
	public void not_escape()

	{

			Time.timeScale = 1;
			quitPanel.SetActive (false);
			levelsPanel.SetActive (false);
			soundPanel.SetActive (false);
			mainMenuPanel.SetActive (true);
			titleImage.SetActive (true);
			escape = false;
			soundBool = true;

	}
	void Update ()
	
	{	AudioListener.volume = 1;
		AudioListener.pause = false;
		
		// Escape first closes an open levels panel, then an open sound panel, and only otherwise
		// toggles the quit panel through the escape flag.
		if (l_panel) {
			if (Input.GetKeyDown (KeyCode.Escape))
			
			{
				
				Time.timeScale = 1;
				levelsPanel.SetActive (false);
				titleImage.SetActive (true);
				quitPanel.SetActive (false);
				l_panel = false;
			}
		}
		else if (tools) 
		{
			if (Input.GetKeyDown (KeyCode.Escape))
				
			{
				
				Time.timeScale = 1;
				levelsPanel.SetActive (false);
				titleImage.SetActive (true);
				quitPanel.SetActive (false);
				soundPanel.SetActive(false);
				tools = false;
			}
			
		}
		else {
			if (Input.GetKeyDown (KeyCode.Escape))
			
			{

				if (escape==false)
				{	
					escape_btn();
				}
				else{
					not_escape();
				}
				
				print ("me");
				
			}
		}
		
		// Each check stands alone: with "level1" and "level2" stored as clear, level2lock and
		// level3lock hide while level4lock stays.
		if(PlayerPrefs.GetString("level1")=="clear")

		{
			
			level2lock.SetActive(false);
		}
			if(PlayerPrefs.GetString("level2")=="clear")
				
			{
				level3lock.SetActive(false);
			}
				if(PlayerPrefs.GetString("level3")=="clear")
					
				{
					level4lock.SetActive(false);
				}
					if(PlayerPrefs.GetString("level4")=="clear")
						
					{
						level5lock.SetActive(false);
					}
		
	}
	
	public void playButton ()
	
	{
		// The click plays unless the stored sound preference is exactly "false"; every handler
		// below repeats this guard.
		if( PlayerPrefs.GetString("sound")!= "false"){
			audio.PlayOneShot(sound);}
		soundPanel.SetActive (false);
			titleImage.SetActive (false);
			levelsPanel.SetActive (true);
		l_panel = true;
	}
	
	public void shareButton ()
	
	{
		if( PlayerPrefs.GetString("sound")!= "false"){
			audio.PlayOneShot(sound);}
		SocialNetworks.ShareURL("Safari Stags Hunting","https://play.google.com/store/apps/details?id=com.safari.stage.hunting");
	}
	
	public void likeButton ()
	
	{
		if( PlayerPrefs.GetString("sound")!= "false"){
			audio.PlayOneShot(sound);}
		Application.OpenURL("https://social.example/sample-studio");
	}
	
	public void toolsButton ()
	
	{
		if( PlayerPrefs.GetString("sound")!= "false"){
			audio.PlayOneShot(sound);}
		soundPanel.SetActive (true);
		tools = true;
	}
	
	public void moreButton ()
	
	{
		if( PlayerPrefs.GetString("sound")!= "false"){
			audio.PlayOneShot(sound);}
		Application.OpenURL("https://store.example/developer/sample-studio");
	}

	
	/// <summary>
	/// Settings.Start reads this saved number to choose the kill target; Save writes it out before
	/// the scene changes.
	/// </summary>
	public void level1Button ()
	
	{
		PlayerPrefs.SetInt("level",1);
		PlayerPrefs.Save();
		// Application.LoadLevel takes effect at the next frame, so the click sound and playScene
		// flag below still run here.
		Application.LoadLevel("Safari Stags Hunting");
		if( PlayerPrefs.GetString("sound")!= "false"){
			audio.PlayOneShot(sound);}
		Settings.playScene=true;
	}
	
	public void level2Button ()
	
	{
		PlayerPrefs.SetInt("level",2);
		PlayerPrefs.Save();
		Application.LoadLevel("Safari Stags Hunting");
		
		if( PlayerPrefs.GetString("sound")!= "false"){
			audio.PlayOneShot(sound);}
		Settings.playScene=true;
	}
	
	public void level3Button ()
	
	{
		PlayerPrefs.SetInt("level",3);
		PlayerPrefs.Save();
		Application.LoadLevel("Safari Stags Hunting");
		if( PlayerPrefs.GetString("sound")!= "false"){
			audio.PlayOneShot(sound);}
		Settings.playScene=true;
	}
	
	public void level4Button ()
	
	{PlayerPrefs.SetInt("level",4);
		PlayerPrefs.Save();
		Application.LoadLevel("Safari Stags Hunting");
		if( PlayerPrefs.GetString("sound")!= "false"){
			audio.PlayOneShot(sound);}
		Settings.playScene=true;
	}
	
	public void level5Button ()
	
	{PlayerPrefs.SetInt("level",5);
		PlayerPrefs.Save();
		Application.LoadLevel("Safari Stags Hunting");
		if( PlayerPrefs.GetString("sound")!= "false"){
			audio.PlayOneShot(sound);}
		Settings.playScene=true;
	}
	
	public void yesButton ()
	
	{
		if( PlayerPrefs.GetString("sound")!= "false"){
			audio.PlayOneShot(sound);}
		Application.Quit ();

	} 
	
	public void noButton ()
	
	{
		if( PlayerPrefs.GetString("sound")!= "false"){
			audio.PlayOneShot(sound);}
		quitPanel.SetActive (false);
		Time.timeScale = 1f;
		mainMenuPanel.SetActive (true);
		titleImage.SetActive (true);
		soundBool = true;

	}
	
	public void crossButton ()
	
	{
		if( PlayerPrefs.GetString("sound")!= "false"){
			audio.PlayOneShot(sound);}
		soundPanel.SetActive (false);
		mainMenuPanel.SetActive (true);
		levelsPanel.SetActive (false);
		titleImage.SetActive (true);
		
	}
	
	
	/// <summary>
	/// Music choices persist under "music" so Start restores them on the next menu load.
	/// </summary>
	public  void musicOnFunc()
	{
		if( PlayerPrefs.GetString("sound")!= "false"){
			audio.PlayOneShot(sound);}
		PlayerPrefs.SetString("music","true");
		PlayerPrefs.Save();
		
		
		onMusicButton.SetActive (false);
		offMusicButton.SetActive (true);
		music.SetActive (true);
		music.GetComponent<AudioSource> ().Play ();
		
		musicSound = true;
	}
	public  void musicOffFunc()
	{
		if( PlayerPrefs.GetString("sound")!= "false"){
			audio.PlayOneShot(sound);}
		PlayerPrefs.SetString("music","false");
		PlayerPrefs.Save();
		
		onMusicButton.SetActive (true);
		offMusicButton.SetActive (false);
		music.SetActive (false);
		music.GetComponent<AudioSource> ().Pause ();
		
		musicSound = false;
	}
	
	
	
	/// <summary>
	/// The guard reads the preference before it is overwritten, so turning sound on is silent while
	/// turning it off still clicks.
	/// </summary>
	public  void soundOnFunc()
	{
		if( PlayerPrefs.GetString("sound")!= "false"){
			audio.PlayOneShot(sound);}
		
		
		PlayerPrefs.SetString("sound","true");
		PlayerPrefs.Save();
		
		onVolumeButton.SetActive (false);
		offVolumeButton.SetActive (true);
		soundBool = true;
		
	}
	public  void soundOffFunc()
	{
		if( PlayerPrefs.GetString("sound")!= "false"){
			audio.PlayOneShot(sound);}
		PlayerPrefs.SetString("sound","false");
		PlayerPrefs.Save();
		
		onVolumeButton.SetActive (true);
		offVolumeButton.SetActive (false);
		
		soundBool = false;
		
	}
}
