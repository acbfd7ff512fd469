// The Unity player's part: sets the engine stand-in up, registers the scenes, loads MainMenu and takes the
// commands of ../shared/DESIGN.md, one a line, from standard input. Log lines and opened URLs print as they happen.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Player
{
    /// <summary>
    /// Created by the first Start call and kept across later calls, so every restart reuses one
    /// server; the MainMenu builder reads its Url, and Main disposes it once input ends.
    /// </summary>
    public static AdServer AdServer { get; private set; }

    public static string RepoRoot
    {
        get
        {
            // Walks up from the executable's folder, one parent at a time, until it reaches the
            // folder that holds Game.csproj; Start builds the asset path from that folder.
            string dir = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "Game.csproj"))) dir = Path.GetDirectoryName(dir);
            return dir;
        }
    }

    public static void Start(string persistentDataPath = null, int seed = 0)
    {
        // Invariant culture makes float.Parse in Run read "1.5" with a dot, whatever the machine's
        // locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Host.DataPath = Path.Combine(RepoRoot, "002_Assets", "src", "Assets");
        if (persistentDataPath != null) Host.PersistentDataPath = persistentDataPath;
        Host.Seed(seed);
        if (AdServer == null) AdServer = new AdServer();
        Scenes.Register();
        Host.LoadScene("MainMenu");
        Host.Frames(1);
    }

    public static GameObject Find(string path)
    {
        // Tries the path as given, then with trailing spaces cut, then with one space added,
        // because some scene objects are named with a trailing space; a command naming NumberMgr
        // reaches an object named "NumberMgr " on the third try.
        return GameObject.Find(path) ?? GameObject.Find(path.TrimEnd()) ?? GameObject.Find(path.TrimEnd() + " ");
    }

    public static void Run(string line)
    {
        // Splitting on single spaces means a blank line gives an empty first word, which the empty
        // case ignores, and doubled spaces give empty words that fail to parse as numbers.
        string[] words = line.TrimStart().Split(' ');
        string cmd = words[0];
        try
        {
            // A missing argument indexes past the end of words, a bad number raises
            // FormatException, and an unknown object or key raises ArgumentException; each is
            // caught below, printed, and the input loop goes on.
            switch (cmd)
            {
                case "frames": Host.Frames(int.Parse(words[1])); break;
                case "key": Host.Key(Key(words[1])); break;
                case "hold": Host.Hold(Key(words[1])); break;
                case "release": Host.Release(Key(words[1])); break;
                case "click": Host.Click(Object(Rest(line, 1))); break;
                case "down": Host.Down(float.Parse(words[1]), float.Parse(words[2]), Hovered(line)); break;
                case "move": Host.Move(float.Parse(words[1]), float.Parse(words[2]), Hovered(line)); break;
                case "up": Host.Up(float.Parse(words[1]), float.Parse(words[2]), Hovered(line)); break;
                case "pinch": Host.Pinch(float.Parse(words[1])); break;
                case "type": Type(Rest(line, 1)); break;
                case "scene": Host.LoadScene(words[1]); Host.Frames(1); break;
                case "show": Console.Write(Host.Show(words.Length > 1 ? Object(Rest(line, 1)) : null)); break;
                case "": break;
                default: Console.WriteLine("unknown command: " + cmd); break;
            }
        }
        catch (ArgumentException e)
        {
            Console.WriteLine(e.Message);
        }
        catch (FormatException e)
        {
            Console.WriteLine(e.Message);
        }
        catch (IndexOutOfRangeException)
        {
            Console.WriteLine("missing argument: " + line);
        }
    }

    private static string Rest(string line, int nWords)
    {
        string s = line.TrimStart();
        // Each pass cuts the string just after its first space; with no space left, IndexOf gives
        // -1 and the cut keeps the whole string. Example: Rest("down 10 20 Canvas/MainMenu", 3)
        // gives "Canvas/MainMenu".
        for (int i = 0; i < nWords; i++) s = s.Substring(s.IndexOf(' ') + 1);
        return s;
    }

    private static GameObject Object(string path)
    {
        GameObject go = Find(path);
        if (go == null) throw new ArgumentException("no object " + path);
        return go;
    }

    // the UIInput at the path takes the text after the path, as a player typing it
    private static void Type(string rest)
    {
        // Tries each space as the end of the path, shortest prefix first, and the first prefix
        // that names an object with a UIInput wins; text with no space after the path throws.
        // Example: "SpeedInput 2.5" looks up "SpeedInput" and sets its value to "2.5".
        for (int i = rest.IndexOf(' '); i > 0; i = rest.IndexOf(' ', i + 1))
        {
            GameObject go = Find(rest.Substring(0, i));
            if (go != null && go.GetComponent<UIInput>() != null)
            {
                go.GetComponent<UIInput>().value = rest.Substring(i + 1);
                return;
            }
        }
        throw new ArgumentException("no input at " + rest);
    }

    private static GameObject Hovered(string line)
    {
        return line.TrimStart().Split(' ').Length > 3 ? Object(Rest(line, 3)) : null;
    }

    private static KeyCode Key(string name)
    {
        KeyCode key;
        // A lone digit becomes its Alpha name, so "1" means Alpha1; TryParse ignores case, and a
        // longer string of digits is read as the enum's number.
        if (name.Length == 1 && char.IsDigit(name[0])) name = "Alpha" + name;
        if (!Enum.TryParse(name, true, out key)) throw new ArgumentException("no key " + name);
        return key;
    }

    private static void Main()
    {
        Host.Echo = Console.WriteLine;
        Start(null, Environment.TickCount);
        Console.WriteLine("MainMenu loaded. Commands: frames N, key K, hold K, release K, click PATH, down X Y [PATH], move X Y [PATH], up X Y [PATH], pinch D, type PATH TEXT, scene NAME, show [PATH], quit");
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit") Run(line);
        AdServer.Dispose();
    }
}
