/*
 * Drives scene 1 through the Game base class: choosing and playing a level, customers arriving,
 * seating and ordering, cooking at machines, serving, paying, and the end-of-level dialogues.
 * Tests step simulated time and input with Do, poll conditions with WaitFor under a time limit,
 * and read the live GameManager through Level. Most tests start from UntilOrdered, which waits
 * until the level's one customer has ordered. CookHotDog then puts a cooked dish on stool 6, so
 * the serving tests only have to tap or drag it.
 */
using System;
using BitBenderGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Scene 1: from choosing a level to its end.</summary>
public class LevelTests : Game
{
    /// <summary>
    /// The first chair of the first table, where level 1's customer sits and orders.
    /// </summary>
    Chair FirstChair { get { return Level.tableManager.table[0].chair[0]; } }

    /// <summary>Plays level 1 until its one customer has ordered.</summary>
    void UntilOrdered()
    {
        PlayLevel(1);
        // Waits up to 30 s for one chair to enter the list of chairs with order items, meaning the
        // customer has ordered.
        WaitFor(() => Level.tableManager.chairsListForOrderItems.Count == 1, 30);
    }

    /// <summary>Machine 6 cooks a hot dog onto its stool.</summary>
    void CookHotDog()
    {
        // Five and a half seconds after the tap the dish has left the machine and lies on stool 6.
        Do("tap Machine6", "tap HotDog", "wait 5.5");
        Assert.NotNull(Find("Stool6/HotDog(Clone)"));
    }

    [Fact]
    public void TargetScreenWaitsForPlay()
    {
        ChooseLevel(1);
        Do("wait 1");
        Assert.Equal("1", Text("TargetLevel"));
        Assert.Equal("1", Text("TargetCustomers"));
        Assert.Equal("1", Text("TargetServe"));
        Assert.Equal("160", Text("TargetTime"));
        // The target screen stops time, so the ten seconds waited next spawn no customer.
        Assert.Equal(0f, Time.timeScale);
        Do("wait 10");
        Assert.Equal(0, Level.customersCount);

        Do("tap PlayButton", "wait 1.5");
        Assert.Null(Find("TargetDialogue"));
        // After 1.5 s of play the counter has dropped from the 160 shown on the target screen.
        Assert.Equal("159", Text("TimeLeft"));
        Assert.True(Find<MobileTouchCamera>("TouchCamera").enabled);
        Assert.StartsWith("Drag to", Text("CharacterText"));
        WaitFor(() => Level.customersCount == 1, 5);
    }

    [Fact]
    public void FirstCustomerComesByCarSitsOrdersAndLeavesWhenPatienceRunsOut()
    {
        UntilOrdered();
        Customer customer = FirstChair.customerOnChair.GetComponent<Customer>();
        Assert.True(customer.isCarCustomer);
        Assert.True(Level.carManager.car[0].isCarInUse);
        Assert.Same(Level.itemManager.items[0].nameOfItem, Find<Item>("Table0Chair0/Order0").nameOfItem);
        Assert.Null(Find("Table0Chair0/Order1"));
        float bar = Find<Image>("Table0Chair0/PatienceBar").fillAmount;
        Do("wait 3");
        // Patience drains over time, so the bar must be lower three seconds later.
        Assert.True(Find<Image>("Table0Chair0/PatienceBar").fillAmount < bar);

        // At 55 s after ordering the customer has not yet run out. The next wait shows that it
        // happens within a further 8 s.
        Do("wait 52");
        Assert.False(customer.isTimeOut);
        WaitFor(() => customer.isTimeOut, 8);
        Assert.Equal(1, Level.customerLeave);
        // The chair is freed as soon as the customer times out, before the customer object is
        // deactivated.
        Assert.True(FirstChair.isFree);
        WaitFor(() => !customer.gameObject.activeSelf, 9);
    }

    [Fact]
    public void CustomersTakeATableThenABenchElseWalkThroughAndMoveFromBenchToAFreedChair()
    {
        Returning(40);
        PlayLevel(40);
        Customer[] walker = Level.customerManager.customer;
        // Level 40 brings more customers than chairs, so this waits up to 140 s for two of them to
        // sit on benches. The loop below then checks every chair is taken.
        WaitFor(() => Array.FindAll(walker, customer => customer.isSeatedOnBench).Length == 2, 140);
        foreach (Table table in Level.tableManager.table)
        {
            Assert.True(Array.TrueForAll(table.chair, chair => !chair.isFree));
        }
        Customer waiting = Array.Find(walker, customer => customer.isSeatedOnBench);
        Bench left = waiting.bench;

        // With chairs and benches full, a customer goes home without counting as one who left
        // unserved.
        WaitFor(() => Array.Exists(walker, customer => customer.isCustomerGoingHome), 40);
        Assert.Equal(0, Level.customerLeave);

        // The bench customer moves to a chair once one frees up. Their bench becomes free and the
        // new chair points back to them.
        WaitFor(() => waiting.isSeatedOnTable, 160);
        Assert.True(left.isFree);
        Assert.Same(waiting, waiting.chair.customerOnChair.GetComponent<Customer>());
    }

    [Fact]
    public void AWalkerBackFromABenchWalksTheRingFromItsEntrance()
    {
        UntilOrdered();
        Level.totalCustomers = 3;
        Customer walker = Level.customerManager.customer[0];
        walker.time = 3;
        // Marking every table as taken forces the walker sent next onto a bench.
        foreach (Table table in Level.tableManager.table) table.isFree = false;
        Level.customerManager.sendAvailabeCustomer(Level.orderList);
        WaitFor(() => walker.isSeatedOnBench, 30);
        // From the bench the walker leaves, and its object is deactivated.
        WaitFor(() => !walker.gameObject.activeSelf, 20);

        Level.tableManager.table[1].isFree = true;
        // Freeing table 1 and sending customers again brings the same walker back. The loop
        // samples its path every 0.5 s for up to 20 s.
        Level.customerManager.sendAvailabeCustomer(Level.orderList);
        bool passedNode3 = false;
        for (float t = 0; t < 20 && !walker.isSeatedOnTable; t += 0.5f)
        {
            Do("wait 0.5");
            passedNode3 |= walker.sourceIndex == 3;
        }
        Assert.True(walker.isSeatedOnTable);
        Assert.True(passedNode3);
    }

    [Fact]
    public void TappingAMachineOpensItsBarAndARawItemCooksOntoTheStool()
    {
        PlayLevel(1);
        // Host.Run returns the message for a tap that is refused. Machine 5 is locked in level 1.
        Assert.Equal("Machine5 does not take taps\n", Host.Run("tap Machine5"));
        Do("tap Machine6");
        Assert.NotNull(Find("OrderBar6"));
        // Opening a machine's bar centres the camera on that machine.
        Assert.Equal(Find("Machine6").transform.position.x, Level.camera.transform.position.x);
        Do("tap HotDog", "wait 1");
        Assert.NotNull(Find("Machine6/HotDog(Clone)"));
        // A cooking indicator shows while the dish is in the machine, and the cooked dish moves to
        // stool 6 after 5.5 s in all.
        Assert.NotNull(Find("Cooking0"));
        Do("wait 4.5");
        Assert.NotNull(Find("Stool6/HotDog(Clone)"));
        Assert.True(Find<Item>("Stool6/HotDog(Clone)").isCooked);
        // Tapping an open machine again closes its bar.
        Do("tap Machine6");
        Assert.Null(Find("OrderBar6"));
    }

    [Fact]
    public void AFullMachineClosesItsBarAndABusyStoolKeepsTheDishWaiting()
    {
        PlayLevel(1);
        // Two dishes fill machine 6, so its bar closes by itself. The next tap and dish add
        // nothing.
        Do("tap Machine6", "tap HotDog", "tap Fries", "wait 1");
        Assert.Null(Find("OrderBar6"));
        Machines machine = Level.machineManager.machine[6];
        Do("tap Machine6", "tap HotDog", "wait 1");
        Assert.Null(Find("Machine6/HotDog(Clone)(Clone)"));
        Do("wait 5");
        Assert.NotNull(Find("Stool6/HotDog(Clone)"));
        // The stool already holds the first dish, so the second stays cooked in slot 1 under the
        // machine.
        GameObject waiting = machine.itemInMachine[1];
        Assert.True(waiting.GetComponent<Item>().isCooked);
        Assert.Same(machine.transform, waiting.transform.parent);

        // Clearing the stool lets the waiting dish move onto it, and its slot in the machine is
        // emptied.
        Do("tap Stool6/HotDog(Clone)", "wait 1");
        Assert.Same(Level.machineManager.machine[6].stool.transform, waiting.transform.parent);
        Assert.Null(machine.itemInMachine[1]);
    }

    [Fact]
    public void ServingTheOrderPaysAndTheCustomerLeaves()
    {
        UntilOrdered();
        CookHotDog();
        Do("tap Stool6/HotDog(Clone)", "wait 1");
        Assert.Null(Find("Table0Chair0/Order0"));
        Do("wait 5");
        // A customer served at full patience pays 20 coins, and the chair is then freed.
        Assert.Equal("20", Text("CoinsEarned"));
        Assert.Equal(1, Level.serveCustomers);
        Assert.True(FirstChair.isFree);
    }

    [Fact]
    public void DraggingTheDishOntoTheChairServesIt()
    {
        UntilOrdered();
        CookHotDog();
        Do("drag Stool6/HotDog(Clone) Table0Chair0", "wait 5");
        Assert.Equal(1, Level.serveCustomers);
        Assert.Null(Find("Stool6/HotDog(Clone)"));
    }

    [Fact]
    public void ADishNoOrderWantsGoesToTheTrash()
    {
        PlayLevel(1);
        CookHotDog();
        // No customer has ordered yet, so the tapped dish is thrown away. The stool becomes free
        // again and nothing counts as served.
        Do("tap Stool6/HotDog(Clone)", "wait 1");
        Assert.Null(Find("Stool6/HotDog(Clone)"));
        Assert.Equal(0, Level.serveCustomers);
        Assert.True(Level.machineManager.machine[6].stool.GetComponent<ItemStool>().isStoolFree);
    }

    [Fact]
    public void ACustomerServedAfterHalfPatiencePaysHalf()
    {
        UntilOrdered();
        Customer customer = FirstChair.customerOnChair.GetComponent<Customer>();
        // State 2 is reached partway through patience, and from then on the dish earns 10 instead
        // of 20.
        WaitFor(() => customer.customerState == 2, 60);
        CookHotDog();
        Do("tap Stool6/HotDog(Clone)", "wait 6");
        Assert.Equal("10", Text("CoinsEarned"));
    }

    [Fact]
    public void ACustomerServedJustBeforeHalfPatiencePaysInFull()
    {
        UntilOrdered();
        CookHotDog();
        // A bar just above half still pays the full 20, so the half-price switch lies below 0.54.
        WaitFor(() => Find<Image>("Table0Chair0/PatienceBar").fillAmount < 0.54f, 40);
        Do("tap Stool6/HotDog(Clone)", "wait 6");
        Assert.Equal("20", Text("CoinsEarned"));
    }

    [Fact]
    public void ACustomerServedInTheLastSecondOfPatiencePaysOnceAndTheLevelGoesOn()
    {
        // The second argument gives level 1 a second customer, so serving the first does not end
        // the level.
        PlayLevel(1, 2);
        WaitFor(() => Level.tableManager.chairsListForOrderItems.Count == 1, 30);
        CookHotDog();
        WaitFor(() => Find<Image>("Table0Chair0/PatienceBar").fillAmount < 0.04f, 60);
        Do("tap Stool6/HotDog(Clone)", "wait 6");
        // A dish served with the bar almost empty counts once as served and once as left, and no
        // end dialogue opens while another customer still waits.
        Assert.Equal(1, Level.serveCustomers);
        Assert.Equal(1, Level.customerLeave);
        Assert.Null(Find("CompleteDialogue"));
        Assert.Null(Find("FailDialogue"));
        Assert.Contains(Level.customerManager.customer, customer => customer.isCustomerWaiting);
    }

    [Fact]
    public void ServingTheLastCustomerCompletesTheLevelWithStars()
    {
        UntilOrdered();
        CookHotDog();
        Do("tap Stool6/HotDog(Clone)", "wait 10");
        Assert.Equal("Level 1 Completed", Text("CompleteLevelText"));
        Assert.Equal("1/1", Text("CompleteCustomersText"));
        // Serving 1 of 1 gives three stars: the third star image is enabled, 3 is saved for level
        // 1 and level 2 is unlocked.
        Assert.True(Find<GameComplete>("GameComplete").starImages[2].enabled);
        Assert.Equal(3, PlayerPrefs.GetInt(GameConstants.levelStar + 1));
        Assert.Equal(1, PlayerPrefs.GetInt(GameConstants.levelNumber + 2));

        Do("tap NextButton", "wait 0.5");
        Assert.NotNull(Find("LevelSelection"));
        Assert.True(Find<Button>("Level2").enabled);
    }

    [Fact]
    public void TimeRunningOutFailsTheLevelAndReplayAndHomeLoadTheirScenes()
    {
        PlayLevel(1);
        Do("wait 160");
        Assert.Equal("Level 1 Failed", Text("FailLevelText"));
        // A failed level leaves level 2 locked.
        Assert.Equal(0, PlayerPrefs.GetInt(GameConstants.levelNumber + 2));
        Do("wait 1", "tap FailReplayButton", "wait 0.5");
        Assert.NotNull(Find("TargetDialogue"));
        Do("wait 1", "tap PlayButton", "wait 1");
        // Calling levelTimeUp directly ends the replayed level without waiting the full 160
        // seconds again.
        Level.levelTimeUp();
        Do("wait 2", "tap FailHomeButton", "wait 0.5");
        Assert.NotNull(Find("Menu"));
    }

    [Fact]
    public void StarsFollowServedAgainstTarget()
    {
        ChooseLevel(1);
        GameManager game = Level;
        int[] stars = new int[6];
        Do("tap PlayButton", "wait 0.5");
        for (int served = 0; served <= 5; served++)
        {
            // Each pass resets the flag and counts, then ends the level again with a new served
            // count.
            game.isLevelCleared = false;
            game.totalCustomers = 5;
            game.targetCustomers = 3;
            game.serveCustomers = served;
            game.commonThingsOnGameComplete();
            stars[served] = PlayerPrefs.GetInt(GameConstants.levelStar + 1);
        }
        // With target 3 of 5, fewer than 3 served earns no star. Each customer above the target
        // adds one: 3 gives 1, 4 gives 2, 5 gives 3.
        Assert.Equal(new[] { 0, 0, 0, 1, 2, 3 }, stars);

        game.isLevelCleared = false;
        // With the target raised to 5 and 5 served, the result is still three stars.
        game.targetCustomers = 5;
        game.commonThingsOnGameComplete();
        Assert.Equal(3, PlayerPrefs.GetInt(GameConstants.levelStar + 1));
        Assert.NotNull(Find("CompleteDialogue"));
    }

    [Fact]
    public void PauseStopsTheGameAndItsButtonsWork()
    {
        PlayLevel(1);
        Do("tap PauseButton", "wait 1");
        Assert.Equal(0f, Time.timeScale);
        string left = Text("TimeLeft");
        Do("wait 3");
        // With time stopped, the level countdown does not move.
        Assert.Equal(left, Text("TimeLeft"));
        Do("tap ResumeButton", "wait 1");
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(Find("PauseDialogue"));

        Do("tap PauseButton", "wait 1", "tap SoundButton", "wait 1");
        // The sound and music buttons in the pause dialogue save 0 for off, and music stops
        // playing.
        Assert.Equal(0, PlayerPrefs.GetInt(GameConstants.soundStatus));
        Do("tap PauseButton", "wait 1", "tap MusicButton", "wait 1");
        Assert.Equal(0, PlayerPrefs.GetInt(GameConstants.musicStatus));
        Assert.False(SoundManager._instance.musicAudioSource.isPlaying);
        Do("tap PauseButton", "wait 1", "tap ReplayButton", "wait 0.5");
        Assert.NotNull(Find("TargetDialogue"));
        Do("wait 1", "tap PlayButton", "wait 1", "tap PauseButton", "wait 1", "tap HomeButton", "wait 0.5");
        Assert.NotNull(Find("Menu"));
    }

    [Fact]
    public void AdButtonAsksForAnAd()
    {
        PlayLevel(1);
        Do("tap AdButton");
        // The ad request is only visible in the printed log, which shows the placement number.
        Assert.Contains("[ads] ad asked for, placement 5", printed.ToString());
    }

    [Fact]
    public void TutorialsTypePointAndDrag()
    {
        UntilOrdered();
        Do("wait 1");
        // The first tutorial line is typed into the character text, and the hand points at machine
        // 6.
        Assert.Equal(Level.textToType[0], Text("CharacterText"));
        Assert.NotNull(Find("TutorialBg0"));
        Assert.Equal(Find("Machine6").transform.position.x, Find("Hand").transform.position.x);
        CookHotDog();
        Do("wait 0.5");
        Assert.Null(Find("OrderBar6"));
        Assert.StartsWith("Drag the", Text("CharacterText"));
        Vector3 hand = Find("Hand").transform.position;
        Do("wait 0.2");
        // In the drag tutorial the hand moves, so its x changes within 0.2 s.
        Assert.NotEqual(hand.x, Find("Hand").transform.position.x);
    }

    [Fact]
    public void TapTutorialClosesWithOk()
    {
        // The first play ever sets tapTutorialFlag as well, so only a player whose zoom tutorial was
        // already seen without it (an older save) gets the tap tutorial.
        PlayerPrefs.SetInt("TutorialOfShopingRun0", 1);
        PlayLevel(1);
        Assert.NotNull(Find("TapTutorial"));
        Do("tap TapTutorialOkButton");
        Assert.Null(Find("TapTutorial"));
    }

    [Fact]
    public void TappingTheBackgroundPutsTheCameraBack()
    {
        PlayLevel(1);
        Do("tap Machine6");
        Assert.NotEqual(0f, Level.camera.transform.position.x);
        Do("tap Background");
        // After opening a machine the camera is off centre. A background tap sets it back to x 0.
        Assert.Equal(0f, Level.camera.transform.position.x);
    }
}
