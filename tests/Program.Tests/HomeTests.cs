/*
 * Tests for the home scene that drive it through `Run` scripts ("load", "wait", "click", "slide")
 * and check three things: UI text found with `GameObject.Find`, `PlayerPrefs` values, and the log
 * text that `Run` returns. Most tests set prefs, `GameManager` statics or `AppStore.Paid` first,
 * then load home, then wait briefly before clicking so the panels exist. The helpers turn scene
 * paths into transforms, label text or click commands. Store, restore, more-games, sound, about
 * and shop tests each open a panel from a home button and check what it shows, what it saves and
 * that it goes away afterwards.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HomeTests : WorldTest
{
    /// <summary>
    /// Path prefixes end in "/" so a child name can be appended directly, as in `Root +
    /// "Gold/Text"`.
    /// </summary>
    const string Root = "Canvas/homePanel/root/";
    const string Store = "Canvas/storePanel/root/";
    /// <summary>
    /// Has no trailing slash; callers add "/item(Clone)/..." themselves.
    /// </summary>
    const string Items = "Canvas/moreGamePanel/root/Scroll View/Viewport/Content";

    /// <summary>
    /// `GameObject.Find` only sees active objects, so a hidden or destroyed object gives null here
    /// instead of throwing.
    /// </summary>
    static Transform Find(string path) => GameObject.Find(path)?.transform;

    static string TextOf(string path) => GameObject.Find(path).GetComponent<Text>().text;

    /// <summary>
    /// The path is quoted because some paths contain spaces, such as "Scroll View" in `Items`.
    /// </summary>
    static string Click(string path) => Run("click \"" + path + "\"");

    [Fact]
    public void OpeningUnlocksLevelShowsGoldAndStoreButtonAndPlaysMusicAfterOneSecond()
    {
        // Gold is preset to 7 and `storeInitOk` is cleared, so the later asserts prove the scene
        // itself shows the gold and sets the flag.
        PlayerPrefs.SetInt("goldCount", 7);
        GameManager.storeInitOk = false;
        // At 0.9 s the music must not have started yet, and the extra 0.2 s wait below must start
        // it; together they bracket the one-second delay.
        var output = Run("load home\nwait 0.9");
        Assert.Contains("ads: request interstitial", output);
        Assert.DoesNotContain("mainMusic", output);
        Assert.Equal("7", TextOf(Root + "Gold/Text"));
        // `curLevel` was never set, so reading 1 instead of the default 0 shows that opening home
        // unlocks the first level.
        Assert.Equal(1, PlayerPrefs.GetInt("curLevel", 0));
        Assert.True(GameManager.storeInitOk);
        Assert.NotNull(Find(Root + "removeAd_btn"));
        Assert.Contains("[audio] play mainMusic (loop)", Run("wait 0.2"));
    }

    [Theory]
    [InlineData("English", "Restore purchase")]
    [InlineData("ChineseSimplified", "恢复购买")]
    public void RestoreTextIsEnglishOutsideChinese(string language, string text)
    {
        // Language is set before `Host.Reset` and the load, the same order the store-language test
        // uses.
        Language(language);
        Host.Reset();
        Run("load home\nwait 0.1");
        Assert.Equal(text, TextOf(Root + "reBuy_btn/Text"));
    }

    [Fact]
    public void HiedAndShowSwitchTheRoot()
    {
        Run("load home\nwait 0.1");
        // After `hied` the start button is no longer found as active; `show` makes it findable
        // again.
        homePanel.instance.hied();
        Assert.Null(Find(Root + "start_btn"));
        homePanel.instance.show();
        Assert.NotNull(Find(Root + "start_btn"));
    }

    [Fact]
    public void StartLoadsTheSavedLevelThroughLoading()
    {
        PlayerPrefs.SetInt("curLevel", 3);
        Run("load home\nwait 0.1");
        // The saved level 3 must come through: the click logs the loading scene, whose
        // `loadingText` is dots only, and a second later game3 loads with `cur_level` 3.
        var output = Click(Root + "start_btn") + Run("wait 0.5");
        Assert.Contains("[scene] loading", output);
        Assert.Matches(@"^\.+$", TextOf("Canvas/loadingText"));
        Assert.Contains("[scene] game3", Run("wait 1"));
        Assert.Equal(3, GameManager.cur_level);
    }

    [Fact]
    public void LoadingLeadsHomeWhenGoingHome()
    {
        Run("load home\nwait 0.1");
        // `cur_level` is set directly to 122, and loading the loading scene must then lead to
        // home; `[\s\S]*` lets the match cross the newlines between the two log lines.
        GameManager.cur_level = 122;
        var output = Run("load loading\nwait 1.2");
        Assert.Matches(@"\[scene\] loading[\s\S]*\[scene\] home", output);
    }

    [Theory]
    [InlineData("English", "Unlock the current level tip", "Remove AD")]
    [InlineData("Japanese", "現在のレベルのヒントのロックを解除", "広告を除く")]
    public void StoreShowsPricesAndTextsInTheSystemLanguage(string language, string detil1, string detil3)
    {
        Language(language);
        Host.Reset();
        Run("load home\nwait 0.1");
        Click(Root + "removeAd_btn");
        // Prices are the same in every language; only the detil texts change.
        Assert.Equal("$0.99", TextOf(Store + "curLevel_btn/Text"));
        Assert.Equal("$2.99", TextOf(Store + "allLevel_btn/Text"));
        Assert.Equal("$1.99", TextOf(Store + "Ad_btn/Text"));
        Assert.Equal(detil1, TextOf(Store + "detil1"));
        Assert.Equal(detil3, TextOf(Store + "detil3"));
    }

    [Theory]
    [InlineData("curLevel_btn", "magic_tips2")]
    [InlineData("allLevel_btn", "magic_alltips")]
    [InlineData("Ad_btn", "magic_ads")]
    public void StorePurchaseIsRefusedWhenUnpaidAndThePanelCloses(string button, string id)
    {
        Run("load home\nwait 0.1");
        Click(Root + "removeAd_btn");
        // The `InlineData` pairs each store button with the product id it logs; an unpaid tap must
        // write none of the reward keys checked below.
        Assert.Contains("store: purchase " + id + " not paid", Click(Store + button));
        Run("wait 0.5");
        Assert.Null(Find("Canvas/storePanel"));
        Assert.False(PlayerPrefs.HasKey("noAds") || PlayerPrefs.HasKey("allTips") || PlayerPrefs.HasKey("tip1"));
    }

    [Theory]
    [InlineData("curLevel_btn", "tip2")]
    [InlineData("allLevel_btn", "allTips")]
    [InlineData("Ad_btn", "noAds")]
    public void StorePurchaseIsAppliedWhenPaid(string button, string pref)
    {
        AppStore.Paid = true;
        // With `curLevel` 2, the current-level button must write `tip2`, so the key name follows
        // the saved level.
        PlayerPrefs.SetInt("curLevel", 2);
        Run("load home\nwait 0.1");
        Click(Root + "removeAd_btn");
        var output = Click(Store + button);
        Assert.Contains("paid", output);
        Assert.Equal(1, PlayerPrefs.GetInt(pref, 0));
    }

    [Fact]
    public void StoreTakesOnlyTheFirstTap()
    {
        AppStore.Paid = true;
        Run("load home\nwait 0.1");
        Click(Root + "removeAd_btn");
        // The first paid tap is taken; the second tap on another button must log nothing for its
        // product and leave `allTips` at 0.
        Click(Store + "Ad_btn");
        Assert.DoesNotContain("magic_alltips", Click(Store + "allLevel_btn"));
        Assert.Equal(0, PlayerPrefs.GetInt("allTips", 0));
    }

    [Fact]
    public void PaidAdsRemovalHidesTheBanner()
    {
        AppStore.Paid = true;
        Run("load home\nwait 0.1");
        Click(Root + "removeAd_btn");
        Assert.Contains("ads: hide banner", Click(Store + "Ad_btn"));
    }

    /// <summary>
    /// The store is reopened for each button because a purchase closes it; the 0.5 s wait lets it
    /// close before the next click.
    /// </summary>
    void BuyAll()
    {
        foreach (var button in new[] { "curLevel_btn", "allLevel_btn", "Ad_btn" })
        {
            Click(Root + "removeAd_btn");
            Click(Store + button);
            Run("wait 0.5");
        }
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void RestoreBringsBackBoughtItemsButNotTheLevelTip(bool fromStore)
    {
        AppStore.Paid = true;
        Run("load home\nwait 0.1");
        BuyAll();
        // `jieshao_btn` deletes every pref (see `IntroButtonDeletesAllPrefs`), so the `noAds`
        // check confirms the purchases are gone before restoring.
        Click(Root + "jieshao_btn");
        Assert.False(PlayerPrefs.HasKey("noAds"));
        if (fromStore)
        {
            Click(Root + "removeAd_btn");
            Click(Store + "reStore_btn");
        }
        else
        {
            Click(Root + "reBuy_btn");
        }
        Run("wait 0.5");
        // Restoring from either the home button or the store must give back `noAds` and `allTips`.
        // It must not give back `tip1`, which `BuyAll` bought on level 1. Both the waiting panel
        // and the store must be gone afterwards.
        Assert.Equal(1, PlayerPrefs.GetInt("noAds", 0));
        Assert.Equal(1, PlayerPrefs.GetInt("allTips", 0));
        Assert.False(PlayerPrefs.HasKey("tip1"));
        Assert.Null(Find("Canvas/waitingPanel"));
        Assert.Null(Find("Canvas/storePanel"));
    }

    [Fact]
    public void RestoreWhenUnpaidGivesNothingAndClosesTheWaitingPanel()
    {
        Run("load home\nwait 0.1");
        // With `AppStore.Paid` left false, restore logs that nothing came back and writes no
        // prefs.
        Assert.Contains("store: restore nothing", Click(Root + "reBuy_btn"));
        Run("wait 0.1");
        Assert.Null(Find("Canvas/waitingPanel"));
        Assert.False(PlayerPrefs.HasKey("noAds"));
    }

    [Fact]
    public void MoreGamesListsTheServersGamesAndOpensTheirAddresses()
    {
        Run("load home\nwait 0.1");
        Click(Root + "MoreGame_btn");
        Run("wait 0.5");
        Assert.Equal("More Games", TextOf("Canvas/moreGamePanel/root/biaoti"));
        var content = Find(Items);
        // The server list gives three items; the third item's first child carries the sprite named
        // "3".
        Assert.Equal(3, content.childCount);
        Assert.Equal("3", content.GetChild(2).GetChild(0).GetComponent<Image>().sprite.name);
        Assert.Equal("Go", TextOf(Items + "/item(Clone)/1/goto/Text"));
        // All clones are named "item(Clone)", so a path with that name reaches the first one.
        // Renaming the third child makes its path unique so its goto button can be clicked.
        Assert.Contains("[OpenURL] https://example.com/game1", Click(Items + "/item(Clone)/1"));
        content.GetChild(2).name = "third";
        Assert.Contains("[OpenURL] https://example.com/game3", Click(Items + "/third/3/goto"));
        Click("Canvas/moreGamePanel/root/close");
        Run("wait 0.5");
        Assert.Null(Find("Canvas/moreGamePanel"));
    }

    [Fact]
    public void MoreGamesSecondOpenUsesTheListAlreadyLoaded()
    {
        Run("load home\nwait 0.1");
        Click(Root + "MoreGame_btn");
        Run("wait 0.5");
        Click("Canvas/moreGamePanel/root/close");
        Run("wait 0.5");
        var output = Click(Root + "MoreGame_btn");
        // No "[WWW]" line on the second open, and still three children, shows the list was neither
        // fetched again nor duplicated.
        Assert.DoesNotContain("[WWW]", output);
        Assert.Equal(3, Find(Items).childCount);
    }

    [Fact]
    public void MoreGamesWithoutTheServerOpensTheNoNetPanel()
    {
        // `UNITY_URL_MAP` points the server's address prefix at a file location under
        // `Host.RootPath` that does not exist, so the list request fails.
        Environment.SetEnvironmentVariable("UNITY_URL_MAP", "http://203.0.113.10/=file://" + Path.Combine(Host.RootPath, "missing") + "/");
        Run("load home\nwait 0.1");
        Click(Root + "MoreGame_btn");
        Run("wait 0.5");
        Assert.NotNull(Find("Canvas/noNetPanel"));
        Assert.Null(Find("Canvas/moreGamePanel"));
    }

    [Theory]
    [InlineData("dianZan_btn", "https://store.example/app/review")]
    [InlineData("facebook_btn", "https://www.facebook.com/rentadorgame/")]
    [InlineData("weibo_btn", "http://weibo.com/rentador22")]
    public void ButtonsOpenTheirAddresses(string button, string url)
    {
        Run("load home\nwait 0.1");
        Assert.Contains("[OpenURL] " + url, Click(Root + button));
    }

    [Fact]
    public void SoundPanelShowsAndSavesBothVolumes()
    {
        PlayerPrefs.SetFloat("mainVolume", 0.5f);
        PlayerPrefs.SetFloat("effectVolume", 0.3f);
        Run("load home\nwait 0.1");
        Click(Root + "voice_btn");
        const string panel = "Canvas/homePanel/voicePanel/root/";
        // The sliders must start at the saved volumes 0.5 and 0.3; sliding writes the prefs at
        // once.
        Assert.Equal(0.5f, Find(panel + "mainVoice").GetComponent<Slider>().value);
        Assert.Equal(0.3f, Find(panel + "effectVoice").GetComponent<Slider>().value);
        Run("slide " + panel + "mainVoice 0.4\nslide " + panel + "effectVoice 0.2");
        Assert.Equal(0.4f, PlayerPrefs.GetFloat("mainVolume"));
        Assert.Equal(0.2f, PlayerPrefs.GetFloat("effectVolume"));
        // Music is replayed at the new main volume, and the close button's sound uses the new
        // effect volume 0.2.
        Assert.Contains("[audio] play mainMusic (loop) volume 0.4", Run("wait 1"));
        Assert.Contains("btnCommon volume 0.2", Click(panel + "close"));
        Run("wait 0.1");
        Assert.Null(Find("Canvas/homePanel/voicePanel"));
    }

    [Fact]
    public void AboutPanelIsDestroyedByItsReturnButton()
    {
        Run("load home\nwait 0.1");
        Click(Root + "about_btn");
        Run("wait 0.1");
        Click("Canvas/homePanel/aboutPanel/return");
        Run("wait 0.1");
        // `Transform.Find` also finds inactive children, so null here means the about panel was
        // destroyed, not just hidden.
        Assert.Null(Find("Canvas/homePanel").Find("aboutPanel"));
    }

    [Theory]
    [InlineData("Store_btn")]
    [InlineData("Gold/add")]
    public void ShopPanelShowsItsTexts_ATapClosesIt_NoPurchase(string button)
    {
        Run("load home\nwait 0.1");
        // Both the store button and the add-gold button open the same shop panel; tapping gold
        // only plays the button sound, closes the panel and grants no gold.
        Click(Root + button);
        const string panel = "Canvas/homePanel/shopPanel/root/";
        Assert.Equal("Get 100 gold coins", TextOf(panel + "detil1"));
        Assert.Equal("Send the author 999 roses", TextOf(panel + "detil3"));
        Assert.Contains("btnCommon", Click(panel + "gold_btn"));
        Run("wait 0.5");
        Assert.Null(Find("Canvas/homePanel").Find("shopPanel"));
        Assert.Equal(0, PlayerPrefs.GetInt("goldCount", 0));
    }

    [Fact]
    public void IntroButtonDeletesAllPrefs()
    {
        PlayerPrefs.SetInt("goldCount", 5);
        PlayerPrefs.SetFloat("mainVolume", 0.5f);
        Run("load home\nwait 0.1");
        Click(Root + "jieshao_btn");
        Assert.False(PlayerPrefs.HasKey("goldCount"));
        // `curLevel`, which loading home sets to 1, is deleted along with the preset keys.
        Assert.False(PlayerPrefs.HasKey("curLevel"));
        Assert.False(PlayerPrefs.HasKey("mainVolume"));
    }
}
