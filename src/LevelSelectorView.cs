/*
 * Modal level list. On the first Link it builds one LevelItemView per configured level texture,
 * and on later Links it refreshes those items. Levels up to the highest saved level are active,
 * the ones below it are starred, and the highest one blinks. It then scrolls toward the highest
 * level, shows its UiScreen and registers for the any-close-all-popups event, which marks the
 * linked entity destroyed. Show, Hide and Suspend wrap the UiScreen transitions around the base
 * modal calls.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectorView : ModalUnityView, IAnyCloseAllPopupsListener
{
    [SerializeField] private LevelItemView _levelItemPrefab;
    [SerializeField] private Transform _levelItemParent;
    
    [SerializeField] private ScrollRect _scrollRect;

    private List<LevelItemView> _levelItemViews;
    
    public override void Link(Contexts contexts, GameEntity entity)
    {
        base.Link(contexts, entity);

        // Items are built once and reused, so the refresh branch needs the level texture count to
        // match the first build.
        if (_levelItemViews == null)
        {
            _levelItemViews = new List<LevelItemView>();

            for (int i = 0; i < _contexts.config.level.LevelTextures.Length; i++)
            {
                var itemView = Instantiate(_levelItemPrefab, _levelItemParent);
                itemView.Setup(i);
                // With HighestLevel 3, levels 0 to 3 are active, 0 to 2 are starred and level 3
                // blinks.
                itemView.SetActive(i <= SavegameService.Instance.HighestLevel);
                itemView.SetStar(i < SavegameService.Instance.HighestLevel);
                itemView.SetBlink(i == SavegameService.Instance.HighestLevel);
                _levelItemViews.Add(itemView);
            }
        }
        else
        {
            for (int i = 0; i < _contexts.config.level.LevelTextures.Length; i++)
            {
                _levelItemViews[i].SetActive(i <= SavegameService.Instance.HighestLevel);
                _levelItemViews[i].SetStar(i < SavegameService.Instance.HighestLevel);
                _levelItemViews[i].SetBlink(i == SavegameService.Instance.HighestLevel);
            }
        }

        var count = _contexts.config.level.LevelTextures.Length;
        var currentLevel = SavegameService.Instance.HighestLevel;
        // With 3 of 12 levels reached, progress is 0.25, so the scroll targets 0.75, where 1 is
        // the top.
        var progress = (float) currentLevel / count;
        
        // The scroll starts after 0.1s and animates over 0.5s.
        DOVirtual.DelayedCall(0.1f, () =>
        {
            _scrollRect.DOVerticalNormalizedPos(1f - progress, 0.5f);
        });

        GetComponent<UiScreen>().Show();

        _linkedEntity.AddAnyCloseAllPopupsListener(this);
    }

    public override void Show(System.Action<ModalUnityView> onComplete)
    {
        // The base receives null, so the caller's callback fires only once the UiScreen has
        // finished showing.
        base.Show(null);
        
        GetComponent<UiScreen>().Show(screen =>
        { 
            onComplete?.Invoke(this);
        });
    } 
    
    public override void Hide(System.Action<ModalUnityView> onComplete)
    { 
        // The screen's hide animation runs first, and the base hide with the callback runs after
        // it; Suspend follows the same order.
        GetComponent<UiScreen>().Hide(screen =>
        {
            base.Hide(onComplete);
        });
    }

    public override void Suspend(System.Action<ModalUnityView> onComplete)
    {
        GetComponent<UiScreen>().Suspend(screen => 
        {
            base.Suspend(onComplete);
        });
    }

    public void OnAnyCloseAllPopups(GameEntity entity)
    {
        // Any close-all-popups event destroys this popup's entity.
        _linkedEntity.isDestroyed = true;
    }
}
