// The start: plays the game engine's part for the Menu and Game scenes, and reads the player's
// commands (show, tap BUTTON [TEXT], touch X, release, wait SECONDS) from standard input.
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>A button on screen: what its onClick calls, with the text the player typed.</summary>
public class Button : Component
{
    /// <summary>
    /// Receives the rest of the tap line after the button name, or an empty string.
    /// </summary>
    public Action<string> onClick;
}

/// <summary>Stand-in for the score popup's animation clip, which hides the popup when it ends.</summary>
public class popupAnimation : MonoBehaviour
{
    public float length = 1;

    void OnEnable()
    {
        // Each enable starts a new timer, so a popup shown again stays for a full length from that
        // moment. At timeScale 1, a length of 1 is 60 frames.
        Invoke("End", length);
    }

    void End()
    {
        gameObject.SetActive(false);
    }
}

public static partial class Host
{
    /// <summary>
    /// The RANKING_URL environment variable overrides the default local ranking address.
    /// </summary>
    public static string rankingUrl = Environment.GetEnvironmentVariable("RANKING_URL") ?? "http://127.0.0.1:5080/ranking_hash.php";

    public static void Main()
    {
        // Prints what the first frames produced, then runs one command per input line until input
        // ends.
        Console.Write(Start());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.Write(Run(line));
        }
    }

    /// <summary>Registers the scenes, loads the Menu and runs its first frames.</summary>
    public static string Start()
    {
        // The builders must be registered before any load, because Engine.Load looks the scene
        // name up in this table.
        SceneManager.scenes["Menu"] = Menu;
        SceneManager.scenes["Game"] = Game;
        Engine.Load("Menu");
        // wait 0.05 runs Math.Round(3.0) = 3 frames, so the Menu's Start and first Update messages
        // have run before the first output.
        return Run("wait 0.05");
    }

    /// <summary>Runs one command and returns what it showed and what the engine printed meanwhile.</summary>
    public static string Run(string line)
    {
        // Splitting into at most three words keeps a tap's text whole: "tap OK my name" gives OK
        // as the button and "my name" as its text. Repeated spaces give no empty words.
        string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        string command = words.Length > 0 ? words[0] : "";
        float number = 0;
        // The second word is read as a number with invariant culture, so 1.5 parses the same on
        // any machine. hasNumber is false when that word is missing or not numeric.
        bool hasNumber = words.Length > 1 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out number);
        StringBuilder shown = new StringBuilder();

        if (command == "show")
        {
            foreach (GameObject root in Engine.roots)
            {
                Show(root.transform, "", shown);
            }
        }
        else if (command == "tap" && words.Length > 1)
        {
            GameObject target = GameObject.Find(words[1]);
            Button button = target == null ? null : target.GetComponent<Button>();
            // A missing object and an object without a Button get the same message.
            if (button == null)
            {
                shown.AppendLine("There is no button \"" + words[1] + "\" on screen.");
            }
            else
            {
                try
                {
                    // An exception from onClick is printed with its type and message instead of
                    // ending the host. One frame then runs, so changes the click asked for, such
                    // as a scene load at the frame's end, take effect.
                    button.onClick(words.Length > 2 ? words[2] : "");
                }
                catch (Exception e)
                {
                    shown.AppendLine(e.GetType().Name + ": " + e.Message);
                }
                Engine.Frame();
            }
        }
        else if (command == "touch" && hasNumber)
        {
            // X is the only coordinate read from input, and this touch stays in place until
            // release empties the array.
            Input.touches = new Touch[] { new Touch { position = new Vector2(number, 0) } };
        }
        else if (command == "release")
        {
            Input.touches = new Touch[0];
        }
        else if (command == "wait" && hasNumber)
        {
            // Each second is 60 frames, rounded: wait 1.5 runs 90 frames, wait 0.025 runs
            // Math.Round(1.5) = 2, and zero or a negative number runs none.
            for (int i = 0; i < Math.Round(number * 60); i++)
            {
                Engine.Frame();
            }
        }
        else
        {
            // Unknown commands, and tap, touch or wait without their argument, print this help.
            shown.AppendLine("Commands: show, tap BUTTON [TEXT], touch X, release, wait SECONDS");
        }

        // Engine output from the command is appended after the shown text and then cleared, so
        // each call returns only its own lines.
        shown.Append(Engine.output);
        Engine.output.Clear();
        return shown.ToString();
    }

    // Prints an active object and what it shows, then its children; objects that show nothing are
    // left out.
    static void Show(Transform t, string indent, StringBuilder into)
    {
        GameObject o = t.gameObject;
        // An inactive object hides its whole subtree, even children that are active themselves.
        if (!o.activeSelf) return;

        string line = indent + o.name;
        if (o.GetComponent<Button>() != null) line += " [button]";
        Text text = o.GetComponent<Text>();
        if (text != null && text.text != "") line += " \"" + text.text + "\"";
        Image image = o.GetComponent<Image>();
        if (image != null && image.sprite != null) line += " <" + image.sprite.name + ">";
        SpriteRenderer sprite = o.GetComponent<SpriteRenderer>();
        if (sprite != null && sprite.sprite != null)
        {
            line += string.Format(CultureInfo.InvariantCulture, " <{0}> at ({1:0.0}, {2:0.0})", sprite.sprite.name, t.position.x, t.position.y);
        }

        StringBuilder below = new StringBuilder();
        for (int i = 0; i < t.childCount; i++)
        {
            Show(t.GetChild(i), indent + "  ", below);
        }
        // A line that gained nothing past the name and has no printed children is dropped, so bare
        // containers appear only as parents of visible objects.
        if (line != indent + o.name || below.Length > 0)
        {
            into.AppendLine(line).Append(below);
        }
    }

    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0)
    {
        GameObject o = new GameObject(name);
        if (parent != null) o.transform.parent = parent.transform;
        o.transform.position = new Vector3(x, y, 0);
        return o;
    }

    static Text Label(string name, GameObject parent, string text, bool active = true)
    {
        Text label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        // Label always creates the object active and then applies the flag, so a hidden label
        // appears later only when its object is activated.
        label.gameObject.SetActive(active);
        return label;
    }

    static GameObject MakeButton(string name, GameObject parent, string label, Action<string> onClick)
    {
        GameObject o = Label(name, parent, label).gameObject;
        o.AddComponent<Button>().onClick = onClick;
        return o;
    }

    static textUpdater Updater(Text text, string before, string after)
    {
        textUpdater updater = text.gameObject.AddComponent<textUpdater>();
        updater.textToUpdate = text;
        updater.beforeText = before;
        updater.afterText = after;
        return updater;
    }

    static SpriteRenderer Art(string name, GameObject parent, string sprite, float x, float y)
    {
        SpriteRenderer art = Make(name, parent, x, y).AddComponent<SpriteRenderer>();
        art.sprite = sprite == null ? null : Blank(sprite);
        return art;
    }

    static Sprite Blank(string name)
    {
        return new Sprite { name = name };
    }

    static Sprite[] Blanks(string name, int count)
    {
        Sprite[] sprites = new Sprite[count];
        // The index is appended to each name, so Blanks("hat", 3) gives hat0, hat1 and hat2.
        for (int i = 0; i < count; i++)
        {
            sprites[i] = Blank(name + i);
        }
        return sprites;
    }

    // A row that a player may use every Number rounds: adProtection with its available button and
    // its unavailable message.
    static void AdRow(GameObject parent, string ad, string key, int number, string label)
    {
        GameObject row = Make(ad + "Ad", parent);
        adProtection protection = row.AddComponent<adProtection>();
        protection.Name = key;
        protection.Number = number;
        // The button checks by the ad name while the key goes to protection.Name. The later label
        // repeats the round count, for example "come back after 2 round(s)".
        protection.available = MakeButton(ad, row, label, s => protection.Check(ad));
        protection.unavailable = Label(ad + "Later", row, "come back after " + number + " round(s)").gameObject;
    }
}
