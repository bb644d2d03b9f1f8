// Stand-in for Unity's UI, event system interfaces and UnityEvent: graphics, selectables, scroll and layout components.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.Events {
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent {
        readonly List<UnityAction> _listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => _listeners.Add(call);
        /// <summary>
        /// Listeners can only be added, not removed; Invoke walks a copy, so a listener added
        /// during Invoke first runs on the next call.
        /// </summary>
        public void Invoke() { foreach (var l in _listeners.ToArray()) l(); }
    }

    public class UnityEvent<T0> {
        readonly List<UnityAction<T0>> _listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => _listeners.Add(call);
        public void Invoke(T0 arg0) { foreach (var l in _listeners.ToArray()) l(arg0); }
    }
}

namespace UnityEngine.EventSystems {
    public class PointerEventData {
        /// <summary>
        /// Only the position is carried; Unity's pointer data also holds buttons, press, drag and
        /// raycast details.
        /// </summary>
        public Vector2 position { get; set; }
    }

    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

    public class UIBehaviour : MonoBehaviour { }
}

namespace UnityEngine.UI {
    using UnityEngine.Events;

    public class Graphic : UIBehaviour {
        public virtual Color color { get; set; } = Color.white;
    }

    public class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic {
        public Sprite sprite { get; set; }
    }

    public class RawImage : MaskableGraphic {
        public Texture texture { get; set; }
    }

    public class Text : MaskableGraphic {
        public virtual string text { get; set; } = "";
    }

    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler {
        public bool interactable { get; set; } = true;
        public bool IsInteractable() {
            if (!interactable) return false;
            for (var t = transform; t != null; t = t.parent)
                foreach (var g in t.GetComponents<CanvasGroup>()) if (g.enabled && !g.interactable) return false;
            return true;
        }
        public virtual void OnPointerDown(PointerEventData eventData) { }
        public virtual void OnPointerUp(PointerEventData eventData) { }
    }

    public class Button : Selectable, IPointerClickHandler {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
        public virtual void OnPointerClick(PointerEventData eventData) { if (isActiveAndEnabled && IsInteractable()) onClick.Invoke(); }
    }

    public class Toggle : Selectable, IPointerClickHandler {
        public class ToggleEvent : UnityEvent<bool> { }
        bool _isOn;
        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();
        public bool isOn {
            get => _isOn;
            set { if (_isOn != value) { _isOn = value; onValueChanged.Invoke(value); } }
        }
        public virtual void OnPointerClick(PointerEventData eventData) { if (isActiveAndEnabled && IsInteractable()) isOn = !isOn; }
    }

    public class ScrollRect : UIBehaviour {
        public RectTransform content { get; set; }
        /// <summary>
        /// These layout and scroll components only hold the values set on them; nothing here
        /// scrolls, lays out or scales, so the values never change on their own as Unity's computed
        /// ones do.
        /// </summary>
        public float verticalNormalizedPosition { get; set; } = 1f;
    }

    public class LayoutElement : UIBehaviour {
        public float preferredWidth { get; set; } = -1;
        public float preferredHeight { get; set; } = -1;
    }

    public class CanvasScaler : UIBehaviour {
        public Vector2 referenceResolution { get; set; } = new Vector2(800, 600);
    }
}
