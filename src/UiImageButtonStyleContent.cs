/*
 * Serializable image-button tints for the up, down and disabled states.
 */
using UnityEngine;

[System.Serializable]
public class UiImageButtonStyleContent {
    public Color UpColor;
    public Color DownColor;
    public Color DisabledColor;
}
