/*
 * Scrolls every child of this object downward at the game speed and recycles those that fall more
 * than maxDistance below the player. Unless ignoreJump is set, Start staggers the children offset
 * apart, and Update moves a passed child back above the stack. With ignoreJump set, passed
 * children are only deactivated. speed is copied from gameSettings every timeToUpTheSpeed seconds,
 * and pauseScript halts movement through isPaused.
 */
using UnityEngine;

public class ObjectMover : MonoBehaviour {

    Transform player;
    Transform[] objects;
    gameSettings GM;
	int objectsCount;
    public float offset, maxDistance;
    float speed;

    public bool ignoreJump;
    public bool isPaused;

    // Use this for initialization

	private void Awake()
    {
        objectsCount = transform.childCount;
        objects = new Transform[objectsCount];

        for (int i = 0; i < objectsCount; i++) {
            objects[i] = transform.GetChild(i);
        }

        player = GameObject.FindGameObjectWithTag("Player").transform;
        GM = GameObject.FindGameObjectWithTag("GameController").GetComponent<gameSettings>();
    }

    void Start () {

		if (!ignoreJump) {
            
            for (int i = 0; i < objectsCount; i++)
            {
                objects[i].position = new Vector2(objects[i].position.x, objects[i].position.y + i * offset);
            }
		}

        InvokeRepeating("UpdateSpeed", 0, GM.timeToUpTheSpeed);
    }
	
	// Update is called once per frame
	void Update () {

        if (!isPaused) {
            foreach (Transform t in objects)
            {
                // A recycled child jumps up by (objectsCount+1)*offset; for example, 4 children 2
                // apart move up 10, past the others.
                if (player.position.y - t.position.y > maxDistance)
                {
                    if (ignoreJump)
                    {
                        t.gameObject.SetActive(false);
                    }
                    else t.position = new Vector2(t.position.x, t.position.y + (objectsCount * offset) + offset);
                }
                else
                {
                    t.position = new Vector2(t.position.x, t.position.y - speed * Time.deltaTime);
                }
            }
        }
	}

    void UpdateSpeed() {
        speed = GM.gameSpeed;
    }
}
