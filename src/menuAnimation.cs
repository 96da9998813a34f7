/*
 * Every time seconds, activates the first inactive child and schedules it to deactivate after
 * disableTime, so the children light up in turn. If all are active, that tick does nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class menuAnimation : MonoBehaviour {
    GameObject[] items;
    public float time;
    public float disableTime;
	// Use this for initialization
	void Awake () {

        items = new GameObject[transform.childCount];
		for (int i = 0; i<transform.childCount; i++) {
            items[i] = transform.GetChild(i).gameObject;
        }
	}

	void Start () {
		InvokeRepeating("Animation", 0, time);
	}

    void Animation() {
        foreach (GameObject go in items) {
            if (!go.activeSelf) {
                go.SetActive(true);
                StartCoroutine(Disable(go));
                // Stopping here limits it to one child per tick.
                break;
            }
        }
    }
	
    IEnumerator Disable(GameObject item) {
        yield return new WaitForSeconds(disableTime);
        item.SetActive(false);
    }
}
