/*
 * Writes a stored PlayerPrefs level into a Text label in one of three forms, chosen by the flags
 * and wrapped in beforeText and afterText.
 */
using UnityEngine;
using UnityEngine.UI;

public class debugDisplay : MonoBehaviour {

    Text txt;
    public string nameS;
    public string beforeText, afterText;
    public float value;
    public bool powerUps;
    public bool prestige;

    // Use this for initialization
    private void Awake()
    {
        txt = GetComponent<Text>();
    }

    void Start () {
        UpdateText();
	}

    public void UpdateText()
    {
        if (powerUps)
        {
            // For example, level 3 shows 13.
            txt.text = beforeText + (PlayerPrefs.GetInt(nameS, 0)*2+7) + afterText;
        }
        else if (prestige) {
            // Compounds 20% per level and rounds to two decimals; for example, 2 levels give 1.44.
            float temp=1;
            for (int i = 0; i < PlayerPrefs.GetInt(nameS, 0); i++)
            {
                temp += temp * 0.2f;
            }
            temp = Mathf.Round(temp*100)/100;
            txt.text = beforeText + temp + afterText;
        }
        else txt.text = beforeText + (PlayerPrefs.GetInt(nameS)*value+1) + afterText;
    }
}
