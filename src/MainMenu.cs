/*
 * Drives the main menu screen and its hand-off to the level-selection screen, storing every
 * lasting choice in PlayerPrefs. Start picks the first screen from a one-shot flag, grants
 * starting coins on first launch, sets the sound and music icons from saved state, and either
 * shows the consent dialog or initializes ads. Dialogues, settings buttons and the play button are
 * moved with LeanTween, and each move finishes in a callback or a timed coroutine that hides the
 * object. Actions in the settings fan-out call moveButtonsBack, so any choice collapses the
 * fan-out and clears toggleSettings.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
    [Header("GameObjects")]
    public GameObject levelSelection;
    public GameObject settingsButtons;
    public GameObject exitDialogue;
    /// <summary>
    /// Target positions for the settings fan-out, matched to settingsButtons' children by index, so
    /// it needs at least as many entries as there are children.
    /// </summary>
    public GameObject[] buttonsPosition;
    /// <summary>
    /// Index 0 is where dialogues slide to when opened and index 1 is where they slide to before
    /// their parent is hidden.
    /// </summary>
    public GameObject[] dialoguePositions;
    public GameObject[] modeScreens;
    public GameObject shopDialogue;
    public GameObject playButton;
    public GameObject promoButton;
    public GameObject nextLevelsPanel;
    public GameObject previousLevelsPanel;
    public GameObject previousButton;
    public GameObject nextButton;
    public GameObject consentDialog;
    /// <summary>
    /// Index 0 is the menu's resting spot for the play button and index 1 is the spot it moves to
    /// when play is pressed.
    /// </summary>
    public Transform[] playButtonPositions;
    [Header("UI Stuff")]
    public Image sound;
    public Image music;
    public Sprite[] soundImages;
    public Sprite[] musicImages;

    /// <summary>
    /// Counts play presses; on every third press the shop dialogue opens and the count goes back to
    /// zero.
    /// </summary>
    public int shopCounter;
    public float temp;
    public float msc;
    public float fps;
    [Header("Other Variables")]
    public bool toggleSettings;
    void Start()
    {
        // First launch only: the 200-coin grant is guarded by its own flag, so later launches
        // never reset the balance.
        if (PlayerPrefs.GetInt("isThisFirstTimePlay", 0) == 0)
        {
            PlayerPrefs.SetInt(GameConstants.totalCoins, 200);
            PlayerPrefs.SetInt("isThisFirstTimePlay", 1);
        }

        // A value of 1 sends the player straight to level selection instead of the menu; it is set
        // back to 0 below, so it only affects the next time this screen starts.
        if (PlayerPrefs.GetInt(GameConstants.shouldLevelScreenActive, 0) == 1)
        {
            levelSelection.SetActive(true);
            levelSelection.GetComponent<LevelManager>().playAnimationsOfLevel();
            gameObject.SetActive(false);
            SoundManager._instance.changeTrack(SoundManager._instance.levelSelectionMusic);
        }
        else
        {
            levelSelection.SetActive(false);
            gameObject.SetActive(true);
            StartCoroutine(movePlayButton(playButtonPositions[0], 2, true));
            ConsoliGSSUtills.logScreen("Banner shown");
            ConsoliGSSUtills.showBanner();
            SoundManager._instance.changeTrack(SoundManager._instance.mainMenuMusic);
        }
        PlayerPrefs.SetInt(GameConstants.shouldLevelScreenActive, 0);

        // The saved state defaults to 1, so sound and music start on; sprite index 0 is the on
        // icon and index 1 the off icon.
        if (PlayerPrefs.GetInt(GameConstants.soundStatus, 1) == 1)
        {
            sound.sprite = soundImages[0];
        }
        else
        {
            sound.sprite = soundImages[1];
        }

        if (PlayerPrefs.GetInt(GameConstants.musicStatus, 1) == 1)
        {
            music.sprite = musicImages[0];
        }
        else
        {
            music.sprite = musicImages[1];
        }
        // Ads are initialized only when no consent dialog is needed; when it is shown,
        // initialization is left to whatever that dialog does.
        if (ConsentScript.showConsent())
        {
            consentDialog.SetActive(true);
        }
        else
        {
            ConsoliAds.Instance.initialize(true);
        }
    } 
    /// <summary>
    /// Waits the given delay, then moves the play button over 0.3 s and plays or stops its
    /// Animation when it arrives. Start and the home button call it with a 2 s delay to
    /// positions[0] and the animation on; play uses no delay, positions[1] and the animation off.
    /// </summary>
    IEnumerator movePlayButton(Transform position,float time,bool animationStatus)
    {
        yield return new WaitForSeconds(time);
        SoundManager._instance.popUpSound(1);
        LeanTween.move(playButton, position.position, 0.3f).setOnComplete(() => {
            if (animationStatus)
            {
                playButton.GetComponent<Animation>().Play();
            }
            else
            {
                playButton.GetComponent<Animation>().Stop();
            }  
        });
    }
    #region UI
    public void clickOnPlayButton()
    {
        SoundManager._instance.buttonSound(1);
        promoButton.SetActive(false);
        ConsoliGSSUtills.logScreen("Play Button Pressed");
        levelSelection.SetActive(true);
        // Run on the level map, which stays active; the menu's own coroutines stop with it below.
        levelSelection.GetComponent<LevelManager>().StartCoroutine(movePlayButton(playButtonPositions[1], 0, false));
        this.gameObject.SetActive(false);
        levelSelection.GetComponent<LevelManager>().playAnimationsOfLevel();
        SoundManager._instance.changeTrack(SoundManager._instance.levelSelectionMusic);
        ConsoliGSSUtills.hideBanner();
        // Example: with shopCounter at 2, this press makes it 3, so the shop dialogue opens over
        // the level map and the counter becomes 0.
        shopCounter++;
        if (shopCounter == 3)
        {
            clickOnAboutUsOrShop(shopDialogue);
            shopCounter = 0;
        }
        

    }
    public void clickOnSettingsButton()
    {
        SoundManager._instance.buttonSound(1);

        if (!toggleSettings)
        {
            toggleSettings = true;

            SoundManager._instance.popDownSound(1);
            // Each child is switched on before its tween, because moveButtonsBack switches
            // children off once they have returned.
            for (int i = 0; i < settingsButtons.transform.childCount; i++)
            {
                settingsButtons.transform.GetChild(i).gameObject.SetActive(true);
                LeanTween.move(settingsButtons.transform.GetChild(i).gameObject, buttonsPosition[i].transform.position, 0.3f);
            }
        }
        else
        {
            moveButtonsBack();
        }
       
    }
    public void clickOnLeaderBoardButton()
    {
        
    }
    public void clickOnAchievementButton()
    {
        
    }
    /// <summary>
    /// Moves every settings child back to the parent's position over 0.3 s and clears
    /// toggleSettings; it plays the button and pop sounds even when the buttons are already closed.
    /// </summary>
    void moveButtonsBack()
    {
        SoundManager._instance.buttonSound(1);
        SoundManager._instance.popDownSound(1);
        toggleSettings = false;
        for (int i = 0; i < settingsButtons.transform.childCount; i++)
        {
            LeanTween.move(settingsButtons.transform.GetChild(i).gameObject, settingsButtons.transform.position, 0.3f);
            // Only children that are still active get the delayed switch-off, which waits 0.3 s to
            // match the tween so buttons vanish after they have come back.
            if (settingsButtons.transform.GetChild(i).gameObject.activeSelf)
            {
                StartCoroutine(doOffObjects(settingsButtons.transform.GetChild(i).gameObject));
            }
        }
    }
    /// <summary>
    /// Only the saved flag and the icon change here; sound effects are not stopped directly the way
    /// clickOnToggleMusic stops music.
    /// </summary>
    public void clickOnToggleSound()
    {
        if (PlayerPrefs.GetInt(GameConstants.soundStatus, 1) == 1)
        {
            sound.sprite = soundImages[1];
            PlayerPrefs.SetInt(GameConstants.soundStatus, 0);
           
        }
        else
        {
            sound.sprite = soundImages[0];
            PlayerPrefs.SetInt(GameConstants.soundStatus, 1);
        }
        
        moveButtonsBack();
    }
    public void clickOnToggleMusic()
    {
        if (PlayerPrefs.GetInt(GameConstants.musicStatus, 1) == 1)
        {
            music.sprite = musicImages[1];
            PlayerPrefs.SetInt(GameConstants.musicStatus, 0);
            SoundManager._instance.stopMusic();

        }
        else
        {
            music.sprite = musicImages[0];
            PlayerPrefs.SetInt(GameConstants.musicStatus, 1);
            SoundManager._instance.playMusic();
        }
        moveButtonsBack();
    }
    /// <summary>
    /// Shows the dialogue's parent first, because the dialogue only appears once its container is
    /// active, then slides it to the open position and closes the settings buttons.
    /// </summary>
    public void clickOnAboutUsOrShop(GameObject dialogue)
    {
        ConsoliGSSUtills.hideBanner();
        SoundManager._instance.buttonSound(1);
        SoundManager._instance.popDownSound(1);
        dialogue.transform.parent.gameObject.SetActive(true);
        LeanTween.move(dialogue, dialoguePositions[0].transform.position, 0.3f);
        moveButtonsBack();
    }
    public void clickOnCrossOfDialogues(GameObject dialogue)
    {
        // The banner comes back only while the menu itself is showing; closing a dialogue over
        // level selection leaves it hidden.
        if (gameObject.activeSelf)
        {
            ConsoliGSSUtills.showBanner();
        }
        SoundManager._instance.buttonSound(1);
        SoundManager._instance.popUpSound(1);
        // The parent is hidden in the tween callback so the slide-out stays visible until it
        // finishes.
        LeanTween.move(dialogue,dialoguePositions[1].transform.position,0.3f).setOnComplete(()=> {
            dialogue.transform.parent.gameObject.SetActive(false);
        });
    }
    public void clickOnLinkButtons(string link)
    {
        SoundManager._instance.buttonSound(1);
        Application.OpenURL(link);
    }
    public void showConsentDialog()
    {
        SoundManager._instance.buttonSound(1);
        consentDialog.SetActive(true);
    }
    IEnumerator doOffObjects(GameObject button)
    {
        yield return new WaitForSeconds(0.3f);
        button.SetActive(false);
    }
    /// <summary>
    /// Returns from level selection to the menu: restarts the play-button entrance, hides level
    /// selection and switches off every mode screen, so the next visit starts clean.
    /// </summary>
    public void clickOnHomeButton()
    {
        SoundManager._instance.changeTrack(SoundManager._instance.mainMenuMusic);
        SoundManager._instance.soundAudioSource.Stop();
        SoundManager._instance.buttonSound(1);
        ConsoliGSSUtills.logScreen("Home Button pressed from level Selection");
        ConsoliGSSUtills.showAd(1);
        this.gameObject.SetActive(true);
        StartCoroutine(movePlayButton(playButtonPositions[0], 2, true));
        levelSelection.SetActive(false);

        for (int i = 0; i < modeScreens.Length; i++)
        {
            modeScreens[i].SetActive(false);
        }
        ConsoliGSSUtills.showBanner();
    }
    private void Update()
    {
        // Every Escape press shows an ad, hides the banner and slides in the exit dialogue, even
        // when the dialogue is already open.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SoundManager._instance.buttonSound(1);
            ConsoliGSSUtills.showAd(0);
            ConsoliGSSUtills.logScreen("Exit Ad Shown");
            ConsoliGSSUtills.logScreen("Banner hide, exit dialogue shown");
            ConsoliGSSUtills.hideBanner();
            exitDialogue.transform.parent.gameObject.SetActive(true);
            LeanTween.move(exitDialogue, dialoguePositions[0].transform.position, 0.3f);
        }
    }

    public void clickOnMoreApp()
    {
        ConsoliGSSUtills.logScreen("Click On More App buttons");
        Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000");
        moveButtonsBack();       
    }
    /// <summary>
    /// Sliding the exit dialogue out and then hiding its parent reverses the Escape handler; the
    /// banner is shown again only after the slide ends.
    /// </summary>
    public void clickOnPlayOn()
    {
        SoundManager._instance.buttonSound(1);        
        LeanTween.move(exitDialogue, dialoguePositions[1].transform.position, 0.3f).setOnComplete(() => {
            exitDialogue.transform.parent.gameObject.SetActive(false);
            ConsoliGSSUtills.logScreen("BAnner shown, exit dialogue hide");
            ConsoliGSSUtills.showBanner();          
        });
    }
    public void clickOnQuitButton()
    {        
        SoundManager._instance.buttonSound(1);       
        Application.Quit();
    }
    /// <summary>
    /// The two level pages are exclusive: each button shows one panel and the other page's
    /// navigation button and hides the rest.
    /// </summary>
    public void nextLevelsBtnClick()
    {
        SoundManager._instance.buttonSound(1);
        previousLevelsPanel.SetActive(false);
        nextButton.SetActive(false);
        nextLevelsPanel.SetActive(true);
        previousButton.SetActive(true);
    }
    public void prevLevelsBtnClick()
    {
        SoundManager._instance.buttonSound(1);
        nextLevelsPanel.SetActive(false);
        previousButton.SetActive(false);
        previousLevelsPanel.SetActive(true);
        nextButton.SetActive(true);
    }
    #endregion
}
