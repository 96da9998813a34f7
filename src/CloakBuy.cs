/*
 * Sells cloak charges in a shop. Buy spends price through the moneyManager on the same object.
 * Only when that purchase succeeds does it raise the stored cloakUpgrade count that CloakScript
 * later spends, and refresh the label.
 */
using UnityEngine;
using UnityEngine.UI;

public class CloakBuy : MonoBehaviour {

    public Text valueText;
    public Text amountText;
    moneyManager MM;
    public int price;
	int currentAmount;
	// Use this for initialization

	private void Awake()
    {
        MM = GetComponent<moneyManager>();
		currentAmount = PlayerPrefs.GetInt("cloakUpgrade", 0);
    }

	void Start () {
		amountText.text = "Cloaks: "+currentAmount;
        valueText.text = price +"$";
	}
	
	public void Buy () {
        if (MM.BuyItem(price))
        {
            currentAmount ++;
            PlayerPrefs.SetInt("cloakUpgrade", currentAmount);
            amountText.text = "Cloaks: "+currentAmount;
        }
	}
}
