using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A coin that travels to endGameObject. On arrival it adds one coin, takes one off textDown
/// ("+10" becomes "+9") and destroys itself.
/// </summary>
public class CoinEffect : MonoBehaviour {

    private const float SECONDS_LERP = 0.5f;

    public GameObject endGameObject;
    public Text textDown;

    private Vector3 startPosition;
    private float temps;
    private bool isLerping;

    public void StartLerping() {
        startPosition = transform.position;
        temps = 0;
        isLerping = true;
    }

    void Update() {
        if (isLerping) {
            temps += Time.deltaTime;
            transform.position = Vector3.Lerp(startPosition, endGameObject.transform.position, temps / SECONDS_LERP);
            if (temps >= SECONDS_LERP) {
                isLerping = false;
                CoinsHelper.upCoins(1);
                textDown.text = "+" + (int.Parse(textDown.text.Substring(1)) - 1);
                Destroy(gameObject);
            }
        }
    }
}
