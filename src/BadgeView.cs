/*
 * Tints the badge's serialized UI Image with whatever color the caller passes.
 */
using UnityEngine;
using UnityEngine.UI;

public class BadgeView : MonoBehaviour
{
    [SerializeField] private Image _badgeImage;
    
    public void SetColor(Color color)
    {
        _badgeImage.color = color;
    }
}
