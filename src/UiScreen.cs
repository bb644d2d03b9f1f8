/*
 * Screen transitions of the UI kit on the screen's CanvasGroup and scale. Show fades in and grows
 * from HiddenScale when the screen was hidden, Hide fades out while shrinking to HiddenScale, and
 * Suspend, for a screen covered by another, only fades out. Only a shown screen takes pointer
 * input. A new transition replaces a running one, whose callback is then dropped; otherwise the
 * callback gets the screen when it ends.
 */
using System;
using DG.Tweening;
using UnityEngine;

[RequireComponent(typeof(CanvasGroup))]
public class UiScreen : MonoBehaviour
{
    public float Duration = 0.25f;
    public float HiddenScale = 0.9f;

    CanvasGroup _canvasGroup;
    Sequence _transition;
    bool _isShown;

    CanvasGroup CanvasGroup => _canvasGroup ?? (_canvasGroup = GetComponent<CanvasGroup>());

    public void Show(Action<UiScreen> onComplete = null)
    {
        if (!_isShown)
        {
            CanvasGroup.alpha = 0f;
            transform.localScale = Vector3.one * HiddenScale;
        }

        SetIsShown(true);
        Transition(1f, Vector3.one, onComplete);
    }

    public void Hide(Action<UiScreen> onComplete = null)
    {
        SetIsShown(false);
        Transition(0f, Vector3.one * HiddenScale, onComplete);
    }

    public void Suspend(Action<UiScreen> onComplete = null)
    {
        SetIsShown(false);
        Transition(0f, transform.localScale, onComplete);
    }

    void SetIsShown(bool isShown)
    {
        _isShown = isShown;
        CanvasGroup.blocksRaycasts = isShown;
    }

    void Transition(float alpha, Vector3 scale, Action<UiScreen> onComplete)
    {
        _transition?.Kill();
        _transition = DOTween.Sequence()
                             .Insert(0f, CanvasGroup.DOFade(alpha, Duration))
                             .Insert(0f, transform.DOScale(scale, Duration))
                             .OnComplete(() => {
                                 _transition = null;
                                 onComplete?.Invoke(this);
                             });
        _transition.Play();
    }

    void OnDestroy()
    {
        _transition?.Kill();
    }
}
