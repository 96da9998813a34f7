/*
 * Shows a rewarded video ad through Unity Ads when one is ready and logs a failure result; it
 * grants nothing for finishing or skipping.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class roundAds : MonoBehaviour
{
	public void ShowAd()
    {
        // If no ad is ready, the call does nothing.
        if(Advertisement.IsReady())
        {
            var options = new ShowOptions { resultCallback = HandleAdResult };
            Advertisement.Show("rewardedVideo", options);
        }
    }

    private void HandleAdResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                break;
            case ShowResult.Skipped:
                break;
            case ShowResult.Failed:
                Debug.Log("ad failed");
                break;
        }
    }
}
