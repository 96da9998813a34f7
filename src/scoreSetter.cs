/*
 * Fills a leaderboard list in which each child is one row, and the row's second child holds the
 * number, name and score Text objects. getScore calls UpdateScore for each ranked player and
 * FoundMe for the local one.
 */
using UnityEngine;
using UnityEngine.UI;

public class scoreSetter : MonoBehaviour {

    public Text placeNr;

	Text[] tabsNr;
	Text[] tabsName;
	Text[] tabsScore;

    int childNum;

    // Use this for initialization

    private void Awake()
    {
        childNum = transform.childCount;
        
        tabsNr = new Text[childNum];
        tabsName = new Text[childNum];
        tabsScore = new Text[childNum];

        for (int i = 0; i<childNum; i++)
        {
            tabsNr[i] = transform.GetChild(i).GetChild(1).GetChild(0).GetComponent<Text>();
            tabsName[i] = transform.GetChild(i).GetChild(1).GetChild(1).GetComponent<Text>();
            tabsScore[i] = transform.GetChild(i).GetChild(1).GetChild(2).GetComponent<Text>();
        }
    }
	
	public void UpdateScore (int nr, string name, int score) {
        // Only the first 30 places are drawn, and a row must exist for each; the top three keep
        // their number labels.
        if (nr < 30)
        {
            if (nr != 0 && nr != 1 && nr != 2)
            {
                tabsNr[nr].text = (nr + 1) +".";
            }
            tabsName[nr].text = name;
            tabsScore[nr].text = score + "";
        }
	}

	public void FoundMe (int nr, int score){

        if (nr < 30) {
            transform.GetChild(nr).GetChild(0).GetChild(2).gameObject.SetActive(true);
        }
        placeNr.text = (nr+1)+"";

        // A server score below the local highscore sets the ForceUpdate flag.
        if (score < PlayerPrefs.GetInt("highscore", 0))
        {
            PlayerPrefs.SetInt("ForceUpdate", 1);
        }
        

	}
}
