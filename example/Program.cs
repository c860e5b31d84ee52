// The host's part, which Unity's scenes would do: builds the scenes with the objects, tags and wiring
// that the scripts expect, and runs the stand-in's frame loop from the player's keys and contacts on standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Game
{
    static readonly Dictionary<string, KeyCode> keys = new Dictionary<string, KeyCode>
    {
        ["left"] = KeyCode.LeftArrow, ["right"] = KeyCode.RightArrow, ["up"] = KeyCode.UpArrow,
        ["down"] = KeyCode.DownArrow, ["space"] = KeyCode.Space,
    };

    public static void Main(string[] args)
    {
        Register();
        Engine.Load(args.Length > 0 ? args[0] : "intro");
        // Reading stops at the end of input, or once a script has quit.
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null) Console.WriteLine(Run(line));
    }

    public static void Register()
    {
        Engine.Register("intro", () => new GameObject("Intro").AddComponent<Intro>());
        Engine.Register("scene2", Level);
        Engine.Register("end", () => new GameObject("End").AddComponent<exitTimer>());
    }

    // Runs one line of input, and says where things stand after it.
    public static string Run(string line)
    {
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var player = GameObject.Find("Player");
        if (w.Length > 1 && (w[0] == "touch" || w[0] == "leave"))
        {
            // "touch" and "leave" are both five letters, so this takes the rest of the line as the
            // name, spaces and all, as in "testa (1)".
            var name = line.Trim().Substring(5).Trim();
            var other = GameObject.Find(name);
            // An unknown name runs no frame, so time does not move.
            if (player == null || other == null) return "no " + name + " in this scene";
            Engine.Touch(player, other, w[0] == "touch");
            // One frame is needed for the physics step to send the enter or exit messages.
            Engine.Frame();
        }
        else if (w.Length > 1 && w[0] == "press" && Keys(w.Skip(1)) is KeyCode[] pressed)
        {
            // A press is one frame with the keys down. Letting go afterwards makes the next press
            // of the same key count as down again.
            Engine.Frame(pressed);
            Engine.LetGo();
        }
        else if (w.Length > 1 && (w[0] == "hold" || w.Length == 2 && w[0] == "wait")
            && double.TryParse(w[^1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds)
            && Keys(w.Skip(1).SkipLast(1)) is KeyCode[] held)
        {
            // Seconds become whole frames of dt, so 0.1 s is 5 frames.
            for (int i = 0; i < Math.Round(seconds / Engine.dt); i++) Engine.Frame(held);
        }
        else return "can't read: " + line;
        var cam = GameObject.Find("Main Camera");
        return FormattableString.Invariant($"t={Engine.time:0.0}")
            + (player == null ? "" : " Player " + At(player) + " camera " + At(cam));
    }

    static KeyCode[] Keys(IEnumerable<string> names) =>
        names.All(keys.ContainsKey) ? names.Select(n => keys[n]).ToArray() : null;

    static string At(GameObject o) =>
        FormattableString.Invariant($"({o.transform.position.x:0.0}, {o.transform.position.y:0.0})");

    /// <summary>
    /// Only a tagged object or a trigger gets a Collider2D. The contact code reads both objects'
    /// colliders, so anything touched needs one.
    /// </summary>
    static GameObject Make(string name, string tag = "Untagged", GameObject parent = null, bool trigger = false, Vector3 at = default)
    {
        var o = new GameObject(name) { tag = tag };
        o.transform.position = at;
        if (parent != null) o.transform.parent = parent.transform;
        if (tag != "Untagged" || trigger) o.AddComponent<Collider2D>().isTrigger = trigger;
        return o;
    }

    static SpriteRenderer Shape(string name, GameObject parent) => Make(name, parent: parent).AddComponent<SpriteRenderer>();

    static AudioSource Sound(string name, GameObject parent) => Make(name, parent: parent).AddComponent<AudioSource>();

    // The level, scene2.
    static void Level()
    {
        // The player is built without Make. Its BoxCollider2D is what GetComponent<Collider2D>
        // finds, so it has only one collider.
        var playerObject = new GameObject("Player") { tag = "Player" };
        // With drag 2, each frame keeps 1 / (1 + 2 × 0.02) of the velocity, about 96%. The tests
        // count on this.
        playerObject.AddComponent<Rigidbody2D>().drag = 2;
        playerObject.AddComponent<BoxCollider2D>();
        var anim = playerObject.AddComponent<Animator>();
        var player = playerObject.AddComponent<Player>();
        var parts = playerObject.AddComponent<PartsHandler>();
        var death = playerObject.AddComponent<Death>();
        player.moveForce = 500;
        player.maxSpeed = 80;
        player.jumpVelocity = 80;
        // Player and PartsHandler share one Animator.
        player.anim = parts.anim = anim;
        parts.player = player;
        parts.gambe = Shape("gambe", playerObject).gameObject;
        parts.busto = Shape("busto", playerObject).gameObject;
        parts.testa = Shape("testa", playerObject).gameObject;
        parts.braccio = Shape("braccio", playerObject).gameObject;
        parts.ali = Shape("ali", playerObject).gameObject;
        // The wings start hidden. The fly combo shows them.
        parts.ali.GetComponent<SpriteRenderer>().enabled = false;
        player.wingsAnim = parts.ali.AddComponent<Animator>();
        player.death = Sound("death", playerObject);
        player.death2 = Sound("death2", playerObject);
        player.passi = Sound("passi", playerObject);
        player.volo = Sound("volo", playerObject);

        Make("Ground", "Terrain", at: new Vector3(0, -10, 0));
        Make("Enemy", "Enemy", at: new Vector3(100, 0, 0));

        var stone = Make("SummoningStone", trigger: true, at: new Vector3(-20, 0, 0));
        var summoning = stone.AddComponent<Summoning>();
        // The parent is set after the position, which keeps the world spot at the stone's x of
        // -20. The player is sent back there.
        summoning.pos = Make("pos", parent: stone, at: new Vector3(-20, 0, 0));
        summoning.playerScript = player;
        summoning.partsHandler = parts;
        // Run finds the camera by this name to report where it is.
        summoning.cam = Make("Main Camera", at: new Vector3(0, 0, -10));
        summoning.player = playerObject;
        summoning.tema = Sound("tema", stone);
        summoning.rituale = Sound("rituale", stone);
        summoning.proff = Sound("proff", stone);
        // The theme plays from the start of the level, so the ritual has something to pause.
        summoning.tema.Play();
        player.summoningStone = death.summoningStone = stone;

        var tavola = Make("Tavola", trigger: true);
        var table = tavola.AddComponent<SettaTavola>();
        table.Combo1 = Shape("Combo1", tavola);
        table.Combo2 = Shape("Combo2", tavola);
        table.Combo3 = Shape("Combo3", tavola);
        table.Combo4 = Shape("Combo4", tavola);
        table.playerScript = player;

        // The tests find each of these triggers by name and expect its own hint.
        foreach (var name in new[] { "PremioGambeRobot", "testa (1)", "premioAli", "Vittoria" })
            Make(name, trigger: true).AddComponent<SbloccoCodice>();
        var scritta = new GameObject("Scritta");
        scritta.AddComponent<Text>();
        scritta.AddComponent<ScrittaLeggere>();
        new GameObject("Scritta12").AddComponent<Scritta12>();

        var exitObject = Make("Exit", trigger: true, at: new Vector3(200, 0, 0));
        var exitScript = exitObject.AddComponent<exit>();
        exitScript.exitImage = Shape("ExitImage", exitObject);
        // The exit image starts hidden, and touching the exit shows it.
        exitScript.exitImage.enabled = false;
        exitScript.player = player;
    }
}
