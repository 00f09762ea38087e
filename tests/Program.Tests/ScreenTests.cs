/*
 * Runs scripted scenes through the WorldTest base to check the dialogue panel, the rating and
 * no-network panels, the click effect, the sheet text readers and their language switch, ads, and
 * the old more-games list. Tests read back UI text, positions and active state. Several assert on
 * markers that appear in Run's output, such as opened URLs, quit and scene lines. UrlMap points
 * downloads at local folders so the network tests control which files exist. The old more-games
 * tests register a callback through DownLoadConfig and remove it with deleCall.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScreenTests : WorldTest
{
    /// <summary>
    /// Prefix of the dialogue panel's children; paths such as info/Text are appended to it.
    /// </summary>
    const string Talk = "Canvas_ui/readMessagePanel/";

    /// <summary>
    /// Builds the old more-games panel: root at scale zero, a title, a close button, an inactive
    /// item template with an image and a goto button, and a scroll content whose path is quoted for
    /// its space. The panel component is added last, once all its children exist.
    /// </summary>
    const string OldPanel = @"new Canvas/moreGamePanel_old Image
new Canvas/moreGamePanel_old/root Transform.localScale=0,0,0
new Canvas/moreGamePanel_old/root/biaoti Text
new Canvas/moreGamePanel_old/root/close Image Button
new Canvas/moreGamePanel_old/root/item GameObject.active=false
new Canvas/moreGamePanel_old/root/item/Image Image Button
new Canvas/moreGamePanel_old/root/item/Image/goto Image Button
new Canvas/moreGamePanel_old/root/item/Image/goto/Text Text
new ""Canvas/moreGamePanel_old/root/Scroll View/Viewport/Content""
new Canvas/moreGamePanel_old moreGamePanel_old";

    /// <summary>
    /// Reads the Text of an active object; it throws if nothing is found at the path.
    /// </summary>
    static string Text(string path) => GameObject.Find(path).GetComponent<Text>().text;

    /// <summary>
    /// Null when nothing active sits at the path, so a null result covers hidden as well as
    /// destroyed panels.
    /// </summary>
    static Transform Find(string path) => GameObject.Find(path)?.transform;

    /// <summary>
    /// Maps the download address prefix to file URLs under folder; a missing folder makes downloads
    /// fail, a filled one serves its files.
    /// </summary>
    static void UrlMap(string folder) =>
        Environment.SetEnvironmentVariable("UNITY_URL_MAP", "http://203.0.113.10/=file://" + folder + "/");

    [Fact]
    public void DialogueTypesEachLineThenCloses()
    {
        // talkID 1 has three lines; each 2.5 second wait lets a line finish typing before next is
        // clicked.
        Run("load game1\nwait 1\nnew Canvas_scene/talker talkWithID talkWithID.talkID=1\nwait 2.5");
        Assert.Equal("Where am I? The door is locked.", Text(Talk + "info/Text"));
        Run("click " + Talk + "next\nwait 2.5");
        Assert.Equal("You are awake at last. Find the key.", Text(Talk + "info/Text"));
        Run("click " + Talk + "next\nwait 2.5");
        Assert.Equal("The room is quiet.", Text(Talk + "info/Text"));
        Assert.Equal("Narrator", Text(Talk + "pbj"));
        Run("click " + Talk + "next\nwait 1");
        // After the last line, next closes the panel.
        Assert.Null(Find("Canvas_ui/readMessagePanel"));
    }

    [Fact]
    public void DialoguePassRunsTheCallbackAndCloses()
    {
        Run("load game1\nwait 1");
        // Loads the panel directly instead of through talkWithID, so a callback can be handed to
        // showTalk.
        var go = (GameObject)PanelManager.GetInstance().LoadOther("Prefabs/public/readMessagePanel", Find("Canvas_ui"));
        int called = 0;
        go.GetComponent<readMessagePanel>().showTalk(3, () => called++);
        // pass skips the talk: the callback runs exactly once and the panel is destroyed, which
        // Unity's == reports as null.
        Run("wait 1\nclick " + Talk + "pass\nwait 1");
        Assert.Equal(1, called);
        Assert.True(go == null);
    }

    [Fact]
    public void DialogueReturnHidesAndALaterTalkStillTypes()
    {
        // return hides the first panel without destroying it.
        Run("load game1\nwait 1\nnew Canvas_scene/t1 talkWithID talkWithID.talkID=3\nwait 2\nclick " + Talk + "return\nwait 0.5");
        Assert.Null(Find("Canvas_ui/readMessagePanel"));
        // A second talker with isEnableCall set opens a new panel instead of reviving the hidden
        // one, and that panel still types its line.
        Run("new Canvas_scene/t2 talkWithID talkWithID.isEnableCall=true talkWithID.talkID=2\nwait 2.5");
        var panels = Find("Canvas_ui").Cast<Transform>().Where(t => t.name == "readMessagePanel").ToList();
        Assert.Equal(2, panels.Count);
        Assert.False(panels[0].gameObject.activeSelf);
        Assert.Equal("Have you seen my candle?", panels[1].Find("info/Text").GetComponent<Text>().text);
    }

    [Fact]
    public void DialogueSpeakerKinds()
    {
        Run("load game1\nwait 1\nnew Canvas_scene/talker talkWithID talkWithID.talkID=1\nwait 2.5");
        // speaker 3: the player's own line, no narrator, no portrait
        Assert.Null(Find(Talk + "pbj"));
        Assert.Equal(1000f, Find(Talk + "other").localPosition.x);
        Run("click " + Talk + "next\nwait 2.5");
        // speaker 1: portrait avatar_1 slides in
        Assert.Equal(396f, Find(Talk + "other").localPosition.x, 2);
        Assert.Equal("avatar_1", Find(Talk + "other").GetComponent<Image>().sprite.name);
        Assert.Null(Find(Talk + "pbj"));
        Run("click " + Talk + "next\nwait 2.5");
        // speaker 2: narrator shown, both portraits out
        Assert.NotNull(Find(Talk + "pbj"));
        Assert.Equal(1000f, Find(Talk + "other").localPosition.x, 2);
        Assert.Equal(-1000f, Find(Talk + "avatar").localPosition.x, 2);
    }

    [Theory]
    [InlineData("goto", true)]
    [InlineData("jujue", false)]
    [InlineData("close", false)]
    public void RatingPromptButtonsClose(string button, bool rates)
    {
        // The game-6 over scene opens PJPanel at full scale within a second.
        Run("load game6\nwait 1\nnew Canvas_scene/over OverScene_g6\nwait 1");
        const string bg = "Canvas_scene/PanelRoot/PJPanel/root/bg/";
        Assert.Equal(Vector3.one, Find("Canvas_scene/PanelRoot/PJPanel/root").localScale);
        Assert.Equal("Has been rated please ignore", Text(bg + "tex2"));
        Assert.Equal("Evaluation", Text(bg + "goto/Text"));
        var output = Run("click " + bg + button + "\nwait 1");
        // Only goto writes the review URL marker to the output, and every button removes the
        // panel.
        Assert.Equal(rates, output.Contains("[OpenURL] https://store.example/app/review"));
        Assert.Null(Find("Canvas_scene/PanelRoot/PJPanel"));
    }

    [Fact]
    public void NoNetworkPanelTextsAndLeave()
    {
        // Points downloads at a folder that does not exist, so the more-games button leads to the
        // no-network panel.
        UrlMap(Path.Combine(Host.RootPath, "stubs", "missing"));
        Run("load home\nwait 1.2\nclick Canvas/homePanel/root/MoreGame_btn\nwait 1");
        Assert.Equal("No network", Text("Canvas/noNetPanel/root/taitl"));
        Assert.Equal("Please check your connection.", Text("Canvas/noNetPanel/root/miaoshu"));
        Assert.Equal("Try again later.", Text("Canvas/noNetPanel/root/121"));
        Assert.Equal("Leave", Text("Canvas/noNetPanel/root/leaveGame/Text"));
        // leaveGame makes the host write a quit marker.
        Assert.Contains("[Quit]", Run("click Canvas/noNetPanel/root/leaveGame"));
    }

    [Fact]
    public void ClickEffectUnderThePointerOneAtATime()
    {
        Run("load game1\nwait 1");
        Find("Canvas_scene/bg").localPosition = new Vector3(30, 40, 0);
        // Two clicks leave a single clickEffect clone under Canvas_ui, placed at the clicked point
        // (30, 40).
        Run("click Canvas_scene/bg\nclick Canvas_scene/bg");
        var effects = Find("Canvas_ui").Cast<Transform>().Where(t => t.name == "clickEffect(Clone)").ToList();
        Assert.Single(effects);
        Assert.Equal(new Vector3(30, 40, 0), effects[0].localPosition);
    }

    [Fact]
    public void TextsFromTheSheets()
    {
        Run("load home\nwait 1");
        // With no language set, each sheet reader returns its English text.
        Assert.Equal("Go", otherInfo.getInfo(13));
        Assert.Equal("Level 2 tip: make both sides of the balance equal", GameTIshi.getInfo(2));
        Assert.Equal("Level 1 page 2: look under the desk", readTipData.getInfo(1, 2));
        Assert.Equal("Candle", readItemData.getInfo("L1_lazhu"));
        Assert.Equal("You have to get through the last level|Unlock in advance|Each tips can be unlocked with 5 gold coins|"
            + "Click here to evaluate if you like this game|Good to send five gold coins|Unlock the current level tip|Unlock all tips|Remove AD",
            LangChange());
    }

    /// <summary>
    /// Joins the eight langChange texts in a fixed order so one assertion covers them all.
    /// </summary>
    static string LangChange() => string.Join("|", langChange.GetPassLastLevelText(), langChange.GetUnlockInAdvanceText(), langChange.GetEachTipsText(),
        langChange.PJToGetCoins(), langChange.GetFreeGoldPJText(), langChange.GetstoreDetil1(), langChange.GetstoreDetil2(),
        langChange.GetstoreDetil3());

    [Theory]
    [InlineData("ChineseSimplified", "前往|第2关提示：天平要两边一样重|第1关第2页：看看桌子下面|蜡烛|评价|旁白",
        "必须先打通上一关|提前解锁|五个金币可以解锁一页提示|如果您喜欢我们的游戏，可以点击此处去评价|好评送5个金币|解锁当前关卡提示|解锁所有关卡提示|去除广告")]
    [InlineData("Japanese", "行く|レベル2のヒント：天秤を釣り合わせて|レベル1 2ページ：机の下を見て|ろうそく|評価します|ナレーション",
        "私たちは、ハードルを乗り越える必要があります|事前のロックを解除|各ページのロックを解除するには5個の金貨が必要です|Click here to evaluate if you like this game|"
        + "賛美は5枚の金貨を送信します|現在のレベルのヒントのロックを解除|プロンプトすべてのレベルのロックを解除する|広告を除く")]
    public void LanguageKeysPickTheTexts(string language, string sheets, string lang)
    {
        Language(language);
        // The language is set before the scene loads; the over scene and the talker then supply
        // the rating button and speaker label texts.
        Run("load game6\nwait 1\nnew Canvas_scene/over OverScene_g6\nnew Canvas_scene/talker talkWithID talkWithID.talkID=3\nwait 1");
        Assert.Equal(sheets, string.Join("|", otherInfo.getInfo(13), GameTIshi.getInfo(2), readTipData.getInfo(1, 2),
            readItemData.getInfo("L1_lazhu"), Text("Canvas_scene/PanelRoot/PJPanel/root/bg/goto/Text"), Text(Talk + "pbj")));
        // In the Japanese row the fourth text stays English.
        Assert.Equal(lang, LangChange());
    }

    [Fact]
    public void SheetReadersAnswerEmptyForMissingKeys()
    {
        Run("load home\nwait 1");
        // Missing ids give empty strings; readTipData does so both for an unknown level and for an
        // unknown page of level 1.
        Assert.Equal("", otherInfo.getInfo(999));
        Assert.Equal("", GameTIshi.getInfo(99));
        Assert.Equal("", readTipData.getInfo(99, 1));
        Assert.Equal("", readTipData.getInfo(1, 9));
        Assert.Equal("", readItemData.getInfo("nothing"));
        Assert.Empty(talkInfos.getTalkList(99));
    }

    [Fact]
    public void AdsInterstitialAtHomeBannerHiddenOnTheWayHome()
    {
        Assert.Contains("ads: request interstitial", Run("load home\nwait 1"));
        var ads = ad_script.instance;
        Assert.Equal("ad_script", ads.name);
        // Starting a level and pressing home on its mask hides the banner and returns to the home
        // scene.
        var output = Run("click Canvas/homePanel/root/start_btn\nwait 2.5\nclick Canvas_ui/mask/root/Button_home\nwait 2.5");
        Assert.Contains("ads: hide banner", output);
        Assert.Contains("[scene] home", output);
        // The ad object survives the scene change, and GetInstance returns that same object.
        Assert.Same(ads, ad_script.GetInstance());
    }

    [Fact]
    public void OldMoreGamesListAndPanel()
    {
        bool? ok = null;
        // Records the download result; it stays null until the callback runs.
        MoreGameManager_Old.EventHandler cb = v => ok = v;
        Run("load home\nwait 1");
        MoreGameManager_Old.GetInstance().DownLoadConfig(cb);
        // The config is requested before the panel exists; the panel is built half a second later
        // and fills its list from the downloaded data.
        Run("wait 0.5\n" + OldPanel + "\nwait 1");
        MoreGameManager_Old.GetInstance().deleCall(cb);
        Assert.True(ok);
        const string content = "Canvas/moreGamePanel_old/root/Scroll View/Viewport/Content";
        Assert.Equal("More Games", Text("Canvas/moreGamePanel_old/root/biaoti"));
        var items = Find(content).Cast<Transform>().ToList();
        // Item i holds a child named after its index whose sprite is number i+1.
        Assert.Equal(new[] { "1", "2", "3" }, items.Select((t, i) => t.Find(i + "").GetComponent<Image>().sprite.name));
        Assert.Equal("Go", items[2].Find("2/goto/Text").GetComponent<Text>().text);
        // All clones are named item(Clone), so the third is renamed to get its own click path,
        // while the plain path reaches the first clone.
        items[2].name = "third";
        Assert.Contains("[OpenURL] https://example.com/old1", Run("click \"" + content + "/item(Clone)/0\""));
        Assert.Contains("[OpenURL] https://example.com/old3", Run("click \"" + content + "/third/2/goto\""));
        Run("click Canvas/moreGamePanel_old/root/close\nwait 1");
        Assert.Null(Find("Canvas/moreGamePanel_old"));
    }

    [Fact]
    public void OldMoreGamesListParsing()
    {
        var dir = Path.Combine(Path.GetTempPath(), "oldmore_" + Guid.NewGuid().ToString("N"));
        bool? ok = null;
        MoreGameManager_Old.EventHandler cb = v => ok = v;
        UrlMap(dir);
        MoreGameManager_Old.GetInstance().DownLoadConfig(cb);
        Run("wait 0.5");
        // With an empty temp folder the download reports false and urlList stays empty.
        Assert.False(ok);
        Assert.Empty(MoreGameManager_Old.GetInstance().urlList);

        Directory.CreateDirectory(Path.Combine(dir, "eescape_room"));
        // Two addresses separated by CRLF, plus two icons copied from the stubs.
        File.WriteAllText(Path.Combine(dir, "eescape_room", "config.txt"), "https://a.example/x\r\nhttps://b.example/y");
        foreach (var n in new[] { "1", "2" })
            File.Copy(Path.Combine(Host.RootPath, "stubs", "moregames", "eescape_room", n + ".JPG"), Path.Combine(dir, "eescape_room", n + ".JPG"));
        ok = null;
        // No callback is passed, yet ok becomes true, because cb stays registered from the first
        // call until deleCall.
        MoreGameManager_Old.GetInstance().DownLoadConfig();
        Run("wait 0.5");
        MoreGameManager_Old.GetInstance().deleCall(cb);
        Directory.Delete(dir, true);
        Assert.True(ok);
        // The CRLF split gives exactly two addresses, with no stray line ends.
        Assert.Equal(new object[] { "https://a.example/x", "https://b.example/y" }, MoreGameManager_Old.GetInstance().urlList.ToArray());
        Assert.Equal(2, MoreGameManager_Old.GetInstance().iconInfo.Count);
    }
}
