/*
 * Builds scene 1 by creating objects through the imported helpers and assigning every reference
 * between the game's components by hand. Build creates the camera, canvas, background and
 * GameManager, then hands them to BuildFloor, BuildMachines, BuildLevelUi and BuildDialogues.
 * Later steps read what earlier ones stored on the GameManager, such as table 0's first chair and
 * the unlock manager. MachineItems fixes how many machines there are and which item type each slot
 * gets. FirstMachine picks the one machine that starts usable.
 */
using System;
using System.Collections.Generic;
using BitBenderGames;
using FarmCashier;
using UnityEngine;
using UnityEngine.UI;
using static Parts;

/// <summary>
/// Scene 1: one level. The restaurant floor (tables, benches, path nodes, customers and a car), seven
/// machines with their stools and locks, and the level's dialogues, wired as the Inspector would.
/// </summary>
public static class LevelScene
{
    /// <summary>The items of each machine; machines 0 and 1 make drinks, the others food.</summary>
    public static readonly Type[][] MachineItems =
    {
        new[] { typeof(Cup1), typeof(Cup2), typeof(PinkCup) },
        new[] { typeof(PinkCola), typeof(RedCola), typeof(YellowCola), typeof(YellowCup) },
        new[] { typeof(CupCake1), typeof(CupCake2), typeof(CupCake3) },
        new[] { typeof(Kulfi), typeof(Custer) },
        new[] { typeof(Piza), typeof(Shwarma) },
        new[] { typeof(Steak), typeof(Chicken), typeof(Bacon) },
        new[] { typeof(HotDog), typeof(Fries) },
    };

    /// <summary>Machine 6 makes the first customer's order: it has no lock and its items start unlocked.</summary>
    public const int FirstMachine = 6;

    /// <summary>
    /// The four builders run in this order because each reads what earlier ones stored:
    /// BuildMachines takes table 0's first chair from game.tableManager, and BuildDialogues uses
    /// game.unlockItemManager and game.customerManager.
    /// </summary>
    public static void Build()
    {
        Camera camera = Obj("Main Camera", null).AddComponent<Camera>();
        // Only z is set; x and y start at 0, so Host's look first reports the camera at (0, 0).
        camera.transform.position = new Vector3(0, 0, -10);
        GameObject canvas = Obj("Canvas", null);
        GameObject background = Img("Background", canvas).gameObject;
        GameManager game = Obj("GameManager", null).AddComponent<GameManager>();
        game.camera = camera;
        game.textToType = new[]
        {
            "A customer is here! Tap the machine to cook the order.",
            "Welcome back to your restaurant.",
            "Drag the dish from the stool to the customer.",
            "Drag to look around your restaurant.",
            "You can buy this machine with your coins.",
        };
        background.AddComponent<PannelClick>().gameManager = game;
        game.mobileTouchCamra = Obj("TouchCamera", null).AddComponent<MobileTouchCamera>();

        BuildFloor(canvas, game);
        BuildMachines(canvas, game, camera, background);
        BuildLevelUi(canvas, game);
        BuildDialogues(canvas, game);
    }

    static void BuildFloor(GameObject canvas, GameManager game)
    {
        GameObject floor = Obj("Floor", canvas);
        // The numbers are x, y pairs, so twelve give six ring nodes: ring[0] at (-10, 0), then
        // (-10, 10), (0, 10), (10, 10), ring[4] at (10, 0) and ring[5] at (0, 0).
        GameObject[] ring = Points("Node", floor, -10, 0, -10, 10, 0, 10, 10, 10, 10, 0, 0, 0);
        GameObject[] benchNodes = Points("BenchNode", floor, 20, 0, 20, -10, 30, -10);
        GameObject[] carExit = { Obj("CarDoor", floor, -15, -12), Obj("CarSeat", floor, -15, -20) };
        // Every link is given from both ends, so the ring is a closed loop 0-1-2-3-4-5-0, and
        // ring[4] also opens into the bench chain BenchNode0-1-2; for example, ring[0] reaches
        // BenchNode2 through ring[5], ring[4], BenchNode0 and BenchNode1.
        Link(ring[0], null, ring[1], ring[5], null);
        Link(ring[1], ring[0], null, ring[2], null);
        Link(ring[2], null, null, ring[3], ring[1]);
        Link(ring[3], ring[4], null, null, ring[2]);
        Link(ring[4], null, ring[3], benchNodes[0], ring[5]);
        Link(ring[5], null, null, ring[4], ring[0]);
        Link(benchNodes[0], benchNodes[1], null, null, ring[4]);
        Link(benchNodes[1], null, benchNodes[0], benchNodes[2], null);
        Link(benchNodes[2], null, null, null, benchNodes[1]);
        // The car exit runs one way only: CarDoor leads down to CarSeat, and CarSeat links only to
        // itself.
        Link(carExit[0], carExit[1], null, null, null);
        Link(carExit[1], null, null, null, null);
        GameObject[] carEntry = { Obj("CarEntry", floor, -15, -15) };
        GameObject[] walkerEntry = Points("Gate", floor, 40, -30, 30, -10, 20, -5);
        GameObject[] walkerExit = { Obj("Street", floor, 40, -40) };
        // Arch stands at (20, -5), the same spot as the last gate.
        GameObject arch = Obj("Arch", floor, 20, -5);

        TableManager tables = Obj("TableManager", floor).AddComponent<TableManager>();
        game.tableManager = tables;
        tables.gameManager = game;
        tables.table = new Table[3];
        // Table t is placed at (tableXY[2t], tableXY[2t+1]), so the tables sit at (-15, 0), (-15,
        // 10) and (0, 15).
        float[] tableXY = { -15, 0, -15, 10, 0, 15 };
        for (int t = 0; t < 3; t++)
        {
            Table table = Img("Table" + t, floor, tableXY[2 * t], tableXY[2 * t + 1]).gameObject.AddComponent<Table>();
            tables.table[t] = table;
            table.tableManager = tables;
            table.isFree = true;
            table.chair = new Chair[2];
            // Chair 0 sits 3 below its table and chair 1 sits 3 above it, giving six chairs in
            // all.
            for (int c = 0; c < 2; c++) table.chair[c] = BuildChair("Table" + t + "Chair" + c, table, c == 0 ? -3 : 3);
        }

        BenchManager benches = Obj("BenchManager", floor).AddComponent<BenchManager>();
        game.benchManager = benches;
        benches.gameManager = game;
        benches.bench = new Bench[2];
        for (int b = 0; b < 2; b++)
        {
            // The two benches stand at (35, -10) and (35, -5), each with its customer spot 2 to
            // the left.
            Bench bench = Img("Bench" + b, floor, 35, -10 + 5 * b).gameObject.AddComponent<Bench>();
            benches.bench[b] = bench;
            bench.benchManager = benches;
            bench.customerDestinition = Obj("BenchSpot", bench.gameObject, -2, 0);
            bench.isFree = true;
            bench.timeToReach = 1f;
        }

        CarManager cars = Obj("CarManager", floor).AddComponent<CarManager>();
        game.carManager = cars;
        cars.gameManager = game;
        // Three stops lie along y = -20; the middle one, at x = -15, lines up with CarEntry and
        // CarDoor, and the car is created at the first, (-60, -20).
        Transform[] carPositions = Transforms(Points("CarPosition", floor, -60, -20, -15, -20, 60, -20));
        Car car = Img("Car", floor, -60, -20, false).gameObject.AddComponent<Car>();
        cars.car = new[] { car };
        car.carManager = cars;
        car.carPositions = carPositions;
        car.customersOutFromCar = new List<Customer>();
        car.timerToReachfirstNode = 2;
        car.carReachTime = 2f;

        CustomerManager customers = Obj("Customers", floor).AddComponent<CustomerManager>();
        game.customerManager = customers;
        customers.gameManager = game;
        // The car brings the first customer and stays busy until that rider leaves, so walkers for all
        // the others keep level 40's 10 customers from being dropped.
        customers.customer = new Customer[9];
        // Each pass builds one walker and, for the first four passes, one car rider as well,
        // giving 13 customers under the Customers object; only the nine walkers go into
        // customers.customer, while the riders are reached through car.customersInCar.
        car.customersInCar = new Customer[4];
        for (int i = 0; i < 9; i++)
        {
            customers.customer[i] = BuildCustomer("Customer" + i, customers, null, walkerEntry, walkerExit, ring, benchNodes, arch);
            // Riders get the car's entry and exit points instead of the gates and the street.
            if (i < 4) car.customersInCar[i] = BuildCustomer("CarCustomer" + i, customers, car, carEntry, carExit, ring, benchNodes, arch);
        }
    }

    /// <summary>Neighbours by direction: down, front, right, left; a missing one is the node itself.</summary>
    static void Link(GameObject node, GameObject down, GameObject front, GameObject right, GameObject left)
    {
        // The ?? fallbacks mean no neighbour is ever null: a node with no way in some direction
        // lists itself there, as CarSeat does in all four.
        node.AddComponent<PathNodes>().adjacentNodes = new[] { down ?? node, front ?? node, right ?? node, left ?? node };
    }

    static Chair BuildChair(string name, Table table, float y)
    {
        GameObject go = Img(name, table.gameObject, 0, y).gameObject;
        go.AddComponent<BoxCollider2D>();
        Chair chair = go.AddComponent<Chair>();
        chair.table = table;
        chair.isFree = true;
        chair.wait = 1f;
        chair.readNumber = GameConstants.readingFront;
        chair.sitNumber = GameConstants.sitFront;
        chair.walkNumberForChair = GameConstants.walkLeft;
        chair.chairDirection = GameConstants.idleSitFront;
        chair.upNumberForWalkCar = GameConstants.walkFront;
        chair.upNumberForWalkNonCar = GameConstants.walkFront;
        chair.tableChairPosition = Obj("ChairSpot", go, -2, 0);
        chair.customerDestinition = Obj("Seat", go);
        chair.orderBox = Img("OrderBox", go, 0, 4, false).gameObject;
        chair.orderBoxItem = Obj("OrderItems", chair.orderBox, 0, 0, false);
        for (int i = 0; i < 2; i++)
        {
            // Two order icons sit at x -1 and 1 in the order box; raycastTarget is off so they do
            // not catch pointer events meant for what lies beneath.
            Image slot = Img("Order" + i, chair.orderBoxItem, -1 + 2 * i, 0, false);
            slot.raycastTarget = false;
            slot.gameObject.AddComponent<Item>().nameOfItem = "Garbage";
        }
        // The bar image is nested in its own Patience object 6 above the chair, not hung on the
        // chair directly.
        chair.patienceBar = Img("PatienceBar", Obj("Patience", go, 0, 6, false)).gameObject;
        chair.coinsForAnimation = Img("FlyingCoins", go, 0, 0, false).gameObject;
        chair.coinsPositions = new[] { Obj("CoinsStop", go, 0, 5).transform };
        return chair;
    }

    static Customer BuildCustomer(string name, CustomerManager manager, Car car, GameObject[] entry, GameObject[] exit,
        GameObject[] ring, GameObject[] benchNodes, GameObject arch)
    {
        GameObject go = Img(name, manager.gameObject, 0, 0, false).gameObject;
        go.AddComponent<Canvas>().sortingOrder = 3;
        Customer customer = go.AddComponent<Customer>();
        customer.playerAnimation = go.AddComponent<Animator>();
        customer.customerManager = manager;
        customer.car = car;
        // isCarCustomer follows from the car argument, so riders and walkers differ only by
        // whether a car was passed.
        customer.isCarCustomer = car != null;
        customer.enterPosition = entry;
        customer.exitPosition = exit;
        customer.tableNodeObjects = ring;
        customer.benchNodeObjects = benchNodes;
        customer.archPosition = arch;
        customer.expressions = Arts("Expression", 3);
        // Customers may use all six ring nodes and all three bench nodes.
        customer.tableNodeIndexes = new[] { 0, 1, 2, 3, 4, 5 };
        customer.benchNodeIndexes = new[] { 0, 1, 2 };
        // Riders start from ring[0] at (-10, 0), the ring node nearest the car door at (-15, -12);
        // walkers start from ring[4] at (10, 0), the one nearest the arch at (20, -5).
        customer.sourceIndex = car != null ? 0 : 4;
        customer.sourceNode = ring[customer.sourceIndex];
        customer.reward = 20f;
        return customer;
    }

    static void BuildMachines(GameObject canvas, GameManager game, Camera camera, GameObject background)
    {
        GameObject kitchen = Obj("Kitchen", canvas);
        GameObject dragLayer = Obj("DragLayer", canvas);
        MachineManager machines = Obj("MachineManager", kitchen).AddComponent<MachineManager>();
        game.machineManager = machines;
        machines.gameManager = game;
        machines.camera = camera;
        machines.mainBG = background;
        // The machine count comes from MachineItems, so each row there becomes one machine and one
        // stool, plus one lock for rows below FirstMachine.
        machines.machine = new Machines[MachineItems.Length];
        ItemManager itemManager = Obj("ItemManager", kitchen).AddComponent<ItemManager>();
        game.itemManager = itemManager;
        itemManager.gameManager = game;
        List<Item> allItems = new List<Item>();
        // Every stool points at table 0's first chair, which exists only because BuildFloor ran
        // first.
        GameObject hintedChair = game.tableManager.table[0].chair[0].gameObject;
        for (int m = 0; m < MachineItems.Length; m++)
        {
            // Machines sit 10 apart from x = -30, so machine 6 is at x = 30; each stool shares its
            // machine's x at y = -27, and each lock covers its machine at y = -20.
            float x = -30 + 10 * m;
            Image image = Img("Machine" + m, kitchen, x, -20);
            // Only the first machine takes pointer hits from the start; the others have
            // raycastTarget off while their locks sit over them.
            image.raycastTarget = m == FirstMachine;
            // Machines 0 and 1 get SodaCola and the rest PopCorn; the cast to Machines throws
            // unless the added component derives from it.
            Machines machine = (Machines)image.gameObject.AddComponent(m < 2 ? typeof(SodaCola) : typeof(PopCorn));
            machines.machine[m] = machine;
            machine.machineManager = machines;
            machine.scaleOfItem = 1f;
            // Two item slots per machine, both marked true, match the two Cooking boxes of the
            // small order box.
            machine.itemsInMachineStatus = new[] { true, true };
            machine.itemInMachine = new GameObject[2];
            machine.animators = new[] { Obj("Cooker", image.gameObject).AddComponent<Animator>() };
            machine.smallOrderBox = Img("SmallOrderBox", image.gameObject, 0, 4, false).gameObject;
            machine.smallOrderBoxItems = new[] { Img("Cooking0", machine.smallOrderBox, -1, 0, false).gameObject, Img("Cooking1", machine.smallOrderBox, 1, 0, false).gameObject };

            GameObject stoolObject = Img("Stool" + m, kitchen, x, -27).gameObject;
            ItemStool stool = stoolObject.AddComponent<ItemStool>();
            machine.stool = stoolObject;
            stool.machine = machine;
            stool.chair = hintedChair;
            stool.isStoolFree = true;
            stool.positionFree = new[] { true };
            // A stool holds one item: one position flag, one slot and one position object, kept at
            // the same length.
            stool.itemOnStool = new GameObject[1];
            stool.positions = new[] { Obj("StoolPosition", stoolObject, 0, 1) };

            machine.orderBar = Img("OrderBar" + m, image.gameObject, 0, 8, false).gameObject;
            Img("BarFrame", machine.orderBar);
            machine.items = new Item[MachineItems[m].Length];
            for (int i = 0; i < MachineItems[m].Length; i++)
            {
                Type type = MachineItems[m][i];
                // Item i sits at x = -4 + 4i on the order bar, so a three-item bar holds them at
                // -4, 0 and 4.
                GameObject go = Img(type.Name, machine.orderBar, -4 + 4 * i, 0).gameObject;
                go.AddComponent<BoxCollider2D>();
                go.AddComponent<Animation>();
                Item item = (Item)go.AddComponent(type);
                item.machine = machine;
                item.gameManager = game;
                item.camra = camera;
                item.newParent = dragLayer;
                item.oldParent = machine.orderBar;
                item.originalPosition = go;
                // The Raw art goes at index 0 and the Cooked art at index 1; the lock loop below
                // reads index 1.
                item.imagesToChange = new[] { Art(type.Name + "Raw"), Art(type.Name + "Cooked") };
                item.isLocked = m != FirstMachine;
                machine.items[i] = item;
                // FirstMachine is built last, so by then the 17 items of machines 0 to 5 are in
                // the list; inserting at i puts HotDog at 0 and Fries at 1, ahead of Cup1, giving
                // 19 items with the starting machine's first.
                if (m == FirstMachine) allItems.Insert(i, item);
                else allItems.Add(item);
            }
        }
        // The array is taken after the loop so that it includes every machine's items.
        itemManager.items = allItems.ToArray();

        GameObject trashObject = Img("Trash", kitchen, 40, -25).gameObject;
        trashObject.AddComponent<BoxCollider2D>();
        game.trash = trashObject.AddComponent<Trash>();

        UnlockingItemManager unlocks = Obj("UnlockingItemManager", kitchen).AddComponent<UnlockingItemManager>();
        game.unlockItemManager = unlocks;
        unlocks.gameManager = game;
        // There is one lock for each machine below FirstMachine, indexes 0 to 5, which are the
        // values the level settings in scene 0 put in indexesOfUnlockingItem.
        unlocks.objectsToUnlock = new GameObject[FirstMachine];
        for (int m = 0; m < FirstMachine; m++)
        {
            // The lock is placed exactly over machine m and given no click handler here.
            GameObject lockObject = Btn("Lock" + m, kitchen, null, -30 + 10 * m, -20, false).gameObject;
            UnlokingItem unlock = lockObject.AddComponent<UnlokingItem>();
            unlocks.objectsToUnlock[m] = lockObject;
            unlock.unlockingItemManager = unlocks;
            unlock.objectToUnlock = machines.machine[m].gameObject;
            unlock.scriptToExcute = machines.machine[m].gameObject;
            unlock.particles = Obj("UnlockParticles", lockObject, 0, 0, false);
            // The price climbs by 50 per machine: machine 0 costs 100 and machine 5 costs 350.
            unlock.itemOfPrice = 100 + 50 * m;
            unlock.isUnlockAutometically = m == 5;
            // These are the cooked sprites of the machine's items; machine 1's four items fill all
            // four UnlockItem images built in BuildDialogues.
            unlock.itemImages = Array.ConvertAll(machines.machine[m].items, item => item.imagesToChange[1]);
        }
    }

    static void BuildLevelUi(GameObject canvas, GameManager game)
    {
        GameObject hud = Obj("Hud", canvas);
        UiManager ui = Obj("UiManager", hud).AddComponent<UiManager>();
        game.uiManager = ui;
        ui.gameManager = game;
        ui.targetScreen = Dialogue("TargetDialogue", hud, 0.3f);
        ui.levelTextNumber = Label("TargetLevel", ui.targetScreen);
        ui.totalCustomerText = Label("TargetCustomers", ui.targetScreen);
        ui.targetCustomerText = Label("TargetServe", ui.targetScreen);
        ui.totalTimeText = Label("TargetTime", ui.targetScreen);
        Btn("PlayButton", ui.targetScreen, ui.clickOnPlayButton);
        Btn("TargetHomeButton", ui.targetScreen, ui.clickOnHomeButton);

        ui.timer = Obj("Timer", hud).AddComponent<Timer>();
        ui.timer.uiMAnager = ui;
        ui.timer.timeText = Label("TimeLeft", ui.timer.gameObject);
        GameObject coinsObject = Obj("Coins", hud);
        ui.coins = coinsObject.AddComponent<Coins>();
        Label("CoinsEarned", coinsObject);
        ui.coins.coinsAnimation = coinsObject.AddComponent<Animation>();
        ui.coins.coinsParticles = Obj("CoinsParticles", coinsObject, 0, 0, false).AddComponent<ParticleSystem>();
        ui.customerUI = Obj("CustomerUI", hud).AddComponent<CustomerUI>();
        ui.customerUI.uiManager = ui;
        ui.customerUI.customerEnterText = Label("CustomersEntered", ui.customerUI.gameObject);
        ui.customerUI.customerTotalText = Label("CustomersTotal", ui.customerUI.gameObject);

        UI pause = Obj("PauseMenu", hud).AddComponent<UI>();
        pause.uiManager = ui;
        Btn("PauseButton", hud, pause.clickOnPauseButton);
        pause.pauseDailogue = Dialogue("PauseDialogue", hud, 0.5f);
        Btn("ResumeButton", pause.pauseDailogue, pause.clickOnResumeButtonOnPause);
        Btn("ReplayButton", pause.pauseDailogue, pause.clickOnReplayLevel);
        Btn("HomeButton", pause.pauseDailogue, pause.clickOnHomeButton);
        // Music comes first and sound second in this array; four icon sprites are loaded for the
        // two buttons.
        pause.soundAndMusicImages = new[]
        {
            Btn("MusicButton", pause.pauseDailogue, pause.clickOnMusicToogleButton).GetComponent<Image>(),
            Btn("SoundButton", pause.pauseDailogue, pause.clickOnSoundToogleButton).GetComponent<Image>(),
        };
        pause.soundAndMusicSprites = Arts("SoundAndMusicIcon", 4);

        game.adButton = Btn("AdButton", hud, game.clickOnAdButton).gameObject.AddComponent<Animation>();
        Img("AdGlow", game.adButton.gameObject);
        game.zoomInImage = Img("ZoomIn", hud, 0, 0, false).gameObject;

        Tutorial tutorial = Obj("Tutorial", hud).AddComponent<Tutorial>();
        tutorial.gameManager = game;
        tutorial.hand = Img("Hand", tutorial.gameObject, 0, 0, false).gameObject;
        tutorial.handsImages = Arts("Hand", 2);
        tutorial.dummy = Obj("Dummy", tutorial.gameObject);
        // Three positions lie at y = 20; the character is created at the second, (-60, 20).
        tutorial.characterPositions = Points("CharacterPosition", tutorial.gameObject, 0, 20, -60, 20, 60, 20);
        tutorial.character = Img("Character", tutorial.gameObject, -60, 20, false).gameObject;
        tutorial.textOfCharecter = Label("CharacterText", tutorial.character);
        tutorial.bgs = new[] { Img("TutorialBg0", tutorial.gameObject, 0, 0, false).gameObject, Img("TutorialBg1", tutorial.gameObject, 0, 0, false).gameObject };
        tutorial.okButton = Btn("TutorialOkButton", tutorial.gameObject, tutorial.offTutorial, 0, 10, false).gameObject;
        tutorial.tapTutorial = Img("TapTutorial", tutorial.gameObject, 0, 0, false).gameObject;
        tutorial.tapOkBtn = Btn("TapTutorialOkButton", tutorial.gameObject, tutorial.tapTutorialOkBtnClick, 0, -10, false).gameObject;
    }

    static void BuildDialogues(GameObject canvas, GameManager game)
    {
        GameObject dialogues = Obj("Dialogues", canvas);
        game.rateDialogue = Dialogue("RateDialogue", dialogues, 0.5f);
        Btn("LikeButton", game.rateDialogue, game.clickOnLikeButton);
        Btn("DontLikeButton", game.rateDialogue, game.clickOnDontLikeButton);
        Btn("NotNowButton", game.rateDialogue, game.clickOnNotNow);

        GameComplete complete = Obj("GameComplete", dialogues).AddComponent<GameComplete>();
        game.gameComplete = complete;
        complete.gameManager = game;
        complete.levelCompleteDialogue = Dialogue("CompleteDialogue", complete.gameObject, 0.3f, false);
        complete.levelFailDialogue = Dialogue("FailDialogue", complete.gameObject, 0.3f, false);
        complete.blinkingStars = new GameObject[0];
        complete.starImages = new Image[3];
        for (int i = 0; i < 3; i++)
        {
            complete.starImages[i] = Img("Star" + i, complete.levelCompleteDialogue, -30 + 30 * i, 30);
            complete.starImages[i].enabled = false;
            complete.starImages[i].gameObject.AddComponent<Animation>();
        }
        string[] ends = { "Complete", "Fail" };
        GameObject[] ended = { complete.levelCompleteDialogue, complete.levelFailDialogue };
        // Array.IndexOf pairs each suffix with its dialogue, so in each of these four arrays index
        // 0 is a label on the complete dialogue and index 1 a label on the fail dialogue.
        complete.levelText = Array.ConvertAll(ends, e => Label(e + "LevelText", ended[Array.IndexOf(ends, e)]));
        complete.totalCoinsText = Array.ConvertAll(ends, e => Label(e + "CoinsText", ended[Array.IndexOf(ends, e)]));
        complete.scoreText = Array.ConvertAll(ends, e => Label(e + "ScoreText", ended[Array.IndexOf(ends, e)]));
        complete.customersText = Array.ConvertAll(ends, e => Label(e + "CustomersText", ended[Array.IndexOf(ends, e)]));
        Btn("NextButton", complete.levelCompleteDialogue, complete.clickOnNext);
        complete.WatchVedioButton = Btn("WatchVideoButton", complete.levelCompleteDialogue, complete.clickOnWatch).gameObject;
        foreach (GameObject dialogue in ended)
        {
            // Button names carry the dialogue as a prefix, so the two replay buttons and the two
            // home buttons keep distinct names for Find.
            string end = dialogue == ended[0] ? "Complete" : "Fail";
            Btn(end + "ReplayButton", dialogue, complete.clickOnReplay);
            Btn(end + "HomeButton", dialogue, complete.clickOnHome);
        }
        complete.starsParticles = Obj("StarsParticles", complete.gameObject, 0, 0, false).AddComponent<ParticleSystem>();

        UnlockingItemManager unlocks = game.unlockItemManager;
        unlocks.unlockItemDialogue = Dialogue("UnlockDialogue", dialogues, 0.3f, false);
        unlocks.priceText = Label("UnlockPrice", unlocks.unlockItemDialogue);
        unlocks.totalPriceText = Label("UnlockCoins", unlocks.unlockItemDialogue);
        unlocks.itemsImages = new Image[4];
        // Four slots at x -30, -10, 10 and 30 are enough for the largest machine's four items.
        for (int i = 0; i < 4; i++) unlocks.itemsImages[i] = Img("UnlockItem" + i, unlocks.unlockItemDialogue, -30 + 20 * i, 10, false);
        Btn("UnlockOkButton", unlocks.unlockItemDialogue, unlocks.clickOnOkButton);
        Btn("UnlockNotNowButton", unlocks.unlockItemDialogue, unlocks.clickOnNotNowButton);

        GameObject powerUpObject = Obj("PowerUp", dialogues);
        PowerUp powerUp = powerUpObject.AddComponent<PowerUp>();
        powerUpObject.AddComponent<Animation>();
        Img("Robot", powerUpObject);
        Img("Candy", powerUpObject).gameObject.AddComponent<Animation>();
        // The power-up is tied to the first walker, Customer0.
        powerUp.customer = game.customerManager.customer[0];
        powerUp.costOfRefreshTime = 30;
        powerUp.costOfCandy = 20;
        powerUp.robotPositions = new GameObject[0];
        powerUp.candyImages = Arts("Candy", 3);
        powerUp.particles = Obj("PowerUpParticles", powerUpObject, 0, 0, false).AddComponent<ParticleSystem>();
        powerUp.dialogue = Dialogue("PowerUpDialogue", dialogues, 0.3f);
        powerUp.priceText = Label("PowerUpPrice", powerUp.dialogue);
        powerUp.totalText = Label("PowerUpCoins", powerUp.dialogue);
        Btn("PowerUpOkButton", powerUp.dialogue, powerUp.clickOnOK);
        Btn("PowerUpNoButton", powerUp.dialogue, powerUp.clickOnNotOk);
        Btn("RefreshButton", powerUpObject, powerUp.refreshTime);
        Btn("CandyButton", powerUpObject, powerUp.stopTime);

        GameObject shopDialogue = Dialogue("ShopDialogue", dialogues, 0.3f, false);
        // One shop dialogue serves both the unlock manager and the power-up, and gets its Shop
        // from the same builder the menu uses, this time with the GameManager.
        unlocks.shopDialogue = powerUp.shop = shopDialogue;
        MenuScene.BuildShop(shopDialogue, game);
        Button close = Btn("ShopClose", shopDialogue, unlocks.clickOnCrossButtonOfShop);
        // The close button carries both the unlock manager's handler, given to Btn, and the
        // power-up's, added after it, so one click runs both.
        close.onClick.AddListener(powerUp.clickOnCrossButtonOfShop);
    }
}
