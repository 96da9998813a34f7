/*
 * Opens the page address set on the component through Application.OpenURL.
 */
using UnityEngine;

public class MediaScript : MonoBehaviour {
    public string page;
    public void OpenPage() {
        Application.OpenURL(page);
    }
}
