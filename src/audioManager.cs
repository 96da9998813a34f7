/*
 * Toggles all game audio through AudioListener.volume and saves the choice under the audio key.
 * Start inverts the loaded state and then calls Mute, which flips it back, so the saved setting is
 * reapplied through the same path the button uses.
 */
using UnityEngine;

public class audioManager : MonoBehaviour {
    int isAudioOn;
    public GameObject mutedButton;
    public GameObject unmuteButton;

    private void Awake()
    {
        isAudioOn = PlayerPrefs.GetInt("audio", 1);
    }

    void Start () {
        if(isAudioOn==0)
        {
            isAudioOn = 1;
        }
        else isAudioOn = 0;

        Mute();
	}

    void UpdateUI() {
        // The null check lets this run in scenes without the toggle buttons.
        if (isAudioOn == 1 && mutedButton!=null)
        {
            mutedButton.SetActive(true);
            unmuteButton.SetActive(false);
        }
        else if (mutedButton != null) 
        {
            mutedButton.SetActive(false);
            unmuteButton.SetActive(true);
        }
    }

    public void Mute() {
        if (isAudioOn == 0)
        {
            isAudioOn = 1;
            PlayerPrefs.SetInt("audio", 1);
            AudioListener.volume = 1f;
        }
        else 
        {
            isAudioOn = 0;
            PlayerPrefs.SetInt("audio", 0);
            AudioListener.volume = 0f;
        }

        UpdateUI();
    }
}
