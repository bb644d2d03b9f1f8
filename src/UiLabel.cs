using TMPro;
using UnityEngine;

/// <summary>
/// Text part of the UI kit; Label must be assigned, Text reads and writes it directly.
/// </summary>
[RequireComponent(typeof(UiElement))]
public class UiLabel : MonoBehaviour
{
    public TextMeshProUGUI Label;

    public string Text
    {
        get { return Label.text; }
        set { Label.text = value; }
    }

    /// <summary>
    /// Takes font, color and maximum size from a shared label style, such as the theme's button
    /// label style.
    /// </summary>
    public void SetStyle(UiLabelStyleContent style)
    {
        Label.font = style.Font;
        Label.color = style.Color;
        Label.fontSizeMax = style.MaxSize;
    }
}
