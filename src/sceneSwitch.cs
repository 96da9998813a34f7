/*
 * Loads a scene by name and, when unPause is set, also calls Pause on the game controller's pause
 * script.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class sceneSwitch : MonoBehaviour
{
    private pauseScript scr;
    public bool unPause;

    public void ChangeScene(string sceneName)
    {
        // LoadScene finishes loading in a later frame, so the lookup below still finds the current
        // scene's controller.
        SceneManager.LoadScene(sceneName);

        if(unPause)
        {
            // The found script is cached and reused on later calls.
            if(scr == null)
            {
                scr = GameObject.FindGameObjectWithTag("GameController").GetComponent<pauseScript>();
            }

            scr.Pause();
        }
    }
}
