// The host's part: loads a scene of the build list through the Unity stand-in's player loop and
// reads commands from standard input, one a line (see README).
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static int Main(string[] args)
    {
        // "--safe-area" may stand anywhere among the arguments; IndexOf gives -1 when it is
        // absent, and then the block is skipped.
        var safeArea = Array.IndexOf(args, "--safe-area");
        if (safeArea >= 0)
        {
            // The word after the flag holds four comma-separated floats in Rect order x, y, width,
            // height, so "0,100,1080,1720" gives an area 1080 wide and 1720 high that starts 100
            // up.
            var r = args[safeArea + 1].Split(',').Select(float.Parse).ToArray();
            Screen.safeArea = new Rect(r[0], r[1], r[2], r[3]);
            // Both the flag and its value are dropped so the positional arguments keep their
            // meaning wherever the flag stood: "data --safe-area 0,0,1,1 1" becomes "data 1".
            args = args.Where((_, i) => i != safeArea && i != safeArea + 1).ToArray();
        }
        // The first positional argument is the data folder, made absolute; without it
        // "example-data" under the working directory is used.
        var dataFolder = Path.GetFullPath(args.Length > 0 ? args[0] : "example-data");
        Directory.CreateDirectory(dataFolder);
        // Assets, persistent data and the player prefs file all live under the data folder, so
        // runs with different folders keep separate saves.
        Application.dataPath = Path.Combine(dataFolder, "Assets");
        Application.persistentDataPath = dataFolder;
        PlayerPrefs.FilePath = Path.Combine(dataFolder, "playerprefs.json");

        // Fills the build list and the prefab registry, so it has to run before LoadScene picks a
        // scene by its index in that list.
        BuildSettings.Apply();
        // The second positional argument is the build index (0 app, 1 game, 2 level generator);
        // without it the app scene loads.
        SceneManager.LoadScene(args.Length > 1 ? int.Parse(args[1]) : 0);
        // One frame runs before the first command is read, so every command acts on a scene that
        // has already had a frame.
        PlayerLoop.RunFrame();

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // RemoveEmptyEntries keeps repeated spaces from producing empty words.
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Blank lines and lines starting with '#' are skipped without an echo, so command
            // files can carry comments.
            if (words.Length == 0 || words[0].StartsWith("#")) continue;
            // The command is echoed first so the output reads as a transcript, with each result
            // under its command.
            Console.WriteLine("> " + line);
            try
            {
                if (!Run(words)) break;
            }
            catch (Exception e)
            {
                // A failing command, such as one with a missing word, an unparsable number or an
                // object Find cannot locate, prints its message and the loop goes on with the next
                // line.
                Console.WriteLine("error: " + e.Message);
            }
        }
        // The exit code is 0 whether the input ran out or "quit" ended the loop.
        return 0;
    }

    /// <summary>
    /// Runs one command and returns false only for "quit", which stops the loop in Main.
    /// </summary>
    static bool Run(string[] words)
    {
        switch (words[0])
        {
            // "frames n" runs n frames, or one when n is left out.
            case "frames": PlayerLoop.RunFrames(words.Length > 1 ? int.Parse(words[1]) : 1); break;
            // The click position needs both numbers after the path; with fewer words Vector2.zero
            // is used.
            case "click": Report(PlayerLoop.Click(Find(words[1]), words.Length > 3 ? new Vector2(float.Parse(words[2]), float.Parse(words[3])) : Vector2.zero)); break;
            case "press": Report(PlayerLoop.Press(Find(words[1]))); break;
            case "release": Report(PlayerLoop.Release(Find(words[1]))); break;
            case "swipe": Report(PlayerLoop.Swipe(Find(words[1]), Direction(words[2]))); break;
            // Key names match KeyCode members in any case, so "key escape" gives KeyCode.Escape;
            // the frame after it lets the key be handled.
            case "key": PlayerLoop.PressKey(Enum.Parse<KeyCode>(words[1], true)); PlayerLoop.RunFrame(); break;
            case "pause": PlayerLoop.Pause(true); PlayerLoop.RunFrame(); break;
            case "resume": PlayerLoop.Pause(false); PlayerLoop.RunFrame(); break;
            case "screen": PrintScreen(); break;
            case "quit": return false;
            default: Console.WriteLine("unknown command: " + words[0]); break;
        }
        return true;
    }

    /// <summary>
    /// Warns when no handler took the input event, then runs one frame either way so the event's
    /// effects show before the next command.
    /// </summary>
    static void Report(bool delivered)
    {
        if (!delivered) Console.WriteLine("nothing took the event");
        PlayerLoop.RunFrame();
    }

    /// <summary>
    /// Each swipe word maps to a fixed drag of 100 units, with positive y pointing up.
    /// </summary>
    static Vector2 Direction(string word)
    {
        switch (word)
        {
            case "up": return new Vector2(0, 100);
            case "down": return new Vector2(0, -100);
            case "left": return new Vector2(-100, 0);
            case "right": return new Vector2(100, 0);
            default: throw new ArgumentException("swipe direction is up, down, left or right");
        }
    }

    // A path of names from a root ("GameSceneRoot/GameCanvas/Hud/Pause"), or its last parts: the
    // first active object that ends with it, or the n-th with "#n" ("LevelItem(Clone)#2").
    static GameObject Find(string path)
    {
        // "LevelItem(Clone)#2" splits into the path "LevelItem(Clone)" and the 1-based index 2.
        var parts = path.Split('#');
        // A match is the whole path or a suffix that starts right after a '/', so "Pause" finds
        // ".../Hud/Pause" but not ".../NoPause"; "#2" takes index 1, and no match or an index out
        // of range (also "#0") gives the default tuple with a null transform.
        var found = PlayerLoop.Roots.SelectMany(r => Walk(r.transform, ""))
            .Where(e => e.path == parts[0] || e.path.EndsWith("/" + parts[0]))
            .ElementAtOrDefault(parts.Length > 1 ? int.Parse(parts[1]) - 1 : 0).transform;
        // A null transform becomes an ArgumentException, which Main prints as an error line.
        return found != null ? found.gameObject : throw new ArgumentException("no active object " + path);
    }

    /// <summary>
    /// Walks in pre-order, each object before its children and the children in index order, joining
    /// names with '/'.
    /// </summary>
    static System.Collections.Generic.IEnumerable<(string path, Transform transform)> Walk(Transform t, string prefix)
    {
        // An inactive object ends the walk of its whole subtree, so only objects whose ancestors
        // are all active are listed.
        if (!t.gameObject.activeSelf) yield break;
        var path = prefix + t.name;
        yield return (path, t);
        for (var i = 0; i < t.childCount; i++)
            foreach (var e in Walk(t.GetChild(i), path + "/")) yield return e;
    }

    /// <summary>
    /// Lists each active object under the roots on one line with its details and text, any texture
    /// pixels beneath it, then the level grid.
    /// </summary>
    static void PrintScreen()
    {
        foreach (var (path, t) in PlayerLoop.Roots.SelectMany(r => Walk(r.transform, "")))
        {
            // TextMeshPro text comes first and legacy UI Text is the fallback; the result is null
            // when neither component exists.
            var text = t.GetComponent<TMPro.TMP_Text>()?.text ?? t.GetComponent<UnityEngine.UI.Text>()?.text;
            // Newlines are escaped so each object stays on one output line; an object without text
            // gets no quoted suffix.
            Console.WriteLine(path + Details(t) + (string.IsNullOrEmpty(text) ? "" : $": \"{text.Replace("\n", "\\n")}\""));
            // Pixels print only for a RawImage whose texture is a Texture2D; anything else passes
            // null and prints nothing.
            PrintTexture(t.GetComponent<UnityEngine.UI.RawImage>()?.texture as Texture2D);
        }
        PrintLevel();
    }

    // The colour of an object's graphic, the camera's background, size and height, a canvas's
    // reference size and a spacer's height.
    static string Details(Transform t)
    {
        var details = new System.Collections.Generic.List<string>();
        var graphic = t.GetComponent<UnityEngine.UI.Graphic>();
        if (graphic != null) details.Add(Hex(graphic.color));
        var camera = t.GetComponent<Camera>();
        // "0.##" keeps at most two decimals and drops trailing zeros, so a size of 8 prints "8"
        // and 7.5 prints "7.5".
        if (camera != null) details.Add($"background {Hex(camera.backgroundColor)}, size {camera.orthographicSize:0.##}, y {t.position.y:0.##}");
        var scaler = t.GetComponent<UnityEngine.UI.CanvasScaler>();
        if (scaler != null) details.Add($"reference {scaler.referenceResolution.x:0.#}x{scaler.referenceResolution.y:0.#}");
        var spacer = t.GetComponent<UnityEngine.UI.LayoutElement>();
        // A negative preferred height is how a LayoutElement leaves it unset, so only spacers with
        // a set height are reported.
        if (spacer != null && spacer.preferredHeight >= 0) details.Add($"height {spacer.preferredHeight:0.#}");
        // Empty when no component matched, otherwise a bracketed list such as " [#FFFFFFFF, height
        // 120]".
        return details.Count == 0 ? "" : " [" + string.Join(", ", details) + "]";
    }

    /// <summary>
    /// Red, green, blue and alpha as two upper-case hex digits each: (255, 0, 128, 255) gives
    /// "#FF0080FF".
    /// </summary>
    static string Hex(Color32 c) => $"#{c.r:X2}{c.g:X2}{c.b:X2}{c.a:X2}";

    // A raw image's texture as a grid of RGB hex colours, top row first.
    static void PrintTexture(Texture2D texture)
    {
        // A null texture makes the start -1, so nothing prints; y counts down from height - 1 so
        // the top row comes first, and alpha is left out of each cell.
        for (var y = (texture?.height ?? 0) - 1; y >= 0; y--)
            Console.WriteLine("  " + string.Join(" ", Enumerable.Range(0, texture.width)
                .Select(x => (Color32)texture.GetPixel(x, y)).Select(c => $"{c.r:X2}{c.g:X2}{c.b:X2}")));
    }

    // The level's tiles as a grid, top row first: a shape's colour index on its tiles (upper case
    // letters once complete), '.' on the free cells.
    static void PrintLevel()
    {
        var game = Contexts.sharedInstance.game;
        // Without a level shape there is no grid to draw.
        if (!game.hasLevelShape) return;
        var cells = game.levelShape.Tiles;
        var shapes = game.GetGroup(GameMatcher.AllOf(GameMatcher.Shape, GameMatcher.ShapeColor)).GetEntities();
        // The level index counts from zero, so the first level prints as "level 1".
        Console.WriteLine($"level {game.currentLevel.Value + 1}:");
        // The grid spans the bounding box of the level's tiles, from the highest y down.
        for (var y = cells.Max(c => c.y); y >= cells.Min(c => c.y); y--)
        {
            var row = "";
            for (var x = cells.Min(c => c.x); x <= cells.Max(c => c.x); x++)
            {
                var p = new Vector2Int(x, y);
                // Where shapes share a tile, the first one in the group is drawn.
                var shape = shapes.FirstOrDefault(s => s.shape.Tiles.Contains(p));
                // The colour index is an offset from 'a', or from 'A' once the shape is complete,
                // so index 2 gives 'c' or 'C'; cells of the box outside the level print as spaces.
                row += shape == null ? (cells.Contains(p) ? '.' : ' ')
                    : (char)((shape.isShapeComplete ? 'A' : 'a') + shape.shapeColor.Value);
            }
            Console.WriteLine("  " + row);
        }
    }
}
