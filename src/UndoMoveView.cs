/*
 * Drives the undo button from game events by registering itself as a listener on new entities. It
 * shows the button once level steps exist, dims it when none remain and swaps to a video icon at
 * zero undos, where a tap asks for a rewarded video that refills the count.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UndoMoveView : MonoBehaviour, IAnyLevelCompleteListener, IAnyStartLevelListener, IAnyLevelStepsListener,
    IAnyUndoCountListener {
    [SerializeField] private UiInGameButton _undoButton;
    [SerializeField] private CanvasGroup _canvasGroup;
    [SerializeField] private Image _undoIconImage;
    [SerializeField] private Sprite _undoIcon;
    [SerializeField] private Sprite _undoVideoIcon;
    [SerializeField] private TextMeshProUGUI _undoCountText;
    [SerializeField] private Transform _undoCountSign;
    [SerializeField] private TextMeshProUGUI _undoButtonText;

    private Tween _showHideTween;
    private Contexts _contexts;


    private void Awake() {
        _undoButton.AddClickListener(_ => Undo());

        _contexts = Contexts.sharedInstance;
        var entity = _contexts.game.CreateEntity();
        entity.AddAnyLevelCompleteListener(this);
        entity.AddAnyLevelStepsListener(this);
        entity.AddAnyUndoCountListener(this);
        _contexts.input.CreateEntity().AddAnyStartLevelListener(this);

        // Applies an undo count that already exists, passing no entity.
        if (_contexts.game.hasUndoCount)
            OnAnyUndoCount(null, _contexts.game.undoCount.Value);

        // The button starts hidden until a level-steps event shows it.
        gameObject.SetActive(false);
    }

    private void Undo() {
        if (_contexts.game.undoCount.Value == 0) {
            AdService.Instance.ShowRewardedVideo("UndoRefill", success => {
                if (success) {
                    _contexts.game.ReplaceUndoCount(_contexts.config.game.UndoRefillCount);
                    // With no steps to undo after a refill, the button is dimmed, as
                    // OnAnyLevelSteps does when undos are in hand.
                    if (_contexts.game.hasLevelSteps && _contexts.game.levelSteps.Value.Count == 0) {
                        Hide();
                    }
                }
            }, () => { });
        }

        // Checked after the ad request, so an undo is sent only if a count is available now; a
        // refill granted after this point waits for the next tap.
        if (_contexts.game.undoCount.Value > 0) {
            _contexts.input.CreateEntity().isUndo = true;
        }
    }

    public void OnAnyLevelComplete(GameEntity entity) {
        gameObject.SetActive(false);
    }

    public void OnAnyStartLevel(InputEntity entity, int value, bool isRestart) {
        gameObject.SetActive(false);
    }

    private void Hide() {
        _undoButton.IsEnabled = false;
        // Killing with completion snaps any running fade to its end before the new one starts.
        _showHideTween?.Kill(true);
        _showHideTween = _canvasGroup.DOFade(0.25f, 0.5f);
    }

    private void Show() {
        _undoButton.IsEnabled = true;
        _showHideTween?.Kill(true);
        gameObject.SetActive(true);
        _showHideTween = _canvasGroup.DOFade(1f, 0.5f);
    }

    public void OnAnyLevelSteps(GameEntity entity, Stack<LevelStep> value) {
        // Levels below 2 never show the button.
        if (_contexts.game.hasCurrentLevel && _contexts.game.currentLevel.Value < 2) {
            gameObject.SetActive(false);
        } else {
            if (value.Count > 0) {
                Show();
            } else if (_contexts.game.undoCount.Value > 0) {
                Hide();
            }
        }
    }

    public void OnAnyUndoCount(GameEntity entity, int value) {
        if (value == 0) {
            _undoIconImage.sprite = _undoVideoIcon;
            _undoButtonText.text = "Undo";
            _undoCountText.text = "+";
        } else {
            _undoCountText.text = value.ToString();
            _undoIconImage.sprite = _undoIcon;
            _undoButtonText.text = "Undo";
        }
    }
}
