/*
 * Runs the pause menu as a singleton. The sound and music states are PlayerPrefs ints that default
 * to 1 (on), and their icons come from four sprites: 0 and 1 for music on and off, 2 and 3 for
 * sound on and off. Opening the menu disables touch, scales the dialogue up and then pauses. Each
 * button handler sets timeScale back to 1; resume and both toggles also re-enable touch and close
 * the dialogue through doOfDialogue, while replay and home load a scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI : MonoBehaviour {

    public static UI _instance;
    public UiManager uiManager;
    public GameObject pauseDailogue;
    public Image[] soundAndMusicImages;
    public Sprite[] soundAndMusicSprites;
    // Use this for initialization
    void Start()
    {
        // Missing keys read as 1, so on first run music and sound show sprites 0 and 2.
        if(PlayerPrefs.GetInt(GameConstants.musicStatus, 1)== 1) {
            soundAndMusicImages[0].sprite = soundAndMusicSprites[0];
        }
        else {
            soundAndMusicImages[0].sprite = soundAndMusicSprites[1];
        }

        if (PlayerPrefs.GetInt(GameConstants.soundStatus,1 )== 1) {
            soundAndMusicImages[1].sprite = soundAndMusicSprites[2];
        }
        else {
            soundAndMusicImages[1].sprite = soundAndMusicSprites[3];
        }

        
    }

    private void Awake() {
        if (_instance == null) {
            _instance = this;
        } 
    }

    public void clickOnPauseButton() {
        SoundManager._instance.buttonSound(1.0f);
        ConsoliGSSUtills.logScreen("Pause Button Clicked From Pause Dialogue");
        ConsoliGSSUtills.showAd(3);
        // Touch is disabled while the game is paused; the resume, replay and toggle handlers turn
        // it back on.
        uiManager.gameManager.disableTouch();
        pauseDailogue.transform.parent.gameObject.SetActive(true);
        pauseDailogue.SetActive(true);

        // The pause takes effect only after the 0.3 s scale-up ends, since stopGame runs when the
        // tween completes.
        LeanTween.scale(pauseDailogue, new Vector3(1.0f, 1.0f, 1.0f), 0.3f).setOnComplete(stopGame);

        SoundManager._instance.popUpSound(1.0f);

    }
    public void stopGame() {
        Time.timeScale = 0.0f;
    }

    public void clickOnResumeButtonOnPause() {
        Time.timeScale = 1.0f;
        uiManager.gameManager.enableTouch();
        SoundManager._instance.buttonSound(1.0f);
        SoundManager._instance.popDownSound(1.0f);
        doOfDialogue();
    }

    public void clickOnReplayLevel() {
        // Time.timeScale is global and carries across scene loads, so it is reset before reloading
        // scene index 1.
        Time.timeScale = 1.0f;
        uiManager.gameManager.enableTouch();
        ConsoliGSSUtills.logScreen("Replay Button Clicked From Pause Dialogue");
        SoundManager._instance.buttonSound(1.0f);
        SoundManager._instance.popDownSound(1.0f);

        Application.LoadLevel(1);
        
    }

    public void clickOnHomeButton() {
        Time.timeScale = 1.0f;
        SoundManager._instance.buttonSound(1.0f);
        PlayerPrefs.SetInt(GameConstants.shouldLevelScreenActive, 0);
        ConsoliGSSUtills.logScreen("Home Button Clicked From Pause Dialogue");
        ConsoliGSSUtills.showAd(1);
        SoundManager._instance.buttonSound(1.0f);
        Application.LoadLevel(0);
    }

    public void clickOnSoundToogleButton() {
        // A toggle also resumes the game and closes the dialogue, so one tap on it ends the pause.
        Time.timeScale = 1.0f;
        uiManager.gameManager.enableTouch();
        if (PlayerPrefs.GetInt(GameConstants.soundStatus, 1) == 1)
        {
            PlayerPrefs.SetInt(GameConstants.soundStatus, 0);
            // Unlike the music toggle, this branch makes no SoundManager stop or play call; only
            // the saved flag and the icon change.
            soundAndMusicImages[1].sprite = soundAndMusicSprites[3];
        }
        else
        {
            PlayerPrefs.SetInt(GameConstants.soundStatus, 1);
            soundAndMusicImages[1].sprite = soundAndMusicSprites[2];
        }
        SoundManager._instance.buttonSound(1.0f);
        SoundManager._instance.popDownSound(1.0f);
        doOfDialogue();

        
        
    }
    public void clickOnMusicToogleButton() {
        Time.timeScale = 1.0f;
        uiManager.gameManager.enableTouch();
        if (PlayerPrefs.GetInt(GameConstants.musicStatus, 1) == 1)
        {
            // Music off stops playback at once and shows sprite 1; music on shows sprite 0 and
            // starts playback.
            PlayerPrefs.SetInt(GameConstants.musicStatus, 0);
            soundAndMusicImages[0].sprite = soundAndMusicSprites[1];
            SoundManager._instance.stopMusic();
        }
        else
        {
            soundAndMusicImages[0].sprite = soundAndMusicSprites[0];
            PlayerPrefs.SetInt(GameConstants.musicStatus, 1);
            SoundManager._instance.playMusic();
        }
        SoundManager._instance.buttonSound(1.0f);
        SoundManager._instance.popDownSound(1.0f);

        doOfDialogue();
    }

    void doOfDialogue() {
        // Shrinks the dialogue to half scale over 0.3 s, then hides it and its parent;
        // clickOnPauseButton scales it back to 1 when it reopens.
        LeanTween.scale(pauseDailogue, new Vector3(0.5f, 0.5f, 0.5f), 0.3f).setOnComplete(() => {
            pauseDailogue.SetActive(false);
            pauseDailogue.transform.parent.gameObject.SetActive(false);
        });

    }

    // Update is called once per frame
    void Update()
    {

    }
    }
