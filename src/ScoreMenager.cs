/*
 * Tracks the run's score and the player's remaining hits, keeps the score and highscore labels
 * current, and runs the game-over sequence. AddScore is the entry point for points and Death the
 * entry point for hits. When hits run out, Death pauses the game and GameEnd swaps the HUD for the
 * summary screen, saves and submits a new highscore, and counts plays to decide when to show an
 * ad.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreMenager : MonoBehaviour
{
    public Text scoreText,
        highscoreText,
        moneyText,
        scoreSummaryText;

    public GameObject highscoreSummaryText;

    public textUpdater moneySummaryText;

    private pauseScript pause;

    private int score,
                highscore,
                health;

    public int adRound;

    [HideInInspector]
    public int multi = 1;

    private moneyManager MM;

    private playerItems player;

    private roundAds RAds;

    private getScore gSc;

    public GameObject pauseButton;

    public GameObject gameoverScreen;

    public bool isImmortal;

    public bool debugMode;

    private void Awake()
    {
        MM = GetComponent<moneyManager>();
        RAds = GetComponent<roundAds>();

        // One hit plus the saved level, so level 2 lets the player survive two hits and end on the
        // third.
        health = 1 + PlayerPrefs.GetInt("level", 0);

        highscore = PlayerPrefs.GetInt("highscore", 0);

        player = GameObject.FindGameObjectWithTag("Player").GetComponent<playerItems>();

        gSc = GetComponent<getScore>();
    }

    private void Start()
    {
        UpdateScore();

        highscoreText.text = ("Highscore: " + highscore);
    }

    private void UpdateScore()
    {
        scoreText.text = ("Score: " + score);

        // Only the label changes during play; the highscore field and PlayerPrefs keep their old
        // value until GameEnd.
        if (score > highscore)
        {
            highscoreText.text = ("Highscore: " + score);
        }
    }

    public void AddScore(int amount)
    {
        // With multi at 5, AddScore(3) adds 15.
        score += amount * multi;
        UpdateScore();
    }

    private void GameEnd()
    {
        gameoverScreen.SetActive(true);

        scoreText.text = "";

        moneyText.text = "";

        highscoreText.text = "";

        scoreSummaryText.text = ("Score: " + score);

        if (!debugMode)
        {
            if (score > highscore)
            {
                PlayerPrefs.SetInt("highscore", score);

                highscoreSummaryText.SetActive(true);

                gSc.SetScore(PlayerPrefs.GetString("PlayerName"), score);
            }

            // This sends the highscore read in Awake, not this run's score, and clears the flag so
            // it is sent once.
            if (PlayerPrefs.GetInt("ForceUpdate") == 1)
            {
                gSc.SetScore(PlayerPrefs.GetString("PlayerName"), highscore);

                PlayerPrefs.SetInt("ForceUpdate", 0);
            }
        }

        moneySummaryText.UpdateText(MM.gain);

        pauseButton.SetActive(false);

        // playCount reads 1 when unset; with adRound 3, ads show on plays 3, 6, 9 and so on,
        // checked before the increment below.
        if (PlayerPrefs.GetInt("playCount", 1) % adRound == 0)
        {
            RAds.ShowAd();
        }

        PlayerPrefs.SetInt("playCount", PlayerPrefs.GetInt("playCount", 1) + 1);

        PlayerPrefs.SetInt("score", 1);
    }

    public void Death()
    {
        if (!isImmortal)
        {
            // The player is notified of every hit, including the final one.
            player.GotHit();

            health -= 1;

            if (health <= 0)
            {
                pause = GetComponent<pauseScript>();

                pause.Pause();

                GameEnd();
            }
        }
    }
}
