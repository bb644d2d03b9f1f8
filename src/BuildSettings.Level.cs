// The level-play prefabs: LevelView, ShapeView, the NoMoreMoves view and the AllLevelsCompletePopup.
using UnityEngine;
using static Compose;

public static partial class BuildSettings
{
    /// <summary>
    /// Registers the four level-play prefabs under their names.
    /// </summary>
    static partial void RegisterLevelPrefabs()
    {
        Resources.RegisterPrefab("LevelView", LevelView);
        Resources.RegisterPrefab("ShapeView", ShapeView);
        Resources.RegisterPrefab("NoMoreMoves", NoMoreMoves);
        Resources.RegisterPrefab("AllLevelsCompletePopup", AllLevelsCompletePopup);
    }

    /// <summary>
    /// Template children are created inactive.
    /// </summary>
    static GameObject LevelPart(string name, Transform parent)
    {
        var gameObject = Node(name, parent);
        gameObject.SetActive(false);
        return gameObject;
    }

    static GameObject LevelView()
    {
        var view = Node("LevelView");
        var hintTile = LevelPart("HintTile", view.transform);
        // LevelView keeps two inactive templates: a plain tile sprite and a hint tile with its own
        // SpriteRenderer.
        Add<LevelView>(view,
            ("_tilePrefab", Add<SpriteRenderer>(LevelPart("Tile", view.transform))),
            ("_hintTilePrefab", Add<HintTileView>(hintTile, ("_spriteRenderer", Add<SpriteRenderer>(hintTile)))));
        return view;
    }

    static GameObject ShapeView()
    {
        var view = Node("ShapeView");
        var tile = LevelPart("Tile", view.transform);
        var renderer = Add<SpriteRenderer>(tile);
        // The tile renderer gets a material of its own.
        renderer.material = new Material();
        // The shape tile template carries its renderer, a particle system and a separate tutorial
        // material.
        Add<ShapeView>(view, ("_tilePrefab", Add<ShapeTileView>(tile, ("_renderer", renderer),
            ("_particleSystem", Add<ParticleSystem>(tile)), ("_tutorialMaterial", new Material()))));
        return view;
    }

    static GameObject NoMoreMoves()
    {
        var view = Node("NoMoreMoves");
        Label("Text", view.transform, "No more moves");
        Add<NoMoreMovesView>(view, ("_canvasGroup", Add<CanvasGroup>(view)));
        return view;
    }

    static GameObject AllLevelsCompletePopup()
    {
        // CompleteShapeSystem opens this popup by name once the last level is complete.
        var view = Screen<AllLevelsCompletePopupView>("AllLevelsCompletePopup");
        Label("Text", view.transform, "You completed all levels!");
        Compose.Set(view, "_continueButton", Button("ContinueButton", view.transform, "Continue"));
        return view.gameObject;
    }
}
