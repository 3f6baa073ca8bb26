/*
 * Builds scene 0: the main menu, its settings, about, shop and exit dialogues, a looping balloon
 * and the 40-button level map, assigning each component's references directly. The SoundManager is
 * built only while SoundManager._instance is null. BuildShop is shared with scene 1, which passes
 * its GameManager where this scene passes null. Settings derives each level's customers, time and
 * unlocks from the level number alone.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using static Parts;

/// <summary>
/// Scene 0: the menu, the level map with its loading screen, the shop and the other dialogues, wired
/// as the Inspector would.
/// </summary>
public static class MenuScene
{
    /// <summary>
    /// Levels sizes the level array and marks the last level, which Settings gives ten customers.
    /// </summary>
    public const int Levels = 40;

    public static void Build()
    {
        if (SoundManager._instance == null) BuildSoundManager();
        GameObject canvas = Obj("Canvas", null);

        GameObject menuObject = Obj("Menu", canvas);
        MainMenu menu = menuObject.AddComponent<MainMenu>();
        GameObject levelSelection = Obj("LevelSelection", canvas, 0, 0, false);
        LevelManager levelManager = levelSelection.AddComponent<LevelManager>();
        menu.levelSelection = levelSelection;
        menu.modeScreens = new GameObject[0];
        // There are two dialogue positions, (0, 0) and (0, 1000); the about, shop and exit
        // dialogues start at the second.
        menu.dialoguePositions = Points("DialoguePosition", canvas, 0, 0, 0, 1000);

        // The play button is created at the second of its two positions, (0, -600).
        menu.playButtonPositions = Transforms(Points("PlayButtonPosition", menuObject, 0, -100, 0, -600));
        menu.playButton = Btn("PlayButton", menuObject, menu.clickOnPlayButton, 0, -600).gameObject;
        menu.playButton.AddComponent<Animation>();
        menu.promoButton = Img("PromoButton", menuObject, 200, -100).gameObject;

        menu.soundImages = Arts("SoundIcon", 2);
        menu.musicImages = Arts("MusicIcon", 2);
        Btn("SettingsButton", menuObject, menu.clickOnSettingsButton, 300, -300);
        menu.settingsButtons = Obj("SettingsButtons", menuObject, 300, -300);
        menu.sound = Btn("SoundButton", menu.settingsButtons, menu.clickOnToggleSound, 0, 0, false).GetComponent<Image>();
        menu.music = Btn("MusicButton", menu.settingsButtons, menu.clickOnToggleMusic, 0, 0, false).GetComponent<Image>();
        GameObject about = Dialogue("AboutDialogue", canvas, 1f);
        about.transform.position = new Vector3(0, 1000, 0);
        Btn("AboutButton", menu.settingsButtons, () => menu.clickOnAboutUsOrShop(about), 0, 0, false);
        Btn("MoreAppsButton", menu.settingsButtons, menu.clickOnMoreApp, 0, 0, false);
        // Four slots are stacked 100 apart above the settings button at x = 300, from y = -200 to
        // 100.
        menu.buttonsPosition = Points("SettingsPosition", menuObject, 300, -200, 300, -100, 300, 0, 300, 100);

        Btn("PrivacyButton", about, () => menu.clickOnLinkButtons("https://example.com/privacy"));
        Btn("ConsentButton", about, menu.showConsentDialog);
        Btn("AboutClose", about, () => menu.clickOnCrossOfDialogues(about));
        menu.consentDialog = Img("ConsentDialog", canvas, 0, 0, false).gameObject;

        menu.shopDialogue = Dialogue("ShopDialogue", canvas, 1f);
        menu.shopDialogue.transform.position = new Vector3(0, 1000, 0);
        BuildShop(menu.shopDialogue, null);
        Btn("ShopButton", menuObject, () => menu.clickOnAboutUsOrShop(menu.shopDialogue), -300, -300);
        Btn("ShopClose", menu.shopDialogue, () => menu.clickOnCrossOfDialogues(menu.shopDialogue));

        menu.exitDialogue = Dialogue("ExitDialogue", canvas, 1f);
        menu.exitDialogue.transform.position = new Vector3(0, 1000, 0);
        Btn("PlayOnButton", menu.exitDialogue, menu.clickOnPlayOn);
        Btn("QuitButton", menu.exitDialogue, menu.clickOnQuitButton);

        GameObject balloon = Img("Balloon", canvas, -400, 300).gameObject;
        AnimationScript loop = balloon.AddComponent<AnimationScript>();
        // The balloon starts on the first of its two positions, (-400, 300), with the second at
        // (400, 300).
        loop.positions = Transforms(Points("BalloonPosition", canvas, -400, 300, 400, 300));
        loop.spriteToChange = Arts("Balloon", 3);
        loop.timeToReachPosition = 8f;
        loop.timeTochangeimage = 0.5f;

        BuildLevelMap(levelSelection, levelManager, menu);
    }

    static void BuildSoundManager()
    {
        GameObject go = Obj("SoundManager", null);
        SoundManager sounds = go.AddComponent<SoundManager>();
        sounds.soundAudioSource = go.AddComponent<AudioSource>();
        sounds.musicAudioSource = go.AddComponent<AudioSource>();
        Clips(sounds);
    }

    /// <summary>The shop's buttons and coins text; gameManager is null in this scene.</summary>
    public static Shop BuildShop(GameObject dialogue, GameManager gameManager)
    {
        Shop shop = dialogue.AddComponent<Shop>();
        shop.gameManager = gameManager;
        shop.coinsText = Label("ShopCoins", dialogue);
        shop.unlockEverythingButton = Btn("UnlockAllButton", dialogue, shop.clickonUnlockAllButton).gameObject;
        shop.removeAdsButton = Btn("RemoveAdsButton", dialogue, shop.clickOnRemoveAdsButton).gameObject;
        Btn("SmallPackButton", dialogue, shop.clickonBuySmallPackButton);
        Btn("MediumPackButton", dialogue, shop.clickonBuyMediumPackButton);
        Btn("LargePackButton", dialogue, shop.clickonBuyLargePackButton);
        Btn("FreeCoinsButton", dialogue, shop.clickOnGetFreeCoins);
        return shop;
    }

    static void BuildLevelMap(GameObject levelSelection, LevelManager levelManager, MainMenu menu)
    {
        levelManager.loadingScreen = Img("LoadingScreen", levelSelection, 0, 0, false).gameObject;
        levelManager.pizza = Img("Pizza", levelManager.loadingScreen, 0, -500).gameObject;
        levelManager.pizza.AddComponent<Animation>();
        levelManager.pizzaPosition = Obj("PizzaPosition", levelManager.loadingScreen).transform;
        levelManager.loadingText = Label("LoadingText", levelManager.loadingScreen);
        levelManager.loadingItemsSprite = Arts("LoadingItem", 4);
        levelManager.imagePositions = Transforms(Points("LoadingItemPosition", levelManager.loadingScreen, -100, 100, 0, 100, 100, 100));
        levelManager.loadingItemsImage = new Image[3];
        // Three loading images at x -100, 0 and 100 match the three imagePositions, with four
        // sprites available for them.
        for (int i = 0; i < 3; i++) levelManager.loadingItemsImage[i] = Img("LoadingItem" + i, levelManager.loadingScreen, -100 + 100 * i, 100);

        GameObject firstPage = Obj("Levels1To20", levelSelection);
        GameObject secondPage = Obj("Levels21To40", levelSelection, 0, 0, false);
        menu.previousLevelsPanel = levelManager.previousLevelsPanel = firstPage;
        menu.nextLevelsPanel = levelManager.nextLevelsPanel = secondPage;
        // Chained assignments give the menu and the level manager the very same pages and buttons.
        menu.nextButton = levelManager.nextButton = Btn("NextButton", levelSelection, menu.nextLevelsBtnClick, 400, -400).gameObject;
        menu.previousButton = levelManager.previousButton = Btn("PreviousButton", levelSelection, menu.prevLevelsBtnClick, -400, -400, false).gameObject;
        Btn("HomeButton", levelSelection, menu.clickOnHomeButton, -400, 400);

        levelManager.level = new Level[Levels];
        for (int n = 1; n <= Levels; n++)
        {
            // Buttons form five columns 150 apart from x = -300 and four rows from y = 300 down to
            // -150, restarting on each page: level 20 lands at (300, -150) on the first page and
            // level 23 at (0, 300) on the second.
            Button button = Btn("Level" + n, n <= 20 ? firstPage : secondPage, null, ((n - 1) % 5) * 150 - 300, 300 - ((n - 1) % 20) / 5 * 150);
            button.enabled = false;
            button.gameObject.AddComponent<Animation>();
            Level level = button.gameObject.AddComponent<Level>();
            levelManager.level[n - 1] = level;
            level.levelManager = levelManager;
            level.star = Art("Star");
            level.completeLevelStone = Art("CompleteLevelStone");
            level.unlockLevelStone = Art("UnlockLevelStone");
            level.text = Label("Number", button.gameObject).gameObject;
            level.starParent = Obj("Stars", button.gameObject);
            level.starsImage = new Image[3];
            // Each level button gets three stars, at x -30, 0 and 30 and y = -40.
            for (int i = 0; i < 3; i++) level.starsImage[i] = Img("Star" + i, level.starParent, -30 + 30 * i, -40);
            Settings(level, n);
        }
    }

    /// <summary>
    /// Plain settings: level 1 has one customer; later levels bring more. Level 40 brings 10 patient
    /// ones, enough to fill every chair and bench unserved. Level 2 unlocks the lock over machine 5 by
    /// itself, level 3 makes machine 0 available to buy, levels 4 to 7 machines 1 to 4.
    /// </summary>
    static void Settings(Level level, int n)
    {
        level.levelNumber = n;
        // Integer division raises the count every eight levels: level 2 has 2, level 8 has 3,
        // level 39 has 6, and level 40 is fixed at 10.
        level.totalCustomers = n == 1 ? 1 : n == Levels ? 10 : 2 + n / 8;
        // The target is two fewer than the total, floored at 1: level 2 needs 1 of 2, level 39
        // needs 4 of 6, level 40 needs 8 of 10.
        level.targetCustomers = n == 1 ? 1 : Math.Max(1, level.totalCustomers - 2);
        // The level gets 120 seconds plus 40 per customer: level 1 gets 160 and level 40 gets 520.
        level.levelTime = 120 + 40 * level.totalCustomers;
        // Only the last level gives customers 150 instead of 60.
        level.timeOfcustomer = n == Levels ? 150 : 60;
        // Each value indexes the six locks in scene 1's UnlockingItemManager.objectsToUnlock:
        // level 4 gives 1 and level 7 gives 4.
        if (n == 2) level.indexesOfUnlockingItem = new[] { 5 };
        else if (n >= 3 && n <= 7) level.indexesOfUnlockingItem = new[] { n == 3 ? 0 : n - 3 };
        else level.indexesOfUnlockingItem = new int[0];
        // The count is taken from the array, so the two always agree.
        level.numberOfItemsToUnlockByThisLevel = level.indexesOfUnlockingItem.Length;
    }
}
