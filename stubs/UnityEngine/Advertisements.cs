// Stand-in for the ad service: an ad is always ready; Show prints the placement and reports
// Finished, unless a test has set another result.
namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static ShowResult result = ShowResult.Finished;

        public static bool IsReady()
        {
            return true;
        }

        public static void Show(string placementId, ShowOptions options)
        {
            Engine.Print("Ad shown: " + placementId);
            options.resultCallback(result);
        }
    }
}
