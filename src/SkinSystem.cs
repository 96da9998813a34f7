/*
 * Drives the skin shop. Start fills each skin tab with its name and either a bought label or a
 * price, and marks the equipped skin. Action is the button entry: it does nothing for the equipped
 * skin, equips an owned one, or tries to buy and then equip. Ownership is a PlayerPrefs int stored
 * under the skin's name, and the equipped skin is saved as "CurrentSkin".
 */
using UnityEngine;
using UnityEngine.UI;

public class SkinSystem : MonoBehaviour
{
    [System.Serializable]
    public class Skin{
        /// <summary>
        /// The tab's children are used by index: 2 is the equipped marker, 3 the name label, 4 the
        /// price or bought label.
        /// </summary>
        public Transform SkinTab;
        public string skinName;
        public int skinCost;
    }

    public Skin[] skins;

    private moneyManager MM;

    public string boughtString;

    private string lastEquiped;

    private void Awake()
    {
        MM = GetComponent<moneyManager>();

        // lastEquiped is private and starts null, so this always reads the saved skin.
        if(lastEquiped == null)
        {
            lastEquiped = PlayerPrefs.GetString("CurrentSkin", "Default");
        }
    }

    private void Start()
    {
        foreach(Skin skin in skins)
        {
            skin.SkinTab.GetChild(3).GetComponent<Text>().text = skin.skinName;

            if(CheckIfBought(skin.skinName))
            {
                skin.SkinTab.GetChild(4).GetComponent<Text>().text = boughtString;

                if (lastEquiped == skin.skinName)
                {
                    skin.SkinTab.GetChild(2).gameObject.SetActive(true);
                }
            }
            else
            {
                // Free skins count as owned without a saved flag.
                if(skin.skinCost == 0)
                {
                    skin.SkinTab.GetChild(4).GetComponent<Text>().text = boughtString;
                    skin.SkinTab.GetChild(2).gameObject.SetActive(lastEquiped == skin.skinName);
                }
                else
                {
                    skin.SkinTab.GetChild(4).GetComponent<Text>().text = skin.skinCost + "$";
                }
            }
        }
    }

    private bool CheckIfBought(string name)
    {
        // Any nonzero stored value counts as owned.
        if (PlayerPrefs.GetInt(name, 0) == 0)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    private int FindItem(string name)
    {
        for(int i = 0; i < skins.Length; i++)
        {
            if(skins[i].skinName == name)
            {
                return i;
            }
        }
        // Buy and Equip index skins with this result, so they expect names present in skins.
        return -1;
    }

    private void Buy(string name)
    {
        // The purchase flag is written and the skin equipped only when the money manager accepts
        // the cost.
        if (MM.BuyItem(skins[FindItem(name)].skinCost))
        {
            PlayerPrefs.SetInt(name, 1);
            Equip(name);
        }
    }

    private void Equip(string name)
    {
        // The old marker is hidden before the new one is shown, so only one tab shows as equipped.
        skins[FindItem(lastEquiped)].SkinTab.GetChild(2).gameObject.SetActive(false);

        skins[FindItem(name)].SkinTab.GetChild(2).gameObject.SetActive(true);

        PlayerPrefs.SetString("CurrentSkin", name);

        lastEquiped = name;
    }

    public void Action(string name)
    {
        if(name != lastEquiped)
        {
            if (CheckIfBought(name))
            {
                Equip(name);
            }
            else
            {
                Buy(name);
            }
        }
    }
}
