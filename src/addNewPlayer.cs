/*
 * Asks a new player for a leaderboard name once. The input window opens while isPlayer is unset.
 * SetName accepts a name only if getScore reports it free, then stores it, marks the player
 * registered and uploads any existing highscore.
 */
using UnityEngine;

public class addNewPlayer : MonoBehaviour {
    int isPlayer;
    public GameObject InputWindow;
    public GameObject TakenName;
    public getScore gSc;

    private void Awake() {

        // Grants money once for that stored name; the FIX flag stops the grant repeating on later
        // launches.
        if (PlayerPrefs.GetString("PlayerName") == "sample_player" && PlayerPrefs.GetInt("FIX", 0) == 0) {
            PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money", 0) + 1000000);
            PlayerPrefs.SetInt("FIX", 1);
        }
        isPlayer = PlayerPrefs.GetInt("isPlayer", 0);
        
    }
    void Start () {
        if (isPlayer == 0) InputWindow.SetActive(true);
	}
	
	public void SetName(string name)
    {
        if (isPlayer != 1) {
            if (gSc.IsNameFree(name)) {
                isPlayer = 1;
                PlayerPrefs.SetInt("isPlayer", 1);
                PlayerPrefs.SetString("PlayerName", name);

                if (PlayerPrefs.GetInt("highscore", 0) > 0)
                {
                    gSc.SetScore(name, PlayerPrefs.GetInt("highscore"));
                }

                InputWindow.SetActive(false);
            }
            else
            {
                TakenName.SetActive(true);
            }
        }
    }
}
