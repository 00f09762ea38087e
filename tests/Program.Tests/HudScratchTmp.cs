using UnityEngine;
using Xunit;
using Xunit.Abstractions;
public class HudScratchTmp : WorldTest
{
    readonly ITestOutputHelper o; public HudScratchTmp(ITestOutputHelper o) { this.o = o; }
    [Fact]
    public void Dbg()
    {
        GameManager.cur_level = 5;
        o.WriteLine(Run("load game5\nnew Old/itemRoot GameObject.active=false\nnew Old/itemRoot/huiqu GameObject.active=false\nnew Old/itemRoot/root ScrollRect\nnew Old/itemRoot/root/Viewport/root\nnew Old/item Button GameObject.active=false\nnew Old/item/daoju Image GameObject.active=false\nnew Old/item/Image_jihuo Image GameObject.active=false\nnew Old/beibao Button\nnew Old/openBeibao Button GameObject.active=false\nnew Old HomeuiManager HomeuiManager.beibao=@Old/beibao HomeuiManager.openBeibao=@Old/openBeibao\nnew Canvas_scene/get/itemGet Image"));
        HomeuiManager.instance.addItem("L5_suiTie");
        HomeuiManager.instance.addItem("zhi");
        o.WriteLine(Run("click Old/beibao\nwait 0.6\nclick Old/itemRoot/root/Viewport/root/L5_suiTie\nwait 0.5\ntree Canvas_scene/PanelRoot\nclick Old/itemRoot/root/Viewport/root/zhi\nwait 0.5\ntree Canvas_scene/PanelRoot"));
        HomeuiManager.instance.deleItem("zhi");
        o.WriteLine(Run("wait 0.1\ntree Old/itemRoot\nprefs"));
    }
}
