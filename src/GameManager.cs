/*
 * Runs one level of play. Start loads the selected level's settings from PlayerPrefs, passes the
 * customer time to customers and cars, applies item unlocks, and keeps touch off until startGame
 * runs. startGame starts the level timer, touch input, the customer-sending coroutine and one-time
 * tutorials. Each customer reports back through giveRewardToCustomer or customerTimeOutAndLeave,
 * which raise customerLeave. Two seconds later the level ends if every customer has left;
 * levelTimeUp can end it earlier. Most other methods pass calls between the table, bench, car,
 * customer and machine managers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BitBenderGames;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    [Header ("Managers")]
    public TableManager tableManager;
    public CustomerManager customerManager;
    public BenchManager benchManager;
    public CarManager carManager;
    public ItemManager itemManager;
    public UiManager uiManager;
    public GameComplete gameComplete;
    public MobileTouchCamera mobileTouchCamra;
    public MachineManager machineManager;
    public UnlockingItemManager unlockItemManager;
    public Trash trash;
    [Header("GameObjects")]
    public GameObject rateDialogue;
    public GameObject zoomInImage;
    public Camera camera;
    [Header("Other Variables")]
    public string[] textToType;
    public int totalCustomers;
    public int targetCustomers ;
    public int customersCount;
    public int serveCustomers;
    public int customerLeave;
    public int[] unlockItemIdexNumbers;
    public int unlockItemNumberLength;
    public int levelNumber;
    public int earnedCoins;
    public int timeOfCustomer ;
    /// <summary>
    /// Replaced with a fresh list by prepareOrder before each customer is sent.
    /// </summary>
    public  List<Item> orderList = new List<Item>() ;
    public int timeOfLevel ;
    public Coroutine typingCoroutine ;
    public float temp;
    public float msc;
    public float fps;
    public Animation adButton;
    public bool isLevelCleared;
    
    // Use this for initialization 
    void Start() {
        // These keys are written by Level.selectLevel before this scene loads; a missing key reads
        // as 0.
        levelNumber = PlayerPrefs.GetInt(GameConstants.levelNumber, 0);
        timeOfCustomer = PlayerPrefs.GetInt(GameConstants.selectedLevelTimeOfCustomer, 0);
        totalCustomers = PlayerPrefs.GetInt(GameConstants.selectedLevelTotalCustomers, 0);
        targetCustomers = PlayerPrefs.GetInt(GameConstants.selectedLevelTargetCustomers, 0);
        timeOfLevel = PlayerPrefs.GetInt(GameConstants.timerOfLEvel, 0);
        SoundManager._instance.changeTrack(SoundManager._instance.gamePlayMusic[UnityEngine.Random.Range(0, SoundManager._instance.gamePlayMusic.Length)]);

        uiManager.setTotalCustomers(totalCustomers);
        customerManager.setTimeOfCustomer(timeOfCustomer);
        carManager.setTimeOfCustomer(timeOfCustomer);
        uiManager.showTargetScreen();

      
        if (PlayerPrefs.GetInt(GameConstants.isunlockAll, 0) == 1)
        {
            unlockAllITems();
        }
        else
        {
            // Keys are built by string concatenation: the count key for level 4 is
            // "LevelNumberItemUnlock4", and its item 2 index key is
            // "LevelNumberItemUnlockIndex42".
            unlockItemNumberLength = PlayerPrefs.GetInt(GameConstants.levelNumberItemUnlock + levelNumber, 0);

            unlockItemIdexNumbers = new int[unlockItemNumberLength];
            for (int i = 0; i < unlockItemNumberLength; i++)
            {
                unlockItemIdexNumbers[i] = PlayerPrefs.GetInt(GameConstants.levelNumberItemUnlockIndex + levelNumber + i, 0);
            }

            unlockItemManager.thingAvailableOfLevel(unlockItemIdexNumbers);
        }
        unlockItemManager.unlockItemsWhichAreUnlocked();
        // Touch stays off, with the camera reset, until startGame turns it on.
        disableTouch();
    }

    public void unlockAllITems()
    {
        unlockItemManager.unlockAllThings();
    }
    
    public void enableTouch()
    {
        mobileTouchCamra.enabled = true;
    }

    public void disableTouch()
    {
        // The camera is returned to the main background before touch control is switched off.
        resetCamera();
        mobileTouchCamra.enabled = false;
    }

    public void tapOnItemForServe(GameObject item)
    {
        tableManager.tapOnItemForServing(item);
    }

    public void startGame()
    {
        uiManager.setTimerOfLevel(timeOfLevel);
        enableTouch();
        startSendingCustomers();
        StartCoroutine(playAnimationOfAdButton());
        // On the first run, setting tapTutorialFlag here makes the tap-tutorial check below skip
        // within this same call. OffTutorial then hides the dialogue after six seconds.
        if (PlayerPrefs.GetInt("TutorialOfShopingRun0", 0) == 0)
        {
            PlayerPrefs.SetInt("tapTutorialFlag", 1);
            zoomInImage.SetActive(true);
            PlayerPrefs.SetInt("TutorialOfShopingRun0", 1);
            Tutorial.instance.typeWordOnDialogueOfCharacter(textToType[3],0, false);
            StartCoroutine(OffTutorial());
        }
     
        if (PlayerPrefs.GetInt("tapTutorialFlag", 0) == 0)
        {
            Tutorial.instance.showTapTutorial();
            PlayerPrefs.SetInt("tapTutorialFlag", 1);
        }

        // A one-time hint on level 3 points at machine[0]; it is skipped when everything is
        // unlocked.
        if(levelNumber == 3 && PlayerPrefs.GetInt(GameConstants.isunlockAll,0) == 0)
        {
            if (PlayerPrefs.GetInt("TutorialOfShopingRun6", 0) == 0)
            {
                PlayerPrefs.SetInt("TutorialOfShopingRun6", 1);
                Tutorial.instance.MoveHandOnPositionAndClick(machineManager.machine[0].gameObject);
                Tutorial.instance.typeWordOnDialogueOfCharacter(textToType[4],1,true);
            }
        }
    }
    public void trashItem(GameObject item)
    {
        trash.trashObject(item);
    }
    public void startSendingCustomers()
    {
        StartCoroutine(customersSend());
    }

    public bool anyTableFree()
    {
        return tableManager.isAnyTableFree();
    }

    public int whichTableIsFree()
    {
        return tableManager.tableIsFree;
    }

    public bool anyBenchFree()
    {
        return benchManager.isAnyBenchFree();
    }

    public void playerReachedOnTable(int tableNumber, GameObject customer)
    {
        tableManager.playerReachedOnTable(tableNumber, customer);
    }
    public void playerReachedOnBench(GameObject customer)
    {
        benchManager.playerReachedOnBench(customer);
    }

    public void loadCustomerForSendCar(Car car)
    {
        customerManager.loadCustomerForSendCar(car);
    }

    public void prepareOrder()
    {
        orderList = itemManager.prepareOrder();
    }

    IEnumerator customersSend()
    {
        bool isThisFirstCustomer = true;
        int randomWait = 0;
        // Each pass sends out one order, so starting from a zero count, totalCustomers orders go
        // out. The count rises even when neither a car nor a customer takes the order.
        while(customersCount < totalCustomers)//we give total customers to arrive
        {
            if(isThisFirstCustomer)
            {
                // Random.Range with ints excludes the upper bound: the first wait is 2 to 4
                // seconds, later ones 5 to 14.
                randomWait = UnityEngine.Random.Range(2, 5);
                isThisFirstCustomer = false;
            }
            else
            {
                randomWait = UnityEngine.Random.Range(5, 15);
            }
            prepareOrder();

            yield return new WaitForSeconds(randomWait);
            // A free car takes the order first; otherwise a walking customer does.
            if (carManager.isCarAvailab())
            {
                carManager.sendCar(orderList);
            }
            else
            {
                customerManager.sendAvailabeCustomer(orderList);
            }
            customersCount++;

            uiManager.updateCustomerCounter(customersCount);
        }
    }

    /// <summary>
    /// The reward is truncated to int, so 12.9 becomes 12 coins. A served customer is also counted
    /// as one who left.
    /// </summary>
    public void giveRewardToCustomer(float reward)
    {
        uiManager.addCoins((int)reward);
        serveCustomers++;
        customerTimeOutAndLeave();
    }

    public void customerTimeOutAndLeave()
    {
        customerLeave++;
        // The two-second delay runs before the all-left check, so the level ends two seconds after
        // the last customer goes.
        StartCoroutine(commonThingsOnGameComplete(2));
    }

    public void callRateDialogue()
    {
        SoundManager._instance.popUpSound(1f);
        // Shown only until Like or Don't Like sets this key to 1; Not Now leaves it at 0. Once the
        // pop-in finishes, timeScale 0 pauses the game until commonThingsOnRateDialogue restores
        // it.
        if(PlayerPrefs.GetInt("callRateDialogue",0) == 0)
        { 
            rateDialogue.transform.parent.gameObject.SetActive(true);
            rateDialogue.SetActive(true);
            LeanTween.scale(rateDialogue, Vector3.one, 0.3f).setOnComplete(() =>
         {
             Time.timeScale = 0;
         });
        }
    }

    public void clickOnLikeButton()
    {
        PlayerPrefs.SetInt("callRateDialogue", 1);
        commonThingsOnRateDialogue("Like Button Pressed from Rate Dialogue");
        ConsoliGSSUtills.openRateApp();
    }
    public void clickOnDontLikeButton()
    {
        PlayerPrefs.SetInt("callRateDialogue", 1);
        commonThingsOnRateDialogue("Don't Like Button Pressed from Rate Dialogue");
        ConsoliGSSUtills.sendFeedbackEmail();
    }
    public void clickOnNotNow()
    {
        commonThingsOnRateDialogue("Not Now Button Pressed from Rate Dialogue");
    }
    public void commonThingsOnRateDialogue(string text)
    {
        // timeScale goes back to 1 before the shrink tween, undoing the pause set when the
        // dialogue opened.
        Time.timeScale = 1;
        ConsoliGSSUtills.logScreen(text);
        SoundManager._instance.buttonSound(1f);
        LeanTween.scale(rateDialogue, new Vector3(0.5f, 0.5f, 0.5f), 0.3f).setOnComplete(() =>
        {
            rateDialogue.SetActive(false);
        });
    }

    IEnumerator commonThingsOnGameComplete(int time)
    {
        yield return new WaitForSeconds(time);
        if (customerLeave >= totalCustomers)
        {
            uiManager.gameManager.disableTouch();
            commonThingsOnGameComplete();
        }
    }

    public void commonThingsOnGameComplete()
    {
        // isLevelCleared makes this run once, since both levelTimeUp and the last departure can
        // reach it.
        if (isLevelCleared == false)
        {
            isLevelCleared = true;
            int starsOfLevel = 0;
            uiManager.stopTimeOfLevel();
            // With total 10 and target 6: 5 served gives 0 stars and a failed level, 6 gives 1
            // star, 8 gives 2 and 10 gives 3. When target equals total, meeting it skips the
            // 1-star case and gives 3.
            if (serveCustomers < targetCustomers)
            {
                starsOfLevel = 0;
            }
            else if (serveCustomers == targetCustomers && serveCustomers != totalCustomers)
            {
                starsOfLevel = 1;
            }
            else if (serveCustomers >= targetCustomers && serveCustomers != totalCustomers)
            {
                starsOfLevel = 2;
            }
            else if (serveCustomers >= targetCustomers && serveCustomers == totalCustomers)
            {
                starsOfLevel = 3;
            }
            if (serveCustomers >= targetCustomers)
            {
                gameComplete.levelCompleted(starsOfLevel);
            }
            else
            {
                gameComplete.levelFailed();
            }
        }
    }

    public void levelTimeUp()
    {
        uiManager.gameManager.disableTouch();
        commonThingsOnGameComplete();
    }

    IEnumerator playAnimationOfAdButton()
    {
        // The same random 10 to 19 seconds is used for both the hidden and the shown phase. Each
        // cycle starts a fresh coroutine with a new random time.
        int randTime = UnityEngine.Random.Range(10, 20);
        yield return new WaitForSeconds(randTime);
        adButton.transform.GetChild(0).gameObject.SetActive(false);
        adButton.Stop();
        yield return new WaitForSeconds(randTime);
        adButton.Play();
        adButton.transform.GetChild(0).gameObject.SetActive(true);
        StartCoroutine(playAnimationOfAdButton());
    }

    public void clickOnAdButton()
    {
        SoundManager._instance.buttonSound(1f);
        ConsoliGSSUtills.logScreen("Ad Button Clicked of Gameplay");
        ConsoliGSSUtills.showAd(5);
    }

    void Update()
    {
    }

    public void resetCamera()
    {
        machineManager.resetCamera();
    }

    IEnumerator OffTutorial()
    {
        yield return new WaitForSeconds(6);
        Tutorial.instance.offTutorial();
    }
}
