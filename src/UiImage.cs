/*
 * Wraps an Image, requires a UiElement on the same object, and exposes the Image's sprite and
 * color as properties.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(UiElement))]
public class UiImage : MonoBehaviour {
    public Image Image;
    public Sprite Sprite {
        get { return Image.sprite; }
        set { Image.sprite = value; }
    }
    public Color Color {
        get { return Image.color; }
        set { Image.color = value; }
    }
}
