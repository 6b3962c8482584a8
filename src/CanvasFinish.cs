/*
 * Shows the end-of-game summary panel and credits a fixed reward of coins. OnEnable fills the
 * score, movement and time texts and the per-mode win and best-point counters from GamePref. It
 * remembers the coin total the player should end with and starts a coroutine that animates one
 * coin per reward unit. It also reports the score and achievements through PlayGames. OnDisable
 * settles the coin balance against that remembered total, so the reward is applied when the panel
 * closes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;

public class CanvasFinish : MonoBehaviour
{
    public Text textCoins;
    public Text textNPoints;
    public Text textNMovements;
    public Text textNTime;
    public Text textFinish;
    public Text[] textFinishMode;
    public Text[] textPointsMode;
    public Image[] imagesMode;
    public GameObject coinEffectPref;
    public GameObject coinsNewCoins;
    public GameObject coinsUpMeter;
    public GameObject paquetCoin;
    public GameObject[] gameObjectModes;

    /// <summary>
    /// Target coin total, set in OnEnable as the current coins plus coinsToUp and settled in
    /// OnDisable.
    /// </summary>
    private int finishCoins;
    private int coinsToUp = 10;

    public Sprite[] imagesModeJoc;
    public Image imageModeJoc;

    private void OnDisable()
    {
        // Passes only the shortfall, so the balance reaches finishCoins whatever it is now: with
        // 50 coins on enable, finishCoins is 60, and if the balance is still 50 here, 10 is
        // passed.
        CoinsHelper.upCoins(finishCoins - CoinsHelper.getCoins());
    }

    private void OnEnable()
    {
        // The game mode value indexes both imagesModeJoc and imagesMode, so each must have an
        // entry for every mode.
        imageModeJoc.sprite = imagesModeJoc[GamePref.getGameMode()];

        textNPoints.text = GamePref.getPoints().ToString();
        textNMovements.text = GamePref.getMovements().ToString();
        textNTime.text = GamePref.getTime();

        finishCoins = CoinsHelper.getCoins() + coinsToUp;
        textCoins.text = "+" + coinsToUp;
        StartCoroutine(createCoinsEffect());

        textFinish.text = GamePref.getWinMatches().ToString();
        // Assumes four modes; imagesMode, textFinishMode and textPointsMode each need at least
        // four entries. Modes with no wins keep their default look and texts.
        for(int i = 0; i < 4; i++)
        {
            if (GamePref.getWinMatches(i) > 0)
            {
                // Only the alpha changes, to fully opaque, which marks the mode as played.
                imagesMode[i].color = new Color(imagesMode[i].color.r, imagesMode[i].color.g, imagesMode[i].color.b, 1);
                textFinishMode[i].text = GamePref.getWinMatches(i).ToString();
                textPointsMode[i].text = GamePref.getMaxPoints(i).ToString();
            }
        }
        imagesMode[GamePref.getGameMode()].GetComponent<Animator>().enabled = true;

        PlayGames.reportScore(GamePref.getPoints());
        PlayGames.unlockAchievementIncrementBy1();
        PlayGames.unlockAchievementsFinish();
    }

    /// <summary>
    /// Waits one second, then spawns coinsToUp coin effects 0.1 seconds apart that fly from
    /// coinsNewCoins to coinsUpMeter. It waits another 0.2 seconds and then hides paquetCoin, about
    /// two seconds in all for ten coins.
    /// </summary>
    private IEnumerator createCoinsEffect()
    {
        Transform origin = coinsNewCoins.transform;
        yield return new WaitForSeconds(1f);

        for (int i = 0; i < coinsToUp; i++)
        {
            GameObject coinEffect = Instantiate(coinEffectPref);
            coinEffect.transform.SetParent(origin);
            coinEffect.transform.localScale = origin.localScale;
            coinEffect.transform.position = origin.position;
            CoinEffect coinEffectPar = coinEffect.GetComponent<CoinEffect>();
            coinEffectPar.endGameObject = coinsUpMeter;
            coinEffectPar.textDown = textCoins;
            coinEffectPar.StartLerping();
            yield return new WaitForSeconds(.1f);
        }
        yield return new WaitForSeconds(.2f);
        paquetCoin.SetActive(false);
    }

    public void openLeaderBoard()
    {
        PlayGames.showLeaderBoardGameMode();
    }

    public void openAchivements()
    {
        PlayGames.showAchievementsStatic();
    }
    public void sharePoints()
    {
        Util.share(Idioma.getText("compartir_punts").Replace("#appname", Application.productName));
    }

    public void buttonClickSiguiente()
    {
        SceneManagerZenberio.goToScene(GamePref.getGameMode());        
    }
    
}
