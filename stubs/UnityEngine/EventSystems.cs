// Stand-in for Unity's event system (UnityEngine.EventSystems): the handler interfaces, the pointer
// event data, and ExecuteHierarchy, by which the host delivers an event as the event system does.
using System;
using System.Linq;

namespace UnityEngine.EventSystems {

    public interface IEventSystemHandler {
    }

    public interface IBeginDragHandler : IEventSystemHandler {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IDragHandler : IEventSystemHandler {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler : IEventSystemHandler {
        void OnEndDrag(PointerEventData eventData);
    }

    public interface IDropHandler : IEventSystemHandler {
        void OnDrop(PointerEventData eventData);
    }

    public interface IPointerClickHandler : IEventSystemHandler {
        void OnPointerClick(PointerEventData eventData);
    }

    public class PointerEventData {
        public GameObject pointerEnter;
        public GameObject pointerDrag;
        public Vector2 position;
        public Camera pressEventCamera { get; set; }
    }

    public static class ExecuteEvents {
        // Sends the event to the handlers of the first active object, from root up its parents, that
        // has an enabled one, and returns that object (null when none handles it). An exception is logged.
        public static GameObject ExecuteHierarchy<T>(GameObject root, PointerEventData eventData, Action<T, PointerEventData> functor) where T : IEventSystemHandler {
            for (Transform t = root.transform; t != null; t = t.parent) {
                T[] handlers = t.gameObject.components.Where(c => !(c is Behaviour b) || b.enabled).OfType<T>().ToArray();
                if (t.gameObject.activeInHierarchy && handlers.Length > 0) {
                    try {
                        foreach (T handler in handlers) {
                            functor(handler, eventData);
                        }
                    } catch (Exception e) {
                        Debug.LogError(e);
                    }
                    return t.gameObject;
                }
            }
            return null;
        }
    }
}
