using UnityEngine;

/// <summary>
/// Shared animation state numbers and PlayerPrefs key names; changing a key string makes the game
/// read the saved value as absent.
/// </summary>
public class GameConstants  {
    /// <summary>
    /// Values 0 to 19 are animation state numbers and must stay unique.
    /// </summary>
    public static readonly int sitLeft = 0;
    public static readonly int sitFront = 1;
    public static readonly int sitRight = 2; //values of Customers
    public static readonly int sitBack = 3;//values of Customers
    public static readonly int readingLeft = 4;
    public static readonly int readingFront = 5;
    public static readonly int readingBack = 6;
    public static readonly int readingRight = 7;
    public static readonly int walkFront = 8;
    public static readonly int walkLeft = 9;
    public static readonly int walkRight = 10;
    public static readonly int walkDown = 11;
    public static readonly int idleFront = 12;
    public static readonly int idleBack = 13;
    public static readonly int idleLeft = 14;
    public static readonly int idleRight = 15;
    public static readonly int idleSitRight = 16;
    public static readonly int idleSitLeft = 17;
    public static readonly int idleSitFront = 18;
    public static readonly int idleSitBack = 19;
    /// <summary>
    /// PlayerPrefs key names follow; many are combined with a level number or index to form
    /// per-level keys.
    /// </summary>
    public static string isCoinsGiven = "IsCoinsGiven";//when you quit an game you got half coins after resume if given one time now no coins
    public static string gameMode = "GameMode";//gamemode
    public static string soundStatus = "SoundStatus"; //sound on or off
    public static string musicStatus = "MusicStatus";//music on or off
    public static readonly string stateOfPlayer = "State"; //variable for checking player state like idle; run
    public static string totalCoins = "TotalCoins"; // totalCoins
    public static string ticketTutorial = "ticketTutorial";//tutorial if show once then no
    public static string stampTutorial = "StampTotorial";//tutorial if show once then no
    public static string stampClickTutorial = "StampClickTutorial";//tutorial if show once then no
    public static string pressTotalForTicketMode = "PressTotalForTicketMode";//tutorial if show once then no
    public static string resturenItemToturial = "ResturentItemTotrila";//tutorial if show once then no
    public static string gamePlayNumber = "GamePlayNumber";//for rate us and not rate us

    public static string starsOfGamePlay = "StarsOfGamePlay";//for giving stars to gameplay
    public static string currentLevelOfCategoryNumber = "CurrentLevelOfCategoryNumber";//for level number in every category
    public static string unlockCrediteCardMachine = "unlockedCrediteCardMachine";
    public static string unlockScannerMachine = "unlockedScannerMachine";
    public static string unlockScanningMachine = "unlockedMobileScanningMachine";


    public static string tutorialStatus = "TutorialStatus";
    public static string isRobotDialogueShown = "isRobotDialogueShown";
    public static string isCandyDialogueShown = "isCandyDialogueShown";
    public static string rateUsDialogueStatus = "rateUsStatusDialogue";

    public static readonly string isRemoveAds = "isAdsRemoved";
    public static readonly string isunlockAll = "isunlockAll";

    //Inappn Prefrences

    public static string removeAdsPreferences = "removeadsPreference";
    public static string unlockEverythingPreferences = "unlockEverythingPreference";
    public static string coinPackOf100Preferences = "coins100Preference";
    public static string coinPackOf300Preferences = "coins300Preference";
    public static string coinPackOf700Preferences = "coins700Preference";
    public static string coinPackOf1500Preferences = "coins1500Preference";

    //Inapp ID's
    public static string  removeAds =                       "com.example.restaurantgame.removeads";
    public static string  unlockEverything =                "com.example.restaurantgame.unlockeverything";
    public static string coinPackOf300 =                    "com.example.restaurantgame.coins300";
    public static string coinPackOf1000 =                   "com.example.restaurantgame.coins1000";
    public static string coinPackOf1500 =                   "com.example.restaurantgame.coins1500";

    public static string checkForWatchVideo = "CheckForRewardedVideo"; //for watching video daily one time 50 coins

    //level Prefrences
    public static readonly string levelStar= "StarsOfLevel";//stars for giving on every level
    public static readonly string shouldLevelScreenActive = "ShouldLevelScreenActive";//level screen active only one time
    public static readonly string scrolValueConstant = "ScrolValueConstant";// for scrolling levels screen values

    //Gameplay Prefrences
    public static readonly string levelNumber = "LevelNumber";// for level number
    /// <summary>
    /// Prefix plus level number gives the count of item indexes saved for that level.
    /// </summary>
    public static readonly string levelNumberItemUnlock = "LevelNumberItemUnlock";//total numbers of locked items on Every Level
    /// <summary>
    /// Prefix plus level number plus position gives one index; level 1 position 2 reads
    /// "LevelNumberItemUnlockIndex12", which matches level 11 position 2 as well.
    /// </summary>
    public static readonly string levelNumberItemUnlockIndex = "LevelNumberItemUnlockIndex";//Index position on Every Level for Unlock
    public static readonly string timerOfLEvel = "TimeOfSelectedLEvel"; // playing time of Every Level
    public static readonly string selectedLevelTimeOfCustomer = "SelectedLevelTimeOfCustomer";// Time of Customer on Every level
    public static readonly string selectedLevelTargetCustomers = "SelectedLevelTargetCustomers"; // For Target of every Level
    public static readonly string selectedLevelTotalCustomers = "SelectedLevelTotalCustomers"; // Total Customer to serve On Every Level
    public static readonly string categoryNumber = "NumberForGiveDataToGP"; // For giving data to Google Play game Services
    public static readonly string modeNumber = "EnvoinmentEffectNumber"; // For giving data to Google Play game Services

    //Ads and Dialogue Counter
    public static readonly string adsCounter =  "AdsCounter";   // For AdsCounter on Every level
    public static readonly string dialogueCounter = "DialogueCounter"; // For Dialogue Counter on Every level

    public static readonly string totalScore = "TotalScore"; // For giving score to every Level on Complete

}
