/*
 * Runs the game without a window: it registers a builder for each of three scenes, loads one, and
 * steps Engine frame by frame from commands read on standard input. After each step it prints a
 * text picture of the screen. Open resets the static state and plays one frame so the queued scene
 * load runs. Run sets the space key and steps frames, and Show lists the time, the scene and each
 * object that has a SpriteRenderer. The scene builders fill the game scripts' public fields by
 * hand.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

// The start: builds the objects that the game's scenes hold, opens the title screen and plays
// typed steps in frames of 0.02 s, printing what the screen shows after each.
public static class Play
{
    public static void Main()
    {
        Open("StartScene");
        Console.WriteLine(Show());
        string line;
        // The loop ends at end of input, or once a script has called Application.Quit.
        while (!Application.quit && (line = Console.ReadLine()) != null)
        {
            string[] step = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Only "hold S" or "wait S" with a parsable number passes; a line such as "jump" or
            // "hold" alone gets the usage text.
            if (step.Length != 2 || (step[0] != "hold" && step[0] != "wait") || !float.TryParse(step[1], out float seconds))
            {
                Console.WriteLine("usage: hold S | wait S (seconds)");
                continue;
            }
            Run(seconds, step[0] == "hold");
            // After a hold, one frame with space up sets Input.wasSpace to false, so the next hold
            // counts as a fresh key press. A wait plays no frame here.
            Run(step[0] == "hold" ? 0.02f : 0f, false);
            Console.WriteLine(Show() + (Application.quit ? "\nquit" : ""));
        }
    }

    // Starts afresh: time at zero, the scene loaded after the first frame.
    public static void Open(string scene)
    {
        // The builders are registered on every Open, because Engine.Frame looks up the scene name
        // in this dictionary when it loads.
        SceneManager.scenes["StartScene"] = StartScene;
        SceneManager.scenes["MainScene"] = MainScene;
        SceneManager.scenes["LoseScene"] = LoseScene;
        Engine.objects.Clear();
        Time.time = 0f;
        Application.quit = false;
        SceneManager.LoadScene(scene);
        // A load only takes effect at the end of a frame, so this frame builds the scene and sends
        // Awake, leaving Time.time at 0.02.
        Run(0.02f, false);
    }

    // Plays frames for the given seconds, space held or not, until the game quits.
    public static void Run(float seconds, bool space)
    {
        Input.space = space;
        // The frame count is seconds over deltaTime, rounded, so 2.5 s gives 125 frames. The quit
        // check stops a run partway through.
        for (int i = 0; i < Math.Round(seconds / Time.deltaTime) && !Application.quit; i++)
        {
            Engine.Frame();
        }
    }

    // The time, the scene and each visible object.
    public static string Show()
    {
        string screen = $"{Time.time:0.00}s {SceneManager.current}";
        foreach (GameObject g in Engine.objects)
        {
            SpriteRenderer r = g.GetComponent<SpriteRenderer>();
            if (r != null)
            {
                // Objects without a sprite, such as the digit copies, print as "1 -7.60, 4.00",
                // because TrimEnd drops the space left by the null name.
                screen += $"\n  {g.name} {g.transform.position.x:0.00}, {g.transform.position.y:0.00} {r.sprite?.name}".TrimEnd();
            }
        }
        return screen;
    }

    /// <summary>
    /// Invisible objects get no SpriteRenderer, so Show leaves them out.
    /// </summary>
    static GameObject Make(string name, float x, float y, bool visible = true)
    {
        GameObject g = new GameObject(name);
        g.transform.position = new Vector2(x, y);
        if (visible)
        {
            g.AddComponent<SpriteRenderer>();
        }
        return g;
    }

    /// <summary>
    /// The box is centred on the position plus its offset, which stays zero unless the caller sets
    /// it.
    /// </summary>
    static Collider2D Box(GameObject g, float width, float height, bool trigger)
    {
        Collider2D box = g.AddComponent<Collider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return box;
    }

    // Kept out of the running scene, for Instantiate.
    static GameObject Prefab(string name)
    {
        GameObject g = Make(name, 0f, 0f);
        // The constructor has already added the object to the scene. Removing it keeps the
        // template out of frames and Show, while Instantiate puts copies back in.
        Engine.objects.Remove(g);
        return g;
    }

    static GameObject Item<T>(string name) where T : Component, new()
    {
        GameObject item = Prefab(name);
        item.AddComponent<T>();
        // The 0.8 trigger box is what lets the item report overlapping the player.
        Box(item, 0.8f, 0.8f, true);
        return item;
    }

    static void StartScene()
    {
        StartGame title = Make("title", 0f, 0f).AddComponent<StartGame>();
        title.GetComponent<SpriteRenderer>().sprite = new Sprite { name = "title" };
        title.instruction = new[] { new Sprite { name = "page1" }, new Sprite { name = "page2" } };
        title.iceCreams = new[] { Make("iceCream", -4f, -2f), Make("iceCream", 4f, -2f) };
    }

    static void MainScene()
    {
        GameObject player = Make("player", -6f, 0f);
        player.tag = "Player";
        player.AddComponent<Rigidbody2D>();
        Box(player, 1f, 1f, false);
        // The feet sit 0.5 below the player's centre, at the bottom edge of its 1-unit box.
        GameObject feet = Make("feet", -6f, -0.5f, false);
        // Setting the parent keeps the feet's world position and stores their offset from the
        // player, so the feet follow every jump.
        feet.transform.parent = player.transform;
        Box(feet, 0.8f, 0.2f, true);
        Make("border", -12.1f, 0f, false).tag = "Border";

        TerrainMover mover = Make("mover", 0f, 0f, false).AddComponent<TerrainMover>();
        // The second piece starts at -12.1 + 78 = 65.9, at the right edge of the first piece.
        mover.terrainPlaces = new[] { Ground(-12.1f), Ground(65.9f) };
        Spawner spawner = Make("spawner", 0f, 0f, false).AddComponent<Spawner>();
        spawner.gameObject.tag = "Respawn";
        spawner.train = mover;
        spawner.sweetArray = new[] { Item<SweetScript>("sweet") };
        spawner.obstacleArray = new[] { Item<GarbageScript>("garbage") };

        GameManager manager = Make("manager", 0f, 0f, false).AddComponent<GameManager>();
        manager.lights = new[] { Make("light1", -1f, 3f), Make("light2", 0f, 3f), Make("light3", 1f, 3f) };
        manager.mover = mover;
        // These are the scripts of the same two grounds, in the same order as terrainPlaces.
        manager.tPieces = Array.ConvertAll(mover.terrainPlaces, p => p.GetComponent<TerrainPiece>());
        manager.bScroll = Make("background", 0f, 0f).AddComponent<BackgroundScroll>();
        manager.bScroll.speed = 2f;
        manager.bScroll.size = 20f;
        manager.bScroll.enabled = false;
        manager.digits = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            // Each prefab is named after its digit, so the score's character minus '0' indexes it
            // directly.
            manager.digits[i] = Prefab(i.ToString());
        }
        manager.scorePos = Make("score", -9f, 4f, false);

        PlayerController controller = player.AddComponent<PlayerController>();
        controller.manager = manager;
        controller.groundCheck = feet.AddComponent<GroundCheck>();
        controller.jumpSpeed = 8f;
    }

    static void LoseScene()
    {
        Make("lose", 0f, 0f).AddComponent<Lose>();
    }

    // A ground piece 78 wide and 2 high, placed by its left edge, which is its own spawnTrigger.
    static GameObject Ground(float x)
    {
        GameObject ground = Make("ground", x, -2f);
        ground.tag = "Ground";
        // An offset of 39 shifts the 78-wide box so it spans x to x + 78 and y -3 to -1. The
        // player lands with its centre at -2 + (2 + 1)/2 = -0.5.
        Box(ground, 78f, 2f, false).offset = new Vector2(39f, 0f);
        TerrainPiece piece = ground.AddComponent<TerrainPiece>();
        piece.speed = 6f;
        piece.spawnTrigger = ground;
        return ground;
    }
}
