/*
 * Drives the purchases inside scene 1: unlocking locked machines with coins, levels that unlock a
 * machine by themselves, and the refresh and candy power-ups. It also covers the rate dialogue and
 * the reward video at the end of a level. Tests set saved progress and coins with Returning and
 * PlayerPrefs before PlayLevel, then read the saved coin balance through Coins. WalkerWaiting
 * supplies a level-2 walker whose patience is running for the power-up tests. EndLevelOne forces
 * the end of level 1 for the end-dialogue tests.
 */
using FarmCashier;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Scene 1: unlocking machines, power-ups, the rate dialogue and the video.</summary>
public class ShopInLevelTests : Game
{
    [Fact]
    public void ALevelMakesAMachineAvailableAndOkWithEnoughCoinsUnlocksIt()
    {
        Returning(3, 1000);
        // Marks machine 1 as available to unlock, on top of what level 3 makes available.
        PlayerPrefs.SetInt("Lock1ItemAvailabletoUnlock", 1);
        PlayLevel(3);
        // A locked machine takes no touches until it is unlocked.
        Assert.False(Find<Image>("Machine0").raycastTarget);
        Do("tap Lock1", "wait 1", "tap UnlockNotNowButton", "wait 1", "tap Lock0", "wait 1");
        // Lock 0's dialogue shows the second unlock item and costs 100. The balance shown matches
        // the saved 1000.
        Assert.NotNull(Find("UnlockItem2"));
        Assert.Null(Find("UnlockItem3"));
        Assert.Contains("100", Text("UnlockPrice"));
        Assert.Equal("1000", Text("UnlockCoins"));
        Do("tap UnlockOkButton", "wait 1");
        // Paying takes 100 coins, removes the lock and dialogue, makes the machine tappable and
        // unlocks its first item.
        Assert.Equal(900, Coins);
        Assert.Null(Find("Lock0"));
        Assert.Null(Find("UnlockDialogue"));
        Assert.True(Find<Image>("Machine0").raycastTarget);
        Assert.False(Level.machineManager.machine[0].items[0].isLocked);
        Do("tap Machine0");
        Assert.NotNull(Find("OrderBar0"));
    }

    [Fact]
    public void ALevelUnlocksAMachineByItself()
    {
        Returning(2);
        PlayLevel(2);
        Assert.True(Find<Image>("Machine5").raycastTarget);
        Assert.Null(Find("Lock5"));
        // Level 2 unlocks machine 5 by itself and saves that it did.
        Assert.Equal(1, PlayerPrefs.GetInt("Lock5ItemUnlocked"));
        Do("tap Machine6", "tap Machine5");
        // Opening machine 5 closes the bar machine 6 had open.
        Assert.Null(Find("OrderBar6"));
        Assert.NotNull(Find("OrderBar5"));
    }

    [Fact]
    public void ShortOfCoinsOkOpensTheShopAndNotNowCloses()
    {
        Returning(3, 50);
        PlayLevel(3);
        Do("tap Lock0", "wait 1", "tap UnlockOkButton", "wait 1");
        Assert.NotNull(Find("ShopDialogue"));
        // When coins are short, the OK button opens the shop instead of paying, and the lock
        // stays.
        Assert.Equal(50, Coins);
        Assert.NotNull(Find("Lock0"));
        Do("tap ShopClose", "wait 1", "tap Lock0", "wait 1", "tap UnlockNotNowButton", "wait 1");
        Assert.Null(Find("UnlockPanel"));
        Assert.Null(Find("ShopDialogue"));
        // Not now closes the panel and lets time run again.
        Assert.Equal(1f, Time.timeScale);
    }

    /// <summary>Level 2: the first customer comes by car, the second, walker 0, on foot.</summary>
    Customer WalkerWaiting(int coins)
    {
        Returning(2, coins);
        PlayLevel(2);
        Customer walker = Level.customerManager.customer[0];
        // The walker is the second customer, so this waits up to 40 s for it to be seated with its
        // patience timer started.
        WaitFor(() => walker.isCustomerWaiting && walker.isTimeStarted, 40);
        return walker;
    }

    [Fact]
    public void RefreshAsksFirstThenRestartsPatienceForItsPrice()
    {
        Customer walker = WalkerWaiting(100);
        Do("wait 4");
        Image bar = walker.chair.patienceBar.GetComponent<Image>();
        float before = bar.fillAmount;
        Do("tap RefreshButton", "wait 1");
        // The first refresh stops time and asks first, charging nothing yet.
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(100, Coins);
        Do("tap PowerUpOkButton", "wait 0.1");
        // OK charges 30 coins and refills the bar completely.
        Assert.Equal(70, Coins);
        Assert.True(bar.fillAmount > before);
        Assert.Equal(1f, bar.fillAmount);

        Do("wait 3", "tap RefreshButton", "wait 0.1");
        // Once the question has been answered, a later refresh charges at once with no dialogue.
        Assert.Equal(40, Coins);
        Assert.Null(Find("PowerUpDialogue"));
    }

    [Fact]
    public void ARefreshQuestionSeenInAnEarlierLevelIsNotAskedAgain()
    {
        // The saved flag from an earlier level skips the question, so the first refresh charges at
        // once and time keeps running.
        PlayerPrefs.SetInt(GameConstants.isRobotDialogueShown, 1);
        WalkerWaiting(100);
        Do("tap RefreshButton", "wait 1");
        Assert.Equal(70, Coins);
        Assert.Null(Find("PowerUpDialogue"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void CandyAsksFirstThenStopsPatienceForItsPrice()
    {
        Customer walker = WalkerWaiting(100);
        Do("tap CandyButton", "wait 1", "tap PowerUpOkButton", "wait 1");
        // Candy costs 20 coins and freezes the bar. Its image is one of the power-up's candy
        // sprites.
        Assert.Equal(80, Coins);
        Image bar = walker.chair.patienceBar.GetComponent<Image>();
        float stopped = bar.fillAmount;
        Do("wait 5");
        Assert.Equal(stopped, bar.fillAmount);
        Assert.Contains(Find<Image>("Candy").sprite, Find<PowerUp>("PowerUp").candyImages);
    }

    [Fact]
    public void CandyAfterARefreshRefusedShowsItsQuestion()
    {
        WalkerWaiting(100);
        Do("tap RefreshButton", "wait 1", "tap PowerUpNoButton", "wait 1", "tap CandyButton", "wait 1");
        // Refusing the refresh question does not skip the candy question, which is asked on its
        // own.
        Assert.StartsWith("You can stop the time", Text("PowerUpPrice"));
        Do("tap PowerUpOkButton", "wait 1");
        Assert.Equal(80, Coins);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void APowerUpPaidFromThisLevelsEarningsComesOffTheSavedCoins()
    {
        Returning(1, 100);
        PlayLevel(1, 2);
        WaitFor(() => Level.tableManager.chairsListForOrderItems.Count == 1, 30);
        Do("tap Machine6", "tap HotDog", "wait 5.5", "tap Stool6/HotDog(Clone)", "wait 6");
        // The 20 coins earned by serving are already in the saved balance: 100 + 20 = 120.
        Assert.Equal(120, Coins);
        Customer walker = Level.customerManager.customer[0];
        WaitFor(() => walker.isCustomerWaiting && walker.isTimeStarted, 40);
        Do("tap CandyButton", "wait 1", "tap PowerUpOkButton", "wait 1");
        Assert.Equal(100, Coins);
        // The candy's 20 coins come out of this level's earnings, taking the display to 0, and out
        // of the saved balance, taking it from 120 back to 100.
        Assert.Equal("0", Text("CoinsEarned"));
    }

    [Fact]
    public void APowerUpShortOfCoinsOffersTheShop()
    {
        Customer walker = WalkerWaiting(10);
        Do("tap RefreshButton", "wait 1");
        // With 10 coins neither power-up is affordable, and each dialogue offers the shop instead.
        Assert.StartsWith("You don't have enough coins", Text("PowerUpPrice"));
        Do("tap PowerUpOkButton", "wait 1");
        Assert.NotNull(Find("ShopDialogue"));
        Assert.Equal(10, Coins);
        Do("tap ShopClose", "wait 1");
        Assert.Null(Find("ShopDialogue"));
        Assert.Equal(1f, Time.timeScale);

        Do("tap CandyButton", "wait 1");
        Assert.StartsWith("You don't have enough coins", Text("PowerUpPrice"));
        Do("tap PowerUpOkButton", "wait 1");
        Assert.NotNull(Find("ShopDialogue"));
        Assert.Equal(10, Coins);
    }

    void EndLevelOne()
    {
        PlayLevel(1);
        // Setting the leave count to the total and calling the time-out handler ends level 1 as
        // completed with one customer served.
        Level.customerLeave = Level.totalCustomers;
        Level.serveCustomers = 1;
        Level.customerTimeOutAndLeave();
        Do("wait 4");
    }

    [Fact]
    public void EveryFifthLevelEndAsksForARating()
    {
        // A saved counter of 5 makes this level end ask for a rating.
        PlayerPrefs.SetInt(GameConstants.dialogueCounter, 5);
        EndLevelOne();
        Assert.NotNull(Find("RateDialogue"));
        Do("tap LikeButton", "wait 0.5");
        Assert.Null(Find("RateDialogue"));
        Assert.Equal(1, PlayerPrefs.GetInt("callRateDialogue"));
        Assert.Contains("[ads] rate page opened", printed.ToString());
        // Like opens the rate page, saves that the rating was asked, and resets the counter to 1.
        Assert.Equal(1, PlayerPrefs.GetInt(GameConstants.dialogueCounter));
    }

    [Fact]
    public void OtherLevelEndsDoNotAskAndNotNowAndDontLikeClose()
    {
        PlayerPrefs.SetInt(GameConstants.dialogueCounter, 4);
        EndLevelOne();
        Assert.Null(Find("RateDialogue"));
        // Below 5, the level end only raises the counter, here from 4 to 5.
        Assert.Equal(5, PlayerPrefs.GetInt(GameConstants.dialogueCounter));
        // The rate dialogue is opened directly to test its other two buttons.
        Level.callRateDialogue();
        Do("wait 0.5", "tap NotNowButton", "wait 0.5");
        Assert.Null(Find("RateDialogue"));
        Level.callRateDialogue();
        Do("wait 0.5", "tap DontLikeButton", "wait 0.5");
        Assert.Null(Find("RateDialogue"));
        Assert.Contains("[ads] feedback mail opened", printed.ToString());
    }

    [Fact]
    public void WatchingTheVideoAfterALevelAddsTwentyCoins()
    {
        EndLevelOne();
        int coins = Coins;
        Do("tap WatchVideoButton");
        Assert.Equal(coins + 20, Coins);
        // The reward is added to the saved coins and shown in the complete dialogue.
        Assert.Equal((coins + 20).ToString(), Text("CompleteCoinsText"));
    }
}
