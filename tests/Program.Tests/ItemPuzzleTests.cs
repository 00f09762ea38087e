/*
 * Tests for item puzzles built inside Canvas_scene/PanelRoot with `Run` "new" lines, where a field
 * value of "@path" passes the object at that path. Builders make the pieces: `Get` makes pick-up
 * components, `Puzzle` makes one put puzzle per kind, and `CanGet` and `Tianping` make multi-slot
 * puzzles. Each puzzle is given a hidden "next" that it should show on success, and `Puzzle` also
 * adds a hidden "other". `Level` loads a level, gives items and opens the bag; `OldHud` seeds the
 * saved inventory and loads the older HUD instead. The checks read the bag list, the `GetItem_`,
 * `PutItem_`, `OPState_` and `Inventory_` prefs, and active objects, sometimes across a reload to
 * prove the saved states come back.
 */
using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;

public class ItemPuzzleTests : WorldTest
{
    const string R = "Canvas_scene/PanelRoot/";
    const string Bag = "Canvas_ui/itemRoot/root/Viewport/root/";
    /// <summary>
    /// The hidden target each puzzle should activate when solved.
    /// </summary>
    const string Next = "new " + R + "next GameObject.active=false\n";

    /// <summary>
    /// Adds the two item images and two itemGet images that the pick-up components use, then the
    /// component with its fields.
    /// </summary>
    static string Get(string path, string comp, string fields) =>
        $"new {path}/mask/item Image\nnew {path}/itemGet Image\nnew {path}/mask1/item Image\nnew {path}/itemGet1 Image\n" +
        $"new {path} {comp} {fields}\n";

    // A box panel (Event_guiziContl) holding a two-item GetItem_op that opens a putItem_op lock.
    const string Box = "new " + R + "box Event_guiziContl Image\nnew " + R + "box/return Image Button\n" +
        "new " + R + "box/root/lock/click Image\nnew " + R + "box/root/lock/itemRoot/g3_hong Image GameObject.active=false\n" +
        "new " + R + "box/root/lock putItem_op putItem_op.useItems=g3_hong putItem_op.saveOpenInfoKey=lock GameObject.active=false\n";
    /// <summary>
    /// Second stage of the box: picking up g3_hong and g3_lv hides this pick-up and activates the
    /// lock, with progress saved under the "get" key.
    /// </summary>
    static readonly string BoxGet = Get(R + "box/root/get", "GetItem_op", "GetItem_op.itemCount=2 GetItem_op.GetItemName1=g3_hong " +
        "GetItem_op.GetItemName2=g3_lv GetItem_op.完成后是否隐藏自己=true GetItem_op.完成后要打开的OBJ=@" + R + "box/root/lock " +
        "GetItem_op.saveOpenInfoKey=get GetItem_op.DefaultValue=true");

    /// <summary>
    /// Every kind gets a "p/click" tap target plus hidden "next" and "other". For
    /// `putItem_op_more`, useItem2 (L1_lazhu) is paired with `Overed_Open_guizi2`, which is "next",
    /// so "other" stays hidden.
    /// </summary>
    static string Puzzle(string kind) => kind switch
    {
        "putItem_op" => $"new {R}p/click Image\nnew {R}p/itemRoot/g3_hong Image GameObject.active=false\n" +
            $"new {R}p putItem_op putItem_op.useItems=g3_hong putItem_op.完成后要打开的OBJ=@{R}next\n",
        "putItem_op_new" => $"new {R}p/click Image\nnew {R}p putItem_op_new putItem_op_new.useItems=zhen putItem_op_new.完成后要打开的OBJ=@{R}next\n",
        "putItem_op_more" => $"new {R}p/click Image\nnew {R}p putItem_op_more putItem_op_more.useItem1=L4_lazhu " +
            "putItem_op_more.useItem2=L1_lazhu putItem_op_more.Overed_Open_guizi1=other putItem_op_more.Overed_Open_guizi2=next\n",
        "game3_putItem_op" => $"new {R}p/click Image\nnew {R}p/itemRoot/g3_hong GameObject.active=false\n" +
            $"new {R}p/itemRoot/g3_lv GameObject.active=false\nnew {R}p/itemRoot/g3_lan GameObject.active=false\n" +
            $"new {R}p game3_putItem_op game3_putItem_op.showObj2=@{R}next\n",
        _ => $"new {R}p/click Image\nnew {R}p open_guizi_g5 open_guizi_g5.完成后要打开的OBJ=@{R}next\n",
    } + Next + $"new {R}other GameObject.active=false\n";

    static string CanGet()
    {
        var s = new StringBuilder();
        // Two slots, each with a tap button and a hidden itemRoot holding hidden images of both
        // coins; solving needs g2_jinbi1 then g2_jinbi2.
        foreach (var slot in new[] { "1", "2" })
            s.Append($"new {R}cg/btn/{slot} Image\nnew {R}cg/itemRoot/{slot} GameObject.active=false\n" +
                $"new {R}cg/itemRoot/{slot}/g2_jinbi1 Image GameObject.active=false\nnew {R}cg/itemRoot/{slot}/g2_jinbi2 Image GameObject.active=false\n");
        return s + $"new {R}cg putItem_op_canGet putItem_op_canGet.useItems=g2_jinbi1,g2_jinbi2 putItem_op_canGet.完成后要打开的OBJ=@{R}next\n" + Next;
    }

    static string Tianping()
    {
        var s = new StringBuilder();
        // 3 poses × 2 sides × 4 coins = 24 hidden coin images; only the pose matching the scale's
        // balance is shown.
        foreach (var pose in new[] { "pinghen", "zuozhong", "youzhong" })
            foreach (var side in new[] { "zuo", "you" })
                for (int i = 1; i <= 4; i++) s.Append($"new {R}tp/{pose}/{side}/{i} Image GameObject.active=false\n");
        return s + $"new {R}tp/zuozhong GameObject.active=false\nnew {R}tp/youzhong GameObject.active=false\n" +
            $"new {R}tp/click_zuo Image\nnew {R}tp/click_you Image\n" +
            $"new {R}tp putItem_tianping putItem_tianping.useItems=g2_jinbi1,g2_jinbi2,g2_jinbi3,g2_jinbi4 putItem_tianping.完成后要打开的OBJ=@{R}next\n" + Next;
    }

    static void Level(int n, params string[] items)
    {
        GameManager.cur_level = n;
        Run($"load game{n}\nwait 0.1");
        foreach (var item in items) gameSceneManager.instance.getItem(item);
        // The 1 s wait lets the bag finish opening so slots can be clicked.
        Run("click Canvas_ui/beibao\nwait 1");
    }

    static void OldHud(int n, string items)
    {
        GameManager.cur_level = n;
        // The inventory is saved before the load so the older HUD restores it from the pref.
        PlayerPrefs.SetString("Inventory_" + n, items);
        Run("load game_old\nclick Canvas_ui/beibao\nwait 1");
    }

    /// <summary>
    /// Selects a bag slot, then taps the puzzle target; `Shown` uses `GameObject.Find`, so inactive
    /// objects count as not shown.
    /// </summary>
    static string Use(string item, string tap) => Run($"click {Bag}{item}\nclick {tap}");
    static bool Shown(string path) => GameObject.Find(path) != null;
    static string[] BagItems => gameSceneManager.instance.itemList.ToArray();
    static int Pref(string key) => PlayerPrefs.GetInt(key, 0);

    [Fact]
    public void GetItemOp_TakesItemsSavesThemAndFinishes()
    {
        Level(1, "g2_jinbi4");
        Run(Get(R + "get", "GetItem_op", "GetItem_op.itemCount=2 GetItem_op.GetItemName1=g2_jinbi1 GetItem_op.GetItemName2=g2_jinbi2 " +
            $"GetItem_op.完成后是否隐藏自己=true GetItem_op.完成后要打开的OBJ=@{R}next GetItem_op.Overed_Dont_Open_guizi=other " +
            $"GetItem_op.destoryItemName=g2_jinbi4 GetItem_op.CallObj=@{R}room GetItem_op.itemPathInscene=items/") +
            Next + $"new {R}other\nnew {R}room/items/g2_jinbi1\nnew {R}room/items/g2_jinbi2");
        // The first pick-up adds g2_jinbi1 and hides its scene copy under `CallObj` +
        // `itemPathInscene`; "next" stays hidden until both items are taken.
        Run($"click {R}get/mask/item\nwait 1.5");
        Assert.Equal(new[] { "g2_jinbi4", "g2_jinbi1" }, BagItems);
        Assert.False(Shown(R + "room/items/g2_jinbi1"));
        Assert.False(Shown(R + "next"));
        Run($"click {R}get/mask1/item\nwait 0.7");
        // After the second item, "next" shows and "other" does not; the component hides itself
        // about a second later.
        Assert.True(Shown(R + "next"));
        Assert.False(Shown(R + "other"));
        Assert.True(Shown(R + "get"));
        Run("wait 1");
        Assert.False(Shown(R + "get"));
        // g2_jinbi4, named in `destoryItemName`, has left the bag, which now matches the saved
        // string.
        Assert.Equal(new[] { "g2_jinbi1", "g2_jinbi2" }, BagItems);
        Assert.Equal(1, Pref("GetItem_g2_jinbi2"));
        Assert.Equal("g2_jinbi1,g2_jinbi2", PlayerPrefs.GetString("Inventory_1"));
    }

    [Fact]
    public void GetItemOpG3_GivesItemAndClosesItsPanel()
    {
        Level(3);
        // The g3 variant picks up automatically and closes its own panel `Event_g3_fazhan`.
        gameSceneManager.instance.showPanel("Event_g3_fazhan");
        Run(Get(R + "Event_g3_fazhan/root/get", "GetItem_op_g3", "GetItem_op_g3.itemCount=1 GetItem_op_g3.GetItemName1=g3_muban " +
            $"GetItem_op_g3.AotoGetItem1=true GetItem_op_g3.完成后要打开的OBJ=@{R}next") + Next + "wait 1.5");
        Assert.False(Shown(R + "Event_g3_fazhan"));
        Assert.True(Shown(R + "next"));
        Assert.Equal(new[] { "g3_muban" }, BagItems);
        Assert.Equal(1, Pref("GetItem_g3_muban"));
    }

    [Theory, InlineData("GetItem_op"), InlineData("GetItem_op_g3")]
    public void AutoPickUp_SkipsAnItemAlreadyTaken(string kind)
    {
        // The same auto pick-up is run on two loads of level 1, and zhi must appear only once.
        string get = Get(R + "get", kind, $"{kind}.itemCount=1 {kind}.GetItemName1=zhi {kind}.AotoGetItem1=true") + "wait 1.5";
        Level(1);
        Run(get);
        Level(1);
        Run(get);
        Assert.Equal(new[] { "zhi" }, BagItems);
        Assert.Equal("zhi", PlayerPrefs.GetString("Inventory_1"));
    }

    [Theory]
    [InlineData("putItem_op", "g3_hong")]
    [InlineData("putItem_op_new", "L4_zhen")]
    [InlineData("putItem_op_more", "L1_lazhu")]
    [InlineData("game3_putItem_op", "g3_lv")]
    public void PutPuzzles_RightItemOpensAndIsSaved(string kind, string item)
    {
        // g2_jinbi1 is given as a bystander and must be the only item left. `EndsWith` matches
        // `putItem_op` and `game3_putItem_op`, whose item image must show.
        Level(1, item, "g2_jinbi1");
        Run(Puzzle(kind));
        Use(item, R + "p/click");
        Assert.True(Shown(R + "next"));
        Assert.False(Shown(R + "other"));
        Assert.Equal(new[] { "g2_jinbi1" }, BagItems);
        Assert.Equal(1, Pref("PutItem_" + item));
        if (kind.EndsWith("putItem_op")) Assert.True(Shown(R + "p/itemRoot/" + item));
    }

    [Fact]
    public void CanGet_SlotsInOrderOpen_TapTakesBack()
    {
        Level(2, "g2_jinbi1", "g2_jinbi2");
        Run(CanGet());
        // A coin put in slot 1 shows there, and tapping the slot again returns it to the bag and
        // hides the slot.
        Use("g2_jinbi2", R + "cg/btn/1");
        Assert.True(Shown(R + "cg/itemRoot/1/g2_jinbi2"));
        Run($"click {R}cg/btn/1\nwait 1.5");
        Assert.False(Shown(R + "cg/itemRoot/1"));
        Assert.Equal(new[] { "g2_jinbi1", "g2_jinbi2" }, BagItems);
        Use("g2_jinbi1", R + "cg/btn/1");
        // g2_jinbi1 in slot 1 alone is not enough; adding g2_jinbi2 in slot 2 opens "next" and
        // empties the bag.
        Assert.False(Shown(R + "next"));
        Use("g2_jinbi2", R + "cg/btn/2");
        Assert.True(Shown(R + "next"));
        Assert.Empty(BagItems);
    }

    [Fact]
    public void Tianping_TipsByWeightAndOpensWhenLevel()
    {
        Level(2, "g2_jinbi1", "g2_jinbi3", "g2_jinbi4");
        Run(Tianping());
        // Weight follows the coin number. 1 on the left against 4 on the right tips right, and
        // tapping the right pan takes 4 back, tipping left. Adding 3 on the left makes 1+3 = 4,
        // level, which shows `pinghen` and opens "next".
        Use("g2_jinbi1", R + "tp/click_zuo");
        Assert.True(Shown(R + "tp/zuozhong/zuo/1"));
        Assert.False(Shown(R + "tp/pinghen"));
        Use("g2_jinbi4", R + "tp/click_you");
        Assert.True(Shown(R + "tp/youzhong/you/4"));
        Run($"click {R}tp/click_you");
        Assert.True(Shown(R + "tp/zuozhong"));
        Assert.Contains("g2_jinbi4", BagItems);
        Use("g2_jinbi4", R + "tp/click_you");
        Assert.False(Shown(R + "next"));
        Use("g2_jinbi3", R + "tp/click_zuo");
        Assert.True(Shown(R + "tp/pinghen/zuo/3"));
        Assert.True(Shown(R + "tp/pinghen/you/4"));
        Assert.True(Shown(R + "next"));
        Assert.Empty(BagItems);
    }

    [Fact]
    public void EventSui_OlderHud_FragmentsGiveTheKey()
    {
        OldHud(5, "L5_suiTie1,L5_suiTie2");
        // On the older HUD, selecting a fragment places it in `Event_tieSui`. With both placed,
        // the key appears and replaces them in the bag and the saved inventory.
        Run($"click {Bag}L5_suiTie1\nwait 0.5");
        Assert.True(Shown(R + "Event_tieSui/root/root/L5_suiTie1"));
        Assert.False(Shown(R + "Event_tieSui/root/key"));
        Run($"click {Bag}L5_suiTie2\nwait 0.1");
        Assert.True(Shown(R + "Event_tieSui/root/root/L5_suiTie2") && Shown(R + "Event_tieSui/root/key"));
        Assert.Equal(new[] { "L5_key" }, BagItems);
        Assert.Equal("L5_key", PlayerPrefs.GetString("Inventory_5"));
        Run($"click {R}Event_tieSui/return\nwait 0.5");
        Assert.False(Shown(R + "Event_tieSui"));
    }

    [Fact]
    public void BoxG5_OpensWithTheRightItemAndKeepsIt()
    {
        Level(5, "g5_wyj");
        Run(Puzzle("open_guizi_g5"));
        Use("g5_wyj", R + "p/click");
        Assert.True(Shown(R + "next"));
        // This puzzle opens without taking the item.
        Assert.Equal(new[] { "g5_wyj" }, BagItems);
    }

    [Fact]
    public void Playani_OpensAfterItsTime()
    {
        Level(1);
        // The sound plays at once; "next" opens only after `time` 2 s, and the animation object
        // hides itself.
        var output = Run($"new {R}ani playani playani.time=2 playani.hasVoide=true playani.voideName=btnCommon playani.完成后是否隐藏自己=true " +
            $"playani.完成后要打开的OBJ=@{R}next\n" + Next + "wait 1.5");
        Assert.Contains("[audio] play btnCommon", output);
        Assert.False(Shown(R + "next"));
        Run("wait 1");
        Assert.True(Shown(R + "next"));
        Assert.False(Shown(R + "ani"));
    }

    [Fact]
    public void Completion_HidesShowsOveredAndRestoresSavedStates()
    {
        const string box = "new " + R + "box Event_guiziContl Image\nnew " + R + "box/return Image Button\n" +
            "new " + R + "box/root/cat/click Image\n" +
            "new " + R + "box/root/cat open_guizi_g5 open_guizi_g5.saveOpenInfoKey=cat open_guizi_g5.DefaultValue=true " +
            "open_guizi_g5.完成后是否隐藏自己=true open_guizi_g5.完成后要打开的OBJ=@" + R + "box/root/next " +
            "open_guizi_g5.Overed_Open_guizi=a open_guizi_g5.Overed_Dont_Open_guizi=b\n" +
            "new " + R + "box/root/next baseGuizi baseGuizi.saveOpenInfoKey=next GameObject.active=false\n" +
            "new " + R + "box/root/a baseGuizi baseGuizi.saveOpenInfoKey=a GameObject.active=false\n" +
            "new " + R + "box/root/b baseGuizi baseGuizi.saveOpenInfoKey=b baseGuizi.DefaultValue=true\n";
        Level(5, "g5_wyj");
        Run(box + "wait 0.5");
        // Using the item hides cat and shows next, shows a and hides b, saving b's state as
        // `OPState_b` 0. The reload repeats `Check` to prove the saved states override each
        // object's defaults.
        Use("g5_wyj", R + "box/root/cat/click");
        void Check()
        {
            Assert.False(Shown(R + "box/root/cat"));
            Assert.True(Shown(R + "box/root/next"));
            Assert.True(Shown(R + "box/root/a"));
            Assert.False(Shown(R + "box/root/b"));
        }
        Check();
        Assert.Equal(0, PlayerPrefs.GetInt("OPState_b", 1));
        Level(5);
        Run(box + "wait 0.5");
        Check();
    }

    [Theory]
    [InlineData("putItem_op", "g3_lv")]
    [InlineData("putItem_op_new", "L4_lazhu")]
    [InlineData("putItem_op_more", "g3_hong")]
    [InlineData("game3_putItem_op", "L4_zhen")]
    [InlineData("open_guizi_g5", "L4_zhen")]
    public void WrongItemKeepsThePuzzleClosed(string kind, string wrong)
    {
        Level(1, wrong);
        Run(Puzzle(kind));
        Use(wrong, R + "p/click");
        Assert.False(Shown(R + "next"));
        Assert.Equal(new[] { wrong }, BagItems);
        // A wrong item leaves "next" hidden, stays in the bag and writes no `PutItem_` key.
        Assert.Equal(0, Pref("PutItem_" + wrong));
    }

    [Fact]
    public void SavedGotAndPutStatesComeBackOnReload()
    {
        Level(3);
        // After taking only g3_hong, the reload hides that pick-up, keeps the second one and
        // restores g3_hong to the bag.
        Run(Box + BoxGet + $"wait 0.5\nclick {R}box/root/get/mask/item\nwait 1.5");
        Level(3);
        Run(Box + BoxGet + "wait 0.5");
        Assert.False(Shown(R + "box/root/get/mask/item"));
        Assert.True(Shown(R + "box/root/get/mask1/item"));
        Assert.Equal(new[] { "g3_hong" }, BagItems);
        Run($"click {R}box/root/get/mask1/item\nwait 2");
        Assert.True(Shown(R + "box/root/lock"));
        Use("g3_hong", R + "box/root/lock/click");
        // After the lock is used, a further reload hides the pick-up, shows the placed g3_hong and
        // leaves only g3_lv.
        Level(3);
        Run(Box + BoxGet + "wait 0.5");
        Assert.False(Shown(R + "box/root/get"));
        Assert.True(Shown(R + "box/root/lock/itemRoot/g3_hong"));
        Assert.Equal(new[] { "g3_lv" }, BagItems);
    }

    [Fact]
    public void CanGet_RestoresPutItemOnReload_ButNotOneTakenBack()
    {
        Level(2, "g2_jinbi1");
        Run(CanGet());
        Use("g2_jinbi1", R + "cg/btn/1");
        Level(2);
        var output = Run(CanGet() + "wait 0.1");
        // A coin placed in a slot is restored there on reload without an "Error" log; once taken
        // back, the next reload leaves that slot hidden.
        Assert.DoesNotContain("Error", output);
        Assert.True(Shown(R + "cg/itemRoot/1/g2_jinbi1"));
        Run($"click {R}cg/btn/1\nwait 1.5");
        Level(2);
        Run(CanGet() + "wait 0.1");
        Assert.False(Shown(R + "cg/itemRoot/1"));
        Assert.Equal(new[] { "g2_jinbi1" }, BagItems);
    }

    [Fact]
    public void ItemNamedAsPartOfAListedOne_StaysInTheBag()
    {
        Level(5, "L5_suiTie");
        // The `Replace` calls rename the puzzles' items to L5_suiTie1 and L5_suiTie2, and the name
        // L5_suiTie, which is only part of them, must be refused by both puzzles without error.
        Run(Puzzle("putItem_op").Replace("g3_hong", "L5_suiTie1") + CanGet().Replace("g2_jinbi", "L5_suiTie"));
        Assert.DoesNotContain("Error", Use("L5_suiTie", R + "p/click") + Use("L5_suiTie", R + "cg/btn/1"));
        Assert.False(Shown(R + "cg/itemRoot/1"));
        Assert.Equal(new[] { "L5_suiTie" }, BagItems);
    }

    [Fact]
    public void CanGet_WrongOrderFillsSlotsButStaysClosed()
    {
        Level(2, "g2_jinbi1", "g2_jinbi2");
        Run(CanGet());
        Use("g2_jinbi2", R + "cg/btn/1");
        // Coins in swapped slots are still shown, but the puzzle stays closed.
        Use("g2_jinbi1", R + "cg/btn/2");
        Assert.True(Shown(R + "cg/itemRoot/2/g2_jinbi1"));
        Assert.False(Shown(R + "next"));
    }

    [Fact]
    public void PrerequisiteBlocksUntilItsBoolHolds()
    {
        OldHud(5, "g5_wyj,L5_suiTie1,L5_suiTie2");
        // The second "new" line for p adds prerequisite fields to the same component. Using the
        // item is refused until `isOver` on `Event_tieSui` holds, which the fragment test shows
        // happens after both fragments are placed.
        Run(Puzzle("open_guizi_g5") + $"new {R}p open_guizi_g5.checkTrans1=Event_tieSui open_guizi_g5.checkbool1=isOver");
        Use("g5_wyj", R + "p/click");
        Assert.False(Shown(R + "next"));
        Run($"click {Bag}L5_suiTie1\nwait 0.5");
        Use("g5_wyj", R + "p/click");
        Assert.False(Shown(R + "next"));
        Run($"click {Bag}L5_suiTie2\nwait 0.1");
        Use("g5_wyj", R + "p/click");
        Assert.True(Shown(R + "next"));
    }
}
