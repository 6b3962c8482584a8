/*
 * Receives cards dropped on a pile and places them there if CanvasGame allows that pile for the
 * card.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DropZoneCartaPilo : MonoBehaviour, IDropHandler
{
    public CanvasGame canvasGame = null;

	public void Start () {
        }
	
    public void OnDrop(PointerEventData eventData)
    {
        GameObject obj = eventData.pointerDrag;
        if (obj != null)
        {
            Draggable d = obj.GetComponent<Draggable>();
            int piloDesti = CanvasGame.getNPilo(this.transform);
            if (canvasGame.isPiloPossible(piloDesti, d.transform, false, false))
            {
                // Marks the card as placed so Draggable.OnEndDrag does not snap it back.
                d.changeZone = true;
                canvasGame.collocarPiloTauler(obj.transform, piloDesti);
            }
        }
        // Runs whether or not the drop was accepted, so the drop zones end up disabled after every
        // drop.
        canvasGame.deshabilitarDropZonePilons();
    }
}
