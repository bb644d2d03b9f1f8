/*
 * Drives a level-generation tool for folding-block levels. It generates a level, previews it in a
 * texture, saves chosen levels into a PNG atlas, and can play them through the game's Entitas
 * contexts. Start builds the preview texture, the colour palettes and the shape catalogue,
 * restores the atlas and saved count from disk, and generates the first level; buttons and keys
 * then call GenerateLevel, SaveCurrentLevel and Play. Each generated Level is painted into the
 * shared _texture, and StartLevel reads that texture back to build level and piece entities, so
 * the texture is the hand-off between generation and play. StartLevel does nothing until the game
 * context reports it is initialized, which follows Play loading scene 0 additively.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Entitas;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;
using Object = UnityEngine.Object;

public class GeneratorTest : MonoBehaviour, IAnyGameInitializedListener, IAnyStartLevelListener
{
    [SerializeField] private RawImage _image;
    [SerializeField] private Camera _camera;
    [SerializeField] private TextMeshProUGUI _levelCountText;
    [SerializeField] private Vector2Int _levelBounds;

    [SerializeField] private Button _saveButton;
    [SerializeField] private Button _discardButton;
    [SerializeField] private Button _playButton;
    [SerializeField] private Toggle _showHintsToggle;
    [SerializeField] private Toggle _showHideToggle;

    [SerializeField] private GameObject _screenParent;

    [SerializeField] private TMP_InputField _numberOfTilesInputField;
    
    /// <summary>
    /// Preview of the generated level, one pixel per grid cell. PaintLevel and SaveCurrentLevel
    /// paint it, and StartLevel reads it back.
    /// </summary>
    private UnityEngine.Texture2D _texture;
    private ShapeProvider _shapeProvider;
    private Generator _generator;

    [SerializeField] private ScriptableLevelConfig _levelConfig;
    /// <summary>
    /// Solve and start colours from the serialized level config, indexed by shape id when painting.
    /// </summary>
    private UnityEngine.Color[] _completeColors ;
    private UnityEngine.Color[] _startColors;
    /// <summary>
    /// Atlas of saved levels, loaded from PathToTexture or a blank 512 by 512 texture when loading
    /// fails. Each save writes one level-sized block into it.
    /// </summary>
    private UnityEngine.Texture2D _levelsTexture;
    /// <summary>
    /// Setting the count also refreshes the on-screen label, so assign through this property rather
    /// than _levelCount.
    /// </summary>
    private int LevelCount
    {
        get => _levelCount;
        set
        {
            _levelCount = value;
            _levelCountText.text = _levelCount.ToString();
        }
    }

    private int _levelCount;
    private Level _generatedLevel;
    private Contexts _contexts;
    /// <summary>
    /// _colorsEndless is filled in OnAnyGameInitialized from the game context's config. StartLevel
    /// shuffles it in place, so its order carries over from one level to the next.
    /// </summary>
    private List<LevelColors> _colorsEndless;
    private List<LevelColors> _colorsStart;
    /// <summary>
    /// Game entities with the Shape component, cached in OnAnyGameInitialized and used to destroy
    /// the previous level's pieces.
    /// </summary>
    private IGroup<GameEntity> _shapeEntities;
    /// <summary>
    /// Set once Play has loaded the game scene; after that, Play only restarts the current level.
    /// </summary>
    private bool _playMode;

    private void Awake()
    {
        _contexts = Contexts.sharedInstance;
    }

    private void Start()
    {
        // The preview is exactly the grid size, and point filtering with clamping keeps each cell
        // a crisp square when the RawImage scales it up.
        _texture = new Texture2D(_levelBounds.x, _levelBounds.y);
        _image.texture = _texture;
        _texture.filterMode = FilterMode.Point;
        _texture.wrapMode = TextureWrapMode.Clamp;

        _completeColors = _levelConfig.ShapeColors.Select(x => x.Solve).ToArray();
        _startColors = _levelConfig.ShapeColors.Select(x => x.Start).ToArray();
        _generator = new Generator(_levelBounds);

        var shapes = new BasicShape[]
        {
            new BasicShape(2, 4,                       new Vector2Int(0, 0)),                         //0
            new BasicShape(0.1f, 2,                    new Vector2Int(0, 0), new Vector2Int(1, 0),    new Vector2Int(1, 1)), //1
            new BasicShape(0.5f, 3,                    new Vector2Int(0, 0), new Vector2Int(1, 0)),   //2
            new BasicShape(0.1f, 3,                    new Vector2Int(0, 0), new Vector2Int(0, 1)),   //3
            new BasicShape(0.2f, 2,                    new Vector2Int(0, 0), new Vector2Int(1, 1)),   //4
            new BasicShape(0.1f, 2,                    new Vector2Int(0, 0), new Vector2Int(1, 0),    new Vector2Int(2, 0), new Vector2Int(1, 1)),//5
            new BasicShape(0.1f, 2,                    new Vector2Int(0, 0), new Vector2Int(1, 0),    new Vector2Int(1, 1), new Vector2Int(2, 1)),//6
            new BasicShape(0.1f, 2,                    new Vector2Int(0, 0), new Vector2Int(0, 1),    new Vector2Int(0, 2), new Vector2Int(1, 0)),//7
            new BasicShape(0.1f, 2,                    new Vector2Int(0, 0), new Vector2Int(1, 0),    new Vector2Int(2, 0), new Vector2Int(3, 0), new Vector2Int(1, 1)),//8
            new BasicShape(0.1f, 2,                    new Vector2Int(0, 0), new Vector2Int(1, 0),    new Vector2Int(2, 0), new Vector2Int(0, 1), new Vector2Int(2, 1)),//9
            new BasicShape(0.1f, 2,                    new Vector2Int(0, 0), new Vector2Int(1, 0),    new Vector2Int(2, 0), new Vector2Int(1, 1), new Vector2Int(2, 1), new Vector2Int(2, 2)),//10
            new BasicShape(0.1f, 2,                    new Vector2Int(0, 0), new Vector2Int(1, 0),    new Vector2Int(2, 0), new Vector2Int(1, 1), new Vector2Int(2, 1)), //11
            new BasicShape(0.1f, 2,                    new Vector2Int(0, 0), new Vector2Int(1, 0),    new Vector2Int(2, 0), new Vector2Int(0, 1), new Vector2Int(2, 1), new Vector2Int(0, 2)),//12
            new BasicShape(0.1f, 2,                    new Vector2Int(0, 0), new Vector2Int(1, 0),    new Vector2Int(2, 0), new Vector2Int(1, 1), new Vector2Int(2, 1), new Vector2Int(1, 2))//13
        };

        _shapeProvider = new ShapeProvider(shapes);

        // LoadImage resizes the texture to the PNG's dimensions, so the zero size is replaced on
        // success; a missing or unreadable file falls back to an empty 512 by 512 atlas.
        _levelsTexture = new Texture2D(0, 0);
        try
        {
            var bytes = File.ReadAllBytes(PathToTexture);
            _levelsTexture.LoadImage(bytes);
        }
        catch
        {
            _levelsTexture = new Texture2D(512, 512);
        }

        _levelsTexture.filterMode = FilterMode.Point;
        
        try
        {
            // A missing or non-numeric count file restarts numbering at zero, so the next save
            // goes to the atlas's first slot.
            LevelCount = Int32.Parse(File.ReadAllText(PathToLevelCount));
        }
        catch
        {
            LevelCount = 0;
        }

        if (!_playMode)
        {
            GenerateLevel(_generator, _shapeProvider);
        }

        // Saving always moves on to a fresh level, the same as the S key in Update.
        _saveButton.onClick.AddListener(() =>
        {
            SaveCurrentLevel();
            GenerateLevel(_generator, _shapeProvider);
        });

        _discardButton.onClick.AddListener(() => GenerateLevel(_generator, _shapeProvider));
        _playButton.onClick.AddListener(Play);

        // Toggling hints repaints the preview in place; it neither regenerates nor restarts the
        // level.
        _showHintsToggle.onValueChanged.AddListener(PaintLevel);
        _showHideToggle.onValueChanged.AddListener(SetVisible);
        // The show/hide toggle only matters once the game scene is loaded, so it stays hidden
        // until Play.
        _showHideToggle.gameObject.SetActive(false);
    }

    /// <summary>
    /// The first call hides the tool camera, registers this component for game-initialized and
    /// level-start events, and loads scene 0 additively, so StartLevel runs once the game signals
    /// it is initialized. Later calls only rebuild the level from the current preview.
    /// </summary>
    private void Play()
    {
        if (!_playMode)
        {
            _camera.gameObject.SetActive(false);
            _contexts.app.CreateEntity().AddAnyGameInitializedListener(this);
            _contexts.input.CreateEntity().AddAnyStartLevelListener(this);
            SceneManager.LoadScene(0, LoadSceneMode.Additive);
            _showHideToggle.gameObject.SetActive(true);
            _playMode = true;
        }
        else
        {
            StartLevel();
        }

        // If the toggle was on, switching it off fires SetVisible(false) through its listener,
        // hiding _screenParent.
        _showHideToggle.isOn = false;
    }

    private void SetVisible(bool visible)
    {
        _screenParent.SetActive(visible);
    }

    /// <summary>
    /// Both paths sit under Application.dataPath, and SaveCurrentLevel overwrites both files on
    /// every save.
    /// </summary>
    private string PathToTexture =>
        UnityEngine.Application.dataPath + "/FoldingBlocks/Features/Level/Sprites/generated.png";

    private string PathToLevelCount =>
        UnityEngine.Application.dataPath + "/FoldingBlocks/Features/Level/Sprites/generatedAmount.txt";

    /// <summary>
    /// Paints the current level with hints on, copies the preview into the next free atlas slot,
    /// then increments the count and writes both the count and the atlas PNG to disk.
    /// </summary>
    private void SaveCurrentLevel()
    {
        for (int k = 0; k < _levelBounds.y; k++)
        {
            for (int i = 0; i < _levelBounds.x; i++)
            {
                var value = _generatedLevel.LevelGrid[i, k];
                // Grid values follow Level: 0 is empty and painted black, shapeId + 1 marks a
                // start tile, and shapeId + 101 marks a tile the folded shape covers. For example,
                // shape 2 gives 3, drawn with _startColors[2], and 103, drawn with
                // _completeColors[2]; the modulo wraps ids past the palette size.
                _texture.SetPixel(i, k, (value <= 0) ? Color.black : _startColors[(value - 1) % _startColors.Length]);

                if (value > 100)
                {
                    _texture.SetPixel(i, k, _completeColors[(value - 101) % _completeColors.Length]);
                }
            }
        }

        _texture.Apply();

        // Slots fill left to right, then downward from the top, because texture rows count up from
        // the bottom. With a 512-wide atlas and 8 by 8 levels there are 64 slots per row, so
        // LevelCount 65 lands at x = 8 * 1 = 8 and y = 512 - 8 * 2 = 496.
        var levelsPerLine = _levelsTexture.width / _levelBounds.x;

        var levelPos = new Vector2Int(_levelBounds.x * (LevelCount % levelsPerLine),
                                      _levelsTexture.height - _levelBounds.y * (1 + (LevelCount / levelsPerLine)));
        _levelsTexture.SetPixels32(levelPos.x, levelPos.y, _texture.width, _texture.height, _texture.GetPixels32());
        _levelsTexture.Apply();

        // The count is bumped only after the pixels are written, so it always names the next free
        // slot. CreateDirectory makes sure the folder exists before either file is written.
        LevelCount++;
        Directory.CreateDirectory(Path.GetDirectoryName(PathToLevelCount));
        File.WriteAllText(PathToLevelCount, LevelCount.ToString());
        File.WriteAllBytes(PathToTexture, _levelsTexture.EncodeToPNG());
    }

    /// <summary>
    /// Keeps asking the generator for a level until one comes back, logging any exception and
    /// trying again. It then paints the level, re-enables the buttons and hands the level to
    /// StartLevel.
    /// </summary>
    private void GenerateLevel(Generator generator, ShapeProvider shapeProvider)
    {
        _saveButton.interactable = false;
        _discardButton.interactable = false;
        // A default Color array clears every pixel to transparent black before the new level is
        // drawn.
        _texture.SetPixels(new Color[_levelBounds.x * _levelBounds.y]);
        _generatedLevel = null;


        while (_generatedLevel == null)
        {
            try
            {
                // The tile-count field is clamped to 1 to 6 shapes, and text that does not parse
                // as an integer falls back to 5. For example, 9 becomes 6 and 0 becomes 1.
                if (int.TryParse(_numberOfTilesInputField.text, out var numberOfTiles))
                {
                    if (numberOfTiles <= 0)
                    {
                        numberOfTiles = 1;
                    }

                    if (numberOfTiles > 6)
                    {
                        numberOfTiles = 6;
                    }

                    _generatedLevel = generator.GenerateLevel(shapeProvider.GetShapes(numberOfTiles));
                }
                else
                {
                    _generatedLevel = generator.GenerateLevel(shapeProvider.GetShapes(5));
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        PaintLevel(_showHintsToggle.isOn);

        _saveButton.interactable = true;
        _discardButton.interactable = true;

        // StartLevel returns at once until the game is initialized, so before Play this only
        // updates the preview.
        StartLevel();
    }

    /// <summary>
    /// With hints off, tiles the folded shapes must cover are painted white instead of their solve
    /// colour, so the preview shows only the start pieces and the area to fill.
    /// </summary>
    private void PaintLevel(bool isHintActive)
    {
        for (int k = 0; k < _levelBounds.y; k++)
        {
            for (int i = 0; i < _levelBounds.x; i++)
            {
                var value = _generatedLevel.LevelGrid[i, k];
                _texture.SetPixel(i, k, (value <= 0) ? Color.black : _startColors[(value - 1) % _startColors.Length]);

                if (value > 100)
                {
                    _texture.SetPixel(i, k,
                                      isHintActive
                                          ? _completeColors[(value - 101) % _completeColors.Length]
                                          : Color.white);
                }
            }
        }

        _texture.Apply();
    }

    /// <summary>
    /// Rebuilds the playable level from the preview texture. It removes the old entities, reads
    /// level cells and pieces back from the pixels, and creates one level entity plus one entity
    /// per piece.
    /// </summary>
    private void StartLevel()
    {
        if (!_contexts.app.isGameInitialized)
        {
            return;
        }

        _contexts.game.ReplaceCurrentLevel(200);
        CleanUpPreviousLevel();

        // colors is the same list object as _colorsEndless, so the shuffle persists. Pieces are
        // matched by colour, so each piece's key is its index in this shuffled list, not its index
        // in _startColors.
        var colors = _colorsEndless;
        ListExtensions.Shuffle(colors);
        var startColors = colors.Select(x => x.Start).ToArray();
        var solveColors = colors.Select(x => x.Solve).ToArray();

        var levelTexture = _texture;
        // Both passes read the same preview texture, painted with hints while they read. Start
        // colours give the pieces, solve colours give the hint shapes, and any non-empty pixel
        // counts as a level cell.
        PaintLevel(true);
        var positions = GetLevelTiles(out var shapes, levelTexture, startColors);
        GetLevelTiles(out var solvedShapes, levelTexture, solveColors);
        PaintLevel(_showHintsToggle.isOn);

        // The level entity gets every non-empty cell as its shape and the solve-colour groups as
        // hints; the piece entities come from the start-colour groups.
        CreateLevel(positions, solvedShapes).isShowHint = _showHintsToggle.isOn;

        foreach (var shape in shapes)
        {
            CreateShape(shape.Key, shape.Value);
        }
    }

    /// <summary>
    /// Scans every pixel once. A pixel that differs from the config's empty colour joins the
    /// returned set. A pixel matching a palette colour joins the set for the first matching index.
    /// A pixel can be both, and colours outside the palette count only as level cells.
    /// </summary>
    private HashSet<Vector2Int> GetLevelTiles(out Dictionary<int, HashSet<Vector2Int>> shapes, Texture2D levelTexture,
        Color[] shapeColors)
    {
        var positions = new HashSet<Vector2Int>();
        shapes = new Dictionary<int, HashSet<Vector2Int>>();

        var emptyColor = _contexts.config.levelConfig.value.EmptyColor;
        for (int i = 0; i < levelTexture.width; i++)
        {
            for (int k = 0; k < levelTexture.height; k++)
            {
                var pixelColor = levelTexture.GetPixel(i, k);
                if (!AreEqual(pixelColor, emptyColor))
                {
                    positions.Add(new Vector2Int(i, k));
                }

                var colorIndex = Array.FindIndex(shapeColors, c => AreEqual(c, pixelColor));
                if (colorIndex >= 0)
                {
                    if (shapes.ContainsKey(colorIndex))
                    {
                        shapes[colorIndex].Add(new Vector2Int(i, k));
                    }
                    else
                    {
                        shapes.Add(colorIndex, new HashSet<Vector2Int> { new Vector2Int(i, k) });
                    }
                }
            }
        }

        return positions;
    }

    /// <summary>
    /// Compares RGB with a tolerance of 0.1 per channel and ignores alpha, so transparent black
    /// matches opaque black. For example, (0.5, 0.2, 0.2) and (0.55, 0.25, 0.15) match.
    /// </summary>
    private bool AreEqual(Color colorA, Color colorB)
    {
        return Math.Abs(colorA.r - colorB.r) < 0.1f && Math.Abs(colorA.g - colorB.g) < 0.1f &&
               Math.Abs(colorA.b - colorB.b) < 0.1f;
    }

    /// <summary>
    /// The level shape is read through the context as a single entity, so besides being flagged
    /// destroyed it loses its component at once; hasLevelShape is then false when CreateLevel adds
    /// the next one.
    /// </summary>
    private void CleanUpPreviousLevel()
    {
        if (_contexts.game.hasLevelShape)
        {
            _contexts.game.levelShapeEntity.isDestroyed = true;
            _contexts.game.levelShapeEntity.RemoveLevelShape();
        }

        foreach (var shapeEntity in _shapeEntities)
        {
            shapeEntity.isDestroyed = true;
        }
    }

    private GameEntity CreateLevel(HashSet<Vector2Int> positions, Dictionary<int, HashSet<Vector2Int>> solvedShapes)
    {
        var entity = _contexts.game.CreateEntity();
        entity.AddLevelShape(positions);
        entity.AddAsset("LevelView");
        entity.AddHint(solvedShapes);
        return entity;
    }

    private void CreateShape(int colorIndex, HashSet<Vector2Int> positions)
    {
        var entity = _contexts.game.CreateEntity();
        entity.AddShape(positions);
        entity.AddShapeColor(colorIndex);
        entity.AddAsset("ShapeView");
    }

    /// <summary>
    /// Runs when the game context signals initialization. It copies the config colours and caches
    /// the Shape group, both of which StartLevel depends on; _colorsStart takes every colour but
    /// the last.
    /// </summary>
    public void OnAnyGameInitialized(AppEntity entity)
    {
        _colorsEndless = _contexts.config.levelConfig.value.ShapeColors.ToList();
        _colorsStart = _colorsEndless.GetRange(0, _colorsEndless.Count - 1);
        _shapeEntities = _contexts.game.GetGroup(GameMatcher.Shape);
    }

    /// <summary>
    /// Any level start raised through the input context rebuilds the level from the current
    /// preview; value and isRestart are ignored.
    /// </summary>
    public void OnAnyStartLevel(InputEntity entity, int value, bool isRestart)
    {
        StartLevel();
    }

    private void Update()
    {
        // Backspace discards like the discard button, and S saves and regenerates like the save
        // button.
        if (Input.GetKeyDown(KeyCode.Backspace))
        {
            GenerateLevel(_generator, _shapeProvider);
        }
        else if (Input.GetKeyDown(KeyCode.S))
        {
            SaveCurrentLevel();
            GenerateLevel(_generator, _shapeProvider);
        }
    }
}
