/*
 * Passes Unity's pointer click on this object on to C# subscribers through an event that takes no
 * arguments.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class OnPointerClickHandler : MonoBehaviour, IPointerClickHandler {
    public event Action OnPointerClicked;

    public void OnPointerClick(PointerEventData eventData) {
        OnPointerClicked?.Invoke();
    }
}
