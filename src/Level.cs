/*
 * One level button on the level-select screen. playAnimations draws its locked, latest or
 * completed state from PlayerPrefs. selectLevel writes the level's settings to PlayerPrefs for
 * GameManager.Start to read, then asks LevelManager for the loading screen. A level counts as
 * unlocked when the key "LevelNumber" plus its number holds 1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class Level : MonoBehaviour {
    [Header ("Managers")]
    public LevelManager levelManager;
    [Header ("UI Stuff")]
    public Sprite star;
    public Image[] starsImage;
    public Sprite completeLevelStone;
    public Sprite unlockLevelStone;
    [Header ("GameObjects")]
    public GameObject starParent;
    public GameObject text;
    [Header ("Variables")]
    public int levelNumber;
    public int levelTime;
    public int stars;
    public int totalCustomers;
    public int targetCustomers;
    public int numberForGiveData;
    public int envoirmentEffect;
    public float valueOfScroll;
    public int timeOfcustomer;
    public int numberOfItemsToUnlockByThisLevel;
    public int[] indexesOfUnlockingItem;
    
	// Use this for initialization
	void Start () {
       
	}

    public void playAnimations()
    {
        // Appending the int gives the key "LevelNumber1", which is written again on each call.
        PlayerPrefs.SetInt(GameConstants.levelNumber + 1, 1);  //Setting level 1 unlock all the time
        if (PlayerPrefs.GetInt(GameConstants.levelNumber + levelNumber, 0) == 1)
        {
            text.SetActive(true);
            int starsOfLevel = PlayerPrefs.GetInt(GameConstants.levelStar + levelNumber, 0);
            starParent.SetActive(true);
            // Fills the first starsOfLevel images, so starsImage needs at least as many entries as
            // the stored star count.
            for (int i = 0; i < starsOfLevel; i++)
            {
                starsImage[i].sprite = star;
            }
            // The parentheses make this an addition, so level 4 checks "LevelNumber5"; without
            // them the key would be "LevelNumber41". If the next level is still locked, this one
            // is the latest: it animates and its number turns red.
            if (PlayerPrefs.GetInt(GameConstants.levelNumber + (levelNumber + 1), 0) != 1)
            {
                transform.GetComponent<Animation>().Play();
                text.GetComponent<Text>().color = new Color(1, 0, 0);
                transform.GetComponent<Image>().sprite = unlockLevelStone;
            }
            else
            {
                text.GetComponent<Text>().color = new Color(0, 0, 1);
                transform.GetComponent<Image>().sprite = completeLevelStone;
            }
            // The button is enabled only for unlocked levels; locked ones keep the enabled state
            // the scene gave them.
            transform.GetComponent<Button>().enabled = true;
        }
        else
        {
            text.SetActive(false);
            text.GetComponent<Text>().color = new Color(0.5f, 0.5f, 0.5f);
            starParent.SetActive(false);
        }
        text.GetComponent<Text>().text = levelNumber.ToString();
        transform.GetComponent<Button>().onClick.AddListener(selectLevel);
    }

    public void selectLevel()
    {
        SoundManager._instance.buttonSound(1f);
        ConsoliGSSUtills.showAd(5);
        PlayerPrefs.SetInt(GameConstants.levelNumber, levelNumber);
        PlayerPrefs.SetInt(GameConstants.timerOfLEvel, levelTime);

        PlayerPrefs.SetInt(GameConstants.selectedLevelTimeOfCustomer, timeOfcustomer);
        PlayerPrefs.SetInt(GameConstants.selectedLevelTargetCustomers, targetCustomers);
        PlayerPrefs.SetInt(GameConstants.selectedLevelTotalCustomers, totalCustomers);

        // The item count and each index are stored under keys ending in the level number; level 4
        // item 0 goes to "LevelNumberItemUnlockIndex40", matching how GameManager.Start reads
        // them.
        PlayerPrefs.SetInt(GameConstants.levelNumberItemUnlock + levelNumber, numberOfItemsToUnlockByThisLevel);
        for (int i = 0; i < numberOfItemsToUnlockByThisLevel; i++)
        {
            PlayerPrefs.SetInt(GameConstants.levelNumberItemUnlockIndex + levelNumber + i, indexesOfUnlockingItem[i]);
        }
        // LevelManager ignores repeat calls once loading has begun.
        levelManager.LoadingScreen();
    }
}
