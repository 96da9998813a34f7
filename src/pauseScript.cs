/*
 * Pauses and resumes the game. Pause toggles Time.timeScale between 0 and 1 and sets isPaused on
 * every ObjectMover found under the Movers tag in Awake. Any timeScale other than 1 counts as
 * paused, so the next call resumes.
 */
using UnityEngine;

public class pauseScript : MonoBehaviour {

	GameObject[] objs;
	ObjectMover[] scrt;

    // Use this for initialization

    private void Awake()
    {
		objs = GameObject.FindGameObjectsWithTag("Movers");
		scrt = new ObjectMover[objs.Length];

        int i = 0;
        foreach (GameObject g in objs) {
            scrt[i] = g.GetComponent<ObjectMover>();
            i++;
        }
    }

    public void Pause() {
        if (Time.timeScale == 1f)
        {
            Time.timeScale = 0;
            foreach (ObjectMover script in scrt)
            {
                script.isPaused = true;
            }
        }
        else
        {
            Time.timeScale = 1;
            foreach (ObjectMover script in scrt) {
                script.isPaused = false;
            }
        }
    }
}
