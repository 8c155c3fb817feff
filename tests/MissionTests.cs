/*
 * Plays missions through a text-driven game host and checks their behaviour from the printed
 * output, the saved PlayerPrefs and the scene objects. Each test starts from a fresh main menu,
 * then either checks the menu scene directly or loads a mission with GameplayTests.Play. Inside a
 * test, steps are scripted host commands: wait, aim, shoot, send, click. Each step's returned text
 * is matched as "Object/Child: value" lines. Later asserts depend on the game time that earlier
 * waits have used up.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MissionTests
{
    /// <summary>
    /// Runs before every test, so no test depends on state left by another.
    /// </summary>
    public MissionTests()
    {
        Host.Start("mainmenu");
    }

    /// <summary>
    /// Queries the scene on each call, so kills and new spawns show up right away.
    /// </summary>
    static GameObject[] Zombies()
    {
        return Engine.Objects().Where(g => g.name.StartsWith("Zombie")).ToArray();
    }

    static float Height(string name)
    {
        return GameObject.Find(name).transform.position.y;
    }

    [Fact]
    public void ObjectivesFollowOneAnotherAndTheLastWins()
    {
        // The first objective appears as soon as the mission loads, and the weapon unlock is still
        // unset.
        Assert.Contains("Objective1: Find the gun\n", GameplayTests.Play(1));
        Assert.Equal(0, PlayerPrefs.GetInt("UnlockWeaponNo2"));
        string next = Host.Run("send MC UpdateObjective");
        Assert.Contains("Objective2: Cross the river\n", next);
        Assert.DoesNotContain("Objective1", next);
        Assert.Contains("Message/Text: Objective done. Go on.", Host.Run("wait 2"));
        // Two more advances complete the last objective, which both unlocks the weapon and opens
        // the win panel.
        Host.Run("send MC UpdateObjective");
        Host.Run("send MC UpdateObjective");
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockWeaponNo2"));
        Assert.Contains("WinPanel/kills: 0", Host.Run("wait 2"));
        // The mission is replayed so that failure can be checked from a fresh start.
        GameplayTests.Play(1);
        Host.Run("send MC levelFailed");
        Assert.Contains("LosePanel/Text: You died", Host.Run("wait 2"));
    }

    [Fact]
    public void ZombieMissionsSpawnCountAndWin()
    {
        GameplayTests.Play(14);
        Assert.Null(GameObject.Find("Timer"));
        Host.Run("wait 4");
        // GetComponentsInChildren includes the parent's own Transform, so Skip(1) keeps only the
        // points.
        GameObject[] spawnPoints = GameObject.Find("SpawnPoints").GetComponentsInChildren<Transform>().Skip(1).Select(t => t.gameObject).ToArray();
        // The order is compared, so each spawn point must get one zombie, in the same order.
        Assert.Equal(spawnPoints.Select(p => p.transform.position), Zombies().Select(z => z.transform.position));
        Assert.All(Zombies(), z => Assert.Contains(z.name, new[] { "Zombie1(Clone)", "Zombie2(Clone)" }));
        Assert.All(Zombies(), z => Assert.Equal(150, z.GetComponent<CharacterDamage>().hitPoints));
        // Before each of the six kills, the test waits for a zombie to exist and checks there is
        // still no win panel. This proves the win comes only after the sixth kill.
        for (int killed = 0; killed < 6; killed++)
        {
            while (Zombies().Length == 0)
            {
                Host.Run("wait 0.5");
            }
            Assert.DoesNotContain("WinPanel", Host.Run("wait 2"));
            Zombies()[0].GetComponent<CharacterDamage>().ApplyDamage(150, false);
        }
        Assert.Contains("WinPanel/kills: 6", Host.Run("wait 2.1"));

        GameplayTests.Play(12);
        Host.Run("aim dino2");
        Host.Run("shoot head");
        // One second after the kill, the countdown reads 4.
        Assert.Contains("CF2-Canvas/Timer/Text: 4\n", Host.Run("wait 1"));
        Assert.Contains("WinPanel/cash: 150", Host.Run("wait 6"));
        Assert.Equal(150, PlayerPrefs.GetInt(PP.CashPrefs));
        // Leaving the win panel must restore normal time and must not pay the reward a second
        // time.
        Assert.Contains("time scale 1", Host.Run("click cnext"));
        Assert.Equal(150, PlayerPrefs.GetInt(PP.CashPrefs));
    }

    [Fact]
    public void BossBarFollowsTheBossHitPoints()
    {
        GameplayTests.Play(15);
        Host.Run("aim Boss");
        // A body shot leaves 0.875 of the bar, and the head shot then drops it to 0.625.
        Assert.Contains("BossBar: image RGBA(1.000, 1.000, 1.000, 1.000), fill 0.875\n", Host.Run("shoot"));
        Assert.Contains("fill 0.625\n", Host.Run("shoot head"));
    }

    [Fact]
    public void BriefingTypesItsMessageLetterByLetter()
    {
        GameplayTests.Play(12);
        const string message = "Survive until the time runs out.";
        string typed = GameObject.Find("Message").GetComponent<brefingText>().messageText.text;
        Host.Run("wait 0.2");
        string more = GameObject.Find("Message").GetComponent<brefingText>().messageText.text;
        Assert.StartsWith(more, message);
        // About 0.2 s adds three or four characters.
        Assert.InRange(more.Length, typed.Length + 3, typed.Length + 4);
        Assert.Contains("Message/Text: " + message + "\n", Host.Run("wait 2"));
    }

    [Fact]
    public void EffectsMoveHideAndCount()
    {
        // This runs on the main menu, before any mission is loaded.
        Assert.Contains("Map: at (0.00, 0.00, 0.00), turned", Host.Run("wait 0.1"));
        GameplayTests.Play(1);
        Assert.NotEqual(new Vector3(0, 0.5f, 0), GameObject.Find("Camera").transform.localPosition);
        float low = 3;
        float high = 3;
        for (int i = 0; i < 20; i++)
        {
            Host.Run("wait 0.1");
            // Lerp with t of 1 or 0 acts as a conditional min. For example, low 3 and height 2.5
            // give 2.5, and a later height of 3.2 leaves it at 2.5.
            low = Mathf.Lerp(low, Height("Arrow"), Height("Arrow") < low ? 1 : 0);
            high = Mathf.Lerp(high, Height("Arrow"), Height("Arrow") > high ? 1 : 0);
        }
        Assert.InRange(low, 1, 1.7f);
        Assert.InRange(high, 3.3f, 4);
        Assert.Equal(new Vector3(0, 0.5f, 0), GameObject.Find("Camera").transform.localPosition);
        Assert.DoesNotContain("HeadShot", Host.Run("wait 0.1"));
        Assert.DoesNotContain("LevelText", Host.Run("wait 3"));
        Host.Run("aim dino1");
        Host.Run("shoot head");
        // At 2.04 s the kill counter is still counting. By 0.2 s later it has stopped exactly at
        // 10.
        string counting = Host.Run("wait 2.04");
        Assert.Contains("WinPanel/zombieKilled: ", counting);
        Assert.DoesNotContain("WinPanel/zombieKilled: 10", counting);
        string counted = Host.Run("wait 0.2");
        Assert.Contains("WinPanel/zombieKilled: 10\n", counted);
        Assert.Contains("Sound: zombieKilled", counted);
        Assert.Contains("Error: SendMessage assigningText has no receiver!", counted);
        textCountingScript byFives = new GameObject("cash").AddComponent<textCountingScript>();
        byFives.gameObject.AddComponent<UnityEngine.UI.Text>();
        byFives.gameObject.AddComponent<AudioSource>();
        byFives.NumberToReach = 12;
        Host.Run("wait 0.1");
        // The counter must land exactly on 12 and not overshoot it.
        Assert.Equal("12", byFives.GetComponent<UnityEngine.UI.Text>().text);
    }

    [Fact]
    public void PathsAreFollowedAndLoopWhenSet()
    {
        Assert.Equal(GameObject.Find("BannerPath").transform.Find("point1").position, GameObject.Find("banner").transform.position);
        Host.Run("wait 5");
        Assert.InRange(Vector3.Distance(new Vector3(100, 50, 0), GameObject.Find("banner").transform.position), 0, 1);
        GameplayTests.Play(2);
        Transform path = GameObject.Find("CarPath").transform;
        Transform[] points = path.gameObject.GetComponentsInChildren<Transform>().Skip(1).ToArray();
        int next = 1;
        for (int i = 0; i < 120 && next < 4; i++)
        {
            Assert.True(Vector3.Distance(GameObject.Find("Car").transform.position, path.position) > 1);
            Host.Run("wait 0.1");
            // next % 3 visits points 1, 2 and then 0. Reaching next = 4 means the car came back to
            // the first point, so the path looped. The loop gives up after 120 steps of 0.1 s.
            next += Vector3.Distance(GameObject.Find("Car").transform.position, points[next % 3].position) < 1 ? 1 : 0;
        }
        Assert.Equal(4, next);
    }
}
