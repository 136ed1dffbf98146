/*
 * Checks the limits the game enforces: refused ring jumps, energy held within range, and a pool
 * that adds an object when none is free.
 */
using UnityEngine;
using Xunit;

public class RuleTests : PlayTest {
    [Fact]
    public void JumpsAreRefusedPastTheRingsOrWithoutEnoughEnergy() {
        Press("down");
        Assert.Equal(5, Electron.magnitude, 2);

        // Each jump needs one energy more than it costs: up costs 1, and so does down from the outer ring.
        for (int i = 0; i < 4; i++) {
            Catch("Small Gama Ray");
        }
        // Four rays take the bar from 0.5 to 0.1, short of the 0.2 an up jump needs.
        Press("up");
        Assert.Equal(5, Electron.magnitude, 2);
        Assert.Equal(0.1f, EnergyBar, 3);

        Catch("Medium Energy");
        // With 0.3, two jumps reach 11.3 at 0.1, and the third is refused.
        Press("up");
        Press("up");
        Press("up");
        Assert.Equal(11.3f, Electron.magnitude, 2);
        Press("down");
        Assert.Equal(11.3f, Electron.magnitude, 2);
        Assert.Equal(0.1f, EnergyBar, 3);

        // Down from the middle ring costs 2.
        Catch("Medium Energy");
        Press("down");
        Press("down");
        Assert.Equal(8.15f, Electron.magnitude, 2);
        Assert.Equal(0.2f, EnergyBar, 3);
    }

    [Fact]
    public void EnergyStaysBetweenZeroAndItsMaximum() {
        for (int i = 0; i < 3; i++) {
            Catch("Medium Energy");
        }
        Assert.Equal(1, EnergyBar, 3);

        for (int i = 0; i < 11; i++) {
            Catch("Small Gama Ray");
        }
        // Eleven tenths off a full bar would reach -0.1; it stops at 0.
        Assert.Equal(0, EnergyBar, 3);
    }

    [Fact]
    public void AFullPoolGrowsByOne() {
        StartGame();
        Transform spawned = Assert.Single(InFlight(Tags.energyTag)).transform;
        // Ten energy objects are held at x = 100 while 6.1 s of play brings another spawn.
        spawned.position = new Vector3(100, 0, 0);
        for (int i = 1; i < 10; i++) {
            PutInPlay("Small Energy", new Vector3(100, i, 0));
        }

        Program.Play("none", 6.1f);
        Assert.Equal(51, GameObject.Find("Objects").transform.childCount);
        Assert.Equal(11, InFlight(Tags.energyTag).Length);
    }
}
