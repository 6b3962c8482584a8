/*
 * A plain card value: numero is the rank and pal the suit. It converts to and from the text
 * "numero#pal", e.g. "12#4", and two cards are equal when those texts match. Ordering and hashing
 * use pal × 100 + numero, so 12#4 gives 412 and sorts after every card of suit 3.
 */
using System;
using UnityEngine;

public class Card : IComparable<Card>, IEquatable<Card> {

    public int numero;
    public int pal;

    public Card(int numero, int pal) {
        this.numero = numero;
        this.pal = pal;
    }

    public Card(Card c) {
        this.numero = c.numero;
        this.pal = c.pal;
    }

    public Card(CardMono c) {
        this.numero = c.numero;
        this.pal = c.pal;
    }

    /// <summary>
    /// Expects a '#' with integers on both sides.
    /// </summary>
    public Card(string c) {
        this.numero = int.Parse(c.Split('#')[0]);
        this.pal = int.Parse(c.Split('#')[1]);
    }

    public override string ToString() {
        return numero + "#" + pal;
    }

    public override bool Equals(object obj) {
        if (obj == null) {
            return false;
        }

        Card objAsCard = obj as Card;
        if (objAsCard == null) {
            return false;
        } else {
            return Equals(objAsCard);
        }
    }
    public bool Equals(Card other) {
        if (other == null) {
            return false;
        } else {
            return ToString().Equals(other.ToString());
        }
    }

    public int CompareTo(Card card) {
        if (card == null) {
            return 1;
        }
        int nNuevo = pal * 100 + numero;
        int nOtro = card.pal * 100 + card.numero;

        return nNuevo.CompareTo(nOtro);
    }

    public override int GetHashCode() {
        return pal * 100 + numero;
    }

}
