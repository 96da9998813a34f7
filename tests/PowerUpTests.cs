/*
 * Plays rounds through the host and checks power-ups, treating one as collected when its sprite is
 * cleared. One test lets a power-up fall past, then collects until power numbers 0 to 3 have each
 * shown their effect, checking after each that everything is reset. The other test times number 0
 * with a shop upgrade set.
 */
using UnityEngine;
using Xunit;

public class PowerUpTests : HostTest
{
    /// <summary>
    /// Returns the active children of the powerups object in child order, leaving out inactive
    /// ones.
    /// </summary>
    static List<GameObject> Falling()
    {
        List<GameObject> active = new List<GameObject>();
        Transform powerups = Find("powerups").transform;
        for (int i = 0; i < powerups.childCount; i++)
        {
            if (powerups.GetChild(i).gameObject.activeSelf) active.Add(powerups.GetChild(i).gameObject);
        }
        return active;
    }

    GameObject Next()
    {
        Assert.True(WaitFor(() => Falling().Count > 0));
        return Falling()[0];
    }

    /// <summary>Steers into the next power-up until it is collected, and returns its script.</summary>
    powerUpScript Collect()
    {
        GameObject power = Next();
        SteerTo(power);
        // A collected power-up has its sprite set to null, while a missed one keeps its sprite, as
        // the first test checks.
        Assert.True(WaitFor(() => power.GetComponent<SpriteRenderer>().sprite == null, 8));
        return power.GetComponent<powerUpScript>();
    }

    [Fact]
    public void EachPowerUpTakesEffectOneAtATimeAndTheStopperRemovesAMissedOne()
    {
        Play(true);

        GameObject missed = Next();
        // Touches the side opposite the power-up's x, so the player moves away from it; for
        // example, x = 1.3 gives touch -2.5.
        Run("touch " + (missed.transform.position.x > 0 ? "-2.5" : "2.5"));
        Assert.True(WaitFor(() => !missed.activeSelf, 8));
        Assert.NotNull(missed.GetComponent<SpriteRenderer>().sprite);
        Assert.False(missed.GetComponent<powerUpScript>().Indicator.activeSelf);

        // Indexed by powerNumber, so a number outside 0 to 3 throws; the loop ends only once each
        // of the four has been collected.
        bool[] seen = new bool[4];
        while (!(seen[0] && seen[1] && seen[2] && seen[3]))
        {
            powerUpScript power = Collect();
            switch (power.powerNumber)
            {
                case 0:
                    Run("wait 1");
                    Assert.Equal(5, Find("Player").transform.localScale.x);
                    Assert.True(Controller<ScoreMenager>().isImmortal);
                    break;
                case 1:
                    Run("touch 2", "wait 0.5");
                    // With power 1, a touch at 2 moves the player to -2, compared to two decimal
                    // places.
                    Assert.Equal(-2, Find("Player").transform.position.x, 2);
                    break;
                case 2:
                    Assert.Equal(5, Controller<ScoreMenager>().multi);
                    Assert.Equal(5, Find("ScoreDisplayer").GetComponent<scoreDisplayer>().multi);
                    break;
                case 3:
                    Run("wait 0.5");
                    Transform items = Find("Items").transform;
                    for (int i = 0; i < items.childCount; i++)
                    {
                        GameObject item = items.GetChild(i).gameObject;
                        if (item.activeSelf) Assert.Equal("apple", item.GetComponent<SpriteRenderer>().sprite.name);
                    }
                    break;
            }
            seen[power.powerNumber] = true;
            Assert.True(power.Indicator.activeSelf);
            // While an effect lasts, only the collected power-up stays active, so no second one
            // falls.
            Assert.Single(Falling());
            Assert.True(WaitFor(() => !power.gameObject.activeSelf, 15));
            Assert.Equal("fade", power.Indicator.GetComponent<Animator>().lastTrigger);
            Assert.False(power.Indicator.activeSelf);
            // Once the power-up deactivates, every effect from the cases above must be back to its
            // default, whichever one was collected.
            Assert.Equal(1, Find("Player").transform.localScale.x);
            Assert.False(Controller<ScoreMenager>().isImmortal);
            Assert.Equal(1, Controller<ScoreMenager>().multi);
            Assert.Equal(1, Find("Player").GetComponent<touchControls>().side);
            Assert.False(Find("Items/item1").GetComponent<itemScript>().overrideRandom);
        }
    }

    [Fact]
    public void EnlargeLastsAsLongAsTheShopSays()
    {
        PlayerPrefs.SetInt("enlargeUpgrade", 1);
        Play(true);
        powerUpScript power = Collect();
        // Each other power-up is left to run out before the next is collected, since only one is
        // active at a time.
        while (power.powerNumber != 0)
        {
            Assert.True(WaitFor(() => !power.gameObject.activeSelf, 15));
            power = Collect();
        }

        // With the upgrade, the effect still holds after waiting 7.8 and has ended 3 later.
        Run("wait 7.8");
        Assert.True(Controller<ScoreMenager>().isImmortal);
        Assert.True(power.Indicator.activeSelf);
        Run("wait 3");
        Assert.False(Controller<ScoreMenager>().isImmortal);
    }
}
