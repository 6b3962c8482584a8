/*
 * Flips a card image about its vertical axis: it starts turned 180°, turns 450° per second, swaps
 * in the face sprite once past 270° and stops when the angle wraps below 180°, then removes itself
 * on the next step. A half turn takes 180 / 450 = 0.4 s.
 */
using UnityEngine;

public class GirarEffectCarta : MonoBehaviour {

    private const float SECONDS_GIR = 0.4f;

    bool imatgeCanviada;
    bool isFlip;
    internal Sprite spriteFront;

    void Start() {
        transform.rotation = Quaternion.Euler(0, 180, 0);
        isFlip = true;
    }

    void FixedUpdate() {
        if (isFlip) {
            transform.Rotate(new Vector3(0, 450 * Time.deltaTime, 0));
            if (!imatgeCanviada && transform.eulerAngles.y > 270) {
                imatgeCanviada = true;
                UnityEngine.UI.Image image = GetComponent<UnityEngine.UI.Image>();
                image.sprite = spriteFront;
                image.color = Color.white;
            } else if (transform.eulerAngles.y < 180 || transform.eulerAngles.y > 360) {
                isFlip = false;
            }
        } else {
            Destroy(GetComponent<GirarEffectCarta>());
        }
    }

}
