/*
 * Plays a rewarded video and applies the reward named by the caller. CallAd stores the name in
 * nameS before showing, because the result callback reads it later through Activate. When no ad is
 * ready, nothing happens. Finished and Skipped both grant the reward, and Failed shows
 * NoAdsMessage.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class adsManager : MonoBehaviour {
    string nameS;
    moneyManager MM;
    public textUpdater moneyText;
    public GameObject NoAdsMessage;

    // Use this for initialization
    private void Awake()
    {
        MM = GetComponent<moneyManager>();
    }

    public void CallAd(string serviceName)
    {
        nameS = serviceName;
        ShowAd();
    }

    void ShowAd()
    {
        if (Advertisement.IsReady())
        {
            var options = new ShowOptions { resultCallback = HandleAdResult };
            Advertisement.Show("rewardedVideo", options);
        }
    }

    void Activate()
    {
        switch (nameS)
        {
            case "double":
                // Sets the flag before SaveMoney, which then doubles the pending round gain and
                // banks it.
                MM.doubleMoney = true;
                moneyText.UpdateText(MM.gain * 2);
                MM.SaveMoney();
                break;
            case "gold":

                // The gold reward scales in three bands: 3000 below 15000, a fifth of the balance
                // up to 100000, then a flat 15000; for example, a balance of 50000 gets 10000.
                if (MM.money >= 100000)
                {
                    MM.money += 15000;
                }
                else if (MM.money >= 15000)
                {
                    MM.money += MM.money / 5;
                }
                else MM.money += 3000;

                MM.SaveMoney();
                moneyText.UpdateText(MM.money);
                break;
            case "score":
                PlayerPrefs.SetInt("score", 2);
                break;
        }
    }

    void HandleAdResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Activate();
                break;
            case ShowResult.Skipped:
                Activate();
                break;
            case ShowResult.Failed:
                NoAdsMessage.SetActive(true);
                break;
        }
    }
}
