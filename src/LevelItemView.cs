/*
 * A clickable level tile. Setup picks the background and badge colors from the configured palette
 * by level index, SetActive dims or restores the tile, SetStar shows or hides the badge, and
 * SetBlink loops a pulsing scale. A click on an active tile requests light haptic feedback, starts
 * that level and raises the close-all-popups flag.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class LevelItemView : MonoBehaviour, IPointerClickHandler
{
    [SerializeField] private TextMeshProUGUI _levelText;
    [SerializeField] private Image _backgroundImage;
    [SerializeField] private BadgeView _badge;
    
    private int _level;
    private bool _isActive;
    private Color _color;
    private Sequence _blinkAnimation;
    
    public void Setup(int level)
    {
        _level = level;
        // Level indices are zero-based, so the label shows one more.
        _levelText.text = (level + 1).ToString();
        var colors = Contexts.sharedInstance.config.view.ClassicShapeColors;
        // Colors wrap around the palette, and the badge uses the index two ahead: with 5 colors,
        // level 4 gets color 4 and badge color 1.
        _color = colors[(level) % colors.Length];
        
        _badge.SetColor(colors[(level + 2) % colors.Length]);
        _backgroundImage.color = _color;
    }

    public void SetActive(bool isActive)
    {
        _isActive = isActive;

        if (isActive)
        {
            _backgroundImage.color = _color;
            _levelText.color = Color.white.SetA(0.8f);
            return;
        }

        // An inactive tile's background is darkened 30% toward black, and its text is blended
        // halfway toward white.
        _backgroundImage.color = Color.Lerp(_color, Color.black, 0.3f).SetA(0.5f);
        _levelText.color = Color.Lerp(_color, Color.white, 0.5f).SetA(0.5f);
    }
    
    public void SetStar(bool isActive)
    {
        _badge.gameObject.SetActive(isActive);
    }
    
    public void SetBlink(bool isActive)
    {
        // Any previous pulse is killed first, so repeated calls never stack sequences on the same
        // transform.
        _blinkAnimation?.Kill(true);

        if (isActive)
        {
            // Scales up to 1.1 over 0.3s and back over 0.3s; a loop count of -1 repeats it
            // forever.
            _blinkAnimation = DOTween.Sequence()
                .Append(transform.DOScale(Vector3.one * 1.1f, 0.3f))
                .Append(transform.DOScale(Vector3.one, 0.3f))
                .SetLoops(-1);
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Clicks on inactive tiles are ignored.
        if (_isActive)
        {
            var contexts = Contexts.sharedInstance;
            contexts.app.CreateEntity().AddTapticImpactFeedback(ImpactFeedback.Light);
            contexts.input.CreateEntity().AddStartLevel(_level, false);
            contexts.game.isCloseAllPopups = true;
        }
    }
}
