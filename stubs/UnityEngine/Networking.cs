// Stand-in for the game engine's web requests: a real HTTP GET through HttpClient.
namespace UnityEngine.Networking
{
    public class UnityWebRequest
    {
        static HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
        string url;
        public bool isNetworkError;
        public string error;
        public DownloadHandler downloadHandler = new DownloadHandler();

        public static UnityWebRequest Get(string url)
        {
            return new UnityWebRequest { url = url };
        }

        /// <summary>
        /// Blocks until the body is read, unlike Unity, where the request completes in the
        /// background.
        /// </summary>
        public AsyncOperation Send()
        {
            try
            {
                downloadHandler.text = client.GetAsync(url).Result.Content.ReadAsStringAsync().Result;
            }
            catch (Exception e)
            {
                isNetworkError = true;
                error = e.GetBaseException().Message;
            }
            return new AsyncOperation();
        }
    }

    public class DownloadHandler
    {
        public string text;
    }
}
