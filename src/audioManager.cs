using UnityEngine;

public class audioManager : MonoBehaviour {
    int isMuted;
    public GameObject mutedButton;
    public GameObject unmuteButton;

    private void Awake()
    {
        isMuted = PlayerPrefs.GetInt("audio", 1);
    }

    void Start () {
        if(isMuted==0)
        {
            isMuted = 1;
        }
        else isMuted = 0;

        Mute();
	}

    void UpdateUI() {
        if (isMuted == 1 && mutedButton!=null)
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
        if (isMuted == 0)
        {
            isMuted = 1;
            PlayerPrefs.SetInt("audio", 1);
            AudioListener.volume = 1f;
        }
        else 
        {
            isMuted = 0;
            PlayerPrefs.SetInt("audio", 0);
            AudioListener.volume = 0f;
        }

        UpdateUI();
    }
}
