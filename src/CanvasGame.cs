/*
 * Runs a Spider-style solitaire board on a Unity UI canvas: it builds and shuffles a 104-card
 * deck, deals it onto ten tableau piles, lets runs be moved, dealt from the stock and cleared as
 * complete suits, and tracks score, moves and time in Text fields. Each pile is a chain of
 * transforms in which every card is the only child of the card above it, so the last card is found
 * by following first children and a card's pile by climbing parents named "Card…". Board methods
 * reparent at once and leave animation to added components. Score and move counters live only in
 * their Text fields and are parsed back on each change.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class CanvasGame : MonoBehaviour {

    /// <summary>
    /// Ranks per suit, ace 1 to king 13; used to build the deck, index sprites and recognize a
    /// finished king-to-ace run.
    /// </summary>
    private const int NUMEROS_PAL = 13;
    /// <summary>
    /// Upper bound for a pile's card count plus the moving run plus the stock holders left; see
    /// isPiloPossible.
    /// </summary>
    private const int MAX_CARTES_PILO = 25;
    /// <summary>
    /// Vertical offset in world units between a card and the one it lies on.
    /// </summary>
    private float SEPARACIO_PILO = .6f;

    /// <summary>
    /// Shuffled deck; crearCarta takes and removes index 0, so each card is used once.
    /// </summary>
    private List<Card> cartesBaralla;
    public Sprite[] spriteCartes;
    public Sprite spriteBack;
    public GameObject prefabCarta;
    public GameObject textFinish;

    /// <summary>
    /// Stock holders still to deal; each child is one ten-card deal, and the child count also
    /// counts toward the pile cap.
    /// </summary>
    public Transform piloTapat;
    public Transform[] pilonsTauler;
    public Transform[] pilonsDropZone;
    /// <summary>
    /// Deal holders; indices 5 to 10 feed the opening deal and are destroyed after it.
    /// </summary>
    public Transform[] pilonsTapat;

    public Text textPunts;
    public Text textMoviments;
    public Text textTemps;

    public Image[] imagesPiloTapat;
    /// <summary>
    /// Foundation slots, each time filled at the first one still disabled when a suit is cleared.
    /// </summary>
    public Image[] imagesPiloFinal;

    public static int guanyador;

    /// <summary>
    /// Elapsed play time in seconds, advanced only while isTimeGo is true.
    /// </summary>
    private float timer;
    private bool isTimeGo;
    /// <summary>
    /// Next threshold for the time penalty: each crossing costs 2 points and moves it 10 s on, so
    /// by 35 s three deductions have been made.
    /// </summary>
    private int segons10 = 10;
    /// <summary>
    /// When true, updateDraggables whitens movable face-up cards and greys face-up cards that
    /// cannot be dragged.
    /// </summary>
    private bool marcarCartesNoMobil = true;

    public AudioSource audioSource;
    public AudioClip flipCard;

    void Update() {
        if (isTimeGo) {
            timer += Time.deltaTime;
            // Shown as mm:ss, e.g. 75.3 s becomes 01:15.
            textTemps.text = Mathf.Floor(timer / 60).ToString("00") + ":" + Mathf.Floor(timer % 60).ToString("00");
            if (timer > segons10) {
                segons10 += 10;
                incrementarPunts(-2);
            }
        }
    }

    void Start() {
        StartCoroutine(prepararTauler());
        Util.screenOn();
    }

    /// <summary>
    /// Runs as a coroutine so the short waits animate the deal: reveal the stock images, deal 54
    /// face-down cards, link each pile into a parent chain, flip the ten last cards, then arm the
    /// stock, draggables and timer.
    /// </summary>
    IEnumerator prepararTauler() {
        cartesBaralla = inicialitzarBaralla();
        deshabilitarDropZonePilons();

        foreach (Image imagePiloTapat in imagesPiloTapat) {
            imagePiloTapat.enabled = true;
            yield return new WaitForSeconds(0.03f);
        }

        // Rows come from holders 10 down to 5: five rows of ten and a last row of four on piles 0
        // to 3, each row 0.6 lower than the one before (i = 8 gives a y offset of -1.2).
        for (int i = 10; i > 4; i--) {
            for (int n = 0; n < (i == 5 ? 4 : 10); n++) {
                Transform card = crearCarta(pilonsTapat[i], true);
                moureCartaEffect(card, pilonsTauler[n], new Vector3(pilonsTauler[n].position.x, pilonsTauler[n].position.y + (i - 10) * SEPARACIO_PILO), false);
            }
            Destroy(pilonsTapat[i].gameObject);
            yield return new WaitForSeconds(0.3f);
        }
        // Dealt cards are siblings under their pile; repeatedly moving the last child under the
        // one before turns [a, b, c] into a → b → c, so the first card dealt is on top and the
        // last, which gets flipped, is deepest.
        foreach (Transform pilo in pilonsTauler) {
            while (pilo.childCount > 1) {
                Transform penultim = pilo.GetChild(pilo.childCount - 2);
                Transform darrera = pilo.GetChild(pilo.childCount - 1);
                darrera.SetParent(penultim);
            }
        }
        yield return new WaitForSeconds(0.3f);
        // Each flip also adds 5 points through girarUltimaCartaPilo.
        for (int i = 9; i >= 0; i--) {
            girarUltimaCartaPilo(i);
        }
        StartCoroutine(afegirButtonPiloTapat());
        updateDraggables();
        isTimeGo = true;
    }

    /// <summary>
    /// Every mode yields 104 cards: suit 4 eight times, suits 3 and 4 four times, or all four suits
    /// twice; any other mode value leaves the list empty.
    /// </summary>
    private List<Card> inicialitzarBaralla() {
        List<Card> cartas = new List<Card>();
        switch (GamePref.getGameMode()) {
            case GamePref.PALS_1:
                for (int i = 0; i < 8; i++) {
                    for (int k = 1; k < NUMEROS_PAL + 1; k++) {
                        cartas.Add(new Card(k, 4));
                    }
                }
                break;
            case GamePref.PALS_2:
                for (int j = 0; j < 4; j++) {
                    for (int k = 1; k < NUMEROS_PAL + 1; k++) {
                        cartas.Add(new Card(k, 3));
                        cartas.Add(new Card(k, 4));
                    }
                }
                break;
            case GamePref.PALS_4:
                for (int j = 0; j < 2; j++) {
                    for (int k = 1; k < NUMEROS_PAL + 1; k++) {
                        cartas.Add(new Card(k, 1));
                        cartas.Add(new Card(k, 2));
                        cartas.Add(new Card(k, 3));
                        cartas.Add(new Card(k, 4));
                    }
                }
                break;
        }

        StringUtil.Shuffle(cartas);
        return cartas;
    }

    /// <summary>
    /// Takes the next deck card and instantiates it under piloInicial; with imageBack true the
    /// prefab's image is left as it is while the CardMono still stores the face sprite for a later
    /// flip.
    /// </summary>
    private Transform crearCarta(Transform piloInicial, bool imageBack) {
        Card card = cartesBaralla[0];
        cartesBaralla.RemoveAt(0);
        GameObject cardObj = Instantiate(prefabCarta, piloInicial);
        CardMono cardMono = cardObj.GetComponent<CardMono>();
        cardMono.setValues(card, getSprite(card), !imageBack);
        // The "Card" prefix is what isCarta and getPiloPare use to tell cards from piles.
        cardObj.name = "Card" + card.ToString();
        return cardObj.transform;
    }

    /// <summary>
    /// Tries targets in order of preference: same-suit rank match on a non-empty pile, then
    /// any-suit rank match, then also an empty pile; does nothing if none fits.
    /// </summary>
    public void moureCartaAutomaticament(Transform carta) {
        int nPilo = getPiloPossible(carta, true, true);
        nPilo = nPilo >= 0 ? nPilo : getPiloPossible(carta, false, true);
        nPilo = nPilo >= 0 ? nPilo : getPiloPossible(carta, false, false);
        if (nPilo >= 0) {
            collocarPiloTauler(carta, nPilo);
        }
    }

    /// <summary>
    /// Scans every pile except the card's own, starting just left of it and wrapping: for source
    /// pile 3 of 10 the order is 2, 1, 0, 9, 8, 7, 6, 5, 4; returns -1 if none fits.
    /// </summary>
    private int getPiloPossible(Transform carta, bool exigirMateixPal, bool exigirPiloNoBuit) {
        int nPilo = CanvasGame.getNPilo(getPiloPare(carta));
        for (int i = pilonsTauler.Length - 1; i > 0; i--) {
            int nDesti = i + nPilo > pilonsTauler.Length - 1 ? i + nPilo - pilonsTauler.Length : i + nPilo;
            if (isPiloPossible(nDesti, carta, exigirMateixPal, exigirPiloNoBuit)) {
                return nDesti;
            }
        }
        return -1;
    }

    /// <summary>
    /// After a 1 s delay, makes the last stock holder clickable for the next deal; with no holders
    /// left no button is added.
    /// </summary>
    private IEnumerator afegirButtonPiloTapat() {
        yield return new WaitForSeconds(1f);
        if (piloTapat.childCount > 0) {
            Transform lastChild = piloTapat.GetChild(piloTapat.childCount - 1);
            Button but = lastChild.gameObject.AddComponent<Button>();
            but.onClick.AddListener(() => pujarCartes());
        }
    }

    /// <summary>
    /// The button is removed first so no second deal starts before afegirButtonPiloTapat re-adds
    /// it; the ten new cards are created face up and one goes to each pile in order.
    /// </summary>
    public void pujarCartes() {
        Transform lastChild = piloTapat.GetChild(piloTapat.childCount - 1);
        Destroy(lastChild.GetComponent<Button>());
        for (int i = 0; i < 10; i++) {
            Transform card = crearCarta(lastChild, false);
            collocarPiloTauler(card, i);
        }
        Destroy(lastChild.gameObject);
        StartCoroutine(afegirButtonPiloTapat());
    }

    /// <summary>
    /// Returns the first ancestor whose name does not start with "Card", normally the pile.
    /// </summary>
    public Transform getPiloPare(Transform carta) {
        Transform parentCarta = carta;
        while (isCarta(parentCarta)) {
            parentCarta = parentCarta.parent;
        }
        return parentCarta;
    }

    private bool isFinish() {
        foreach (Transform pilo in pilonsTauler) {
            if (pilo.childCount > 0) {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Moves carta and everything below it onto pile nPilo, counts one move, flips the card exposed
    /// on the source pile, then checks nPilo for a complete suit.
    /// </summary>
    public void collocarPiloTauler(Transform carta, int nPilo) {
        Transform lastCarta = getLastCartaPilo(nPilo);
        // Read before the move: once reparented, getPiloPare would return the destination.
        int nPiloInicial = CanvasGame.getNPilo(getPiloPare(carta));
        // The last sibling draws on top in a UI hierarchy, so moved cards are not hidden behind
        // neighbouring piles.
        pilonsTauler[nPilo].SetAsLastSibling();
        // On an empty pile lastCarta is the pile itself and the card takes its position; otherwise
        // it sits one offset below the last card.
        moureCartaEffect(carta, lastCarta, lastCarta.position + new Vector3(0, isPilo(lastCarta) ? 0 : -SEPARACIO_PILO), true);
        incrementarMoviment();
        girarUltimaCartaPilo(nPiloInicial);
        StartCoroutine(eliminarPiloComplet(nPilo));
    }

    /// <summary>
    /// Detaches the finished run, plays each card's animation and destroys it when that ends, then
    /// after 1 s flips the newly exposed card, adds 100 points, shows the suit's ace in the next
    /// free foundation slot and ends the game once all piles are empty.
    /// </summary>
    private IEnumerator eliminarPiloComplet(int nPilo) {
        Transform piloComplet = getPiloComplet(nPilo);
        if (piloComplet != null) {
            // Moving the king under its grandparent cuts the run out of the pile chain, so
            // getLastCartaPilo now stops at the card above.
            piloComplet.SetParent(piloComplet.parent.parent);
            int pal = piloComplet.GetComponent<CardMono>().pal;
            while (piloComplet != null) {
                piloComplet.GetComponent<Animator>().enabled = true;
                // Destroy is deferred, so the loop can still step from a scheduled card to its
                // child within this frame.
                Destroy(piloComplet.gameObject, piloComplet.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).length);
                piloComplet = piloComplet.childCount > 0 ? piloComplet.GetChild(0) : null;
            }
            yield return new WaitForSeconds(1f);
            girarUltimaCartaPilo(nPilo);
            incrementarPunts(100);
            int i = 0;
            while (imagesPiloFinal[i].enabled) {
                i++;
            }
            imagesPiloFinal[i].sprite = getSprite(new Card(1, pal));
            imagesPiloFinal[i].enabled = true;
            imagesPiloFinal[i].GetComponent<Animator>().enabled = true;
            if (isFinish()) {
                StartCoroutine(finishPartida());
            }
        }
    }

    /// <summary>
    /// Climbs from the last card expecting 1, 2, 3… of one suit, all face up; after ace to queen
    /// match, numero is 13 and the card reached is returned if it is a face-up king of that suit,
    /// else null. The pile must not be empty, since its last card's CardMono is read.
    /// </summary>
    private Transform getPiloComplet(int nPilo) {
        Transform carta = getLastCartaPilo(nPilo);
        int numero = 1;
        int pal = carta.GetComponent<CardMono>().pal;
        while (numero < NUMEROS_PAL && isCartaDestapada(carta) && carta.GetComponent<CardMono>().numero == numero && carta.GetComponent<CardMono>().pal == pal) {
            carta = carta.parent;
            numero++;
        }
        return isCartaDestapada(carta) && carta.GetComponent<CardMono>().numero == NUMEROS_PAL && carta.GetComponent<CardMono>().pal == pal && numero == NUMEROS_PAL ? carta : null;
    }

    /// <summary>
    /// Pile number from the last two characters of the name, which must parse as an integer: a name
    /// ending in "07" gives 7.
    /// </summary>
    public static int getNPilo(Transform pilo) {
        return int.Parse(pilo.name.Substring(pilo.name.Length - 2));
    }

    /// <summary>
    /// Follows first children to the deepest card; an empty pile returns the pile itself.
    /// </summary>
    private Transform getLastCartaPilo(int pilo) {
        Transform card = pilonsTauler[pilo];
        while (card.childCount > 0) {
            card = card.GetChild(0);
        }
        return card;
    }

    /// <summary>
    /// Counts CardMono in the subtree including carta, that is the run that would move with it.
    /// </summary>
    private int getNCartes(Transform carta) {
        return carta.GetComponentsInChildren<CardMono>().Length;
    }

    /// <summary>
    /// Chain length below the pile, 0 when empty.
    /// </summary>
    private int getNCartesPilo(int pilo) {
        int nCartes = 0;
        Transform carta = pilonsTauler[pilo];
        while (carta.childCount > 0) {
            carta = carta.GetChild(0);
            nCartes++;
        }
        return nCartes;
    }

    /// <summary>
    /// Flips only a face-down last card, adding 5 points; the face sprite comes from its CardMono.
    /// </summary>
    private bool girarUltimaCartaPilo(int pilo) {
        Transform lastCarta = getLastCartaPilo(pilo);
        if (isCartaGirada(lastCarta)) {
            incrementarPunts(5);
            girarCartaEffect(lastCarta, lastCarta.GetComponentInChildren<CardMono>().sprite);
            return true;
        }
        return false;
    }

    private static bool isCarta(Transform carta) {
        return carta.name.StartsWith("Card");
    }

    /// <summary>
    /// Face state is read from the image sprite's name: a name starting with "back" means face
    /// down.
    /// </summary>
    private static bool isCartaDestapada(Transform carta) {
        return isCarta(carta) && !carta.GetComponent<Image>().sprite.name.StartsWith("back");
    }

    private static bool isCartaGirada(Transform carta) {
        return isCarta(carta) && carta.GetComponent<Image>().sprite.name.StartsWith("back");
    }

    private static bool isPilo(Transform carta) {
        return carta.name.StartsWith("Pilo");
    }

    /// <summary>
    /// A card can be dragged if it is not showing spriteBack and every card below it is one rank
    /// lower in the same suit, e.g. 7, 6, 5 of one suit but not a 6 of another suit under the 7.
    /// </summary>
    private bool isPossibleDrag(Transform transform) {
        if (transform.GetComponent<Image>().sprite == spriteBack) {
            return false;
        }

        while (transform.childCount > 0) {
            CardMono cardParent = transform.GetComponent<CardMono>();
            CardMono cardChild = transform.GetChild(0).GetComponent<CardMono>();
            if (cardParent.numero != cardChild.numero + 1 || cardParent.pal != cardChild.pal) {
                return false;
            }
            transform = transform.GetChild(0);
        }
        return true;
    }

    /// <summary>
    /// Rebuilds Draggable components from scratch on every pile; the last card of a pile always
    /// gets one.
    /// </summary>
    public void updateDraggables() {
        Draggable[] drags = GetComponentsInChildren<Draggable>();
        foreach (Draggable drag in drags) {
            // Only the instances collected above are removed, at end of frame, so the components
            // added below stay.
            Destroy(drag);
        }

        foreach (Transform pilo in pilonsTauler) {
            if (pilo.childCount > 0) {
                Transform carta = pilo.GetChild(0);
                while (carta.childCount > 0) {
                    if (isPossibleDrag(carta)) {
                        carta.gameObject.AddComponent<Draggable>();
                        if (marcarCartesNoMobil && isCartaDestapada(carta)) {
                            carta.GetComponent<Image>().color = Color.white;
                        }
                    } else if (isCartaDestapada(carta) && marcarCartesNoMobil) {
                        carta.GetComponent<Image>().color = new Color(0.8f, 0.8f, 0.8f);
                    }
                    carta = carta.GetChild(0);
                }
                carta.gameObject.AddComponent<Draggable>();
                if (marcarCartesNoMobil && isCartaDestapada(carta)) {
                    carta.GetComponent<Image>().color = Color.white;
                }
            }
        }
    }

    /// <summary>
    /// Stops the clock, stores this game's points, moves, time, win count and best score for the
    /// current mode, hides the pile images, shows the finish text, then after 2 s shows an
    /// interstitial and loads the finish scene.
    /// </summary>
    private IEnumerator finishPartida() {
        isTimeGo = false;
        GamePref.savePoints(int.Parse(textPunts.text));
        GamePref.saveMovements(int.Parse(textMoviments.text));
        GamePref.saveTime(textTemps.text);
        GamePref.increaseWinMatches();
        GamePref.saveMaxPoints(int.Parse(textPunts.text));
        foreach (Transform pilo in pilonsTauler) {
            pilo.GetComponent<Image>().enabled = false;
        }
        yield return new WaitForSeconds(0.4f);
        textFinish.SetActive(true);
        yield return new WaitForSeconds(2f);
        FullBanner.showInterstitial();
        
        SceneManager.LoadScene(SceneManagerZenberio.FinishScene);

    }

    /// <summary>
    /// Reparents immediately so the board logic sees the new layout at once, then attaches a
    /// MoveEffectTirar with the target; Vector3.zero as posicio means the destination's own
    /// position.
    /// </summary>
    private void moureCartaEffect(Transform cartaTirada, Transform desti, Vector3 posicio, bool updateDraggables) {
        flipSound();
        cartaTirada.SetParent(desti);
        MoveEffectTirar moveEffect = cartaTirada.gameObject.AddComponent<MoveEffectTirar>();
        moveEffect.endPosition = posicio == Vector3.zero ? desti.position : posicio;
        moveEffect.canvasGame = this;
        moveEffect.updateDraggables = updateDraggables;
    }

    private void girarCartaEffect(Transform cartaGirar, Sprite spriteFront) {
        GirarEffectCarta girarEffect = cartaGirar.gameObject.AddComponent<GirarEffectCarta>();
        girarEffect.spriteFront = spriteFront;
    }

    public void deshabilitarDropZonePilons() {
        foreach (Transform pilo in pilonsDropZone) {
            pilo.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Shows each drop zone over the last card of the pile whose number its name ends with.
    /// </summary>
    public void habilitarDropZonePilons() {
        foreach (Transform pilo in pilonsDropZone) {
            pilo.gameObject.SetActive(true);
            Transform carta = getLastCartaPilo(getNPilo(pilo));
            pilo.position = carta.position;
        }
    }

    /// <summary>
    /// Sprites are ordered by suit, then rank: 13 × (pal − 1) + numero − 1, so the ace of suit 4 is
    /// index 39 and the king of suit 1 is 12.
    /// </summary>
    private Sprite getSprite(Card card) {
        return spriteCartes[NUMEROS_PAL * (card.pal - 1) + card.numero - 1];
    }

    private void incrementarMoviment() {
        textMoviments.text = (int.Parse(textMoviments.text) + 1).ToString();
    }

    /// <summary>
    /// The score never goes below zero: 1 minus 2 is stored as 0.
    /// </summary>
    private void incrementarPunts(int punts) {
        textPunts.text = (int.Parse(textPunts.text) + punts).ToString();
        textPunts.text = int.Parse(textPunts.text) < 0 ? "0" : textPunts.text;
    }

    /// <summary>
    /// Checks whether the run headed by card may land on pile nPilo; an empty pile is detected by
    /// its last transform having no CardMono.
    /// </summary>
    public bool isPiloPossible(int nPilo, Transform card, bool exigirMateixPal, bool exigirPiloNoBuit) {
        CardMono lastCarta = getLastCartaPilo(nPilo).GetComponent<CardMono>();
        CardMono nuevaCarta = card.GetComponent<CardMono>();
        bool isBuit = lastCarta == null;

        // Within the cap the rank must be one below the last card, with same suit or a non-empty
        // pile required as asked; e.g. pile 12 + run 3 + stock 10 = 25 still passes.
        if (getNCartesPilo(nPilo) + getNCartes(card) + piloTapat.childCount <= MAX_CARTES_PILO) {
            if (exigirPiloNoBuit) {
                if (exigirMateixPal) {
                    return isBuit ? false : nuevaCarta.numero + 1 == lastCarta.numero && nuevaCarta.pal == lastCarta.pal;
                }
                return isBuit ? false : nuevaCarta.numero + 1 == lastCarta.numero;
            } else {
                return isBuit ? true : nuevaCarta.numero + 1 == lastCarta.numero;
            }
        }

        // Over the cap a move is allowed only if it completes a suit. First the moving run is
        // walked down while ranks fall by one: a run 3, 2, A ends with numeroOrdenat at 1.
        int numeroOrdenat = nuevaCarta.numero;
        Transform cartaOrdenada = card;
        while (cartaOrdenada.GetComponent<CardMono>().numero == numeroOrdenat && cartaOrdenada.childCount > 0) {
            cartaOrdenada = cartaOrdenada.GetChild(0);
            numeroOrdenat--;
        }

        if (numeroOrdenat == 1) {
            // Walks up the destination from its last card, expecting the ranks just above the
            // moving card in its suit. The move is accepted only if this climbs to a face-up king.
            cartaOrdenada = getLastCartaPilo(nPilo);
            numeroOrdenat = nuevaCarta.numero + 1;
            while (isCartaDestapada(cartaOrdenada) && cartaOrdenada.GetComponent<CardMono>().numero == numeroOrdenat && cartaOrdenada.GetComponent<CardMono>().pal == nuevaCarta.pal && numeroOrdenat < NUMEROS_PAL) {
                cartaOrdenada = cartaOrdenada.parent;
                numeroOrdenat++;
            }
            return isCartaDestapada(cartaOrdenada) && cartaOrdenada.GetComponent<CardMono>().numero == NUMEROS_PAL && cartaOrdenada.GetComponent<CardMono>().pal == nuevaCarta.pal;
        }
        return false;
    }

    void OnDisable() {
        Util.screenOff();
    }


    internal void flipSound() {
        if (ComponentSo.isSound()) {
            audioSource.PlayOneShot(flipCard);
        }
    }
}
