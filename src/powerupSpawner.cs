/*
 * Keeps the power-up children as a pool and activates one at a random x position after a random
 * delay. Start schedules the first, and each power-up's OnDisable calls PowerUpEnded to schedule
 * the next.
 */
using UnityEngine;

public class powerupSpawner : MonoBehaviour
{
    private GameObject[] powerups;

    public float tMin, tMax, xMin, xMax, yMin;

    private int numberOfPowerups;

    private void Awake()
    {
        numberOfPowerups = transform.childCount;
        powerups = new GameObject[numberOfPowerups];

        for(int i = 0; i < numberOfPowerups; i++)
        {
            powerups[i] = transform.GetChild(i).gameObject;
            // All power-ups start hidden, so only StartPowerUp shows them.
            powerups[i].SetActive(false);
        }
    }

    private void Start()
    {
        Invoke("StartPowerUp", Random.Range(tMin, tMax));
    }

    public void PowerUpEnded()
    {
        Invoke("StartPowerUp", Random.Range(tMin, tMax));
    }

    private void StartPowerUp()
    {
        // The int overload excludes the upper bound, so every index in the pool can be picked.
        int temp = Random.Range(0, powerups.Length);

        // If the picked power-up is already active, nothing happens and no new call is scheduled
        // here.
        if (!powerups[temp].activeSelf)
        {
            powerups[temp].transform.position = new Vector2(Random.Range(xMin, xMax), yMin);
            powerups[temp].SetActive(true);
        }
    }
}
