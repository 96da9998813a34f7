/*
 * Spawns enemies from a fixed pool on a self-rescheduling timer that gets faster and sends enemies
 * faster over time.
 */
using UnityEngine;

public class TrapSpawner : MonoBehaviour
{
    public float tMin, tMax, decrease, minimum, velocity, maxV, increase;

    public GameObject[] enemies;

    // Start is called before the first frame update
    void Start()
    {
        Invoke("Spawn", Random.Range(tMin, tMax));
    }

    private void Spawn()
    {
        // Activates only the first inactive enemy; if all are active, nothing spawns this tick but
        // the timing still tightens.
        foreach(GameObject enemy in enemies)
        {
            if (!enemy.activeSelf)
            {
                enemy.GetComponent<EnemyScript>().SetSpeed(velocity);

                enemy.SetActive(true);
                break;
            }
        }

        // This can pass below minimum: tMin 1.2, minimum 1 and decrease 0.5 give 0.7.
        if(tMin > minimum)
        {
            tMin -= decrease;
            tMax -= decrease;
        }

        if(velocity < maxV)
        {
            velocity += increase;
        }

        // Each Spawn schedules the next, so the chain keeps running from Start.
        Invoke("Spawn", Random.Range(tMin, tMax));
    }
}
