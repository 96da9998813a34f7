/*
 * Restores the starting colors of the child images whenever the object is disabled, so color
 * changes from the fade animation are gone the next time it is shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class powerupAnimationFadeFix : MonoBehaviour
{
    public int alphaValue;

    private Image[] imgs;
    private Color[] startCol;

    private int temp;

    private void Awake()
    {
        temp = transform.childCount;

        imgs = new Image[temp];
        startCol = new Color[temp];

        // Every child needs an Image; the colors are cached here, before any animation runs.
        for(int i = 0; i < temp; i++)
        {
            imgs[i] = transform.GetChild(i).GetComponent<Image>();
        }

        for(int x = 0; x < temp; x++)
        {
            startCol[x] = imgs[x].color;
        }
    }

    private void OnDisable()
    {
        for(int i = 0; i < temp; i++)
        {
            imgs[i].color = startCol[i];
        }
    }
}
