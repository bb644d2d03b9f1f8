/*
 * Serializable button look: a sprite, a tint for each of the up, down and disabled states, a label
 * style and a sound clip.
 */
using UnityEngine;

[System.Serializable]
public class UiButtonStyleContent {
    public Sprite Sprite;
    public Color UpColor;
    public Color DownColor;
    public Color DisabledColor;
    public UiLabelStyle LabelStyle;
    public AudioClip Sound;
}
