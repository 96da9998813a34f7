// Stand-in for the game's ranking server (ranking_hash.php) on 127.0.0.1: state=download lists the
// players and their best scores as JSON; state=upload keeps a player's score when it beats the one
// kept and its hash is the MD5 hex of the score followed by the game's salt. Kept in memory.
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

public class RankingServer
{
    const string salt = "YOUR_SALT_HERE";
    HttpListener listener = new HttpListener();
    Dictionary<string, int> best = new Dictionary<string, int>();

    public static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 5080;
        new RankingServer(port);
        Console.WriteLine("Ranking server stand-in on http://127.0.0.1:" + port + "/ranking_hash.php");
        Thread.Sleep(Timeout.Infinite);
    }

    public RankingServer(int port)
    {
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        Task.Run(Serve);
    }

    void Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context = listener.GetContext();
            var query = context.Request.QueryString;
            string answer;
            lock (best)
            {
                answer = context.Request.Url.AbsolutePath != "/ranking_hash.php" ? null
                    : query["state"] == "download" ? Download()
                    : query["state"] == "upload" ? Upload(query["nick"], query["wynik"], query["hash"])
                    : null;
            }
            context.Response.StatusCode = answer == null ? 404 : 200;
            byte[] body = Encoding.UTF8.GetBytes(answer ?? "not found");
            context.Response.OutputStream.Write(body);
            context.Response.Close();
        }
    }

    string Download()
    {
        var players = best.Select(p => new { nick = p.Key, wynik = p.Value });
        return JsonSerializer.Serialize(new { players });
    }

    string Upload(string nick, string score, string hash)
    {
        int value;
        string expected = Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(score + salt)));
        if (string.IsNullOrEmpty(nick) || !int.TryParse(score, out value) || hash != expected) return "refused";
        if (!best.ContainsKey(nick) || best[nick] < value) best[nick] = value;
        return "ok";
    }
}
