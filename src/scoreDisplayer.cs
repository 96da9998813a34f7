/*
 * Shows score popups from a pool of child texts. Start collects and hides them, and SetDisplay
 * shows the next free one at a world position with the score times the current multiplier.
 */
using UnityEngine;
using UnityEngine.UI;

public class scoreDisplayer : MonoBehaviour
{
    public Text[] texts;
    private int txtNum;

    [HideInInspector]
    public int multi = 1;

    private void Start()
    {
        txtNum = transform.childCount;

        texts = new Text[txtNum];

        for (int i = 0; i < txtNum; i++)
        {
            texts[i] = transform.GetChild(i).GetComponent<Text>();
        }

        for (int x = 0; x < txtNum; x++)
        {
            // All popups start hidden, so inactive means free.
            texts[x].gameObject.SetActive(false);
        }
    }

    public void SetDisplay(int score, float x, float y)
    {
        foreach (Text txt in texts)
        {
            if (!txt.gameObject.activeSelf)
            {
                txt.gameObject.SetActive(true);
                // With multi 5, a score of 10 shows "50".
                txt.text = (score * multi) + "";
                txt.transform.position = new Vector2(x, y);
                // Only one popup is used; if all are active, nothing is shown.
                break;
            }
        }
    }
}
