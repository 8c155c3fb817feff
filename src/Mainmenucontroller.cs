/*
 * Drives the main menu scene: button handlers switch which panels are active, a store lets the
 * player view, buy and equip guns, and level buttons start a scene load. Persistent state lives in
 * PlayerPrefs under keys from PP (cash, sound and music flags, unlocked and chosen level), plus
 * per-gun keys made of "UnlockWeaponNo" and a 0-based index. The gun picked in the store is held
 * in static fields. Start sets defaults, unlocks level buttons, syncs labels and toggles, and
 * calls into the Android activity. A store click must set selectedGun before buyButtonClick or the
 * gunequip case uses it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;





public class mainmenucontroller : MonoBehaviour
{
    AsyncOperation async;

    public GameObject menuPanel;
    public GameObject mainMenuPanel;
    public GameObject settingsPanel;
    public GameObject storePanel;
    public GameObject storeGameObjects;
    public GameObject levelSeletionPanel;
    public GameObject exitPanel;
    public GameObject buttonClickGameObject;
    public GameObject enviornmentHospitalGameObject;
    public GameObject loadingScreen;
    public GameObject loadingScreen2;
    /// <summary>
    /// Parallel arrays indexed by gun number minus one: a store button named "3" shows guns[2] and
    /// gunsproperties[2] and charges gunPrices[2].
    /// </summary>
    public GameObject[] guns;
    public GameObject[] gunsproperties;
    public int[] gunPrices;

    public GameObject soundOn;
    public GameObject soundOff;
    public GameObject musicOn;
    public GameObject musicOff;

    public GameObject lockGameObject;
    public GameObject buyButtonGameObject;
    public GameObject equippButtonGameObject;
    public Text cashText;
    public GameObject notEnoughCashText;

    /// <summary>
    /// 1-based number of the gun last clicked in the store. It is static, so it keeps its value
    /// across scene loads within the session.
    /// </summary>
    public static int selectedGun = 1;
    /// <summary>
    /// Gun committed by the gunequip case; also static and 1-based, starting at gun 1.
    /// </summary>
    public static int finalSelectedGun = 1;

    public GameObject levelsGameObject;
    /// <summary>
    /// Public, but levelsUnlockingSystem replaces it with every Button under levelsGameObject in
    /// hierarchy order, so the inspector value is overwritten in Start.
    /// </summary>
    public Button[] levelsButtons;
    public Text priceText;

    public GameObject doctorLevel;
    public GameObject doctorStore;

    public void ShowRewardedAd()
    {
        Debug.Log("fsdfds");



    }

    /// <summary>
    /// Adds 50 to the stored cash and refreshes the label, e.g. 120 becomes 170.
    /// </summary>
    void onRewardedVideoCompleted()
    {
        PlayerPrefs.SetInt(PP.CashPrefs, PlayerPrefs.GetInt(PP.CashPrefs) + 50);
        updatingCash();
    }
    void Start()
    {
        Invoke("Loadads", 1f);
        // timeScale is global and survives scene changes, so it is reset to 1 here in case a
        // previous scene left it paused or slowed.
        Time.timeScale = 1;
        // Gun 1 (key index 0) is always marked owned, so the store shows it as Purchased.
        PlayerPrefs.SetInt("UnlockWeaponNo0", 1);


        cashText.text = PlayerPrefs.GetInt(PP.CashPrefs).ToString();
        AudioListener.volume = 1;


        levelsUnlockingSystem();
        updatingCash();
        musicInitialize();

        // Refreshes the cash label every two seconds after a two-second delay, so cash changed
        // outside these handlers still shows up.
        InvokeRepeating("updatingCash", 2.0f, 2.0f);

        GameObject rateus;
        // Hides the rateus, more and Button objects under the main menu; each lookup goes through
        // the object named Canvas.
        rateus = GameObject.Find("Canvas").transform.Find("mainmenu/rateus").gameObject;
        if (rateus != null)
        {
            rateus.SetActive(false);
        }
        
        GameObject more;
        more = GameObject.Find("Canvas").transform.Find("mainmenu/more").gameObject;
        if (more != null)
        {
            more.SetActive(false);
        }
        GameObject play2;
        play2 = GameObject.Find("Canvas").transform.Find("mainmenu/Button").gameObject;
        if (play2 != null)
        {
            play2.SetActive(false);
        }




        // Overwrites the text of the two settings labels and the loading label with fixed strings.
        GameObject music;
        music = GameObject.Find("Canvas").transform.Find("settings/Dialogue/Text").gameObject;
        if (music != null)
        {
            music.GetComponent<Text>().text = "背景音乐";
        }
        GameObject sound;
        sound = GameObject.Find("Canvas").transform.Find("settings/Dialogue/Text (1)").gameObject;
        if (sound != null)
        {
            sound.GetComponent<Text>().text = "音效";
        }
        GameObject Loading;
        Loading = GameObject.Find("Canvas").transform.Find("Loading/Text").gameObject;
        if (Loading != null)
        {
            Loading.GetComponent<Text>().text = "正在加载...";
        }


        // Reaches the current Android activity through Unity's player class and calls its
        // showInterstialAD method. The play and exityes cases and playUnityRewardedVideo use the
        // same pattern, which needs an Android build.
        AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
        activity.Call("showInterstialAD");
    }

    void playbuttonClickSound()
    {
    

        
            // A sound pref of 0 means sound is on, and the click plays only then.
            if (PlayerPrefs.GetInt(PP.soundPrefs) == 0)
            {
                buttonClickGameObject.GetComponent<AudioSource>().Play();
            }
        
    }

    void updatingCash()
    {

        cashText.text = PlayerPrefs.GetInt(PP.CashPrefs).ToString();
    }

    void musicInitialize()
    {


        // Shows the toggle that matches each stored flag: 0 shows the On object, and any other
        // value shows the Off object.
        if (PlayerPrefs.GetInt(PP.soundPrefs) == 0)
        {
            soundOn.SetActive(true);
            soundOff.SetActive(false);
        }
        else
        {
            soundOn.SetActive(false);
            soundOff.SetActive(true);
        }


        if (PlayerPrefs.GetInt(PP.musicPrefs) == 0)
        {
            musicOn.SetActive(true);
            musicOff.SetActive(false);
        }
		else
        {
            musicOn.SetActive(false);
            musicOff.SetActive(true);
        }

    }
    void Update()
    {
    }

    void levelsUnlockingSystem()
    {
        // GetInt returns 0 for a missing key, so a first run starts with level 1 unlocked.
        if (PlayerPrefs.GetInt(PP.UnlockedLevelPrefs) == 0)
        {
            PlayerPrefs.SetInt(PP.UnlockedLevelPrefs, 1);
        }

        levelsButtons = levelsGameObject.gameObject.GetComponentsInChildren<Button>();

        // Enables and labels the first N buttons for N unlocked levels. For example, N = 3 gives
        // buttons 0 to 2 the texts 1, 2 and 3 with their locks hidden, and the rest keep their
        // scene state. Needs at least N buttons under levelsGameObject, each with children named
        // Text and Lock.
        for (int i = 0; i < PlayerPrefs.GetInt(PP.UnlockedLevelPrefs); i++)
        {
            levelsButtons[i].gameObject.GetComponent<Button>().enabled = true;
            levelsButtons[i].gameObject.transform.Find("Text").gameObject.SetActive(true);
            levelsButtons[i].gameObject.transform.Find("Lock").gameObject.SetActive(false);
            levelsButtons[i].gameObject.transform.Find("Text").gameObject.GetComponent<Text>().text = (i + 1).ToString();


        }
    }
    /// <summary>
    /// Leaves the store for level selection, hiding both the store UI and its 3D gun models.
    /// </summary>
    public void storenext()
    {
  levelSeletionPanel.SetActive(true);
                        storePanel.SetActive(false);
                        storeGameObjects.SetActive(false);
    }
    /// <summary>
    /// Dispatches on the clicked button's GameObject name, so renaming a button in the scene
    /// detaches it from its case.
    /// </summary>
    public void MainMenuButtonClick(Button B)
    {
        playbuttonClickSound();

        switch (B.name)
        {
            case "mplay":
                menuPanel.SetActive(false);
                mainMenuPanel.SetActive(true);
                break;

			case "exit":
                exitPanel.SetActive(true);
                break;

            case "exityes":
            AndroidJavaObject activity1 = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
            activity1.Call("back");
            break;

                case "exitno":
                exitPanel.SetActive(false);
                break;

            case "play":
                levelSeletionPanel.SetActive(true);
                mainMenuPanel.SetActive(false);
                AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
                activity.Call("showInterstialAD");
                break;

            case "store":
                storePanel.SetActive(true);
                mainMenuPanel.SetActive(false);
                storeGameObjects.SetActive(true);
                // The buy button stays hidden until a gun is clicked, because storeGunsButtonClick
                // decides whether it is needed.
                buyButtonGameObject.SetActive(false);


                break;

            case "settings":
                mainMenuPanel.SetActive(false);
                settingsPanel.SetActive(true);
                break;

            case "freecash":
                playUnityRewardedVideo();
                break;

            // The soundon button turns sound off: it stores 1 and shows the Off toggle, while
            // soundoff stores 0 and shows On. The music cases mirror this with the music key.
            case "soundon":
                PlayerPrefs.SetInt(PP.soundPrefs, 1);
                soundOn.SetActive(false);
                soundOff.SetActive(true);
                break;

            case "soundoff":
                PlayerPrefs.SetInt(PP.soundPrefs, 0);
                soundOn.SetActive(true);
                soundOff.SetActive(false);
                break;
            case "musicon":
                PlayerPrefs.SetInt(PP.musicPrefs, 1);
                musicOn.SetActive(false);
                musicOff.SetActive(true);
                break;

            case "musicoff":
                PlayerPrefs.SetInt(PP.musicPrefs, 0);
                musicOn.SetActive(true);
                musicOff.SetActive(false);
                break;

            case "settingsclose":
                mainMenuPanel.SetActive(true);
                settingsPanel.SetActive(false);
                break;

            case "levelback":
                mainMenuPanel.SetActive(true);
                levelSeletionPanel.SetActive(false);
                break;


            case "storeback":
                mainMenuPanel.SetActive(true);
                storePanel.SetActive(false);
                storeGameObjects.SetActive(false);
                break;



            case "gunequip":



                // Commits the gun last viewed in the store and reuses the message text object to
                // confirm it.
                finalSelectedGun = selectedGun;

                notEnoughCashText.SetActive(true);
                notEnoughCashText.GetComponent<Text>().text = "Weapon Equipped";

                break;

                case "rateus":
                break;

            case "more":
                break;


        }
    }

    /// <summary>
    /// The button's name must be an integer level number. It is saved as the level to load; level 1
    /// loads the Cutscene scene and any other level loads gameplay 1.
    /// </summary>
    public void levelsButtonClick(Button B)
    {
        playbuttonClickSound();

        PlayerPrefs.SetInt(PP.LevelToLoadPrefs, System.Convert.ToInt32(B.name));

        if (PlayerPrefs.GetInt(PP.LevelToLoadPrefs) == 1)
        {
            // StartCoroutine runs LevelCoroutine up to its yield at once, so LoadScene has already
            // been requested when the loading screen below is switched on.
            StartCoroutine(LevelCoroutine("Cutscene"));
        }
        else
        {
            StartCoroutine(LevelCoroutine("gameplay 1"));
        }
        // Levels 8, 15, 18, 19 and 20 use the second loading screen, and every other level uses
        // the first.
        if (PlayerPrefs.GetInt(PP.LevelToLoadPrefs) == 8)
        {
            loadingScreen2.SetActive(true);
        }
        else if (PlayerPrefs.GetInt(PP.LevelToLoadPrefs) == 15)
        {
            loadingScreen2.SetActive(true);
        }
        else if (PlayerPrefs.GetInt(PP.LevelToLoadPrefs) == 20 || PlayerPrefs.GetInt(PP.LevelToLoadPrefs) == 19 || PlayerPrefs.GetInt(PP.LevelToLoadPrefs) == 18)
        {
            loadingScreen2.SetActive(true);
        }
        else
        {
            loadingScreen.SetActive(true);
        }

    }

    /// <summary>
    /// Hides every gun model and property panel, so that the next store click shows exactly one of
    /// each.
    /// </summary>
    void settinggunsPropertiesandGunModel()
    {
        for (int z = 0; z < guns.Length; z++)
        {
            guns[z].SetActive(false);
        }
        for (int z = 0; z < gunsproperties.Length; z++)
        {
            gunsproperties[z].SetActive(false);
        }
    }
    public void storeGunsButtonClick(Button B)
    {
        Debug.Log(B.name);
        playbuttonClickSound();
        settinggunsPropertiesandGunModel();
        // Button names are 1-based gun numbers, so a name of 0 or one past the array lengths
        // indexes out of range.
        int buttonNumber = System.Convert.ToInt32(B.name);

        guns[buttonNumber - 1].SetActive(true);
        gunsproperties[buttonNumber - 1].SetActive(true);



        selectedGun = buttonNumber;
        // A locked gun shows the lock, the buy button and its price; an owned gun shows Purchased
        // and hides both.
        if (PlayerPrefs.GetInt("UnlockWeaponNo" + (buttonNumber - 1)) == 0)
        {
            lockGameObject.SetActive(true);
            buyButtonGameObject.SetActive(true);
            priceText.text = gunPrices[buttonNumber - 1].ToString();

        }
        else
        {

            

            priceText.text = "Purchased";
            buyButtonGameObject.SetActive(false);
            lockGameObject.SetActive(false);
        }
    }



    public void buyButtonClick()
    {

        playbuttonClickSound();
        // Relies on selectedGun from the last store click. For example, with cash 500 and price
        // 300, cash becomes 200 and the UnlockWeaponNo key for index selectedGun - 1 is set to 1.
        // With cash 250, nothing is deducted and the message reads Not Enough Cash.
        if (PlayerPrefs.GetInt(PP.CashPrefs) >= gunPrices[selectedGun - 1])
        {
            PlayerPrefs.SetInt(PP.CashPrefs, PlayerPrefs.GetInt(PP.CashPrefs) - (gunPrices[selectedGun - 1]));




            //do unlocking of the gun here
            int i = selectedGun - 1;
            PlayerPrefs.SetInt("UnlockWeaponNo" + i, 1);

            buyButtonGameObject.SetActive(false);

            lockGameObject.SetActive(false);

            notEnoughCashText.SetActive(true);

            notEnoughCashText.gameObject.GetComponent<Text>().text = "Successfully Purchased";
            priceText.text = "Purchased";


        }
        else
        {

            notEnoughCashText.SetActive(true);

            notEnoughCashText.gameObject.GetComponent<Text>().text = "Not Enough Cash";
        }
        // Refreshes the label at once instead of waiting for the repeating update.
        updatingCash();

    }



    public void playUnityRewardedVideo()
    {
        AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
        // Passes this GameObject's name with the request to the activity's showRewardedVideo
        // method.
        activity.Call("showRewardedVideo", gameObject.name);
    }

   
    /// <summary>
    /// Opens the privacy policy page through the platform's URL handler.
    /// </summary>
    public void pricacypolicty()
    {
        Application.OpenURL("https://docs.example/privacy-policy");
    }

    //Loading Level

    IEnumerator LevelCoroutine(string str)
    {
        // Calls the synchronous LoadScene before its single yield, so the load is requested in the
        // same frame as the click.
        SceneManager.LoadScene(str);
        yield return null;
    }

}
