/*
 * A serializable pair of sprite and tint color describing a background style.
 */
using UnityEngine;

[System.Serializable]
public class UiBackgroundStyleContent {
    public Sprite Sprite;
    public Color Color;
}
