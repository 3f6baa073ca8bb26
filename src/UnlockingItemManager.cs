/*
 * Manages lockable items: a pay-to-unlock dialog, the coins it spends, and item unlock state saved
 * in PlayerPrefs. A caller sets selectedItemName, then popInDialogueOfUnlockItem fills the dialog,
 * records whether the price is affordable in okStatus and pauses the game. clickOnOkButton and
 * clickOnNotNowButton act on okStatus and call popOutDialogue, which resumes time. Item state is
 * stored under keys built from each GameObject's name, so names in objectsToUnlock must be unique.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnlockingItemManager : MonoBehaviour
{
    public GameManager gameManager;
    [Header("GameObjects")]
    public GameObject[] objectsToUnlock;
    public GameObject unlockItemDialogue;
    public GameObject selectedItemName;
    public GameObject shopDialogue;
    [Header("UI Stuff")]
    public Text priceText;
    public Text totalPriceText;
    [Header("Other Variables")]
    public Image[] itemsImages;
    /// <summary>
    /// 1 means the item can be bought or the dialog should fully close; 2 means coins are short and
    /// OK opens the shop.
    /// </summary>
    public int okStatus;
    /// <summary>
    /// Coin balance as read when the dialog opened; the OK button deducts from this copy, not from
    /// a fresh read.
    /// </summary>
    public int totalCoins;
    public int itemPrice;
    public void popInDialogueOfUnlockItem(int priceOfItem)
    {
        SoundManager._instance.popDownSound(1);
        // Example: with 300 coins and a price of 500, the price check below fails, so okStatus
        // becomes 2 and the message offers coins.
        totalCoins = PlayerPrefs.GetInt(GameConstants.totalCoins);
        Debug.Log(totalCoins+ " are total Coins from unlock item");
        itemPrice = priceOfItem;
        // itemsImages must have at least as many slots as the selected item has images.
        for (int i = 0; i < selectedItemName.GetComponent<UnlokingItem>().itemImages.Length; i++)
        {
            itemsImages[i].sprite = selectedItemName.GetComponent<UnlokingItem>().itemImages[i];
            itemsImages[i].gameObject.SetActive(true);            
        }
        // Slots past this item's images are hidden, as they still hold the last item's sprites.
        for (int i = selectedItemName.GetComponent<UnlokingItem>().itemImages.Length; i < itemsImages.Length; i++)
            itemsImages[i].gameObject.SetActive(false);
        totalPriceText.text = totalCoins.ToString();
        if (itemPrice <= totalCoins)
        {
            priceText.text = "You can unlock this machine by <color=blue>" + itemPrice + "</color> coins. Do you want to unlock it?";
            okStatus = 1;
        }
        else
        {
            priceText.text = "You can unlock this machine by <color=blue>" + itemPrice + "</color> coins. You don't have enough coins, do you want to get coins?";
            okStatus = 2;
        }
        
        unlockItemDialogue.transform.parent.gameObject.SetActive(true);
        unlockItemDialogue.SetActive(true);
        // Time stops only after the scale-in finishes, so the opening animation plays fully;
        // popOutDialogue sets it back to 1 before its own tween.
        LeanTween.scale(unlockItemDialogue, new Vector3(1, 1, 1), 0.5f).setOnComplete(() => {
            unlockItemDialogue.SetActive(true);
            Time.timeScale = 0;
        });
        
    }
    public void clickOnOkButton()
    {
        
        if (okStatus == 1)
        {
            gameManager.enableTouch();


            for (int i = 0; i < objectsToUnlock.Length; i++)
            {
                // The match is by GameObject name, so the first object in the array with the
                // selected name is unlocked and charged for.
                if (objectsToUnlock[i].name == selectedItemName.name)                   
                {
                    objectsToUnlock[i].GetComponent<UnlokingItem>().unlockItem();
                    int coinsLeft = totalCoins - itemPrice;
                    PlayerPrefs.SetInt(GameConstants.totalCoins, coinsLeft);
                    totalPriceText.text = coinsLeft.ToString();
                    break;
                }
               
                
            }
        }
        else if (okStatus == 2)
        {
            showShop();
        }
       
        // With okStatus 2 the dialog's parent stays active while the shop opens, because
        // popOutDialogue hides the parent only for status 1.
        popOutDialogue();
    }
    public void showShop()
    {
        shopDialogue.GetComponent<Shop>().showCoins();
        shopDialogue.transform.parent.gameObject.SetActive(true);
        shopDialogue.SetActive(true);
        LeanTween.scale(shopDialogue, new Vector3(1, 1, 1), 0.3f);
    }
    public void clickOnNotNowButton()
    {
        gameManager.enableTouch();
        // Setting status 1 makes popOutDialogue hide the parent container as well as the dialog.
        okStatus = 1;       
            popOutDialogue();        
       

    }
    void popOutDialogue()
    {
        Time.timeScale = 1;
        SoundManager._instance.buttonSound(1);
        SoundManager._instance.popUpSound(1);
        LeanTween.scale(unlockItemDialogue,new Vector3(0.3f, 0.3f,0.3f),0.3f).setOnComplete(()=> 
        {
            unlockItemDialogue.SetActive(false);
            if (okStatus == 1)
            {
                unlockItemDialogue.transform.parent.gameObject.SetActive(false);
            }
                      
        });
    }
    /// <summary>
    /// Restores saved state at load: bought items are marked unlocked, and items only marked
    /// available are switched on so they can be bought.
    /// </summary>
    public void unlockItemsWhichAreUnlocked()
    {

        for (int i = 0; i < objectsToUnlock.Length; i++)
        {
            if (PlayerPrefs.GetInt(objectsToUnlock[i].name + "ItemUnlocked",0)==1)
            {
                objectsToUnlock[i].GetComponent<UnlokingItem>().itemHasBeenUnlocked();
            }
            else if (PlayerPrefs.GetInt(objectsToUnlock[i].name + "ItemAvailabletoUnlock", 0) == 1)
            {
                objectsToUnlock[i].SetActive(true);
            }
        }
       
    }
    public void unlockAllThings()
    {
        for (int i = 0; i < objectsToUnlock.Length; i++)
        {
            objectsToUnlock[i].GetComponent<UnlokingItem>().itemHasBeenUnlocked();           
        }       
    }
    /// <summary>
    /// Takes indexes into objectsToUnlock. Items flagged isUnlockAutometically are unlocked
    /// outright; others that aren't unlocked yet are saved as available, have every Machines item
    /// set to not locked, and are switched on. Example: for {2, 5}, if item 5 is already unlocked
    /// it is skipped.
    /// </summary>
    public void thingAvailableOfLevel(int[] indexesOfThings)
    {
        for (int i = 0; i < indexesOfThings.Length; i++)
        {
            if (objectsToUnlock[indexesOfThings[i]].GetComponent<UnlokingItem>().isUnlockAutometically)
            {
                objectsToUnlock[indexesOfThings[i]].GetComponent<UnlokingItem>().unlockItem();
            }
            else if(PlayerPrefs.GetInt(objectsToUnlock[indexesOfThings[i]].name + "ItemUnlocked", 0) == 0)
            {
                PlayerPrefs.SetInt(objectsToUnlock[indexesOfThings[i]].name + "ItemAvailabletoUnlock", 1);

                for (int j = 0; j < objectsToUnlock[indexesOfThings[i]].GetComponent<UnlokingItem>().scriptToExcute.GetComponent<Machines>().items.Length; j++)
                {
                    objectsToUnlock[indexesOfThings[i]].GetComponent<UnlokingItem>().scriptToExcute.GetComponent<Machines>().items[j].isLocked = false;
                }
                objectsToUnlock[indexesOfThings[i]].SetActive(true);
            }           
        }
    }

    public void clickOnCrossButtonOfShop()
    {
        gameManager.enableTouch();
        SoundManager._instance.buttonSound(1);
        SoundManager._instance.popUpSound(1);
        // The shop and its parent are hidden after the shrink ends, so the animation can be seen;
        // touch is turned back on at once.
        LeanTween.scale(shopDialogue, new Vector3(0.3f, 0.3f, 0.3f), 0.3f).setOnComplete(() => {
            shopDialogue.SetActive(false);
            shopDialogue.transform.parent.gameObject.SetActive(false);
        });
    }

    private void Update()
    {
    }
}
