/*
 * Drives level-2 scenes through text scripts run by the WorldTest base to check each lock puzzle
 * type and the panel controller that restores saved puzzle states. Helper builders emit script
 * lines. Lock creates a hidden box plus a lock of the given type that points at the box. Tiles and
 * Pieces create numbered child objects, and Taps clicks children of the lock. Each test builds its
 * scene with Level, clicks, then reads which children are active or where they sit. AssertOpened
 * checks both the hierarchy and the PlayerPrefs keys the puzzles save.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PuzzleTests : WorldTest
{
    /// <summary>
    /// R is the lock root under the panel Event_x; every object built by Lock, clicked by Taps and
    /// checked by Shown sits beneath it.
    /// </summary>
    const string R = "Canvas_scene/PanelRoot/Event_x/root";
    /// <summary>
    /// The box starts inactive with save key box, so it appears only once a lock opens it;
    /// AssertOpened reads its saved state as OPState_box.
    /// </summary>
    const string Box = "new " + R + "/box baseGuizi baseGuizi.saveOpenInfoKey=box GameObject.active=false\n";

    /// <summary>
    /// Creates Box before the lock so the lock's @ reference to the box path resolves to an
    /// existing object; fields adds the settings for the particular puzzle type.
    /// </summary>
    static string Lock(string t, string fields) => Box + "new " + R + "/lock " + t + " " + t + ".完成后是否隐藏自己=true " +
        t + ".saveOpenInfoKey=lock " + t + ".完成后要打开的OBJ=@" + R + "/box " + fields + "\n";

    /// <summary>
    /// Creates path/1 to path/tiles, each with an Image; tiles=3 under lock/btn gives btn/1, btn/2
    /// and btn/3.
    /// </summary>
    static string Tiles(string path, int tiles) =>
        string.Concat(Enumerable.Range(1, tiles).Select(t => "new " + path + "/" + t + " Image\n"));

    /// <summary>
    /// Creates a grid of grandchildren, e.g. tiles=2 and pieces=3 give path/1/1..3 and path/2/1..3;
    /// Face and Lit later read which of these pieces are active.
    /// </summary>
    static string Pieces(string path, int tiles, int pieces, string components = " Image _2dxFX_Outline") =>
        string.Concat(Enumerable.Range(1, tiles).SelectMany(t => Enumerable.Range(1, pieces)
            .Select(p => "new " + path + "/" + t + "/" + p + components + "\n")));

    /// <summary>
    /// Sets cur_level before loading so the scene starts as level 2, then runs the rest of the
    /// script in the same Run call.
    /// </summary>
    static string Level(string script)
    {
        GameManager.cur_level = 2;
        return Run("load game2\n" + script);
    }

    /// <summary>
    /// Emits one click line per name, relative to the lock, so "btn/2" clicks R/lock/btn/2.
    /// </summary>
    static string Taps(params string[] names) => string.Concat(names.Select(n => "click " + R + "/lock/" + n + "\n"));
    /// <summary>
    /// GameObject.Find returns only active objects, so this is false for hidden objects as well as
    /// absent ones.
    /// </summary>
    static bool Shown(string path) => GameObject.Find(R + "/" + path) != null;
    /// <summary>
    /// Transform.Find also reaches inactive children, so At is used wherever a test must inspect
    /// objects that may be hidden.
    /// </summary>
    static Transform At(string path) => GameObject.Find("Canvas_scene/PanelRoot").transform.Find(path);

    /// <summary>
    /// An opened lock is hidden and the box shown, with saved states 0 and 1; before opening
    /// neither key is written, so both read the -1 fallback.
    /// </summary>
    static void AssertOpened(bool opened)
    {
        Assert.Equal(!opened, Shown("lock"));
        Assert.Equal(opened, Shown("box"));
        Assert.Equal(opened ? 0 : -1, PlayerPrefs.GetInt("OPState_lock", -1));
        Assert.Equal(opened ? 1 : -1, PlayerPrefs.GetInt("OPState_box", -1));
    }

    [Fact]
    public void EventGuiziContl_ZoomsIn_ReturnZoomsOutAndHidesPanel_ReopensShown()
    {
        PlayerPrefs.SetString("Inventory_2", "g2_tiekuai");
        const string item = "click Canvas_ui/itemRoot/root/Viewport/root/g2_tiekuai\n";
        // Opens the bag, taps the inventory item and so opens its panel; 0.1 seconds in, the root
        // is still scaling up and return stays hidden.
        Level("click Canvas_ui/beibao\nwait 0.6\n" + item + "wait 0.1");
        Transform panel = At("Event_g2_tiekuai");
        Assert.False(panel.Find("return").gameObject.activeSelf);
        Assert.True(panel.Find("root").localScale.x < 1);
        Run("wait 1");
        Assert.Equal(Vector3.one, panel.Find("root").localScale);
        Assert.True(panel.Find("return").gameObject.activeSelf);

        // Return starts a zoom-out: after 0.1 seconds the panel is still active, and after 0.3
        // more it has reached scale zero and been deactivated.
        Run("click Canvas_scene/PanelRoot/Event_g2_tiekuai/return\nwait 0.1");
        Assert.True(panel.gameObject.activeSelf);
        Run("wait 0.3");
        Assert.Equal(Vector3.zero, panel.Find("root").localScale);
        Assert.False(panel.gameObject.activeSelf);
        // The panel is still a live object, so it was hidden rather than destroyed, and tapping
        // the item again reuses it at full scale.
        Assert.True(panel != null);

        Run(item + "wait 1");
        Assert.True(panel.gameObject.activeSelf);
        Assert.Equal(Vector3.one, panel.Find("root").localScale);
    }

    [Theory]
    [InlineData("", "")]
    [InlineData("Event_nothere", "initChildRoot")]
    public void EventGuiziContl_RestoresSavedShownStateOfItsPuzzles(string callObj, string method)
    {
        // a was saved hidden and b saved shown; c and d have no saved entry.
        PlayerPrefs.SetInt("OPState_a", 0);
        PlayerPrefs.SetInt("OPState_b", 1);
        Level("new Canvas_scene/PanelRoot/Event_x Event_guiziContl Image Event_guiziContl.CallObjName=" + callObj +
            " Event_guiziContl.openOverMethod=" + method + "\nnew Canvas_scene/PanelRoot/Event_x/return Image\n" +
            "new " + R + "/a baseGuizi baseGuizi.saveOpenInfoKey=a baseGuizi.DefaultValue=true\n" +
            "new " + R + "/b baseGuizi baseGuizi.saveOpenInfoKey=b GameObject.active=false\n" +
            "new " + R + "/c baseGuizi baseGuizi.saveOpenInfoKey=c baseGuizi.DefaultValue=true GameObject.active=false\n" +
            "new " + R + "/d baseGuizi GameObject.active=false\nnew " + R + "/e Image\nwait 0.1");
        // a hides despite DefaultValue=true and b shows despite starting inactive, so a saved
        // state wins. c falls back to DefaultValue, d without a save key keeps its inactive state,
        // and e without baseGuizi is left alone.
        Assert.False(Shown("a"));
        Assert.True(Shown("b"));
        Assert.True(Shown("c"));
        Assert.False(Shown("d"));
        Assert.True(Shown("e"));
    }

    [Fact]
    public void EventGuiziContl_SendsOpenOverMethodToNamedPanel()
    {
        PlayerPrefs.SetString("Inventory_2", "g2_mutou");
        PlayerPrefs.SetInt("OPState_a", 0);
        // Opens the g2_mutou panel and adds a child a, which starts active even though OPState_a
        // was saved as 0.
        Level("click Canvas_ui/beibao\nwait 0.6\nclick Canvas_ui/itemRoot/root/Viewport/root/g2_mutou\nwait 0.1\n" +
            "new Canvas_scene/PanelRoot/Event_g2_mutou/root/a baseGuizi baseGuizi.saveOpenInfoKey=a\nwait 0.1");
        Assert.True(At("Event_g2_mutou/root/a").gameObject.activeSelf);
        // A second controller names the open panel with method initChildRoot; once it runs, that
        // panel applies the saved state and a becomes hidden.
        Run("new Canvas_scene/PanelRoot/Event_x Event_guiziContl Image Event_guiziContl.CallObjName=Event_g2_mutou " +
            "Event_guiziContl.openOverMethod=initChildRoot\nnew Canvas_scene/PanelRoot/Event_x/return Image\nnew " + R + "\nwait 0.1");
        Assert.False(At("Event_g2_mutou/root/a").gameObject.activeSelf);
    }

    /// <summary>
    /// Two dials of three faces, both starting on face 1; the answer is dial 1 on face 3 and dial 2
    /// on face 2.
    /// </summary>
    const string Dials = "Change_picture_op.btnCount=2 Change_picture_op.MAXImage=3 Change_picture_op.start1=1 " +
        "Change_picture_op.start2=1 Change_picture_op.a1=3 Change_picture_op.a2=2";

    /// <summary>
    /// Names the only active child of a tile, i.e. the face it shows; Single throws if none or
    /// several are active.
    /// </summary>
    static string Face(string tile) =>
        At("Event_x/root/lock/" + tile).Cast<Transform>().Single(t => t.gameObject.activeSelf).name;

    [Fact]
    public void ChangePictureOp_DialsTurnAndWrap_OpenAtAnswer()
    {
        // Three taps take dial 1 through 2 and 3 and wrap it back to 1. A tap on dial 2 makes it
        // 2, and one more on dial 1 makes it 2, so the faces read 2 and 2 against the answer 3 and
        // 2.
        Level(Lock("Change_picture_op", Dials) + Pieces(R + "/lock", 2, 3, " Image") + "wait 0.1\n" + Taps("1", "1", "1", "2", "1"));
        Assert.Equal("2", Face("1"));
        Assert.Equal("2", Face("2"));
        AssertOpened(false);
        // The sixth tap turns dial 1 to 3, matching both answers.
        Run(Taps("1"));
        AssertOpened(true);
    }

    [Fact]
    public void ChangePictureOp_ReenableResetsDialsToStart()
    {
        Level(Lock("Change_picture_op", Dials) + Pieces(R + "/lock", 2, 3, " Image") + "wait 0.1\n" + Taps("1"));
        Assert.Equal("2", Face("1"));
        GameObject lockObj = GameObject.Find(R + "/lock");
        // Cycling the lock off and on resets the dials to their start values, so dial 1 shows 1
        // again.
        lockObj.SetActive(false);
        lockObj.SetActive(true);
        Assert.Equal("1", Face("1"));
        // Had the earlier tap survived, these taps would give 3 and 2 and open the lock; it stays
        // shut, and one more tap on dial 1 opens it.
        Run(Taps("1", "2"));
        AssertOpened(false);
        Run(Taps("1"));
        AssertOpened(true);
    }

    [Theory]
    [InlineData("click_by_one_by")]
    [InlineData("click_by_one_by_nor")]
    public void ClickByOneBy_PressesInOrderOpen(string type)
    {
        // Buttons must be pressed in Answerstr order 2, 1, 3; after the first two the lock is
        // still shut.
        Level(Lock(type, type + ".Answerstr=\"2,1,3\"") + Tiles(R + "/lock/btn", 3) + "wait 0.1\n" + Taps("btn/2", "btn/1"));
        AssertOpened(false);
        Run(Taps("btn/3"));
        AssertOpened(true);
    }

    [Theory]
    [InlineData("click_by_one_by")]
    [InlineData("click_by_one_by_nor")]
    public void ClickByOneBy_WrongPressRestarts(string type)
    {
        // Pressing 3 second breaks the order, and the following 1, 3 does not complete it; only a
        // fresh 2, 1, 3 opens the lock.
        Level(Lock(type, type + ".Answerstr=\"2,1,3\"") + Tiles(R + "/lock/btn", 3) + "wait 0.1\n" + Taps("btn/2", "btn/3", "btn/1", "btn/3"));
        AssertOpened(false);
        Run(Taps("btn/2", "btn/1", "btn/3"));
        AssertOpened(true);
    }

    [Fact]
    public void ClickByOneBy_CorrectPressTurnsButton_ReenableTurnsBack()
    {
        // With answer 1, 1, 3, both correct presses of button 1 leave it rotated 180 degrees about
        // z.
        Level(Lock("click_by_one_by", "click_by_one_by.Answerstr=\"1,1,3\"") + Tiles(R + "/lock/btn", 3) + "wait 0.1\n" + Taps("btn/1", "btn/1"));
        Assert.Equal(180, At("Event_x/root/lock/btn/1").localEulerAngles.z, 1);
        GameObject lockObj = GameObject.Find(R + "/lock");
        // Re-enabling resets both the rotation and the progress, so pressing 3, which would have
        // finished the answer, leaves the lock shut.
        lockObj.SetActive(false);
        lockObj.SetActive(true);
        Assert.Equal(0, At("Event_x/root/lock/btn/1").localEulerAngles.z, 1);
        Run(Taps("btn/3"));
        AssertOpened(false);
    }

    [Fact]
    public void PicUpDownMove_PinsSlideBackAndForth_OpenAtAnswer()
    {
        // Two pins with three positions, targetPos2=10 and targetPos3=20; after two taps each and
        // time to slide, both pins rest at y=20.
        Level(Lock("pic_UP_Down_move", "pic_UP_Down_move.btnCount=2 pic_UP_Down_move.levelCount=3 pic_UP_Down_move.targetPos2=10 " +
            "pic_UP_Down_move.targetPos3=20 pic_UP_Down_move.ans1=2 pic_UP_Down_move.ans2=1") +
            "new " + R + "/lock/op/1 Image\nnew " + R + "/lock/op/2 Image\nwait 0.1\n" + Taps("op/2", "op/2", "op/1", "op/1") + "wait 0.5");
        Assert.Equal(20, At("Event_x/root/lock/op/1").localPosition.y, 3);
        Assert.Equal(20, At("Event_x/root/lock/op/2").localPosition.y, 3);
        AssertOpened(false);
        // A further tap on a pin at 20 moves it back to 10. The lock then opens with pin 1 at
        // targetPos3 and pin 2 at targetPos2, matching ans1=2 and ans2=1.
        Run(Taps("op/2") + "wait 0.5");
        Assert.Equal(10, At("Event_x/root/lock/op/2").localPosition.y, 3);
        AssertOpened(true);
    }

    [Fact]
    public void PingtuOP_SwapsTiles_OpensWhenAnswerMatches()
    {
        // Tapping tile 1 and then tile 2 swaps the pieces they show.
        Level(Lock("pingtuOP", "pingtuOP.ansStr=\"3,0,1\"") + Pieces(R + "/lock", 3, 3) + "wait 0.1\n" + Taps("1", "2"));
        Assert.Equal("2", Face("1"));
        Assert.Equal("1", Face("2"));
        AssertOpened(false);
        Run(Taps("3", "3", "2", "1", "1", "3"));
        AssertOpened(true);
    }

    /// <summary>
    /// A pingtuOP_1 lock with a start layout, an answer and its boolean flag set true, over nine
    /// tiles holding nine pieces each (btn/1/1 to btn/9/9).
    /// </summary>
    static string Grid(string start, string ans) =>
        Lock("pingtuOP_1", "pingtuOP_1.StartStr=\"" + start + "\" pingtuOP_1.ansStr=\"" + ans + "\" pingtuOP_1.是否是九宫格=true") +
        Pieces(R + "/lock/btn", 9, 9) + "wait 0.1\n";

    [Fact]
    public void PingtuOP1_StartsFromStartStr_OpensWhenAnswerMatches()
    {
        // Tiles show the StartStr layout in order; against the answer, only the pairs 1, 2 and 8,
        // 9 are swapped.
        Level(Grid("2,1,3,4,5,6,7,9,8", "1,2,3,4,5,6,7,8,9"));
        Assert.Equal(new[] { "2", "1", "3", "4", "5", "6", "7", "9", "8" },
            Enumerable.Range(1, 9).Select(t => Face("btn/" + t)).ToArray());
        // Swapping tiles 1 and 2 fixes the first pair, but the lock stays shut until 8 and 9 are
        // swapped too.
        Run(Taps("btn/1", "btn/2"));
        AssertOpened(false);
        Run(Taps("btn/8", "btn/9"));
        AssertOpened(true);
    }

    [Theory]
    [InlineData(3, 4, false)]
    [InlineData(1, 3, false)]
    [InlineData(2, 5, true)]
    [InlineData(5, 6, true)]
    public void PingtuOP1_NineGridSwapsOnlyNeighbours(int first, int second, bool swapped)
    {
        // Answer "9" never matches a full layout, so only the swap is observed. Read as a 3 by 3
        // grid in rows, 3 and 4 sit on different rows, 1 and 3 have a tile between them, and 2, 5
        // and 5, 6 are neighbours.
        Level(Grid("1,2,3,4,5,6,7,8,9", "9") + Taps("btn/" + first, "btn/" + second));
        Assert.Equal((swapped ? second : first).ToString(), Face("btn/" + first));
        Assert.Equal((swapped ? first : second).ToString(), Face("btn/" + second));
        // After a refused swap the second tile becomes the selection; after a swap the selection
        // is cleared to null.
        GameObject selected = At("Event_x/root/lock").GetComponent<pingtuOP_1>().seleOBJ;
        Assert.Equal(swapped ? null : second.ToString(), selected == null ? null : selected.name);
    }

    /// <summary>
    /// Two counter buttons; the answer is 2 taps on button 1 and 3 on button 2.
    /// </summary>
    const string Counter = "inputNumbPassWord_g6.btnCount=2 inputNumbPassWord_g6.a1=2 inputNumbPassWord_g6.a2=3";

    /// <summary>
    /// Counts a button's active pieces out of ten, which is the number of taps it holds.
    /// </summary>
    static int Lit(string button) => At("Event_x/root/lock/" + button).Cast<Transform>().Count(t => t.gameObject.activeSelf);

    [Fact]
    public void InputNumbPassWord_TapCountsOpenAtAnswer()
    {
        // Two taps each light two pieces per button; the third tap on button 2 completes the
        // answer.
        Level(Lock("inputNumbPassWord_g6", Counter) + Pieces(R + "/lock", 2, 10, " Image") + "wait 0.1\n" + Taps("1", "1", "2", "2"));
        Assert.Equal(2, Lit("1"));
        Assert.Equal(2, Lit("2"));
        AssertOpened(false);
        Run(Taps("2"));
        AssertOpened(true);
    }

    [Fact]
    public void InputNumbPassWord_EleventhTapWrapsToZero()
    {
        // Ten taps light all ten pieces of button 1, while button 2 already holds its 3.
        Level(Lock("inputNumbPassWord_g6", Counter) + Pieces(R + "/lock", 2, 10, " Image") + "wait 0.1\n" +
            Taps(Enumerable.Repeat("1", 10).ToArray()) + Taps("2", "2", "2"));
        Assert.Equal(10, Lit("1"));
        AssertOpened(false);
        // The eleventh tap wraps button 1 to zero lit pieces, and two more bring it to 2, which
        // opens the lock.
        Run(Taps("1"));
        Assert.Equal(0, Lit("1"));
        Run(Taps("1", "1"));
        AssertOpened(true);
    }

    static string Rings()
    {
        // A g2_op_1 lock with buttons 1, 2 and 3, the turners zhuan and zhuan1, and two rings bg
        // and bg1 of ten slots, each slot holding pieces 1 and 2.
        string s = Lock("g2_op_1", "") + string.Concat(new[] { "1", "2", "3", "zhuan", "zhuan1" }.Select(b => "new " + R + "/lock/" + b + " Image\n"));
        foreach (string ring in new[] { "bg", "bg1" })
            for (int i = 1; i <= 10; i++)
            {
                // Only slot 9 of bg1 shows piece 2; every other slot shows piece 1.
                bool two = ring == "bg1" && i == 9;
                s += "new " + R + "/lock/" + ring + "/" + i + "/1 Image GameObject.active=" + (!two).ToString().ToLower() + "\n" +
                    "new " + R + "/lock/" + ring + "/" + i + "/2 Image GameObject.active=" + two.ToString().ToLower() + "\n";
            }
        return s + "wait 0.1\n";
    }

    [Fact]
    public void G2Op1_RingsTurnAndSwap_OpenWhenAllMatch()
    {
        Level(Rings() + Taps("3", "1"));
        AssertOpened(false);
        // Tap 2 turns zhuan1 to 324 degrees, 360 minus 36, a tenth of a turn for ten slots, and
        // the piece-2 face moves from bg1/9 to bg1/8.
        Run(Taps("2") + "wait 0.2");
        Assert.Equal(324, At("Event_x/root/lock/zhuan1").localEulerAngles.z, 1);
        Assert.Equal("2", Face("bg1/8"));
        AssertOpened(false);
        // Tap 3 then shows that face at bg/8 as well, and the lock opens.
        Run(Taps("3"));
        Assert.Equal("2", Face("bg/8"));
        AssertOpened(true);
    }
}
