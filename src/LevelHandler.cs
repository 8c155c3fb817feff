/*
 * Sets up the level number stored in PlayerPrefs: it spawns that level's prefab, moves the player
 * to the spawned PlayerPOS object, shows the intro text and picks a kill target. Each levelclear
 * call adds to the static killcount. When the count reaches the target, the GC-tagged
 * GameController shows the win dialogue. Start must run before levelclear, since Start resets the
 * count and sets the target.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelHandler : MonoBehaviour
{
    public GameObject[] Levels;
    public GameObject Playerobj;
    public GameObject Playerpos;
    public GameObject playerhai;
    /// <summary>
    /// Static, so it is shared by all instances and outlives the scene; Start zeroes it.
    /// </summary>
    public static int killcount;
    private int killlevel;
    public GameObject car;
    public GameObject carpickpoint;
    public GameObject cardroppoint;
    public string[] levelText;
    public Text levelStartText;

    void Awake()
    {



    }
    // Start is called before the first frame update
    void Start()
    {
        killcount = 0;

        Debug.Log(PlayerPrefs.GetInt(PP.LevelToLoadPrefs));
        // Stored level numbers start at 1, so level 1 uses Levels[0].
        Instantiate(Levels[PlayerPrefs.GetInt(PP.LevelToLoadPrefs) - 1]);
        // Looked up by name after the prefab is spawned, so the level prefab must contain a
        // PlayerPOS object.
        Playerpos = GameObject.Find("PlayerPOS");
        Playerobj.transform.position = Playerpos.transform.position;
        string[] LevelText = {
        "这个丛林以濒临灭绝的恐龙和其他动物而闻名。\n找到安全的方向，从动物攻击中生存\n提示：为了安全，先找把枪。",
        "看来你是这片丛林中唯一的人类，\n找到通往城市的路，\n从恐龙的袭击中幸存下来。",
        "你是个伟大的士兵，\n一定要从恐龙的攻击中幸存下来。",
        "看来你是这片丛林中唯一的人类，\n找到通往城市的路，\n从恐龙的袭击中幸存下来。",
        "你是个伟大的士兵，\n一定要从恐龙的攻击中幸存下来。",
        "这个丛林以濒临灭绝的恐龙和其他动物而闻名。\n找到安全的方向，从动物攻击中生存\n提示：为了安全，先找把枪。",
        "你是个伟大的士兵，\n一定要从恐龙的攻击中幸存下来。",
        "这个丛林以濒临灭绝的恐龙和其他动物而闻名。\n找到安全的方向，从动物攻击中\n生存提示：为了安全，先找把枪。",
        "看来你是这片丛林中唯一的人类，\n找到通往城市的路，\n从恐龙的袭击中幸存下来。",
        "你是个伟大的士兵，\n一定要从恐龙的攻击中幸存下来。",
        "看来你是这片丛林中唯一的人类，\n找到通往城市的路，\n从恐龙的袭击中幸存下来。",
        "你是个伟大的士兵，\n一定要从恐龙的攻击中幸存下来。",
        "看来你是这片丛林中唯一的人类，\n找到通往城市的路，\n从恐龙的袭击中幸存下来。",
        "你是个伟大的士兵，\n一定要从恐龙的攻击中幸存下来。",
        "即将通关"
        };

        // Uses the same 1-based lookup, so level 15 shows the last entry.
        levelStartText.text = LevelText[PlayerPrefs.GetInt(PP.LevelToLoadPrefs) - 1];
        levelStartText.fontSize = 80;
        levelStartText.verticalOverflow = VerticalWrapMode.Overflow;

        level();







        // Calls the Java method showInterstialAD on the current Android activity.
        AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
        activity.Call("showInterstialAD");
    }

    private void level()
    {

        // A level outside 1 to 15 leaves killlevel at its default of 0.
        switch (PlayerPrefs.GetInt(PP.LevelToLoadPrefs))
        {
            case 1: killlevel = 1;
                break;
            case 2: killlevel = 1;
                break;
            case 3: killlevel = 2;
                break;
            case 4: killlevel = 4;
                break;
            case 5: killlevel = 4;
                break;
            case 6: killlevel = 6;
                break;
            case 7: killlevel = 6;
                break;
            case 8: killlevel = 7;
                break;
            case 9: killlevel = 7;
                break;
            case 10: killlevel = 7;
                break;
            case 11: killlevel = 11;
                break;
            case 12: killlevel = 10;
                break;
            case 13: killlevel = 6;
                break;
            case 14: killlevel = 12;
                break;
            case 15: killlevel = 7;
                break;
        }
    }
    public void levelclear()
    {
        killcount++;
        // Because this tests equality, the dialogue fires once: with level 4's target of 4, the
        // fourth call shows it and later calls do not.
        if (killcount == killlevel)
        {
            Debug.Log(killcount);
            GameObject.FindWithTag("GC").GetComponent<GameController>().ShowGameWinDialogue();
        }

    }

    // Update is called once per frame
    void Update()
    {

    }
}
