/*
 * Plays the game by passing text commands to Game.Run and checks what the stub engine printed and
 * the objects' state afterwards. The constructor points the console at one StringWriter, and Run
 * returns only the text written since it began, so each assertion sees the output of its own
 * lines. Each test builds a scene with Engine.Load and reaches objects through GameObject.Find.
 * The engine, the input and the console are static and shared, so the tests must not run in
 * parallel.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The jobs of the game, played through the example's scenes and commands as a player types them.
public class JobTests
{
    readonly StringWriter shown = new StringWriter();

    static readonly string[] Fly = Ritual("right", "up", "up", "left"), Mech = Ritual("left", "right", "up", "down"),
        Shrink = Ritual("left", "left", "down", "right");

    public JobTests()
    {
        Console.SetOut(shown);
        // Quit is static and stays set after a test that quits; while it is set, Engine.Frame
        // returns at once and nothing would run.
        Engine.quit = false;
        Game.Register();
    }

    // Runs the lines, and returns what they printed.
    string Run(params string[] lines)
    {
        int from = shown.GetStringBuilder().Length;
        foreach (var line in lines) Game.Run(line);
        return shown.ToString().Substring(from);
    }

    /// <summary>
    /// Leaving first ends any contact with the stone, since a touch that is already on sends no new
    /// Enter; then four arrows are pressed and 0.1 s passes.
    /// </summary>
    static string[] Ritual(params string[] arrows) =>
        new[] { "leave SummoningStone", "touch SummoningStone" }.Concat(arrows.Select(a => "press " + a)).Append("wait 0.1").ToArray();

    /// <summary>
    /// Gathers a form's three values so that one Assert.Equal compares them all.
    /// </summary>
    static (string, float, float) Form(Player p) => (p.state, p.maxSpeed, p.jumpVelocity);

    /// <summary>
    /// Throws a NullReferenceException when no object has that name, since Find then gives null.
    /// </summary>
    static T Get<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

    [Fact]
    public void IntroLoadsTheLevelAfter25Seconds()
    {
        Engine.Load("intro");
        // 24.9 s and then 0.2 s more bracket the 25 s mark, so the scene must change between them.
        Assert.DoesNotContain("scene scene2", Run("wait 24.9"));
        Assert.Contains("scene scene2", Run("wait 0.2"));
        Assert.NotNull(GameObject.Find("Player"));
    }

    [Fact]
    public void WalkPushesThePlayerUpToMaxSpeedFacingTheWayItGoes()
    {
        Engine.Load("scene2");
        var player = Get<Player>("Player");
        var log = Run("touch Ground", "hold right 1");
        // The upper bound allows one frame's push of moveForce times 0.02 s past maxSpeed.
        Assert.InRange(Get<Rigidbody2D>("Player").velocity.x, 70, player.maxSpeed + player.moveForce * Engine.dt);
        Assert.True(player.transform.position.x > 50 && player.transform.localScale.x < 0);
        Assert.Contains("Player anim baseWalk", log);
        Assert.Contains("passi plays", log);
        // The stub prints restarts only when Play is called on a source already playing, so the
        // footsteps must be started once, not every frame.
        Assert.DoesNotContain("passi restarts", log);
        Assert.Contains("passi stops", Run("wait 0.1"));
        Run("hold left 0.1");
        Assert.True(player.transform.localScale.x > 0);
    }

    [Fact]
    public void JumpLeavesTheGroundAndLandingPlaysTheState()
    {
        Engine.Load("scene2");
        var player = Get<Player>("Player");
        Run("touch Ground", "press space");
        // While the player stands on the ground it is a child of Ground; leaving must clear the
        // parent.
        Assert.Same(GameObject.Find("Ground").transform, player.transform.parent);
        Assert.Contains("Player anim baseJump", Run("leave Ground"));
        // 80 is expected from one physics step with drag 2 and no force: keep = 1 / (1 + 2 × 0.02)
        // = 1 / 1.04, so 80 / 1.04 ≈ 76.923, checked to three decimals.
        Assert.Equal(80 / (1 + 2 * Engine.dt), Get<Rigidbody2D>("Player").velocity.y, 3);
        Assert.Null(player.transform.parent);
        Assert.EndsWith("Player anim baseState" + Environment.NewLine, Run("wait 0.2", "touch Ground"));
    }

    [Fact]
    public void OnlyAFlyingPlayerJumpsAgainInTheAir()
    {
        Engine.Load("scene2");
        var body = Get<Rigidbody2D>("Player");
        // Returns the change in vertical speed across a press of space and one 0.02 s frame in the
        // air; it must be below zero before the fly ritual and above zero after.
        float SecondJump()
        {
            Run("touch Ground", "press space", "leave Ground", "wait 0.2");
            float before = body.velocity.y;
            Run("press space", "wait 0.02");
            return body.velocity.y - before;
        }
        Assert.True(SecondJump() < 0);
        Run(Fly);
        Assert.True(SecondJump() > 0);
    }

    [Fact]
    public void AnEnemyPutsThePlayerBackAtTheStone()
    {
        Engine.Load("scene2");
        var log = Run("hold right 0.5", "touch Enemy");
        Assert.Contains("death plays", log);
        Assert.Contains("death2 plays", log);
        Assert.Equal(GameObject.Find("SummoningStone").transform.position.x, GameObject.Find("Player").transform.position.x);
    }

    [Fact]
    public void TheRitualStopsThePlayerAndTheComboGivesWings()
    {
        Engine.Load("scene2");
        var player = Get<Player>("Player");
        var log = Run("hold right 0.5", "touch SummoningStone");
        Assert.False(player.enabled);
        // The ritual must put the player at x -20 and stop it dead.
        Assert.Equal((-20f, 0f), (player.transform.position.x, Get<Rigidbody2D>("Player").velocity.x));
        Assert.Contains("tema pauses", log);
        Assert.Contains("rituale plays", log);
        log = Run(Fly);
        Assert.True(player.enabled && player.fly);
        Assert.Equal(("fly", 80f, 60f), Form(player));
        Assert.Same(player.transform, GameObject.Find("Main Camera").transform.parent);
        foreach (var line in new[] { "tema plays", "rituale stops", "ali shown", "proff plays" }) Assert.Contains(line, log);
    }

    [Fact]
    public void EachFormSetsItsSpeedsAndLooks()
    {
        Engine.Load("scene2");
        var player = Get<Player>("Player");
        var log = Run(Shrink);
        Assert.Equal(("shrink", 120f, 100f), Form(player));
        Assert.Contains("Player anim shrinkState", log);
        Assert.Contains("gambe sprite gambe mini state", log);
        Assert.Equal(18.41f, Get<BoxCollider2D>("Player").size.y);
        Run(Fly);
        Assert.Equal(("fly", 120f, 100f), Form(player));
        // Engine.Load drops the old objects and builds new ones, so the player must be fetched
        // again.
        Engine.Load("scene2");
        player = Get<Player>("Player");
        Assert.Contains("Player anim mechState", Run(Mech));
        Assert.Equal(("mech", 120f, 100f), Form(player));
        // Base is called directly, with no ritual, and must restore 80 and 80.
        Get<PartsHandler>("Player").Base();
        Assert.Equal(("base", 80f, 80f), Form(player));
    }

    [Fact]
    public void AWrongComboChangesNothingAndAUsedComboIsSpent()
    {
        Engine.Load("scene2");
        var player = Get<Player>("Player");
        // Four ups match no combo and must print the wrong-combo message.
        Assert.Contains("combo sbagliata", Run(Ritual("up", "up", "up", "up")));
        Assert.Equal(("base", 80f, 80f), Form(player));
        Run(Mech);
        Assert.Contains("combo sbagliata", Run(Mech));
        Run(Shrink);
        Assert.Equal("shrink", player.state);
        Run(Fly);
        // After all three forms are used, every ritual is rejected and the form stays fly.
        Assert.All(new[] { Fly, Mech, Shrink }, combo => Assert.Contains("combo sbagliata", Run(combo)));
        Assert.Equal("fly", player.state);
    }

    [Fact]
    public void TheTableShowsFourRunesUntilThePlayerEntersAgain()
    {
        Engine.Load("scene2");
        var slots = new[] { "Combo1", "Combo2", "Combo3", "Combo4" }.Select(Get<SpriteRenderer>).ToArray();
        // Only the first four arrows fill the slots; the fifth press must change nothing.
        Run("touch Tavola", "press left", "press right", "press up", "press down", "press down");
        Assert.Equal(new[] { "rune base1", "rune base2", "rune base3", "rune base4" }, slots.Select(s => s.sprite.name));
        Run("leave Tavola", "touch Tavola");
        Assert.All(slots, s => Assert.Null(s.sprite));
    }

    [Fact]
    public void TheHintShowsInsideEachTriggerOnly()
    {
        Engine.Load("scene2");
        var text = Get<Text>("Scritta");
        // Some hints end with a space, and the text is compared exactly.
        foreach (var (name, hint) in new[] { ("PremioGambeRobot", "1 "), ("testa (1)", "2"), ("premioAli", "3 "), ("Vittoria", "4") })
        {
            Run("touch " + name);
            Assert.Equal(hint, text.text);
            Run("leave " + name);
            Assert.Equal("", text.text);
        }
    }

    [Fact]
    public void TheExitStopsThePlayerAndQuitsAfterFiveSeconds()
    {
        Engine.Load("scene2");
        // 4.9 s and then 0.2 s more bracket the five seconds before quitting.
        Run("touch Exit", "wait 4.9");
        Assert.True(Get<SpriteRenderer>("ExitImage").enabled);
        Assert.False(Get<Player>("Player").enabled || Engine.quit);
        Assert.Contains("quit", Run("wait 0.2"));
        Assert.True(Engine.quit);
    }

    [Fact]
    public void TheClosingSceneQuitsAfterFiveSeconds()
    {
        Engine.Load("end");
        Run("wait 4.9");
        Assert.False(Engine.quit);
        Assert.Contains("quit", Run("wait 0.2"));
    }

    [Fact]
    public void TriggersIgnoreAllButThePlayer()
    {
        Engine.Load("scene2");
        // Touches are set directly between Enemy and each trigger; the empty output means no scene
        // change, no sound, no text and no quit, even past the exit's five seconds.
        foreach (var name in new[] { "SummoningStone", "Tavola", "Exit" })
            Engine.Touch(GameObject.Find("Enemy"), GameObject.Find(name), true);
        Assert.Empty(Run("wait 0.1", "press left", "wait 6"));
        Assert.True(Get<Player>("Player").enabled);
        Assert.False(Engine.quit);
    }
}
