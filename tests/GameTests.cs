/*
 * Plays rounds of the game scene through the host's touch, tap and wait commands and checks
 * steering, scrolling rows, eating and its pay, hats and traps, game over with the ranking upload,
 * the cloak, pause and the worn skin. Each test starts from the state that HostTest's constructor
 * resets, so prefs set at the top of a test are the only saved data. Play(true) stops items from
 * killing and hides the traps, so a round can't end by accident.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests : HostTest
{
    [Fact]
    public void TouchSteersThePlayerWithinTheBordersUnlessPaused()
    {
        Play(true);
        Transform player = Find("Player").transform;

        // Half a second lets the player reach the touched x while its height stays at -5; the last
        // argument is the number of decimal places compared.
        Run("touch 1.5", "wait 0.5");
        Assert.Equal(1.5f, player.position.x, 2);
        Assert.Equal(-5f, player.position.y, 2);
        // A touch past the left edge leaves the player at the border, -2.5.
        Run("touch -9", "wait 0.5");
        Assert.Equal(-2.5f, player.position.x, 2);

        Run("tap pause", "touch 1", "wait 0.5");
        Assert.Equal(-2.5f, player.position.x, 2);
    }

    [Fact]
    public void RowsScrollFasterOverTimeWithOneTextureSet()
    {
        Play(true);
        Run("wait 0.1");
        Transform floor = Find("floor/floor5").transform;
        float y = floor.position.y;
        // Rows start at 3 units per second; by about 5.3 s of play gameSpeed has risen to 3.15,
        // and the highest floor row falls that far over the next second.
        Run("wait 1");
        Assert.Equal(3f, y - floor.position.y, 2);

        Run("wait 4.2");
        Assert.Equal(3.15f, Controller<gameSettings>().gameSpeed, 3);
        Transform highest = Find("floor/floor1").transform;
        for (int i = 2; i <= 5; i++)
        {
            Transform row = Find("floor/floor" + i).transform;
            if (row.position.y > highest.position.y) highest = row;
        }
        y = highest.position.y;
        Run("wait 1");
        Assert.Equal(3.15f, y - highest.position.y, 2);

        int set = Controller<gameSettings>().textureNumber;
        // All fifteen rows of floor, tables and chairs carry sprites named with the same
        // textureNumber.
        foreach (string row in new string[] { "floor/floor", "tables/tables", "chairs/chairs" })
        {
            for (int i = 1; i <= 5; i++)
            {
                Assert.EndsWith(set + "", Find(row + i).GetComponent<SpriteRenderer>().sprite.name);
            }
        }
    }

    [Fact]
    public void EatingScoresWithEveryMultiplierAndPaysWithGoldMulti()
    {
        PlayerPrefs.SetInt("scoreMulti", 1);
        PlayerPrefs.SetInt("goldMulti", 2);
        PlayerPrefs.SetInt("prestigeUpgrade", 1);
        PlayerPrefs.SetInt("score", 2);
        Play(true);
        Assert.True(WaitFor(() => ActiveItems() == 4, 1));

        itemScript.Item food = Take(false);

        // The expected factor multiplies 1.25 for scoreMulti level 1 and 1.2 for prestige level 1,
        // the values the menu shop shows, by 2 for the score pref; the shown score is scoreValue
        // times this factor, rounded up.
        float scoreMulti = (1 + 0.25f) * 1.2f * 2;
        Assert.Equal("Score: " + Mathf.CeilToInt(food.scoreValue * scoreMulti), Text("score"));
        int gain = Controller<moneyManager>().gain;
        // The pay must lie between minMoney and maxMoney, each scaled by 1.8 with goldMulti at 2
        // and rounded up, and the money label shows it exactly.
        Assert.InRange(gain, Mathf.CeilToInt(food.minMoney * 1.8f), Mathf.CeilToInt(food.maxMoney * 1.8f));
        Assert.Equal(gain + "$", Text("money"));
        Assert.Contains(Find("ScoreDisplayer").GetComponent<scoreDisplayer>().texts, t => t.gameObject.activeSelf && t.text == Mathf.CeilToInt(food.scoreValue * scoreMulti) + "");
        Assert.Equal("eat", Find("Player").GetComponent<Animator>().lastTrigger);
        Assert.True(Find("Player").GetComponent<AudioSource>().played);
        Assert.True(WaitFor(() => ActiveItems() == 4, 2));
    }

    static int ActiveItems()
    {
        Transform items = Find("Items").transform;
        int count = 0;
        for (int i = 0; i < items.childCount; i++)
        {
            if (items.GetChild(i).gameObject.activeSelf) count++;
        }
        return count;
    }

    [Fact]
    public void TrapsAndDeadlyItemsCostAHatAndALife()
    {
        PlayerPrefs.SetInt("level", 1);
        Play(true, true);
        Assert.Equal("hat1", Find("Player/hat").GetComponent<SpriteRenderer>().sprite.name);

        GameObject trap = null;
        // GameObject.Find sees only active objects, so this waits for trap1 to become active, with
        // a warning shown on one side.
        Assert.True(WaitFor(() => (trap = GameObject.Find("trap1")) != null));
        Assert.True(Shown("traps/warningLeft") || Shown("traps/warningRight"));
        SteerTo(trap);
        // Being hit by the trap costs the hat: hat1 becomes hat0, lostHat shows the lost hat for
        // under a second, and the game goes on.
        Assert.True(WaitFor(() => !trap.activeSelf, 6));
        Assert.Equal("hat0", Find("Player/hat").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("hat1", Find("Player/hat/lostHat").GetComponent<SpriteRenderer>().sprite.name);
        Assert.True(Shown("Player/hat/lostHat"));
        Assert.False(Shown("gameOver"));
        Run("wait 1");
        Assert.False(Shown("Player/hat/lostHat"));

        // In a new round items can kill, and taking a deadly one must still leave hat0 without a
        // game over.
        Play();
        Take(true);
        Assert.Equal("hat0", Find("Player/hat").GetComponent<SpriteRenderer>().sprite.name);
        Assert.False(Shown("gameOver"));
    }

    [Fact]
    public void GameOverSumsUpSavesAndUploadsTheHighscoreAndReturnsToTheMenu()
    {
        StartRankingServer();
        PlayerPrefs.SetString("PlayerName", "gus");
        PlayerPrefs.SetInt("isPlayer", 1);
        PlayerPrefs.SetInt("playCount", 3);
        PlayerPrefs.SetInt("score", 2);
        PlayerPrefs.SetInt("money", 50);
        Play();
        Take(false);
        Take(true);

        int score = PlayerPrefs.GetInt("highscore");
        int gain = Controller<moneyManager>().gain;
        Assert.True(score > 0);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("Score: " + score, Text("gameOver/scoreSummary"));
        Assert.Equal(gain + "$", Text("gameOver/moneySummary"));
        Assert.True(Shown("gameOver/newHighscore"));
        Assert.False(Shown("pause"));
        Assert.Contains("Ad shown: rewardedVideo", printed);
        // playCount rises from 3 to 4, and the score pref of 2 drops back to 1 after this round.
        Assert.Equal(4, PlayerPrefs.GetInt("playCount"));
        Assert.Equal(1, PlayerPrefs.GetInt("score"));

        // Doubling the pay and returning to the menu restarts time, adds twice the gain to the 50$
        // held, and shows the uploaded name and highscore on the board's first row.
        Run("tap double");
        Assert.Equal(gain * 2 + "$", Text("gameOver/moneySummary"));
        Run("tap Menu", "wait 0.1");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(50 + gain * 2 + "$", Text("money"));
        Assert.Equal("gus", Text("ranking/board/row1/texts/name"));
        Assert.Equal(score + "", Text("ranking/board/row1/texts/score"));
    }

    [Fact]
    public void TheCloakHidesThePlayerForItsDurationThenCoolsDown()
    {
        Play();
        Assert.False(Shown("cloak/useCloak"));
        Assert.Equal("no cloaks", Text("cloak/cloakCooldown"));

        PlayerPrefs.SetInt("cloakUpgrade", 1);
        Play(true);
        Run("wait 0.1", "tap useCloak");
        SpriteRenderer body = Find("Player/Default/body").GetComponent<SpriteRenderer>();
        Assert.False(Find("Player").GetComponent<CapsuleCollider2D>().enabled);
        Assert.False(Find("Player/Default/body").GetComponent<CapsuleCollider2D>().enabled);
        Assert.Equal(0.3f, body.color.a);
        Assert.False(Shown("cloak/useCloak"));
        Assert.Equal("cloak again in 10s", Text("cloak/cloakCooldown"));
        Assert.Equal(0, PlayerPrefs.GetInt("cloakUpgrade"));

        // The cloak has worn off by 4.1 s, when 5.9 s of the 10 s cooldown remain, shown as 6s.
        Run("wait 4.1");
        Assert.True(Find("Player").GetComponent<CapsuleCollider2D>().enabled);
        Assert.Equal(1f, body.color.a);
        Assert.Equal("cloak again in 6s", Text("cloak/cloakCooldown"));
        Run("wait 6");
        Assert.True(Shown("cloak/useCloak"));
    }

    [Fact]
    public void PauseStopsTheGameAndResumesIt()
    {
        Play(true);
        Run("wait 1", "tap pause");
        Transform floor = Find("floor/floor5").transform;
        float y = floor.position.y;
        Assert.Equal(0, Time.timeScale);
        Run("wait 1");
        Assert.Equal(y, floor.position.y);

        Run("tap pause", "wait 0.5");
        Assert.Equal(1, Time.timeScale);
        Assert.True(floor.position.y < y);
    }

    [Fact]
    public void TheSkinEquippedInTheMenuIsWornInTheGame()
    {
        PlayerPrefs.SetInt("money", 500);
        Start();
        // Buying Swimsuit also equips it, so the round shows that skin and hides Default.
        Run("tap Swimsuit", "tap Play", "wait 0.1");

        Assert.True(Shown("Player/Swimsuit"));
        Assert.False(Shown("Player/Default"));
    }
}
