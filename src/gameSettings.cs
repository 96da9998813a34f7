/*
 * Holds the run's speed and raises it on a timer. As speed crosses thresholds, it switches every
 * itemScript under the Items object to a different spawn curve. Awake picks a random texture index
 * and collects the items. ObjectMover reads gameSpeed and timeToUpTheSpeed.
 */
using UnityEngine;

public class gameSettings : MonoBehaviour {

    public float gameSpeed;
    public float timeToUpTheSpeed;

    public Sprite[] chairTextures;
    public Sprite[] tableTextures;
    public Sprite[] floorTextures;

    public int textureNumber;

    itemScript[] items;

    int i, children;
    public float rate = 20f, rateDecreaseRate = 2f;
    public int zero = 7;


    // Use this for initialization
    private void Awake()
    {
        textureNumber = Random.Range(0, tableTextures.Length);

        Transform objects = GameObject.Find("Items").transform;
        children = objects.childCount;
        items = new itemScript[children];

        for (int i = 0; i<children; i++)
        {
            items[i] = objects.GetChild(i).GetComponent<itemScript>();
        }
    }

    void Start () {
        InvokeRepeating("UpTheSpeed", timeToUpTheSpeed, timeToUpTheSpeed);
	}

    void UpTheSpeed() {
        // Each step adds gameSpeed/rate, and after zero steps rate is multiplied by
        // rateDecreaseRate, so growth slows. With the defaults, that is 7 steps of 5%, then 2.5%.
        gameSpeed += gameSpeed / rate;
        i++;
        if (i >= zero)
        {
            i = 0;
            rate *= rateDecreaseRate;
        }

        if (gameSpeed>6 && gameSpeed<9)
        {
            foreach (itemScript item in items){
                item.currentCurve = item.lateCurve;
            }
        }
        else if (gameSpeed > 10) {
            foreach (itemScript item in items)
            {
                item.currentCurve = item.midCurve;
            }
        }
    }
}
