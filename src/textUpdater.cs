/*
 * Sets a label to a fixed prefix, the given number and a fixed suffix.
 */
using UnityEngine;
using UnityEngine.UI;

public class textUpdater : MonoBehaviour
{
    public Text textToUpdate;
    public string beforeText, afterText;

    public void UpdateText(int value)
    {
        textToUpdate.text = beforeText + value + afterText;
    }
}
