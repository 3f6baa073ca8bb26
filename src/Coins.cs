/*
 * Keeps a coin singleton with two counts: a saved total in PlayerPrefs under
 * GameConstants.totalCoins and the coins earned this session, shown on the first child's Text.
 * addCoins and SubtractCoins each read the saved total, apply the change, save it back, and call
 * showCoins. showCoins shows earnCoins and plays the animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class Coins : MonoBehaviour {

    public static Coins _instance;

    public int totalCoins;
    public int earnCoins;

    public Animation coinsAnimation;

    public ParticleSystem coinsParticles;

    private void Awake() {
        // Only the first instance to wake becomes _instance; later ones leave it untouched.
        if (_instance == null) {
            _instance = this;
        }
    }

    void Start()
    {
        totalCoins = PlayerPrefs.GetInt(GameConstants.totalCoins, 0);
        this.transform.GetChild(0).GetComponent<Text>().text = totalCoins.ToString();
        // The label is first set to the saved total and then overwritten with "0", so it starts at
        // the session earnings.
        this.transform.GetChild(0).GetComponent<Text>().text = "0";
    }

    public void addCoins(int coins)
    {
        SoundManager._instance.coinsAddSound(1.0f);
        earnCoins = earnCoins + coins;
        // The total is read again from PlayerPrefs so that changes written by SubtractCoins, or by
        // any other writer of the key, are added to.
        totalCoins = PlayerPrefs.GetInt(GameConstants.totalCoins, 0);
        totalCoins = totalCoins + coins;
        coinsParticles.gameObject.SetActive(true);
        coinsParticles.Play();
        PlayerPrefs.SetInt(GameConstants.totalCoins, totalCoins);
        showCoins();
    }

    public void SubtractCoins(int coins)
    {
        SoundManager._instance.coinsSubtractSound(1.0f);
        totalCoins = PlayerPrefs.GetInt(GameConstants.totalCoins, 0);
        // The cost always comes out of the saved total, with no check against going below zero;
        // the shown earnings drop too when they cover it.
        if (coins <= earnCoins)
        {
            earnCoins = earnCoins - coins;
        }
        totalCoins = totalCoins - coins;
        PlayerPrefs.SetInt(GameConstants.totalCoins, totalCoins);
        showCoins();
    }

    public void showCoins()
    {
        transform.GetChild(0).GetComponent<Text>().text = earnCoins.ToString();
        coinsAnimation.Play();
    }

    void Update() {

    }

}
