/*
 * Holds the rank, suit and face sprite of a card object, set through setValues from another
 * CardMono or a Card; getCard and ToString rebuild the Card value.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardMono : MonoBehaviour {

    public Sprite sprite;
    public int numero;
    public int pal;

    void Start() {
    }

    public void setValues(CardMono c, bool changeImage = true) {
        this.sprite = c.sprite;
        this.numero = c.numero;
        this.pal = c.pal;
        if (changeImage) {
            GetComponent<Image>().sprite = sprite;
        }
    }

    /// <summary>
    /// Also resets the color to white, clearing any grey tint.
    /// </summary>
    public void setValues(Card card, Sprite s, bool changeImage = true) {
        this.sprite = s;
        this.numero = card.numero;
        this.pal = card.pal;
        if (changeImage) {
            Image image = GetComponent<Image>();
            image.sprite = sprite;
            image.color = Color.white;
        }
    }

    public Card getCard() {
        return new Card(numero, pal);
    }

    public override string ToString() {
        return getCard().ToString();
    }

}
