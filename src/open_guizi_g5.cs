/*
 * Box opened by tapping its click child while the item named g5_wyj is selected. The opening goes
 * through onOpen only when GetCanOp allows it, and any other selection, or none, does nothing.
 */
using UnityEngine;

//g5的主控制猫的盒子
public class open_guizi_g5 : baseGuizi {
    private Transform clickBtn;
    public bool heidByClickBtn;//点击按钮后，自身是否消失

    void Start() {
        clickBtn = transform.Find("click");
        NewEventInterface.AddOnEvent(clickBtn, Click);
    }

    private void Click(Transform tr) {
        if (tr == clickBtn) {
            GameObject obj = gameSceneManager.instance.GetSelectOBJ();
            if (obj != null && obj.name == "g5_wyj") {
                openGuizi();
            }
        }
    }

    /// <summary>
    /// 打开盒子
    /// </summary>
    void openGuizi() {
        if (GetCanOp()) { onOpen(); }
    }

    void Update() {

    }
}
