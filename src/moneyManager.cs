/*
 * Keeps the saved balance and a per-round gain. GainMoney only adds to gain. SaveMoney banks gain
 * into money, doubling it first if doubleMoney is set, and clears both, so gain is lost unless
 * SaveMoney runs.
 */
using UnityEngine;

public class moneyManager : MonoBehaviour {

	public int money, gain;
	public bool doubleMoney;
    public textUpdater TU;

    public bool useUpdater;

    private void Awake()
    {
        money = PlayerPrefs.GetInt("money", 0);
        if (useUpdater) TU.UpdateText(money);
    }

    public void SaveMoney()
    {
        if (doubleMoney)
        {
            gain *= 2;
            doubleMoney = false;
        }

        money += gain;
        PlayerPrefs.SetInt("money", money);
        gain = 0;
    }

    public void GainMoney(int amount) {
        gain += amount;
    }

    public bool BuyItem(int cost) {
        if (money >= cost)
        {
            money -= cost;
            SaveMoney();
            TU.UpdateText(money);
            return true;
        }
        else return false;
    }
}
