/*
 * Resets saved progress for a prestige. PRESTIGE keeps the player name, play count, highscore,
 * audio setting and prestige level, clears every other PlayerPrefs key, marks the player as
 * existing, refreshes the shop display and zeroes the money.
 */
using UnityEngine;
using UnityEngine.UI;

public class prestigeSystem : MonoBehaviour
{
    private string playerName;
    private int playCount;
    private int highscore;
    private int isAudioOn;
    private int prestigeUpgrade;

    private shopManager SM;
    private moneyManager MM;

    private void Awake()
    {
        SM = GetComponent<shopManager>();
        MM = GetComponent<moneyManager>();
    }

    public void PRESTIGE()
    {
        playerName = PlayerPrefs.GetString("PlayerName");
        playCount = PlayerPrefs.GetInt("playCount", 0);
        highscore = PlayerPrefs.GetInt("highscore", 0);
        isAudioOn = PlayerPrefs.GetInt("audio", 0);
        // Reads 0 when the key is unset.
        prestigeUpgrade = PlayerPrefs.GetInt("prestigeUpgrade", 0);

        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetString("PlayerName", playerName);
        PlayerPrefs.SetInt("playCount", playCount);
        PlayerPrefs.SetInt("highscore", highscore);
        PlayerPrefs.SetInt("audio", isAudioOn);
        // The prestige level is kept, so the upgrade just bought survives the wipe.
        PlayerPrefs.SetInt("prestigeUpgrade", prestigeUpgrade);
        PlayerPrefs.SetInt("isPlayer", 1);
        // With the levels cleared, every shop item reads level 0 again.
        SM.UpdateItems();

        MM.money = 0;
        MM.TU.UpdateText(0);
        MM.SaveMoney();
    }
}
