using UnityEngine;

/// <summary>
/// Moves a card to endPosition and removes itself when done. The board's draggables are rebuilt
/// at the end when updateDraggables is set.
/// </summary>
public class MoveEffectTirar : MonoBehaviour {

    private const float SECONDS_MOURE = 0.2f;

    internal Vector3 endPosition;
    internal CanvasGame canvasGame;
    internal bool updateDraggables;

    private Vector3 startPosition;
    private float temps;

    void Start() {
        startPosition = transform.position;
    }

    void FixedUpdate() {
        temps += Time.deltaTime;
        transform.position = Vector3.Lerp(startPosition, endPosition, temps / SECONDS_MOURE);
        if (temps >= SECONDS_MOURE) {
            if (updateDraggables) {
                canvasGame.updateDraggables();
            }
            Destroy(this);
        }
    }

}
