/*
 * Drives the game with named keys held for set times through Program.Play, then checks what a
 * player would see: texts, energy bar fill, nucleus texture, positions and pooled objects. The
 * base class reloads the scene with random seed 1 before each test, so spawn radius, score and
 * pool counts repeat between runs. StartGame, Press, PutInPlay and Catch are combined into each
 * scenario, from the start screen through steering, ring jumps, catches and nucleus hits to Game
 * Over and a restart.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class JobTests : PlayTest {
    [Fact]
    public void StartScreenBlinksUntilAKeyThenFadesAndTheGameStarts() {
        bool shown = false, hidden = false;
        // 150 frames of 1/60 s make 2.5 s, long enough to see the prompt both shown and hidden,
        // which is the blink.
        for (int i = 0; i < 150; i++) {
            Program.Play("none", frame);
            if (Program.VisibleTexts().Contains("Press any key"))
                shown = true;
            else
                hidden = true;
        }
        Assert.True(shown && hidden);
        // Before any key, the score stays at 0 and nothing spawns.
        Assert.Equal("0", Text("Score Text"));
        Assert.Empty(InFlight(Tags.energyTag));

        Program.Play("space", 0.1f);
        // The key is seen at the end of a blink cycle, then the screen fades for half a second.
        Program.Play("none", 2.5f);
        Assert.Null(GameObject.Find("Start Screen"));
        Assert.DoesNotContain("Press any key", Program.VisibleTexts());
        Assert.True(ScoreShown > 0);
        Assert.NotEmpty(InFlight(Tags.energyTag));
    }

    [Fact]
    public void RightTurnsTheElectronClockwiseAndLeftBack() {
        // On the inner ring of radius 5, a quarter second of right ends below y = -3, and half a
        // second of left carries the electron past its start to above y = 3.
        Program.Play("right", 0.25f);
        Assert.True(Electron.y < -3);
        Program.Play("left", 0.5f);
        Assert.True(Electron.y > 3);
        Assert.Equal(5, Electron.magnitude, 2);
    }

    [Fact]
    public void RingJumpsCostEnergyLightTheRingAndPulseAwayGammaRays() {
        GameObject ray = PutInPlay("Small Gama Ray", new Vector3(8.15f, 3, 0));

        // One tap moves the electron from radius 5 to 8.15 and costs one tenth of the bar: 0.5 to
        // 0.4.
        Press("up");
        Assert.Equal(8.15f, Electron.magnitude, 2);
        Assert.Equal(0.4f, EnergyBar, 3);
        Assert.Equal(0.3f, GameObject.Find("Ring 1").GetComponent<SpriteRenderer>().color.a);
        Assert.Equal(1, GameObject.Find("Ring 2").GetComponent<SpriteRenderer>().color.a);
        // Pushed away at its own speed, whatever its distance from the pulse.
        float pushed = (ray.transform.position - Electron).magnitude;
        Program.Play("none", 1);
        // The gap grows by 5 in one second, so the ray moves at 5 units a second.
        Assert.Equal(5, (ray.transform.position - Electron).magnitude - pushed, 1);

        // Down from the middle ring costs 2.
        Press("down");
        Assert.Equal(5, Electron.magnitude, 2);
        // From 0.4, the 2 this costs leaves 0.2.
        Assert.Equal(0.2f, EnergyBar, 3);
        Assert.Equal(1, GameObject.Find("Ring 1").GetComponent<SpriteRenderer>().color.a);
    }

    [Fact]
    public void ObjectsSpawnOnTheOuterCircleAndHeadForTheNucleus() {
        StartGame();
        BaseObject energy = Assert.Single(InFlight(Tags.energyTag));
        float spawnedAt = energy.transform.position.magnitude;
        // With seed 1, the first energy spawns about 16 units out, and one second later it is 11,
        // closing at 5 units a second.
        Assert.Equal(16, spawnedAt, 0);
        Program.Play("none", 1);
        Assert.Equal(spawnedAt - 5, energy.transform.position.magnitude, 1);

        Program.Play("none", 12);
        Assert.NotEmpty(InFlight(Tags.gamaTag));
        // Five pools of ten, reused rather than grown.
        Assert.Equal(50, GameObject.Find("Objects").transform.childCount);
    }

    [Fact]
    public void TheElectronCatchesEnergyAndGammaRays() {
        StartGame();
        int score = ScoreShown;

        // Small Energy adds a tenth (0.5 to 0.6) and 50 points.
        Catch("Small Energy");
        Assert.Equal(0.6f, EnergyBar, 3);
        Assert.Equal(score + 50, ScoreShown);

        Catch("Medium Energy");
        // Medium Energy adds two tenths: 0.6 to 0.8.
        Assert.Equal(0.8f, EnergyBar, 3);

        GameObject ray = Catch("Big Gama Ray");
        // A Big Gama Ray takes a tenth, gives no points and is put back in its pool.
        Assert.Equal(0.7f, EnergyBar, 3);
        Assert.Equal(score, ScoreShown);
        Assert.False(ray.activeSelf);
    }

    [Fact]
    public void AGammaRayHitsTheNucleusAndIsSentBackOut() {
        StartGame();
        // The atom starts at 10 life, shown with the texture "Damage 5".
        Assert.Equal("10", Text("Atom Life Text"));
        Assert.Equal("Damage 5", NucleusTexture);

        PutInPlay("Small Gama Ray", Vector3.zero);
        Program.Play("none", frame);
        Assert.Equal("9", Text("Atom Life Text"));
        // One hit takes life to 9 and the texture to "Damage 4".
        Assert.Equal("Damage 4", NucleusTexture);
        Transform sentOut = Assert.Single(InFlight(Tags.gamaTag)).transform;
        // The ray now moves outward: about 2 units out after a frame, 4 to 5 after half a second.
        Assert.InRange(sentOut.position.magnitude, 2, 2.2f);
        Program.Play("none", 0.5f);
        Assert.InRange(sentOut.position.magnitude, 4, 5);

        // Beyond 30 units a ray leaves play.
        sentOut.position = sentOut.position.normalized * 29.95f;
        Program.Play("none", 0.1f);
        Assert.Empty(InFlight(Tags.gamaTag));

        int score = ScoreShown;
        // Energy reaching the nucleus scores 50 instead of doing damage.
        PutInPlay("Small Energy", Vector3.zero);
        Program.Play("none", frame);
        Assert.Equal(score + 50, ScoreShown);
    }

    [Fact]
    public void TheScoreCountsTenASecondBesideAtomLifeAndEnergy() {
        Assert.Equal(new[] { "0", "10", "Press any key" }, Program.VisibleTexts());
        // The bar starts half full.
        Assert.Equal(0.5f, EnergyBar);
        StartGame();
        // Counting starts at 10, then adds 10 a second: 2 s later it reads 30.
        Assert.Equal("10", Text("Score Text"));
        Program.Play("none", 2);
        Assert.Equal("30", Text("Score Text"));
    }

    [Fact]
    public void AtNoHealthTheAtomExplodesTheGameEndsAndAKeyStartsAgain() {
        StartGame();
        TextWriter console = Console.Out;
        var output = new StringWriter();
        // Console output is captured to count the effect and sound lines, and restored in finally
        // so later tests print normally.
        Console.SetOut(output);
        try {
            PutInPlay("Small Gama Ray", Vector3.zero);
            // Every frame, each gamma ray is put back on the nucleus, so a hit lands until life
            // reads 0.
            while (Text("Atom Life Text") != "0") {
                foreach (BaseObject ray in InFlight(Tags.gamaTag)) {
                    ray.transform.position = Vector3.zero;
                }
                Program.Play("none", frame);
            }
            // Health below 0 keeps the last texture and explodes no more.
            GameObject.Find("Nucleus").GetComponent<AtomStats>().RemoveHealth(1);
            Assert.Equal("0", Text("Atom Life Text"));
            Assert.Equal("Damage 0", NucleusTexture);

            int score = ScoreShown;
            float proton = GameObject.Find("Proton 1").transform.position.magnitude;
            // A steering key held through Game Over does not bring the start screen back.
            Program.Play("left", 15);
            Assert.True(GameObject.Find("Proton 1").transform.position.magnitude > proton + 10);
            Assert.Equal(score, ScoreShown);
            Assert.Empty(InFlight(Tags.gamaTag));
            // The first two texts are skipped; the rest must be the Game Over screen with the
            // frozen score.
            Assert.Equal(new[] { "Game Over", "Score: " + score, "Press any key" }, Program.VisibleTexts().Skip(2));
        }
        finally {
            Console.SetOut(console);
        }
        string[] lines = output.ToString().Split('\n');
        // Exactly one explosion and one explode sound, despite the extra RemoveHealth call.
        Assert.Single(lines, "effect: Explosion");
        Assert.Single(lines, "sound: explode");

        // After Game Over, space brings back the start screen with score 0 and life 10.
        Program.Play("space", 0.1f);
        Assert.Equal(new[] { "0", "10", "Press any key" }, Program.VisibleTexts());
    }

    [Fact]
    public void TheMusicStaysThroughARestartOnce() {
        DontDestroy music = Assert.Single(GameObject.FindObjectsOfType<DontDestroy>());
        Program.Load();
        // Loading again keeps the same music object instead of adding a second.
        Assert.Same(music, Assert.Single(GameObject.FindObjectsOfType<DontDestroy>()));
    }
}
