// The start: a console host that plays the Unity player's part for the game's scripts. It builds
// each scene's objects when the scene loads, steps frames at the engine's fixed 0.02 s, and takes
// keys, clicks and contacts from standard input, one command a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Game
{
    /// <summary>
    /// Frames turns a duration into whole frames of this length; for example, 0.1 s gives 5 frames.
    /// </summary>
    public const float Step = 0.02f;

    /// <summary>
    /// The array index is the build index. Build picks the title at 0, the credits at 5 and a level
    /// for each index in between, and Level tells the levels apart by index or by these names.
    /// </summary>
    public static readonly string[] Scenes =
        { "GGJ2018_title", "GGJ2018_building", "GGJ2018_clouds", "GGJ2018_secret", "GGJ2018_space", "GGJ2018_credits" };

    /// <summary>
    /// These are the only words that hold and press accept for a key; any other word makes Run
    /// report that it cannot read the line.
    /// </summary>
    static readonly Dictionary<string, KeyCode> Keys = new Dictionary<string, KeyCode>
    {
        ["left"] = KeyCode.LeftArrow, ["right"] = KeyCode.RightArrow, ["up"] = KeyCode.UpArrow,
        ["down"] = KeyCode.DownArrow, ["space"] = KeyCode.Space, ["escape"] = KeyCode.Escape,
    };

    /// <summary>
    /// Screen prints the entry at the player Animator's integer "state", so 0 reads idle and 3
    /// reads climb.
    /// </summary>
    static readonly string[] States = { "idle", "walk", "jump", "climb" };

    public static void Main()
    {
        var quit = false;
        // A script that calls Application.Quit sets the flag, and the loop stops once the current
        // command's output is written.
        Application.quitting += () => quit = true;
        Boot();
        Console.WriteLine(Screen());
        string line;
        // The loop ends at the end of input. Blank lines are skipped, which also keeps Run from
        // getting an empty word list, and each command prints either Run's complaint or the new
        // screen.
        while (!quit && (line = Console.ReadLine()) != null)
            if (line.Trim().Length > 0) Console.WriteLine(Run(line) ?? Screen());
    }

    /// <summary>Sets the build list and loads the title.</summary>
    public static void Boot()
    {
        // LoadPending names the active scene from this list, so the list must be set before the
        // first load runs.
        Engine.BuildList = Scenes;
        // Removing first keeps a second Boot from subscribing Build twice, which would build every
        // scene's objects twice.
        SceneManager.sceneLoaded -= Build;
        SceneManager.sceneLoaded += Build;
        // LoadScene only records the index. The Step below loads the title, runs Build and starts
        // the new scripts at the end of its frame, so they first update in the next command's
        // frames.
        SceneManager.LoadScene(0);
        Engine.Step(Step);
    }

    /// <summary>Carries out one command; says what it could not read, else returns null.</summary>
    public static string Run(string line)
    {
        // Reading words[0] relies on Main passing only lines that contain text.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var key = KeyCode.Space;
        var seconds = 0f;
        // Both local functions write through out into key and seconds, so a passing guard leaves
        // the parsed value for its case body; for "hold left 0.5", Key(1) sets LeftArrow and
        // Seconds(2) sets 0.5.
        bool Key(int i) => words.Length > i && Keys.TryGetValue(words[i], out key);
        bool Seconds(int i) => words.Length > i && float.TryParse(words[i], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds);
        // A case whose guard fails is skipped. So "hold left" without seconds, like an unknown
        // word, ends at the can't-read reply.
        switch (words[0])
        {
            case "hold" when Key(1) && Seconds(2):
                Hold(key, seconds);
                return null;
            // The key is held for one frame, in which GetKeyDown is true, and then one more frame
            // runs with the key let go.
            case "press" when Key(1):
                Hold(key, Step);
                Frames(Step);
                return null;
            case "wait" when Seconds(1):
                Frames(seconds);
                return null;
            // Find only sees active objects, so a button that starts inactive, such as playagain
            // in the credits, gives "no button".
            case "click" when words.Length == 2:
                var button = GameObject.Find(words[1])?.GetComponent<Button>();
                if (button == null) return "no button " + words[1];
                button.onClick.Invoke();
                Frames(Step);
                return null;
            case "touch" when words.Length >= 2:
            case "leave" when words.Length >= 2:
                // The third word, when given, names the other object; without it the other object
                // is the player.
                return Contact(words[0] == "touch", words[1], words.Length > 2 ? words[2] : "player");
        }
        return "can't read: " + line.Trim();
    }

    static void Hold(KeyCode key, float seconds)
    {
        Engine.HoldKey(key, true);
        Frames(seconds);
        // Letting go also clears the key from the last frame's set, so a later hold of the same
        // key counts as a new press. No frame runs after the release here.
        Engine.HoldKey(key, false);
    }

    static void Frames(float seconds)
    {
        // The count is rounded but never falls below one: 0.005 s gives Math.Round(0.25) = 0,
        // which is raised to one frame.
        for (var i = Math.Max(1, (int)Math.Round(seconds / Step)); i > 0; i--) Engine.Step(Step);
    }

    // Delivers the contact to both objects, as a trigger where either collider is one, then runs a frame.
    static string Contact(bool enter, string name, string otherName)
    {
        var one = GameObject.Find(name);
        var other = GameObject.Find(otherName);
        var oneCollider = one?.GetComponent<Collider2D>();
        var otherCollider = other?.GetComponent<Collider2D>();
        // Only the first Collider2D on each object is checked. A missing object, a missing
        // collider or a disabled one gives the message instead of a contact.
        if (oneCollider == null || otherCollider == null || !oneCollider.enabled || !otherCollider.enabled)
            return $"no contact between {name} and {otherName}";
        // One trigger collider is enough for both sides to get trigger messages, each receiving
        // the other's collider.
        if (oneCollider.isTrigger || otherCollider.isTrigger)
        {
            var message = enter ? "OnTriggerEnter2D" : "OnTriggerExit2D";
            one.SendMessage(message, otherCollider);
            other.SendMessage(message, oneCollider);
        }
        else
        {
            var message = enter ? "OnCollisionEnter2D" : "OnCollisionExit2D";
            // Each Collision2D wraps the other object's collider, so collision.gameObject is the
            // partner.
            one.SendMessage(message, new Collision2D(otherCollider));
            other.SendMessage(message, new Collision2D(oneCollider));
        }
        // This frame lets scripts act on what the messages changed before the screen is printed.
        Frames(Step);
        return null;
    }

    /// <summary>What the screen would show.</summary>
    public static string Screen()
    {
        var lines = new List<string> { "scene " + SceneManager.GetActiveScene().name };
        // FindObjectsOfType returns only components on active objects, so hidden texts, sprites
        // and buttons are left out.
        lines.AddRange(UnityEngine.Object.FindObjectsOfType<Text>().Select(t => $"{t.gameObject.name}: {t.text}"));
        lines.AddRange(UnityEngine.Object.FindObjectsOfType<SpriteRenderer>().Select(r => $"{r.gameObject.name}: {r.sprite?.name}"));
        var buttons = UnityEngine.Object.FindObjectsOfType<Button>().Select(b => b.gameObject.name).ToArray();
        if (buttons.Length > 0) lines.Add("buttons: " + string.Join(" ", buttons));
        var player = GameObject.Find("player");
        // This line needs the player to have an Animator and a Rigidbody2D, which Level adds. A
        // player turned 180 degrees about y maps Vector3.left to (1, 0, 0) and reads right; an
        // unturned player reads left.
        if (player != null)
            lines.Add($"player at {(Vector2)player.transform.position} facing {((player.transform.rotation * Vector3.left).x > 0 ? "right" : "left")}, "
                + $"{States[player.GetComponent<Animator>().GetInteger("state")]}, velocity {player.GetComponent<Rigidbody2D>().velocity}");
        return string.Join(Environment.NewLine, lines);
    }

    static void Build(Scene scene, LoadSceneMode mode)
    {
        // Build runs from sceneLoaded after every object not kept by DontDestroyOnLoad has been
        // destroyed, so each load rebuilds its scene from nothing.
        if (scene.buildIndex == 0) Title();
        else if (scene.buildIndex == 5) Credits();
        else Level(scene);
    }

    static GameObject Make(string name, float x, float y, string tag = "Untagged")
    {
        // new GameObject adds itself to the scene's object list, so Find, Screen and the frame
        // loop see it at once.
        var made = new GameObject(name) { tag = tag };
        made.transform.position = new Vector3(x, y);
        return made;
    }

    static GameObject Solid(string name, float x, float y, string tag, bool trigger = false)
    {
        var made = Make(name, x, y, tag);
        // The raycast takes every such collider as a unit box centred on its object.
        made.AddComponent<BoxCollider2D>().isTrigger = trigger;
        return made;
    }

    static Sprite Art(string name) => new Sprite { name = name };

    static Button MakeButton(string name, bool active = true)
    {
        var button = new GameObject(name).AddComponent<Button>();
        // An inactive button is neither listed by Screen nor found by a click.
        button.gameObject.SetActive(active);
        return button;
    }

    static void Title()
    {
        // The handler's fields are filled in the same frame as the load, before its Start runs at
        // the end of that frame.
        var handler = new GameObject("LanguageController").AddComponent<LanguageHandler>();
        handler.english = MakeButton("english");
        handler.spanish = MakeButton("spanish");
        handler.german = MakeButton("german");
        handler.russian = MakeButton("russian");
        var prompt = new GameObject("prompt");
        prompt.AddComponent<Text>();
        prompt.AddComponent<ChooseLanguage>();
    }

    static void Level(Scene scene)
    {
        // The player's collider is not a trigger, so touch and leave against another non-trigger
        // object send collision messages.
        var player = Solid("player", 0, 1, "Player");
        // The 180-degree turn about y makes Screen report the player facing right in these two
        // scenes; in the other scenes it starts facing left.
        if (scene.name == "GGJ2018_building" || scene.name == "GGJ2018_space")
            player.transform.rotation = Quaternion.Euler(0, 180, 0);
        player.AddComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation;
        player.AddComponent<Animator>();
        var controller = player.AddComponent<PlayerController>();
        controller.walkSpeed = 3;
        controller.jumpForce = 8;
        controller.decel = 10;
        controller.hitForceX = 6;
        controller.hitForceY = 6;

        var camera = Make("camera", 0, 1, "MainCamera");
        camera.AddComponent<CameraScroller>().player = player;
        // Setting parent keeps the world position, so bottom sits 5 below the camera at (0, 1),
        // with a local offset of (0, -6), and moves with the camera from then on.
        Solid("bottom", 0, -5, "MainCamera", true).transform.parent = camera.transform;
        new GameObject("respawner").AddComponent<Respawner>().player = player;

        var thought = Make("thought", 0, 2);
        thought.AddComponent<Text>().text = "...";
        if (scene.buildIndex == 1) thought.AddComponent<ThoughtTextChanger>();
        if (scene.buildIndex == 2) thought.AddComponent<ThoughtTextChangerScene2>();
        // While the thought is inactive, its scripts are neither started nor updated and Find does
        // not see it. The controller reaches it through its reference.
        thought.SetActive(false);
        controller.thought = thought;

        var door = Solid("door", 20, 1, "Door", true);
        door.AddComponent<SpriteRenderer>().sprite = Art("door");
        var changer = door.AddComponent<DoorChanger>();
        (changer.english, changer.spanish, changer.german, changer.russian) =
            (Art("door_english"), Art("door_spanish"), Art("door_german"), Art("door_russian"));
        Solid("ground", 0, 0, "Platform");

        // Index 3 adds only an egg trigger; indexes 1, 2 and 4 call the builders below.
        if (scene.buildIndex == 1) Building();
        if (scene.buildIndex == 2) Clouds();
        if (scene.buildIndex == 3) Solid("egg", 10, 1, "Egg", true);
        if (scene.buildIndex == 4) Space();
    }

    static void Building()
    {
        var mover = Solid("mover", 4, -1, "Mover").AddComponent<PlatformMover>();
        (mover.minX, mover.maxX, mover.minY, mover.maxY) = (4, 8, -1, -1);
        Solid("hazard", 12, -1, "StaticHazard");
        Solid("secret", 16, 3, "SecretDoor", true);

        var cat = Make("cat", 8, 1);
        cat.AddComponent<SpriteRenderer>().sprite = Art("cat");
        cat.AddComponent<AudioSource>();
        // Because its body is not simulated, Physics2D.Raycast skips the cat.
        cat.AddComponent<Rigidbody2D>().simulated = false;
        cat.AddComponent<PolygonCollider2D>();
        var catController = cat.AddComponent<CatController>();
        catController.aimer = new Vector2(-1, 0);
        catController.triggerDist = 3;
        catController.jumpForce = new Vector2(-2, 3);
        catController.catJump = Art("cat_jump");
        catController.meow = new AudioClip { name = "meow" };
    }

    static void Clouds()
    {
        Solid("ladder", -4, 1, "Ladder", true);
        var circle = Solid("circle", 4, -2, "CircleMover").AddComponent<CircularMover>();
        (circle.originX, circle.originY, circle.radius) = (4, -4, 2);
        var straight = Solid("straight", -8, 0, "Platform").AddComponent<MoverStraight>();
        (straight.minX, straight.maxX, straight.minY, straight.maxY, straight.movingRight, straight.noY) = (-8, -6, 0, 2, true, true);
        var dragon = Solid("dragon", 12, 2, "BumperHazard").AddComponent<DragonBeamer>();
        // The prefab sits at (11, 2), one unit left of the dragon at (12, 2).
        dragon.beam = BeamPrefab(11, 2);
        dragon.beam.AddComponent<DragonBeam>();
        Solid("goal", 16, 1, "Goal");
    }

    static void Space()
    {
        var ufo = Make("ufo", 10, 5).AddComponent<UFObeamer>();
        // Read as a local offset, (0, -2) puts the beam two units below the ufo at (10, 5).
        ufo.beam = BeamPrefab(0, -2);
        ufo.beam.AddComponent<UFObeam>();
    }

    // A beam prefab at (x, y), which its beamer takes as world position or as local offset.
    static GameObject BeamPrefab(float x, float y)
    {
        // Once out of the object list, the prefab is never stepped, found or printed; only its
        // Instantiate clones join the scene.
        var beam = Engine.MakePrefab(Make("beam", x, y));
        beam.AddComponent<SpriteRenderer>().sprite = Art("beam");
        return beam;
    }

    static void Credits()
    {
        var card = Solid("credits", 0, -10, "Untagged");
        card.AddComponent<SpriteRenderer>().sprite = Art("credits");
        var mover = card.AddComponent<CreditsMover>();
        mover.creditSpeed = 2;
        (mover.engCred, mover.spaCred, mover.gerCred, mover.rusCred) =
            (Art("credits_english"), Art("credits_spanish"), Art("credits_german"), Art("credits_russian"));
        // This camera is a trigger tagged MainCamera, 20 units above the card's starting height of
        // -10.
        Solid("camera", 0, 10, "MainCamera", true);
        var end = new GameObject("EndButtons").AddComponent<EndButtonHandler>();
        end.credits = card;
        // Both end buttons start inactive, so they cannot be clicked until a script activates
        // them.
        end.playAgain = MakeButton("playagain", false);
        end.exit = MakeButton("exit", false);
    }
}
