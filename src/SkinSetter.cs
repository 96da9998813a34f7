/*
 * Picks which skin child of this object to show, based on the skin name saved in PlayerPrefs.
 * Awake collects the skins and resolves the saved name to an index, and Start hides all of them
 * and shows that one.
 */
using UnityEngine;

public class SkinSetter : MonoBehaviour
{
    //0 - Default
    //1 - Swimsuit

    public GameObject[] Skins;

    [HideInInspector]
    public int currentSkin;

    private void Awake()
    {
        // Child 0 is left out, so three children give two skins, at children 1 and 2.
        Skins = new GameObject[transform.childCount - 1];

        for (int i = 1; i < transform.childCount; i++)
        {
            Skins[i - 1] = transform.GetChild(i).gameObject;
        }

        switch (PlayerPrefs.GetString("CurrentSkin"))
        {
            case "Default":
                currentSkin = 0;
                break;
            case "Swimsuit":
                currentSkin = 1;
                break;
            // An unset or unknown name falls back to the first skin.
            default:
                currentSkin = 0;
                break;
        }
    }

    private void Start()
    {
        // All skins are hidden first, so exactly one is visible afterwards.
        foreach (GameObject skin in Skins)
        {
            if (skin.activeSelf)
            {
                skin.SetActive(false);
            }
        }

        SetSkin(currentSkin);
    }

    private void SetSkin(int nr)
    {
        Skins[nr].SetActive(true);
    }
}
