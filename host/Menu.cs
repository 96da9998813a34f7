// The Menu scene, built in code as the engine's scene file would hold it: objects, components, the
// values the scripts read, blank named sprites, and each button wired to the calls of its onClick.
using UnityEngine;
using UnityEngine.UI;

public static partial class Host
{
    // Shop rows: the upgrade key, the first cost and the number of levels; each next level costs
    // one more first cost, and the last level's cost is 0 (SOLD OUT).
    static string[] upgrades = { "scoreMulti", "goldMulti", "level", "enlargeUpgrade", "scoreUpgrade", "foodVision", "prestigeUpgrade" };
    static int[] firstCosts = { 100, 100, 300, 200, 200, 150, 5000 };
    /// <summary>
    /// These three arrays are read by the same index, so a row added to one needs entries in the
    /// others. Game.cs also reads levels[2] for its hat count.
    /// </summary>
    static int[] levels = { 4, 4, 3, 4, 4, 5, 3 };

    /// <summary>
    /// Builds the Menu scene for Engine.Load, which sends Awake and OnEnable only after this method
    /// returns.
    /// </summary>
    static void Menu()
    {
        GameObject controller = Make("GameController");
        controller.tag = "GameController";
        // The money label is empty until the updater fills it, with "$" after the value.
        textUpdater money = Updater(Label("money", null, ""), "", "$");

        moneyManager MM = controller.AddComponent<moneyManager>();
        MM.useUpdater = true;
        MM.TU = money;
        shopManager shop = controller.AddComponent<shopManager>();
        prestigeSystem prestige = controller.AddComponent<prestigeSystem>();
        SkinSystem skins = controller.AddComponent<SkinSystem>();
        CloakBuy cloaks = controller.AddComponent<CloakBuy>();
        adsManager ads = controller.AddComponent<adsManager>();
        audioManager audio = controller.AddComponent<audioManager>();
        sceneSwitch scenes = controller.AddComponent<sceneSwitch>();

        GameObject shopPanel = Make("shop");
        // shop.items follows the order of upgrades.
        shop.items = new shopManager.Items[upgrades.Length];
        for (int i = 0; i < upgrades.Length; i++)
        {
            // Copying the key inside the loop gives each button's lambda its own value. Capturing
            // the loop variable i instead would leave every lambda with its final value, which is
            // past the end of the arrays.
            string key = upgrades[i];
            GameObject row = MakeButton(key, shopPanel, "", s => shop.Upgrade(key));
            shopManager.Items item = new shopManager.Items();
            item.name = key;
            item.costs = new int[levels[i]];
            item.texts = new string[levels[i]];
            for (int level = 0; level < levels[i]; level++)
            {
                // scoreMulti, with a first cost of 100 and 4 levels, costs 100, 200 and 300, then
                // 0. prestigeUpgrade, with 5000 and 3 levels, costs 5000 and 10000, then 0.
                item.costs[level] = level < levels[i] - 1 ? firstCosts[i] * (level + 1) : 0;
                // The texts read like "goldMulti level 0", one per level.
                item.texts[level] = key + " level " + level;
            }
            item.sprites = Blanks(key, levels[i]);
            item.renderer = Make("image", row).AddComponent<Image>();
            item.costText = Label("cost", row, "");
            item.descriptionText = Label("description", row, "");

            // For the value label, enlargeUpgrade and scoreUpgrade show "lasts " before and "s"
            // after, and the others show "x" before. level and foodVision use 1 and the others
            // 0.25. prestige is set only for prestigeUpgrade.
            debugDisplay value = Label("value", row, "").gameObject.AddComponent<debugDisplay>();
            value.nameS = key;
            value.powerUps = key == "enlargeUpgrade" || key == "scoreUpgrade";
            value.prestige = key == "prestigeUpgrade";
            value.value = key == "level" || key == "foodVision" ? 1 : 0.25f;
            value.beforeText = value.powerUps ? "lasts " : "x";
            value.afterText = value.powerUps ? "s" : "";
            item.valueDisplay = value;
            shop.items[i] = item;
        }

        GameObject skinPanel = Make("skins");
        skins.boughtString = "owned";
        // Default costs 0 and Swimsuit costs 500. The tab names match the skin bodies built under
        // the Player in Game.cs.
        skins.skins = new SkinSystem.Skin[] { SkinTab(skinPanel, skins, "Default", 0), SkinTab(skinPanel, skins, "Swimsuit", 500) };

        cloaks.price = 200;
        GameObject cloakRow = MakeButton("cloak", null, "buy a cloak", s => cloaks.Buy());
        cloaks.valueText = Label("cloakPrice", cloakRow, "");
        cloaks.amountText = Label("cloakCount", cloakRow, "");

        AdRow(null, "gold", "goldAdRound", 1, "watch an ad for gold");
        AdRow(null, "score", "scoreAdRound", 2, "watch an ad to double the next score");
        ads.moneyText = money;
        ads.NoAdsMessage = Label("noAds", null, "No ads available", false).gameObject;

        // Both buttons call Mute.
        audio.mutedButton = MakeButton("mute", null, "sound is on", s => audio.Mute());
        audio.unmuteButton = MakeButton("unmute", null, "sound is off", s => audio.Mute());

        // The name window starts hidden, with the taken-name note as its hidden child. Tapping "OK
        // NAME" passes NAME to SetName as the button's text.
        GameObject nameWindow = Label("nameWindow", null, "Choose your name: tap OK NAME", false).gameObject;
        GameObject takenName = Label("takenName", nameWindow, "This name is taken", false).gameObject;
        GameObject ranking = Make("ranking");
        getScore scores = ranking.AddComponent<getScore>();
        scores.url = rankingUrl;
        scores.isGettingScore = true;
        scores.isUpdatingScore = true;
        addNewPlayer newPlayer = ranking.AddComponent<addNewPlayer>();
        newPlayer.gSc = scores;
        newPlayer.InputWindow = nameWindow;
        newPlayer.TakenName = takenName;
        MakeButton("OK", nameWindow, "OK", s => newPlayer.SetName(s));

        GameObject board = Make("board", ranking);
        scores.SS = board.AddComponent<scoreSetter>();
        // Thirty rows are made, each with marks (frame, medal and a hidden "<- you") and texts
        // (place, name and score). Only the first three places get a number, 1. to 3.
        for (int i = 0; i < 30; i++)
        {
            GameObject row = Make("row" + (i + 1), board);
            GameObject marks = Make("marks", row);
            Make("frame", marks);
            Make("medal", marks);
            Label("me", marks, "<- you", false);
            GameObject texts = Make("texts", row);
            Label("place", texts, i < 3 ? (i + 1) + "." : "");
            Label("name", texts, "");
            Label("score", texts, "");
        }
        scores.SS.placeNr = Label("yourPlace", ranking, "");

        menuAnimation animation = Make("menuAnimation").AddComponent<menuAnimation>();
        animation.time = 1;
        animation.disableTime = 2.5f;
        // Three hidden food labels are made under the menuAnimation object.
        foreach (string food in new string[] { "burger", "pizza", "cake" })
        {
            Label(food, animation.gameObject, food, false);
        }

        MediaScript media = null;
        // media is declared first so the lambda can name it. It is assigned on this line, before
        // any tap can run the lambda.
        media = MakeButton("social", null, "our page", s => media.OpenPage()).AddComponent<MediaScript>();
        media.page = "https://example.com/our-page";

        MakeButton("Play", null, "Play", s => scenes.ChangeScene("Game"));
    }

    // SkinSystem reads a tab's children by position: 2 the equipped marker, 3 the name, 4 the price.
    static SkinSystem.Skin SkinTab(GameObject panel, SkinSystem skins, string name, int cost)
    {
        // The children are made in the order frame, image, equipped, name, price, which gives the
        // positions SkinSystem reads, so these calls must keep their order.
        GameObject tab = MakeButton(name, panel, "", s => skins.Action(name));
        Make("frame", tab);
        Make("image", tab).AddComponent<Image>().sprite = Blank(name);
        Label("equipped", tab, "equipped", false);
        Label("name", tab, "");
        Label("price", tab, "");
        return new SkinSystem.Skin { SkinTab = tab.transform, skinName = name, skinCost = cost };
    }
}
