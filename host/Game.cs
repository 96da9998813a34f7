// The Game scene, built in code as the engine's scene file would hold it: objects, components, the
// values the scripts read, blank named sprites, and each button wired to the calls of its onClick.
using UnityEngine;
using UnityEngine.UI;

public static partial class Host
{
    /// <summary>
    /// Builds the Game scene for Engine.Load. Load calls it with loading set and only afterwards
    /// sends Awake and OnEnable to behaviours on active objects, so every field assigned below is
    /// already set when those messages arrive.
    /// </summary>
    static void Game()
    {
        // The controller carries the scene's shared scripts. The score, highscore and money labels
        // start empty, so show lists them only once some script writes text into them.
        GameObject controller = Make("GameController");
        controller.tag = "GameController";
        Text score = Label("score", null, "");
        Text highscore = Label("highscore", null, "");
        Text money = Label("money", null, "");

        gameSettings settings = controller.AddComponent<gameSettings>();
        settings.gameSpeed = 3;
        settings.timeToUpTheSpeed = 5;
        // Blanks gives numbered sprites, so each of these arrays holds three, for example chair0,
        // chair1 and chair2.
        settings.chairTextures = Blanks("chair", 3);
        settings.tableTextures = Blanks("table", 3);
        settings.floorTextures = Blanks("floor", 3);
        ScoreMenager SM = controller.AddComponent<ScoreMenager>();
        SM.scoreText = score;
        SM.highscoreText = highscore;
        SM.moneyText = money;
        SM.adRound = 3;
        moneyManager MM = controller.AddComponent<moneyManager>();
        controller.AddComponent<roundAds>();
        controller.AddComponent<getScore>().url = rankingUrl;
        pauseScript pause = controller.AddComponent<pauseScript>();
        adsManager ads = controller.AddComponent<adsManager>();
        sceneSwitch scenes = controller.AddComponent<sceneSwitch>();
        scenes.unPause = true;
        controller.AddComponent<audioManager>();

        // The player starts at (0, -5). The hat, its hidden lostHat child and both skin bodies
        // below are placed at heights near that one.
        GameObject player = Make("Player", null, 0, -5);
        player.tag = "Player";
        touchControls touch = player.AddComponent<touchControls>();
        touch.xMin = -2.5f;
        touch.xMax = 2.5f;
        player.AddComponent<SkinSetter>();
        playerItems hats = player.AddComponent<playerItems>();
        // levels[2] is the count of the level row in Menu.cs, which is 3, so the hats are hat0 to
        // hat2.
        hats.itemSprites = Blanks("hat", levels[2]);
        hats.disableTime = 1;
        player.AddComponent<CapsuleCollider2D>();
        player.AddComponent<Animator>();
        player.AddComponent<AudioSource>();
        animationScript eating = player.AddComponent<animationScript>();
        eating.clips = new AudioClip[] { new AudioClip { name = "chomp" }, new AudioClip { name = "munch" } };
        eating.minPitch = 1;
        eating.maxPitch = 3;
        GameObject hat = Art("hat", player, null, 0, -4.4f).gameObject;
        Art("lostHat", hat, null, 0.6f, -4).gameObject.SetActive(false);
        // One body is made per skin, named like the SkinTab entries in Menu.cs, and each body
        // sprite gets its own collider. Engine.Physics never pairs colliders that share this
        // Player root, so the player's parts never trigger each other.
        foreach (string skin in new string[] { "Default", "Swimsuit" })
        {
            GameObject body = Make(skin, player, 0, -5);
            Art("body", body, skin + " body", 0, -5).gameObject.AddComponent<CapsuleCollider2D>();
            Art("head", body, skin + " head", 0, -4.6f);
        }

        GameObject items = Make("Items");
        items.tag = "Movers";
        objectSpawner spawner = items.AddComponent<objectSpawner>();
        spawner.objectsNumber = 4;
        spawner.updateTime = 1;
        spawner.xMin = -2;
        spawner.xMax = 2;
        spawner.proximity = 8;
        ObjectMover itemMover = items.AddComponent<ObjectMover>();
        itemMover.ignoreJump = true;
        itemMover.maxDistance = 3;
        // Each entry is name, score, smallest money and largest money. Poison and bomb give
        // nothing, and only they, at indexes 2 and 5, are marked canKill below, so reordering this
        // list needs those indexes changed too.
        itemScript.Item[] kinds =
        {
            Food("apple", 1, 1, 3), Food("cheese", 2, 2, 4), Food("poison", 0, 0, 0), Food("carrot", 3, 2, 5),
            Food("burger", 5, 3, 6), Food("bomb", 0, 0, 0), Food("pizza", 8, 4, 8), Food("cake", 10, 5, 10)
        };
        kinds[2].canKill = true;
        kinds[5].canKill = true;
        // Eight item objects, item1 to item8, all share the one kinds array, so a change to an
        // entry is seen by every item. They start inactive, which keeps them out of show until a
        // script turns them on.
        for (int i = 0; i < 8; i++)
        {
            GameObject item = Make("item" + (i + 1), items);
            item.AddComponent<SpriteRenderer>();
            item.AddComponent<CapsuleCollider2D>();
            itemScript food = item.AddComponent<itemScript>();
            food.items = kinds;
            // All three curves start at 0 at time 0 and end at 4, 6 and 7 at time 1.
            food.earlyCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 4));
            food.lateCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 6));
            food.midCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 7));
            food.MD = money;
            item.SetActive(false);
        }

        // Per Row, itemNumber 2 gives the floor at x 0, 1 gives the tables at x -3.5, and 0 gives
        // the chairs at x 3.5.
        Row("floor", 2, 0);
        Row("tables", 1, -3.5f);
        Row("chairs", 0, 3.5f);

        GameObject popups = Make("ScoreDisplayer");
        popups.tag = "ScoreDisplayer";
        popups.AddComponent<scoreDisplayer>();
        // Five popup labels are made, each with a popupAnimation that hides its label one second
        // after the label is enabled.
        for (int i = 0; i < 5; i++)
        {
            Label("popup", popups, "").gameObject.AddComponent<popupAnimation>();
        }

        GameObject traps = Make("traps");
        TrapSpawner trapSpawner = traps.AddComponent<TrapSpawner>();
        trapSpawner.tMin = 6;
        trapSpawner.tMax = 10;
        trapSpawner.decrease = 0.5f;
        trapSpawner.minimum = 2;
        trapSpawner.velocity = 4;
        trapSpawner.maxV = 10;
        trapSpawner.increase = 0.5f;
        // Both traps share these two hidden warning labels.
        GameObject[] warnings = { Label("warningLeft", traps, "! trap on the left", false).gameObject, Label("warningRight", traps, "! trap on the right", false).gameObject };
        trapSpawner.enemies = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            // Two traps start inactive at y 12, each with the same positionsX pair of -1.5 and
            // 1.5. Each has a Rigidbody2D, so Engine.Physics moves it by its velocity while it is
            // active.
            GameObject enemy = Art("trap" + (i + 1), traps, "trap", 0, 12).gameObject;
            enemy.AddComponent<Rigidbody2D>();
            enemy.AddComponent<CapsuleCollider2D>();
            EnemyScript trap = enemy.AddComponent<EnemyScript>();
            trap.warning = warnings;
            trap.warningTime = 1;
            trap.SM = SM;
            trap.positionsX = new float[] { -1.5f, 1.5f };
            trap.posY = 12;
            trap.checkTime = 1;
            trap.endPos = -10;
            enemy.SetActive(false);
            trapSpawner.enemies[i] = enemy;
        }

        GameObject powerups = Make("powerups");
        powerupSpawner powerupSpawner = powerups.AddComponent<powerupSpawner>();
        powerupSpawner.tMin = 8;
        powerupSpawner.tMax = 15;
        powerupSpawner.xMin = -2;
        powerupSpawner.xMax = 2;
        powerupSpawner.yMin = 10;
        GameObject indicators = Make("indicators");
        string[] powers = { "enlarge", "switchSides", "scoreX5", "foodVision" };
        // The loop index becomes powerNumber, so the order of powers fixes the numbers: enlarge 0,
        // switchSides 1, scoreX5 2 and foodVision 3.
        for (int i = 0; i < 4; i++)
        {
            GameObject power = Art(powers[i], powerups, powers[i], 0, 10).gameObject;
            power.AddComponent<CapsuleCollider2D>();
            // A velocity of (0, -3) moves a powerup down 3 units per second of game time, which is
            // 0.05 per frame at timeScale 1.
            power.AddComponent<Rigidbody2D>().velocity = new Vector2(0, -3);
            powerUpScript script = power.AddComponent<powerUpScript>();
            script.powerNumber = i;
            script.duration = 6;
            script.Items = items.transform;
            // Each indicator is a hidden label such as "scoreX5 is on". It has an icon child
            // showing the sprite of the same name and an empty bar child.
            script.Indicator = Label(powers[i] + "Indicator", indicators, powers[i] + " is on", false).gameObject;
            script.Indicator.AddComponent<Animator>();
            Make("icon", script.Indicator).AddComponent<Image>().sprite = Blank(powers[i]);
            Make("bar", script.Indicator).AddComponent<Image>();
            script.Indicator.AddComponent<powerupAnimationFadeFix>();
        }

        // The tag keeps its spelling as written. At scale 1, the radius-4 collider centred at y
        // -13 reaches up to y -9.
        GameObject stopper = Make("powerStoper", null, 0, -13);
        stopper.tag = "powerStoper";
        stopper.AddComponent<CapsuleCollider2D>().radius = 4;

        GameObject cloak = Make("cloak");
        CloakScript cloakScript = cloak.AddComponent<CloakScript>();
        cloakScript.color = new Color(1, 1, 1, 0.3f);
        cloakScript.cooldown = 10;
        cloakScript.duration = 4;
        // Updater wraps the hidden label's text between "cloak again in " and "s".
        Updater(Label("cloakCooldown", cloak, "no cloaks", false), "cloak again in ", "s");
        // The typed text passed to onClick is ignored here, as in every button of this scene.
        MakeButton("useCloak", cloak, "put on the cloak", s => cloakScript.CallCloak());

        SM.pauseButton = MakeButton("pause", null, "pause", s => pause.Pause());

        // The game over screen starts hidden. Its summary labels, the double-money ad row, the
        // no-ads message and the menu button are its children, so they show only with it.
        GameObject gameOver = Label("gameOver", null, "GAME OVER", false).gameObject;
        SM.gameoverScreen = gameOver;
        SM.scoreSummaryText = Label("scoreSummary", gameOver, "");
        SM.highscoreSummaryText = Label("newHighscore", gameOver, "New highscore!", false).gameObject;
        SM.moneySummaryText = Updater(Label("moneySummary", gameOver, ""), "", "$");
        // The double row uses the key doubleAdRound and 1 round, so its hidden later label reads
        // "come back after 1 round(s)".
        AdRow(gameOver, "double", "doubleAdRound", 1, "watch an ad to double the money");
        ads.moneyText = SM.moneySummaryText;
        ads.NoAdsMessage = Label("noAds", gameOver, "No ads available", false).gameObject;
        MakeButton("Menu", gameOver, "back to the menu", s =>
        {
            // Money is saved before the scene change is asked for, because loading the Menu drops
            // every object of this scene.
            MM.SaveMoney();
            scenes.ChangeScene("Menu");
        });
    }

    /// <summary>
    /// Food sprites are blanks named after the food itself, unlike Blanks, which appends an index.
    /// </summary>
    static itemScript.Item Food(string name, int score, int minMoney, int maxMoney)
    {
        return new itemScript.Item { name = name, scoreValue = score, texture = Blank(name), minMoney = minMoney, maxMoney = maxMoney };
    }

    // A scrolling row of five sprites that TextureSetter dresses: 0 chairs, 1 tables, else floor.
    static void Row(string name, int itemNumber, float x)
    {
        GameObject row = Make(name);
        row.tag = "Movers";
        ObjectMover mover = row.AddComponent<ObjectMover>();
        mover.offset = 4;
        mover.maxDistance = 8;
        row.AddComponent<TextureSetter>().itemNumber = itemNumber;
        // The five parts sit at the row's x and at y -9 with no sprite, so show lists them only
        // after TextureSetter gives them one.
        for (int i = 0; i < 5; i++)
        {
            Art(name + (i + 1), row, null, x, -9);
        }
    }
}
