/*
 * Drives the Menu through the host's tap commands and checks the shop, prestige, skins, cloaks,
 * the gold and score ads, sound, the menu animation, the social link and loading the game. Each
 * test seeds PlayerPrefs before Start, and calling Start again rebuilds the menu from prefs kept
 * in memory for the run.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class MenuTests : HostTest
{
    [Fact]
    public void ShopUpgradesAreBoughtUntilSoldOutAndNeedTheMoney()
    {
        PlayerPrefs.SetInt("money", 1000);
        Start();

        Run("tap scoreMulti");
        Assert.Equal("900$", Text("money"));
        Assert.Equal(1, PlayerPrefs.GetInt("scoreMulti"));
        Assert.Equal("200$", Text("shop/scoreMulti/cost"));
        Assert.Equal("scoreMulti level 1", Text("shop/scoreMulti/description"));
        Assert.Equal("scoreMulti1", Find("shop/scoreMulti/image").GetComponent<Image>().sprite.name);
        Assert.Equal("x1.25", Text("shop/scoreMulti/value"));

        // Levels 2 and 3 cost 200$ and 300$, leaving 1000 - 100 - 200 - 300 = 400$; the last tap
        // finds scoreMulti sold out and takes nothing.
        Run("tap scoreMulti", "tap scoreMulti", "tap scoreMulti");
        Assert.Equal("SOLD OUT!", Text("shop/scoreMulti/cost"));
        Assert.Equal(3, PlayerPrefs.GetInt("scoreMulti"));
        Assert.Equal("400$", Text("money"));

        // Level 1 costs 300$; the second tap is refused, as the 100$ left is short of the next
        // 600$.
        Run("tap level", "tap level");
        Assert.Equal(1, PlayerPrefs.GetInt("level"));
        Assert.Equal("100$", Text("money"));
        Assert.Equal("600$", Text("shop/level/cost"));
    }

    [Fact]
    public void PrestigeKeepsTheRecordsAndWipesTheRest()
    {
        PlayerPrefs.SetString("PlayerName", "pat");
        PlayerPrefs.SetInt("isPlayer", 1);
        PlayerPrefs.SetInt("playCount", 5);
        PlayerPrefs.SetInt("highscore", 70);
        PlayerPrefs.SetInt("audio", 0);
        PlayerPrefs.SetInt("money", 6000);
        PlayerPrefs.SetInt("scoreMulti", 2);
        PlayerPrefs.SetInt("cloakUpgrade", 3);
        Start();

        // Prestige keeps the name, player flag, play count, highscore and sound setting, and wipes
        // upgrades and money, so prices start again at 100$.
        Run("tap prestigeUpgrade");

        Assert.Equal(1, PlayerPrefs.GetInt("prestigeUpgrade"));
        Assert.Equal("pat", PlayerPrefs.GetString("PlayerName"));
        Assert.Equal(1, PlayerPrefs.GetInt("isPlayer"));
        Assert.Equal(5, PlayerPrefs.GetInt("playCount"));
        Assert.Equal(70, PlayerPrefs.GetInt("highscore"));
        // The default of 1 makes this prove that a stored 0 was kept.
        Assert.Equal(0, PlayerPrefs.GetInt("audio", 1));
        Assert.Equal(0, PlayerPrefs.GetInt("scoreMulti"));
        Assert.Equal(0, PlayerPrefs.GetInt("cloakUpgrade"));
        Assert.Equal(0, PlayerPrefs.GetInt("money"));
        Assert.Equal("0$", Text("money"));
        Assert.Equal("100$", Text("shop/scoreMulti/cost"));
        Assert.Equal("x1.2", Text("shop/prestigeUpgrade/value"));
    }

    [Fact]
    public void SkinsAreBoughtOnceAndEquipped()
    {
        PlayerPrefs.SetInt("money", 400);
        Start();
        Assert.Equal("owned", Text("skins/Default/price"));
        Assert.Equal("500$", Text("skins/Swimsuit/price"));
        // 400$ is short of the 500$ price, so nothing is bought or equipped.
        Run("tap Swimsuit");
        Assert.False(Shown("skins/Swimsuit/equipped"));
        Assert.Equal("400$", Text("money"));

        PlayerPrefs.SetInt("money", 600);
        Start();
        Run("tap Swimsuit");
        Assert.True(Shown("skins/Swimsuit/equipped"));
        Assert.Equal("Swimsuit", PlayerPrefs.GetString("CurrentSkin"));
        Assert.Equal("100$", Text("money"));

        Run("tap Default");
        Assert.True(Shown("skins/Default/equipped"));
        Assert.False(Shown("skins/Swimsuit/equipped"));
        Run("tap Swimsuit");
        Assert.True(Shown("skins/Swimsuit/equipped"));
        Assert.Equal("100$", Text("money"));
    }

    [Fact]
    public void CloaksAreBoughtWhileTheMoneyLasts()
    {
        PlayerPrefs.SetInt("money", 500);
        Start();
        Assert.Equal("200$", Text("cloak/cloakPrice"));

        // At 200$ each, 500$ buys two cloaks, and the third tap is refused.
        Run("tap cloak", "tap cloak", "tap cloak");

        Assert.Equal("Cloaks: 2", Text("cloak/cloakCount"));
        Assert.Equal(2, PlayerPrefs.GetInt("cloakUpgrade"));
        Assert.Equal("100$", Text("money"));
    }

    [Theory]
    [InlineData(0, 3000)]
    [InlineData(20000, 24000)]
    [InlineData(100000, 115000)]
    public void TheGoldAdPaysByTheMoneyTierOncePerRound(int money, int after)
    {
        PlayerPrefs.SetInt("money", money);
        Start();
        // Pay by tier: +3000 from 0$, +4000 from 20000$ and +15000 from 100000$; a second tap in
        // the same menu pays nothing.
        Run("tap gold");
        Assert.Equal(after + "$", Text("money"));
        Assert.Equal(after, PlayerPrefs.GetInt("money"));
        Assert.True(Shown("goldAd/goldLater"));
        Run("tap gold");
        Assert.Equal(after + "$", Text("money"));
    }

    [Fact]
    public void TheScoreAdWaitsItsRoundsAndAFailedAdSaysSo()
    {
        Start();
        // With no rounds played the score ad is held back; after two rounds it can be watched,
        // which sets the score pref to 2 and holds it back again.
        Assert.True(Shown("scoreAd/scoreLater"));
        PlayerPrefs.SetInt("playCount", 2);
        Start();
        Run("tap score");
        Assert.Equal(2, PlayerPrefs.GetInt("score"));
        Assert.True(Shown("scoreAd/scoreLater"));

        // A failed ad shows noAds and pays nothing.
        Advertisement.result = ShowResult.Failed;
        Run("tap gold");
        Assert.True(Shown("noAds"));
        Assert.Equal("0$", Text("money"));
    }

    [Fact]
    public void SoundIsTurnedOffAndOnAndKept()
    {
        Start();
        Assert.True(Shown("mute"));
        Run("tap mute");
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal(0, PlayerPrefs.GetInt("audio"));

        // The audio pref set to 0 above is read back by the rebuilt menu, which starts muted.
        Start();
        Assert.Equal(0, AudioListener.volume);
        Assert.True(Shown("unmute"));
        Run("tap unmute");
        Assert.Equal(1, AudioListener.volume);
        Assert.True(Shown("mute"));
    }

    [Fact]
    public void TheMenuAnimationShowsAndHidesItsChildrenInTurn()
    {
        // At 1 s burger and pizza show without cake; at 2.6 s cake has replaced burger, which is
        // back by 3.1 s.
        Start();
        Run("wait 1");
        Assert.True(Shown("menuAnimation/burger") && Shown("menuAnimation/pizza"));
        Assert.False(Shown("menuAnimation/cake"));
        Run("wait 1.6");
        Assert.False(Shown("menuAnimation/burger"));
        Assert.True(Shown("menuAnimation/cake"));
        Run("wait 0.5");
        Assert.True(Shown("menuAnimation/burger"));
    }

    [Fact]
    public void TheSocialButtonOpensThePage()
    {
        Start();
        // OpenURL only prints the address, which the test then reads from the host's output.
        Run("tap social");
        Assert.Contains("OpenURL: https://example.com/our-page", printed);
    }

    [Fact]
    public void PlayLoadsTheGameAndAButtonOffScreenIsRefused()
    {
        PlayerPrefs.SetInt("highscore", 12);
        Start();
        Run("tap pause");
        Assert.Contains("There is no button \"pause\" on screen.", printed);

        // Play swaps the menu for the game scene, whose highscore label reads the saved 12.
        Run("tap Play", "wait 0.1");

        Assert.NotNull(GameObject.Find("Player"));
        Assert.Null(GameObject.Find("shop"));
        Assert.Equal("Highscore: 12", Text("highscore"));
    }
}
