/*
 * Runs the end-of-level dialogues. levelCompleted and levelFailed save progress in PlayerPrefs,
 * play sounds and scale the dialogue in, then start coroutines that animate stars, count coins
 * and, on failure, pause the game. The coin-count coroutine also advances the interstitial-ad and
 * rating-dialogue counters, and the button handlers restore the time scale and load a scene. The
 * object listens for ConsoliAds rewarded-video completion from Start to OnDestroy and grants coins
 * only when the video was requested from this dialogue.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

public class GameComplete : MonoBehaviour
{
    [Header("Managers")]
    public GameManager gameManager;

    [Header("GameObjects")]
    public GameObject levelCompleteDialogue, levelFailDialogue;
    public GameObject[] blinkingStars;
    public GameObject WatchVedioButton;

    [Header("UI Stuff")]
    public Image[] starImages;
    public Text[] levelText, totalCoinsText, scoreText, customersText;
    
    [Header("Particles")]
    public ParticleSystem starsParticles;
    
    void Start()
    {
        // Subscribed here and removed in OnDestroy, so the handler is detached from the event when
        // this object is destroyed.
        ConsoliAds.onRewardedVideoAdCompletedEvent += giveRewardOnVideo;
    }
    
    void OnDestroy()
    {
        ConsoliAds.onRewardedVideoAdCompletedEvent -= giveRewardOnVideo;
    }

    /// <summary>
    /// Unlocks the next level by writing its key (levelNumber prefix plus the next number) unless
    /// this is level 40, stores the star count and resets the consecutive-fail flag. Stars and coin
    /// counting start only once the 0.3 s scale-in has finished.
    /// </summary>
    public void levelCompleted(int stars)
    {
        if (gameManager != null && gameManager.levelNumber != 40)
            PlayerPrefs.SetInt(GameConstants.levelNumber + (gameManager.levelNumber+1), 1);
        SoundManager._instance.stopMusic();
        SoundManager._instance.levelCompleteSound(1);
        if(gameManager != null)
            PlayerPrefs.SetInt(GameConstants.levelStar+gameManager.levelNumber, stars);
        levelText[0].text = "Level " + gameManager.levelNumber + " Completed";
        customersText[0].text = " ";
        levelCompleteDialogue.transform.parent.gameObject.SetActive(true);
        levelCompleteDialogue.SetActive(true);
        LeanTween.scale(levelCompleteDialogue, new Vector3(1, 1, 1), .3f).setOnComplete(() =>
        {
            StartCoroutine(animateAndShowStars(stars));
            StartCoroutine(countTotalCoins());
        });
        if(gameManager != null)
            ConsoliGSSUtills.logScreen("Level " + gameManager.levelNumber +" Completed");
        PlayerPrefs.SetInt("LevelFailedConsegtive", 0);
    }

    /// <summary>
    /// Lights one star every half second; stars must not exceed starImages.Length.
    /// </summary>
    IEnumerator animateAndShowStars(int stars)
    {
        for (int i = 0; i < stars; i++)
        {
            yield return new WaitForSeconds(0.5f);
            SoundManager._instance.sparcklesSound(0.5f);
            starImages[i].enabled = true;
            starImages[i].GetComponent<Animation>().Play();
            
        }
    }

    /// <summary>
    /// Stores 0 stars for this level and marks a consecutive failure; after the scale-in the coin
    /// and score counters start, and the score counter later pauses the game.
    /// </summary>
    public void levelFailed()
    {
        customersText[1].text = string.Empty;
        levelText[1].text = "Level " + gameManager.levelNumber + " Failed";
        SoundManager._instance.stopMusic();
        SoundManager._instance.levelFailSound(1);
        if (gameManager != null)
            PlayerPrefs.SetInt(GameConstants.levelStar+gameManager.levelNumber, 0);
        levelFailDialogue.transform.parent.gameObject.SetActive(true);
        levelFailDialogue.SetActive(true);
        LeanTween.scale(levelFailDialogue, new Vector3(1, 1, 1), .3f).setOnComplete(() =>
        {
            StartCoroutine(countTotalCoins());
            StartCoroutine(countTotalScore());
        });

        PlayerPrefs.SetInt("LevelFailedConsegtive", 1);
        if(gameManager != null)
            ConsoliGSSUtills.logScreen("Level " + gameManager.levelNumber + " failed"); 
    }

    /// <summary>
    /// Flashes random values below the saved total for about a second, with counter falling by 0.05
    /// per 0.05 s step over roughly 20 steps. It then shows the real total and the served/total
    /// customer count. It also advances the ad and rating counters, so each finished level counts
    /// once toward both.
    /// </summary>
    IEnumerator countTotalCoins()
    {
        int coins = PlayerPrefs.GetInt(GameConstants.totalCoins, 0);
        float counter = 1;
        while (true)
        {
            SoundManager._instance.coinsCountSound(0.5f);
            int randomNumber = UnityEngine.Random.Range(0, coins);
            totalCoinsText[0].text = randomNumber.ToString();
            totalCoinsText[1].text = randomNumber.ToString();
            counter -= 0.05f;
            if (counter <= 0)
                break;
            yield return new WaitForSeconds(0.05f);
        }

        callAd(); 
        totalCoinsText[0].text = coins.ToString();
        totalCoinsText[1].text = coins.ToString();
        SoundManager._instance.sparcklesSound(1);

        customersText[0].text = gameManager.serveCustomers.ToString() + "/" + gameManager.totalCustomers.ToString();
        customersText[1].text = gameManager.serveCustomers.ToString() + "/" + gameManager.totalCustomers.ToString();

        callRatingDialogue();
    }

    /// <summary>
    /// Runs the same one-second flicker when the saved score is positive, then freezes the game by
    /// setting Time.timeScale to 0 after 7 more seconds; the button handlers set it back to 1.
    /// </summary>
    IEnumerator countTotalScore()
    {
        int score = PlayerPrefs.GetInt(GameConstants.totalScore, 0);
        Debug.Log("Total Score" + score);
        float counter = 1;
        if (score > 0)
        {
            while (true)
            {
                SoundManager._instance.coinsCountSound(0.3f);
                int randomNumber = UnityEngine.Random.Range(0, score);
                counter -= 0.05f;
                if (counter <= 0)
                    break;
                yield return new WaitForSeconds(0.05f);
            } 
        }
        
        
        StartCoroutine(stopGame(7));
    }

    /// <summary>
    /// Counts finished dialogues in PlayerPrefs. When the stored count is 5, the rating dialogue is
    /// requested and the count restarts, so after the first showing it comes every fifth call
    /// (stored 5, reset to 0, saved as 1).
    /// </summary>
    public void callRatingDialogue()
    {
        int dialogueCounter = PlayerPrefs.GetInt(GameConstants.dialogueCounter, 0);
        if (dialogueCounter == 5)
        {
            gameManager.callRateDialogue();
            dialogueCounter = 0;
            PlayerPrefs.SetInt(GameConstants.dialogueCounter, dialogueCounter );
            gameManager.callRateDialogue();
        }

        dialogueCounter += 1;
        PlayerPrefs.SetInt(GameConstants.dialogueCounter, dialogueCounter);
    }

    /// <summary>
    /// WaitForSeconds runs on scaled time, so the delay elapses while the game is still running at
    /// normal speed.
    /// </summary>
    IEnumerator stopGame(int wait)
    {
        yield return new WaitForSeconds(wait);
        Time.timeScale = 0;
    }

    /// <summary>
    /// Shows an interstitial on every second call: the counter defaults to 1, and a call that reads
    /// 2 shows the ad and stores 1. Example: the first call reads 1 and stores 2; the second reads
    /// 2, shows the ad and stores 1.
    /// </summary>
    public void callAd()
    {
        int adCounter = PlayerPrefs.GetInt("AdCounter", 1);
        if (adCounter == 2)
        {
            ConsoliGSSUtills.logScreen("GamePlay Ads Shown");
            ConsoliGSSUtills.showAd(2);
            adCounter = 0;   
        }
        
        adCounter += 1;
        PlayerPrefs.SetInt("AdCounter", adCounter);
    }

    public void clickOnReplay()
    {
        SoundManager._instance.buttonSound(1);
        commonThings("Replay Button Clicked From Game Complete");
        // Loads build scene 1 after commonThings restores Time.timeScale, which the fail dialogue
        // may have set to 0.
        SceneManager.LoadScene(1);
    }

    public void clickOnHome()
    {
        SoundManager._instance.buttonSound(1);
        commonThings("Home Button Clicked From Game Complete");
        // Home and Next both load scene 0; they differ in the shouldLevelScreenActive flag stored
        // first, 0 here and 1 for Next.
        PlayerPrefs.SetInt(GameConstants.shouldLevelScreenActive, 0);
        ConsoliGSSUtills.showAd(1);
        SceneManager.LoadScene(0);
    }

    public void clickOnNext()
    {
        commonThings("Next Button Clicked From Game Complete");
        PlayerPrefs.SetInt(GameConstants.shouldLevelScreenActive, 1);
        SceneManager.LoadScene(0);
    }

    public void clickOnWatch()
    { 
        // checkForWatchVideo records where the video was requested; giveRewardOnVideo grants coins
        // only for "GameComplete".
        GameConstants.checkForWatchVideo = "GameComplete";
        ConsoliGSSUtills.logScreen("Rewarded Video Button Pressed from Game Complete Dialogue");
        SoundManager._instance.buttonSound(1);
        ConsoliGSSUtills.showRewardedVideo();
    }

    public void calickOnSkipLevelWatchVedio()
    {
        GameConstants.checkForWatchVideo = "SkipLevel";
        ConsoliGSSUtills.logScreen("Level Skiped WatchVideo Button Clicked");
        SoundManager._instance.buttonSound(1);
        ConsoliGSSUtills.showRewardedVideo();
    }

    public void commonThings(string text)
    {
        Time.timeScale = 1;
        SoundManager._instance.buttonSound(1);
        ConsoliGSSUtills.logScreen(text);
    }

    /// <summary>
    /// Adds 20 coins to the saved total and refreshes both coin labels, but only when the video was
    /// started from this dialogue; other sources such as "SkipLevel" are ignored here.
    /// </summary>
    public void giveRewardOnVideo()
    {
        Debug.Log("In Game Complete giveRewardOnVideo");
        if (GameConstants.checkForWatchVideo == "GameComplete")
        {
            Debug.Log("In Game Complete Watch Video");
            int coins = PlayerPrefs.GetInt(GameConstants.totalCoins, 0);
            coins += 20;
            PlayerPrefs.SetInt(GameConstants.totalCoins, coins);
            totalCoinsText[0].text = coins.ToString();
            totalCoinsText[1].text = coins.ToString();
            SoundManager._instance.coinsCountSound(1);
            Debug.Log(coins + " are total coins");
        }
    }
}
