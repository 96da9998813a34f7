/*
 * Registers players against a ranking server started for each test, by clearing PlayerPrefs,
 * setting a highscore and submitting a name in the first-start window. The tests check that a
 * duplicate name is refused, that the board is in the right order and that a higher local score is
 * uploaded.
 */
using UnityEngine;
using Xunit;

public class RankingTests : HostTest
{
    public RankingTests()
    {
        StartRankingServer();
    }

    /// <summary>A new player registers a name on first start, with the highscore they have.</summary>
    void Register(string name, int highscore)
    {
        // Clearing all prefs makes the next Start act as a brand new player, so the name window
        // appears.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("highscore", highscore);
        Start();
        Run("tap OK " + name, "wait 0.1");
    }

    [Fact]
    public void AFreeNameIsRegisteredOnceAndATakenOneIsRefused()
    {
        Register("ann", 25);
        Assert.False(Shown("nameWindow"));
        Assert.Equal("ann", PlayerPrefs.GetString("PlayerName"));
        Start();
        Assert.False(Shown("nameWindow"));
        Assert.Equal("ann", Text("ranking/board/row1/texts/name"));
        Assert.Equal("25", Text("ranking/board/row1/texts/score"));

        // The same name from a fresh player keeps the window open with the taken-name notice, and
        // isPlayer stays 0 until bea is accepted.
        Register("ann", 0);
        Assert.True(Shown("nameWindow/takenName"));
        Assert.True(Shown("nameWindow"));
        Assert.Equal(0, PlayerPrefs.GetInt("isPlayer"));
        Run("tap OK bea");
        Assert.False(Shown("nameWindow"));
        Assert.Equal("bea", PlayerPrefs.GetString("PlayerName"));

        // Points the ranking address at a local port with no server, yet the name cal is still
        // stored and the window closes.
        Host.rankingUrl = "http://127.0.0.1:9/ranking_hash.php";
        Register("cal", 0);
        Assert.False(Shown("nameWindow"));
        Assert.Equal("cal", PlayerPrefs.GetString("PlayerName"));
    }

    [Fact]
    public void TheBoardSortsThePlayersAndFindsMeAndAHigherLocalScoreIsUploadedAtGameOver()
    {
        Register("amy", 50);
        Register("bo", 80);
        Register("cy", 20);
        Register("dee", 60);
        // Only dee, registered last, has prefs now; 90 beats dee's uploaded 60, so ForceUpdate is
        // set while row 2 still shows 60.
        PlayerPrefs.SetInt("highscore", 90);
        Start();

        string[] expected = { "bo 80", "dee 60", "amy 50", "cy 20" };
        for (int i = 0; i < 4; i++)
        {
            string row = "ranking/board/row" + (i + 1) + "/texts/";
            Assert.Equal(expected[i], Text(row + "name") + " " + Text(row + "score"));
        }
        Assert.Equal("4.", Text("ranking/board/row4/texts/place"));
        Assert.True(Shown("ranking/board/row2/marks/me"));
        Assert.False(Shown("ranking/board/row1/marks/me"));
        Assert.Equal("2", Text("ranking/yourPlace"));
        Assert.Equal(1, PlayerPrefs.GetInt("ForceUpdate"));

        Run("tap Play");
        Take(true);
        // Game over clears ForceUpdate, and back in the menu dee tops the board with 90.
        Assert.Equal(0, PlayerPrefs.GetInt("ForceUpdate"));
        Run("tap Menu", "wait 0.1");
        Assert.Equal("dee 90", Text("ranking/board/row1/texts/name") + " " + Text("ranking/board/row1/texts/score"));
    }
}
