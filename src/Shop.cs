/*
 * Sells in-app items and free coins and keeps the coin balance in PlayerPrefs and on screen.
 * Buttons pass this object to GSSInAppPurchases.PurchaseItem as the IGSSInAppPurchases callback,
 * and PurchaseSuccessful grants the reward by matching the sku. Start subscribes to ConsoliAds'
 * rewarded-video completion event and OnDestroy unsubscribes; the reward is paid only when the
 * shared GameConstants.checkForWatchVideo marker says the video was requested here. Bought coins
 * are saved first and then shown with a short counting animation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Shop : MonoBehaviour,IGSSInAppPurchases
{
    [Header("GameObject")]
    public GameManager gameManager;
    public GameObject unlockEverythingButton;
    public GameObject removeAdsButton;
    [Header("UI Stuff")]
    public Text coinsText;

    /// <summary>
    /// Failures and cancels change no state; the buttons stay as they were, so the player can try
    /// again.
    /// </summary>
    public void PurchaseFailed(string sku)
    {
        
    }

    void Start()
    {
        // This subscription is paired with the unsubscribe in OnDestroy, so a destroyed shop is
        // never called back by the event.
        ConsoliAds.onRewardedVideoAdCompletedEvent += rewardOnRewardedVideo;
        int totalCoins = PlayerPrefs.GetInt(GameConstants.totalCoins, 0);
        coinsText.text = totalCoins.ToString();
        
        // An owned one-time purchase shows as a gray button with its Button component off, so it
        // can't be bought twice; PurchaseSuccessful applies the same state right after a purchase.
        if (PlayerPrefs.GetInt(GameConstants.isunlockAll, 0) == 0)
        {
            unlockEverythingButton.GetComponent<Image>().color = Color.white;
            
        }
        else
        {
            unlockEverythingButton.GetComponent<Image>().color = Color.gray;
            unlockEverythingButton.GetComponent<Button>().enabled = false; 
        }
        if (PlayerPrefs.GetInt(GameConstants.isRemoveAds, 0) == 0)
        {
            removeAdsButton.GetComponent<Image>().color = Color.white;
           
        }
        else
        {
            
            removeAdsButton.GetComponent<Image>().color = Color.gray;
            removeAdsButton.GetComponent<Button>().enabled = false;
        }
    }

    private void OnDestroy()
    {
        ConsoliAds.onRewardedVideoAdCompletedEvent -= rewardOnRewardedVideo;
    }

    public void clickonUnlockAllButton()
    {
        SoundManager._instance.buttonSound(1);
        ConsoliGSSUtills.logScreen("Unlock Everything button Clicked");
        GSSInAppPurchases.PurchaseItem(GameConstants.unlockEverything,this);
    }
    public void clickonBuySmallPackButton()
    {
        SoundManager._instance.buttonSound(1);
        ConsoliGSSUtills.logScreen("Buy Small pack of Coins button Clicked");
        GSSInAppPurchases.PurchaseItem(GameConstants.coinPackOf300, this);
    }
    public void clickonBuyMediumPackButton()
    {
        SoundManager._instance.buttonSound(1);
        ConsoliGSSUtills.logScreen("Buy Small Medium pack of Coins button Clicked");
        GSSInAppPurchases.PurchaseItem(GameConstants.coinPackOf1000, this);
    }
    public void clickonBuyLargePackButton()
    {
        SoundManager._instance.buttonSound(1);
        ConsoliGSSUtills.logScreen("Buy Small Large pack of Coins button Clicked");
        GSSInAppPurchases.PurchaseItem(GameConstants.coinPackOf1500, this);
    }
    public void clickOnRemoveAdsButton()
    {
        SoundManager._instance.buttonSound(1);
        ConsoliGSSUtills.logScreen("Remove Ads button Clicked");
        GSSInAppPurchases.PurchaseItem(GameConstants.removeAds, this);
    }
    public void clickOnGetFreeCoins()
    {
        // Marks the coming video as a shop request; rewardOnRewardedVideo checks this marker, and
        // it is not cleared after the reward.
        GameConstants.checkForWatchVideo = "ShopCheck";
        
        SoundManager._instance.buttonSound(1);
        ConsoliGSSUtills.logScreen("Watch Video button Clicked");
        Debug.Log("Reward Given after watch Video");
        ConsoliGSSUtills.showRewardedVideo();
    }
    public void rewardOnRewardedVideo()
    {
        Debug.Log("rewardOnRewardedVideo reward Given ");
        // Other handlers may listen to the same completion event, so the marker keeps this one
        // from paying for videos started elsewhere.
        if (GameConstants.checkForWatchVideo == "ShopCheck")
        {
        int totalcoins = PlayerPrefs.GetInt(GameConstants.totalCoins, 0);
        totalcoins += 20;
        PlayerPrefs.SetInt(GameConstants.totalCoins, totalcoins);
        coinsText.text = totalcoins.ToString();
            SoundManager._instance.coinsAddSound(1);
            ConsoliGSSUtills.logScreen("Coins updated in leaderboard");
            Debug.Log("Reward Given " + totalcoins);
        }
    }

    /// <summary>
    /// Saves the new total before the animation, so the stored balance is right even if the
    /// count-up is cut short. Example: with 200 saved, buying 300 saves 500 at once.
    /// </summary>
    public void addCoins(int coins)
    {
        int totalcoins = PlayerPrefs.GetInt(GameConstants.totalCoins, 0);
        totalcoins += coins;
        PlayerPrefs.SetInt(GameConstants.totalCoins, totalcoins);       
        ConsoliGSSUtills.logScreen("Coins updated in leaderboard");
        StartCoroutine(countCoins(totalcoins));
    }

    public void showCoins()
    {
        int totalcoins = PlayerPrefs.GetInt(GameConstants.totalCoins, 0);
        coinsText.text = totalcoins.ToString();
    }

    /// <summary>
    /// For about 2 s it shows a random number from 0 up to one less than the total every 0.1 s,
    /// with a coin sound, then shows the real total. With a total of 500 the text flickers through
    /// values below 500 and ends on 500.
    /// </summary>
    IEnumerator countCoins(int coins)
    {
        float time = 2.0f;
        while (true)
        {
           
            int randomCoins = UnityEngine.Random.Range(0, coins);
            coinsText.text = randomCoins.ToString();
            SoundManager._instance.coinsAddSound(1);
            time -= 0.1f;
            yield return new WaitForSeconds(0.1f);
            if (time <= 0)
            {
                break;
            }
        }
        coinsText.text = coins.ToString();
    }

    public void PurchaseSuccessful(string sku)
    {        
        if (sku.Equals(GameConstants.unlockEverything))
        {
            PlayerPrefs.SetInt(GameConstants.isunlockAll, 1);
            // gameManager can be unassigned when the shop is used outside gameplay, so the in-game
            // unlock runs only when it is there; the saved flag covers the rest.
            if (gameManager != null)
            {
                gameManager.unlockAllITems();
            }
            ConsoliGSSUtills.logScreen("Everything Unlocked");
            unlockEverythingButton.GetComponent<Image>().color = Color.gray;
            unlockEverythingButton.GetComponent<Button>().enabled = false;
        }
        else if (sku.Equals(GameConstants.coinPackOf300))
        {
            addCoins(300);
        }
        else if (sku.Equals(GameConstants.coinPackOf1000))
        {
            addCoins(1000);
        }
        else if (sku.Equals(GameConstants.coinPackOf1500))
        {
            addCoins(1500);
        }
        else if (sku.Equals(GameConstants.removeAds))
        {
            PlayerPrefs.SetInt(GameConstants.isRemoveAds, 1);
            removeAdsButton.GetComponent<Image>().color = Color.gray;
            removeAdsButton.GetComponent<Button>().enabled = false;
            ConsoliGSSUtills.logScreen("Ads Removed");
            ConsoliGSSUtills.removeAds();
        }
    }
    public void PurchaseCanceled(string sku)
    {
        
    }
}
