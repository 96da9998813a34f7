/*
 * Runs the upgrade shop. Each item's level is a PlayerPrefs int under its name, and that level
 * indexes the item's parallel costs, texts and sprites arrays. UpdateItems redraws every item from
 * saved levels; Upgrade charges the current cost, raises the level, redraws that item and, for the
 * prestige upgrade, resets progress through the prestige system.
 */
using UnityEngine;
using UnityEngine.UI;

public class shopManager : MonoBehaviour
{
    [System.Serializable]
    public class Items
    {
        public string name;
        public string[] texts;
        public int[] costs;

        public Sprite[] sprites;

        public Image renderer;
        public Text costText;

        public Text descriptionText;
        public debugDisplay valueDisplay;
    }

    public Items[] items;

    private moneyManager MM;
    private prestigeSystem PS;

    private void Awake()
    {
        MM = GetComponent<moneyManager>();
        PS = GetComponent<prestigeSystem>();
    }

    private void Start()
    {
        UpdateItems();
    }

    private int CheckForItem(string name)
    {
        for (int i = 0; i < items.Length; i++)
        {
            if (name == items[i].name)
            {
                return i;
            }
        }
        // An unknown name maps to the first item, but the level is still read and written under
        // the given name.
        return 0;
    }

    public void UpdateItems()
    {
        foreach (Items item in items)
        {
            // A cost of 0 marks the sold-out level. Each array needs an entry for every saved
            // level.
            if (item.costs[PlayerPrefs.GetInt(item.name, 0)] != 0)
            {
                item.costText.text = item.costs[PlayerPrefs.GetInt(item.name, 0)] + "$";
            }
            else
            {
                item.costText.text = "SOLD OUT!";
            }

            item.descriptionText.text = item.texts[PlayerPrefs.GetInt(item.name, 0)];

            item.renderer.sprite = item.sprites[PlayerPrefs.GetInt(item.name, 0)];
        }
    }

    public void Upgrade(string name)
    {
        int num = CheckForItem(name);

        // The last entry is the maxed state: with costs {100, 250, 0}, two upgrades reach level 2,
        // which shows SOLD OUT and allows no more.
        if (PlayerPrefs.GetInt(name, 0) < items[num].costs.Length - 1)
        {
            if (MM.BuyItem(items[num].costs[PlayerPrefs.GetInt(name, 0)]))
            {
                // The level is saved before the display reads it, so the display shows the next
                // level.
                PlayerPrefs.SetInt(name, PlayerPrefs.GetInt(name, 0) + 1);

                if (items[num].costs[PlayerPrefs.GetInt(name)] != 0)
                {
                    items[num].costText.text = items[num].costs[PlayerPrefs.GetInt(name)] + "$";
                }
                else
                {
                    items[num].costText.text = "SOLD OUT!";
                }

                items[num].descriptionText.text = items[num].texts[PlayerPrefs.GetInt(items[num].name, 0)];

                items[num].renderer.sprite = items[num].sprites[PlayerPrefs.GetInt(items[num].name, 0)];
                items[num].valueDisplay.UpdateText();

                if (name == "prestigeUpgrade")
                {
                    // Runs after the new level is saved, so PRESTIGE keeps the new prestige level.
                    PS.PRESTIGE();
                }
            }
        }
    }
}
