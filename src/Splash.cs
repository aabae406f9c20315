/*
 * Fills LoadingBar by 5/waitTime per second, 1/6 with waitTime 30, and after 5 seconds starts
 * loading Main Menu asynchronously.
 */
using UnityEngine;
using UnityEngine.UI;

public class Splash : MonoBehaviour {
	public Image LoadingBar;
	public float waitTime;
	private AsyncOperation async;

	// Use this for initialization
	void Start ()
	{
		Time.timeScale = 1;
		waitTime = 30;

		Invoke ("loadScene", 5);
	
    
	}

	void Update()
	{
		LoadingBar.fillAmount += (5 / waitTime) * Time.deltaTime;
	}

	void loadScene()
	{
		print("lsksfk");
		async = Application.LoadLevelAsync ("Main Menu");
	}
}
