// Stand-in of the Unity engine's UI, events and pointer clicks: what the scripts call.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events {
    public delegate void UnityAction();

    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }

        public void RemoveAllListeners() { listeners.Clear(); }

        public void Invoke() {
            foreach (UnityAction call in listeners.ToArray()) call();
        }
    }
}

namespace UnityEngine.EventSystems {
    public class PointerEventData { }

    public interface IPointerClickHandler {
        void OnPointerClick(PointerEventData eventData);
    }
}

namespace UnityEngine.UI {
    public class Graphic : MonoBehaviour {
        public Color color = Color.white;
    }

    public class Text : Graphic {
        public string text = "";
    }

    public class Image : Graphic {
        public Sprite sprite;
    }

    public class Button : MonoBehaviour, IPointerClickHandler {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        public bool interactable = true;

        public void OnPointerClick(PointerEventData eventData) {
            if (interactable && isActiveAndEnabled) onClick.Invoke();
        }

        internal override void Cloned() { onClick = new ButtonClickedEvent(); }
    }
}
