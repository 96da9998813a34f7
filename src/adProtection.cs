/*
 * Limits how often a rewarded ad can be taken: the ad stored under Name is offered again only once
 * Number rounds have passed since its last use. Start shows the available or unavailable object to
 * match. Check plays the ad through adsManager and records the current round.
 */
using UnityEngine;

public class adProtection : MonoBehaviour {
    public int Number; //liczba rund do ominięcia
    int lastRound;
    int currentNumberOfRounds;
    public string Name;
    public GameObject available;
    public GameObject unavailable;
    adsManager adsMng;
	// Use this for initialization

	private void Awake()
    {
        lastRound = PlayerPrefs.GetInt(Name, 0);
        currentNumberOfRounds = PlayerPrefs.GetInt("playCount", 1);
        adsMng = GameObject.FindGameObjectWithTag("GameController").GetComponent<adsManager>();
    }

    void Start () {
        if (Protect())
        {
            available.SetActive(true);
            unavailable.SetActive(false);
        }
        else
        {
            available.SetActive(false);
            unavailable.SetActive(true);
        }
	}
	

    /// <summary>
    /// True when the gap reaches Number. For example, with Number 3 and a last use in round 5,
    /// rounds 8 and later qualify; with no stored use, lastRound is 0.
    /// </summary>
    bool Protect()
    {
        //odległość od ostatniego skorzystania
        //jeżeli 0, to nie było żadnego skorzystania (pierwsze wejście)
        
        if (currentNumberOfRounds - lastRound > Number-1)
        {
            return true;
        }

        return false;
    }

    public void Check(string adName)
    {
        if (Protect())
        {
            adsMng.CallAd(adName);
            available.SetActive(false);
            unavailable.SetActive(true);
            PlayerPrefs.SetInt(Name, currentNumberOfRounds);
        }
    }
}
