// The game's jobs, played through the start's own scenes and commands on the engine stand-in.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    // Starts the game afresh; given a language, clicks it and goes on to the scene asked for.
    static void Begin(string language = null, int scene = 1)
    {
        // Removes any LanguageController kept from an earlier test, so Boot makes a fresh one and
        // no earlier language carries over into this test.
        UnityEngine.Object.Destroy(GameObject.Find("LanguageController"));
        Game.Boot();
        // With no language, the test starts on the title scene, which is what the title-prompt and
        // language-button tests need.
        if (language == null) return;
        Play("click " + language);
        // Clicking a language already loads scene 1, the building level according to the button
        // test, so only other scenes need an explicit load.
        if (scene == 1) return;
        // Loads the scene by build index, then runs one engine step through Game.Step before the
        // caller looks at the new scene.
        SceneManager.LoadScene(scene);
        Engine.Step(Game.Step);
    }

    static void Play(params string[] commands)
    {
        // Game.Run gives null when a command succeeds. Any other result fails the test, such as
        // the one "click exit" gets while the credits are still showing.
        foreach (var command in commands) Assert.Null(Game.Run(command));
    }

    static bool Quits(string command)
    {
        // The handler is subscribed only around this one command and removed afterwards, so a quit
        // from later commands or tests cannot set this flag.
        var quit = false;
        Action onQuit = () => quit = true;
        Application.quitting += onQuit;
        Play(command);
        Application.quitting -= onQuit;
        return quit;
    }

    /// <summary>
    /// These helpers look objects up by name, so they throw if the object is gone. Tests that check
    /// for destruction call GameObject.Find themselves.
    /// </summary>
    static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    static Vector3 At(string name) => GameObject.Find(name).transform.position;
    static string Scene => SceneManager.GetActiveScene().name;
    static Vector2 Velocity => Get<Rigidbody2D>("player").velocity;
    static bool Locked => Get<PlayerController>("player").moveControlsLocked;
    static int State => Get<Animator>("player").GetInteger("state");
    /// <summary>
    /// With no rotation, left maps to x = -1. This is true only once the rotation turns that axis
    /// to point right, as a half turn about y does.
    /// </summary>
    static bool FacingRight => (GameObject.Find("player").transform.rotation * Vector3.left).x > 0;

    /// <summary>
    /// Passes when actual is within the band around expected. For example, expected -3 with the
    /// default 0.1 accepts anything from -3.1 to -2.9.
    /// </summary>
    static void Near(float expected, float actual, float within = 0.1f) =>
        Assert.InRange(actual, expected - within, expected + within);

    // Presses up after the fall has used up the last jump's speed; returns the speed it gives.
    static float Jump()
    {
        // Velocity is zeroed first, so the y read back is only what the press adds: 8 for an
        // allowed jump and 0 for a refused one.
        Get<Rigidbody2D>("player").velocity = new Vector2(0, 0);
        Play("press up");
        return Velocity.y;
    }

    [Fact]
    public void TitlePromptCyclesTheFourLanguagesTwoSecondsEach()
    {
        Begin();
        var seen = new List<string>();
        for (var i = 0; i < 5; i++)
        {
            // The first read comes at 1 s and the rest every 2 s after, at 3, 5, 7 and 9 s. Each
            // read falls mid-slot, and the fifth shows the cycle wrapped back to the first prompt.
            Play(i == 0 ? "wait 1" : "wait 2");
            seen.Add(Get<Text>("prompt").text);
        }
        Assert.Equal(new[] { "Choose a Language to Start", "Elija un idioma para comenzar",
            "Wählen Sie eine Sprache zum Starten", "Bыбepитe язык чтобы нaчaть", "Choose a Language to Start" }, seen);
    }

    [Fact]
    public void LanguageButtonStoresTheLanguageAndLoadsTheFirstLevel()
    {
        Begin();
        // The handler is fetched before the click so the test can check that the same object
        // survives the scene load.
        var handler = Get<LanguageHandler>("LanguageController");
        Play("click german");
        Assert.Equal("GGJ2018_building", Scene);
        Assert.Same(handler, Get<LanguageHandler>("LanguageController"));
        Assert.Equal("german", handler.language);
    }

    [Fact]
    public void ThoughtShowsTheChosenLanguagesLineInEachLevel()
    {
        Begin("spanish");
        // The short wait lets the level set its thought text after loading, before the test reads
        // it.
        Play("wait 0.1");
        Assert.Equal("Necesito llevar este mensaje a la estación", Get<Text>("thought").text);
        Begin("spanish", 2);
        Play("wait 0.1");
        Assert.Equal("Necesito comprobar la antena", Get<Text>("thought").text);
        Begin("english", 2);
        Play("wait 0.1");
        Assert.Equal("I need to check the antenna", Get<Text>("thought").text);
    }

    [Fact]
    public void DoorTakesTheChosenLanguagesSprite()
    {
        Begin("russian");
        Assert.Equal("door_russian", Get<SpriteRenderer>("door").sprite.name);
    }

    [Fact]
    public void UnknownLanguageLeavesTheScenesTextAndSprite()
    {
        Begin("english");
        // An unrecognised language, followed by a reload, shows that the scene's own placeholder
        // text and door sprite are left in place.
        Get<LanguageHandler>("LanguageController").language = "french";
        SceneManager.LoadScene(1);
        Play("wait 0.1");
        Assert.Equal("...", Get<Text>("thought").text);
        Assert.Equal("door", Get<SpriteRenderer>("door").sprite.name);
    }

    [Fact]
    public void CreditsTakeTheLanguagesCardScrollUpAndGoAtTheCamera()
    {
        Begin("german", 5);
        Assert.Equal("credits_german", Get<SpriteRenderer>("credits").sprite.name);
        var start = At("credits").y;
        Play("wait 1");
        // After one second of waiting the credits have risen 2 units.
        Near(start + 2, At("credits").y, 0.01f);
        // With the camera untagged, touching it leaves the credits in place. Only contact with the
        // MainCamera-tagged camera removes them.
        GameObject.Find("camera").tag = "Untagged";
        Play("touch camera credits");
        Assert.NotNull(GameObject.Find("credits"));
        GameObject.Find("camera").tag = "MainCamera";
        Play("touch camera credits");
        Assert.Null(GameObject.Find("credits"));
    }

    [Fact]
    public void EndButtonsShowOnceTheCreditsAreGoneThenPlayAgainOrExit()
    {
        Begin("english", 5);
        // Before the credits are gone the exit click is refused, so the buttons are not shown yet.
        Assert.NotNull(Game.Run("click exit"));
        Play("touch camera credits");
        Assert.True(Quits("click exit"));
        var old = GameObject.Find("LanguageController");
        Play("click playagain");
        Assert.Equal("GGJ2018_title", Scene);
        // Unity's overloaded == reports a destroyed object as null even though the reference is
        // still held. Assert.Null would test the raw reference instead.
        Assert.True(old == null);
        Assert.NotNull(GameObject.Find("LanguageController"));
    }

    [Fact]
    public void CameraClimbsToThePlayerAndNeverComesDown()
    {
        Begin("english", 2);
        // Climbing for a second lets the camera catch up to within 0.03 of the player's height.
        Play("touch ladder", "hold up 1");
        Near(At("player").y, At("camera").y, 0.03f);
        var top = At("camera").y;
        Play("hold down 1");
        // Climbing back down leaves the camera exactly at its highest point.
        Assert.Equal(top, At("camera").y);
    }

    [Fact]
    public void PlayerWaitsOutItsThoughtThenWalksFacingTheWayAndQuitsOnEscape()
    {
        Begin("english");
        Play("touch ground", "wait 0.1");
        var thought = GameObject.Find("thought");
        // Together with the earlier 0.1 s, this is 2.9 s after loading. The player has not moved
        // and the thought is still shown.
        Play("hold left 2.8");
        Assert.Equal(0, At("player").x);
        Assert.NotNull(GameObject.Find("thought"));
        // At 3.1 s the thought is gone, and one second of holding left moves the player about 3
        // units.
        Play("wait 0.2", "hold left 1");
        Assert.True(thought == null);
        Near(-3, At("player").x);
        Assert.False(FacingRight);
        // Walking sets animator state 1, and a short wait after release returns it to 0.
        Assert.Equal(1, State);
        Play("hold right 2");
        Near(3, At("player").x);
        Assert.True(FacingRight);
        Play("wait 0.1");
        Assert.Equal(0, State);
        Assert.True(Quits("press escape"));
        Begin("english", 3);
        // In scene 3 the same 3.1 s wait also frees the player to walk.
        Play("wait 3.1", "hold left 1");
        Near(-3, At("player").x);
    }

    [Fact]
    public void JumpOnlyFromTheGroundAndDoubleJumpOnlyInTheCloudsOncePerLanding()
    {
        Begin("english");
        Play("wait 3.1");
        // The player is not touching the ground yet, so the jump gives no speed.
        Assert.Equal(0, Jump());
        // Touching and then leaving the ground still refuses the jump.
        Play("touch ground", "leave ground");
        Assert.Equal(0, Jump());
        Play("touch ground");
        // Standing on the ground, up gives 8 and animator state 2. A second press in the air gives
        // nothing on this level.
        Assert.Equal(8, Jump());
        Assert.Equal(2, State);
        Assert.Equal(0, Jump());
        Begin("english", 2);
        Play("wait 3.1", "touch ground");
        // In the clouds a second jump in the air is allowed, but a third is not until the player
        // lands again.
        Assert.Equal(new[] { 8f, 8f, 0f }, new[] { Jump(), Jump(), Jump() });
        Play("touch ground");
        Assert.Equal(new[] { 8f, 8f }, new[] { Jump(), Jump() });
    }

    [Fact]
    public void LadderClimbsHoldsStillWhenIdleAndLetsGoWhenLeft()
    {
        Begin("english", 2);
        // A second up and half a second down leaves the player at a height of about 2.5.
        Play("touch ladder", "hold up 1", "hold down 0.5");
        Near(2.5f, At("player").y);
        Play("wait 0.1");
        // Idling on the ladder freezes vertical position as well as rotation.
        Assert.Equal(RigidbodyConstraints2D.FreezePositionY | RigidbodyConstraints2D.FreezeRotation,
            Get<Rigidbody2D>("player").constraints);
        Play("leave ladder", "hold up 0.5");
        // Leaving the ladder restores only the rotation freeze, and pressing up no longer climbs.
        Assert.Equal(RigidbodyConstraints2D.FreezeRotation, Get<Rigidbody2D>("player").constraints);
        Near(2.5f, At("player").y);
    }

    [Fact]
    public void BumperKnocksAwayFromItsSideAndLocksUntilLandingOrHalfASecondOnALadder()
    {
        Begin("english", 2);
        Play("touch ground", "wait 3.1", "touch dragon");
        // The dragon knocks the player away from itself, with x below zero and a fixed upward
        // speed of 6.
        Assert.True(Velocity.x < 0 && Velocity.y == 6);
        Play("wait 0.2");
        var slowed = Velocity.x;
        // The horizontal knockback eases off over time, so after 0.2 s it is above -5.7.
        Assert.True(slowed > -5.7f);
        Play("touch dragon");
        Assert.True(Velocity.x > slowed);
        Assert.True(Locked);
        // Landing clears the knockback and the lock within one short step.
        Play("touch ground", "wait 0.02");
        Assert.Equal(0, Velocity.x);
        Assert.False(Locked);
        // With the dragon moved to the player's left, the knockback points right.
        GameObject.Find("dragon").transform.position = new Vector3(-5, 2);
        Play("press up", "touch dragon");
        Assert.True(Velocity.x > 0);
        Begin("english", 2);
        // On a ladder the lock outlasts 0.3 s and is released by 0.6 s.
        Play("wait 3.1", "touch ladder", "touch dragon", "wait 0.3");
        Assert.True(Locked);
        Play("wait 0.3");
        Assert.False(Locked);
    }

    [Fact]
    public void HazardsAndTheCameraEdgeDestroyThePlayer()
    {
        // "bottom" is the camera-edge object, and it destroys the player just as the hazard does.
        foreach (var hazard in new[] { "hazard", "bottom" })
        {
            Begin("english");
            var player = GameObject.Find("player");
            Play("touch " + hazard);
            Assert.True(player == null);
        }
    }

    [Fact]
    public void RiderMovesWithAMoverOrCircleMoverUntilAnotherContact()
    {
        Begin("english");
        Play("touch mover");
        var (player, mover) = (At("player"), At("mover"));
        Play("wait 1");
        // While riding, the player moves by the same x step as the mover.
        Near(At("mover").x - mover.x, At("player").x - player.x);
        // Touching the ground ends the ride, so the player stays put while the mover goes on.
        Play("touch ground");
        player = At("player");
        Play("wait 0.5");
        Assert.Equal(player.x, At("player").x);
        GameObject.Find("mover").transform.position = new Vector3(4, 1);
        // A fresh contact with the moved mover does not pull the player along here.
        Play("touch mover", "wait 0.5");
        Assert.Equal(player.x, At("player").x);
    }

    [Fact]
    public void RiderFacingRightFollowsATurningCircleMoversOwnStep()
    {
        Begin("english", 2);
        // Pressing right first makes the player face right before it boards the circle mover.
        Play("wait 3.1", "press right", "touch circle");
        Assert.True(FacingRight);
        var (player, circle) = (At("player"), At("circle"));
        Play("wait 1");
        // The rider follows the circle's step in both x and y.
        Near(At("circle").x - circle.x, At("player").x - player.x);
        Near(At("circle").y - circle.y, At("player").y - player.y);
    }

    [Fact]
    public void GoalDoorSecretDoorAndEggLoadTheirScenes()
    {
        Begin("english", 2);
        Play("touch goal");
        Assert.Equal("GGJ2018_space", Scene);
        Begin("english");
        Play("touch door");
        Assert.Equal("GGJ2018_clouds", Scene);
        Begin("english");
        Play("touch secret");
        Assert.Equal("GGJ2018_secret", Scene);
        Play("touch egg");
        Assert.Equal("GGJ2018_credits", Scene);
    }

    [Fact]
    public void SceneReloadsThreeSecondsAfterThePlayerIsDestroyed()
    {
        Begin("english", 2);
        // At 2.9 s after the fall the player is still gone. By 3.1 s the clouds scene has reloaded
        // with a new player.
        Play("touch bottom", "wait 2.9");
        Assert.Null(GameObject.Find("player"));
        Play("wait 0.2");
        Assert.NotNull(GameObject.Find("player"));
        Assert.Equal("GGJ2018_clouds", Scene);
    }

    [Fact]
    public void CatPouncesWhenThePlayerComesNearThenDropsItsColliderOnContact()
    {
        Begin("english");
        var cat = GameObject.Find("cat");
        // After 3.1 s plus one second of walking right, the player is still too far away for the
        // cat to react.
        Play("wait 3.1", "hold right 1");
        Assert.Equal("Untagged", cat.tag);
        // Another 0.6 s brings the player close enough, and the cat pounces with the tag, physics,
        // angle, sprite, sound and velocity checked below.
        Play("hold right 0.6");
        Assert.Equal("BumperHazard", cat.tag);
        Assert.True(cat.GetComponent<Rigidbody2D>().simulated);
        Assert.Equal(Quaternion.Euler(0, 0, 43.758f), cat.transform.rotation);
        Assert.Equal("cat_jump", cat.GetComponent<SpriteRenderer>().sprite.name);
        Assert.True(cat.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(new Vector2(-2, 3), cat.GetComponent<Rigidbody2D>().velocity);
        Play("touch cat");
        // A touch right after the pounce keeps the collider. A touch after 0.5 s turns it off.
        Assert.True(cat.GetComponent<PolygonCollider2D>().enabled);
        Play("wait 0.5", "touch cat");
        Assert.False(cat.GetComponent<PolygonCollider2D>().enabled);
    }

    [Fact]
    public void CatIgnoresARayBlockedByAnythingElseAndDropsABoxColliderWithoutAPolygon()
    {
        Begin("english");
        var cat = GameObject.Find("cat");
        // With the hazard moved into the way, the cat does not pounce.
        GameObject.Find("hazard").transform.position = new Vector3(6, 1);
        Play("wait 3.1", "hold right 1.6");
        Assert.Equal("Untagged", cat.tag);
        Begin("english");
        cat = GameObject.Find("cat");
        // A disabled polygon collider does not stop the pounce.
        cat.GetComponent<PolygonCollider2D>().enabled = false;
        Play("wait 3.1", "hold right 1.6");
        Assert.Equal(new Vector2(-2, 3), cat.GetComponent<Rigidbody2D>().velocity);
        Begin("english");
        cat = GameObject.Find("cat");
        // With no polygon collider, the cat turns off its box collider instead on the late touch.
        UnityEngine.Object.Destroy(cat.GetComponent<PolygonCollider2D>());
        var box = cat.AddComponent<BoxCollider2D>();
        Play("wait 3.1", "hold right 1.6", "wait 0.5", "touch cat");
        Assert.False(box.enabled);
    }

    [Fact]
    public void PlatformsMoveBetweenTheirBoundsAndAroundTheirPaths()
    {
        Begin("english", 2);
        var corners = new[] { new Vector3(-8, 0), new Vector3(-8, 2), new Vector3(-6, 2), new Vector3(-6, 0) };
        var visited = new List<int>();
        for (var frame = 0; frame < 400; frame++)
        {
            Play("wait 0.02");
            // A corner counts when the platform is within 0.15 of it on both axes. Repeats of the
            // same corner are skipped, so over 8 s the list records the path 0, 1, 2, 3 and back
            // to 0.
            var corner = Array.FindIndex(corners, c => Math.Abs(c.x - At("straight").x) < 0.15f && Math.Abs(c.y - At("straight").y) < 0.15f);
            if (corner >= 0 && (visited.Count == 0 || visited[^1] != corner)) visited.Add(corner);
        }
        Assert.Equal(new[] { 0, 1, 2, 3, 0 }, visited);

        var circle = Get<CircularMover>("circle");
        foreach (var clockwise in new[] { false, true })
        {
            circle.clockwise = clockwise;
            var angle = circle.angle;
            Play("wait 0.5");
            var offset = At("circle") - new Vector3(4, -4);
            // The circle mover stays 2 units from (4, -4).
            Near(2, (float)Math.Sqrt(offset.x * offset.x + offset.y * offset.y), 0.01f);
            // Its angle grows by half a second times speed, or shrinks when clockwise.
            Near(angle + (clockwise ? -0.5f : 0.5f) * circle.speed, circle.angle, 0.01f);
        }

        Begin("english");
        var xs = new List<double>();
        for (var i = 0; i < 10; i++)
        {
            Play("wait 1");
            xs.Add(Math.Round(At("mover").x));
            Assert.Equal(-1, At("mover").y);
        }
        // Rounded once a second, the mover moves 1 unit per second, turning at 8 and at 4, while y
        // stays at -1.
        Assert.Equal(new double[] { 5, 6, 7, 8, 7, 6, 5, 4, 5, 6 }, xs);
    }

    [Fact]
    public void BeamersFireABeamEveryEightSecondsThatGoesThreeSecondsOn()
    {
        foreach (var (scene, beamer, at) in new[] { (2, "dragon", new Vector3(11, 2)), (4, "ufo", new Vector3(10, 3)) })
        {
            Begin("english", scene);
            // The first beam appears between 7.9 and 8.1 s. It is parented to its beamer at the
            // given spot, is still there at 10.9 s and is gone by 11.2 s.
            Play("wait 7.9");
            Assert.Null(GameObject.Find("beam(Clone)"));
            Play("wait 0.2");
            var beam = GameObject.Find("beam(Clone)").transform;
            Assert.Same(GameObject.Find(beamer).transform, beam.parent);
            Near(at.x, beam.position.x, 0.01f);
            Near(at.y, beam.position.y, 0.01f);
            Play("wait 2.8");
            Assert.NotNull(GameObject.Find("beam(Clone)"));
            Play("wait 0.3");
            Assert.Null(GameObject.Find("beam(Clone)"));
        }
    }
}
