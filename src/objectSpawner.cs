/*
 * Keeps objectsNumber of its children active by re-enabling inactive ones above the highest active
 * child. SpawnItems runs every updateTime and fills the shortfall. objectCount rises per spawn and
 * falls when itemScript calls ReduceCount as a child disables. Children are collected in Start,
 * after Awake has sized the array.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class objectSpawner : MonoBehaviour {

	Transform player;
	float playerPosY;
	GameObject[] objects;
    public int objectsNumber;
    int objectCount;
	public float updateTime;

	int objCount;
    public float yMin, yMax, xMin, xMax;
    public float proximity;

    float tempX, tempY;

	private void Awake()
	{
		objCount = transform.childCount;
		objects = new GameObject[objCount];
		player = GameObject.FindGameObjectWithTag("Player").transform;
        playerPosY = player.transform.position.y;
	}

	void Start () {

        for (int i = 0; i < objCount; i++) {
            objects[i] = transform.GetChild(i).gameObject;
        }

        StartCoroutine(SpawnItems());
	}

    public void ReduceCount() {
        objectCount--;
    }
	
	IEnumerator SpawnItems () {

        if (objectCount < objectsNumber)
        {
            while (objectCount < objectsNumber)
            {
                Spawn();
                objectCount++;
            }
        }
		
        yield return new WaitForSeconds(updateTime);
        // Restarting itself instead of looping keeps the check running for as long as the object
        // lives.
        StartCoroutine(SpawnItems());
	}

    float HighestYPos() {
        // This floor is returned when no child is active.
        float temp = -5;
        foreach (GameObject item in objects)
        {
            if (item.activeSelf)
            {
                if(item.transform.position.y>temp){
                    temp = item.transform.position.y;
                }
            }
        }
        return temp;
    }

	void Spawn () {

        foreach (GameObject item in objects)
        {
            if (!item.activeSelf)
            {
                tempX = Random.Range(xMin, xMax);

                // A new object goes proximity above the tallest active one, shifted by the
                // player's starting height, which Awake reads once.
                item.transform.position = new Vector2(tempX, playerPosY + HighestYPos() + proximity);
                item.SetActive(true);
                break;

            }
        }
	}
}
