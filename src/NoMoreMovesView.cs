/*
 * Plays a short notice when linked: the view grows to 1.2 times over 3 seconds, fades in after 0.8
 * seconds, holds, and fades out by 2.7 seconds, then marks the entity destroyed.
 */
using System.Linq;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class NoMoreMovesView : UnityView {
    [SerializeField] private CanvasGroup _canvasGroup;

    public override void Link(Contexts contexts, GameEntity entity) {
        base.Link(contexts, entity);
        _canvasGroup.alpha = 0f;

        transform.DOScale(Vector3.one * 1.2f, 3f);

        DOTween.Sequence()
            .AppendInterval(0.8f)
            .Append(_canvasGroup.DOFade(1.0f, 0.6f))
            .AppendInterval(0.3f)
            .Append(_canvasGroup.DOFade(0f, 1f))
            .OnComplete(() => {
                _linkedEntity.isDestroyed = true;
            });
    }
}
