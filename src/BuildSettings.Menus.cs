// The menu prefabs: level selector with its items, settings screen with the xpromo entry, privacy popups.
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using static Compose;

public static partial class BuildSettings
{
    /// <summary>
    /// Registers the five menu prefabs under their names.
    /// </summary>
    static partial void RegisterMenuPrefabs()
    {
        Resources.RegisterPrefab("LevelItem", LevelItem);
        Resources.RegisterPrefab("LevelSelector", LevelSelector);
        Resources.RegisterPrefab("SettingsScreen", SettingsScreen);
        Resources.RegisterPrefab("GdprOptOutPopup", GdprOptOutPopup);
        Resources.RegisterPrefab("GdprOptOutConfirmationScreen", GdprOptOutConfirmationScreen);
    }

    static GameObject LevelItem()
    {
        // The item's root is its background image, created without a parent; the level text and
        // the star badge hang under it.
        var background = Image("LevelItem", null);
        var star = Image("Star", background.transform);
        Add<LevelItemView>(background.gameObject, ("_levelText", Label("Text", background.transform).Label),
            ("_backgroundImage", background.Image), ("_badge", Add<BadgeView>(star.gameObject, ("_badgeImage", star.Image))));
        return background.gameObject;
    }

    static GameObject LevelSelector()
    {
        var view = Screen<LevelSelectorView>("LevelSelector");
        var scrollRect = Add<ScrollRect>(Node("Levels", view.transform));
        Add<UiScrollView>(scrollRect.gameObject, ("VerticalScrollbar", Add<Image>(Node("Scrollbar", scrollRect.transform))));
        // The item prefab is loaded by its registered name "LevelItem", and the scroll view's
        // Content node becomes the parent for the items.
        Add<LevelSelectorView>(view.gameObject, ("_levelItemPrefab", Resources.Load<LevelItemView>("LevelItem")),
            ("_levelItemParent", Node("Content", scrollRect.transform).transform), ("_scrollRect", scrollRect));
        return view.gameObject;
    }

    static GameObject SettingsScreen()
    {
        var view = Screen<SettingsScreenView>("SettingsScreen");
        Label("Title", view.transform, "Settings");
        // The sound and vibration switches, the privacy button and the close button are set
        // straight on the view's fields.
        view.SoundSwitch = Switch("SoundSwitch", view.transform, "Sound");
        view.VibrationSwitch = Switch("VibrationSwitch", view.transform, "Vibration");
        view.PrivacyButton = Button("PrivacyButton", view.transform, "Privacy");
        var xpromo = Node("Xpromo", view.transform);
        // The xpromo entry gets its own VideoPlayer and title label.
        Add<XpromoView>(xpromo, ("VideoPlayer", Add<VideoPlayer>(xpromo)), ("Title", Label("Title", xpromo.transform)));
        view.CloseButton = Button("CloseButton", view.transform, "Close");
        return view.gameObject;
    }

    static GameObject GdprOptOutPopup()
    {
        var view = Screen<GdprOptOutPopup>("GdprOptOutPopup");
        Label("Text", view.transform, "We and our partners use your data to show personalised ads and improve the game.");
        // The switch and the three buttons are set straight on the popup's fields.
        view.ShareDataSwitch = Switch("ShareDataSwitch", view.transform, "Share my data");
        view.SaveButton = Button("SaveButton", view.transform, "Save");
        view.CancelButton = Button("CancelButton", view.transform, "Cancel");
        view.DeleteButton = Button("DeleteButton", view.transform, "Delete my data");
        return view.gameObject;
    }

    static GameObject GdprOptOutConfirmationScreen()
    {
        var view = Screen<GdprOptOutConfirmationScreenView>("GdprOptOutConfirmationScreen");
        Label("Text", view.transform, "Without your data the ads you see will be less relevant. Stop sharing?");
        view.ConfirmButton = Button("ConfirmButton", view.transform, "Confirm");
        view.GoBackButton = Button("GoBackButton", view.transform, "Go back");
        return view.gameObject;
    }

    /// <summary>
    /// Builds a labelled switch: the label is a sibling named after the switch, then the outer
    /// image with Inner and Knob children.
    /// </summary>
    static UiSwitch Switch(string name, Transform parent, string text)
    {
        Label(name + "Label", parent, text);
        var outer = Image(name, parent);
        var inner = Image("Inner", outer.transform);
        // The knob sits at x +24 when on and -24 when off, with a toggle duration of 0.2.
        return Add<UiSwitch>(outer.gameObject, ("Outer", outer), ("Inner", inner), ("Knob", Image("Knob", outer.transform)),
            ("ToggleDuration", 0.2f), ("ToggleOnPosition", new Vector2(24, 0)), ("ToggleOffPosition", new Vector2(-24, 0)));
    }
}
