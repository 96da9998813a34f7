/*
 * Shows a hat chosen by the saved level and drops one per hit. GotHit moves to the previous sprite
 * and briefly shows the lost one on a child, hiding it again after disableTime.
 */
using UnityEngine;

public class playerItems : MonoBehaviour {
    public Sprite[] itemSprites;
    int itemNum;
    SpriteRenderer hat, lostHat;
    public float disableTime;

    private void Awake()
    {
        itemNum = PlayerPrefs.GetInt("level", 0);

        hat = transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>();
        lostHat = transform.GetChild(0).GetChild(0).gameObject.GetComponent<SpriteRenderer>();
    }

    // Use this for initialization
    void Start () {
        hat.sprite = itemSprites[itemNum];
    }

    void DisableLostHat() {
        lostHat.gameObject.SetActive(false);
    }

    public void GotHit() {
        itemNum--;

        // At level 0, a hit drops itemNum to -1 and changes nothing; further hits keep lowering
        // it.
        if (itemNum >= 0) {
            hat.sprite = itemSprites[itemNum];

            lostHat.sprite = itemSprites[itemNum+1];
            lostHat.gameObject.SetActive(true);

            Invoke("DisableLostHat", disableTime);
        }
    }
}
