// The level generator scene and the generator rules it rests on.
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Runs the generator scene through GameHost and checks it as pixels of the 8 by 8 preview texture,
/// then calls Generator and ShapeProvider directly. Solve colours mark hint cells, start colours
/// mark shapes and black marks cells outside the level, so a preview can be matched against the
/// saved sheet and against the played level's entities.
/// </summary>
public class GeneratorTests
{
    static Vector2Int V(int x, int y) => new Vector2Int(x, y);

    [Fact]
    public void GeneratorScenePreviewsSavesAndPlaysLevels()
    {
        // Seeded before the scene loads, so the preview made while loading comes from a fixed
        // sequence.
        Random.InitState(17);
        using var host = new GameHost(scene: 2);
        host.Frames(1);
        var preview = (Texture2D)host.Find("GeneratorCanvas/Screen/Preview").GetComponent<RawImage>().texture;
        var colors = Resources.Load<ScriptableLevelConfig>("Configs/LevelConfig").ShapeColors;
        var solve = colors.Select(c => (Color32)c.Solve).ToList();
        var first = preview.GetPixels32();
        Assert.Contains(first, p => solve.Contains(p));

        // Hints toggles: on, only solve-coloured pixels turn white; off again, the first preview
        // returns exactly.
        host.Click("Hints");
        Assert.Equal(first.Select(p => solve.Contains(p) ? (Color32)Color.white : p), preview.GetPixels32());
        host.Click("Hints");
        Assert.Equal(first, preview.GetPixels32());

        // Discard and the Backspace key each replace the preview with a new one.
        host.Click("Discard");
        var second = preview.GetPixels32();
        Assert.NotEqual(first, second);
        PlayerLoop.PressKey(KeyCode.Backspace);
        host.Frames(1);
        Assert.NotEqual(second, preview.GetPixels32());

        var tiles = host.Find("GeneratorCanvas/Screen/TileCount").GetComponent<TMP_InputField>();
        // Reseeds before each Discard, so two calls differ only in the tile count text.
        Color32[] With(string text)
        {
            tiles.text = text;
            Random.InitState(3);
            host.Click("Discard");
            return preview.GetPixels32();
        }
        Assert.Equal(With("5"), With("five"));
        Assert.Equal(With("6"), With("60"));
        Assert.NotEqual(With("1"), With("6"));

        // saved[1] is the preview left after Save, which the S key then stores, so two levels are
        // counted.
        var saved = new[] { preview.GetPixels32(), null };
        host.Click("Save");
        saved[1] = preview.GetPixels32();
        PlayerLoop.PressKey(KeyCode.S);
        host.Frames(1);
        var counter = Directory.GetFiles(Application.dataPath, "generatedAmount.txt", SearchOption.AllDirectories).Single();
        Assert.Equal("2", File.ReadAllText(counter));
        Assert.Equal("2", host.Find("GeneratorCanvas/Screen/LevelCount").GetComponent<TMP_Text>().text);
        var sheet = new Texture2D(0, 0);
        sheet.LoadImage(File.ReadAllBytes(Path.Combine(Path.GetDirectoryName(counter), "generated.png")));
        var sheetPixels = sheet.GetPixels32();
        // Level n sits in an 8 by 8 block of the sheet, read with 512 pixels to a row, from row
        // 504 and column n * 8; for n = 1 and i = 9 that is index 505 * 512 + 9.
        for (var level = 0; level < 2; level++)
            Assert.Equal(saved[level], Enumerable.Range(0, 64).Select(i => sheetPixels[(504 + i / 8) * 512 + level * 8 + i % 8]));

        // Hints was last turned off, so this turns it on and the white pixels in played are the
        // hint cells counted below.
        host.Click("Hints");
        var played = preview.GetPixels32();
        // Play switches to the app scene, which passes the consent popup and the main menu before
        // the level starts.
        host.Click("GeneratorCanvas/Play");
        host.Frames(5);
        host.Click("AppCanvas/GdprPopup/OptInButton");
        host.Frames(60);
        host.Click("GameSceneRoot/GameCanvas/MainMenu/PlayButton");
        host.Frames(5);
        var game = host.Contexts.game;
        var start = colors.Select(c => (Color32)c.Start).ToList();
        // Non-black pixels are level tiles, pixel i at (i % 8, i / 8); pixel 10 becomes tile (2,
        // 1).
        var cells = Enumerable.Range(0, 64).Where(i => !played[i].Equals((Color32)Color.black)).Select(i => V(i % 8, i / 8));
        var shapes = game.GetGroup(GameMatcher.Shape).GetEntities();
        Assert.Equal(200, game.currentLevel.Value);
        Assert.Equal(cells.OrderBy(c => c.y * 8 + c.x), game.levelShape.Tiles.OrderBy(c => c.y * 8 + c.x));
        Assert.Equal(played.Where(p => start.Contains(p)).Distinct().Count(), shapes.Length);
        Assert.Equal(played.Count(p => p.Equals((Color32)Color.white)), game.levelShapeEntity.hint.Value.Values.Sum(h => h.Count));
        Assert.NotNull(GameObject.Find("LevelView"));
        Assert.Equal(shapes.Length, PlayerLoop.Roots.Count(r => r.name == "ShapeView"));

        // A restart is expected to keep level 200, disable the old shape entities and create as
        // many new ones.
        host.Contexts.input.CreateEntity().AddStartLevel(0, true);
        host.Frames(2);
        Assert.Equal(200, game.currentLevel.Value);
        Assert.All(shapes, s => Assert.False(s.isEnabled));
        Assert.Equal(shapes.Length, game.GetGroup(GameMatcher.Shape).count);
    }

    // Start tiles by their slot in the level, '+' on folded tiles, top row first.
    static string Grid(Level level) => string.Join("/", Enumerable.Range(0, level.LevelGrid.GetLength(1)).Reverse()
        .Select(y => string.Concat(Enumerable.Range(0, level.LevelGrid.GetLength(0)).Select(x => level.LevelGrid[x, y])
            .Select(v => v == 0 ? "." : v > 100 ? "+" : v.ToString()))));

    [Fact]
    public void GeneratorKeepsTheFirstLowestScoringOrderAndLeavesOutShapesThatFitNowhere()
    {
        Shape Bar(int length) => new Shape(Enumerable.Range(0, length).Select(x => V(x, 0)).ToArray());
        // Read top row first, the expected grid starts the three-tile bar as 1s, the single tile
        // as 2 and the upright pair as 3, with + on folded tiles and the right column left empty.
        var level = new Generator(V(4, 3)).GenerateLevel(new[] { Bar(1), Bar(3), new Shape(new[] { V(0, 0), V(0, 1) }) });
        Assert.Equal(0f, level.GetScore());
        Assert.Equal("3++./32+./111.", Grid(level));

        // The three-tile bar cannot fit a 2 by 2 grid, so only the single tile is placed.
        level = new Generator(V(2, 2)).GenerateLevel(new[] { Bar(3), Bar(1) });
        Assert.Single(level.Shapes);
        Assert.Equal("../1.", Grid(level));
    }

    [Fact]
    public void ShapeProviderKeepsItsBaseShapes()
    {
        Random.InitState(5);
        var bar = Enumerable.Range(0, 6).Select(x => V(x, 0)).ToArray();
        var corners = new[] { V(0, 0), V(5, 0), V(0, 5) };
        // GetShapes must not change the tile arrays it was given; one result has three tiles, as
        // the corners shape does.
        var shapes = new ShapeProvider(new[] { new BasicShape(1, 1, bar), new BasicShape(1, 3, corners) }).GetShapes(30);
        Assert.Equal(Enumerable.Range(0, 6).Select(x => V(x, 0)), bar);
        Assert.Equal(new[] { V(0, 0), V(5, 0), V(0, 5) }, corners);
        Assert.Contains(shapes, s => s.TilesInWorldSpace.Length == 3);
    }
}
