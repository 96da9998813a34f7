/*
 * Runs one power-up pickup that the spawner parent reuses. When the player touches it, the sprite
 * is hidden and a coroutine chosen by powerNumber applies a timed effect: growth with immortality,
 * mirrored controls, a five-times score multiplier, or forced item values. Each effect shows the
 * indicator, fades it for the last fifth, undoes itself and deactivates the object. OnDisable then
 * tells the spawner to schedule the next power-up and resets the pickup for reuse.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class powerUpScript : MonoBehaviour
{
    public int powerNumber;

    public float duration;

    /// <summary>
    /// Set on pickup so later triggers are ignored until OnDisable resets it.
    /// </summary>
    private bool hit;

    public GameObject Indicator;

    public Transform Items;
    private itemScript[] items;

    private ScoreMenager SM;

    private GameObject player;

    private touchControls touch;

    private powerupSpawner OS;

    private Sprite currentSprite;

    private SpriteRenderer rend;

    private scoreDisplayer SD;

    private void Awake()
    {
        SD = GameObject.FindGameObjectWithTag("ScoreDisplayer").GetComponent<scoreDisplayer>();
        SM = GameObject.FindGameObjectWithTag("GameController").GetComponent<ScoreMenager>();
        player = GameObject.FindGameObjectWithTag("Player");
        touch = player.GetComponent<touchControls>();

        OS = transform.parent.GetComponent<powerupSpawner>();

        rend = GetComponent<SpriteRenderer>();
        currentSprite = rend.sprite;

        // Every child of Items needs an itemScript.
        int temp = Items.childCount;

        items = new itemScript[temp];

        for(int i = 0; i < temp; i++)
        {
            items[i] = Items.GetChild(i).GetComponent<itemScript>();
        }
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (!hit) { 
            if (col.tag == "Player")
            {
                hit = true;

                switch(powerNumber)
                {
                    case 0:
                        StartCoroutine(PowerEnlarge());
                        break;
                    case 1:
                        StartCoroutine(SwitchSides());
                        break;
                    case 2:
                        StartCoroutine(ScoreMulti());
                        break;
                    case 3:
                        StartCoroutine(FoodVision());
                        break;
                }

                // The object stays active while its coroutine runs, so only the sprite is removed.
                rend.sprite = null;
            }

            // Touching the stopper before pickup deactivates it, which also triggers OnDisable and
            // the next spawn.
            if(col.tag == "powerStoper")
            {
                gameObject.SetActive(false);
            }
        }
    }

    private void OnDisable()
    {
        // This is what keeps the spawner's timer going after each power-up.
        OS.PowerUpEnded();

        rend.sprite = currentSprite;
        hit = false;
    }

    private IEnumerator PowerEnlarge()
    {
        SM.isImmortal = true;

        // Grows in 0.5 steps every 0.1 s: from scale 1 that is 8 steps, about 0.8 s.
        while (player.transform.localScale.x < 5)
        {
            player.transform.localScale = new Vector3(player.transform.localScale.x + 0.5f, player.transform.localScale.y + 0.5f, 1);

            yield return new WaitForSeconds(0.1f);
        }

        player.transform.localScale = new Vector3(5, 5, 1);

        Indicator.SetActive(true);

        // In seconds as the shop shows them: with upgrade 0, 7/5*4 = 5.6 s, then 7/5 = 1.4 s of fade;
        // upgrade 2 gives 8.8 s and 2.2 s.
        yield return new WaitForSeconds((PlayerPrefs.GetInt("enlargeUpgrade", 0) * 2 + 7) / 5f * 4);

        Indicator.GetComponent<Animator>().SetTrigger("fade");

        yield return new WaitForSeconds((PlayerPrefs.GetInt("enlargeUpgrade", 0) * 2 + 7) / 5f);

        Indicator.SetActive(false);

        // Shrinking ends at or below 1, and the next line snaps it back to exactly 1.
        while (player.transform.localScale.x > 1)
        {
            player.transform.localScale = new Vector3(player.transform.localScale.x - 0.5f, player.transform.localScale.y - 0.5f, 1);

            yield return new WaitForSeconds(0.1f);
        }

        player.transform.localScale = new Vector3(1, 1, 1);

        SM.isImmortal = false;

        gameObject.SetActive(false);
    }

    private IEnumerator SwitchSides()
    {
        // touchControls multiplies the touch x by this, mirroring movement.
        touch.side = -1;

        Indicator.SetActive(true);

        // Four fifths of duration at full display, then one fifth fading: duration 10 gives 8 s
        // then 2 s.
        yield return new WaitForSeconds(duration / 5 * 4);

        Indicator.GetComponent<Animator>().SetTrigger("fade");

        yield return new WaitForSeconds(duration / 5);

        Indicator.SetActive(false);

        touch.side = 1;

        gameObject.SetActive(false);
    }

    private IEnumerator ScoreMulti()
    {
        // The previous multiplier is restored afterwards instead of being reset to 1.
        int temp = SM.multi;

        SM.multi = 5;
        // Both the real score and the popup numbers are multiplied, so the popups match the points
        // added.
        SD.multi = 5;

        Indicator.SetActive(true);

        yield return new WaitForSeconds((PlayerPrefs.GetInt("scoreUpgrade", 0) * 2 + 7) / 5f * 4);

        Indicator.GetComponent<Animator>().SetTrigger("fade");

        yield return new WaitForSeconds((PlayerPrefs.GetInt("scoreUpgrade", 0) * 2 + 7) / 5f);

        Indicator.SetActive(false);

        SM.multi = temp;
        SD.multi = temp;

        gameObject.SetActive(false);
    }

    private IEnumerator FoodVision()
    {
        int num = 0;

        // Upgrade levels 0 to 4 map to item values 0, 1, 4, 6 and 7; any other level keeps 0.
        switch(PlayerPrefs.GetInt("foodVision"))
        {
            case 0:
                num = 0;
                break;
            case 1:
                num = 1;
                break;
            case 2:
                num = 4;
                break;
            case 3:
                num = 6;
                break;
            case 4:
                num = 7;
                break;
        }

        foreach (itemScript item in items)
        {
            item.overrideValue = num;
            // The override affects items that appear later; active items are changed right away
            // below.
            item.overrideRandom = true;

            if (item.gameObject.activeSelf)
            {
                item.ChangeItem(num);
            }
        }

        Indicator.SetActive(true);

        yield return new WaitForSeconds(duration / 5 * 4);

        Indicator.GetComponent<Animator>().SetTrigger("fade");

        yield return new WaitForSeconds(duration / 5);

        // Only the override is cleared; items already changed keep their value.
        foreach (itemScript item in items)
        {
            item.overrideValue = 0;
            item.overrideRandom = false;
        }

        Indicator.SetActive(false);

        gameObject.SetActive(false);
    }
}
