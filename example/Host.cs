// The example: it plays the engine's part for the game's scripts and no more. It builds the scenes
// that the scripts load (Scenes.cs), runs the frames, takes typed commands (the player's input, the
// kit's weapon and scene events) and prints the screen after each.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    /// <summary>Where each object was at the last screen of this scene: what moved or was instantiated since is printed.</summary>
    static Dictionary<GameObject, (Vector3, Quaternion)> places;

    /// <summary>
    /// Reads commands until quit is set or input ends; a bad name or number prints its message and
    /// the loop goes on, while other exceptions end the program.
    /// </summary>
    public static void Main()
    {
        Console.Write(Start("splash"));
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            try
            {
                Console.Write(Run(line));
            }
            catch (Exception e) when (e is ArgumentException || e is FormatException)
            {
                Console.WriteLine(e.Message);
            }
        }
    }

    /// <summary>Starts the game from fresh prefs at the named scene.</summary>
    public static string Start(string scene)
    {
        Scenes.Register();
        // Resets prefs, time scale, volume and quit so every start begins alike.
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        AudioListener.volume = 1;
        Engine.quit = false;
        return Load(scene);
    }

    /// <summary>
    /// LoadScene only queues the name; Step swaps it in at the frame's end, and the capture's frame
    /// then runs the new scene's Start and Update before its screen.
    /// </summary>
    public static string Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Step();
        return Capture(() => { }, 1);
    }

    public static string Run(string line)
    {
        // Runs of spaces are dropped and the rest is rejoined with single spaces, so "click  Play
        // Game" names "Play Game"; an empty line gives the usage text.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string argument = string.Join(" ", words.Skip(1));
        switch (words.FirstOrDefault())
        {
            case "click":
                return Capture(() => Button(argument).onClick.Invoke(), 1);
            case "wait":
                // Seconds become 0.02 s frames: "wait 1" runs 50; zero or less runs none but still
                // prints the screen.
                return Capture(() => { }, (int)Math.Round(float.Parse(argument) / Engine.frameTime));
            case "aim":
                return Capture(() => Camera().LookAt(Object(argument).transform.position), 1);
            case "shoot":
                // Any argument but head, or none, is a body shot.
                return Capture(() => Shoot(argument == "head"), 1);
            case "hurt":
                return Capture(() => Object("FPS Player").GetComponent<FPSPlayer>().ApplyDamage(float.Parse(argument)), 1);
            case "weapon":
                return Capture(() => PlayerWeapons.currentSelectedWeapon = int.Parse(argument), 1);
            case "enter":
                // Moves the player onto the object so the next fixed step can find their colliders
                // overlapping.
                return Capture(() => Object("FPS Player").transform.position = Object(argument).transform.position, 1);
            case "send":
                // Words between the command and the last one name the object, and the last word is
                // the method: "send Game Controller Pause" calls Pause on "Game Controller".
                return Capture(() => Object(string.Join(" ", words.Skip(1).SkipLast(1))).SendMessage(words.Last()), 1);
        }
        return "commands: click NAME, wait SECONDS, aim NAME, shoot, shoot head, hurt N, weapon N, enter NAME, send OBJECT METHOD\n";
    }

    /// <summary>Does the action, runs the frames and gives what was printed, with the screen.</summary>
    static string Capture(Action action, int frames)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        // Redirected so logs from the action and the frames come out in order with the screens.
        Console.SetOut(output);
        try
        {
            action();
            // A requested load prints the old scene before the frames swap it out.
            if (Engine.pendingScene != null)
            {
                output.Write(Screen());
            }
            bool swapped = false;
            for (int i = 0; i < frames && !Engine.quit; i++)
            {
                swapped = Step();
            }
            // Only the last frame's result counts: if that frame swapped scenes, one more frame
            // runs the new scene's Start and Update before its screen.
            if (swapped)
            {
                Step();
            }
            if (!Engine.quit)
            {
                output.Write(Screen());
            }
        }
        finally
        {
            // Restored even when the action throws, so Main prints the error on the real console
            // and the captured text is dropped.
            Console.SetOut(console);
        }
        return output.ToString();
    }

    /// <summary>Runs a frame; a new scene's places are taken at its first screen.</summary>
    static bool Step()
    {
        bool swapped = Engine.Frame();
        if (swapped)
        {
            // This way the next screen only records the new scene's objects instead of listing
            // them all as moved.
            places = null;
        }
        return swapped;
    }

    static GameObject Object(string name)
    {
        // Searches active objects only; Main catches the ArgumentException.
        return GameObject.Find(name) ?? throw new ArgumentException("No object " + name);
    }

    static Button Button(string name)
    {
        // Takes the first enabled Button of that name on an active object, in hierarchy order.
        return Engine.Objects().Select(g => g.GetComponent<Button>()).FirstOrDefault(b => b != null && b.enabled && b.name == name)
            ?? throw new ArgumentException("No button " + name);
    }

    static Transform Camera()
    {
        return Object("FPS Player").transform.Find("Camera");
    }

    /// <summary>The kit's weapon: a ray from the camera; a hit enemy takes 50, a head shot 100.</summary>
    internal static void Shoot(bool head)
    {
        // With no bullets left nothing happens and none is spent.
        if (GameController.bulletremaining <= 0)
        {
            return;
        }
        GameController.bulletremaining--;
        Transform camera = Camera();
        // The nearest collider within 100 units stops the ray, so an object without
        // CharacterDamage shields an enemy behind it.
        if (Physics.Raycast(camera.position, camera.TransformDirection(Vector3.forward), out RaycastHit hit, 100) && hit.collider.GetComponent<CharacterDamage>() != null)
        {
            hit.collider.GetComponent<CharacterDamage>().ApplyDamage(head ? 100 : 50, head);
        }
    }

    public static string Screen()
    {
        StringBuilder screen = new StringBuilder("== " + SceneManager.GetActiveScene().name + ", time scale " + Time.timeScale + ", volume " + AudioListener.volume
            + (WeaponBehavior.autoFire ? ", autoFire" : "") + "\n");
        List<string> buttons = new List<string>();
        // Places is null after a start or a scene swap, so this screen only records positions.
        bool placesKnown = places != null;
        places = places ?? new Dictionary<GameObject, (Vector3, Quaternion)>();
        foreach (GameObject gameObject in Engine.Objects())
        {
            string path = Path(gameObject.transform);
            (Vector3, Quaternion) place = (gameObject.transform.position, gameObject.transform.rotation);
            bool seen = places.TryGetValue(gameObject, out (Vector3, Quaternion) last);
            // Known objects are printed when moved or turned; unknown ones only when their name
            // ends in (Clone), so instantiated objects show and others are just recorded.
            if (placesKnown && (seen ? !last.Equals(place) : gameObject.name.EndsWith("(Clone)")))
            {
                screen.Append(path + ": at " + place.Item1 + (seen && !last.Item2.Equals(place.Item2) ? ", turned" : "") + "\n");
            }
            places[gameObject] = place;
            Text text = gameObject.GetComponent<Text>();
            Image image = gameObject.GetComponent<Image>();
            if (gameObject.GetComponent<Button>() != null && gameObject.GetComponent<Button>().enabled)
            {
                buttons.Add(gameObject.name);
            }
            // Empty texts are skipped, and line breaks become spaces to keep one line per entry.
            if (text != null && text.enabled && text.text != "")
            {
                screen.Append(path + ": " + text.text.Replace("\n", " ") + "\n");
            }
            if (image != null && image.enabled)
            {
                screen.Append(path + ": image " + image.color + ", fill " + image.fillAmount + "\n");
            }
            if (gameObject.GetComponent<Light>() != null)
            {
                screen.Append(path + ": light " + (gameObject.GetComponent<Light>().enabled ? "on" : "off") + "\n");
            }
            if (gameObject.GetComponent<AudioSource>() != null && gameObject.GetComponent<AudioSource>().mute)
            {
                screen.Append(path + ": muted\n");
            }
            if (gameObject.GetComponent<FPSPlayer>() != null)
            {
                screen.Append(path + ": health " + gameObject.GetComponent<FPSPlayer>().hitPoints + "\n");
            }
        }
        return screen.Append("buttons: " + string.Join(" ", buttons) + "\n").ToString();
    }

    static string Path(Transform transform)
    {
        return transform.parent == null ? transform.name : Path(transform.parent) + "/" + transform.name;
    }
}
