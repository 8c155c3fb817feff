/*
 * Runs the in-level flow of a shooting game. On start it sets the shooting mode, reads the level
 * number from PlayerPrefs, sets UI label text and asks the Android activity to show an
 * interstitial ad. Level scripts call ShowGameWinDialogue or ShowGameLoseDialogue, which each
 * schedule a result panel two seconds later through Invoke; the panel method then freezes play by
 * setting Time.timeScale to 0. The gameWinlose flag is shared by the win path, the lose panel and
 * reviveFunction. UI buttons are routed through gamePlayButtonClick by their GameObject name, and
 * every scene change goes through LevelCoroutine.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI; 
using UnityEngine.SceneManagement; 
using System.Collections.Generic;

public class GameController : MonoBehaviour {

public void ShowRewardedAd()
	{
		
 		Debug.Log("fsdfds");
	
	}
	
	
/// <summary>
/// Nothing in this class calls this private handler. It only forwards to reviveFunction, which
/// restores the player and resumes time.
/// </summary>
void onRewardedVideoCompleted()
    {
        reviveFunction();
    }
	
	void Start()
	{
		// Runs first, so every level starts with the fire button visible and Pointer.autocheck set
		// to true.
		ManualShooting();
		
	// headshotnumber is static, so it keeps its value across scene loads. It is reset here so each
	// level's headshot reward starts from zero.
	headshotnumber = 0;
		
	message.SetActive (true);

		AudioListener.volume = 1;

	
		// Must run before anything reads LoadedLevel, because on first launch it stores the
		// default level 1.
		SpawningLevel ();
		
		inputCont = playerGameobject.GetComponent<InputControl> ();
		
		// Each label is found by its child path under the object named CF2-Canvas, so these paths
		// must match the canvas hierarchy.
		GameObject loadingText = GameObject.Find("CF2-Canvas").transform.Find("Loading/Text").gameObject;
		if(loadingText != null)
		{
			loadingText.GetComponent<Text>().text = "正在加载...";
		}
		
		GameObject headshotText = GameObject.Find("CF2-Canvas").transform.Find("WinPanel/headshot").gameObject;
		if(headshotText != null)
		{
			headshotText.GetComponent<Text>().text = "爆头";
		}
		
		GameObject totalKillText = GameObject.Find("CF2-Canvas").transform.Find("WinPanel/total kill").gameObject;
		if(totalKillText != null)
		{
			totalKillText.GetComponent<Text>().text = "击杀";
		}
		
		// The revive button on the lose panel starts hidden.
		GameObject loseReviveButton = GameObject.Find("CF2-Canvas").transform.Find("LosePanel/loserevive").gameObject;
		if(loseReviveButton != null)
		{
			loseReviveButton.SetActive(false);
		}
		
		
		// Gets the current Android activity through the UnityPlayer class and calls its
		// showInterstialAD method by name. The same pattern is repeated before each ad request
		// below, and the Java method name must match one defined on the activity.
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); 
		AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"); 
		currentActivity.Call("showInterstialAD");
		
	}

	/// <summary>
	/// Hides the message that Start shows and sets the game back to normal speed.
	/// </summary>
	public void messagehide()
	{
		message.SetActive (false);
		Time.timeScale = 1;
	}

	/// <summary>
	/// Hides both mode buttons and the fire button, and clears Pointer.autocheck.
	/// </summary>
	public void AutoShooting()
	{
		autoshoot.SetActive (false);
		firebutton.SetActive (false);
		Pointer.autocheck = false;
	}

	public void ManualShooting()
	{
		manualshoot.SetActive (false);
		autoshoot.SetActive (false);
		firebutton.SetActive (true);
		Pointer.autocheck = true;
	}

	/// <summary>
	/// Only on level 1 does this pause time and open the tutorial panel. hideTutorial undoes both.
	/// </summary>
	public void hideBanner()
	{
	
		if(PlayerPrefs.GetInt (PP.LevelToLoadPrefs)==1)
		{
			Time.timeScale = 0;
			tutorialPanel.SetActive (true);
		}

	}

	public void hideTutorial()
	{
		Time.timeScale = 1f;
		tutorialPanel.SetActive (false); 
		
	

	}
	/// <summary>
	/// On first run the level key is missing, so it is set to 1. LoadedLevel then caches the stored
	/// value in a static field that ShowGameWinDialogue reads.
	/// </summary>
	private void SpawningLevel()
	{
		if (PlayerPrefs.HasKey (PP.LevelToLoadPrefs)) {

		
		}
		else 
		{
			PlayerPrefs.SetInt (PP.LevelToLoadPrefs, 1);
		}
		LoadedLevel = PlayerPrefs.GetInt (PP.LevelToLoadPrefs);

	}

	/// <summary>
	/// Refreshes the ammo label every frame from the static bulletremaining, which this class only
	/// reads.
	/// </summary>
	void LateUpdate()
	{
		leftbullet.text = bulletremaining.ToString ();
	}
	void Update()
	{





	}

	/// <summary>
	/// Shows an ad and schedules the win panel. It unlocks the next level only when the level just
	/// played equals the highest unlocked level. Example: finishing level 3 with 3 unlocked stores
	/// 4, while replaying level 2 leaves it at 3.
	/// </summary>
	public void ShowGameWinDialogue()
	{
		
		
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); 
		AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"); 
		currentActivity.Call("showInterstialAD");
		
		// Invoke delays count scaled time, so the panel appears only if Time.timeScale stays above
		// zero during those two seconds.
		Invoke("showWinBeforePanelImage",2);

		if(PlayerPrefs.GetInt (PP.LevelToLoadPrefs) == PlayerPrefs.GetInt (PP.UnlockedLevelPrefs))
		{
			PlayerPrefs.SetInt(PP.UnlockedLevelPrefs , PlayerPrefs.GetInt(PP.UnlockedLevelPrefs) + 1);
		}

			// Marks the result as decided for every level except 1. showLoseBeforePanelImage
			// checks this flag.
			if (LoadedLevel != 1)

			{	
				if(!gameWinlose)
				{
				gameWinlose=true;
				}
			}         
		
	}


	/// <summary>
	/// The reward is 100 cash per kill plus 50 per headshot. Example: 7 kills and 2 headshots give
	/// 700 + 100 = 800.
	/// </summary>
	void showWinBeforePanelImage()
	{
		Debug.Log(LevelHandler.killcount);
		Debug.Log(LevelHandler.killcount*100);
		Debug.Log(headshotnumber);
		Debug.Log(headshotnumber*50);
		Totalkill.text = LevelHandler.killcount.ToString();
		totalkillcash.text=(LevelHandler.killcount * 100).ToString();
		headshot.text = headshotnumber.ToString();
		headshotcash.text = (headshotnumber* 50 ).ToString();
		// The reward is added to the saved cash total on every call, so calling this twice pays
		// twice.
		PlayerPrefs.SetInt(PP.CashPrefs, PlayerPrefs.GetInt(PP.CashPrefs)+LevelHandler.killcount * 100 + headshotnumber * 50);
		totalcash.text = (LevelHandler.killcount * 100 + headshotnumber * 50).ToString();
		winPanel.SetActive(true);
            Time.timeScale = 0;
	}

	private void savingPrefs()
	{

		int savingZombieCount  =   GameObject.FindGameObjectWithTag("MC").gameObject.GetComponent<Level2>().totalZombiesToSpawn;


	}

	/// <summary>
	/// Schedules the lose panel two seconds ahead, again in scaled time, then requests an
	/// interstitial ad.
	/// </summary>
	public void ShowGameLoseDialogue()
	{
		Invoke ("showLoseBeforePanelImage",2);

		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); 
		AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"); 
		currentActivity.Call("showInterstialAD");
		 
	}


	/// <summary>
	/// Only the first lose call opens the panel until reviveFunction clears gameWinlose. Time is
	/// frozen either way.
	/// </summary>
	void showLoseBeforePanelImage()
	{
		if (!gameWinlose)
				{
				gameWinlose=true;
					losePanel.SetActive (true);
				}
		Time.timeScale = 0;
	}

	/// <summary>
	/// Dispatches on the clicked Button's GameObject name, so renaming a button in the scene breaks
	/// its case. Names that match no case do nothing.
	/// </summary>
	public void gamePlayButtonClick(Button B)
	{
		switch(B.name) 
		{
			case "torch":
				// Toggles the head torch Light on or off.
				if (headTorchLight.GetComponent<Light> ().enabled == true) {
					headTorchLight.GetComponent<Light> ().enabled = false;
				} else {
					headTorchLight.GetComponent<Light> ().enabled = true;
				}
				break;

			// Advances the saved level, wrapping from 15 or higher back to 1, then reloads the
			// active scene so the next Start reads the new level. Example: 9 becomes 10, and 15
			// becomes 1.
			case "cnext":
				Time.timeScale=1;
				if (PlayerPrefs.GetInt (PP.LevelToLoadPrefs) >= 15) {
					PlayerPrefs.SetInt (PP.LevelToLoadPrefs, 1);
				} else {
					PlayerPrefs.SetInt (PP.LevelToLoadPrefs, PlayerPrefs.GetInt (PP.LevelToLoadPrefs) + 1);
				}

				StartCoroutine (LevelCoroutine (SceneManager.GetActiveScene ().name));
				loadingScreen.SetActive (true);
				break;
			
			case "loserevive":


				// Asks the activity for a rewarded video. The revive itself happens in
				// reviveFunction.
				playUnityRewardedVideo();
				

				break;

			// Reloads the current scene without changing the saved level.
			case "fnext":
				Time.timeScale = 1f;
				StartCoroutine(LevelCoroutine(SceneManager.GetActiveScene().name));
				loadingScreen.SetActive (true);
				break;

			case "pause":
				// Pausing mutes all audio through the global AudioListener volume and freezes
				// time. The resume case restores both.
				AudioListener.volume=0;
				pausePanel.SetActive (true);
				Time.timeScale = 0;
				
				AndroidJavaClass unityPlayers = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); 
 		AndroidJavaObject currentActivitys = unityPlayers.GetStatic<AndroidJavaObject>("currentActivity"); 
				currentActivitys.Call("showInterstialAD");
				break;

			case "resume":
				Time.timeScale = 1f;
				
				AudioListener.volume=1;
				pausePanel.SetActive (false);
				Time.timeScale = 1f;
				break;

			case "mainmenu":
				// Time.timeScale is global and carries into the next scene, so it is reset before
				// loading the scene named mainmenu.
				Time.timeScale=1;
				StartCoroutine(LevelCoroutine("mainmenu"));
				loadingScreen.SetActive (true);break;

			 case "replay":
				AudioListener.volume=1;
				StartCoroutine(LevelCoroutine(SceneManager.GetActiveScene().name));
				loadingScreen.SetActive (true);
			
				AndroidJavaClass unityPlayerr = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); 
				AndroidJavaObject currentActivityr = unityPlayerr.GetStatic<AndroidJavaObject>("currentActivity"); 
				currentActivityr.Call("showInterstialAD");
				
				break;
				
		}
	}

	/// <summary>
	/// Sends reviveFullHealth to the player's FPSPlayer component, hides the lose panel and clears
	/// gameWinlose, so a later death can show the panel again.
	/// </summary>
	public void reviveFunction()
	{
		playerGameobject.GetComponent<FPSPlayer>().SendMessage("reviveFullHealth");
		losePanel.SetActive (false);
		gameWinlose = false;
		Time.timeScale = 1f;
	}


	/// <summary>
	/// Starts an async scene load and yields one frame at a time until it finishes. Because
	/// allowSceneActivation is true, the scene switches as soon as it has loaded.
	/// </summary>
	IEnumerator LevelCoroutine(string str)
	{
       
		async = SceneManager.LoadSceneAsync (str);
		async.allowSceneActivation = true;

		float perc = 0.01f;

		while (!async.isDone) {
			yield return null;
		
			perc = Mathf.Lerp (perc, 1f, 0.015f);
			
			
		
		}

	}
	
	/// <summary>
	/// Passes this GameObject's name to the Java showRewardedVideo method.
	/// </summary>
	public void playUnityRewardedVideo()
     {
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); 
		AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"); 
		currentActivity.Call("showRewardedVideo", gameObject.name);
	}

	/// <summary>
	/// Shows NoVideoText with a fixed message. Nothing in this class calls it.
	/// </summary>
	public void noadsavailable()
	{

		NoVideoText.SetActive (true);
		NoVideoText.GetComponent<Text>().text = "Video Not Available";
	}

	
	
	/// <summary>
	/// Opens the second pause panel and requests an ad without changing Time.timeScale.
	/// </summary>
	public void Pause1()
	{
		
		pausePanel1.SetActive (true);
		
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); 
		AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"); 
		currentActivity.Call("showInterstialAD");
		
		
	}
	
	public void Resume1()
	{
		
		pausePanel1.SetActive (false);
	}


public GameObject playerGameobject;

	public GameObject NoVideoText;
	private   AsyncOperation async;

	/// <summary>
	/// Static copy of the saved level number, set by SpawningLevel.
	/// </summary>
	public static int LoadedLevel;

	/// <summary>
	/// True once a win or loss has been decided. Cleared again by reviveFunction.
	/// </summary>
	public bool gameWinlose;

	public GameObject[] levels;
	
	
	
	public GameObject loadingScreen;
	public GameObject winPanel;
	public GameObject winBeforePanelImage;
	public GameObject losePanel;
	public GameObject loseBeforePanelImage;
	public GameObject pausePanel;
	public GameObject pausePanel1;
	public GameObject tutorialPanel;
	public GameObject autoshoot;
	public GameObject manualshoot;
	public GameObject firebutton;
	public GameObject headTorchLight;
	public GameObject message;
	public InputControl inputCont;
	public static int bulletremaining;
	public Text leftbullet;
	
		public Text Totalkill;
		public Text totalkillcash;
		public Text headshot;
		public Text headshotcash;
		public Text totalcash;
		public static int headshotnumber;
		static Dictionary<string,int> lb;
}
