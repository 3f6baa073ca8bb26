/*
 * Drives scene 0 through the Game base class: the first launch, settings, the about, shop and exit
 * dialogues, the paged level map, level loading and the coin store. Effects are read from saved
 * PlayerPrefs values, sprites and positions of named objects, the printed log and the engine's
 * quit flag. Tests that do not load the scene themselves start from the menu already shown.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Scene 0: the menu, level map and shop.</summary>
public class MenuTests : Game
{
    [Fact]
    public void OpeningTheGameGivesCoinsOnceAndPlaysMenuMusic()
    {
        // Sound is switched off before loading, so the menu must show the sound-off image.
        PlayerPrefs.SetInt(GameConstants.soundStatus, 0);
        Engine.LoadScene(0);
        MainMenu menu = Find<MainMenu>("Menu");
        Do("wait 3");
        // The first launch gives 200 coins.
        Assert.Equal(200, Coins);
        Assert.Equal(Find("PlayButtonPosition0").transform.position.y, Find("PlayButton").transform.position.y);
        Assert.True(Find<Animation>("PlayButton").isPlaying);
        Assert.Same(menu.soundImages[1], menu.sound.sprite);
        Assert.Same(menu.musicImages[0], menu.music.sprite);
        Assert.Contains("[ads] initialized", printed.ToString());
        Assert.Same(SoundManager._instance.mainMenuMusic, SoundManager._instance.musicAudioSource.clip);
        Assert.True(SoundManager._instance.musicAudioSource.isPlaying);

        // A saved balance of 50 survives a reload, so the 200 coins are given only once.
        PlayerPrefs.SetInt(GameConstants.totalCoins, 50);
        Engine.LoadScene(0);
        Do("wait 1");
        Assert.Equal(50, Coins);
    }

    [Fact]
    public void SettingsFanOutAndToggleSoundAndMusic()
    {
        MainMenu menu = Find<MainMenu>("Menu");
        AudioSource sounds = SoundManager._instance.soundAudioSource;
        Do("tap SettingsButton", "wait 0.5");
        // Opening settings moves the sound button to its first fan-out position.
        Assert.Equal(Find("SettingsPosition0").transform.position.y, Find("SoundButton").transform.position.y);

        Do("tap SoundButton", "wait 0.5");
        Assert.Equal(0, PlayerPrefs.GetInt(GameConstants.soundStatus));
        Assert.Same(menu.soundImages[1], menu.sound.sprite);
        // Toggling closes the fan, so the sound button can no longer be found.
        Assert.Null(Find("SoundButton"));
        int played = sounds.oneShotsPlayed;
        Do("tap SettingsButton", "wait 0.5");
        // With sound off, the tap on settings plays no one-shot sound.
        Assert.Equal(played, sounds.oneShotsPlayed);

        Do("tap MusicButton", "wait 0.5");
        Assert.Equal(0, PlayerPrefs.GetInt(GameConstants.musicStatus));
        Assert.Same(menu.musicImages[1], menu.music.sprite);
        Assert.False(SoundManager._instance.musicAudioSource.isPlaying);
        // A second music tap switches music back on.
        Do("tap SettingsButton", "wait 0.5", "tap MusicButton");
        Assert.True(SoundManager._instance.musicAudioSource.isPlaying);
    }

    [Fact]
    public void AboutAndShopOpenAndCloseAndLinksOpen()
    {
        Do("tap ShopButton", "wait 0.5");
        // A dialogue counts as open when it has slid to y 0.
        Assert.Equal(0f, Find("ShopDialogue").transform.position.y);
        Do("tap ShopClose", "wait 0.5");
        Assert.Null(Find("ShopDialogue"));

        Do("tap SettingsButton", "wait 0.5", "tap AboutButton", "wait 0.5", "tap PrivacyButton", "tap ConsentButton");
        // The privacy and more-apps buttons only log an open-URL request. The consent button opens
        // a consent dialog on top of the about dialogue.
        Assert.Contains("Open URL: https://example.com/privacy", printed.ToString());
        Assert.NotNull(Find("ConsentDialog"));
        Do("tap AboutClose", "wait 0.5", "tap SettingsButton", "wait 0.5", "tap MoreAppsButton");
        Assert.Null(Find("AboutDialogue"));
        Assert.Contains("Open URL: https://play.google.com/store/apps/dev", printed.ToString());
    }

    [Fact]
    public void EscapeAsksBeforeQuitting()
    {
        Do("key Escape", "wait 0.5");
        Assert.Equal(0f, Find("ExitDialogue").transform.position.y);
        Do("tap PlayOnButton", "wait 0.5");
        Assert.Null(Find("ExitDialogue"));
        // Play on closes the dialogue without asking the engine to quit. Only the quit button does
        // that.
        Assert.False(Engine.quitRequested);
        Do("key Escape", "wait 0.5", "tap QuitButton");
        Assert.True(Engine.quitRequested);
    }

    [Fact]
    public void LevelMapShowsProgressAndTurnsPages()
    {
        // Progress is set to level 2, and level 1 is saved with two stars.
        Returning(2);
        PlayerPrefs.SetInt(GameConstants.levelStar + 1, 2);
        Do("tap PlayButton");
        Assert.Null(Find("Menu"));
        Level first = Find<Level>("Level1");
        // Two stars fill images 0 and 1 with the star sprite and leave image 2 unfilled.
        Assert.Same(first.star, first.starsImage[1].sprite);
        Assert.NotSame(first.star, first.starsImage[2].sprite);
        // Only the furthest unlocked level animates. Level 3 is locked and shows no number.
        Assert.True(Find<Animation>("Level2").isPlaying);
        Assert.False(Find<Animation>("Level1").isPlaying);
        Assert.Equal("2", Text("Level2/Number"));
        Assert.Null(Find("Level3/Number"));

        Do("tap Level3", "wait 1");
        // A locked level does not load.
        Assert.Null(Find("LoadingScreen"));
        Do("tap NextButton");
        // The next page swaps levels 1 onwards for levels starting at 21.
        Assert.NotNull(Find("Level21"));
        Assert.Null(Find("Level1"));
        Do("tap PreviousButton", "tap HomeButton");
        Assert.NotNull(Find("Menu"));
        // No shop appears on this first return home. It appears only in the later round trip
        // below.
        Assert.Null(Find("ShopDialogue"));
        Do("tap PlayButton", "tap HomeButton", "tap PlayButton");
        Assert.NotNull(Find("ShopDialogue"));
    }

    [Fact]
    public void MapOpensOnPageTwoOnceLevel21IsUnlocked()
    {
        Returning(21);
        Do("tap PlayButton");
        Assert.NotNull(Find("Level21"));
        Assert.Null(Find("Level20"));
    }

    [Fact]
    public void ChoosingALevelSavesItsSettingsAndLoadsIt()
    {
        Do("tap PlayButton", "tap Level1", "wait 1");
        // Choosing a level saves its number and its customer count before the scene loads.
        Assert.Equal(1, PlayerPrefs.GetInt(GameConstants.levelNumber));
        Assert.Equal(1, PlayerPrefs.GetInt(GameConstants.selectedLevelTotalCustomers));
        Assert.NotNull(Find("LoadingScreen"));
        Do("wait 8");
        // Eight seconds in, the level scene is still loading. It is in place by ten seconds.
        Assert.Null(Find("GameManager"));
        Do("wait 2");
        Assert.Equal(1, Level.levelNumber);
    }

    [Fact]
    public void LoopingElementMovesAndCyclesSprites()
    {
        AnimationScript loop = Find<AnimationScript>("Balloon");
        Image image = Find<Image>("Balloon");
        Do("wait 0.1");
        float start = loop.transform.position.x;
        Do("wait 0.6");
        Sprite shown = image.sprite;
        Do("wait 1.5");
        // The balloon moves right and changes sprite. After about 8.7 s in all it is back within
        // 200 of its start, so it loops.
        Assert.True(loop.transform.position.x > start);
        Assert.NotSame(shown, image.sprite);
        Do("wait 6.5");
        Assert.True(loop.transform.position.x < start + 200);
    }

    [Fact]
    public void UnpaidStoreChangesNothingAndPaidOneDelivers()
    {
        // With the store answering unpaid, none of the three purchases changes coins or flags.
        Do("wait 0.1", "tap ShopButton", "wait 0.5", "tap SmallPackButton", "tap UnlockAllButton", "tap RemoveAdsButton", "wait 3");
        Assert.Equal(200, Coins);
        Assert.Equal(0, PlayerPrefs.GetInt(GameConstants.isunlockAll));
        Assert.Equal(0, PlayerPrefs.GetInt(GameConstants.isRemoveAds));

        // Once purchases answer paid, the small pack adds 300 coins. Unlock-all and remove-ads are
        // saved as 1 and their buttons are disabled.
        GSSInAppPurchases.answerPaid = true;
        Do("tap SmallPackButton", "tap UnlockAllButton", "tap RemoveAdsButton", "wait 3");
        Assert.Equal(500, Coins);
        Assert.Equal("500", Text("ShopCoins"));
        Assert.Equal(1, PlayerPrefs.GetInt(GameConstants.isunlockAll));
        Assert.False(Find<Button>("UnlockAllButton").enabled);
        Assert.Equal(1, PlayerPrefs.GetInt(GameConstants.isRemoveAds));
        Assert.False(Find<Button>("RemoveAdsButton").enabled);
    }

    [Fact]
    public void FreeCoinsVideoAddsTwenty()
    {
        Do("wait 0.1", "tap ShopButton", "wait 0.5", "tap FreeCoinsButton");
        Assert.Equal(220, Coins);
        Assert.Equal("220", Text("ShopCoins"));

        // A video closed early gives no reward.
        ConsoliAds.closedEarly = true;
        Do("tap FreeCoinsButton");
        Assert.Equal(220, Coins);
    }
}
