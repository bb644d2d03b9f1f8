// Scene 2 of the build list: the level generator tool (GeneratorTest) with its camera, preview, buttons, toggles and tile count field.
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Compose;

public static partial class BuildSettings
{
    /// <summary>
    /// Builds build index 2, the level generator scene.
    /// </summary>
    static partial void LevelGeneratorScene()
    {
        // A plain Canvas, without the safe-area spacers that the Canvas helper adds.
        var canvas = Add<Canvas>(Node("GeneratorCanvas")).transform;
        var screen = Node("Screen", canvas);
        // GeneratorTest and its camera are root objects and the level bounds are 8 by 8; Play and
        // ShowHide sit on the canvas itself, outside the Screen node passed as _screenParent.
        Add<GeneratorTest>(new GameObject("GeneratorTest"),
            ("_image", Add<RawImage>(Node("Preview", screen.transform))),
            ("_camera", Add<Camera>(new GameObject("Camera"))),
            ("_levelCountText", ToolText("LevelCount", screen.transform)),
            ("_levelBounds", new Vector2Int(8, 8)),
            ("_saveButton", ToolButton<Button>("Save", screen.transform, "Save")),
            ("_discardButton", ToolButton<Button>("Discard", screen.transform, "Discard")),
            ("_numberOfTilesInputField", Add<TMP_InputField>(Node("TileCount", screen.transform))),
            ("_showHintsToggle", ToolToggle("Hints", screen.transform, true)),
            ("_playButton", ToolButton<Button>("Play", canvas, "Play")),
            ("_showHideToggle", ToolToggle("ShowHide", canvas, true)),
            ("_screenParent", screen),
            ("_levelConfig", Resources.Load<ScriptableLevelConfig>("Configs/LevelConfig")));
    }

    /// <summary>
    /// Puts a text label on a new node, empty unless text is given.
    /// </summary>
    static TextMeshProUGUI ToolText(string name, Transform parent, string text = "")
    {
        var label = Add<TextMeshProUGUI>(Node(name, parent));
        label.text = text;
        return label;
    }

    /// <summary>
    /// Generic over Selectable so one helper makes both buttons and toggles, each with a "Label"
    /// child.
    /// </summary>
    static T ToolButton<T>(string name, Transform parent, string text) where T : Selectable
    {
        var button = Add<T>(Node(name, parent));
        ToolText("Label", button.transform, text);
        return button;
    }

    /// <summary>
    /// A toggle's label shows its own name.
    /// </summary>
    static Toggle ToolToggle(string name, Transform parent, bool isOn)
    {
        var toggle = ToolButton<Toggle>(name, parent, name);
        toggle.isOn = isOn;
        return toggle;
    }
}
