using UnityEngine;
using Xunit;
using Xunit.Abstractions;
public class HudScratchTmp : WorldTest
{
    readonly ITestOutputHelper o; public HudScratchTmp(ITestOutputHelper o) { this.o = o; }
    [Fact]
    public void Dbg()
    {
        const string R = "Canvas_scene/PanelRoot/Event_x/root";
        GameManager.cur_level = 2;
        o.WriteLine(Run("load game2\nnew " + R + "/box baseGuizi GameObject.active=false\nnew " + R + "/lock click_by_one_by click_by_one_by.Answerstr=\"2,1,3\"\nnew " + R + "/lock/btn/1 Image\nnew " + R + "/lock/btn/2 Image\nwait 0.1"));
        var b = GameObject.Find(R + "/lock/btn/2");
        foreach (var c in b.GetComponents<Component>()) o.WriteLine(c.GetType().Name);
        o.WriteLine(Run("click " + R + "/lock/btn/2"));
    }
}
