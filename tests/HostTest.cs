using System.Globalization;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the host as a player would, from a fresh Menu with empty PlayerPrefs; the
/// engine's state is static, so tests run one at a time.
/// </summary>
public abstract class HostTest
{
    protected string printed = "";

    protected HostTest()
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        AudioListener.volume = 1;
        Input.touches = new Touch[0];
        Advertisement.result = ShowResult.Finished;
        Engine.output.Clear();
        Host.rankingUrl = "http://127.0.0.1:9/ranking_hash.php";
    }

    /// <summary>Starts the host on the Menu; chance is seeded after the last scene is dropped.</summary>
    protected void Start()
    {
        printed += Host.Start();
        UnityEngine.Random.InitState(1);
    }

    protected void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            printed += Host.Run(command);
        }
    }

    /// <summary>Starts the Menu and taps Play; in a harmless game no item kills, and no trap falls
    /// unless asked for.</summary>
    protected void Play(bool harmless = false, bool traps = false)
    {
        Start();
        Run("tap Play");
        if (harmless)
        {
            foreach (itemScript.Item kind in Find("Items/item1").GetComponent<itemScript>().items)
            {
                kind.canKill = false;
            }
            Find("traps").SetActive(traps);
        }
        Run("wait 0.05");
    }

    /// <summary>An object of the scene, active or not, by its path of names ("shop/level/cost").</summary>
    protected static GameObject Find(string path)
    {
        string[] names = path.Split('/');
        GameObject found = Engine.roots.Find(o => o.name == names[0]);
        for (int i = 1; i < names.Length; i++)
        {
            Transform t = found.transform;
            for (int c = 0; c < t.childCount; c++)
            {
                if (t.GetChild(c).gameObject.name == names[i]) found = t.GetChild(c).gameObject;
            }
        }
        return found;
    }

    protected static string Text(string path)
    {
        return Find(path).GetComponent<Text>().text;
    }

    protected static bool Shown(string path)
    {
        return Find(path).activeInHierarchy;
    }

    protected static T Controller<T>() where T : Component
    {
        return Find("GameController").GetComponent<T>();
    }

    /// <summary>Waits in steps of 0.1 s until the condition holds; false after the given seconds.</summary>
    protected bool WaitFor(Func<bool> condition, float seconds = 30)
    {
        for (float t = 0; t < seconds; t += 0.1f)
        {
            if (condition()) return true;
            Run("wait 0.1");
        }
        return condition();
    }

    /// <summary>Steers the player under an object that falls straight down.</summary>
    protected void SteerTo(GameObject target)
    {
        Run("touch " + target.transform.position.x.ToString(CultureInfo.InvariantCulture));
    }

    /// <summary>The lowest item on screen that can kill, or that can't.</summary>
    protected static GameObject LowestItem(bool deadly)
    {
        GameObject lowest = null;
        Transform items = Find("Items").transform;
        for (int i = 0; i < items.childCount; i++)
        {
            GameObject item = items.GetChild(i).gameObject;
            if (item.activeSelf && Kind(item).canKill == deadly && item.transform.position.y > -4.5f && (lowest == null || item.transform.position.y < lowest.transform.position.y)) lowest = item;
        }
        return lowest;
    }

    protected static itemScript.Item Kind(GameObject item)
    {
        return Array.Find(item.GetComponent<itemScript>().items, k => k.texture == item.GetComponent<SpriteRenderer>().sprite);
    }

    /// <summary>Steers into the lowest edible or deadly item and waits until it is taken.</summary>
    protected itemScript.Item Take(bool deadly)
    {
        GameObject item = null;
        Assert.True(WaitFor(() => (item = LowestItem(deadly)) != null));
        itemScript.Item kind = Kind(item);
        SteerTo(item);
        Assert.True(WaitFor(() => !item.activeSelf, 5));
        return kind;
    }

    /// <summary>Starts the ranking server stand-in on a free port and points the game at it.</summary>
    protected static void StartRankingServer()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        new RankingServer(port);
        Host.rankingUrl = "http://127.0.0.1:" + port + "/ranking_hash.php";
    }
}
