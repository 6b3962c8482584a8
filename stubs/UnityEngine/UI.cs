// Stand-in for Unity's UI components (UnityEngine.UI): Text, Image and Button. Nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI {

    public class Text : Behaviour {
        public string text = "";
    }

    public class Image : Behaviour {
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount = 1f;
    }

    // A pointer click on the button invokes onClick.
    public class Button : Behaviour, IPointerClickHandler {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public void OnPointerClick(PointerEventData eventData) {
            onClick.Invoke();
        }

        public class ButtonClickedEvent {
            private readonly List<Action> calls = new List<Action>();

            public void AddListener(Action call) {
                calls.Add(call);
            }

            public void Invoke() {
                calls.ForEach(call => call());
            }
        }
    }
}
