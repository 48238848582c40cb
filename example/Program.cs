/*
 * Builds the fruit and juice prefabs, two sound clips and the builders of the start and game
 * scenes, then loads the start scene and drives it from standard input. Main shows one frame, then
 * hands each non-blank line to Run. Run sets the mouse or steps frames through Engine.Step, and
 * returns Screenshot's listing of active objects and clips played. Setup must run before any
 * LoadScene, because scenes are built from its builders and Resources.Load reads the assets it
 * adds; the tests call Setup and Run directly as well.
 */
using System;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part: builds in code the assets and scenes that the scripts look up (art and sound
/// are blank placeholders), reads mouse commands from standard input, runs frames and prints what
/// is on screen.
/// </summary>
public static class Host
{
    const string Help = "commands: down X, move X, up, wait SECONDS, click PATH";

    public static void Main(string[] args)
    {
        // With exactly two arguments they set the screen's width and height in pixels, which the
        // camera uses to map mouse x to world x; int.Parse throws on anything that is not a whole
        // number. Otherwise the defaults of 1451 by 1000 stay.
        if (args.Length == 2)
        {
            Screen.width = int.Parse(args[0]);
            Screen.height = int.Parse(args[1]);
        }
        Console.OutputEncoding = Encoding.UTF8;
        Setup();
        SceneManager.LoadScene("start");
        Console.WriteLine(Help);
        // One frame first, so each script's Start has run before the first listing.
        Engine.Step();
        Console.Write(Screenshot());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Blank lines are skipped, which keeps at least one word for Run's switch; the echoed
            // command comes before its screen, and the loop ends at end of input.
            if (line.Trim() != "") Console.Write("> " + line + "\n" + Run(line));
        }
    }

    /// <summary>Makes the prefabs, clips and scene builders.</summary>
    public static void Setup()
    {
        // IDs 1 to 11 each get a fruit prefab, but only 1 to 10 get a juice prefab. For example,
        // ID 3 is 0.54 across and ID 11 is 2.16.
        for (int id = 1; id <= 11; id++)
        {
            // The wall margin and the height limits in the scripts count ID 11 as 12.
            float size = 0.18f * (id == 11 ? 12 : id);
            GameObject fruit = Make(id.ToString(), 0, 0, size);
            fruit.AddComponent<Rigidbody>();
            fruit.AddComponent<SphereCollider>();
            fruit.AddComponent<colDetive>().ID = id;
            // The trail is a child placed half the fruit's size above its centre, 0.09 for ID 1,
            // and gets that half size as R; Instantiate clones children, so each fruit clone has
            // its own trail.
            Make("trail", 0, size / 2, 0.05f, fruit).AddComponent<trailScript>().R = size / 2;
            // AddAsset takes the object and its trail out of the scene's object list, so prefabs
            // are never stepped or listed.
            Engine.AddAsset("Prefabs/" + id, fruit);
            if (id > 10) continue;
            GameObject juice = Make("juice" + id, 0, 0, size);
            juice.AddComponent<juiceScript>();
            Engine.AddAsset("Prefabs/juice" + id, juice);
        }
        Engine.AddAsset("Music/ground", new AudioClip { name = "ground" });
        Engine.AddAsset("Music/compound", new AudioClip { name = "compound" });
        // LoadScene calls these by name after clearing the scene.
        Engine.scenes["start"] = BuildStart;
        Engine.scenes["game"] = BuildGame;
    }

    static void BuildStart()
    {
        Make("Main Camera", 0, 0, 1).AddComponent<Camera>();
        GameObject start = Make("start", 0, 0, 1, Make("Canvas", 0, 0, 1));
        start.AddComponent<Button>();
        start.AddComponent<restartButton>().restar = "game";
        start.AddComponent<TwinklingButton>();
    }

    static void BuildGame()
    {
        Make("Main Camera", 0, 0, 1).AddComponent<Camera>();
        GameObject events = Make("EventSystem", 0, 0, 1);
        // Both audio sources sit on the EventSystem object and are handed to compound as music1
        // and music2.
        compound merger = events.AddComponent<compound>();
        UI ui = events.AddComponent<UI>();
        merger.music1 = events.AddComponent<AudioSource>();
        merger.music2 = events.AddComponent<AudioSource>();
        Make("background", 0, 0, 1).AddComponent<backGroundScript>();
        // The floor at y -5 and the walls at x ±7.76 have box colliders but no Rigidbody, so
        // physics never moves them; at scale 1 their inner faces are at -4.5 and ±7.26.
        Make("border1", 0, -5, 1).AddComponent<border1Script>().gameObject.AddComponent<BoxCollider>();
        Make("border2", -7.76f, 0, 1).AddComponent<border2Script>().gameObject.AddComponent<BoxCollider>();
        Make("border3", 7.76f, 0, 1).AddComponent<border3Script>().gameObject.AddComponent<BoxCollider>();
        // UI holds the line and the game-over panel; finalScore and restart are children of the
        // panel, so hiding the panel hides them too.
        ui.line = Make("line", 0, 2.2f, 1);
        ui.line.AddComponent<lineScript>();
        GameObject canvas = Make("Canvas", 0, 0, 1);
        Make("score", 0, 4.6f, 1, canvas).AddComponent<Text>().text = "零分";
        ui.gameOverPanel = Make("gameOverPanel", 0, 0, 1, canvas);
        Make("finalScore", 0, 1, 1, ui.gameOverPanel).AddComponent<Text>();
        GameObject restart = Make("restart", 0, -1, 1, ui.gameOverPanel);
        restart.AddComponent<Button>();
        restart.AddComponent<restartButton>().restar = "game";
        Make("newFruit", 0, 0, 1).AddComponent<newFruitScript>();
    }

    /// <summary>
    /// The parent is set before the position, so x and y are world coordinates whatever the
    /// parent's place; scale is local with z kept at 1, and sphere colliders take their radius from
    /// scale x.
    /// </summary>
    static GameObject Make(string name, float x, float y, float scale, GameObject parent = null)
    {
        GameObject o = new GameObject(name);
        o.transform.parent = parent?.transform;
        o.transform.position = new Vector3(x, y, 0);
        o.transform.localScale = new Vector3(scale, scale, 1);
        return o;
    }

    /// <summary>Carries out one command and returns the screen after it.</summary>
    public static string Run(string command)
    {
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // down and move do the same thing: GetMouseButtonDown compares with the previous frame's
        // held state, so the first held frame after an up counts as the press. The mouse y is
        // always the screen's middle.
        switch (words[0])
        {
            case "down":
            case "move":
                Input.mouseHeld = true;
                Input.mousePosition = new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), Screen.height / 2f, 0);
                Engine.Step();
                break;
            case "up":
                Input.mouseHeld = false;
                Engine.Step();
                break;
            case "wait":
                // Seconds become whole frames of Engine.frameTime, so wait 0.36 is 18 frames of
                // 0.02. Under timeScale 0 the frames still run but deltaTime is 0, so nothing
                // falls and timed removals do not count down.
                for (int i = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / Engine.frameTime); i > 0; i--) Engine.Step();
                break;
            case "click":
                // The frame before lets a newly shown button start; the one after starts a loaded scene.
                Engine.Step();
                // Find only matches the end of an active object's path, so a hidden or unknown
                // button gives the message and no screen.
                Button button = GameObject.Find(words[1])?.GetComponent<Button>();
                if (button == null) return "no button at " + words[1] + "\n";
                button.onClick.Invoke();
                Engine.Step();
                break;
            default:
                return Help + "\n";
        }
        return Screenshot();
    }

    /// <summary>Each active object's path, position, scale and text, then the clips played since the last call.</summary>
    public static string Screenshot()
    {
        StringBuilder screen = new StringBuilder();
        // Objects are listed in creation order; a line for an object without Text ends at its
        // scale, because TrimEnd drops the trailing space.
        foreach (GameObject o in Engine.Active)
        {
            string text = o.GetComponent<Text>()?.text;
            screen.AppendLine($"{Engine.PathOf(o)} {o.transform.position} scale {o.transform.localScale} {text}".TrimEnd());
        }
        if (AudioSource.played.Count > 0) screen.AppendLine("played: " + string.Join(", ", AudioSource.played));
        // Clearing here makes each screen list only the clips played since the one before.
        AudioSource.played.Clear();
        return screen.ToString();
    }
}
