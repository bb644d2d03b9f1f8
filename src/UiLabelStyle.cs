/*
 * A label style asset wrapping serializable content: a TextMeshPro font, a color and a maximum
 * size.
 */
using UnityEngine;

public class UiLabelStyle : ScriptableObject {
    public UiLabelStyleContent Content;
}

[System.Serializable]
public class UiLabelStyleContent {
    public TMPro.TMP_FontAsset Font;
    public Color Color;
    public float MaxSize;
}
