/*
 * Lets a card be dragged between piles or tapped to move by itself. On drag start it saves its
 * position, asks CanvasGame to enable the pile drop zones and brings its pile to the front. A drop
 * zone that accepts the card sets changeZone. If none does, the card snaps back and the drop zones
 * are disabled again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Draggable : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerClickHandler {

    private Vector3 initialPosition;
    private CanvasGame canvasGame;

    /// <summary>
    /// Set by a drop zone that accepts the card; cleared at each drag start.
    /// </summary>
    internal bool changeZone;
    internal bool isMove;

    private void Start()
    {
        // Looks up the panel by the object name "CanvasGame", so that object must exist when the
        // card starts.
        canvasGame = GameObject.Find("CanvasGame").GetComponent<CanvasGame>();
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        initialPosition = transform.position;
        canvasGame.habilitarDropZonePilons();
        changeZone = false;
        isMove = true;
        // Moving the card's pile to the last sibling draws it above the other piles while
        // dragging.
        canvasGame.getPiloPare(transform).SetAsLastSibling();
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (eventData.pointerEnter != null)
        {
            // Projects onto the plane of whatever UI element is under the pointer; the card stays
            // put while the pointer is over nothing.
            RectTransform parentRectTransform = eventData.pointerEnter.transform as RectTransform;
            Vector3 worldPosition;
            if (RectTransformUtility.ScreenPointToWorldPointInRectangle(parentRectTransform, eventData.position, eventData.pressEventCamera, out worldPosition))
            {
                transform.position = worldPosition;
            }
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // Unity runs OnDrop before OnEndDrag, so changeZone already tells whether a drop zone
        // accepted the card.
        if (!changeZone)
        {
            if (canvasGame != null)
            {
                transform.position = initialPosition;
                canvasGame.deshabilitarDropZonePilons();
            }
        }
        isMove = false;
    }

    public void OnPointerClick(PointerEventData pointerEventData)
    {
        // A tap that does not happen during a drag asks CanvasGame to move the card automatically.
        if (!isMove)
        {
            canvasGame.moureCartaAutomaticament(this.transform);
        }
    }
}
