/*
 * Drives a pooled falling hazard. Each time it is enabled, it picks one of two lanes and flashes
 * that lane's warning for warningTime. It then drops at the speed set by SetSpeed and kills the
 * player on contact. It deactivates itself once below endPos, which it checks every checkTime
 * seconds.
 */
using UnityEngine;

public class EnemyScript : MonoBehaviour {

    public GameObject[] warning;
    public float warningTime;

    Rigidbody2D rigid;
    public ScoreMenager SM;
    float velocity;

    public float increase;

    public float[] positionsX;
    public float posY, checkTime;

    public float endPos;
    int temp;
	// Use this for initialization

	void OnEnable () {
        // Random.Range with ints excludes the max, so temp is 0 or 1, and positionsX and warning
        // need at least two entries.
        temp = Random.Range(0, 2);
        float x = positionsX[temp];

        warning[temp].SetActive(true);
        Invoke("DisableWarning", warningTime);

        transform.position = new Vector2(x, posY);
        rigid = GetComponent<Rigidbody2D>();
        rigid.velocity = new Vector2(0, -velocity);

        Invoke("DistanceCheck",checkTime);
	}

    public void SetSpeed(float speed) {
        velocity = speed;
    }

    void DisableWarning() { 
        warning[temp].SetActive(false);
    }

    void OnTriggerEnter2D(Collider2D col) {
        if (col.tag == "Player")
        {
            SM.Death();
            gameObject.SetActive(false);
        }
    }

    void DistanceCheck() {
        if (transform.position.y < endPos)
        {
            gameObject.SetActive(false);
        }
        else Invoke("DistanceCheck", checkTime);
    }
}
