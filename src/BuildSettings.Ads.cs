// The ads area's part of the build: the no-ads popup prefab and the HUD's undo button (icon, count and label).
using UnityEngine;
using static Compose;

public static partial class BuildSettings
{
    /// <summary>
    /// Registered under the name AdService passes to CreateGameCanvasView when no video is
    /// available.
    /// </summary>
    static partial void RegisterAdPrefabs()
    {
        Resources.RegisterPrefab("NoAdsAvailablePopUp", NoAdsAvailablePopUp);
    }

    /// <summary>
    /// Fills the HUD hook that GameScene calls: an UndoMove node holding the undo button with its
    /// icon and a count sign.
    /// </summary>
    static partial void HudPrefabs(Transform hud)
    {
        var undo = Node("UndoMove", hud);
        var button = Image("UndoButton", undo.transform);
        var icon = Image("Icon", button.transform);
        Add<UiIcon>(icon.gameObject, ("Image", icon.Image), ("Style", UiIconStyle.InGame));
        var sign = Image("CountSign", button.transform);
        // UndoMoveView gets the button, a CanvasGroup on its own node, the icon image, two icon
        // sprites, the count text and the button label.
        Add<UndoMoveView>(undo,
            ("_undoButton", Add<UiInGameButton>(button.gameObject, ("Image", button), ("Icon", icon))),
            ("_canvasGroup", Add<CanvasGroup>(undo)),
            ("_undoIconImage", icon.Image),
            ("_undoIcon", UndoIcon("Undo")),
            ("_undoVideoIcon", UndoIcon("UndoVideo")),
            ("_undoCountText", Label("Count", sign.transform).Label),
            ("_undoCountSign", sign.transform),
            ("_undoButtonText", Label("Label", button.transform, "Undo").Label));
    }

    /// <summary>
    /// A 1x1 sprite with a centre pivot; only the texture name, "Undo" or "UndoVideo", tells the
    /// two icons apart.
    /// </summary>
    static Sprite UndoIcon(string name)
    {
        return Sprite.Create(new Texture2D(1, 1) { name = name }, new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
    }

    static GameObject NoAdsAvailablePopUp()
    {
        var view = Screen<NoAdsAvailablePopUpView>("NoAdsAvailablePopUp");
        Label("Text", view.transform, "No video available right now. Please try again later.");
        // The OK button is wired as the popup's _continueButton.
        Set(view, "_continueButton", Button("ContinueButton", view.transform, "OK"));
        return view.gameObject;
    }
}
