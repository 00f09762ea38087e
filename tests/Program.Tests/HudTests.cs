/*
 * Tests for the in-level HUD on Canvas_ui and its bag bar, using `Run` scripts that also build
 * scene objects with "new path Component field=value" lines. `Get` builds a two-item `GetItem_op`
 * and clicks both items. `Put` builds a `putItem_op` that expects g1_wenjuhe. `Level` sets
 * `GameManager.cur_level` before loading that game scene. Picked-up items are then followed
 * through three places: slot children under `Bag`, `gameSceneManager.instance.itemList` and the
 * comma-joined `Inventory_<level>` pref. Several tests repeat the checks on the older HUD, loaded
 * with "load game_old".
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HudTests : WorldTest
{
    const string Bag = "itemRoot/root/Viewport/root";
    /// <summary>
    /// Opens the bag and waits 0.6 s; the bag-bar test shows the slide-in reaches its end position
    /// within that time.
    /// </summary>
    const string Open = "click Canvas_ui/beibao\nwait 0.6\n";
    const string Slot = "click Canvas_ui/" + Bag + "/";
    /// <summary>
    /// The hidden `itemRoot/g1_wenjuhe` image is what becomes active once the right item is used on
    /// the "click" target.
    /// </summary>
    const string Put = "new Canvas_scene/put putItem_op putItem_op.useItems=g1_wenjuhe\nnew Canvas_scene/put/click Image\n" +
        "new Canvas_scene/put/itemRoot/g1_wenjuhe Image GameObject.active=false\n";

    /// <summary>
    /// The two items sit at mask/item and mask1/item and are clicked after a 0.1 s wait. `keep2`
    /// sets `dontDestoryItemByLoad2`, which the cross-level test uses to keep the second item when
    /// another level loads.
    /// </summary>
    static string Get(string a, string b, bool keep2 = false) =>
        "new Canvas_scene/get GetItem_op GetItem_op.itemCount=2 GetItem_op.GetItemName1=" + a + " GetItem_op.GetItemName2=" + b +
        " GetItem_op.dontDestoryItemByLoad2=" + (keep2 ? "true" : "false") + "\nnew Canvas_scene/get/mask/item Image\n" +
        "new Canvas_scene/get/itemGet Image\nnew Canvas_scene/get/mask1/item Image\nnew Canvas_scene/get/itemGet1 Image\nwait 0.1\n" +
        "click Canvas_scene/get/mask/item\nclick Canvas_scene/get/mask1/item\n";

    static string Level(int n, string script = "")
    {
        // Set before the load because the scene keys its saved inventory by this level, for
        // example `Inventory_1`.
        GameManager.cur_level = n;
        return Run("load game" + n + "\n" + script);
    }

    /// <summary>
    /// `Transform.Find` reaches inactive children, so `Shown` can report false for a hidden object
    /// without throwing; it reads only the object's own active flag.
    /// </summary>
    static Transform Ui(string path) => GameObject.Find("Canvas_ui").transform.Find(path);
    static bool Shown(string path) => Ui(path).gameObject.activeSelf;
    /// <summary>
    /// Slot names in child order, which is the order items were added.
    /// </summary>
    static string[] Slots() => Ui(Bag).Cast<Transform>().Select(t => t.name).ToArray();
    static string Icon(string item) => Ui(Bag + "/" + item + "/daoju").GetComponent<Image>().sprite.name;
    static GameObject Panel(string name) => GameObject.Find("Canvas_scene/PanelRoot/" + name);

    [Fact]
    public void Opening_ShowsGold_SettingsSlideAwayAfter10s_SettingBringsBack_ShouqiHides()
    {
        PlayerPrefs.SetInt("goldCount", 5);
        Level(1, "wait 9.8");
        // With 5 gold the button reads "X5". The settings bar is still in at 9.8 s and has slid to
        // x -550 by 10.6 s, with root2 at y 338.
        Assert.Equal("X5", Ui("mask/root/Button_Gold/Text").GetComponent<Text>().text);
        Assert.Equal(-40.8f, Ui("mask/root").localPosition.x, 2);
        Run("wait 0.8");
        Assert.Equal(-550f, Ui("mask/root").localPosition.x, 2);
        Assert.Equal(338f, Ui("mask/root2").localPosition.y, 2);
        Assert.True(Shown("Button_setting"));
        // The setting button brings both bars back (x -40.8, y 71) and hides itself; shouqi slides
        // them away again.
        Run("click Canvas_ui/Button_setting\nwait 0.6");
        Assert.Equal(-40.8f, Ui("mask/root").localPosition.x, 2);
        Assert.Equal(71f, Ui("mask/root2").localPosition.y, 2);
        Assert.False(Shown("Button_setting"));
        Run("click Canvas_ui/mask/root/shouqi\nwait 0.6");
        Assert.Equal(-550f, Ui("mask/root").localPosition.x, 2);
        Assert.True(Shown("Button_setting"));
    }

    [Fact]
    public void LevelZero_HidesSettingsHelpAndVideo()
    {
        // Level 0 hides settings, help and video but keeps the bag button.
        Level(0, "wait 11");
        Assert.False(Shown("Button_setting") || Shown("mask/root") || Shown("mask/root2") || Shown("Button_help") || Shown("Button_vedio"));
        Assert.True(Shown("beibao"));
    }

    [Theory, InlineData(true), InlineData(false)]
    public void Help_ShowsLevelTipWhenBought_ElseStore(bool bought)
    {
        // Buying the level-1 tip (`tip1`) decides between the tip panel, whose text must equal
        // `GameTIshi.getInfo(1)`, and the store.
        if (bought) PlayerPrefs.SetInt("tip1", 1);
        Level(1, "click Canvas_ui/Button_help\nwait 0.5");
        Assert.Equal(bought, GameObject.Find("Canvas_ui/tipPanel") != null);
        Assert.Equal(!bought, GameObject.Find("Canvas_ui/storePanel") != null);
        if (bought) Assert.Equal(GameTIshi.getInfo(1), Ui("tipPanel/root/Text").GetComponent<Text>().text);
    }

    [Fact]
    public void Home_HidesBanner_GoesThroughLoadingToHome()
    {
        // Starting from home reaches game1 through the real start flow; the HUD home button then
        // hides the banner and goes through loading back to home.
        Run("load home\nwait 1.5\nclick Canvas/homePanel/root/start_btn\nwait 2");
        Assert.Equal("game1", Host.SceneName);
        var output = Run("click Canvas_ui/mask/root/Button_home\nwait 3");
        Assert.Contains("ads: hide banner", output);
        Assert.Contains("[scene] loading", output);
        Assert.Equal("home", Host.SceneName);
        Assert.NotNull(GameObject.Find("Canvas/homePanel"));
    }

    [Theory, InlineData(false), InlineData(true)]
    public void RemoveAdRateMoreGamesSound_AsOnHome_PurchaseOnlyWhenPaid(bool paid)
    {
        AppStore.Paid = paid;
        var output = Level(1, "click Canvas_ui/mask/root/Button_removeAD\nclick Canvas_ui/mask/root/Button_dianzan\n" +
            "click Canvas_ui/mask/root2/more_game\nclick Canvas_ui/mask/root2/Button_voice\nwait 1\nslide Canvas_ui/voicePanel/root/mainVoice 0.3");
        // The HUD buttons behave as on home; `noAds` is written only when `AppStore.Paid` is true,
        // and the slider saves `mainVolume` (compared to 3 places).
        Assert.Equal(paid ? 1 : 0, PlayerPrefs.GetInt("noAds", 0));
        Assert.Contains("[OpenURL] https://store.example/app/review", output);
        Assert.NotNull(GameObject.Find("Canvas_ui/moreGamePanel/root/Scroll View/Viewport/Content/item(Clone)"));
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("mainVolume", 1), 3);
    }

    [Fact]
    public void VideoButtonOnlyWhileAdReady_GoldAndVideoOpenAdPanel()
    {
        Level(1, "wait 1.1");
        // The video button follows `Advertisement.ready`, showing or hiding within about 1.1 s of
        // a change; the gold button opens the same ad panel whether or not an ad is ready.
        Assert.False(Shown("Button_vedio/Button"));
        UnityEngine.Advertisements.Advertisement.ready = true;
        Run("wait 1.1\nclick Canvas_ui/Button_vedio/Button\nwait 0.1");
        Assert.NotNull(GameObject.Find("Canvas_ui/ADPanel"));
        UnityEngine.Advertisements.Advertisement.ready = false;
        Run("click Canvas_ui/ADPanel/return\nwait 1.1");
        Assert.False(Shown("Button_vedio/Button"));
        Assert.Null(GameObject.Find("Canvas_ui/ADPanel"));
        Run("click Canvas_ui/mask/root/Button_Gold\nwait 0.1");
        Assert.NotNull(GameObject.Find("Canvas_ui/ADPanel"));
    }

    [Fact]
    public void BagBar_OpensAndClosesWithItsSlide()
    {
        Level(1, "click Canvas_ui/beibao\nwait 0.2");
        // At 0.2 s the bar is visible but huiqu is not; by 0.6 s it sits at x 521 and huiqu shows.
        // Closing slides it to 655 and swaps the open button back.
        Assert.True(Shown("itemRoot") && Shown("openBeibao") && !Shown("beibao") && !Shown("itemRoot/huiqu"));
        Run("wait 0.4");
        Assert.Equal(521f, Ui("itemRoot").localPosition.x, 2);
        Assert.True(Shown("itemRoot/huiqu"));
        Run("click Canvas_ui/itemRoot/huiqu\nwait 0.6");
        Assert.Equal(655f, Ui("itemRoot").localPosition.x, 2);
        Assert.True(!Shown("itemRoot") && !Shown("openBeibao") && Shown("beibao"));
        Run(Open + "click Canvas_ui/openBeibao\nwait 0.6");
        Assert.False(Shown("itemRoot"));
    }

    [Fact]
    public void PickUp_Saved_FliesToBag_GetsSlotAndIconOrDefault()
    {
        Level(1, Get("g1_wenjuhe", "nosuch") + "wait 0.4");
        // The pick-up is saved at once in pick order, while the flying clone is still scaled above
        // 1 and before any slot exists; slots appear only after it lands.
        Assert.Equal("g1_wenjuhe,nosuch", PlayerPrefs.GetString("Inventory_1"));
        Assert.True(Ui("itemGet(Clone)").localScale.x > 1);
        Assert.Empty(Slots());
        Run("wait 0.8");
        Assert.Null(Ui("itemGet(Clone)"));
        Assert.Equal(new[] { "g1_wenjuhe", "nosuch" }, Slots());
        Assert.Equal(new[] { "g1_wenjuhe", "nosuch" }, gameSceneManager.instance.itemList);
        Assert.Equal("g1_wenjuhe", Icon("g1_wenjuhe"));
        // An item with no sprite of its own gets the "default" icon.
        Assert.Equal("default", Icon("nosuch"));
    }

    [Fact]
    public void UseItem_RemovesSlotAndSavedItem_WrongItemDoesNothing()
    {
        // Selecting nosuch and tapping the lock must do nothing; the put image stays hidden and
        // both slots stay.
        Level(1, Get("g1_wenjuhe", "nosuch") + "wait 1.2\n" + Put + Open + Slot + "nosuch\nclick Canvas_scene/put/click\nwait 0.1");
        Assert.Equal(2, Slots().Length);
        Assert.Null(GameObject.Find("Canvas_scene/put/itemRoot/g1_wenjuhe"));
        Run(Slot + "g1_wenjuhe\nclick Canvas_scene/put/click\nwait 0.1");
        Assert.NotNull(GameObject.Find("Canvas_scene/put/itemRoot/g1_wenjuhe"));
        Assert.Equal(new[] { "nosuch" }, Slots());
        Assert.Equal(new[] { "nosuch" }, gameSceneManager.instance.itemList);
        // Using g1_wenjuhe removes it from the slots, the list and the saved string, sets
        // `PutItem_g1_wenjuhe`, and clears the selection.
        Assert.Equal("nosuch", PlayerPrefs.GetString("Inventory_1"));
        Assert.Equal(1, PlayerPrefs.GetInt("PutItem_g1_wenjuhe"));
        Assert.Null(gameSceneManager.instance.GetSelectOBJ());
    }

    [Fact]
    public void Select_OneHighlight_Reported_OpensItsPanel_ZhiZooms_ClosesTheOther()
    {
        Level(1, Get("g1_wenjuhe", "zhi") + "wait 1.2\n" + Open + Slot + "g1_wenjuhe\nwait 0.5");
        Assert.Equal("g1_wenjuhe", gameSceneManager.instance.GetSelectOBJ().name);
        // Only the selected slot shows `Image_jihuo`, and selecting opens the panel
        // `Event_<item>`.
        Assert.True(Shown(Bag + "/g1_wenjuhe/Image_jihuo"));
        var wenjuhe = Panel("Event_g1_wenjuhe");
        Assert.NotNull(wenjuhe);
        Run(Slot + "zhi\nwait 0.5");
        Assert.Equal("zhi", gameSceneManager.instance.GetSelectOBJ().name);
        Assert.False(Shown(Bag + "/g1_wenjuhe/Image_jihuo"));
        Assert.True(Shown(Bag + "/zhi/Image_jihuo"));
        // Selecting another item hides, but keeps, the previous item's panel; zhi's panel shows
        // the zhi sprite at root scale 1 after 0.5 s.
        Assert.False(wenjuhe.activeSelf);
        Assert.Equal("zhi", GameObject.Find("Canvas_scene/PanelRoot/Event_zhi/root/image").GetComponent<Image>().sprite.name);
        Assert.Equal(1f, Panel("Event_zhi").transform.Find("root").localScale.x, 2);
        Run("click Canvas_scene/PanelRoot/Event_zhi/return\nwait 0.5");
        // `GameObject.Find` misses inactive objects, so null only shows the panel is no longer
        // active.
        Assert.Null(Panel("Event_zhi"));
    }

    [Fact]
    public void Level3_LookButtons_OpenTheirPanel_OtherPanelCloses()
    {
        Level(3, Get("g3_hongfz", "g3_muban") + "wait 1.2\n" + Open);
        // On level 3 the look button shows for g3_hongfz but not for g3_muban; pressing it opens
        // that item's panel.
        Assert.True(Shown(Bag + "/g3_hongfz/look"));
        Assert.False(Shown(Bag + "/g3_muban/look"));
        Run(Slot + "g3_hongfz/look\nwait 0.5");
        var hongfz = Panel("Event_g3_hongfz");
        Assert.NotNull(hongfz);
        Run(Slot + "g3_muban\nwait 0.5");
        Assert.NotNull(Panel("Event_g3_muban"));
        Assert.False(hongfz.activeSelf);
    }

    [Fact]
    public void RebuildBag_FromSceneList_Level3KeepsLookButtons()
    {
        Level(3);
        foreach (var item in new[] { "g3_hongfz", "zhi" }) gameSceneManager.instance.getItem(item);
        // Adding to `itemList` directly and then rebuilding twice must give one slot per list
        // entry, with no duplicates.
        gameSceneManager.instance.itemList.Add("g3_lvfz");
        uiManager.instance.updataItemList();
        uiManager.instance.updataItemList();
        gameSceneManager.instance.getItem("g3_muban");
        Run(Open + Slot + "g3_lvfz/look\nwait 0.5");
        Assert.Equal(new[] { "g3_hongfz", "zhi", "g3_lvfz", "g3_muban" }, Slots());
        // Four slots give height 386; the older HUD test gets 292 for three slots, 94 less.
        Assert.Equal(386f, ((RectTransform)Ui(Bag)).sizeDelta.y);
        Assert.Equal("zhi", Icon("zhi"));
        Assert.True(Shown(Bag + "/g3_hongfz/look"));
        Assert.NotNull(Panel("Event_g3_lvfz"));
    }

    [Fact]
    public void OlderHud_PickUpSaved_SelectOpensPanel_UseRemovesSlot()
    {
        // The older HUD is loaded over level 1; its panel for L1_lazhu is named `Event_lazhu`.
        Level(1, "load game_old\n" + Get("L1_lazhu", "g1_wenjuhe") + "wait 1.2\n" + Put + Open + Slot + "L1_lazhu\nwait 0.5");
        Assert.Equal("L1_lazhu,g1_wenjuhe", PlayerPrefs.GetString("Inventory_1"));
        Assert.Equal(new[] { "L1_lazhu", "g1_wenjuhe" }, Slots());
        Assert.NotNull(Panel("Event_lazhu"));
        Run(Slot + "g1_wenjuhe\nclick Canvas_scene/put/click\nwait 0.1");
        Assert.Equal(new[] { "L1_lazhu" }, Slots());
        Assert.Equal("L1_lazhu", PlayerPrefs.GetString("Inventory_1"));
    }

    [Fact]
    public void OlderHud_RebuildTwice_NoStaleSlots_CountFollowsTheList()
    {
        Level(1, "load game_old");
        HomeuiManager.instance.addItem("g1_wenjuhe");
        gameSceneManager.instance.itemList.Add("zhi");
        HomeuiManager.instance.updataItemList();
        HomeuiManager.instance.updataItemList();
        HomeuiManager.instance.addItem("L1_lazhu");
        Run("wait 0.1");
        Assert.Equal(new[] { "g1_wenjuhe", "zhi", "L1_lazhu" }, Slots());
        Assert.Equal(292f, ((RectTransform)Ui(Bag)).sizeDelta.y);
    }

    [Fact]
    public void SavedInventory_BackOnLevelStart_KeptItemsAcrossLevels()
    {
        // With `keep2` the second item, zhi, goes to `DontDestoryInventory` and shows on level 2.
        // Back on level 1 the kept item comes first, then the level's own saved g1_wenjuhe.
        Level(1, Get("g1_wenjuhe", "zhi", true) + "wait 1.2");
        Level(2);
        Assert.Equal(new[] { "zhi" }, Slots());
        Level(1);
        Assert.Equal(new[] { "zhi", "g1_wenjuhe" }, Slots());
        Assert.Equal(new[] { "zhi", "g1_wenjuhe" }, gameSceneManager.instance.itemList);
        Assert.Equal("g1_wenjuhe", PlayerPrefs.GetString("Inventory_1"));
        Assert.Equal("zhi", PlayerPrefs.GetString("DontDestoryInventory"));
    }

    [Theory, InlineData(""), InlineData("load game_old")]
    public void BagSize_ScrollsFromFiveSlots(string hud)
    {
        Level(1, hud);
        var scroll = Ui("itemRoot/root").GetComponent<ScrollRect>();
        var content = (RectTransform)Ui(Bag);
        foreach (var item in new[] { "a", "b", "c", "d" }) gameSceneManager.instance.getItem(item);
        // Up to four items the scroll stays off at height 386. A fifth turns it on; using that
        // item turns it off again and resets the content y from 50 to 0.
        Assert.False(scroll.enabled);
        Assert.Equal(386f, content.sizeDelta.y);
        gameSceneManager.instance.getItem("e");
        Assert.True(scroll.enabled);
        content.localPosition = new Vector3(0, 50, 0);
        gameSceneManager.instance.useItem("e");
        Run("wait 0.1");
        Assert.False(scroll.enabled);
        Assert.Equal(0f, content.localPosition.y);
        Assert.Equal(386f, content.sizeDelta.y);
    }

    [Fact]
    public void UsingAnItemNotInTheBag_ChangesNothing()
    {
        Level(1, Get("g1_wenjuhe", "zhi") + "wait 1.2");
        // Using an unknown name leaves the slots, `itemCount` and the saved string unchanged.
        gameSceneManager.instance.useItem("nosuch");
        Run("wait 0.1");
        Assert.Equal(new[] { "g1_wenjuhe", "zhi" }, Slots());
        Assert.Equal(2, uiManager.instance.itemCount);
        Assert.Equal("g1_wenjuhe,zhi", PlayerPrefs.GetString("Inventory_1"));
    }

    [Fact]
    public void LastPanel_HideKeepsPanelForReuse_DestroyRemovesIt()
    {
        Level(1, Get("g1_wenjuhe", "zhi") + "wait 1.2\n" + Open + Slot + "g1_wenjuhe\nwait 0.5\nclick Canvas_scene/PanelRoot/Event_g1_wenjuhe/return\nwait 0.5");
        // The return button only deactivates an event panel, which stays registered in
        // `PanelManager`, and selecting the item again reuses the same object.
        var panel = PanelManager.GetInstance().GetPanel("Event_g1_wenjuhe").gameObject;
        Assert.False(panel.activeSelf);
        Run(Slot + "g1_wenjuhe\nwait 0.5");
        Assert.Same(panel, Panel("Event_g1_wenjuhe"));
        Run("click Canvas_ui/mask/root/Button_Gold\nwait 0.1\nclick Canvas_ui/ADPanel/return\nwait 0.1");
        // The ad panel's return removes it from `PanelManager`, and the hidden event panel becomes
        // active again.
        Assert.Null(PanelManager.GetInstance().GetPanel("ADPanel"));
        Assert.True(panel.activeSelf);
    }

    [Fact]
    public void RegisteringAnEventAgain_Replaces()
    {
        Level(1, Get("g1_wenjuhe", "zhi") + "wait 1.2\n" + Open);
        int first = 0, second = 0;
        var slot = Ui(Bag + "/zhi");
        // A second registration under the same name replaces the first, counted as (0, 2). Neither
        // the slot's panel nor the help button's store opens, so the existing handlers were
        // replaced too.
        NewEventInterface.AddOnEvent(slot, t => first++, "ButtononClick");
        NewEventInterface.AddOnEvent(slot, t => second++, "ButtononClick");
        NewEventInterface.AddOnEvent(Ui("Button_help"), t => first++);
        NewEventInterface.AddOnEvent(Ui("Button_help"), t => second++);
        Run(Slot + "zhi\nclick Canvas_ui/Button_help\nwait 0.5");
        Assert.Equal((0, 2), (first, second));
        Assert.Null(Panel("Event_zhi"));
        Assert.Null(GameObject.Find("Canvas_ui/storePanel"));
    }
}
